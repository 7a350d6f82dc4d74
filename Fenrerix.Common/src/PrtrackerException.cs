/*
 * Common base exception for the download, upload and web-service exceptions here, so one catch
 * clause can handle all three.
 */
using System;
using System.Runtime.Serialization;

namespace Fenrerix
{

	[Serializable]
	public class PrtrackerException : Exception
	{

		/// <summary>
		/// Only this type offers a message-only constructor; its subclasses require an inner
		/// exception.
		/// </summary>
		public PrtrackerException(string message)
			: base(message)
		{
			
		}

		public PrtrackerException(string message, Exception innerException)
			: base(message, innerException)
		{

		}

		protected PrtrackerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

}
