using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fenrerix
{
    /// <summary>
    /// One problem report: the standard fields, the project's own fields, and its history,
    /// attachments and hyperlinks. It travels between client and server as XML.
    /// </summary>
    [Serializable]
    [XmlRoot("ProblemReport")]
    public class ProblemReport
    {
        public int Number;
        public int StatusID;
        public int Priority;
        public string Title = "";
        public string Details = "";
        public string Originator = "";
        public string Investigator = "";
        public string Resolver = "";
        public string Verifier = "";
        public string AssignedTo = "";
        public DateTime OrigDate;
        public DateTime ModDate;
        public float EstInvHours;
        public float EstResHours;
        public float EstVerHours;
        public float ActInvHours;
        public float ActResHours;
        public float ActVerHours;
        public List<FieldSetting> Fields;
        public List<Transaction> Transactions;
        public List<Attachment> Attachments;
        public List<Hyperlink> Hyperlinks;

        public ProblemReport()
        {
            Fields = new List<FieldSetting>();
            Transactions = new List<Transaction>();
            Attachments = new List<Attachment>();
            Hyperlinks = new List<Hyperlink>();
        }

        public FieldSetting GetFieldSetting(string fieldName)
        {
            foreach (FieldSetting fieldSetting in Fields)
            {
                if (fieldSetting.Name == fieldName)
                    return fieldSetting;
            }
            return null;
        }

        // The value under its column name in [Problem Reports] (the problem list's rows take it):
        // a standard field's own value, a project field's database value, "" for a field the
        // report doesn't hold.
        public object GetFieldValue(string fieldName)
        {
            switch (fieldName)
            {
                case "Number": return Number;
                case "Status": return StatusID;
                case "Priority": return Priority;
                case "Title": return Title;
                case "Details": return Details;
                case "Originator": return Originator;
                case "Investigator": return Investigator;
                case "Resolver": return Resolver;
                case "Verifier": return Verifier;
                case "Assigned To": return AssignedTo;
                case "OrigDate": return OrigDate;
                case "ModDate": return ModDate;
                case "EstInvHours": return EstInvHours;
                case "EstResHours": return EstResHours;
                case "EstVerHours": return EstVerHours;
                case "ActInvHours": return ActInvHours;
                case "ActResHours": return ActResHours;
                case "ActVerHours": return ActVerHours;
            }
            FieldSetting fieldSetting = GetFieldSetting(fieldName);
            if (fieldSetting == null)
                return "";
            return fieldSetting.DbValue;
        }
    }

    /// <summary>
    /// A link placed in a memo field, kept like an Attachment: its text starts at Start.
    /// </summary>
    [Serializable]
    public class Hyperlink
    {
        [XmlIgnore]
        public bool JustPasted = false;

        public int Start;
        public string LinkText = "";
        public string Url = "";
        public string FieldName;

        public int Length
        {
            get { return LinkText.Length; }
        }

        public int End
        {
            get { return Start + LinkText.Length; }
        }

        public Hyperlink() { }
    }
}
