/*
 * Contract for objects that expose a System.Drawing.Printing PrintDocument to print from.
 */
using System.Drawing.Printing;

namespace Fenrerix
{
    public interface ISupportPrint
    {
        PrintDocument PrintDocument { get; }
    }
}
