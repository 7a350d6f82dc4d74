/*
 * Subclass of PrtrackerException that wraps an underlying cause together with a message.
 */
using System;
using System.Runtime.Serialization;

namespace Fenrerix
{
	[Serializable]
	public class CantUploadFileException : PrtrackerException
	{
		public CantUploadFileException(string message, Exception innerException)
			: base(message, innerException)
		{

		}

		/// <summary>
		/// The serialization constructor lets the base Exception restore its state from
		/// SerializationInfo.
		/// </summary>
		protected CantUploadFileException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
