/*
 * Wraps an inner cause under PrtrackerException, so callers can catch it by this type or through
 * the base type.
 */
using System;
using System.Runtime.Serialization;
using Fenrerix;

namespace Fenrerix
{
	[Serializable]
	public class WebServiceException : PrtrackerException
	{
		public WebServiceException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Needed with [Serializable] so serialized instances can be rebuilt.
		/// </summary>
		protected WebServiceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
