using System;

namespace Fenrerix
{
    /// <summary>
    /// The mail account that e-mail notification uses (Key.EmailNofificationSettings): SMTP out
    /// and, when ReadIncommingEmail is set, POP3 in.
    /// </summary>
    [Serializable]
    public class MailSettings
    {
        public string EmailHost = "";
        public int Port = 25;
        public string SenderEmail = "";
        public string EmailAccount = "";
        public string EmailPassword = "";
        public bool EnableSSL;
        public bool ReadIncommingEmail;
        public int IncommingPort = 110;
    }
}
