using System;

namespace Fenrerix
{
    /// <summary>
    /// Mode in which PR-Tracker is operating
    /// </summary>
    public enum OperationMode { Offline, Online, Disconnected, Exit };

	/// <summary>
	/// Field type
	/// </summary>
	public enum FieldType 
    { 
            None, 
            Text, 
            TextChoice,
            Subchoice,
            Memo, 
            SectionedNumber, 
            CheckBox, 
            Number, 
            NumberedChoice, 
            Date, 
            userList,
            Label,
            ReportNumber,
            Hours
    }

    /// <summary>
    /// PR Action
    /// </summary>
    public enum Action { Originate = 1, Assign = 2, Investigate = 3, Resolve = 4, Fail = 5, Verify = 6, Postpone = 7, Close = 8, Modify = 9, Append = 10 };

    /// <summary>
    /// PR status (after an action is done)
    /// </summary>
    public enum Status { New = 1, Assigned = 2, Investigating = 3, Resolved = 4, Failed = 5, Verified = 6, Postponed = 7, Closed = 8, Modified = 9, Appended = 10 };

    /// <summary>
    /// Option for who and when to do the Assign action
    /// </summary>
    public enum AssignmentOption 
    { 
        Mandatory,	// originator can just originate the PR, then a separate action will be taken for assigning it to someone else
        Overt, 	// originator has to originate and assign a PR in the same step
        Transient	// originator can assign the PR to somebody else at the time of origination, or can choose to assign it to himself now and reassign it later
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
