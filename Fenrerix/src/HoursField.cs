/*
 * Shows estimated and actual hours side by side on a design surface: a left "Estimated" column and
 * a right "Actual" column, each with a header, an hours label and three disabled text boxes.
 * Position and visibility round-trip through HoursSettings: MakeSettings captures them and
 * Configure restores them. The border toggles with designer focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fenrerix
{
	public class HoursField : StandardFieldControl 
	{
		#region localized text
		private System.Windows.Forms.Label lblActHours;
        private System.Windows.Forms.Label lblActual;
        private System.Windows.Forms.Label lblEstHours;
        private System.Windows.Forms.Label lblEstimated;
		#endregion

		/// <summary>
		/// Layout grid in pixels. X1 is the estimated text-box column, X2 the actual labels and X3
		/// the actual text boxes. Y1 is the hours-label row, and Y2 to Y4 are the three text-box
		/// rows, spaced 26 apart (32, 58, 84). They only take effect when AdjustLocations runs, so
		/// later changes reach only controls built afterwards.
		/// </summary>
		public static int OffsetX1 = 13;
		public static int OffsetX2 = 60;
		public static int OffsetX3 = 73;
		public static int OffsetY1 = 15;
		public static int OffsetY2 = 32;
		public static int OffsetY3 = 58;
        public static int OffsetY4 = 84;
        private System.Windows.Forms.TextBox txtActVerHours;
        private System.Windows.Forms.TextBox txtActResHours;
        private System.Windows.Forms.TextBox txtActInvHours;
        private System.Windows.Forms.TextBox txtEstVerHours;
        private System.Windows.Forms.TextBox txtEstResHours;
        private System.Windows.Forms.TextBox txtEstInvHours;

		public HoursField()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Positions are reapplied from the static offsets after the designer code, and header
            // text is replaced last so the localized strings overwrite the "#" placeholders.
            AdjustLocations();
            Localize();
        }

		public HoursField(int x, int y, bool visible)
		{
            // Does not call AdjustLocations or Localize, so children keep their designer positions
            // and "#" text.
            InitializeComponent();
            this.Left = x;
            this.Top = y;
            this.Visible = visible;
		}

		public void Configure(HoursSettings settings)
		{
            // Support Recurring Reporting
            this.Left = settings.X;
            // Left and Top are the same values that MakeSettings writes back as X and Y.
            this.Top = settings.Y;
            this.Visible = settings.Visible;
		}

		public HoursSettings MakeSettings()
		{
            // A new settings object holds only visibility and the Left/Top position; Configure
            // applies the same three values.
            HoursSettings settings = new HoursSettings();

            settings.Visible = this.Visible;

            // Support Recurring Reporting
            settings.X = this.Left;
            settings.Y = this.Top;

            return settings;
		}

		#region control adjustments
		private void AdjustLocations()
		{
            // Headers sit at row 0, and hours labels sit at Y1 beneath them in the same column.
            this.lblEstimated.Left = 0;
            this.lblEstimated.Top = 0;
            this.lblEstHours.Left = 0;
            this.lblEstHours.Top = OffsetY1;
            this.lblActual.Left = OffsetX2;
            this.lblActual.Top = 0;
            this.lblActHours.Left = OffsetX2;
            this.lblActHours.Top = OffsetY1;
            this.txtEstInvHours.Top = OffsetY2;
            this.txtEstInvHours.Left = OffsetX1;
            this.txtEstResHours.Top = OffsetY3;
            this.txtEstResHours.Left = OffsetX1;
            this.txtEstVerHours.Top = OffsetY4;
            this.txtEstVerHours.Left = OffsetX1;
            this.txtActInvHours.Top = OffsetY2;
            this.txtActInvHours.Left = OffsetX3;
            this.txtActResHours.Top = OffsetY3;
            this.txtActResHours.Left = OffsetX3;
            this.txtActVerHours.Top = OffsetY4;
            this.txtActVerHours.Left = OffsetX3;
		}
		protected override void DesignerControl_GotFocus(object sender, System.EventArgs e)
		{
			base.DesignerControl_GotFocus (sender,e);
			// The single border marks the control as focused in the designer; LostFocus removes
			// it.
			this.BorderStyle = BorderStyle.FixedSingle;
		}

		protected override void DesignerControl_LostFocus(object sender, System.EventArgs e)
		{
			base.DesignerControl_LostFocus (sender,e);
			this.BorderStyle = BorderStyle.None;
		}
		#endregion

		#region Private part
		private void Localize()
		{
            this.lblActual.Text = Program.Text.Actual;
            this.lblActHours.Text = Program.Text.Hours;
            this.lblEstimated.Text = Program.Text.Estimated;
            this.lblEstHours.Text = Program.Text.Hours;
		}

		private void InitializeComponent()
		{
            this.txtActVerHours = new System.Windows.Forms.TextBox();
            this.txtActResHours = new System.Windows.Forms.TextBox();
            this.txtActInvHours = new System.Windows.Forms.TextBox();
            this.txtEstVerHours = new System.Windows.Forms.TextBox();
            this.txtEstResHours = new System.Windows.Forms.TextBox();
            this.txtEstInvHours = new System.Windows.Forms.TextBox();
            this.lblActHours = new System.Windows.Forms.Label();
            this.lblActual = new System.Windows.Forms.Label();
            this.lblEstHours = new System.Windows.Forms.Label();
            this.lblEstimated = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownImage)).BeginInit();
            this.SuspendLayout();
            // 
            // dropDownImage
            // 
            this.dropDownImage.Dock = System.Windows.Forms.DockStyle.None;
            this.dropDownImage.Location = new System.Drawing.Point(110, 0);
            // 
            // txtActVerHours
            // 
            this.txtActVerHours.BackColor = System.Drawing.SystemColors.Window;
            this.txtActVerHours.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtActVerHours.Enabled = false;
            this.txtActVerHours.Location = new System.Drawing.Point(73, 84);
            this.txtActVerHours.Name = "txtActVerHours";
            this.txtActVerHours.Size = new System.Drawing.Size(36, 20);
            this.txtActVerHours.TabIndex = 3;
            // 
            // txtActResHours
            // 
            this.txtActResHours.BackColor = System.Drawing.SystemColors.Window;
            this.txtActResHours.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtActResHours.Enabled = false;
            this.txtActResHours.Location = new System.Drawing.Point(73, 58);
            this.txtActResHours.Name = "txtActResHours";
            this.txtActResHours.Size = new System.Drawing.Size(36, 20);
            this.txtActResHours.TabIndex = 4;
            // 
            // txtActInvHours
            // 
            this.txtActInvHours.BackColor = System.Drawing.SystemColors.Window;
            this.txtActInvHours.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtActInvHours.Enabled = false;
            this.txtActInvHours.Location = new System.Drawing.Point(73, 32);
            this.txtActInvHours.Name = "txtActInvHours";
            this.txtActInvHours.Size = new System.Drawing.Size(36, 20);
            this.txtActInvHours.TabIndex = 5;
            // 
            // txtEstVerHours
            // 
            this.txtEstVerHours.BackColor = System.Drawing.SystemColors.Window;
            this.txtEstVerHours.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEstVerHours.Enabled = false;
            this.txtEstVerHours.Location = new System.Drawing.Point(13, 84);
            this.txtEstVerHours.Name = "txtEstVerHours";
            this.txtEstVerHours.Size = new System.Drawing.Size(36, 20);
            this.txtEstVerHours.TabIndex = 6;
            // 
            // txtEstResHours
            // 
            this.txtEstResHours.BackColor = System.Drawing.SystemColors.Window;
            this.txtEstResHours.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEstResHours.Enabled = false;
            this.txtEstResHours.Location = new System.Drawing.Point(13, 58);
            this.txtEstResHours.Name = "txtEstResHours";
            this.txtEstResHours.Size = new System.Drawing.Size(36, 20);
            this.txtEstResHours.TabIndex = 7;
            // 
            // txtEstInvHours
            // 
            this.txtEstInvHours.BackColor = System.Drawing.SystemColors.Window;
            this.txtEstInvHours.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEstInvHours.Enabled = false;
            this.txtEstInvHours.Location = new System.Drawing.Point(13, 32);
            this.txtEstInvHours.Name = "txtEstInvHours";
            this.txtEstInvHours.Size = new System.Drawing.Size(36, 20);
            this.txtEstInvHours.TabIndex = 8;
            // 
            // lblActHours
            // 
            this.lblActHours.Location = new System.Drawing.Point(60, 15);
            this.lblActHours.Name = "lblActHours";
            this.lblActHours.Size = new System.Drawing.Size(60, 15);
            this.lblActHours.TabIndex = 9;
            this.lblActHours.Text = "#Hours";
            this.lblActHours.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblActual
            // 
            this.lblActual.Location = new System.Drawing.Point(60, 0);
            this.lblActual.Name = "lblActual";
            this.lblActual.Size = new System.Drawing.Size(60, 15);
            this.lblActual.TabIndex = 10;
            this.lblActual.Text = "#Actual";
            this.lblActual.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEstHours
            // 
            this.lblEstHours.Location = new System.Drawing.Point(0, 15);
            this.lblEstHours.Name = "lblEstHours";
            this.lblEstHours.Size = new System.Drawing.Size(60, 15);
            this.lblEstHours.TabIndex = 11;
            this.lblEstHours.Text = "#Hours";
            this.lblEstHours.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEstimated
            // 
            this.lblEstimated.Location = new System.Drawing.Point(0, 0);
            this.lblEstimated.Name = "lblEstimated";
            this.lblEstimated.Size = new System.Drawing.Size(60, 15);
            this.lblEstimated.TabIndex = 12;
            this.lblEstimated.Text = "#Estimated";
            this.lblEstimated.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HoursControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Controls.Add(this.txtActVerHours);
            this.Controls.Add(this.txtActResHours);
            this.Controls.Add(this.txtActInvHours);
            this.Controls.Add(this.txtEstVerHours);
            this.Controls.Add(this.txtEstResHours);
            this.Controls.Add(this.txtEstInvHours);
            this.Controls.Add(this.lblActHours);
            this.Controls.Add(this.lblActual);
            this.Controls.Add(this.lblEstHours);
            this.Controls.Add(this.lblEstimated);
            this.MaximumSize = new System.Drawing.Size(0, 110);
            this.MinimumSize = new System.Drawing.Size(50, 110);
            this.Name = "HoursControl";
            this.Size = new System.Drawing.Size(128, 110);
            this.X = 15;
            this.Y = 15;
            this.Controls.SetChildIndex(this.lblEstimated, 0);
            this.Controls.SetChildIndex(this.lblEstHours, 0);
            this.Controls.SetChildIndex(this.lblActual, 0);
            this.Controls.SetChildIndex(this.lblActHours, 0);
            this.Controls.SetChildIndex(this.txtEstInvHours, 0);
            this.Controls.SetChildIndex(this.txtEstResHours, 0);
            this.Controls.SetChildIndex(this.txtEstVerHours, 0);
            this.Controls.SetChildIndex(this.txtActInvHours, 0);
            this.Controls.SetChildIndex(this.txtActResHours, 0);
            this.Controls.SetChildIndex(this.txtActVerHours, 0);
            this.Controls.SetChildIndex(this.textBox, 0);
            this.Controls.SetChildIndex(this.dropDownImage, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dropDownImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion

        #region properties
        /// <summary>
        /// Read-only and hidden from the property grid, so TabIndex cannot be set through this
        /// type.
        /// </summary>
        [Browsable(false)]
        public int TabIndex
        {
            get { return base.TabIndex; }
        }

        [Browsable(false)]
        public int Width
        {
            // Fixed at 124 whatever the control's actual size.
            get { return 124; }
        }

        [Browsable(false)]
        public override string LabelPosition
        {
            get
            {
                // Null since the control draws its own labels.
                return null;
            }
        }
        #endregion
    }
}
