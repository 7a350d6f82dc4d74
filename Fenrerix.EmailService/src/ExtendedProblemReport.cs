using System;

namespace Fenrerix
{
	/// <summary>
	/// A problem report as it comes by mail: the report and the folder of the project it is filed in.
	/// </summary>
	[Serializable]
	public class ExtendedProblemReport : ProblemReport
	{
		private string m_ProjectFolder = "";

		public ExtendedProblemReport() { }

		public string ProjectFolder
		{
			get { return m_ProjectFolder; }
			set { m_ProjectFolder = value; }
		}
	}
}
