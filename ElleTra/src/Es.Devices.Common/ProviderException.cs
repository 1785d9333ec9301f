using System;

namespace Es.Devices.Common
{
	public class ProviderException : Exception
	{
		public ProviderException()
		{
		}

		public ProviderException(String message) : base(message)
		{
		}

		/// <summary>
		/// Keeps the underlying failure available to callers through InnerException.
		/// </summary>
		public ProviderException(String message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
