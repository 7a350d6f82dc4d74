/*
 * A movable text label for the form designer, created fresh or rebuilt from a saved
 * UserDefinedLabel, and turned back into one by MakeLabel. The text is drawn by an inner label1
 * that fills the control, while Text and TextAlignment keep their own copies and push each change
 * into it. Pressing the mouse on label1 focuses the control, starts a drag and shows the label's
 * properties. Gaining focus shows the base text box and lightens the background, and losing focus
 * hides the box again. AssignedToLabel is a variant whose text comes from the program's strings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace Fenrerix
{
	public class DesignerLabel : DesignerControl
    {
		private int m_StartX, m_StartY;
		private bool m_Dragging = false;
		protected string m_Text;
		/// <summary>
		/// Kept as a name rather than a ContentAlignment; SetTextAlignment maps it when it is
		/// applied to label1.
		/// </summary>
		protected string m_TextAlignment = "Left";
		System.Windows.Forms.Label label1;

		public DesignerLabel()
        {
			InitializeComponent();
			Label.Visible = false;
			Text = "Label";
			this.Top = 0;
			this.Left = 0;
			Width = 100;
			// Takes the first free index reported by TabIndexManager.
			this.BaseTabIndex = TabIndexManager.GetFirstAvailableIndex();
			label1.BorderStyle = BorderStyle.None;
			label1.BackColor = SystemColors.ControlLightLight;
			label1.ForeColor = SystemColors.ControlText;
			this.textBox.Visible = false;
		}

		/// <summary>
		/// Rebuilds a label from saved data. Like a new label it hides the base caption and text
		/// box; it keeps label1's designer colours, those of a label that is not selected.
		/// </summary>
		public DesignerLabel(UserDefinedLabel label)
		{
			InitializeComponent();
			Label.Visible = false;
			this.textBox.Visible = false;
			Text = label.Text;
			BaseTabIndex = label.TabIndex;
			this.Top = label.Y;
			this.Left = label.X;
			this.Width = label.Width;
			// Goes through the property so label1 also gets the mapped alignment.
			this.TextAlignment = label.TextAlignment;
		}

		[Category("Appearance")]
		[Description("How the label text is displayed on the problem report form")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string Text
        {
			get 
            { 
                return m_Text; 
            }

			set
            {
				m_Text = value; 
                // label1 is what actually shows the text, so it is kept in step with m_Text.
                label1.Text = value;
            }
        }

		[TypeConverter(typeof(TextAlignmentConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The text alignment for the label: left, right or center")]
		[DefaultValue("Left")]
		[Category("Behavior")]
		public string TextAlignment
        {
			get
            {
				return m_TextAlignment;
            }

			set
            {
				m_TextAlignment = value;
				label1.TextAlign = SetTextAlignment(value);
            }
        }
		
		[Browsable(false)]
		public override string LabelPosition
        {
			get { return null; }
        }

		/// <summary>
		/// "Left", "Right" and "Center" are the middle alignments; unmatched values, including
		/// null, fall through to TopRight.
		/// </summary>
		public static ContentAlignment SetTextAlignment(string textAlignment)
		{
			switch (textAlignment)
			{
				case "Left":
				case "MiddleLeft":
					return ContentAlignment.MiddleLeft;
				case "Right":
				case "MiddleRight":
					return ContentAlignment.MiddleRight;
				case "Center":
				case "MiddleCenter":
					return ContentAlignment.MiddleCenter;
				case "TopLeft":
					return ContentAlignment.TopLeft;
				case "TopCenter":
					return ContentAlignment.TopCenter;
				case "BottomLeft":
					return ContentAlignment.BottomLeft;
				case "BottomRight":
					return ContentAlignment.BottomRight;
				case "BottomCenter":
					return ContentAlignment.BottomCenter;
				default:
					return ContentAlignment.TopRight;
			}
		}

		public UserDefinedLabel MakeLabel()
		{
			UserDefinedLabel label = new UserDefinedLabel();
			label.Text = Text;
			label.TabIndex = TabIndex;
			label.Width = Width;
			label.X = this.Left;
			label.Y = this.Top;
			// The alignment name is saved exactly as set, and the rebuilding constructor passes it
			// back through TextAlignment.
			label.TextAlignment = m_TextAlignment;
			return label;
		}

        #region Events

        private void LabelControl_MouseDown(object sender, MouseEventArgs e)
        {
            m_Dragging = true;
            m_StartX = e.X;
            m_StartY = e.Y;
			// Focusing runs OnGotFocus, which shows the text box and sets the background.
			Focus();
			PropertyGrid.SelectedObject = new DesignerLabelPropertyFilter(this);
        }

        private void LabelControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_Dragging)
            {
                // Example: pressed at (10,4) and now at (13,2), so the control moves 3 right and 2
                // up.
                Left = Left + (e.X - m_StartX);
                Top = Top + (e.Y - m_StartY);
            }
        }

        private void LabelControl_MouseUp(object sender, MouseEventArgs e)
        {
            m_Dragging = false;
        }
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			PropertyGrid.SelectedObject = new DesignerLabelPropertyFilter(this);
			label1.BackColor = SystemColors.ControlLightLight;
			textBox.Visible = true;
			textBox.Focus();
		}

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
			label1.BackColor = SystemColors.Control;
			textBox.Visible = false;
			// Puts label1 back on top of the other child controls now that the text box is hidden.
			label1.BringToFront();
        }

		#endregion
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Name = "label1";
			this.label1.Text = "label1";
			this.label1.MouseDown += new MouseEventHandler(LabelControl_MouseDown);
			this.label1.MouseMove += new MouseEventHandler(LabelControl_MouseMove);
			this.label1.MouseUp += new MouseEventHandler(LabelControl_MouseUp);
			// 
			// DesignerLabel
			// 
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Controls.Add(this.label1);
			this.Name = "DesignerLabel";
			this.Size = new System.Drawing.Size(100, ProblemReportFormDesigner.FieldHeight);
			this.X = 15;
			this.Y = 15;
			this.ResumeLayout(false);

		}
	}

	/// <summary>
	/// The constructor sets the text through the base property so label1 shows it; the hiding Text
	/// has no setter and always returns the current program string.
	/// </summary>
	public class AssignedToLabel : DesignerLabel
    {
		public AssignedToLabel() : base()
        {
			base.Text = Program.Text.AssignedTo;
        }

		[Category("Appearance")]
		[Description("How the label text is displayed on the problem report form")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public new string Text
		{
			get
			{
				return Program.Text.AssignedTo;
			}
		}
	}
}
