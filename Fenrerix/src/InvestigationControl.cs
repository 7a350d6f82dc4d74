/*
 * Adds a caption above the standard choice field and keeps it in step with the control. Configure
 * lets the base settings place the control first, then sets the caption's text and geometry from
 * that position. The resize and location overrides keep the caption's width and offset current.
 * AssignedToVisible only shows or hides the caption.
 */
using System;
using System.Windows.Forms;

namespace Fenrerix
{
    public class InvestigationControl : StandardChoiceControl
    {
        public InvestigationControl()
        {
        }
        /// <summary>
        /// These offsets are shared by every instance: a control at Left 100, Top 50 puts its
        /// caption at Left 95, Top 33.
        /// </summary>
        public static int OffsetX = 5;
        public static int OffsetY = 17;
        public static int AssignedToLabelHeight = 14;
        public Label AssignedToLabel = new Label();

        public override void Configure(StandardFieldSettings settings)
        {
            base.Configure(settings);
            AssignedToLabel.Text = Program.Text.AssignedTo;
            this.AssignedToLabel.Top = this.Top - OffsetY;
            this.AssignedToLabel.Left = this.Left -OffsetX ;
            this.AssignedToLabel.Width = this.Width;
            this.AssignedToLabel.Height = AssignedToLabelHeight;
            this.AssignedToLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;

        }
        public bool AssignedToVisible
        {
            get
            {
                return this.AssignedToLabel.Visible;
            }
            set
            {
                this.AssignedToLabel.Visible = value;
            }
        }
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            AssignedToLabel.Width = Width;
        }
        protected override void OnLocationChanged(System.EventArgs e)
        {
            base.OnLocationChanged(e);
            AssignedToLabel.Top = this.Top - OffsetY;
            AssignedToLabel.Left = this.Left - OffsetX;
        }

    }
}
