/*
 * Base for protocol parsers that rebuild one device reply from chunks of received bytes. A caller
 * first passes the outgoing packet to OnRequest, which clears every field, and then passes each
 * received chunk to Process. Process stores the chunk in Log with a timestamp and then calls the
 * subclass's DoProcess. DoProcess keeps its progress in Buffer, Response, ReceivedLength and
 * ResponseLength, and sets CrcCheck and Data when the reply is complete.
 */
using System;

namespace Es.Devices.Common.Protocols
{
    public abstract class DataProcessor
    {
        protected byte[] Buffer;
        protected byte[] Response;
        protected byte[] Request;

        protected DataProcessor()
        {
            Log = new DataProcessorLog();
        }

        public virtual void OnRequest(byte[] request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            // Reset also sets Request to null, so it has to run before the new request is stored.
            Reset();
            Request = request;
        }

        public virtual int ReceivedLength { get; protected set; }

        public virtual int ResponseLength { get; protected set; }

        public virtual bool CrcCheck { get; protected set; }

        public virtual byte[] Data { get; protected set; }

        public DataProcessorLog Log { get; private set; }

        /// <summary>
        /// Makes the processor ready for a fresh exchange, and also empties the log, so the
        /// previous exchange's history is gone after this call.
        /// </summary>
        public void Reset()
        {
            Request = null;
            Buffer = null;
            Response = null;
            ResponseLength = 0;
            ReceivedLength = 0;
            CrcCheck = false;
            Data = null;
            Log.Clear();
        }

        /// <summary>
        /// Each chunk is logged before parsing. A chunk that DoProcess later rejects or only
        /// buffers still shows up in Log.
        /// </summary>
        public DataProcessResult Process(byte[] bytes)
        {
            LogProcessing(bytes);
            return DoProcess(bytes);
        }

        private void LogProcessing(byte[] bytes)
        {
            Log.Add(new DataProcessorLogEntry(bytes));
        }

        protected abstract DataProcessResult DoProcess(byte[] bytes);
    }

}
