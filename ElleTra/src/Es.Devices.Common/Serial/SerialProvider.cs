/*
 * Implements the ProviderBase open, close, read and write steps over an ISerialPortAdapter.
 * SetConnection stores the checked settings and marks the provider ready. Opening copies those
 * settings onto the port, and open or close failures are wrapped in ProviderException. Reads block
 * until the requested number of bytes arrive, optionally first discarding bytes equal to an
 * artifact value, and throw TimeoutException when the port stops delivering data.
 */
using System;
using System.IO.Ports;

namespace Es.Devices.Common.Serial
{
    public class SerialProvider : ProviderBase
    {
        private SerialConnection _connection;
		protected ISerialPortAdapter _port;

		public bool SkipArtifacts { get; set; }
		
		public int ReadTimeout
		{
			get { return _port.ReadTimeout; }
			set { _port.ReadTimeout = value; }
		}

		// Constructors

        public SerialProvider() : this(new SerialPortAdapter())
        {
        }

		public SerialProvider(ISerialPortAdapter serialPortAdapter)
		{
			_port = serialPortAdapter;
        }

        // Methods

		public override void Dispose()
        {
			_port.Dispose();

            base.Dispose();
        }

        public void SetConnection(SerialConnection connection)
        {
            CheckConnection(connection);
            _connection = connection;

            IsReady = true;
        }

        protected override void DoOpen()
        {
			// SetConnection must have run first; otherwise _connection is null and this call
			// throws before the try block.
			SetPortProperties();

			try
			{
				_port.Open();
			}
			catch (Exception e)
			{
				throw new ProviderException("Could not open port", e);
			}
		}

        private void SetPortProperties()
        {
			_port.PortName = _connection.PortName;
			_port.BaudRate = _connection.BaudRate;
			_port.Parity = _connection.Parity;
        }

        protected override void DoClose()
        {
            try
            {
				_port.Close();
			}
			catch (Exception e)
			{
				throw new ProviderException("Could not close port", e);
			}
		}

        protected override byte[] DoRead(int count)
        {
            var buffer = new byte[count];
            // A zero count returns an empty array without touching the port.
            if (count > 0)
            {
                Read(count, buffer);
            }

            return buffer;
        }

		private void Read(int count, byte[] buffer)
		{
			int bytesRead = 0;
			int payload = 1;
			
			if (SkipArtifacts)
			{
				// The first real byte already sits in buffer[0], so the loop below starts filling
				// at index 1.
				bytesRead = SkipUsbToSerialAdapterArtifacts(buffer);
			}

			// While no timeout and bytes received < expected count
			while (payload > 0 && bytesRead < count)
			{
				// Reads the payload, result indicates payload size
				payload = _port.Read(buffer, bytesRead, buffer.Length - bytesRead);
				// A read may return fewer bytes than asked, so the loop continues; a zero return
				// stops it and leaves bytesRead short of count.
				bytesRead += payload;
			}

			if (bytesRead < count)
			{
				throw new TimeoutException(string.Format("Read operation timed out, received {0} bytes of {1}", bytesRead, count));
			}
		}

		public int SkipUsbToSerialAdapterArtifacts(byte[] buffer)
		{
			int value = Artifact;

			// Reads one byte at a time and discards each one equal to the artifact value, so a
			// first data byte with that value is discarded too; the first other byte becomes
			// buffer[0].
			while (value == Artifact)
			{
				value = _port.ReadByte();
			}

			buffer[0] = (byte)value;
			return 1;
		}

		private int Artifact
		{
			get
			{
				if (_port.Parity == Parity.Even || _port.Parity == Parity.Odd)
				{
					return 0x3F; //6-bit artifact
				}

				return 0xFF; //8-bit artifact
			}
		}
        
        protected override void DoWrite(byte[] bytes)
        {
			_port.Write(bytes, 0, bytes.Length);
        }
    }
}
