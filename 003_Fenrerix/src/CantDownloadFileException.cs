using System;
using Fenrerix;

namespace Fenrerix
{
	[Serializable]
	public class CantDownloadFileException : PrtrackerException
	{
		/// <summary>
		/// No message-only constructor exists, so each throw passes the underlying download error.
		/// </summary>
		public CantDownloadFileException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
