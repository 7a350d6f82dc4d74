using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Fenrerix {
	/// <summary>
	/// An implementation of a moving MessageBox that uses controls to create a dynamic message box.
	/// </summary>
	class UIMessageBox : Form {
		#region Constructor

		public UIMessageBox() {
		}

		#endregion

		#region Variables

		#region Const Variables

		private const int SC_CLOSE = 0xF060;
		private const int MF_GRAYED = 0x00000001;

		#endregion

		#region Private Properties

		/// <summary>
		/// All dialog state is static. Each Show call overwrites it, and the result is read back
		/// from UIReturnButton after the dialog closes.
		/// </summary>
		private static UIMessageBox newMessageBox;//The MessageBox
		private static Label frmMessage;//The text of the MessageBox
		private static Icon frmIcon;//The Icon that will be shown
		private static PictureBox pbIcon;//The PictureBox that will show the Icon

		//All the TableLayoutPanels that the MessageBox will use.
		private static TableLayoutPanel tlpButtons;//The TableLayoutPanel that holds the buttons.
		private static TableLayoutPanel tlpMessageText;//The TableLayoutPanel that holds the Text.
		private static TableLayoutPanel tlpIcon;//The TableLayoutPanel that holds the Icon PictureBox.

		//All the buttons that can be shown
		private static Button buttonOK;
		private static Button buttonCancel;
		private static Button buttonYes;
		private static Button buttonNo;
		private static Button buttonAbort;
		private static Button buttonRetry;
		private static Button buttonIgnore;

		//Boolean that determines if the Icon is/isn't to be shown.
		private static NumberButtons m_numberButtons;
		private static bool IsIconShown;

		//Returns the buttons that was used to close the MessageBox.
		private static DialogResult UIReturnButton;

		//Determines what buttons of the MessageBox are used to show.
		private static MessageBoxButtons m_MessageBoxButtons;

		#endregion

		#endregion

		#region Helper Functions

		#region Import Functions

		[DllImport("User32")]
		private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

		[DllImport("User32")]
		private static extern int EnableMenuItem(IntPtr hMenu, int wIDEnableItem, int wEnable);

		#endregion

		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// UIMessageBox
			// 
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UIMessageBox";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}

		private void MessageBox_Load(object sender, EventArgs e) {
			if (Environment.OSVersion.Platform == PlatformID.Win32NT) // user32 is Windows only
			EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_GRAYED);
		}

		//Figures out the size of the MessageBox.
		private static Size MakeDialogSize(string Message, string title) {
			//Setting starting size variables
			int PictureBoxWidth = 55;
			int ButtonHeight = 50;
			int TableToTextTitleHeightPADDING = 35;
			int HeightOffset = 25;
			int DoublePADDING = 5;

			int MaxMessageWidthTab = ButtonHeight + TableToTextTitleHeightPADDING + HeightOffset;


			int TwoButtonWidth = 255;
			int MultiButtonWidth = 170;
			int OneButtonWidth = 100;

			//This little bit of code was actually pretty hard to figure out.  In short it figures out the proper size 
			//by figuring out how many words are in the message and adjusting from there.
			int MessageWords = Message.Length * 5;
			int heightTimes = 25;

			//This little bit of code was actually pretty hard to figure out.  In short it figures out the proper size 
			//by figuring out how many words are in the title and adjusting from there.

			int TitleWords = title.Length * 5;

			int WidthSize = 0;
			int HeightDimensions = 0;

			//These values are set to zero to start off the dimensions.

			string[] sentences = Message.Split('\n');
			// Integer half of the newline-separated pieces: one line gives 0, three lines give 1.
			int numLines = sentences.Length / 2;

			//If there are more title words than message words
			if (MessageWords < TitleWords) {
				// A title longer than the message sets the width at 5 pixels per title character.
				WidthSize += TitleWords;//Set the width to the title width size.
				HeightDimensions += (heightTimes + TableToTextTitleHeightPADDING);//Add one row
			} else {
				//This is used to ensure that the form isn't too small
				WidthSize -= (numLines * 10);

				//Crafted algorithm deciding the Width Dimensions of the form.
				WidthSize += (int)(Math.Sqrt(MessageWords * heightTimes * 8) + DoublePADDING);

				// Height grows with a quarter of the computed width.
				HeightDimensions += ((WidthSize / 4) + TableToTextTitleHeightPADDING);
			}

			HeightDimensions += (6 * numLines);

			//If the Icon is suppose to be shown.
			if (IsIconShown) {
				//Add some width
				WidthSize += PictureBoxWidth;
				//If there is nothing on screen
				if (HeightDimensions < ButtonHeight) {
					//Set the height dimensions to the size that is in the title width.
					HeightDimensions = heightTimes + MaxMessageWidthTab + DoublePADDING;
				}
				//If the height dimensions are still too short
				if (HeightDimensions < MaxMessageWidthTab) {
					// MaxMessageWidthTab is 50 + 35 + 25 = 110. With an icon, heights under 50
					// become 140 and heights under 110 become 115.
					HeightDimensions = MaxMessageWidthTab + DoublePADDING;
				}
			} else {
				//This block of code finds the minimum size of the message so that the message doesn't look wrong.
				if (!(HeightDimensions > TableToTextTitleHeightPADDING + 75)) {
					// Without an icon the height is never below 110.
					HeightDimensions = TableToTextTitleHeightPADDING + 75;
				}
			}

			//This figures out the width, based off of the number of buttons in the form, so that the message and
			//the buttons are not squishded together.
			if (m_numberButtons == NumberButtons.Two) {
				// Minimum widths are 185 for two buttons, 115 for one and 270 for three (the base
				// value plus 15). A width at or above the base value is kept as is.
				if (WidthSize < MultiButtonWidth) {
					WidthSize = MultiButtonWidth + 3 * DoublePADDING;
				}
			} else if (m_numberButtons == NumberButtons.One) {
				if (WidthSize < OneButtonWidth) {
					WidthSize = OneButtonWidth + 3 * DoublePADDING;
				}
			} else {
				if (WidthSize < TwoButtonWidth) {
					WidthSize = TwoButtonWidth + 3 * DoublePADDING;
				}
			}

			return new Size(WidthSize, HeightDimensions);
		}

		//Creates the MessageBox
		private static void BuildMessageBox(string title, string Message) {
			//Creates the form and calculates the dimensions.
			newMessageBox = new UIMessageBox();
			newMessageBox.Size = MakeDialogSize(Message, title);

			//Creates the TLPs and the PictureBox
			tlpButtons = new TableLayoutPanel();
			tlpIcon = new TableLayoutPanel();
			tlpMessageText = new TableLayoutPanel();
			pbIcon = new PictureBox();

			frmMessage = new Label();

			//This initialization needs to be here as it tells the TLP to be created later even when asked.
			tlpButtons.SuspendLayout();
			tlpIcon.SuspendLayout();
			tlpMessageText.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(pbIcon)).BeginInit();
			newMessageBox.SuspendLayout();

			//Determines the number of columns that the TLP for buttons should have.
			//The actually number of buttongs are 3,5, and 7 because of the space between.
			if (m_numberButtons == NumberButtons.Three) {
				// Buttons sit in the odd columns, 80 pixels wide with 5-pixel gaps. The 50%
				// columns on each side centre them. AbortRetryIgnore shows Abort, Retry and
				// Ignore; YesNoCancel shows Yes, No and Cancel.
				tlpButtons.ColumnCount = 7;
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

				//Nice little trick I stumbled on because the TableLayoutPanels don't
				//actually arrange properly to keep the entire width used.
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5));
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5));
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));

				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
				if (m_MessageBoxButtons == MessageBoxButtons.AbortRetryIgnore) {
					ButtonStatements(ButtonResponseType.Abort, 1);
					ButtonStatements(ButtonResponseType.Retry, 3);
					ButtonStatements(ButtonResponseType.Ignore, 5);
				} else {
					ButtonStatements(ButtonResponseType.Yes, 1);
					ButtonStatements(ButtonResponseType.No, 3);
					ButtonStatements(ButtonResponseType.Cancel, 5);
				}
			} else if (m_numberButtons == NumberButtons.Two) {
				tlpButtons.ColumnCount = 5;
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

				//This addes the Columns to even out the size of the buttons for when the size of the messagebox grows or shrinks.
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5));
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

				if (m_MessageBoxButtons == MessageBoxButtons.YesNo) {
					ButtonStatements(ButtonResponseType.Yes, 1);
					ButtonStatements(ButtonResponseType.No, 3);
				} else if (m_MessageBoxButtons == MessageBoxButtons.RetryCancel) {
					ButtonStatements(ButtonResponseType.Retry, 1);
					ButtonStatements(ButtonResponseType.Cancel, 3);
				} else {
					ButtonStatements(ButtonResponseType.OK, 1);
					ButtonStatements(ButtonResponseType.Cancel, 3);
				}
			} else {
				tlpButtons.ColumnCount = 3;
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

				//This addes the Columns to even out the size of the buttons for when the size of the messagebox grows or shrinks.
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
				tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

				ButtonStatements(ButtonResponseType.OK, 1);
			}

			tlpButtons.Dock = DockStyle.Bottom;
			tlpButtons.Name = "tlpButtons";
			// Row 0 holds the buttons; row 1 is a 5-pixel spacer under them.
			tlpButtons.RowCount = 2;

			// 0-Buttons 
			tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			// 5 - Spacer
			tlpButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 5));
			tlpButtons.BackColor = Color.Transparent;
			tlpButtons.Size = new Size(newMessageBox.Width, 40);

			//Sets the PictureBox to the IMAGE of the Icon and docks it.
			pbIcon.Location = new Point(0, 0);
			pbIcon.Name = "pbIcon";
			pbIcon.Size = new Size(38, 38);
			pbIcon.Dock = DockStyle.Fill;

			//Sets the TLP for the PictureBox and puts the picturebox in the correct place.
			tlpIcon.ColumnCount = 3;

			// 0-Spaces on left.
			tlpIcon.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 6));
			//Size of PictureBox
			tlpIcon.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 38));
			// 0-Spaces on right.
			tlpIcon.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 6));

			tlpIcon.Controls.Add(pbIcon, 1, 1);
			tlpIcon.Dock = DockStyle.Left;
			tlpIcon.Location = new Point(0, 0);
			tlpIcon.Name = "tlpIcon";

			tlpIcon.RowCount = 4;

			// 0-Spaces on top
			tlpIcon.RowStyles.Add(new RowStyle(SizeType.Absolute, 6));
			//Size of PictureBox
			tlpIcon.RowStyles.Add(new RowStyle(SizeType.Absolute, 38));
			// 0 -Spaces on Bottom
			tlpIcon.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			tlpIcon.RowStyles.Add(new RowStyle(SizeType.Absolute, 6));

			tlpIcon.BackColor = Color.Transparent;
			// The icon panel takes the dialog height minus the 40-pixel button strip and 25 more.
			tlpIcon.Size = new Size(50, newMessageBox.Height - tlpButtons.Height - 25);
			tlpIcon.Controls.Add(pbIcon);

			//This sets the Label that contains the Message
			frmMessage.Dock = DockStyle.Fill;
			frmMessage.Text = Message;
			frmMessage.TextAlign = ContentAlignment.MiddleLeft;

			//Sets where the Message should start on screen.  When an icon is shown, 
			//it moves the message text further over to the right.
			if (IsIconShown) {
				tlpMessageText.ColumnCount = 2;

				tlpMessageText.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

				//3 - Spaces on right
				tlpMessageText.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 6));
				tlpMessageText.Controls.Add(frmMessage, 0, 0);
				tlpMessageText.Location = new Point(50 + 7, 10);
			} else {
				tlpMessageText.ColumnCount = 3;

				//3 - Spaces on left
				tlpMessageText.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 6));
				tlpMessageText.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

				//3 - Spaces on right
				tlpMessageText.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 6));
				tlpMessageText.Controls.Add(frmMessage, 1, 0);
				tlpMessageText.Location = new Point(50 + 7, 10);
			}

			tlpMessageText.Dock = DockStyle.Fill;
			tlpMessageText.Name = "tlpMessageText";
			tlpMessageText.RowCount = 2;

			//Row 0 -Size for the text
			tlpMessageText.RowStyles.Add(new RowStyle(SizeType.Percent, 100));

			tlpMessageText.BackColor = Color.Transparent;
			tlpMessageText.Size = new Size(newMessageBox.Width - tlpIcon.Width, newMessageBox.Height - tlpButtons.Height - 25);

			newMessageBox.AutoScaleDimensions = new SizeF(6F, 13F);
			newMessageBox.AutoScaleMode = AutoScaleMode.Font;
			// Add order matters for docking. The Fill panel is added first so it is laid out last
			// and takes only the space left by the Left and Bottom panels.
			newMessageBox.Controls.Add(tlpMessageText);
			// The icon panel is only added when an icon is requested; otherwise the message column
			// gets the full width.
			if (IsIconShown) newMessageBox.Controls.Add(tlpIcon);
			newMessageBox.Controls.Add(tlpButtons);
			newMessageBox.Name = "UIMessageBox";
			newMessageBox.StartPosition = FormStartPosition.CenterScreen;
			newMessageBox.FormBorderStyle = FormBorderStyle.FixedDialog;
			newMessageBox.MaximizeBox = false;
			newMessageBox.MinimizeBox = false;
			newMessageBox.Text = title;
			newMessageBox.KeyDown += new KeyEventHandler(MessageBox_KeyDown);

			//Closes the TLPs
			tlpIcon.ResumeLayout(false);
			tlpButtons.ResumeLayout(false);
			tlpMessageText.ResumeLayout(false);
			tlpMessageText.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(pbIcon)).EndInit();
			newMessageBox.ResumeLayout(false);

			//If something other than allowing the user to close the form
			if (m_MessageBoxButtons == MessageBoxButtons.YesNo && Environment.OSVersion.Platform == PlatformID.Win32NT) {
				// YesNo has no Cancel, so the Close item is greyed to require a Yes or No answer.
				// Other sets keep Close enabled.
				EnableMenuItem(GetSystemMenu(newMessageBox.Handle, false), SC_CLOSE, MF_GRAYED);
			}
		}

		#endregion

		#region Show Methods

		//Displays the MessageBox to the User with the specified text and a default title.
		public static DialogResult Show(string Message) {
			return Show(Message, "");
		}

		//Displays the MessageBox to the User with the specified title and Buttons to be used.
		public static DialogResult Show(string Message, string Title) {
			return Show(Message, Title, MessageBoxButtons.OK);
		}

		//Displays the MessageBox to the User with the specified Buttons to be used.
		public static DialogResult Show(string Message, string Title, MessageBoxButtons MButtons) {
			return Show(Message, Title, MButtons, MessageBoxIcon.None);
		}

		//Displays the MessageBox to the User with the specified Icon.
		public static DialogResult Show(string Message, string Title, MessageBoxButtons MButtons, MessageBoxIcon MIcon) {
			if (Title == "") {
				// A blank title is padded to 11 spaces, which also feeds the width estimate (11 *
				// 5 = 55). A null Title or Message throws once its Length is read.
				Title = "           ";
			}

			//Sets the buttons.
			m_MessageBoxButtons = MButtons;

			//Sets whether the Form has an Icon or not.
			if (MessageBoxIcon.None == MIcon) IsIconShown = false;
			else IsIconShown = true;

			SetNumberOfButtons(MButtons);

			// SetNumberOfButtons and IsIconShown must be set first because the size and column
			// layout read them. IconStatements must run after this, since it fills the pbIcon
			// created here.
			BuildMessageBox(Title, Message);
			//Does nothing if the Icon is None
			IconStatements(MIcon);

			// Blocks until a button or key handler closes the form; the choice is then read from
			// UIReturnButton. Closing from the title bar leaves the Cancel result set here.
			UIReturnButton = DialogResult.Cancel;
			newMessageBox.ShowDialog();
			newMessageBox.Dispose();

			return UIReturnButton;
		}

		#endregion

		#region Event Handlers
		private static void MessageBox_KeyDown(object sender, KeyEventArgs e) {
			switch (e.KeyCode) {
				case Keys.Enter:
					// Enter picks OK or Yes. With RetryCancel or AbortRetryIgnore, Enter does
					// nothing.
					if (m_MessageBoxButtons == MessageBoxButtons.OKCancel || m_MessageBoxButtons == MessageBoxButtons.OK) {
						buttonOK_Click(sender, null);
					} else if (m_MessageBoxButtons == MessageBoxButtons.YesNo || m_MessageBoxButtons == MessageBoxButtons.YesNoCancel) {
						buttonYes_Click(sender, null);
					}
					break;
				case Keys.Escape:
					// Escape only cancels for sets that include Cancel. With YesNo or OK it is
					// ignored.
					if (m_MessageBoxButtons == MessageBoxButtons.YesNoCancel || m_MessageBoxButtons == MessageBoxButtons.OKCancel || m_MessageBoxButtons == MessageBoxButtons.RetryCancel) {
						buttonCancel_Click(sender, null);
					}
					break;
			}
		}

		private static void buttonOK_Click(object sender, EventArgs e) {
			UIReturnButton = DialogResult.OK;
			// Closing the modal form ends ShowDialog in Show (under Mono, a disposed one would leave
			// the dialog beneath it disabled).
			newMessageBox.Close();
		}

		private static void buttonCancel_Click(object sender, EventArgs e) {
			UIReturnButton = DialogResult.Cancel;
			newMessageBox.Close();
		}

		private static void buttonYes_Click(object sender, EventArgs e) {
			UIReturnButton = DialogResult.Yes;
			newMessageBox.Close();
		}

		private static void buttonNo_Click(object sender, EventArgs e) {
			UIReturnButton = DialogResult.No;
			newMessageBox.Close();
		}

		private static void buttonAbort_Click(object sender, EventArgs e) {
			UIReturnButton = DialogResult.Abort;
			newMessageBox.Close();
		}

		private static void buttonRetry_Click(object sender, EventArgs e) {
			UIReturnButton = DialogResult.Retry;
			newMessageBox.Close();
		}

		private static void buttonIgnore_Click(object sender, EventArgs e) {
			UIReturnButton = DialogResult.Ignore;
			newMessageBox.Close();
		}
		#endregion

		#region Switch Statements

		//Creates a single button
		private static void ShowButton(Button button, string text, string tag, int column) {

			button = new Button();

			button.Text = text;
			// The Tag drives dispatch in button_Click and must match one of its case strings
			// exactly.
			button.Tag = tag;
			button.Size = new Size(80, 25);
			button.Click += new EventHandler(button_Click);

			tlpButtons.Controls.Add(button, column, 0);
		}

		//Event for when a button is clicked
		private static void button_Click(object sender, EventArgs e) {
			Button button = (Button)sender;
			// A Tag matching no case is ignored, and the dialog stays open.
			switch (button.Tag.ToString()) {
				case "OK":
					buttonOK_Click(sender, e);
					break;
				case "Cancel":
					buttonCancel_Click(sender, e);
					break;
				case "Yes":
					buttonYes_Click(sender, e);
					break;
				case "No":
					buttonNo_Click(sender, e);
					break;
				case "Abort":
					buttonAbort_Click(sender, e);
					break;
				case "Ignore":
					buttonIgnore_Click(sender, e);
					break;
				case "Retry":
					buttonRetry_Click(sender, e);
					break;
			}
		}

		//Sets the number of buttons that should be shown
		private static void SetNumberOfButtons(MessageBoxButtons buttons) {
			switch (buttons) {
				case MessageBoxButtons.OK:
					m_numberButtons = NumberButtons.One;
					break;
				case MessageBoxButtons.OKCancel:
				//No break after this statement as it is
				//suppose to continue to the next statement.
				case MessageBoxButtons.YesNo:
				case MessageBoxButtons.RetryCancel:
					m_numberButtons = NumberButtons.Two;
					break;
				case MessageBoxButtons.AbortRetryIgnore:
				case MessageBoxButtons.YesNoCancel:
					m_numberButtons = NumberButtons.Three;
					break;
			}
		}

		//Decides what buttons to show based off of the specified type.
		private static void ButtonStatements(ButtonResponseType buttonResponseType, int column) {
			switch (buttonResponseType) {
				case ButtonResponseType.OK:
					ShowButton(buttonOK, Program.Text.OK, "OK", column);
					break;
				case ButtonResponseType.Cancel:
					ShowButton(buttonCancel, Program.Text.Cancel, "Cancel", column);
					break;
				case ButtonResponseType.Yes:
					ShowButton(buttonYes, Program.Text.YesWAmp, "Yes", column);
					break;
				case ButtonResponseType.No:
					ShowButton(buttonNo, Program.Text.NoWAmp, "No", column);
					break;
				case ButtonResponseType.Abort:
					ShowButton(buttonAbort, Program.Text.Abort, "Abort", column);
					break;
				case ButtonResponseType.Retry:
					ShowButton(buttonRetry, Program.Text.Retry, "Retry", column);
					break;
				case ButtonResponseType.Ignore:
					ShowButton(buttonIgnore, Program.Text.Ignore, "Ignore", column);
					break;
			}
		}

		//Sets the icon to the icon type specified.
		private static void IconStatements(MessageBoxIcon MIcon) {
			// Warning, Error, Stop and Information share values with Exclamation, Hand and
			// Asterisk in MessageBoxIcon, so they land in these cases.
			switch (MIcon) {
				case MessageBoxIcon.Exclamation:
					frmIcon = SystemIcons.Exclamation;
					break;
				case MessageBoxIcon.Hand:
					frmIcon = SystemIcons.Error;
					break;
				case MessageBoxIcon.Asterisk:
					frmIcon = SystemIcons.Information;
					break;
				case MessageBoxIcon.Question:
					frmIcon = SystemIcons.Question;
					break;
				case MessageBoxIcon.None:
					return;
			}

			// The system icon is scaled to 32 x 32 to fit the 38-pixel icon cell.
			Image img = new Bitmap(frmIcon.ToBitmap(), 32, 32);
			pbIcon.Image = img;
		}
		#endregion

	}
}
