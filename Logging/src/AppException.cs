using System;

namespace Logging
{
	/// <summary>
	/// Application exception
	/// </summary>
	public class AppException : Exception
	{

		public AppException()
			: base()
		{
		}

		/// <summary>
		/// Application exception
		/// </summary>
		/// <param name="message"></param>
		public AppException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Keeps the inner exception so the original cause and its stack trace stay attached.
		/// </summary>
		public AppException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
