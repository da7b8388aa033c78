/*
 * Event arguments that carry no data beyond the base EventArgs.
 */
using System;

namespace Downloader
{
    public class DownloadEventArgs : EventArgs
    {
    }
}
