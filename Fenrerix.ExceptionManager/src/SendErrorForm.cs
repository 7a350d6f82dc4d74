/*
 * A modal error-report dialog: the caller assigns ExceptionInfo, which stores the report and fills
 * a read-only text box with its XML form. On load the form centers itself and collapses so the XML
 * stays hidden until the user asks for it. Send passes the stored report to
 * ExManager.PostException, shows any non-empty reply, and closes with OK even if posting failed.
 * Don't Send closes with Cancel. The write-only Text properties let the caller replace the default
 * caption and labels.
 */
using System;
using System.Windows.Forms;

namespace Fenrerix
{
	internal class SendErrorForm : Form
	{
		#region Controls
		private Button buttonSend;
		private Button buttonDontSend;
		private Button buttonShowErrorInformation;
		internal TextBox textErrorInformation;
		private Label labelDialogMessage;
		#endregion //Controls
		/// <summary>
		/// Holds the report that Send posts; it is assigned only through the ExceptionInfo setter.
		/// </summary>
		private ExceptionInfo m_ExceptionInfo;

		/// <summary>
		///   Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SendErrorForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		///   Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Them
		private void InitializeComponent()
		{
			this.buttonSend = new System.Windows.Forms.Button();
			this.buttonDontSend = new System.Windows.Forms.Button();
			this.buttonShowErrorInformation = new System.Windows.Forms.Button();
			this.textErrorInformation = new System.Windows.Forms.TextBox();
			this.labelDialogMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonSend
			// 
			this.buttonSend.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonSend.Location = new System.Drawing.Point(24, 238);
			this.buttonSend.Name = "buttonSend";
			this.buttonSend.Size = new System.Drawing.Size(95, 24);
			this.buttonSend.TabIndex = 0;
			this.buttonSend.Text = "&Send";
			this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
			// 
			// buttonDontSend
			// 
			this.buttonDontSend.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonDontSend.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonDontSend.Location = new System.Drawing.Point(133, 238);
			this.buttonDontSend.Name = "buttonDontSend";
			this.buttonDontSend.Size = new System.Drawing.Size(95, 24);
			this.buttonDontSend.TabIndex = 1;
			this.buttonDontSend.Text = "&Don\'t Send";
			this.buttonDontSend.Click += new System.EventHandler(this.buttonDontSend_Click);
			// 
			// buttonShowErrorInformation
			// 
			this.buttonShowErrorInformation.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonShowErrorInformation.Location = new System.Drawing.Point(256, 238);
			this.buttonShowErrorInformation.Name = "buttonShowErrorInformation";
			this.buttonShowErrorInformation.Size = new System.Drawing.Size(168, 24);
			this.buttonShowErrorInformation.TabIndex = 2;
			this.buttonShowErrorInformation.Text = "Show Error &Information";
			this.buttonShowErrorInformation.Click += new System.EventHandler(this.buttonShowErrorInformation_Click);
			// 
			// textErrorInformation
			// 
			this.textErrorInformation.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textErrorInformation.Location = new System.Drawing.Point(24, 56);
			this.textErrorInformation.Multiline = true;
			this.textErrorInformation.Name = "textErrorInformation";
			this.textErrorInformation.ReadOnly = true;
			this.textErrorInformation.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textErrorInformation.Size = new System.Drawing.Size(402, 165);
			this.textErrorInformation.TabIndex = 3;
			this.textErrorInformation.WordWrap = false;
			// 
			// labelDialogMessage
			// 
			this.labelDialogMessage.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelDialogMessage.Location = new System.Drawing.Point(24, 24);
			this.labelDialogMessage.Name = "labelDialogMessage";
			this.labelDialogMessage.Size = new System.Drawing.Size(400, 29);
			this.labelDialogMessage.TabIndex = 4;
			this.labelDialogMessage.Text = "An unexpected error has occured. Please send the error information to us to help" +
				" diagnose the problem.";
			// 
			// SendErrorForm
			// 
			this.AcceptButton = this.buttonSend;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonDontSend;
			this.ClientSize = new System.Drawing.Size(452, 283);
			this.Controls.Add(this.labelDialogMessage);
			this.Controls.Add(this.textErrorInformation);
			this.Controls.Add(this.buttonShowErrorInformation);
			this.Controls.Add(this.buttonDontSend);
			this.Controls.Add(this.buttonSend);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SendErrorForm";
			this.Text = "Application Error";
			this.Load += new System.EventHandler(this.SendError_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// These setters overwrite the defaults from InitializeComponent, so they take effect only
		/// when called after construction.
		/// </summary>
		internal string TextFormCaption
		{
			set
			{
				this.Text = value;
			}
		}
		internal string TextSendButton
		{
			set
			{
				buttonSend.Text = value;
			}
		}
		internal string TextDontSendButton
		{
			set
			{
				buttonDontSend.Text = value;
			}
		}
		internal string TextShowErrorInformationButton
		{
			set
			{
				buttonShowErrorInformation.Text = value;
			}
		}
		internal string TextDialogMessage
		{
			set
			{
				labelDialogMessage.Text = value;
			}
		}

		#endregion //Them
		#region Public methods and properties

		public ExceptionInfo ExceptionInfo 
		{
			get
			{
				return m_ExceptionInfo;
			}
			set
			{
				m_ExceptionInfo = value;

				System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
				System.IO.MemoryStream mem = new System.IO.MemoryStream();
				System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(ExceptionInfo));
				// XmlSerializer writes UTF-8 into the stream by default, which is why the bytes
				// are decoded with UTF-8 below.
				xs.Serialize(mem, value);
				
				// Set the property before showing the dialog; otherwise the box stays empty.
				textErrorInformation.Text = encoding.GetString(mem.ToArray());
			}
		}

		#endregion //Public methods and properties
		#region Private methods

		private void SendError_Load(object sender, EventArgs e)
		{
			this.CenterToScreen();
			// Load runs before the first paint, so the dialog opens compact at height 150.
			this.HideErrorInformation();
		}

		private void buttonShowErrorInformation_Click(object sender, EventArgs e)
		{
			this.ShowErrorInformation();
		}

		// shows error information at bottom of the form
		private void ShowErrorInformation()
		{
			textErrorInformation.Visible = true;
			textErrorInformation.SelectionLength = 0;
			// Disabling the button lets the width grow by 40 only once for each form instance.
			buttonShowErrorInformation.Enabled = false;
			this.Height = 430;
			// Widened from the width it has: a fixed width would undo the form's automatic scaling to
			// a wider font (Mono's) and slide the right-anchored button over Don't Send.
			this.Width += 40;
		}

		// hides error information at bottom of the form
		private void HideErrorInformation()
		{
			// Shrunk while it is visible: Mono leaves a hidden control out of the anchor layout.
			this.Height = 150;
			textErrorInformation.Visible = false;
		}

		private void buttonSend_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				this.buttonSend.Enabled = false;
				
				// An empty reply means there is nothing to show the user.
				string response = ExManager.PostException(m_ExceptionInfo);
				if (response != "")
					MessageBox.Show(response, ExManager.ResponseCaption,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
			} 
			catch (Exception Ex)
			{
				// A failure while posting or while showing the reply is logged rather than
				// rethrown, so the dialog still closes.
				ExManager.LogException(Ex);
			}
			finally
			{
			this.Cursor = Cursors.Default;
			}
			// On a modal form, assigning DialogResult closes it.
			this.DialogResult = DialogResult.OK;
		}

		// posts exception to Web Service and gets response back
		private string LogExceptionUsingExceptionLoggerAsmx()
		{
			string ExInfoSerialized = Helper<ExceptionInfo>.SerializeToXmlString(m_ExceptionInfo);
			Web.ExceptionManagementService objEx = new Web.ExceptionManagementService();
			objEx.Url = ExManager.ExceptionLoggerAsmx;
			objEx.Credentials = ExManager.Credentials;
			return objEx.LogException(ExInfoSerialized, ExManager.PrtrackerProjectFolder);
		}

		private void buttonDontSend_Click(object sender, EventArgs e)
		{
			// Esc reaches this same result through CancelButton.
			this.DialogResult = DialogResult.Cancel;
		}
		#endregion //Private methods
	}
}
