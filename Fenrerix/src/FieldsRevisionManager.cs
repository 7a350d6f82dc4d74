using System.Collections.Generic;

namespace Fenrerix
{
	/// <summary>
	/// Keeps, for each project, the fields revision of this client's cached database, and flags a
	/// change to the field definitions made while a project is configured.
	/// </summary>
	internal static class FieldsRevisionManager
	{
		/// <summary>
		/// Set when a field is added, removed or changed so that the databases must be redesigned.
		/// </summary>
		public static bool RevisionFlag = false;

		/// <summary>
		/// The list kept in Settings, so the revisions are saved with the settings.
		/// </summary>
		public static List<ProjectFieldRevision> ClientFieldsRevisions = new List<ProjectFieldRevision>();

		/// <summary>
		/// The revision recorded for the project, or 0 when none is recorded yet.
		/// </summary>
		public static int GetCleintRevision(string projectFolder)
		{
			ProjectFieldRevision revision = Find(projectFolder);
			return revision == null ? 0 : revision.Revision;
		}

		public static void SetClientRevision(string projectFolder, int fieldsRevision)
		{
			ProjectFieldRevision revision = Find(projectFolder);
			if (revision == null)
			{
				revision = new ProjectFieldRevision();
				revision.ProjectFolder = projectFolder;
				ClientFieldsRevisions.Add(revision);
			}
			revision.Revision = fieldsRevision;
		}

		private static ProjectFieldRevision Find(string projectFolder)
		{
			foreach (ProjectFieldRevision revision in ClientFieldsRevisions)
			{
				if (revision.ProjectFolder == projectFolder)
					return revision;
			}
			return null;
		}
	}
}
