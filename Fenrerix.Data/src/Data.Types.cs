/*
 * Defines the serializable settings model for a problem-report tracker: attachment spans, a Key
 * that holds licensing, users, projects and mail settings, transactions, and field layout with
 * per-field transaction switches. Setting RegistrationNumber and LicenseCode on Key recomputes the
 * licensed and subscribed user counts by trying every candidate count until a generated code
 * matches. Save and Load pass the whole Key through XML and a line-by-line character cipher. The
 * cipher's running state lives in one static field shared by every Key call, so each public entry
 * point resets it before use and calls must not overlap. Field and TransactionsEnabledOptions
 * exchange transaction switches through a fixed twelve-character text form.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Globalization;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Reflection;


namespace Fenrerix
{
    /// <summary>
    /// A run of text inside a named field that stands for an attached file: it starts at Start and
    /// spans as many characters as Filename, so Start 10 with Filename "log.txt" covers 10 up to
    /// End 17.
    /// </summary>
    [Serializable]
    public class Attachment
    {
        /// <summary>
        /// Runtime-only flag; XmlIgnore keeps it out of the saved XML, so it is always false after
        /// a load.
        /// </summary>
        [XmlIgnore]
        public bool JustPasted = false;


        int m_Start;
        public int Start
        {
            get { return m_Start; }
            // Debug.Print is compiled only into DEBUG builds, so this trace costs nothing in
            // release.
            set { m_Start = value; Debug.Print("Start: value={0}", value); }
        }

        string m_Filename;
        public string Filename
        {
            get { return m_Filename; }
            set { m_Filename = value; }
        }

        string m_Pathname;
        /// <summary>
        /// Not serialized, so Pathname is null after deserialization until code sets it again.
        /// </summary>
        [XmlIgnore]
        public string Pathname
        {
            get { return m_Pathname; }
            set { m_Pathname = value; }
        }

        string m_FieldName;
        public string FieldName
        {
            get { return m_FieldName; }
            set { m_FieldName = value; }
        }

        /// <summary>
        /// Length and End read Filename directly and need Filename to be set first.
        /// </summary>
        public int Length
        {
            get { return m_Filename.Length; }
        }

        public int End
        {
            get { return m_Start + m_Filename.Length; }
        }

        public Attachment() { }

    }

    /// <summary>
    /// Holds the licence data, users, projects and notification settings, and is persisted by Save
    /// as XML passed through the cipher.
    /// </summary>
    [Serializable]
    public class Key
    {
        /// <summary>
        /// Reported as SubscribedUsers when the matching subscription counter is a multiple of
        /// five.
        /// </summary>
        public const int UnlimitedUsers = 100000;

        /// <summary>
        /// Each static licence method compares its password argument with this constant and throws
        /// PrtrackerException on a mismatch; the reset methods silently do nothing instead.
        /// </summary>
        private const string m_Password = "PASSWORD_PLACEHOLDER";
        public const short gvntPrTrackerRevision = 145;
        /// <summary>
        /// Used three ways: as the top of the user-count search, as the base added to the two-digit
        /// registration year, and as the offset removed from subscription counters.
        /// </summary>
        public const int MaximumUsers = 2000;
        /// <summary>
        /// Starting value of the running sum for EncryptPassword and DecryptPassword; key files
        /// start the sum at zero instead.
        /// </summary>
        private static int SEED = 11271;
        /// <summary>
        /// Running character sum that chooses the XOR mask for the next character; static, so it is
        /// shared by every Key instance and every cipher call.
        /// </summary>
        private static int m_CharacterSum = 0;
        /// <summary>
        /// Only grows through the ViolationCount setter; ResetViolationCount is the only way back
        /// to zero.
        /// </summary>
        private int m_ViolationCount = 0;
        private string m_Pirate = "";
        string m_CompanyName = "";
        List<User> m_UserList = new List<User>();
        UserSecurityMode m_UserSecurityMode = UserSecurityMode.Unrestricted;
        List<ProjectItem> m_ProjectList = new List<ProjectItem>();
        List<ProjectItem> m_DeletedProjectList = new List<ProjectItem>();
        MailSettings m_EmailNofificationSettings = new MailSettings();

        string m_RegistrationNumber = "";
        string m_LicenseCode = "";
        int m_LicensedUsers400 = 0;
        int m_LicensedUsers500 = 0;
        int m_LicensedUsers600 = 0;
        int m_SubscribedUsers = 0;
        UserPrivileges m_DefaultUserPrivileges;
        string m_AdministratorContactInformation;
        DateTime m_SubscriptionEndDate;

        /// <summary>
        /// Public fields are written to the XML as is; Keyfile_Version parses this string as a
        /// number.
        /// </summary>
        public string gstrKeyfileVersion;
        public object gvntKeyfileRevision;

        public bool checkForMatchingLogin;

        /// <summary>
        /// New users are given DefaultUserPrivileges, which starts with every privilege granted
        /// except DeletePrivilege.
        /// </summary>
        public Key()
        {
            m_DefaultUserPrivileges = new UserPrivileges();
            m_DefaultUserPrivileges.AppendPrivilege = true;
            m_DefaultUserPrivileges.AssignPrivilege = true;
            m_DefaultUserPrivileges.ClosePrivilege = true;
            m_DefaultUserPrivileges.DeletePrivilege = false;
            m_DefaultUserPrivileges.FailPrivilege = true;
            m_DefaultUserPrivileges.InvestigatePrivilege = true;
            m_DefaultUserPrivileges.ModifyPrivilege = true;
            m_DefaultUserPrivileges.OriginatePrivilege = true;
            m_DefaultUserPrivileges.PostponePrivilege = true;
            m_DefaultUserPrivileges.ResolvePrivilege = true;
            m_DefaultUserPrivileges.SetupPrivilege = true;
            m_DefaultUserPrivileges.VerifyPrivilege = true;
        }

        public string RegistrationNumber
        {
            get { return m_RegistrationNumber; }
            // Whichever of RegistrationNumber and LicenseCode is assigned second triggers the
            // recomputation, so the order of assignment, including during XML deserialization,
            // does not matter.
            set 
            {
                m_RegistrationNumber = value;
                if (m_LicenseCode != "")
                    ComputeLicensedUserCounts();
            }
        }

        public string LicenseCode
        {
            get { return m_LicenseCode; }
            set
            {
                m_LicenseCode = value;
                if (RegistrationNumber != "")
                    ComputeLicensedUserCounts();
            }
        }

        /// <summary>
        /// A version 6 count is tried first; the 4 and 5 counts are only recomputed when it fails,
        /// otherwise they keep their earlier values. The subscription search always runs, over
        /// counters 2001 to 2200, separate from the -10 to 2000 range searched for user counts.
        /// </summary>
        private void ComputeLicensedUserCounts()
        {
            m_LicensedUsers600 = ComputeLicensedUserCount(6, m_RegistrationNumber, m_LicenseCode, m_Password);
            if (m_LicensedUsers600 == 0) // version 6.0 code failed so check for 4.x or 5.x code
            {
                m_LicensedUsers400 = ComputeLicensedUserCount(4, m_RegistrationNumber, m_LicenseCode, m_Password);
                m_LicensedUsers500 = ComputeLicensedUserCount(5, m_RegistrationNumber, m_LicenseCode, m_Password);
            }
            ComputeSubscriptionValues(m_RegistrationNumber, m_LicenseCode, m_Password, out m_SubscribedUsers, out m_SubscriptionEndDate);
        }

        /// <summary>
        /// Reads digits 0–1 as a two-digit year, 2–3 as month and 4–5 as day; "050315123" with
        /// subscriptionYear 2 gives 2000 + 5 + 2 = 2007, so 15 March 2007.
        /// </summary>
        static public DateTime ComputeSubscriptionEndDate(string registrationNumber, int subscriptionYear)
        {
            int intYear = Key.MaximumUsers + int.Parse(registrationNumber.Substring(0, 2)) + subscriptionYear;
            int intMonth = int.Parse(registrationNumber.Substring(2, 2));
            int intDay = int.Parse(registrationNumber.Substring(4, 2));
            // A 29 February registration moves to 1 March, because the target year may not be a
            // leap year and DateTime would throw.
            if (intMonth == 2 && intDay == 29)
            {
                intMonth = 3;
                intDay = 1;
            }
            return new DateTime(intYear, intMonth, intDay);
        
        }

        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }

        public int ViolationCount
        {
            get { return m_ViolationCount; }
            // Assignments that would lower the count are ignored: with the count at 3, setting 1
            // leaves 3.
            set
            {
                if (m_ViolationCount < value)
                {
                    m_ViolationCount = value;
                }
            }
        }

        public string Pirate
        {
            get { return m_Pirate; }
            // An empty string is ignored, so clearing the value needs ResetPirate with the
            // password.
            set
            {
                if (value != "")
                {
                    m_Pirate = value;
                }
            }
        }

        public List<User> UserList
        {
            get { return m_UserList; }
            // Replacing the list outright is what XML deserialization relies on.
            set { m_UserList = value; }
        }

        public List<ProjectItem> ProjectList
        {
            get { return m_ProjectList; }
            set { m_ProjectList = value; }
        }

        public List<ProjectItem> DeletedProjectList
        {
            get { return m_DeletedProjectList; }
            set { m_DeletedProjectList = value; }
        }

        public UserSecurityMode UserSecurityMode
        {
            get { return m_UserSecurityMode; }
            set { m_UserSecurityMode = value; }
        }

        public MailSettings EmailNofificationSettings
        {
            get { return m_EmailNofificationSettings; }
            set { m_EmailNofificationSettings = value; }
        }

        /// <summary>
        /// Getter-only, so XmlSerializer does not write these counts; they are rebuilt when the
        /// registration number and licence code setters run on load.
        /// </summary>
        public int LicensedUsers400
        {
            get { return m_LicensedUsers400; }
        }

        public int LicensedUsers500
        {
            get { return m_LicensedUsers500; }
        }

        public int LicensedUsers600
        {
            get { return m_LicensedUsers600; }
        }

        public int SubscribedUsers
        {
            get { return m_SubscribedUsers; }
        }

        public DateTime SubscriptionEndDate
        {
            get { return m_SubscriptionEndDate; }
        }

        public int ActiveUserCount
        {
            // Counted over the whole list on every read; inactive users stay in UserList but are
            // not counted here.
            get
            {
                int num = 0;
                foreach (User user in UserList)
                {
                    if (user.IsActive)
                        num++;
                }

                return num;
            }
        }

        public UserPrivileges DefaultUserPrivileges
        {
            get { return m_DefaultUserPrivileges; }
            set { m_DefaultUserPrivileges = value; }
        }

        public string AdministratorContactInformation
        {
            get { return m_AdministratorContactInformation; }
            set { m_AdministratorContactInformation = value; }
        }

        public string GetProjectName(string projectFolder)
        {
            // Matches folders case-insensitively and returns "" when no active project uses the
            // folder; deleted projects are not searched.
            foreach (ProjectItem projectItem in m_ProjectList)
            {
                if (projectFolder.ToLower() == projectItem.Folder.ToLower())
                {
                    return projectItem.Name;
                }
            }
            return "";
        }

        public void RenameProject(string folder, string newProjectName)
        {
            // Unlike GetProjectName, this folder match is case-sensitive; only the first match is
            // renamed, and no match changes nothing.
            foreach (ProjectItem projectItem in ProjectList)
            {
                if (projectItem.Folder == folder)
                {
                    projectItem.Name = newProjectName;
                    break;
                }
            }
        }

        public void DeleteProject(string folder)
        {

            // The last project with this exact folder is the one moved to DeletedProjectList.
            ProjectItem item = null;
            foreach (ProjectItem projectItem in ProjectList)
            {
                if (projectItem.Folder == folder)
                    item = projectItem;
            }
            ProjectList.Remove(item);
            DeletedProjectList.Add(item);
        }

        public void RestoreProject(string folder)
        {
            // Takes the last deleted entry with this folder out of the deleted list, then adds it
            // back to ProjectList only when no active project already uses the folder; otherwise
            // the entry is simply dropped.
            ProjectItem item = null;
            foreach (ProjectItem projectItem in DeletedProjectList)
            {
                if (projectItem.Folder == folder)
                    item = projectItem;
            }
            DeletedProjectList.Remove(item);
            foreach (ProjectItem projectItem in ProjectList)
            {
                if (projectItem.Folder == folder)
                    return;
            }
            ProjectList.Add(item);
        }

        public float Version()
        {
            // Major part plus minor part over 100, so file version 6.2 gives 6.02 and 6.15 gives
            // 6.15.
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart +
                FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart / 100f;
        }

        internal float Keyfile_Version()
        {
            // Throws if gstrKeyfileVersion is null or not a number in the current culture's
            // format.
            return float.Parse(gstrKeyfileVersion);
        }

        public static int ComputeLicensedUserCount(int version, string registrationNumber, string licenseCode, string password)
        {
            // Returns the first count from -10 to 2000 whose generated code equals licenseCode; 0
            // means no match, and a count of 0 also returns 0.
            if (password != m_Password)
                throw new PrtrackerException("Invalid password used to compute license code");

            if (!RegistrationNumberIsValid(registrationNumber))
                return 0;

            // Negative counts are part of the search because ComputeLicenseCode uses a separate
            // multiplier for counts at or below zero.
            for (int count = -10; count <= Key.MaximumUsers; count++)
            {
                if (licenseCode == ComputeLicenseCode(version, registrationNumber, count, m_Password))
                {
                    return count;
                }
            }

            return 0;
        }

        /// <summary>
        /// Searches version 6 codes for counters 2001–2200; an invalid registration number or no
        /// match gives 0 users and today's date.
        /// </summary>
        public static void ComputeSubscriptionValues(string registrationNumber, string licenseCode, string password, out int subscribedUsers, out DateTime subscriptionEndDate)
        {
            if (password != m_Password)
                throw new PrtrackerException("Invalid password used to compute license code");

            if (!RegistrationNumberIsValid(registrationNumber))
            {
                subscribedUsers = 0;
                subscriptionEndDate = DateTime.Today;
                return;
            }

            for (int subscriptionCount = 2001; subscriptionCount <= 2200; subscriptionCount++)
            {
                int subscriptionYear;
                string test = ComputeLicenseCode(6, registrationNumber, subscriptionCount, password);
                if (licenseCode == ComputeLicenseCode(6, registrationNumber, subscriptionCount, password))
                {
                    // The counter modulo 5 picks the user tier and the offsets round the year up:
                    // 2006 gives 25 users and year (6+4)/5 = 2, 2007 gives 50 users and year 2,
                    // 2010 gives unlimited users and year 10/5 = 2, so counters 2006 to 2010 all
                    // mean year 2.
                    switch (subscriptionCount % 5)
                    {
                        case 1:
                            subscribedUsers = 25;
                            subscriptionYear = (subscriptionCount - Key.MaximumUsers + 4) / 5;
                            break;
                        case 2:
                            subscribedUsers = 50;
                            subscriptionYear = (subscriptionCount - Key.MaximumUsers + 3) / 5;
                            break;
                        case 3:
                            subscribedUsers = 100;
                            subscriptionYear = (subscriptionCount - Key.MaximumUsers + 2) / 5;
                            break;
                        case 4:
                            subscribedUsers = 250;
                            subscriptionYear = (subscriptionCount - Key.MaximumUsers + 1) / 5;
                            break;
                        default:
                            subscribedUsers = Key.UnlimitedUsers;
                            subscriptionYear = (subscriptionCount - Key.MaximumUsers) / 5;
                            break;
                    }

                    subscriptionEndDate = Key.ComputeSubscriptionEndDate(registrationNumber, subscriptionYear);
                    return;
                }
            }

            subscribedUsers = 0;
            subscriptionEndDate = DateTime.Today;
        }

        /// <summary>
        /// The code is sqrt(registration number) × sqrt(|userCount|) × a per-version multiplier,
        /// with u for positive counts and v for zero or negative ones, turned into six base-35
        /// characters. An unknown version throws.
        /// </summary>
        public static string ComputeLicenseCode(int version, string registrationNumber, int userCount, string password)
        {
            if (password != m_Password)
                throw new PrtrackerException("Invalid password used to compute license code");

            double u;
            double v;
            switch (version)
            {
                case 4:
                    u = 1.2384269;
                    v = 1.587846;
                    break;
                case 5:
                    u = 1.64243553;
                    v = 1.842663;
                    break;
                case 6:
                    u = 1.326435;
                    v = 1.23742662;
                    break;
                default:
                    throw new PrtrackerException("Invalid version number");
            }

            double code;
            if (userCount > 0)
            {
                // Convert.ToInt32 throws on a non-numeric registration number; callers check
                // RegistrationNumberIsValid first.
                code = Math.Sqrt((double)Convert.ToInt32(registrationNumber)) * Math.Sqrt((double)userCount) * u;
            }
            else
            {
                code = Math.Sqrt((double)Convert.ToInt32(registrationNumber)) * Math.Sqrt((double)(-userCount)) * v;
            }

            string digits;
            // The format gives seven integer digits, a separator and six decimals, 14 characters;
            // for a nine-digit registration number and counts up to 2200 the product stays near
            // 2.7 million at most, below 10^7, so this layout holds.
            string s = string.Format("{0:0000000.000000}", code);
            // The nine digits are the first three decimals, then the last three integer digits,
            // then the last three decimals; nine digits always fit an int.
            digits = s.Substring(8, 3) + s.Substring(4, 3) + s.Substring(11, 3);
            return Int32ToBase35(int.Parse(digits));
        }

        /// <summary>
        /// Builds six digits from least significant up, taking the remainder by 35 each time; 35
        /// becomes "000010". Since 35^6 is about 1.84 billion, any nine-digit value fits.
        /// </summary>
        private static string Int32ToBase35(int number)
        {
            const string mask = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXY";
            string s = "";
            for (int count = 1; count <= 6; count++)
            {
                int index = number % 35;
                s = mask.Substring(index, 1) + s;
                number = (number - index) / 35;
            }
            return s;
        }

        // Convert a 6-character base 35 string to integer.  Return 0 on error.
        private int Base35ToInt32(string base35)
        {
            // Strings shorter than six characters give 0; only the first six characters are read,
            // most significant first, so "000010" gives 35.
            if (base35.Length < 6)
                return 0;

            int number = 0;
            int i;
            for (int count = 0; count <= 5; count++)
            {
                i = Convert.ToInt32(base35[count]);
                if (i >= 65 && i <= 89) // 'A' - 'Z'
                {
                    i = i - 65 + 10;
                }
                else if (i >= 48 && i <= 57)
                {
                    i = i - 48;
                }
                else
                {
                    // ' ' or invalid number
                }
                number = number * 35 + i;
            }

            return number;
        }

        /// <summary>
        /// Returns sqrt(|i| + 2) rounded to six decimals, takes those six decimal digits as an
        /// integer and reduces it modulo 65536; for i = 0, "01.414214" gives 414214 mod 65536 =
        /// 20998.
        /// </summary>
        static private int mix32(int i)
        {
            string r = "";
            try
            {
                r = Math.Sqrt(Math.Abs(i) + 2).ToString("00.000000");
                // Replacing ',' lets the split on '.' work in cultures that format the decimal
                // separator as a comma.
                string s = r.Replace(',', '.');
                string[] p = s.Split(new char[] { '.' });
                int m = (int)(Convert.ToInt64(p[1]) % 65536);
                return m;
            }
            catch (Exception)
            {
                // The formatted string is passed to ExManager.AddEventTag and the original
                // exception is then rethrown.
                ExManager.AddEventTag("fstring=" + r);
                throw;
            }
        }

        // Encrypts a string and returns a string of the hex equivalent.
        static private string Encrypt(string s)
        {

            // Each character is XORed with mix32 of the running sum and written as exactly four
            // hex digits, so output is four times the input length; the sum then grows by the
            // plain character code. With sum 0 the mask is 20998 (0x5206), so 'A' (0x41) becomes
            // "5247" and the sum becomes 65.
            string e = "";
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];

                int intEncrypted = Convert.ToInt32(c) ^ mix32(m_CharacterSum);
                string strEncrypted = "000" + (intEncrypted).ToString("X");
                e += strEncrypted.Substring(strEncrypted.Length - 4, 4);
                m_CharacterSum += Convert.ToInt32(c);
            }

            return e;
        }

        static public string EncryptPassword(string text)
        {
            // Resetting to SEED makes each password encode the same way regardless of earlier
            // cipher calls.
            m_CharacterSum = SEED;
            return Encrypt(text);
        }

        static public string DecryptPassword(string text)
        {
            m_CharacterSum = SEED;
            return Decrypt(text);
        }

        static private string Decrypt(string encryptedString)
        {
            try
            {
                string d = "";
                // Each four-hex-digit group is XORed with the same mask Encrypt used; the sum
                // grows by the decoded code, which equals the original character, so the masks
                // stay in step. Characters beyond the last full group of four are ignored.
                for (int i = 0; i < (encryptedString.Length / 4); i++)
                {
                    // Read 4 chars
                    string s = encryptedString.Substring(i * 4, 4);
                    // Convert chars to integer in hex
                    int h = int.Parse(s, NumberStyles.HexNumber);
                    // Decrypt
                    h = h ^ mix32(m_CharacterSum);
                    char c = Convert.ToChar(h);
                    d += Convert.ToString(c);
                    m_CharacterSum += h;
                }

                // Leading and trailing whitespace of the decoded text is trimmed away.
                return d.Trim();
            }
            catch (Exception e)
            {
                // Any hex or character conversion failure is wrapped in PrtrackerException
                // together with the input string.
                throw new PrtrackerException("An error occured while decrypting string: " + encryptedString, e);
            }
        }

        public static void SaveKeyFile(string filename, string xmlFormattedKeyData)
        {
            // The sum is reset once per file, not per line, so every line's masks depend on all
            // earlier lines and the file can only be decoded from the start in the same line
            // order.
            m_CharacterSum = 0;
            TextWriter writer = new StreamWriter(filename);
            foreach (string str in xmlFormattedKeyData.Split(new char[] { '\n' }))
            {
                // Lines are split on '\n' and any '\r' is dropped, so CRLF and LF input encrypt
                // the same way.
                string line = str.Replace("\r", "");
                writer.WriteLine(Key.Encrypt(line));
            }
            writer.Flush();
            writer.Close();
        }


        public static string ReadKeyFile(string filename)
        {
            // Resets the sum to 0 just as SaveKeyFile does, then decrypts line by line in file
            // order.
            m_CharacterSum = 0;
            TextReader reader = new StreamReader(filename);
            string plain = reader.ReadToEnd();
            reader.Close();
            string decryptedKey = "";
            foreach (string line in plain.Split(new char[] { '\n' }))
            {
                string str = line.Replace("\r", "");
                // Each line gets "\r\n" appended; the empty piece after the file's final newline
                // decodes to "" and adds one extra line break.
                decryptedKey = decryptedKey + Key.Decrypt(str) + "\r\n";
            }
            return decryptedKey;
        }

        /// <summary>
        /// Needs exactly nine characters that parse as an Int32, a two-digit year outside 26–94,
        /// month 1–12 and day 1–31; "050315123" passes and "300101000" fails on year 30. Any
        /// exception, including a null argument, gives false.
        /// </summary>
        static bool RegistrationNumberIsValid(string registrationNumber)
        {
            try
            {
                if (registrationNumber.Length != 9)
                    return false;

                int i = Convert.ToInt32(registrationNumber);

                int year = Convert.ToInt32(registrationNumber.Substring(0, 2));
                if (year > 25 && year < 95)
                    return false;

                int month = Convert.ToInt32(registrationNumber.Substring(2, 2));
                if (month == 0 || month > 12)
                    return false;

                int day = Convert.ToInt32(registrationNumber.Substring(4, 2));
                if (day == 0 || day > 31)
                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }

        public void ResetViolationCount(string password)
        {
            // A wrong password is ignored silently rather than raising an error.
            if (password == m_Password)
                m_ViolationCount = 0;
        }

        public void ResetPirate(string password)
        {
            if (password == m_Password)
                m_Pirate = "";
        }

        public void Save(string pathname)
        {
            // The XML text goes through SaveKeyFile, so the file on disk is cipher text, one
            // encoded line per XML line.
            string xml = Helper<Key>.SerializeToXmlString(this);
            Key.SaveKeyFile(pathname, xml);
        }

        public static Key Load(string pathname)
        {
            try
            {
                string s = Key.ReadKeyFile(pathname);
                // Decrypted text starting with "version" is rejected with OldKeyFile, which passes
                // through the catch unchanged; any other failure is wrapped in CantReadKeyFile.
                if (s.StartsWith("version"))
                    throw new OldKeyFile();

                // Deserializing assigns RegistrationNumber and LicenseCode through their setters,
                // which recomputes the licensed counts on load.
                Key key = Helper<Key>.DeserializeXmlString(s);
                return key;
            }
            catch (OldKeyFile)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CantReadKeyFile(e);
            }
        }

        public User GetUser(string username)
        {
            // Case-insensitive and includes inactive users; returns null when no user has the
            // name.
            foreach (User user in m_UserList)
            {
                if (user.Username.ToLower() == username.ToLower())
                    return user;
            }
            return null;
        }

        public string GetUsername(int userID)
        {
            // Returns null when no user has the ID.
            foreach (User user in UserList)
            {
                if (userID == user.UserID)
                    return user.Username;
            }
            return null;
        }

        public bool AddNewUser(string username, string windowsLogin)
        {
            // Duplicate names are rejected case-insensitively, even when the existing user is
            // inactive. IDs come from the list size plus one, so the first user gets 1.
            if (GetUser(username) == null)
            {
                User newUser = new User();
                newUser.Username = username;
                newUser.UserID = m_UserList.Count + 1;
                newUser.Privileges = DefaultUserPrivileges;
                newUser.IsActive = true;
                m_UserList.Add(newUser);
                return true;
            }

            return false;
        }

        public void AddUserLogin(string username, string windowsLogin)
        {
            // The username must belong to an existing user, since the result of GetUser is used
            // without a null check.
            User user = GetUser(username);
            user.LoginOptions.Add(new UserLogin(windowsLogin));
        }

        public bool UserExists(string username)
        {
            // True only for an existing user who is active; inactive users count as not existing.
            User user = GetUser(username);
            if (user == null)
                return false;
            else if (user.IsActive)
                return true;
            else
                return false;
        }

        public bool ProjectNameInUse(string projectName)
        {
            // Case-insensitive and only over active projects; names in DeletedProjectList are not
            // considered in use.
            foreach (ProjectItem projectItem in ProjectList)
            {
                if (projectItem.Name.ToLower() == projectName.ToLower())
                    return true;
            }
            return false;
        }

        public bool ProjectFolderInUse(string projectFolder)
        {
            // Case-insensitive and only over ProjectList, like ProjectNameInUse.
            foreach (ProjectItem projectItem in ProjectList)
            {
                if (projectItem.Folder.ToLower() == projectFolder.ToLower())
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A plain record of one report action; its public fields are written to XML directly.
    /// </summary>
    [Serializable]
    public class Transaction
    {
        public System.DateTime DateTime;
        public int PrNumber;
        public int EndingStatus;
        public int Action;
        public string Modifier;

        public Transaction()
        {
        }
    }

    /// <summary>
    /// A project's display name and folder; Key looks projects up by Folder.
    /// </summary>
    [Serializable]
    public class ProjectItem
    {
        string m_Name;
        string m_Folder;

        public ProjectItem()
        {
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Folder
        {
            get { return m_Folder; }
            set { m_Folder = value; }
        }
    }

    [Serializable]
    public class ProblemReportConfiguration
    {
        public int FieldsRevision;
        public StandardFieldSettings TitleSettings = new StandardFieldSettings(1, 82, 20, 530, "Left");
        public OriginatorFieldSettings OriginatorSettings = new OriginatorFieldSettings(2, 82, 48, 140, "Left", true);
        public StandardFieldSettings PrioritySettings = new StandardFieldSettings(3, 298, 48, 114, "Left");
        public StandardFieldSettings StatusSettings = new StandardFieldSettings(4, 491, 48, 121, "Left");
        public StandardFieldSettings InvestigatorSettings = new StandardFieldSettings(5, 82, 114, 156, "Left");
        public StandardFieldSettings ResolverSettings = new StandardFieldSettings(6, 82, 140, 156, "Left");
        public StandardFieldSettings VerifierSettings = new StandardFieldSettings(7, 82, 166, 156, "Left");
        public HoursSettings HoursSettings = new HoursSettings(248, 82, true);
        public bool AssignedToLabelVisible = true;
        public List<Field> Fields = new List<Field>();
        public List<UserDefinedLabel> Labels = new List<UserDefinedLabel>();

        /// <summary>
        /// PrioritySettings starts with four choices, from Critical down to Low.
        /// </summary>
        public ProblemReportConfiguration()
        {
            PrioritySettings.Choices = new List<string>();
            PrioritySettings.Choices.Add("Critical");
            PrioritySettings.Choices.Add("High");
            PrioritySettings.Choices.Add("Medium");
            PrioritySettings.Choices.Add("Low");
        }

        public int MemoFieldCount
        {
            get
            {
                // Counts Memo fields whether or not they are active.
                int count = 0;
                foreach (Field f in Fields)
                    if (f.Type == FieldType.Memo) count++;

                return count;
            }
        }

        /// <summary>
        /// Exact-case name match; an unknown name reports inactive.
        /// </summary>
        public bool IsFieldActive(string fieldName)
        {
            foreach (Field field in Fields)
            {
                if (field.Name == fieldName)
                {
                    return field.IsActive;
                }
            }
            return false;
        }

        /// <summary>
        /// An unknown name returns the FieldType enum's zero value.
        /// </summary>
        public FieldType GetFieldType(string fieldName)
        {
            foreach (Field field in Fields)
            {
                if (field.Name == fieldName)
                {
                    return field.Type;
                }
            }
            return new FieldType();
        }

        /// <summary>
        /// Case-insensitive name match, returning "" when no field matches.
        /// </summary>
        public string GetFieldLabel(string fieldName)
        {
            foreach (Field field in Fields)
            {
                if (field.Name.ToLower() == fieldName.ToLower())
                {
                    return field.Label;
                }
            }
            return "";
        }

        public Field GetField(string fieldName)
        {
            foreach (Field field in Fields)
            {
                if (field.Name.ToLower() == fieldName.ToLower())
                {
                    return field;
                }
            }
            return null;
        }

        /// <summary>
        /// Reverse lookup by label: both sides are trimmed but the comparison is case-sensitive,
        /// and "" means no match.
        /// </summary>
        public string GetFieldName(string fieldLabel)
        {
            foreach (Field field in Fields)
            {
                if (field.Label.Trim() == fieldLabel.Trim())
                {
                    return field.Name;
                }
            }
            return "";
        }
    }

    /// <summary>
    /// One configurable report field, holding its layout, choices and which transactions may edit
    /// it.
    /// </summary>
    [Serializable]
    public class Field
    {
        string m_Name;
        FieldType m_Type;
        string m_Label;
        string m_LabelPosition;
        int m_TabIndex;
        string m_TabPosition;
        bool m_IsActive = true;
        FieldLocation m_Location;
        int m_Length = 0;
        int m_Width;
        string m_DefaultValue;
        bool m_EntryRequired = false;
        string m_MemoPosition;
        string m_Mode;
        bool m_Sorted;
        SubchoiceItems m_SubchoiceItems;
        List<string> m_Choices;
        List<TreeChoice> m_TreeChoices;
        /// <summary>
        /// Twelve-character form of the switches: positions 0–7 hold O A P I R V F C, 8–9 are
        /// spaces, 10 is A and 11 is M, with '.' where a switch is off; the default equals the Text
        /// of a fresh TransactionsEnabledOptions, where only Originate and Modify are on.
        /// </summary>
        string m_TransactionEnabled = "O.......  .M";
        TransactionsEnabledOptions m_TransactionsEnabledOptions = new TransactionsEnabledOptions();
        bool m_ExistsInDatabase;

        public Field()
        {
        }

        public Field(string name, int tabIndex)
        {
            this.Name = name;
            this.TabIndex = tabIndex;
            this.Label = name;
        }

        public Field(string name, string label, FieldType type)
        {
            this.Name = name;
            this.Label = label;
            this.Type = type;
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public FieldType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public string Label
        {
            get { return m_Label; }
            set { m_Label = value; }
        }

        public string LabelPosition
        {
            get { return m_LabelPosition; }
            set { m_LabelPosition = value; }
        }

        public int TabIndex
        {
            get { return m_TabIndex; }
            set { m_TabIndex = value; }
        }

        public string TabPosition
        {
            get { return m_TabPosition; }
            set { m_TabPosition = value; }
        }

        public bool IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        public FieldLocation Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }

        public int Length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }

        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public string DefaultValue
        {
            get { return m_DefaultValue; }
            set { m_DefaultValue = value; }
        }

        public bool EntryRequired
        {
            get { return m_EntryRequired; }
            set { m_EntryRequired = value; }
        }

        public string Position
        {
            get { return m_MemoPosition; }
            set { m_MemoPosition = value; }
        }

        public string Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        public bool Sorted
        {
            get { return m_Sorted; }
            set { m_Sorted = value; }
        }

        public SubchoiceItems SubchoiceItems
        {
            get { return m_SubchoiceItems; }
            set { m_SubchoiceItems = value; }
        }

        public List<string> Choices
        {
            get { return m_Choices; }
            set { m_Choices = value; }
        }

        public List<TreeChoice> TreeChoices
        {
            get { return m_TreeChoices; }
            set { m_TreeChoices = value; }
        }

        public TransactionsEnabledOptions TransactionsEnabledOptions
        {
            get { return m_TransactionsEnabledOptions; }
            // Assigning new options also copies their Text into m_TransactionEnabled so both forms
            // agree.
            set { m_TransactionsEnabledOptions = value; m_TransactionEnabled = m_TransactionsEnabledOptions.Text; }
        }

        /// <summary>
        /// Runtime-only flag, not written to XML.
        /// </summary>
        [XmlIgnore]
        public bool ExistsInDatabase
        {
            get { return m_ExistsInDatabase; }
            set { m_ExistsInDatabase = value; }
        }

        public bool IsEnabled(string strTransaction)
        {
            // Names are case-sensitive; "New" maps to Originate, and any name not listed counts as
            // enabled.
            switch (strTransaction)
            {
                case "New":
                    return this.TransactionsEnabledOptions.Originate;
                case "Assign":
                    return this.TransactionsEnabledOptions.Assign;
                case "Investigate":
                    return this.TransactionsEnabledOptions.Investigate;
                case "Resolve":
                    return this.TransactionsEnabledOptions.Resolve;
                case "Verify":
                    return this.TransactionsEnabledOptions.Verify;
                case "Close":
                    return this.TransactionsEnabledOptions.Close;
                case "Postpone":
                    return this.TransactionsEnabledOptions.Postpone;
                case "Fail":
                    return this.TransactionsEnabledOptions.Fail;
                case "Append":
                    return this.TransactionsEnabledOptions.Append;
                case "Modify":
                    return this.TransactionsEnabledOptions.Modify;
                default:
                    return true;
            }
        }

        public bool IsEnabled(Action action)
        {
            // Same mapping as the string overload; actions not listed count as enabled.
            switch (action)
            {
                case Action.Originate:
                    return this.TransactionsEnabledOptions.Originate;
                case Action.Assign:
                    return this.TransactionsEnabledOptions.Assign;
                case Action.Investigate:
                    return this.TransactionsEnabledOptions.Investigate;
                case Action.Resolve:
                    return this.TransactionsEnabledOptions.Resolve;
                case Action.Verify:
                    return this.TransactionsEnabledOptions.Verify;
                case Action.Close:
                    return this.TransactionsEnabledOptions.Close;
                case Action.Postpone:
                    return this.TransactionsEnabledOptions.Postpone;
                case Action.Fail:
                    return this.TransactionsEnabledOptions.Fail;
                case Action.Append:
                    return this.TransactionsEnabledOptions.Append;
                case Action.Modify:
                    return this.TransactionsEnabledOptions.Modify;
                default:
                    return true;
            }
        }

        public bool DataTypeMatches(FieldType type)
        {
            // Other literal types need an exact match, an Hours field also accepts Subchoice,
            // Text, CheckBox and Number accept one another, and any type not listed never matches.
            switch (m_Type)
            {
                case FieldType.TextChoice:
                case FieldType.Memo:
                case FieldType.ReportNumber:
                case FieldType.Subchoice:
                case FieldType.NumberedChoice:
                case FieldType.SectionedNumber:
                case FieldType.Date:
                    return type == m_Type;
                case FieldType.Hours:
                    if (type == FieldType.Subchoice)
                        return true;
                    else
                        return type == FieldType.Hours;
                case FieldType.Text:
                case FieldType.CheckBox:
                case FieldType.Number:
                    if (type == FieldType.Text)
                        return true;
                    else if (type == FieldType.CheckBox)
                        return true;
                    else if (type == FieldType.Number)
                        return true;
                    else
                        return false;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Ten transaction switches, defaulting to Originate and Modify on and all others off.
    /// </summary>
    [Serializable]
    public class TransactionsEnabledOptions
    {
        bool m_Originate = true;
        bool m_Assign = false;
        bool m_Resolve = false;
        bool m_Verify = false;
        bool m_Close = false;
        bool m_Postpone = false;
        bool m_Fail = false;
        bool m_Append = false;
        bool m_Modify = true;
        bool m_Investigate = false;

        public TransactionsEnabledOptions(string strTransactionEnabled)
        {
            // Needs at least twelve characters or Substring throws; each letter must be uppercase
            // at its fixed position, and positions 8–9 are ignored.
            this.Originate = strTransactionEnabled.Substring(0, 1) == "O";
            this.Assign = strTransactionEnabled.Substring(1, 1) == "A";
            this.Postpone = strTransactionEnabled.Substring(2, 1) == "P";
            this.Investigate = strTransactionEnabled.Substring(3, 1) == "I";
            this.Resolve = strTransactionEnabled.Substring(4, 1) == "R";
            this.Verify = strTransactionEnabled.Substring(5, 1) == "V";
            this.Fail = strTransactionEnabled.Substring(6, 1) == "F";
            this.Close = strTransactionEnabled.Substring(7, 1) == "C";
            this.Append = strTransactionEnabled.Substring(10, 1) == "A";
            this.Modify = strTransactionEnabled.Substring(11, 1) == "M";
        }

        public TransactionsEnabledOptions()
        {
        }

        public bool Originate
        {
            get { return m_Originate; }
            set { m_Originate = value; }
        }

        public bool Assign
        {
            get { return m_Assign; }
            set { m_Assign = value; }
        }

        public bool Postpone
        {
            get { return m_Postpone; }
            set { m_Postpone = value; }
        }

        public bool Investigate
        {
            get { return m_Investigate; }
            set { m_Investigate = value; }
        }

        public bool Resolve
        {
            get { return m_Resolve; }
            set { m_Resolve = value; }
        }

        public bool Verify
        {
            get { return m_Verify; }
            set { m_Verify = value; }
        }

        public bool Fail
        {
            get { return m_Fail; }
            set { m_Fail = value; }
        }

        public bool Close
        {
            get { return m_Close; }
            set { m_Close = value; }
        }

        public bool Append
        {
            get { return m_Append; }
            set { m_Append = value; }
        }

        public bool Modify
        {
            get { return m_Modify; }
            set { m_Modify = value; }
        }

        private string ConvertToText(bool blnValue, string strOption)
        {
            // A disabled switch is written as '.', so every switch keeps a fixed position.
            if (blnValue)
            {
                return strOption;
            }
            return ".";
        }

        /// <summary>
        /// XmlIgnore keeps this text form out of the XML; the separate boolean properties carry the
        /// state instead.
        /// </summary>
        [XmlIgnore]
        public string Text
        {
            get
            {
                return ConvertToText(m_Originate, "O") +
                       ConvertToText(m_Assign, "A") +
                       ConvertToText(m_Postpone, "P") +
                       ConvertToText(m_Investigate, "I") +
                       ConvertToText(m_Resolve, "R") +
                       ConvertToText(m_Verify, "V") +
                       ConvertToText(m_Fail, "F") +
                       ConvertToText(m_Close, "C") + "  " +
                       ConvertToText(m_Append, "A") +
                       ConvertToText(m_Modify, "M");
            }

            // Parses the same fixed positions as the string constructor, so a Text value read back
            // restores every switch.
            set
            {
                this.Originate = value.Substring(0, 1) == "O";
                this.Assign = value.Substring(1, 1) == "A";
                this.Postpone = value.Substring(2, 1) == "P";
                this.Investigate = value.Substring(3, 1) == "I";
                this.Resolve = value.Substring(4, 1) == "R";
                this.Verify = value.Substring(5, 1) == "V";
                this.Fail = value.Substring(6, 1) == "F";
                this.Close = value.Substring(7, 1) == "C";
                this.Append = value.Substring(10, 1) == "A";
                this.Modify = value.Substring(11, 1) == "M";
            }
        }
    }

    /// <summary>
    /// A free label placed on the report form by position, width and alignment.
    /// </summary>
    [Serializable]
    public class UserDefinedLabel
    {
        public string Text;
        public int TabIndex;
        public int X;
        public int Y;
        public int Width;
        public string TextAlignment;
    }

    /// <summary>
    /// Links one parent choice to its list of subchoices.
    /// </summary>
    [Serializable]
    public class SubchoiceGroup
    {
        public string ParentChoice;
        public List<string> Subchoices;
    }
}
