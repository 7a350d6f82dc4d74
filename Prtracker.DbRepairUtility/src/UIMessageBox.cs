using System;
using System.Windows.Forms;
using System.Drawing;

namespace Fenrerix
{
    /// <summary>
    /// Selects which button ButtonStatements creates; each name matches the Tag string that
    /// button_Click dispatches on.
    /// </summary>
    public enum ButtonResponseType
    {
        OK,
        Cancel,
        Yes,
        No,
        Retry,
        Ignore,
        Abort
    }

    /// <summary>
    /// Values equal the button count. SetNumberOfButtons picks one from the MessageBoxButtons
    /// style, and both the sizing and the column layout branch on it.
    /// </summary>
    public enum NumberButtons
    {
        One = 1,
        Two = 2,
        Three = 3
    }

    /// <summary>
    /// Replacement for MessageBox whose button captions come from Program.Text. All state is static
    /// and each Show builds a new form, so only one box can be open at a time and calls must not
    /// overlap.
    /// </summary>
    internal class UIMessageBox : System.Windows.Forms.Form
    {
        #region Constants

        // Constants used to remove X from title bar
        private const Int32 SC_CLOSE = 0xF060;
        private const Int32 MF_GRAYED = 0x1;

        #endregion

        #region Declarations

        /// <summary>
        /// These statics are shared by every call and overwritten by the next Show.
        /// </summary>
        static private UIMessageBox newMessageBox;

        static private Label frmMessage;
        static private Icon frmIcon;
        static private System.Windows.Forms.PictureBox pbIcon;
        
        static private System.Windows.Forms.TableLayoutPanel tlpButtons;
        static private System.Windows.Forms.TableLayoutPanel tlpMessageText;
        static private System.Windows.Forms.TableLayoutPanel tlpIcon;
        
        static private Button buttonOK;
        static private Button buttonCancel;
        static private Button buttonYes;
        static private Button buttonNo;
        static private Button buttonAbort;
        static private Button buttonRetry;
        static private Button buttonIgnore;
        
        static private NumberButtons m_numberButtons;

        static private Boolean IsIconShown;

        /// <summary>
        /// Show reads this after ShowDialog returns. The button handlers set it before disposing
        /// the form, since the form's own DialogResult is not used.
        /// </summary>
        static private DialogResult UIReturnButton;
        static private System.Windows.Forms.MessageBoxButtons m_MessageBoxButtons;

        #endregion

        #region Dll Imports

        // Windows method used to remove X from title bar
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        // Windows method used to remove X from title bar
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int EnableMenuItem(IntPtr hMenu, Int32 wIDEnableItem, Int32 wEnable);

        #endregion

        #region Load Events

        private void MessageBox_Load(object sender, EventArgs e)
        {
            // Remove X from title bar
            EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_GRAYED);
        }

        #endregion

        #region Build Message Box

        /*  MakeDialogSize estimates the dialog size from the length of the message and the title,
        *   the number of lines in the message, whether an icon is shown and the number of buttons.
        */
        static private Size MakeDialogSize(String Message, String title)
        {
            // Size Parameters for Icon
            Int32 Widthi = 55;  // Width of the Icon Box w/ Buffers on each side
            Int32 Heighti = 50; // Height of the Icon Box w/ Buffers on top and bottom
            Int32 Iconi = 35;   // Icon local height

            // Size Parameters for Title Bar
            Int32 Height_Title = 25; // Height of the Title Bar

            // Size Parameters for Text Buffer Windows (inside that of Message Window)
            Int32 Buffert = 5; // Buffer between text and walls of box (top and sides)

            // Combined Buffer and Title Height
            Int32 Buffers = Heighti + Iconi + Height_Title;

            // Minimum widths for three, two and one buttons
            Int32 MinWidthThree = 255;
            Int32 MinWidthTwo = 170;
            Int32 MinWidthOne = 100;

            Int32 AVGSizeMessage = 5;   // Average size of single message character in pixels
            Int32 AVGSizeTitle = 5;     // Average size of single title character in pixels

            // Message and title must not be null; Length throws here before any form exists.
            Int32 SizeMessage = Message.Length * AVGSizeMessage; // Approximated Message width
            Int32 CharacterSizeMessage = 25;
            Int32 SizeTitle = title.Length * AVGSizeTitle; // Approximated Title width

            Int32 width = 0;     // Width of entire Message Box
            Int32 Height = 0;    // Height of entire Message Box

            // Half the number of lines in the message
            int NewlineCount = Message.Split(new char[] { '\n' }).Length / 2;

            // NewlineCount uses integer division, so one line gives 0 and two or three lines give
            // 1. When the title is wider, the width follows the title and the height starts at 25
            // + 35 = 60. Otherwise the width grows with the square root of the message area.
            // Example: 40 characters on one line with a 10-character title gives 200 >= 50, so
            // width = sqrt(200 * 25 * 8) + 5 = 205 and height = 205 / 4 + 35 = 86.
            if (SizeMessage < SizeTitle)
            {
                width += SizeTitle;
                Height += CharacterSizeMessage + Iconi;
            }
            else
            {
                width -= NewlineCount * 10;             // Subtract some width so the message box exploits the height increase due to the lines of text
                width += (int)Math.Sqrt(SizeMessage * CharacterSizeMessage * 8) + Buffert;
                Height += width / 4 + Iconi;
            }

            // Window's height adjusting for Lines of text in message 
            Height += (6) * NewlineCount;

            // Widow's width appropriately adjusting for Icon
            if (IsIconShown == true)
            {
                // With an icon, the width gains 55 and the height is raised to at least 110 + 5 =
                // 115. A height under 50 jumps to 140 instead.
                width += Widthi;
                if (Height < Heighti)
                {
                    Height = CharacterSizeMessage + Buffers + Buffert;
                }

                if (Height < Buffers)
                {
                    Height = Buffers + Buffert;
                }
                
            }
            else
            {
                // Without an icon the height is at least 35 + 15 * 5 = 110, so the 40-character
                // example rises from 86 to 110.
                if (Height <= Iconi + 15 * Buffert)
                {
                    Height = Iconi + 15 * Buffert;
                }
            }
            
            // Widow's width appropriately adjusting for Buttons
            if (m_numberButtons == NumberButtons.Two)
            {
                // Below the minimum, the width jumps to the minimum plus 15. A 150-pixel
                // two-button box becomes 185, while one of 175 stays 175.
                if (width < MinWidthTwo)
                {
                    width = MinWidthTwo + 3 * Buffert;
                }
            }
            else if (m_numberButtons == NumberButtons.One)
            {
                if (width < MinWidthOne)
                {
                    width = MinWidthOne + 3 * Buffert;
                }

            }
            else
            {
                // Any count other than One or Two is sized as three buttons.
                if (width < MinWidthThree)
                {
                    width = MinWidthThree + 3 * Buffert;
                }
            }
            return new Size(width, Height);
            
        }
        // Creates all controls tha will be used on the Message Form
        static private void BuildMessageBox(String title, String Message)
        {            
            // Show must set IsIconShown and m_numberButtons before this call, because
            // MakeDialogSize reads them.
            newMessageBox = new UIMessageBox(); // new Main Window

            // Create the different panels that will hold our controls
            newMessageBox.Size = MakeDialogSize(Message, title);    // MessageForm Size
            
            tlpButtons = new System.Windows.Forms.TableLayoutPanel(); // Buttons
            tlpIcon = new System.Windows.Forms.TableLayoutPanel();    // Icon
            tlpMessageText = new System.Windows.Forms.TableLayoutPanel(); // Message
            pbIcon = new System.Windows.Forms.PictureBox(); // PictureBox used for icon
            frmMessage = new System.Windows.Forms.Label(); // Label used for message
            
            // Suspend Layout For Rendering Support
            tlpButtons.SuspendLayout();
            tlpIcon.SuspendLayout();
            tlpMessageText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbIcon).BeginInit();
            newMessageBox.SuspendLayout();

            // The outer percent columns share the spare width so the 80-pixel buttons stay
            // centred. Buttons sit only in odd columns, with 5-pixel columns between them.
            if (m_numberButtons == NumberButtons.Three)
            {
                tlpButtons.ColumnCount = 7;
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
                if (m_MessageBoxButtons == MessageBoxButtons.AbortRetryIgnore)
                {
                    ButtonStatements(ButtonResponseType.Abort, 1);
                    ButtonStatements(ButtonResponseType.Retry, 3);
                    ButtonStatements(ButtonResponseType.Ignore, 5);
                }
                else
                {
                    ButtonStatements(ButtonResponseType.Yes, 1);
                    ButtonStatements(ButtonResponseType.No, 3);
                    ButtonStatements(ButtonResponseType.Cancel, 5);
                }
                
            }
            else if (m_numberButtons == NumberButtons.Two)
            {
                tlpButtons.ColumnCount = 5;
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));

                if (m_MessageBoxButtons == MessageBoxButtons.YesNo)
                {
                    ButtonStatements(ButtonResponseType.Yes, 1);
                    ButtonStatements(ButtonResponseType.No, 3);
                }
                else if (m_MessageBoxButtons == MessageBoxButtons.RetryCancel)
                {
                    ButtonStatements(ButtonResponseType.Retry, 1);
                    ButtonStatements(ButtonResponseType.Cancel, 3);
                }
                else
                {
                    ButtonStatements(ButtonResponseType.OK, 1);
                    ButtonStatements(ButtonResponseType.Cancel, 3);
                }
                
            }
            else
            {
                tlpButtons.ColumnCount = 3;
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
                tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
                ButtonStatements(ButtonResponseType.OK, 1);
            }

            tlpButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            tlpButtons.Name = "tlpButtons";
            // The second row is a 5-pixel margin under the buttons; the first row takes the rest
            // of the 40-pixel panel.
            tlpButtons.RowCount = 2;
            tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            tlpButtons.BackColor = System.Drawing.Color.Transparent;

            tlpButtons.Size = new System.Drawing.Size(newMessageBox.Width, 40);

            // Fill Panel Sizes
            pbIcon.Location = new System.Drawing.Point(0, 0);
            pbIcon.Name = "pbIcon";
            pbIcon.Size = new System.Drawing.Size(38, 38);
            pbIcon.Dock = System.Windows.Forms.DockStyle.Fill;

            tlpIcon.ColumnCount = 3;
            tlpIcon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            tlpIcon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            tlpIcon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            tlpIcon.Controls.Add(pbIcon, 1, 1);
            tlpIcon.Dock = System.Windows.Forms.DockStyle.Left;
            tlpIcon.Location = new System.Drawing.Point(0, 0);
            tlpIcon.Name = "tlpIcon";
            tlpIcon.RowCount = 4;
            tlpIcon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            tlpIcon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            tlpIcon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpIcon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            tlpIcon.BackColor = System.Drawing.Color.Transparent;
            // The 25 subtracted here equals Height_Title in MakeDialogSize.
            tlpIcon.Size = new System.Drawing.Size(50, newMessageBox.Height - tlpButtons.Height - 25);
            tlpIcon.Controls.Add(pbIcon);

            frmMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            frmMessage.Text = Message;
            frmMessage.TextAlign = ContentAlignment.MiddleLeft;
            
            // With an icon, the icon panel gives the left margin and the text needs only a 6-pixel
            // right column. Without one, the text gets 6 pixels on each side.
            if (IsIconShown == true)
            {
                tlpMessageText.ColumnCount = 2;
                tlpMessageText.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
                tlpMessageText.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
                tlpMessageText.Controls.Add(frmMessage, 0, 0);

                tlpMessageText.Location = new System.Drawing.Point(57, 10);
            }
            else
            {
                tlpMessageText.ColumnCount = 3;
                tlpMessageText.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
                tlpMessageText.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
                tlpMessageText.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
                tlpMessageText.Controls.Add(frmMessage, 1, 0);

                tlpMessageText.Location = new System.Drawing.Point(57, 10);
            }


            tlpMessageText.Dock = System.Windows.Forms.DockStyle.Fill;

            tlpMessageText.Name = "tlpMessageText";
            tlpMessageText.RowCount = 2;
            tlpMessageText.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpMessageText.BackColor = System.Drawing.Color.Transparent;
            tlpMessageText.Size = new System.Drawing.Size(newMessageBox.Width - tlpIcon.Width, newMessageBox.Height - tlpButtons.Height - 25);
            
            newMessageBox.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            newMessageBox.AutoScaleMode = AutoScaleMode.Font;      
            
            // Add order matters for docking. Windows Forms docks the last-added control first, so
            // the buttons take the bottom and the icon the left before the message panel fills
            // what remains.
            newMessageBox.Controls.Add(tlpMessageText);    // Add Message Panel to New Message Box
            // The icon panel is always built but joins the form only when an icon was requested.
            if (IsIconShown == true)
                newMessageBox.Controls.Add(tlpIcon);        // Add Icon Panel to New Message Box
            newMessageBox.Controls.Add(tlpButtons);        // Add Button Panel to New Message Box
            
            newMessageBox.Name = "UIMessageBox"; // Message Form Name;

            newMessageBox.StartPosition = FormStartPosition.CenterScreen; // Set Start Position to Center Screen

            newMessageBox.FormBorderStyle = FormBorderStyle.FixedDialog;
            newMessageBox.MaximizeBox = false;
            newMessageBox.MinimizeBox = false;

            // Title of New Message Form
            newMessageBox.Text = title;

            // Event Handler in case Enter or Escape are pressed
            newMessageBox.KeyDown += new System.Windows.Forms.KeyEventHandler(MessageBox_KeyDown);
            
            // Resume Layouts Again For Rendering Support
            tlpIcon.ResumeLayout(false);
            tlpButtons.ResumeLayout(false);
            tlpMessageText.ResumeLayout(false);
            tlpMessageText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pbIcon).EndInit();
            newMessageBox.ResumeLayout(false);

            // Remove X from title bar if yes/no buttons are present
            if (m_MessageBoxButtons == MessageBoxButtons.YesNo)
            {
                // Reading Handle creates the window before ShowDialog. YesNo has no Cancel and
                // Escape is not mapped for it, so with the close item greyed the user must answer
                // Yes or No.
                EnableMenuItem(GetSystemMenu(newMessageBox.Handle, false), SC_CLOSE, MF_GRAYED);
            }

        }
        #endregion

        #region Overwrite MessageBox.Show Events and Statements

        // First virtualy overwrite message only
        static public DialogResult Show(string Message)
        {
            // Chains to the four-argument overload with an empty title, OK and no icon.
            return Show(Message, "");
        }

        // Next overwrite message and title
        static public DialogResult Show(string Message, string Title)
        {
            return Show(Message, Title, MessageBoxButtons.OK);
        }

        // Next overwrite message, title, and Buttons
        static public DialogResult Show(string Message, string Title, MessageBoxButtons MButtons)
        {
            return Show(Message, Title, MButtons, MessageBoxIcon.None);
        }

        // Finally overwrite message, title, Buttons, and Icon
        static public DialogResult Show(String Message, String Title, MessageBoxButtons MButtons, MessageBoxIcon MIcon)
        {
            // Since there will always be a title bar, we can't have a blank title bar
            if (Title == "")
            {
                Title = "           ";
            }


            // The result is reset because the previous call's answer is still stored. All static
            // state is set before BuildMessageBox, which reads it. IconStatements runs after it
            // because pbIcon is created there.
            UIReturnButton = DialogResult.Cancel; // Result when the box is closed without a button

            // Set Statements for the Message Box to be built (Buttons, Icons, etc)
            m_MessageBoxButtons = MButtons;

            // Sets Icon True or False
            if (MessageBoxIcon.None == MIcon) IsIconShown = false; else IsIconShown = true;
            
            // Sets the Number of Buttons
            SetNumberOfButtons(MButtons);

            // Creates all controls and panels that will compose the Message Form
            BuildMessageBox(Title, Message);

            // Figures which Icon to display based off of MessageBoxIcon Input
            IconStatements(MIcon);

            // Shows the Form
            newMessageBox.ShowDialog();

            // When we exit the form, which button did the user press?
            return UIReturnButton;

        }

        #endregion

        #region Event Handlers

        // Closes MessageBox when enter or escape is pressed
        static void MessageBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter answers OK or Yes. Escape answers Cancel only for styles that have a Cancel
            // button. Enter with RetryCancel or AbortRetryIgnore, Escape with OK, YesNo or
            // AbortRetryIgnore, and all other keys leave the box open.
            switch (e.KeyCode)
            {
                // Trigger the Enter Button
                case Keys.Enter:
                    // Enter trigger for OKCancel Message Window
                    if (m_MessageBoxButtons == MessageBoxButtons.OK || m_MessageBoxButtons == MessageBoxButtons.OKCancel)
                    {
                        buttonOK_Click(sender, null);
                        break;
                    }
                    // Enter trigger for YesNoCancel Message Window
                    else if (m_MessageBoxButtons == MessageBoxButtons.YesNo || m_MessageBoxButtons == MessageBoxButtons.YesNoCancel)
                    {
                        buttonYes_Click(sender, null);
                        break;
                    }
                    break;

                // Trigger the Escape Button
                case Keys.Escape:
                    // Escape trigger for OKCancel Message Window and RetryCancel Message Window
                    if (m_MessageBoxButtons == MessageBoxButtons.YesNoCancel || m_MessageBoxButtons == MessageBoxButtons.OKCancel || m_MessageBoxButtons == MessageBoxButtons.RetryCancel)
                    {
                        buttonCancel_Click(sender, null);
                        break;
                    }
                    break;
            }
            
        }

        // When OK button is pressed
        static void buttonOK_Click(object sender, EventArgs e)
        {
            // The result is stored before Dispose, which ends ShowDialog; Show then returns it.
            UIReturnButton = DialogResult.OK;
            newMessageBox.Dispose();
        }

        // When Cancel button is pressed
        static void buttonCancel_Click(object sender, EventArgs e)
        {
            UIReturnButton = DialogResult.Cancel;
            newMessageBox.Dispose();
        }

        // When Yes button is pressed
        static void buttonYes_Click(object sender, EventArgs e)
        {
            UIReturnButton = DialogResult.Yes;
            newMessageBox.Dispose();
        }

        // When No button is pressed
        static void buttonNo_Click(object sender, EventArgs e)
        {
            UIReturnButton = DialogResult.No;
            newMessageBox.Dispose();
        }

        // When Abort button is pressed
        static void buttonAbort_Click(object sender, EventArgs e)
        {
            UIReturnButton = DialogResult.Abort;
            newMessageBox.Dispose();
        }

        // When Retry button is pressed
        static void buttonRetry_Click(object sender, EventArgs e)
        {
            UIReturnButton = DialogResult.Retry;
            newMessageBox.Dispose();
        }

        // When Ignore button is pressed
        static void buttonIgnore_Click(object sender, EventArgs e)
        {
            UIReturnButton = DialogResult.Ignore;
            newMessageBox.Dispose();
        }

        #endregion

        #region Button & Icon Statements

        /// <summary>
        /// Tag carries the response name that button_Click switches on, so it must match one of its
        /// cases.
        /// </summary>
        static private void ShowButton(Button button, string text, string tag, Int32 column)
        {
             button = new System.Windows.Forms.Button();
             button.Text = text;
             button.Tag = tag;
             button.Size = new System.Drawing.Size(80, 25);
             button.Click += new EventHandler(button_Click);
             // Row 0 is the stretching row and row 1 is the bottom margin.
             tlpButtons.Controls.Add(button, column, 0);       
            
        }
        private static void button_Click(object sender, EventArgs e)
        {
            Button button = (Button) sender;

            // A Tag with no matching case does nothing and the dialog stays open.
            switch(button.Tag.ToString())
            {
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
        // Determines the number of buttons based off the MessageBoxButton input
        static private void SetNumberOfButtons(MessageBoxButtons buttons)
        {
            // Every defined MessageBoxButtons value is listed, so the count is set for the current
            // call.
            switch (buttons)
            {
                    // One button provided: OK
                case MessageBoxButtons.OK:
                    m_numberButtons = NumberButtons.One;
                    break;

                    // Two buttons provided: OKCancel, RetryCancel, YesNo
                case MessageBoxButtons.OKCancel:
                case MessageBoxButtons.YesNo:
                case MessageBoxButtons.RetryCancel:
                    m_numberButtons = NumberButtons.Two;
                    break;

                    // Three buttons provided: AbortRetryIgnore, YesNoCancel
                case MessageBoxButtons.AbortRetryIgnore:
                case MessageBoxButtons.YesNoCancel:
                    m_numberButtons = NumberButtons.Three;
                    break;
            }
        }
        
        // Determines which Buttons to display based off the number of buttons we are to display
        static private void ButtonStatements(ButtonResponseType buttonResponseType, Int32 column)
        {
            switch (buttonResponseType)
            {
                    
                case ButtonResponseType.OK:
                    // Captions come from Program.Text, which must exist before any box is shown.
                    ShowButton(buttonOK, Program.Text.OK, "OK", column); // New OK button if it is to be displayed
                    break;

                case ButtonResponseType.Cancel:
                    ShowButton(buttonCancel, Program.Text.Cancel, "Cancel", column); // New Cancel button if it is to be displayed
                    break;

                case ButtonResponseType.Yes:
                    ShowButton(buttonYes, Program.Text.YesWAmp, "Yes", column); // New Yes button if it is to be displayed
                    break;

                case ButtonResponseType.No:
                    ShowButton(buttonNo, Program.Text.NoWAmp, "No", column); // New No button if it is to be displayed
                    break;

                case ButtonResponseType.Abort:
                    ShowButton(buttonAbort, Program.Text.Abort, "Abort", column); // New Abort button if it is to be displayed
                    break;

                case ButtonResponseType.Retry:
                    ShowButton(buttonRetry, Program.Text.Retry, "Retry", column); // New Retry button if it is to be displayed
                    break;

                case ButtonResponseType.Ignore:
                    ShowButton(buttonIgnore, Program.Text.Ignore, "Ignore", column); // New Ignore button if it is to be displayed
                    break;

            }
        }
       
        // Displays correct icon according to the MessageBoxIcon
        static private void IconStatements(MessageBoxIcon MIcon)
        {
            // Warning, Error, Stop and Information share values with Exclamation, Hand and
            // Asterisk, so these cases cover every icon.
            switch (MIcon)
            {
                    // Exclamation Image
                case MessageBoxIcon.Exclamation:
                    frmIcon = SystemIcons.Exclamation;
                    break;

                    // Hand/Error Image
                case MessageBoxIcon.Hand:
                    frmIcon = SystemIcons.Error;
                    break;

                    // Asterisk/Information Image
                case MessageBoxIcon.Asterisk:
                    frmIcon = SystemIcons.Information;
                    break;

                    // Question Mark Image
                case MessageBoxIcon.Question:
                    frmIcon = SystemIcons.Question;
                    break;

                    // No Image
                case MessageBoxIcon.None:
                    // Returns before the bitmap step, which needs frmIcon set.
                    return; // Do nothing

            }

            // Icon Image to PictureBox (pbIcon)
            Image img = new Bitmap((Image)frmIcon.ToBitmap(), 32, 32);
            // The icon is redrawn at 32 by 32 inside the 38-pixel cell of the icon panel.
            pbIcon.Image = img;
            
        }
        #endregion


        #region Main Function

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UIMessageBox
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "UIMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }


        #endregion
    }

}
