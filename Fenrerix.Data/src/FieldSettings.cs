using System;
using System.Collections.Generic;

namespace Fenrerix
{
    /// <summary>
    /// Place and look of a standard field on the problem report form (Title, Priority, Status,
    /// Investigator, Resolver, Verifier). Priority also keeps its choices and default here.
    /// </summary>
    [Serializable]
    public class StandardFieldSettings
    {
        public int TabIndex;
        public int X;
        public int Y;
        public int Width;
        public string LabelPosition;
        public List<string> Choices;
        public int DefaultValue;

        public StandardFieldSettings()
        {
            Choices = new List<string>();
        }

        public StandardFieldSettings(int tabIndex, int x, int y, int width, string labelPosition) : this()
        {
            TabIndex = tabIndex;
            X = x;
            Y = y;
            Width = width;
            LabelPosition = labelPosition;
        }
    }

    /// <summary>
    /// The originator field, which may be hidden.
    /// </summary>
    [Serializable]
    public class OriginatorFieldSettings : StandardFieldSettings
    {
        public bool Visible = true;

        public OriginatorFieldSettings() { }

        public OriginatorFieldSettings(int tabIndex, int x, int y, int width, string labelPosition, bool visible)
            : base(tabIndex, x, y, width, labelPosition)
        {
            Visible = visible;
        }
    }

    /// <summary>
    /// The block of estimated and actual hours: where it is and whether it is shown.
    /// </summary>
    [Serializable]
    public class HoursSettings
    {
        public int X;
        public int Y;
        public bool Visible = true;

        public HoursSettings() { }

        public HoursSettings(int x, int y, bool visible)
        {
            X = x;
            Y = y;
            Visible = visible;
        }
    }

    /// <summary>
    /// Where a user-defined field sits on the form.
    /// </summary>
    [Serializable]
    public class FieldLocation
    {
        public int X;
        public int Y;

        public FieldLocation() { }

        public FieldLocation(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// The choices of a subchoice field: for each choice of its parent text choice field, the
    /// subchoices offered.
    /// </summary>
    [Serializable]
    public class SubchoiceItems
    {
        public string ParentFieldName;
        public List<SubchoiceGroup> SubchoiceGroups;

        public SubchoiceItems()
        {
            SubchoiceGroups = new List<SubchoiceGroup>();
        }

        // Number of subchoices entered, over all parent choices.
        public int Count
        {
            get
            {
                int count = 0;
                foreach (SubchoiceGroup group in SubchoiceGroups)
                    if (group.Subchoices != null) count += group.Subchoices.Count;
                return count;
            }
        }

        // True when every parent choice has at least one subchoice.
        public bool Complete
        {
            get
            {
                foreach (SubchoiceGroup group in SubchoiceGroups)
                    if (group.Subchoices == null || group.Subchoices.Count == 0) return false;
                return true;
            }
        }

        public bool ContainsParentChoice(string choice)
        {
            foreach (SubchoiceGroup group in SubchoiceGroups)
                if (group.ParentChoice == choice) return true;
            return false;
        }
    }

    /// <summary>
    /// An entry of a field's TreeChoices list; no code reads its content.
    /// </summary>
    [Serializable]
    public class TreeChoice
    {
    }
}
