using System;
using System.ServiceProcess;
using System.Timers;

namespace Fenrerix
{
    public class EmailService : System.ServiceProcess.ServiceBase
    {
        //This is the email service that notifies users of inbox items they have.

        public System.Timers.Timer timer = new System.Timers.Timer();
	    /// <summary>
	    /// Starts as the day the service was created, so daily reminders first go out after the
	    /// date changes, not at startup.
	    /// </summary>
	    private System.DateTime m_Today = System.DateTime.Today;

	    private readonly object m_TickLock = new object();

        private System.ComponentModel.IContainer components = null;

        public EmailService()
        {
            InitializeComponent();

        }

        protected override void OnStart(string[] args)
        {
            //this is done using a timer
            ExManager.LogMessage("PR-Tracker Email Service started");
            timer.Interval = 60000;
			//This event occurs once per minute
			timer.Elapsed += new ElapsedEventHandler(OnTimer);
            // Elapsed is raised on a thread-pool thread, so a tick that starts while the previous
            // one is still running is skipped.
            timer.Enabled = true;
		    Program.NotifyingUsers = false;
        }

        protected override void OnStop()
        {
            ExManager.LogMessage("PR-Tracker Email Service stopped");
            timer.Enabled = false;
        }

        protected override void OnPause()
        {
            ExManager.LogMessage("PR-Tracker Email Service paused");
            timer.Enabled = false;
        }

        protected override void OnContinue()
        {
            ExManager.LogMessage("PR-Tracker Email Service continued");
            timer.Enabled = true;
        }

        // Specify what you want to happen when the Elapsed event is raised.
	    private void OnTimer(object source, ElapsedEventArgs e)
	    {
		    if (!System.Threading.Monitor.TryEnter(m_TickLock))
			    return;
		    try
		    {
		    // The flag is true only while new-assignment notices go out and is cleared before
		    // inboxes are read.
		    Program.NotifyingUsers = true;
		    //do what we need to do.
		    bool b = Program.NotifyUsersOfNewAssignments(); //notify users that there is
		    //work to be done...
		    Program.NotifyingUsers = false;

		    Program.ReadEmailProblemReports();  //read email inboxes for new prs

			if(m_Today != DateTime.Today)
			{
				try
				{
					ExManager.LogMessage("Sending daily reminders ...");
					Program.NotifyUsersOfDailyReminder();
					// Set only after the reminders finish. If they throw, the date stays unchanged
					// and they are retried on the next tick.
					m_Today = DateTime.Today;	
					ExManager.LogMessage("Finished sending daily reminders");
				}
				catch(Exception ex)
				{
					ExManager.LogException(ex);
				}
			}
		    }
		    finally
		    {
			    System.Threading.Monitor.Exit(m_TickLock);
		    }
	    }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.ServiceName = "PR-Tracker Email Service";
            // OnPause and OnContinue are only called for a service that says it can pause.
            this.CanPauseAndContinue = true;
        }

	   

	   
    }
}
