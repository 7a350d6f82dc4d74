/*
 * Renders problem reports as an HTML page in the common application data folder and hands that
 * file to the system for printing. PrintProblemReports writes one heading and then, for each
 * report, a subheading and the common block. PrintProblemReport does the same for a single report
 * in its own file. WriteCommonInformation lays out the fixed fields, calls WriteCustomFields and
 * WriteMemoFields, and sends every value through HtmlEncode. Static counters that the list method
 * shares with WriteCommonInformation decide where page breaks go.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Fenrerix
{
    static class Print
    {
        internal static PrintDialog dlgSettings = new PrintDialog();
        /// <summary>
        /// Set to the list passed to the most recent PrintProblemReports call.
        /// </summary>
        private static List<ProblemReport> problemReportList;
        /// <summary>
        /// Number of reports in the current list print and the 1-based position of the one being
        /// written; WriteCommonInformation compares the two to decide page breaks.
        /// </summary>
        private static int problemReportCount = 0;
        private static int currentPRCount = 0;

        #region Print Methods
        /// <summary>
        /// Convert.ToString turns null into an empty string, so a missing value prints as nothing;
        /// the result is escaped, so "A &amp; B" becomes "A &amp;amp; B".
        /// </summary>
        private static string HtmlEncode(object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// Maps status IDs 1 to 8 to the matching Program.Text string; any other ID, including 0,
        /// gives an empty string.
        /// </summary>
        internal static string GetStatusString(int statusID)
        {
            switch (statusID)
            {
                case 1:
                    return Program.Text.New;
                case 2:
                    return Program.Text.Assigned;
                case 3:
                    return Program.Text.Investigated;
                case 4:
                    return Program.Text.Resolved;
                case 5:
                    return Program.Text.Failed;
                case 6:
                    return Program.Text.Verified;
                case 7:
                    return Program.Text.Postponed;
                case 8:
                    return Program.Text.Closed;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Writes every report in list order into one fixed file, so each call overwrites the page
        /// from the previous list print.
        /// </summary>
        internal static void PrintProblemReports(List<ProblemReport> problemList, ProblemReportConfiguration prc, string projectName)
        {
            problemReportList = problemList;
            string problemReportListFilePath = Program.CommonAppDataFolder + @"\temp.html";
            TextWriter tw = new StreamWriter(problemReportListFilePath);
            // Counters are reset before the loop, and currentPRCount is increased before each
            // report is written, so the last report sees it equal to the count.
            problemReportCount = problemList.Count;
            currentPRCount = 0;
            
            WriteHeading(tw, "Problem List");
            foreach (ProblemReport pr in problemList)
            {
                currentPRCount++;
                WriteSubHeading(tw, "Problem Report " + pr.Number);
                WriteCommonInformation(pr, projectName, prc, tw);
            }
            // Closing flushes and releases the file before the print process opens it, so the
            // printed page holds everything written.
            tw.Close();
            SendToPrint(problemReportListFilePath);
        }

        /// <summary>
        /// Starts the print without waiting for it to finish. On Windows the shell Print verb on
        /// the .html file lets its associated application do the printing.
        /// </summary>
        private static void SendToPrint(string fileName)
        {
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = (fileName);
            p.StartInfo.Verb = "Print";
            // Mono has no shell print verb: there the page goes to the default printer through lp.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                p.StartInfo.FileName = "lp";
                // Example: a path "dir\temp.html" becomes the quoted argument "dir/temp.html" for
                // lp.
                p.StartInfo.Arguments = "\"" + fileName.Replace('\\', '/') + "\"";
            }
            p.Start();
        }

        /// <summary>
        /// Names the file after the report number, e.g. temp42.html, so single prints of different
        /// reports don't overwrite each other. It leaves the counters as they are: after a
        /// completed list print they are equal, and at start both are zero, so a single report gets
        /// no page break.
        /// </summary>
        internal static void PrintProblemReport(ProblemReport pr, ProblemReportConfiguration prc, string projectName)
        {
            string problemReportFilePath = Program.CommonAppDataFolder + @"\temp" + pr.Number + (".html");
            TextWriter tw = new StreamWriter(problemReportFilePath);
            WriteHeading(tw, "Problem Report " + pr.Number);
            WriteSubHeading(tw, "Problem Report " + pr.Number);
            WriteCommonInformation(pr, projectName, prc, tw);
            tw.Close();
            SendToPrint(problemReportFilePath);
        }

        /// <summary>
        /// Lays out non-memo fields two per row, in configuration order. customFieldCounter counts
        /// only written fields; a row opens when it is even before a field and closes when it is
        /// even after, so fields A and B give &lt;tr&gt;A B&lt;/tr&gt;.
        /// </summary>
        private static void WriteCustomFields(ProblemReport pr, ProblemReportConfiguration prc, TextWriter tw)
        {
            int customFieldCounter = 0;
            
            tw.WriteLine("<tr><td width=\"755\" colspan=\"3\"><table border=\"0\" width=\"750\">");
            foreach (Field field in prc.Fields)
            {
                if (customFieldCounter % 2 == 0)
                    tw.WriteLine("<tr>");
                if (field.Type != FieldType.Memo)
                {
                    //Process the fields in a different manner
                    //if they are Sectioned Numbers
                    if (field.Type == FieldType.SectionedNumber)
                    {
                        // Sectioned numbers are loaded from their stored value and printed through
                        // DisplayValue instead of the raw field value.
                        SectionedNumber sectionedNumber = new SectionedNumber();
                        sectionedNumber.DatabaseValue = pr.GetFieldValue(field.Name);
                        tw.WriteLine("<td width=\"150\" align=\"right\"><B>" + HtmlEncode(field.Label)
                        + ":</B></td><td align=\"left\" width=\"225\">"
                        + HtmlEncode(sectionedNumber.DisplayValue) + "</td>");
                    }
                    else
                    {
                        tw.WriteLine("<td width=\"150\" align=\"right\"><B>" + HtmlEncode(field.Label)
                        + ":</B></td><td align=\"left\" width=\"225\">"
                        + HtmlEncode(pr.GetFieldValue(field.Name)) + "</td>");
                    }
                    customFieldCounter++;
                }
                if (customFieldCounter % 2 == 0)
                    tw.WriteLine("</tr>");
            }
            tw.WriteLine("</table></td></tr>");
        }

        /// <summary>
        /// Each memo field gets its own full-width row, in configuration order, after the problem
        /// details.
        /// </summary>
        private static void WriteMemoFields(ProblemReport pr, ProblemReportConfiguration prc, TextWriter tw)
        {

            foreach (Field field in prc.Fields)
            {
                if (field.Type == FieldType.Memo)
                {
                    tw.WriteLine("<tr><td width=\"755\" colspan=\"3\"><B>" + HtmlEncode(field.Label) + ":</B><br>");
                    // Encoding runs before newline replacement, so the inserted <br> tags are not
                    // escaped.
                    tw.WriteLine(HtmlEncode(pr.GetFieldValue(field.Name).ToString()).Replace("\n", "<br>"));
                    tw.WriteLine("</td></tr>");
                }
            }
        }

        /// <summary>
        /// Writes one report block: project and title, then originator with priority and status,
        /// the assignment and hours table, custom fields, details and memo fields.
        /// </summary>
        private static void WriteCommonInformation(ProblemReport pr, string projectName, ProblemReportConfiguration prc, TextWriter tw)
        {
            // All but the last report of a list print get page-break-after; e.g. with 3 reports,
            // reports 1 and 2 break and report 3 does not. A zero count skips the break.
            if (problemReportCount != 0 && currentPRCount != problemReportCount)
                tw.WriteLine("<div align=\"left\"><table style=\"page-break-after:always\" border=\"0\" width=\"775\"><tr><td width=\"767\" colspan=\"3\"><b>Project:</b>");
            else
                tw.WriteLine("<div align=\"left\"><table border=\"0\" width=\"775\"><tr><td width=\"767\" colspan=\"3\"><b>Project:</b>");
            
            tw.WriteLine(HtmlEncode(projectName));
            tw.WriteLine("</td> </tr><tr><td width=\"767\" colspan=\"3\"><b>Title:</b>");
            tw.WriteLine(HtmlEncode(pr.Title));
            tw.WriteLine("</td></tr><tr> <td width=\"373\"><table border=\"0\" width=\"373\"> <tr> <td align=\"right\" width=\"100\"><b>Originator:</b></td>");
            tw.WriteLine("<td align=\"left\" width=\"273\">");
            tw.WriteLine(HtmlEncode(pr.Originator));
            tw.WriteLine("</td></tr></table></td><td width=\"162\"><b>Priority:</b>");
            // Priority is 1-based, so priority 3 takes Choices[2]; 0 (none chosen) prints nothing.
            if (pr.Priority > 0)
                tw.WriteLine(HtmlEncode(pr.Priority + " " + prc.PrioritySettings.Choices[pr.Priority - 1]));
            tw.WriteLine("</td> <td width=\"220\"><b>Status:</b>");
            // The status text goes out unencoded; an unknown ID writes nothing.
            tw.WriteLine(GetStatusString(pr.StatusID));
            tw.WriteLine("</td></tr>");
            tw.WriteLine("<tr>  <td width=\"755\" align=\"left\" valign=\"top\" height=\"1\" colspan=\"3\"><table border=\"0\" width=\"600\"> <tr> <td align=\"right\" width=\"100\"></td><td align=\"center\" width=\"368\">");
            // With hours hidden, the hours header cells stay empty and the hour cells below are
            // left out.
            tw.WriteLine("<b>Assigned To</b>");
            tw.WriteLine("</td><td align=\"center\" width=\"162\">");
            if (prc.HoursSettings.Visible == true)
            {
                tw.WriteLine("<b>Estimated Hours</b>");
            }
            tw.WriteLine("</td><td align=\"center\" width=\"200\">");
            if (prc.HoursSettings.Visible == true)
            {
                tw.WriteLine("<b>Actual Hours</b>");
            }
            tw.WriteLine("</td></tr> <tr><td align=\"right\" width=\"100\"><b>Investigation:</b></td><td align=\"left\" width=\"368\">");
            tw.WriteLine(HtmlEncode(pr.Investigator));
            tw.WriteLine("</td>");
            if (prc.HoursSettings.Visible == true)
            {
                // Hours cells follow the same Visible test as the header cells, so the columns
                // line up.
                tw.WriteLine("<td align=\"center\" width=\"162\">" + pr.EstInvHours.ToString() + "</td><td align=\"center\" width=\"200\">" + pr.ActInvHours + "</td>");
            }
            tw.WriteLine("</tr><tr> <td align=\"right\" width=\"100\"><b>Resolution:</b></td><td align=\"left\" width=\"368\">");
            tw.WriteLine(HtmlEncode(pr.Resolver));
            tw.WriteLine("</td>");
            if (prc.HoursSettings.Visible == true)
            {
                tw.WriteLine("<td align=\"center\" width=\"162\">" + pr.EstResHours.ToString() + "</td><td align=\"center\" width=\"200\">" + pr.ActResHours + "</td>");
            }
            tw.WriteLine("</tr><tr> <td align=\"right\" width=\"100\"><b>Verification:</b></td><td align=\"left\" width=\"368\">");
            tw.WriteLine(HtmlEncode(pr.Verifier));
            tw.WriteLine("</td>");
            if (prc.HoursSettings.Visible == true)
            {
                tw.WriteLine("<td align=\"center\" width=\"162\">" + pr.EstVerHours.ToString() + "</td><td align=\"center\" width=\"200\">" + pr.ActVerHours + "</td>");
            }
            tw.WriteLine("</tr> </table></td><center></tr>");
            WriteCustomFields(pr, prc, tw);
            tw.WriteLine("<td width=\"755\" colspan=\"3\"><br><B>Problem Details:</B><br>");
            // Same encode-then-replace order as the memo fields, keeping the line breaks in the
            // details.
            tw.WriteLine(HtmlEncode(pr.Details).Replace("\n", "<br>"));
            tw.WriteLine("</td></tr>");
            WriteMemoFields(pr, prc, tw);
            tw.WriteLine("</table></font><br />");
        }
        #endregion

        #region Html helper methods
        /// <summary>
        /// Starts the document with the XHTML doctype, an encoded title and an opened body; called
        /// once per file, before any subheading.
        /// </summary>
        private static void WriteHeading(TextWriter tw, string title)
        {
            tw.WriteLine(@"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">");
            tw.WriteLine("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
            tw.WriteLine("<head><title>");
            tw.WriteLine(HtmlEncode(title));
            tw.WriteLine("</title></head><body>");
        }

        /// <summary>
        /// Writes the centered report title, then opens the smaller Tahoma font used for the report
        /// body.
        /// </summary>
        private static void WriteSubHeading(TextWriter tw, string title)
        {
            tw.WriteLine("</title></head><body><font face=\"Tahoma\"><center><h3>");
            tw.WriteLine(HtmlEncode(title));
            tw.WriteLine("</h3></font><font face=\"Tahoma\" size=\"2\"><br />");
        }
        #endregion
    }
}
