/*
 * Shows a form field in the designer as a check box that can be dragged around the design surface.
 * The base caption and text box are hidden, and the control's width is set from the auto-sized
 * check box, both at construction and whenever the label changes. Pressing the mouse on the check
 * box starts a drag and shows this control in the property grid. Moving the mouse adds its offset
 * to the control's position until the button is released. Field settings that do not apply to a
 * check box are hidden and return fixed values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace Fenrerix
{
	[DefaultProperty("DefaultValue")]
	public class CheckboxFieldControl : UserDefinedFieldControl
	{
		#region Required Declarations
		private System.Windows.Forms.CheckBox checkBox = new System.Windows.Forms.CheckBox();
		/// <summary>
		/// Mouse position inside the check box where the drag began; each move shifts the control
		/// by the offset from this point.
		/// </summary>
		private int m_StartX, m_StartY;
		private bool m_Dragging = false;
		private System.ComponentModel.Container components = null;
		#endregion

		public CheckboxFieldControl(Field field) : base (field)
		{
			InitializeComponent();
			checkBox.AutoSize = true;
			checkBox.Text = field.Label;
			// Read after AutoSize and Text are set, so the control's width matches the check
			// box's.
			Width = checkBox.Width;
			Label.Visible = false;
			textBox.Visible = false;
		}

		#region Events
		#region Drag and Drop Events

		private void CheckboxControl_MouseDown(object sender, MouseEventArgs e)
		{
			m_Dragging = true;
			m_StartX = e.X;
			m_StartY = e.Y;
			PropertyGrid.SelectedObject = new DesignerControlPropertyFilter(this);
		}

		private void CheckboxControl_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_Dragging)
			{
				// Example: a drag started at (5,5) that reaches (8,6) moves the control 3 right
				// and 1 down; the mouse then sits at (5,5) in the check box again.
				Left = Left + (e.X - m_StartX);
				Top = Top + (e.Y - m_StartY);
			}
		}

		private void CheckboxControl_MouseUp(object sender, MouseEventArgs e)
		{
			m_Dragging = false;
		}

		#endregion
		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// checkBox
			// 
			this.checkBox.AutoSize = true;
			this.checkBox.Location = new System.Drawing.Point(0, 0);
			this.checkBox.Name = "checkBox";
			this.checkBox.MouseDown += new MouseEventHandler(CheckboxControl_MouseDown);
			this.checkBox.MouseMove += new MouseEventHandler(CheckboxControl_MouseMove);
			this.checkBox.MouseUp += new MouseEventHandler(CheckboxControl_MouseUp);
			this.checkBox.GotFocus += new EventHandler((c, e) => { this.PropertyGrid.SelectedObject = new DesignerControlPropertyFilter(this); });
			// 
			// CheckboxControl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.checkBox.AutoCheck = false;
			this.Controls.Add(this.checkBox);
			this.Name = "CheckBoxFieldControl";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region Public Properties
		[Description("Gets a reference to the text box control.")]
		[Category("Controls")]
		[Browsable(false)]
		public CheckBox CheckBox
		{
			get { return checkBox; }
		}

		[Browsable(false)]
		public override string LabelPosition
		{
			get { return null; }
		}

		[Browsable(false)]
		public override int FieldLength
		{
			get { return 0; }
		}

		[Browsable(false)]
		public override string DefaultValue
		{
			get { return null; }
		}

		[Browsable(false)]
		public override bool EntryRequired
		{
			get { return false; }
		}

		public override Field MakeField()
		{
			Field field = base.MakeField();
			// The check box carries its own text, so the saved field gets no label position.
			field.LabelPosition = null;
			return field;
		}

		public override string FieldLabel
        {
			get
            {
				return base.m_FieldLabel;
            }

			set
            {
				// An empty label is ignored and keeps the old label and width; null goes on to
				// RenameFieldLabel.
				if (value == "")
				{
					return;
				}
				RenameFieldLabel(value);
				// Uses m_FieldLabel as left by RenameFieldLabel rather than value, then re-reads
				// the width because the auto-sized check box changes with its text.
				checkBox.Text = base.m_FieldLabel;
				Width = checkBox.Width;
			}
        }

		[Browsable(false)]
		public override int Width
        {
			get
            {
				return base.Width;
            }
			set
            {
				base.Width = value;
            }
        }

		public override void VerifyField()
        {
        }

		#endregion
	}

	/// <summary>
	/// Variant that shows the field name in the property grid and renames the field through
	/// RenameField when the name is set.
	/// </summary>
	public class NewCheckboxFieldControl : CheckboxFieldControl
	{
		public NewCheckboxFieldControl(Field field) : base(field)
		{
		}

		[Category("Field Settings")]
		[Description("Name of the field")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public new string FieldName
		{
			get { return base.FieldName; }
			set { RenameField(value); }
		}
	}
}
