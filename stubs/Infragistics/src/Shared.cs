// Stand-in for the Infragistics.Shared namespace: the Fenrerix files import it but call nothing in it.
namespace Infragistics.Shared
{
	internal class SharedNamespace { }
}

// Stand-in for the Infragistics.Win.UltraWinTabbedMdi namespace: imported, nothing in it called.
namespace Infragistics.Win.UltraWinTabbedMdi
{
	internal class TabbedMdiNamespace { }
}
