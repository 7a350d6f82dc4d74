/*
 * Enumerations with explicit integer values for dialog button results, the scope of a cache
 * update, a button count from one to three, and sort direction.
 */
namespace Fenrerix
{
    public enum ButtonResponseType
    {
        OK = 0,
        Cancel = 1,
        Yes = 2,
        No = 3,
        Retry = 4,
        Ignore = 5,
        Abort = 6,
    }

    public enum CacheUpdateOption
    {
        UpdateActiveProject = 0,
        UpdateOpenProjects = 1,
        UpdateWhenOpeningProject = 2,
    }

    public enum NumberButtons
    {
        One = 1,
        Two = 2,
        Three = 3,
    }

    public enum SortDirection
    {
        Ascending = 0,
        Descending = 1,
    }
}
