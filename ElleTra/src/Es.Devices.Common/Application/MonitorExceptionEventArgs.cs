/*
 * Carries the exception passed to Monitor.ReportException to handlers of the Monitor.Exception
 * event.
 */
using System;

namespace Es.Devices.Common.Application
{
    public class MonitorExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; set; }

        public MonitorExceptionEventArgs(Exception e)
        {
            Exception = e;
        }
    }
}
