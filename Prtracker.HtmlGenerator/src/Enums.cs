/*
 * Small enumerations for dialog button results, cache update scope, connection mode, button count
 * and sort direction; most are numbered from zero, while NumberButtons starts at one so each value
 * equals its count.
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

    public enum ConnectionMode
    {
        FileServer = 0,
        ClientServer = 1,
        WebClientServer = 2,
        Unknown = 3,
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
