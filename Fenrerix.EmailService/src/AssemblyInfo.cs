using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Email.Tests")]

/// <summary>
/// The e-mail service's version, from its assembly.
/// </summary>
public class AssemblyInfo
{
	public string Version
	{
		get { return typeof(AssemblyInfo).Assembly.GetName().Version.ToString(); }
	}
}
