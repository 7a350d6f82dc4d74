/*
 * A field control whose visibility comes from its settings: Configure applies the base settings
 * and then shows or hides the control, and MakeSettings captures the current layout and visibility
 * back into a new settings object.
 */
namespace Fenrerix
{
    using System.Windows.Forms;

    public class OriginatorFieldControl : StandardFieldControl
    {
        public void Configure(OriginatorFieldSettings settings)
        {
            base.Configure(settings);

            if (settings.Visible)
                Show();
            else
                Hide();
        }

        /// <summary>
        /// These declare new members rather than overriding, so a call made through a plain Control
        /// reference reaches the base Hide or Show instead.
        /// </summary>
        public void Hide()
        {
            Visible = false;
            Label.Visible = false;
        }

        public void Show()
        {
            Visible = true;
            // The label is shown only when its position is not "Invisible".
            if (LabelPosition != "Invisible")
                Label.Visible = true;
        }


        public OriginatorFieldSettings MakeSettings()
        {
            OriginatorFieldSettings settings = new OriginatorFieldSettings();
            settings.LabelPosition = LabelPosition;
            settings.Width = Width;
            settings.TabIndex = TabIndex;
            settings.X = this.Left;
            settings.Y = this.Top;
            settings.Visible = this.Visible;
            return settings;
        }
    }
}
