using System;
using System.Runtime.Serialization;

namespace Fenrerix
{
    /// <summary>
    /// Exception that is thrown when an attempt is made to connect to a key file
    /// stored in an old format
    /// </summary>
    [Serializable()]
    public class OldKeyFile : PrtrackerException
    {
        /// <summary>
        /// Carries a fixed message and no inner exception, so callers can tell an old-format key
        /// file apart from one that fails to read.
        /// </summary>
        public OldKeyFile() : base("An attempt was made to connect to a key file with an old format.") { }
        protected OldKeyFile(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Exception that is thrown when the key file can't be read
    /// </summary>
    [Serializable()]
    public class CantReadKeyFile : PrtrackerException
    {
        /// <summary>
        /// The inner exception keeps the underlying read or parse failure; the message stays the
        /// same whatever the cause.
        /// </summary>
        public CantReadKeyFile(Exception innerException) : base("Invalid key file.", innerException) { }
        protected CantReadKeyFile(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }


    /// <summary>
    /// Raised when a problem report is looked up and not found; the message is fixed and carries no
    /// identifier.
    /// </summary>
    [Serializable()]
    public class ProblemReportDoesntExist : PrtrackerException
    {
        public ProblemReportDoesntExist() : base("Problem report doesn't exist.") { }
        protected ProblemReportDoesntExist(SerializationInfo info, StreamingContext context) : base(info, context) { }

    }

    [Serializable()]
    public class WindowsFirewallNotInstalledException : PrtrackerException
    {
        public WindowsFirewallNotInstalledException() : base("Windows Firewall is not installed") { }
        protected WindowsFirewallNotInstalledException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    }

    [Serializable()]
    public class FolderSharingException : PrtrackerException
    {
        /// <summary>
        /// The caller supplies the whole message, so the wording of sharing failures comes from the
        /// throwing site.
        /// </summary>
        public FolderSharingException(string message) : base(message) { }
        protected FolderSharingException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable()]
    public class ServiceDoesntExistException : PrtrackerException
    {
        public ServiceDoesntExistException(string message) : base(message) { }
        protected ServiceDoesntExistException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable()]
    public class CantChangeServiceStartModeException : PrtrackerException
    {
        public CantChangeServiceStartModeException(string message) : base(message) { }
        protected CantChangeServiceStartModeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable()]
    public class CantImportSqlProject : PrtrackerException
    {
        /// <summary>
        /// Importing is refused for projects that use SQL Server; the message names no project.
        /// </summary>
        public CantImportSqlProject() : base("Can't import projects using SQL Server") { }
        protected CantImportSqlProject(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable()]
    public class ImporteeProjectFileNotFound : PrtrackerException
    {
        public ImporteeProjectFileNotFound() : base("Can't import project because one or more project files were missing") { }
        protected ImporteeProjectFileNotFound(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
    /// <summary>
    /// Exception that is thrown when an illegal operation (such as creating a subdirectory) is attempted on
    /// the cache folder
    /// </summary>
    [Serializable()]
    public class InvalidCacheFolder : PrtrackerException
    {
        /// <summary>
        /// Wraps the file-system error raised by the operation that was attempted on the cache
        /// folder.
        /// </summary>
        public InvalidCacheFolder(Exception innerException) : base("Invalid cache folder", innerException) { }
        protected InvalidCacheFolder(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Exception that is thrown when there is a loss of an established mssql connection
    /// </summary>
    [Serializable()]
    public class LostConnection : PrtrackerException
    {
        /// <summary>
        /// Wraps the error that ended the connection, so the cause can still be inspected.
        /// </summary>
        public LostConnection(Exception innerException) : base("PR-Tracker has lost connection with the server", innerException) { }
        protected LostConnection(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Exception that is thrown when an attemp is made to open a mssql project on a disconnected computer
    /// </summary>
    [Serializable()]
    public class CantOpenProjectOffline : PrtrackerException
    {
        public CantOpenProjectOffline() : base("PR-Tracker can't open the project in offline mode") { }
        protected CantOpenProjectOffline(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Unlike the other exception types here, this one has no Serializable attribute.
    /// </summary>
    public class InvalidExecutionPath : PrtrackerException
    {
        public InvalidExecutionPath() : base("Invalid execution path") { }
    }
}
