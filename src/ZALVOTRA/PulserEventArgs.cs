/*
 * Event data for pulser events, carrying a connection status and a response time set by the
 * constructor.
 */
using System;

namespace ZALVOTRA
{
    public class PulserEventArgs : EventArgs
    {
        public ConnectionStatusPulser NewStatus;
        public int ResponseTime;

        public PulserEventArgs(ConnectionStatusPulser st, int RT)
        {
            this.NewStatus = st;
            this.ResponseTime = RT;
        }
    }
}
