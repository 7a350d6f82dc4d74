/*
 * Checks three of the client's rules without dialogs: which actions each status allows, how a
 * project that restricts access replaces a user's own privileges with the project's, and how a
 * query's rules and condition become an SQL WHERE clause. The constructor fills Program.Text only
 * when it is still null. The privilege test sets the static Program.User, which other tests in the
 * same process also see.
 */
using System;
using System.Linq;
using Xunit;

namespace Fenrerix
{
	/// <summary>
	/// The client's rules, through its own code and without dialogs.
	/// </summary>
	public class ClientTests
	{
		public ClientTests()
		{
			if (Program.Text == null)
				Program.Text = new PrtrackerStrings();
		}

		// Append and Modify are open in every status; New allows investigation and resolution only
		// when the project allows work without assignment; a closed report only fails (reopens).
		[Theory]
		[InlineData(Status.New, false, "Assign Postpone Append Modify")]
		[InlineData(Status.New, true, "Assign Postpone Investigate Resolve Append Modify")]
		[InlineData(Status.Assigned, false, "Assign Postpone Investigate Resolve Append Modify")]
		[InlineData(Status.Investigating, false, "Assign Postpone Investigate Resolve Append Modify")]
		[InlineData(Status.Resolved, false, "Assign Verify Fail Append Modify")]
		[InlineData(Status.Failed, false, "Assign Resolve Append Modify")]
		[InlineData(Status.Verified, false, "Close Fail Append Modify")]
		[InlineData(Status.Postponed, false, "Assign Append Modify")]
		[InlineData(Status.Closed, false, "Fail Append Modify")]
		public void EachStatusAllowsItsActions(Status status, bool allowWork, string allowed)
		{
			ProjectConfiguration projectConfiguration = new ProjectConfiguration();
			projectConfiguration.AllowWork = allowWork;
			// Each Action value is checked both ways: one named in the list must be allowed and
			// one left out must be refused, so a new Action value counts as refused until the
			// lists name it.
			foreach (Action action in Enum.GetValues(typeof(Action)))
				Assert.True(allowed.Split(' ').Contains(action.ToString()) == Program.ActionIsOkForStatus(action, status, projectConfiguration), action.ToString());
		}

		[Fact]
		public void ARestrictedProjectGrantsOnlyTheProjectsPrivileges()
		{
			User user = new User();
			user.UserID = 7;
			user.Privileges = new UserPrivileges();
			user.Privileges.ResolvePrivilege = true;
			Program.User = user;
			ProjectConfiguration projectConfiguration = new ProjectConfiguration();
			Assert.True(Program.UserHasPrivilegeForAction(Action.Resolve, projectConfiguration));
			Assert.False(Program.UserHasPrivilegeForAction(Action.Close, projectConfiguration));

			// Once access is restricted, the user's own ResolvePrivilege no longer counts. Only
			// the project user with the same UserID (7) grants privileges, here Close alone.
			projectConfiguration.RestrictUserAccess = true;
			Assert.False(Program.UserHasPrivilegeForAction(Action.Resolve, projectConfiguration));
			ProjectUser projectUser = new ProjectUser();
			projectUser.UserID = 7;
			projectUser.Privileges.ClosePrivilege = true;
			projectConfiguration.Users.Add(projectUser);
			Assert.True(Program.UserHasPrivilegeForAction(Action.Close, projectConfiguration));
			Assert.False(Program.UserHasPrivilegeForAction(Action.Resolve, projectConfiguration));
		}

		[Fact]
		public void AQueryWithAStatusRuleAndATextRuleGivesItsWhereClause()
		{
			Query query = new Query();
			query.Rules.Add(new QueryRule("Status", "", "[NR]", "A"));
			query.Rules.Add(new QueryRule("Title", "contains", "disk*full?", "B"));
			// A and B name the two rules. [NR] gives StatusID 1 or 4, joined by OR. In the text
			// pattern * becomes %, ? becomes _ and % wraps both ends, so disk*full? turns into
			// '%disk%full_%'.
			query.Condition = "A and not B";
			Assert.Equal("WHERE (([Problem Reports].StatusID = 1) OR ([Problem Reports].StatusID = 4)) and not ([Title] LIKE '%disk%full_%')",
				query.SqlWhereClause(new ProjectConfiguration()));
		}
	}
}
