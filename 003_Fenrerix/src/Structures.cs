using System;

namespace Fenrerix
{
    /// <summary>
    /// Mode in which PR-Tracker is operating
    /// </summary>
    public enum OperationMode { Offline, Connected, Disconnected, Exit };

	/// <summary>
	/// Field type
	/// </summary>
	public enum FieldType 
    { 
            Unknown, 
            Text, 
            TextChoice,
            Subchoice,
            Memo, 
            SectionedNumber, 
            Checkbox, 
            Number, 
            NumberedChoice, 
            Date, 
            Assignment
    }

    /// <summary>
    /// PR Action
    /// </summary>
    public enum Action { ORIGINATE = 1, ASSIGN = 2, INVESTIGATE = 3, RESOLVE = 4, FAIL = 5, VERIFY = 6, POSTPONE = 7, CLOSE = 8, MODIFY = 9, APPEND = 10 };

    /// <summary>
    /// PR status (after an action is done)
    /// </summary>
    public enum Status { NEWPR = 1, ASSIGNED = 2, INVESTIGATED = 3, RESOLVED = 4, FAILED = 5, VERIFIED = 6, POSTPONED = 7, CLOSED = 8, MODIFIED = 9, APPENDED = 10 };

    /// <summary>
    /// Option for who and when to do the Assign action
    /// </summary>
    public enum AssignmentOption 
    { 
        AssignInSeparateStep,	// originator can just originate the PR, then a separate action will be taken for assigning it to someone else
        RequireOriginateAssign, 	// originator has to originate and assign a PR in the same step
        AllowOriginateAssign	// originator can assign the PR to somebody else at the time of origination, or can choose to assign it to himself now and reassign it later
    };

    /// <summary>
    /// Mode in which PR-Tracker is running
    /// </summary>
    public enum ConnectionMode
    {
        FileServer,
        ClientServer,
        WebClientServer,
        Unknown
    };
}
