/*
 * Derives from PrtrackerException, so a handler that catches that base type also receives this
 * exception.
 */
using System;
using System.Runtime.Serialization;
using Fenrerix;

namespace Fenrerix
{
	[Serializable]
	public class CantDownloadFileException : PrtrackerException
	{
		/// <summary>
		/// An inner cause is required, because no message-only constructor exists.
		/// </summary>
		public CantDownloadFileException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected CantDownloadFileException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
