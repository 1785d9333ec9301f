/*
 * Carries the newly computed Monitor percentage to handlers of its ProgressChanged event.
 */
using System;

namespace Es.Devices.Common.Application
{
    public class MonitorProgressEventArgs : EventArgs
    {
        public int Progress { get; set; }

        public MonitorProgressEventArgs(int progress)
        {
            Progress = progress;
        }
    }
}
