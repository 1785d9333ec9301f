/*
 * Keeps a timestamped record of the chunks given to DataProcessor.Process and turns it into one
 * line of text. The first entry is printed with its clock time. Each later entry is printed with
 * the time since the entry before it. Every chunk appears as hex bytes separated by spaces.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace Es.Devices.Common.Protocols
{
    public class DataProcessorLog : Collection<DataProcessorLogEntry>
    {
        public override string ToString()
        {
            var builder = new StringBuilder();
            if (Count > 0)
            {
                var timestamp = Items[0].Timestamp;
                builder.AppendFormat("{0:HH}:{0:mm}:{0:ss}.{0:fff} / ", timestamp);
                builder.Append(Items[0].ToString());
                for (var i = 1; i < Count; i++)
                {
                    // Timestamp moves forward on each step, so each gap is measured from the
                    // previous entry. Example: entries at 10:00:00.100 and 10:00:01.350 give
                    // "10:00:00.100 / 05 64 / 00:00:01.250 / …".
                    builder.AppendFormat(" / {0} / ", FormatTimeSpan(Items[i].Timestamp - timestamp));
                    builder.Append(Items[i].ToString());
                    timestamp = Items[i].Timestamp;
                }
            }
            else
            {
                builder.Append("No data was processed");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Only hours, minutes, seconds and milliseconds are printed. Whole days in the span are
        /// dropped.
        /// </summary>
        private static string FormatTimeSpan(TimeSpan span)
        {
            return span.Hours.ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00") + "." + span.Milliseconds.ToString("000");
        }
    }

    public class DataProcessorLogEntry
    {
        private ReadOnlyCollection<byte> _bytes;

        public DateTime Timestamp { get; private set; }

        public byte[] Bytes
        {
            get
            {
                // ToArray builds a new array on each read, so changing the returned array does not
                // change the entry.
                return _bytes.ToArray();
            }
        }

        public DataProcessorLogEntry(byte[] bytes)
        {
            Initialize(DateTime.Now, bytes);
        }

        public DataProcessorLogEntry(DateTime timestamp, byte[] bytes)
        {
            Initialize(timestamp, bytes);
        }

        private void Initialize(DateTime timestamp, byte[] bytes)
        {
            Timestamp = timestamp;
            // A null chunk is logged as an empty entry, which ToString prints as an empty string.
            _bytes = new ReadOnlyCollection<byte>(bytes ?? new byte[0]);
        }

        public override string ToString()
        {
            return BitConverter.ToString(Bytes).Replace('-', ' ');
        }
    }
}
