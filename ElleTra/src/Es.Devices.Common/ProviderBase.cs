/*
 * Defines a template for transports. The public Open, Close, Read and Write methods check state
 * and delegate to the abstract DoOpen, DoClose, DoRead and DoWrite. A subclass must set IsReady
 * before Open will run, and CheckConnection validates connection settings only while the provider
 * is closed. Open and Close return without doing anything when the provider is already in the
 * requested state.
 */
using System;

using SolvoZa;

namespace Es.Devices.Common
{
	public abstract class ProviderBase : IProvider
	{
		public ProviderBase()
		{
		}

		protected abstract void DoOpen();
		protected abstract void DoClose();

		protected abstract Byte[] DoRead(Int32 count);
		protected abstract void DoWrite(Byte[] bytes);

		/// <summary>
		/// Set by subclasses once a connection has been assigned; Open throws until it is true.
		/// </summary>
		protected Boolean IsReady
		{
			get;
			set;
		}
		public Boolean IsOpen
		{
			get;
			private set;
		}

		/// <exception cref="InvalidOperationException"></exception>
		public void Open()
		{
			if (IsReady == false)
				throw new InvalidOperationException("Connection must be set");

			if (IsOpen)
				return;

			// IsOpen becomes true only if DoOpen returns normally, so a throwing DoOpen leaves the
			// provider closed.
			DoOpen();

			IsOpen = true;
		}

		public void Close()
		{
			if (IsOpen == false)
				return;

			DoClose();

			IsOpen = false;
		}

		/// <exception cref="ProviderException"></exception>
		/// <exception cref="ArgumentException"></exception>
		public virtual Byte[] Read(Int32 count)
		{
			if (IsOpen == false)
				throw new InvalidOperationException("Cannot read when closed");

			return DoRead(count);
		}

		/// <exception cref="ProviderException"></exception>
		/// <exception cref="ArgumentNullException"></exception>
		public virtual void Write(Byte[] bytes)
		{
			if (IsOpen == false)
				throw new InvalidOperationException("Cannot write when closed");

			DoWrite(bytes);
		}

		public virtual void Dispose()
		{
			// Calling Dispose twice is harmless, because Close returns at once when the provider
			// is not open.
			Close();
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="InvalidOperationException"></exception>
		protected void CheckConnection(IValidatable connection)
		{
			// The checks run in order: null, then IsValid, then that the provider is closed, so
			// settings are never replaced under an open connection.
			if (connection == null)
				throw new ArgumentNullException("connection");

			if (connection.IsValid() == false)
				throw new ArgumentException("Connection is invalid");

			if (IsOpen)
				throw new InvalidOperationException("Cannot set connection when open");
		}
	}
}
