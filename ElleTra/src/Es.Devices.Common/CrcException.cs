/*
 * Raised by DeviceBase.Process when a full packet fails its CRC check.
 */
using System;

namespace Es.Devices.Common
{
	public class CrcException : Exception
	{
		public CrcException()
		{
		}

		public CrcException(String message)
			: base(message)
		{
		}
	}
}
