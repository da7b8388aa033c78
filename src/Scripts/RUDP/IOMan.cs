/*
 * Shared registry of client IO objects; Poll calls each one's Poll and drops those that return
 * false.
 */
using System.Collections.Generic;

namespace GNET
{
    class IOMan
    {
        public static readonly IOMan Instance = new IOMan();
        List<RDgramClientIO> _ios = new List<RDgramClientIO>();

        public void Add(RDgramClientIO io)
        {
            lock (_ios)
            {
                _ios.Add(io);
            }
        }

        public void Poll()
        {
            RDgramClientIO[] ios;
            lock (_ios)
            {
                // Polling a snapshot outside the lock lets other threads Add meanwhile; anything
                // added waits for the next Poll.
                ios = _ios.ToArray();
            }
            for (int i = 0; i < ios.Length; i++)
            {
                if (!ios[i].Poll())
                {
                    lock (_ios)
                    {
                        _ios.Remove(ios[i]);
                    }
                }
            }
        }
    }
}
