/*
 * Provides the base for devices that exchange bytes through an IProvider and decode replies with a
 * DataProcessor. Outgoing data goes through SendRequest, which writes the bytes, counts them on
 * the Monitor and then passes them to the processor. Incoming data goes through Read, which counts
 * the bytes, and then Process. Process turns a full packet whose CRC check failed into a
 * CrcException, and EnsureFull rejects any result that is not Full. Connect opens the provider and
 * then calls the subclass's ReadIdentifier, and it marks the device connected only if that call
 * succeeds. Wait provides the delays between exchanges, and SkipTimeouts turns them off.
 */
using System;

using Es.Devices.Common.Application;
using Es.Devices.Common.Protocols;

namespace Es.Devices.Common
{
	public abstract class DeviceBase : IDisposable
	{
		/// <exception cref="ArgumentNullException"></exception>
		protected DeviceBase(IProvider provider, DataProcessor processor)
		{
			if (provider == null)
				throw new ArgumentNullException("provider");
			if (processor == null)
				throw new ArgumentNullException("processor");

			_provider = provider;
			_processor = processor;

			// A fresh Monitor is created for each device, and the setter rejects null, so Write
			// and Read can always count bytes on it.
			_monitor = new Monitor();
		}

		protected readonly IProvider _provider;
		protected readonly DataProcessor _processor;

		private Monitor _monitor;

		/// <exception cref="ArgumentNullException"></exception>
		public Monitor Monitor
		{
			get
			{
				return _monitor;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("Monitor");

				_monitor = value;
			}
		}

		public Boolean SkipTimeouts
		{
			get;
            set;
		}

		public virtual Boolean IsConnected
		{
			get;
			private set;
		}

		public virtual void Connect()
		{
			OpenProvider();

			try
			{
				ReadIdentifier();
			}
			catch(Exception)
			{
				// Any failure while identifying closes the provider again before rethrowing, so
				// IsConnected stays false and the connection is not left open.
				Disconnect();
				
				throw;
			}

			IsConnected = true;
		}

		protected virtual void OpenProvider()
		{
			_provider.Open();
		}

		public virtual void Disconnect()
		{
			CloseProvider();

			IsConnected = false;
		}

		protected virtual void CloseProvider()
		{
			_provider.Close();
		}

		/// <summary>
		/// Disposes the provider directly instead of calling Disconnect, so an override of
		/// CloseProvider is not run here.
		/// </summary>
		public virtual void Dispose()
		{
			IsConnected = false;

			_provider.Dispose();
		}

		protected abstract void ReadIdentifier();

		/// <exception cref="ArgumentNullException"></exception>
		protected void SendRequest(IRequest request)
		{
			SendRequest(request.GetBytes());
		}

		/// <exception cref="ArgumentNullException"></exception>
		protected virtual void SendRequest(Byte[] request)
		{
			Write(request);
			// The processor is told about the request only after the write returns; if the
			// provider throws, OnRequest is never called.
			_processor.OnRequest(request);
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ProviderException"></exception>
		protected void Write(Byte[] bytes)
		{
			_provider.Write(bytes);
			// Bytes are counted only after the provider has accepted them.
			_monitor.IncrementBytesSent(bytes);
		}

		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="ProviderException"></exception>
		/// <exception cref="ProtocolException"></exception>
		protected Byte[] ReadAndProcess(Int32 length)
		{
			ProcessAndEnsureFull(Read(length));

			// The returned payload is the processor's decoded Data, not the raw bytes just read.
			return _processor.Data;
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ProtocolException"></exception>
		protected void ProcessAndEnsureFull(Byte[] bytes)
		{
			EnsureFull(Process(bytes));
		}

		/// <exception cref="ProtocolException"></exception>
		protected void EnsureFull(DataProcessResult result)
		{
			// Part, None or any other non-Full result is reported together with the processor's
			// Log text.
			if (result != DataProcessResult.Full)
				throw new ProtocolException
				(
					String.Format("Received bytes were processed with result {0} ({1})", result, _processor.Log)
				);
		}

		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="ProviderException"></exception>
		protected Byte[] Read(Int32 length)
		{
			Byte[] bytes = _provider.Read(length);

			_monitor.IncrementBytesReceived(bytes);

			return bytes;
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="CrcException"></exception>
		protected DataProcessResult Process(Byte[] data)
		{
			DataProcessResult result = _processor.Process(data);

			// CRC is checked only once the processor reports a full packet; partial results are
			// returned unchanged so the caller can keep reading.
			if (result == DataProcessResult.Full && _processor.CrcCheck == false)
				throw new CrcException
				(
					String.Format("CRC check failed ({0})", _processor.Log)
				);

			return result;
		}

        protected void Wait(Int32 millisecondsTimeout)
		{
			// With SkipTimeouts set, this returns at once, and every delay placed between
			// exchanges disappears.
			if (SkipTimeouts == false)
				System.Threading.Thread.Sleep(millisecondsTimeout);
		}
	}
}
