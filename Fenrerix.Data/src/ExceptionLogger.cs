/*
 * Counts how often each distinct error signature is reported by folding every incoming report into
 * one problem report, found by a field query. LogException drives the flow: it searches, then
 * either builds a fresh report with MakeExceptionReport or merges into the first match with
 * UpdateExceptionReport. It then stamps the modification date and saves the result through the
 * same server object. The reply is read back from the merged report's own fields.
 */
using System;
using System.Collections.Generic;

namespace Fenrerix
{
    /// <summary>
    /// Files an error report that reached the server (ExceptionManagementService hands it to
    /// PrtrackerInterface.LogException) as a problem report in the exceptions project: one report
    /// per signature code, which later occurrences update. The server's database folder is the one
    /// in Settings.xml. The reply is the report's Response once Publish Response is ticked.
    /// </summary>
    public class ExceptionLogger
    {
        /// <summary>
        /// In-process server used for both the search and the save, so both act on the same project
        /// folder.
        /// </summary>
        private PrtrackerInterface m_Server = new PrtrackerInterface();

        public string LogException(ExceptionInfo exInfo, string projectFolder)
        {
            // Numeric comparison: signature 1234 yields the clause [Signature Code]=1234, which
            // matches the Number field MakeExceptionReport stores.
            string matchesXml = m_Server.GetMatchingProblemReportsXml("[Signature Code]=" + exInfo.SignatureCode, projectFolder);
            List<ProblemReport> matches = Helper<List<ProblemReport>>.DeserializeXmlString(matchesXml);
            ProblemReport exceptionReport;
            Action action;
            if (matches.Count == 0)
            {
                exceptionReport = MakeExceptionReport(exInfo);
                exceptionReport.StatusID = (int)Status.New;
                exceptionReport.OrigDate = DateTime.Now;
                action = Action.Originate;
            }
            else
            {
                // If several reports share the signature, only the first one returned is updated.
                exceptionReport = matches[0];
                UpdateExceptionReport(exInfo, exceptionReport);
                action = Action.Modify;
            }
            exceptionReport.ModDate = DateTime.Now;
            // The product name is passed as the username that the save records.
            m_Server.SaveProblemReport(Helper<ProblemReport>.SerializeToXmlString(exceptionReport), projectFolder, exInfo.Product, (int)action);

            // A new report starts with Publish Response false, so the first occurrence of a
            // signature always gets an empty reply.
            if ((bool)exceptionReport.GetFieldSetting("Publish Response").DbValue)
                return exceptionReport.GetFieldValue("Response").ToString();
            return "";
        }

        private ProblemReport MakeExceptionReport(ExceptionInfo exInfo)
        {
          ProblemReport exceptionReport = new ProblemReport();
          exceptionReport.Title = exInfo.Message;
          exceptionReport.Fields.Add(new FieldSetting("Occurance Count", 1.0f, FieldType.Number));
          exceptionReport.Fields.Add(new FieldSetting("Signature Code", (float)exInfo.SignatureCode, FieldType.Number));
          exceptionReport.Fields.Add(new FieldSetting("First Version Reported", new SectionedNumber(exInfo.Version).DatabaseValue, FieldType.SectionedNumber));
          exceptionReport.Fields.Add(new FieldSetting("Last Version Reported", new SectionedNumber(exInfo.Version).DatabaseValue, FieldType.SectionedNumber));
          exceptionReport.Fields.Add(new FieldSetting("Product", exInfo.Product, FieldType.Text));
          exceptionReport.Fields.Add(new FieldSetting("Stack Trace", exInfo.Trace, FieldType.Memo));
          exceptionReport.Fields.Add(new FieldSetting("Error Data", exInfo.ErrorData, FieldType.Memo));
          exceptionReport.Fields.Add(new FieldSetting("Response", "", FieldType.Memo));
          exceptionReport.Fields.Add(new FieldSetting("Collect More Data", false, FieldType.CheckBox));
          exceptionReport.Fields.Add(new FieldSetting("Publish Response", false, FieldType.CheckBox));
          return exceptionReport;
        }
        private void UpdateExceptionReport(ExceptionInfo exInfo, ProblemReport exceptionReport)
        {
          // The count is a Number field, so DbValue gives it as a float.
          float count = (float)exceptionReport.GetFieldSetting("Occurance Count").DbValue;
          count++;	
          exceptionReport.GetFieldSetting("Occurance Count").DbValue = count;

          SectionedNumber versionNumber = new SectionedNumber(exInfo.Version);
          FieldSetting fieldSetting = exceptionReport.GetFieldSetting("First Version Reported");
          // Versions are compared as strings of SectionedNumber's database form, keeping the lower
          // one in First Version Reported and the higher one in Last Version Reported.
          if (((string)versionNumber.DatabaseValue).CompareTo((string)fieldSetting.DbValue) < 0) fieldSetting.DbValue = versionNumber.DatabaseValue;
          fieldSetting = exceptionReport.GetFieldSetting("Last Version Reported");
          if (((string)versionNumber.DatabaseValue).CompareTo((string)fieldSetting.DbValue) > 0) fieldSetting.DbValue = versionNumber.DatabaseValue;

          bool collectMoreData = (bool)exceptionReport.GetFieldSetting("Collect More Data").DbValue;
          // Count already includes this occurrence. The 20th report (stored 19, now 20) still
          // appends its error data; the 21st does not, unless Collect More Data is ticked.
          if (count <= 20f || collectMoreData)
          {
            fieldSetting = exceptionReport.GetFieldSetting("Error Data");
            // Appends rather than replaces, separated by a line of plus signs, so the field grows
            // with each occurrence that is kept.
            fieldSetting.Value = fieldSetting.Value + "\r\n++++++++++++++++++++++++++++++++++++++++++++++++\r\n\r\n" + exInfo.ErrorData;
          }
        }
    }
}
