/*
 * Tracks transfer progress for a device operation and passes messages, exceptions and progress to
 * subscribers through events. Setting BytesReceived, BytesSent or TotalBytes, directly or through
 * the Increment methods, recomputes Progress as a rounded percentage. ProgressChanged fires only
 * when that integer changes. Report and ReportException raise Message and Exception with the given
 * payload.
 */
using System;

namespace Es.Devices.Common.Application
{
    public class Monitor
    {
        private int _bytesReceived;
        private int _bytesSent;
        private int _totalBytes;

        private int _progress;

        //Events
        public event EventHandler<MonitorMessageEventArgs> Message;
        public event EventHandler<MonitorExceptionEventArgs> Exception;
        public event EventHandler<MonitorProgressEventArgs> ProgressChanged;

        public int BytesReceived
        {
            get { return _bytesReceived; }
            set
            {
                _bytesReceived = value;
                ResetProgress();
            }
        }

        public int BytesSent
        {
            get { return _bytesSent; }
            set
            {
                _bytesSent = value;
                ResetProgress();
            }
        }

        public int TotalBytes
        {
            get { return _totalBytes; }
            set
            {
                _totalBytes = value;
                ResetProgress();
            }
        }

        public int Progress
        {
            get { return _progress; }
            private set
            {
                // Duplicate notifications are suppressed: a byte count change that rounds to the
                // same percentage raises no ProgressChanged event.
                if (value != _progress)
                {
                    _progress = value;

                    OnProgressChanged(value);
                }
            }
        }

        public void Report(string message)
        {
            OnMessage(message);
        }

        public void ReportException(Exception exception)
        {
            OnException(exception);
        }

        public void IncrementBytesReceived(byte[] bytes)
        {
            // A null array counts as zero bytes, and going through the property setter keeps
            // Progress up to date.
            if (bytes != null)
            {
                BytesReceived += bytes.Length;
            }
        }

        public void IncrementBytesSent(byte[] bytes)
        {
            if (bytes != null)
            {
                BytesSent += bytes.Length;
            }
        }

        private void ResetProgress()
        {
            // Sent and received bytes both count toward the total, and nothing clamps the result
            // to 100. Example: 30 received plus 20 sent of 200 gives 25. One of 8 gives 12.5,
            // which Math.Round rounds to even, so 12. A TotalBytes of zero yields 0 instead of
            // dividing by zero.
            Progress = TotalBytes == 0
                                    ? 0
                                    : (int)Math.Round(100D * (BytesReceived + BytesSent) / TotalBytes);
        }

        private void OnProgressChanged(int progress)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // subscriber list, even if handlers are removed in between.
            var handler = ProgressChanged;
            if (handler != null)
            {
                handler(this, new MonitorProgressEventArgs(progress));
            }
        }

        private void OnMessage(string message)
        {
            var handler = Message;
            if (handler != null)
            {
                handler(this, new MonitorMessageEventArgs(message));
            }
        }

        private void OnException(Exception e)
        {
            var handler = Exception;
            if (handler != null)
            {
                handler(this, new MonitorExceptionEventArgs(e));
            }
        }
    }
}
