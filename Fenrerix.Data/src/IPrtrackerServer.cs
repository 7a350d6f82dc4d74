/*
 * Declares the one set of server operations the client calls, so a caller need not know which
 * transport carries a call. Every member takes and returns only strings, numbers, booleans, a
 * DateTime or byte arrays. Problem reports, lists of them and exception data travel as XML
 * strings.
 */
using System;

namespace Fenrerix
{
    /// <summary>
    /// What the client asks of the server, whichever way it is reached: in-process
    /// (PrtrackerInterface), by remoting (NetworkServiceInterface) or through the web service
    /// (WebServiceInterface, PrtrackerWebService).
    /// </summary>
    public interface IPrtrackerServer
    {
        void AppendToFile(string relativePathname, byte[] chunk);
        void ConvertProblemSet(string projectFolder, string databaseProvider, int start, int count);
        void CopyProblemSet(string problemSetListXml, string sourceProjectFolder, string destProjectFolder, string copyPretext);
        void CreateDB(string projectFolder);
        bool DatabaseFileExists(string relativePathname);
        void DeleteDatabase(string password, string projectFolder, string databaseProvider);
        void DeleteProblemReport(int prNumber, string projectFolder);
        string GetChecksumsInHex(string projectFolder);
        string GetChecksumPartsInHex(string projectFolder, int groupNumber);
        byte[] GetFile(string relativePathname);
        /// <summary>
        /// Returns the bytes from startingPosition, at most chunkSize of them, so a file can be
        /// read in pieces instead of through GetFile in one reply.
        /// </summary>
        byte[] GetFileChunk(string relativePathname, int startingPosition, int chunkSize);
        DateTime GetFileDateTime(string relativePathname);
        int GetFileSize(string relativePathname);
        int GetLastPrNumber(string projectFolder);
        /// <summary>
        /// sqlWhereClause is a condition without the WHERE keyword, such as [Signature Code]=1234
        /// built by ExceptionLogger. The reply is an XML-serialized List of ProblemReport.
        /// </summary>
        string GetMatchingProblemReportsXml(string sqlWhereClause, string projectFolder);
        string GetProblemReportXml(int problemNumber, string projectFolder);
        string GetProblemReportsXml(string problemNumbers, string projectFolder);
        string GetServerVersion();
        int IncrementViolationCount();
        void InitNewProviderDatabase(string projectFolder, string databaseProvider);
        string LockProblemReport(string projectDir, int problemReportNumber, string username, bool overrideLock);
        string LockProjectConfiguration(string projectDir, string username, bool overrideLock);
        string LockSystemConfiguration(string username, bool overrideLock);
        /// <summary>
        /// exInfoXml is the exception data serialized as XML. ExceptionLogger.LogException produces
        /// the published Response text or an empty string.
        /// </summary>
        string LogException(string exInfoXml, string projectFolder);
        void MakeCacheHelper(string projectFolder);
        void PutFile(string relativePathname, byte[] chunk);
        void ReplaceFile(string source, string destination);
        /// <summary>
        /// action carries an Action value cast to int: ExceptionLogger passes Action.Originate for
        /// a new report and Action.Modify for an existing one.
        /// </summary>
        string SaveProblemReport(string problemReportXml, string projectFolder, string username, int action);
        string UnlockProblemReport(string projectDir, int problemNumber, string username);
        string UnlockProjectConfiguration(string projectDir, string username);
        string UnlockSystemConfiguration(string username);
        void UpdateDatabaseDesign(string projectFolder);
        void UpdateDeletedProjectList();
        string VerifyConnection();
    }
}
