using System;
using System.Xml.Serialization;
using System.Diagnostics;

using ADODB;
using System.Security.Principal;


namespace Fenrerix
{
    // The FieldSetting class keeps track of the value and type for each configurable field.
    //
    // The FieldSetting class converts the field value into a string, for simplifying serialization and
    // deserialization.  In addition to the string value, the property also records the actual type of the
    // value in the public member variable m_DataType.
    //
    // A related property to Value is DbValue.  This property returns the value either as a data type
    // specified in DataType, or defaults to DBNull.Value.  DbValue is convenient when setting up
    // a database.
    [Serializable]
    public class FieldSetting
    {
        string m_Name;
        string m_DataType;  // text, date, single, bool, int, sectioned number 
        string m_Value = "";
        // Used to serialize null values correctly
        object m_DbValue = DBNull.Value;

        //Default constructor required for serialization
        public FieldSetting() { }
        
        // Parameterized Constructor
        public FieldSetting(string name, object dbValue, FieldType fieldType)
        {
            ExManager.AddEventTag("FieldSetting fieldType={0}", fieldType);
            m_Name = name;
            // m_DataType must be set before ObjectToString runs, because the conversion switches
            // on it.
            m_DataType = FieldTypeToDataType(fieldType);
            if (dbValue == null)
                m_DbValue = DBNull.Value;
            else
                m_DbValue = dbValue;

            // convert the database value to a string representation
            m_Value = ObjectToString(dbValue);
        }
               
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }        

        public string DataType
        {
            get { return m_DataType; }
            set { m_DataType = value; }
        }

        // Exort the value to the field type specified by DataType.  If DataType is not a valid
        // value type, or Value is null, Empty or not if that data type, DBNull.Value is returned.
        // This property is ignored by the serializer so that only Value is serialized.
        [XmlIgnore]
        public object DbValue
        {
            get
            {
                // A value given through the constructor or the DbValue setter is returned as
                // stored, and Value is not reparsed. After XML deserialization, m_DbValue is still
                // DBNull because DbValue is not serialized, so the typed value is rebuilt from
                // Value.
                if (m_DbValue != DBNull.Value)
                    return m_DbValue;
                else if (m_Value == null)
                    return DBNull.Value;
                else
                    switch (m_DataType)
                    {
                        case "text": return m_Value;
                        case "date": if (m_Value == "") return DBNull.Value; return Convert.ToDateTime(m_Value);
                        case "sectioned number": return m_Value;
                        case "bool": if (m_Value == "") return DBNull.Value; return Convert.ToBoolean(m_Value);
                        case "int": if (m_Value == "") return DBNull.Value; return Convert.ToInt32(m_Value);
                        case "single": if (m_Value == "") return DBNull.Value; return Convert.ToSingle(m_Value);
                        // In release builds an unknown DataType gives DBNull.Value after the
                        // assert.
                        default:
                            Debug.Assert(false);
                            return DBNull.Value;
                    }
            }
            set
            {
                m_DbValue = value;
                m_Value = ObjectToString(value);
            }
        }

        // private function to convert from object to string
        private String ObjectToString(object obj)
        {
            if (obj == null)
                return "";
            else if (obj == DBNull.Value)
                return "";
            else
                switch (m_DataType)
                {
                    case "text": return obj.ToString();
                    case "sectioned number": return obj.ToString();
                    // "s" is the sortable pattern yyyy-MM-ddTHH:mm:ss, which Convert.ToDateTime in
                    // DbValue parses back.
                    case "date": if (obj.ToString() == "") return ""; return String.Format("{0:s}", (DateTime)obj);
                    // These unboxing casts need the object to be exactly that type. For example, a
                    // boxed double passed for "single" throws InvalidCastException.
                    case "single": if (obj.ToString() == "") return ""; return ((float)obj).ToString();
                    case "bool": return ((bool)obj).ToString();
                    case "int": if (obj.ToString() == "") return ""; return ((int)obj).ToString();
                }
            // An empty or unknown m_DataType yields "" for any value.
            return "";
        }
        private string FieldTypeToDataType(FieldType fieldType)
        {
            switch (fieldType)
            {
                case FieldType.Text:
                case FieldType.TextChoice:
                case FieldType.Subchoice:
                case FieldType.Memo: return "text";
                
                case FieldType.CheckBox: return "bool";        
        
                case FieldType.NumberedChoice: return "int";
                case FieldType.Number: return "single";
                case FieldType.SectionedNumber: return "sectioned number";

                case FieldType.Date: return "date";
            }
            // Unmapped field types give "", which reaches the assert in DbValue once Value is read
            // back.
            return "";
        }
    }

    // The UserPrivileges class stores user privileges as individual boolean variables.
    // The property PrivielgesString encodes these individual values as a string for 
    // storage in XML format and also for use by ADO queries.
    [Serializable]
    public class UserPrivileges
    {
        public bool OriginatePrivilege;
        public bool AssignPrivilege;
        public bool PostponePrivilege;
        public bool InvestigatePrivilege;
        public bool ResolvePrivilege;
        public bool VerifyPrivilege;
        public bool FailPrivilege;
        public bool ClosePrivilege;
        public bool ModifyPrivilege;
        public bool SetupPrivilege;
        public bool DeletePrivilege;
        public bool AppendPrivilege;

        // Public constructor to satisfy the XML Serializer
        public UserPrivileges()
        {
        }
        // This property exists solely to be able to read the old tracker import string into a new
        // tracker format.
        public string ImportPrivileges
        {
            set
            {
                // Strings of 10 or 11 characters use the older layout with M at 8 and S at 9.
                // Shorter strings make Substring throw.
                if (value.Length <= 11)
                {
                    OriginatePrivilege = (value.Substring(0, 1) == "O");
                    AssignPrivilege = (value.Substring(1, 1) == "A");
                    PostponePrivilege = (value.Substring(2, 1) == "P");
                    InvestigatePrivilege = (value.Substring(3, 1) == "I");
                    ResolvePrivilege = (value.Substring(4, 1) == "R");
                    VerifyPrivilege = (value.Substring(5, 1) == "V");
                    FailPrivilege = (value.Substring(6, 1) == "F");
                    ClosePrivilege = (value.Substring(7, 1) == "C");
                    ModifyPrivilege = (value.Substring(8, 1) == "M");
                    SetupPrivilege = (value.Substring(9, 1) == "S");
                    // Delete is read only when an 11th character is present. A 10-character string
                    // leaves it false.
                    if (value.ToString().Length == 11)
                        DeletePrivilege = (value.Substring(10, 1) == "D");
                    else
                        DeletePrivilege = false;
                    // This layout has no Append position, so imported users always get Append.
                    AppendPrivilege = true;

                }
                else
                {
                    // Strings longer than 11 characters are read in the 14-character
                    // PrivilegesString layout, so they must have at least 14 characters.
                    OriginatePrivilege = (value.Substring(0, 1) == "O");
                    AssignPrivilege = (value.Substring(1, 1) == "A");
                    PostponePrivilege = (value.Substring(2, 1) == "P");
                    InvestigatePrivilege = (value.Substring(3, 1) == "I");
                    ResolvePrivilege = (value.Substring(4, 1) == "R");
                    VerifyPrivilege = (value.Substring(5, 1) == "V");
                    FailPrivilege = (value.Substring(6, 1) == "F");
                    ClosePrivilege = (value.Substring(7, 1) == "C");
                    AppendPrivilege = (value.Substring(10, 1) == "A");
                    ModifyPrivilege = (value.Substring(11, 1) == "M");
                    DeletePrivilege = (value.Substring(12, 1) == "D");
                    SetupPrivilege = (value.Substring(13, 1) == "S");

                }
            }
        }

        // Encode/Decode the private member variables as a string for storage in the database or in XML format.
        [XmlIgnore]
        public string PrivilegesString
        {
            get 
            {
                string priv;

                if (OriginatePrivilege) priv = "O"; else priv = ".";
                if (AssignPrivilege) priv += "A"; else priv += ".";
                if (PostponePrivilege) priv += "P"; else priv += ".";
                if (InvestigatePrivilege) priv += "I"; else priv += ".";
                if (ResolvePrivilege) priv += "R"; else priv += ".";
                if (VerifyPrivilege) priv += "V"; else priv += ".";
                if (FailPrivilege) priv += "F"; else priv += ".";
                // The two spaces after C are padding, so the encoded string is always 14
                // characters: O A P I R V F C at 0-7, blanks at 8-9, then A M D S at 10-13. The
                // setter and ImportPrivileges read the 14-character form from these same
                // positions.
                if (ClosePrivilege) priv += "C  "; else priv += ".  ";
                if (AppendPrivilege) priv += "A"; else priv += ".";
                if (ModifyPrivilege) priv += "M"; else priv += ".";
                if (DeletePrivilege) priv += "D"; else priv += ".";
                if (SetupPrivilege) priv += "S"; else priv += ".";

                return priv;
            }

            set
            {

                // Set the privilege properties from a PrivilegesString
                if (value.Length == 14)
                {
                    OriginatePrivilege = (value.Substring(0, 1) == "O");
                    AssignPrivilege = (value.Substring(1, 1) == "A");
                    PostponePrivilege = (value.Substring(2, 1) == "P");
                    InvestigatePrivilege = (value.Substring(3, 1) == "I");
                    ResolvePrivilege = (value.Substring(4, 1) == "R");
                    VerifyPrivilege = (value.Substring(5, 1) == "V");
                    FailPrivilege = (value.Substring(6, 1) == "F");
                    ClosePrivilege = (value.Substring(7, 1) == "C");
                    AppendPrivilege = (value.Substring(10, 1) == "A");
                    ModifyPrivilege = (value.Substring(11, 1) == "M");
                    DeletePrivilege = (value.Substring(12, 1) == "D");
                    SetupPrivilege = (value.Substring(13, 1) == "S");
                }
                else
                {
                    // This branch needs at least 11 characters or Substring throws.
                    // AppendPrivilege is left unchanged here, and M, S, D sit at 8, 9, 10 instead
                    // of 11, 13, 12.
                    OriginatePrivilege = (value.Substring(0, 1) == "O");
                    AssignPrivilege = (value.Substring(1, 1) == "A");
                    PostponePrivilege = (value.Substring(2, 1) == "P");
                    InvestigatePrivilege = (value.Substring(3, 1) == "I");
                    ResolvePrivilege = (value.Substring(4, 1) == "R");
                    VerifyPrivilege = (value.Substring(5, 1) == "V");
                    FailPrivilege = (value.Substring(6, 1) == "F");
                    ClosePrivilege = (value.Substring(7, 1) == "C");
                    ModifyPrivilege = (value.Substring(8, 1) == "M");
                    SetupPrivilege = (value.Substring(9, 1) == "S");
                    DeletePrivilege = (value.Substring(10, 1) == "D");
                }
            }
        }
    
        public bool HasPrivilege(Action action)
        {
            switch (action)
            {
                case Action.Originate: return OriginatePrivilege;
                case Action.Assign: return AssignPrivilege;
                case Action.Investigate: return InvestigatePrivilege;
                case Action.Resolve: return ResolvePrivilege;
                case Action.Verify: return VerifyPrivilege;
                case Action.Close: return ClosePrivilege;
                case Action.Postpone: return PostponePrivilege;
                case Action.Fail: return FailPrivilege;
                case Action.Append: return AppendPrivilege;
                case Action.Modify: return ModifyPrivilege;
                // Setup and Delete have no action here. Any unlisted action asserts in debug
                // builds and is denied in release builds.
                default:
                    Debug.Assert(false);
                    return false;

            }

        }
    }



}
