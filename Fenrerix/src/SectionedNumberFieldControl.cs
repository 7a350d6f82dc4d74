/*
 * Designer control for a sectioned-number field whose length is fixed at
 * ProjectDb.SectionedNumberLength, both when read and when MakeField writes the Field. The
 * subclass NewSectionedNumberFieldControl starts 75 pixels wide and exposes an editable field name
 * in the grid.
 */
using System.ComponentModel;

namespace Fenrerix
{
    /// <summary>
    /// Designer control class SectionedNumberFieldControl
    /// </summary>
    [DefaultProperty("DefaultValue")]
    [DefaultEvent("FieldNameChanged")]
    public class SectionedNumberFieldControl : UserDefinedFieldControl
    {

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="field">Existing field</param>
        public SectionedNumberFieldControl(Field field)
            : base(field)
        { 
        }

        [Browsable(false)]
        public override int FieldLength
        {
            // Only the getter is overridden, so reads always return
            // ProjectDb.SectionedNumberLength while the inherited setter still runs and stores
            // into the base length.
            get { return ProjectDb.SectionedNumberLength; }
        }

        public override Field MakeField()
        {
            Field f = base.MakeField();
            f.Length = ProjectDb.SectionedNumberLength;
            return f;
        }
    }

    /// <summary>
    /// Designer control class SectionedNumberFieldControl
    /// </summary>
    public class NewSectionedNumberFieldControl : SectionedNumberFieldControl
    {

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="field">Existing field</param>
        public NewSectionedNumberFieldControl(Field field)
            : base(field)
        {
            Width = 75;
        }

        #region Public Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Field Settings")]
        [Description("Name of the field")]
        public new string FieldName
        {
            get { return base.FieldName; }
            // Assignment goes through RenameField, which trims the name and rejects one already
            // used.
            set { RenameField(value); }
        }

        #endregion Public Properties
    }

}
