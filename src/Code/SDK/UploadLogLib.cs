/*
 * Callback type that receives an HTTP status code and a MsgInfo.
 */
using System.Net;

namespace com.velvadex.sdk.bilog.UploadLogLib
{
    public delegate void HttpResponseCallback(HttpStatusCode code, MsgInfo info);
}
