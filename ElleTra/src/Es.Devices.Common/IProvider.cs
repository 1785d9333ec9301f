using System;

namespace Es.Devices.Common
{
	/// <summary>
	/// Byte transport that DeviceBase opens, closes, writes to and reads from. Read is given the
	/// number of bytes wanted.
	/// </summary>
	public interface IProvider : IDisposable
	{
		void Open();
		void Close();
		Byte[] Read(Int32 count);
		void Write(Byte[] bytes);
	}
}
