/*
 * Holds six string settings naming a project, query, view, two HTML templates and an output
 * directory. Every field starts as null until it is set. The public parameterless constructor lets
 * serializers such as XmlSerializer create instances before filling the properties.
 */
using System;
using System.Xml.Serialization;

namespace Fenrerix 
{
    [Serializable()]
    public class PrhSettings 
    {

        #region Fields

        private string m_ProjectName;
        private string m_QueryName;
        private string m_ViewName;
        private string m_HtmlPRTemplate;
        private string m_HtmlPLTemplate;
        private string m_HtmlDirectory;

        #endregion

        #region Properties

        public string ProjectName 
        {
            get { return m_ProjectName; }
            set { m_ProjectName = value; }
        }

        public string QueryName 
        {
            get { return m_QueryName; }
            set { m_QueryName = value; }
        }

        public string ViewName 
        {
            get { return m_ViewName; }
            set { m_ViewName = value; }
        }

        public string HtmlPRTemplate 
        {
            get { return m_HtmlPRTemplate; }
            set { m_HtmlPRTemplate = value; }
        }

        public string HtmlPLTemplate 
        {
            get { return m_HtmlPLTemplate; }
            set { m_HtmlPLTemplate = value; }
        }
        
        public string HtmlDirectory 
        {
            get { return m_HtmlDirectory; }
            set { m_HtmlDirectory = value; }
        }

        #endregion

        /// <summary>
        /// Leaves every property null; callers or a serializer set them afterwards.
        /// </summary>
        public PrhSettings()
        {
        }         
    }
}
