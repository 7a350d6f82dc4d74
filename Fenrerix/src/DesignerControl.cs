/*
 * Provides a draggable, resizable field on a form design surface. A mouse press starts a drag that
 * moves the control by the mouse offset and loads a filtered wrapper of the control into the
 * shared PropertyGrid. Focus on the inner text box shows the shared Sizer, sets the toolbar's
 * InvalidMessage caption and, for some exact types, records the control as active with
 * TextChoiceControlManager. Moves re-place the Sizer and the companion Label and refresh the grid.
 * PropertyGrid and Toolbar must be assigned before any mouse or focus event, because those
 * handlers use them without null checks.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Fenrerix
{
	/// <summary>
	/// Summary description for DesignerControl.
	/// </summary>
	public class DesignerControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Docked right and hidden; ImageCorner_Change picks its picture from imageList to match
		/// the current color scheme.
		/// </summary>
		protected System.Windows.Forms.PictureBox dropDownImage;
		private System.Windows.Forms.ImageList imageList;
		public Sizer Sizer = new Sizer();
		public Label Label = new Label();
		/// <summary>
		/// Placed at (-1,-1) with size 1x1, so it is barely visible, yet it takes focus; its
		/// GotFocus and LostFocus events drive selection of this control.
		/// </summary>
		public Control textBox = new TextBox();
		public Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar = null;
		public System.Windows.Forms.PropertyGrid PropertyGrid;
		protected string m_LabelPosition;
		private bool m_Dragging = false;
		/// <summary>
		/// The point where a drag began, in this control's client coordinates.
		/// </summary>
		private int m_StartX, m_StartY;
		/// <summary>
		/// Shown as the toolbar caption when the control gains focus; VerifyField resets it to
		/// empty.
		/// </summary>
		public string InvalidMessage = "";

		#region "Class Methods"
		public DesignerControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			//set defaults for Sizer
			Sizer.Visible = false;
			Label.AutoSize = true;
			
			//set default color for drop down image based on visual style settings
			dropDownImage.Visible = false;
			// Picks the image for the color scheme active at construction; later scheme changes
			// arrive through SystemColorsChanged.
			ImageCorner_Change(this, EventArgs.Empty);

			// This next line fixes the overlapping sizing border by
			// redrawing all controls together.  Fixes ugly rendering.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}
		#endregion
		#region "Component Designer generated code"
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DesignerControl
			// 
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ForeColor = SystemColors.ControlText;
			this.MaximumSize = new System.Drawing.Size(0, Fenrerix.ProblemReportFormDesigner.FieldHeight);
			this.MinimumSize = new System.Drawing.Size(50, Fenrerix.ProblemReportFormDesigner.FieldHeight);
			this.Size = new System.Drawing.Size(100, Fenrerix.ProblemReportFormDesigner.FieldHeight);
			// 
			// components
			// 
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubchoiceFieldControl));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.dropDownImage = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.dropDownImage)).BeginInit();
			// 
			// imageList
			// 
			this.DoubleBuffered = true;
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "comboEndBlue.bmp");
			this.imageList.Images.SetKeyName(1, "comboEndGreen.bmp");
			this.imageList.Images.SetKeyName(2, "comboEndSilver.bmp");
			// 
			// dropDownImage
			// 
			this.dropDownImage.Dock = System.Windows.Forms.DockStyle.Right;
			this.dropDownImage.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.dropDownImage.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
			this.dropDownImage.Name = "pictureBox1";
			this.dropDownImage.Size = new System.Drawing.Size(16, 18);
			this.dropDownImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.dropDownImage.TabIndex = 1;
			this.dropDownImage.TabStop = false;
			this.dropDownImage.Visible = false;
			this.Controls.Add(this.dropDownImage);
			// 
			// textBox
			// 
			textBox.Location = new System.Drawing.Point(-1, -1);
			textBox.Name = "textBox";
			textBox.Size = new System.Drawing.Size(1, 1);
			this.Controls.Add(textBox);
			// 
			// DesignerControl
			//
			this.BorderStyle = BorderStyle.FixedSingle;
			textBox.GotFocus += new EventHandler(DesignerControl_GotFocus);
			textBox.LostFocus += new EventHandler(DesignerControl_LostFocus);
			this.LocationChanged += new EventHandler(DesignerControl_LocationChanged);
			this.MouseDown += new MouseEventHandler(DesignerControl_MouseDown);
			this.MouseUp += new MouseEventHandler(DesignerControl_MouseUp);
			this.MouseMove += new MouseEventHandler(DesignerControl_MouseMove);
			this.SizeChanged +=new EventHandler(DesignerControl_SizeChanged);
			this.SystemColorsChanged += new EventHandler(this.ImageCorner_Change);
			((System.ComponentModel.ISupportInitialize)(this.dropDownImage)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Dispose Method
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the managed components; finalizer calls skip them.
			if ( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category ("Layout")]
		[TypeConverter(typeof(LabelPositionConverter))]
		[Description("Label position")]
		[DefaultValue ("Left")]
		public virtual string LabelPosition
		{
			get
			{
				return m_LabelPosition;
			}
			set
			{
				m_LabelPosition = value;
				// Re-places the Label right away, using the new position value.
				if (Label != null) PositionLabel();
			}
		}
		
		[Description("X position is on the problem report form")]
		[Category("Layout")]
		public int X
		{
			get
			{
				return this.Left;
			}
			set
			{
				this.Left = value;
			}
		}

		[Description("Y position is on the problem report form")]
		[Category("Layout")]
		public int Y
		{
			get
			{
				return this.Top;
			}
			set
			{
				this.Top = value;
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category ("Layout")]
		[Browsable (true)]
		[Description ("Width of field on the form")]
		public virtual int Width 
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
		
		public new int TabIndex
		{
			get
			{
				return base.TabIndex;
			}
			set
			{
				// The manager receives the old and new index; this setter never writes
				// base.TabIndex itself, which BaseTabIndex does.
				TabIndexManager.ChangeIndex(base.TabIndex, value);
				// Indexes are compacted and the grid redrawn only when the new index lies above
				// the manager's first available index.
				if (value > TabIndexManager.GetFirstAvailableIndex())
				{
					TabIndexManager.AdjustIndexes();
					PropertyGrid.Refresh();
				}
			}
		}
		
		/// <summary>
		/// Hidden from the grid; it writes the underlying index directly, without TabIndexManager.
		/// </summary>
		[Browsable(false)]
		public int BaseTabIndex
		{
			get
			{
				return base.TabIndex;
			}
			set
			{
				base.TabIndex = value;
			}
		}
		#endregion
		#region "Event Handlers"
		private void DesignerControl_LocationChanged(object sender, System.EventArgs e)
		{
			if (this.Sizer != null) this.Sizer.SetLocation();
			if (Label != null) PositionLabel();
			if (PropertyGrid != null) PropertyGrid.Refresh();
		}

		private void DesignerControl_MouseDown(object sender, MouseEventArgs e)
		{
			m_Dragging = true;
			m_StartX = e.X;
			m_StartY = e.Y;
			// A new filter wrapper is built on each click, so the grid shows this control's
			// filtered properties.
			PropertyGrid.SelectedObject = new DesignerControlPropertyFilter(this);
		}

		private void DesignerControl_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_Dragging)
			{
				// e.X is relative to the control, which moves with the cursor, so subtracting the
				// fixed start keeps the grab point under the cursor: a press at x=10 and a move to
				// x=15 shift Left by 5, and the cursor is then back at x=10.
				this.Left = this.Left + e.X - m_StartX;
				this.Top = this.Top + e.Y - m_StartY;
			}
		}

		private void DesignerControl_MouseUp(object sender, MouseEventArgs e)
		{
			m_Dragging = false;
		}

		protected virtual void DesignerControl_GotFocus(object sender, EventArgs e)
		{
			this.Sizer.Visible = true;
			this.Sizer.DesignerControl = this;
			PropertyGrid.SelectedObject = new DesignerControlPropertyFilter(this);
			Toolbar.Tools["InvalidMessage"].SharedProps.Caption = InvalidMessage;
			// Compares exact types, so subclasses of these types do not match.
			if (this.GetType() == typeof(TextChoiceFieldControl)) //only if active control is a text choice does this get set
			{
				TextChoiceControlManager.ActiveControl = (TextChoiceFieldControl)this;
			}
			else if (this.GetType() == typeof(NewSubchoiceFieldControl) || this.GetType() == typeof(SubchoiceFieldControl))
			{
				// The cast only succeeds if NewSubchoiceFieldControl derives from
				// SubchoiceFieldControl.
				TextChoiceControlManager.ActiveSubchoiceControl = (SubchoiceFieldControl)this;
			}
		}

		protected virtual void DesignerControl_LostFocus(object sender, EventArgs e)
		{
			this.Sizer.Visible = false;
		}

		private void DesignerControl_SizeChanged(object sender, EventArgs e)
		{
			if (PropertyGrid != null) PropertyGrid.Refresh();
		}
		#endregion

		#region Public Methods & Subs
		protected void ShowInvalidPropertyMessage(string propertyValue)
		{
			// Inserts the rejected value into the localized message template.
			string Message = string.Format(Fenrerix.Program.Text.MsgInvalidProperty, propertyValue);
			Fenrerix.UIMessageBox.Show(Message, Fenrerix.Program.Text.InvalidProperty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			PropertyGrid.Refresh();
		}

		protected void PositionLabel()
		{
			// Any other value, null included, leaves the Label as it was.
			switch (m_LabelPosition)
			{
				case "Invisible": //[Label (Optional)]
					Label.Visible = false;
					break;
				case "Top":
					Label.Visible = true;
					// Sets the label above the field with a 3 px gap: Top 100 and PreferredHeight
					// 13 give a label Top of 84.
					Label.Top = this.Top - Label.PreferredHeight - 3;
					Label.Left = this.Left - 3;
					Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
					break;
				case "Left": //label preferred width needs to be calculated before sent to function
					Label.Visible = true;
					Label.Top = this.Top;
					// The label's right edge meets the field's left edge: Left 200 and
					// PreferredWidth 60 give 140.
					Label.Left = this.Left - Label.PreferredWidth;
					Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
					break;
			}
		}
		protected void ImageCorner_Change(object sender, EventArgs e)
		{
			//set color for image to match visual style
			string colorScheme = VisualStyleInformation.ColorScheme;
			// Any unrecognised scheme name falls back to the first image, the same as NormalColor.
			switch (colorScheme)
			{
				case "NormalColor":
					this.dropDownImage.Image = this.imageList.Images[0];
					this.dropDownImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
					break;
				case "HomeStead":
					this.dropDownImage.Image = this.imageList.Images[1];
					this.dropDownImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
					break;
				case "Metallic":
					this.dropDownImage.Image = this.imageList.Images[2];
					this.dropDownImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
					break;
				default:
					this.dropDownImage.Image = this.imageList.Images[0];
					this.dropDownImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
					break;
			}
		}

		public virtual void VerifyField()
		{
			// This base version does no checking; it only clears the message and restores the
			// normal background.
			InvalidMessage = "";
			this.BackColor = SystemColors.Window;
		}
		#endregion
	}
}
