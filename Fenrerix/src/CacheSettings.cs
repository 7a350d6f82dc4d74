/*
 * Holds the serializable cache preferences and their defaults: how often cached project data is
 * refreshed, which projects are refreshed, the attachment size limits, and the list of cached
 * attachments.
 */
using System;
using System.Xml.Serialization;

namespace Fenrerix
{
	/// <summary>
	/// Summary description for CacheSettings.
	/// </summary>
	[Serializable]
	public class CacheSettings
	{
		/// <summary>
		/// Minutes: the cache timer compares this times 60 against idle seconds counted in
		/// 10-second steps, so the default 30 triggers an update once more than 1800 seconds have
		/// passed.
		/// </summary>
		public int CacheUpdateInterval
		{
			get
			{
				return m_UpdateIntervalInMinutes;
			}
			set
			{
				m_UpdateIntervalInMinutes = value;
			}
		}

		public CacheUpdateOption CacheUpdateOption
		{
			get
			{
				return m_CacheUpdateOption;
			}
			set
			{
				m_CacheUpdateOption = value;
			}
		}
		public int AttachmentAlertSize
		{
			get 
			{
				return m_AttachmentAlertSize;
			}
			set 
			{
				m_AttachmentAlertSize = value;
			}
		}

		/// <summary>
		/// Megabytes: attachments are removed while the sum of SizeKBytes exceeds this value times
		/// 1024, so the default 100 allows 102400 KB.
		/// </summary>
		public int AttachmentCacheSize
		{
			get 
			{
				return m_AttachmentCacheSize;
			}
			set 
			{
				m_AttachmentCacheSize = value;
			}
		}

		private int m_UpdateIntervalInMinutes = 30;
		private CacheUpdateOption m_CacheUpdateOption = CacheUpdateOption.UpdateActiveProject;
		private int m_AttachmentAlertSize = 200;
		private int m_AttachmentCacheSize = 100;

		public System.Collections.Generic.List<AttachmentDetails> CachedAttachments = new System.Collections.Generic.List<AttachmentDetails>();
	}

	[Serializable]
	public class AttachmentDetails
	{
		public string RelativePathname;
		/// <summary>
		/// Whole kilobytes, truncated, so a 1023-byte file counts as 0.
		/// </summary>
		public int SizeKBytes = 0;
	}
}
