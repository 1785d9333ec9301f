/*
 * Carries the text passed to Monitor.Report to handlers of the Monitor.Message event.
 */
using System;

namespace Es.Devices.Common.Application
{
    public class MonitorMessageEventArgs : EventArgs
    {
        public string Message { get; set; }

        public MonitorMessageEventArgs(string message)
        {
            Message = message;
        }
    }
}
