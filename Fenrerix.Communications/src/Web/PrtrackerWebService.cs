namespace Fenrerix.Web {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PrtrackerWebServiceSoap", Namespace="http://issues.example/")]
    public partial class PrtrackerWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public PrtrackerWebService() {
            this.Url = "http://localhost/PrtrackerWebService/prtracker.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/AppendToFile", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AppendToFile(string relativePathname, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] chunk) {
            this.Invoke("AppendToFile", new object[] {
                        relativePathname,
                        chunk});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/ConvertProblemSet", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ConvertProblemSet(string projectFolder, string databaseProvider, int start, int count) {
            this.Invoke("ConvertProblemSet", new object[] {
                        projectFolder,
                        databaseProvider,
                        start,
                        count});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/CopyProblemSet", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CopyProblemSet(string problemSetListXml, string sourceProjectFolder, string destProjectFolder, string copyPretext) {
            this.Invoke("CopyProblemSet", new object[] {
                        problemSetListXml,
                        sourceProjectFolder,
                        destProjectFolder,
                        copyPretext});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/CreateDB", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CreateDB(string projectFolder) {
            this.Invoke("CreateDB", new object[] {
                        projectFolder});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/DatabaseFileExists", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DatabaseFileExists(string relativePathname) {
            object[] results = this.Invoke("DatabaseFileExists", new object[] {
                        relativePathname});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/DeleteDatabase", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteDatabase(string password, string projectFolder, string databaseProvider) {
            this.Invoke("DeleteDatabase", new object[] {
                        password,
                        projectFolder,
                        databaseProvider});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/DeleteProblemReport", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteProblemReport(int prNumber, string projectFolder) {
            this.Invoke("DeleteProblemReport", new object[] {
                        prNumber,
                        projectFolder});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/GetChecksumsInHex", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetChecksumsInHex(string projectFolder) {
            object[] results = this.Invoke("GetChecksumsInHex", new object[] {
                        projectFolder});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/GetChecksumPartsInHex", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetChecksumPartsInHex(string projectFolder, int groupNumber) {
            object[] results = this.Invoke("GetChecksumPartsInHex", new object[] {
                        projectFolder,
                        groupNumber});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/GetFile", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetFile(string relativePathname) {
            object[] results = this.Invoke("GetFile", new object[] {
                        relativePathname});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/GetFileChunk", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetFileChunk(string relativePathname, int startingPosition, int length) {
            object[] results = this.Invoke("GetFileChunk", new object[] {
                        relativePathname,
                        startingPosition,
                        length});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/GetFileDateTime", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime GetFileDateTime(string relativePathname) {
            object[] results = this.Invoke("GetFileDateTime", new object[] {
                        relativePathname});
            return ((System.DateTime)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/GetFileSize", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetFileSize(string relativePathname) {
            object[] results = this.Invoke("GetFileSize", new object[] {
                        relativePathname});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/GetLastPrNumber", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetLastPrNumber(string projectFolder) {
            object[] results = this.Invoke("GetLastPrNumber", new object[] {
                        projectFolder});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/GetMatchingProblemReportsXml", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetMatchingProblemReportsXml(string sqlWhereClause, string projectFolder) {
            object[] results = this.Invoke("GetMatchingProblemReportsXml", new object[] {
                        sqlWhereClause,
                        projectFolder});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/GetProblemReportXml", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetProblemReportXml(int problemNumber, string projectFolder) {
            object[] results = this.Invoke("GetProblemReportXml", new object[] {
                        problemNumber,
                        projectFolder});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/GetProblemReportsXml", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetProblemReportsXml(string problemNumbers, string projectFolder) {
            object[] results = this.Invoke("GetProblemReportsXml", new object[] {
                        problemNumbers,
                        projectFolder});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/LockProblemReport", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LockProblemReport(string projectDir, int problemNumber, string username, bool overrideLock) {
            object[] results = this.Invoke("LockProblemReport", new object[] {
                        projectDir,
                        problemNumber,
                        username,
                        overrideLock});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/GetServerVersion", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetServerVersion() {
            object[] results = this.Invoke("GetServerVersion", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/IncrementViolationCount", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int IncrementViolationCount() {
            object[] results = this.Invoke("IncrementViolationCount", new object[0]);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/InitNewProviderDatabase", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void InitNewProviderDatabase(string projectFolder, string databaseProvider) {
            this.Invoke("InitNewProviderDatabase", new object[] {
                        projectFolder,
                        databaseProvider});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/LockProjectConfiguration", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LockProjectConfiguration(string projectDir, string username, bool overrideLock) {
            object[] results = this.Invoke("LockProjectConfiguration", new object[] {
                        projectDir,
                        username,
                        overrideLock});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/MakeCacheHelper", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void MakeCacheHelper(string projectFolder) {
            this.Invoke("MakeCacheHelper", new object[] {
                        projectFolder});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/LockSystemConfiguration", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LockSystemConfiguration(string username, bool overrideLock) {
            object[] results = this.Invoke("LockSystemConfiguration", new object[] {
                        username,
                        overrideLock});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/LogException", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LogException(string exInfoXml, string projectFolder) {
            object[] results = this.Invoke("LogException", new object[] {
                        exInfoXml,
                        projectFolder});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/PutFile", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PutFile(string relativePathname, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] chunk) {
            this.Invoke("PutFile", new object[] {
                        relativePathname,
                        chunk});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/ReplaceFile", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ReplaceFile(string source, string destination) {
            this.Invoke("ReplaceFile", new object[] {
                        source,
                        destination});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/SaveProblemReport", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SaveProblemReport(string problemReportXml, string projectName, string username, int action) {
            object[] results = this.Invoke("SaveProblemReport", new object[] {
                        problemReportXml,
                        projectName,
                        username,
                        action});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/UnlockProblemReport", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UnlockProblemReport(string projectDir, int problemNumber, string username) {
            object[] results = this.Invoke("UnlockProblemReport", new object[] {
                        projectDir,
                        problemNumber,
                        username});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/UnlockProjectConfiguration", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UnlockProjectConfiguration(string projectDir, string username) {
            object[] results = this.Invoke("UnlockProjectConfiguration", new object[] {
                        projectDir,
                        username});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/UnlockSystemConfiguration", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UnlockSystemConfiguration(string username) {
            object[] results = this.Invoke("UnlockSystemConfiguration", new object[] {
                        username});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/UpdateDatabaseDesign", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateDatabaseDesign(string projectFolder) {
            this.Invoke("UpdateDatabaseDesign", new object[] {
                        projectFolder});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/UpdateDeletedProjectList", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateDeletedProjectList() {
            this.Invoke("UpdateDeletedProjectList", new object[0]);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://issues.example/VerifyConnection", RequestNamespace="http://issues.example/", ResponseNamespace="http://issues.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string VerifyConnection() {
            object[] results = this.Invoke("VerifyConnection", new object[0]);
            return ((string)(results[0]));
        }
    }
}
