using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Allows you to access a domain specific XML string that is used during search parameters.
    /// </summary>
    [GuidAttribute("BCB66B7D-1E4A-40A8-8DB1-C67C745798CA"), ProgIdAttribute("Agilent.ECMAPI.SearchXML"), ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class SearchXML : ISearchXML, ISearchXML_api
    {
        /// <summary>
        /// The search type enumeration
        /// </summary>
        private enumSearchType m_searchType;

        /// <summary>
        /// The expression value.
        /// </summary>
        private string m_expression;

        /// <summary>
        /// The original XML parsed
        /// </summary>
        private string m_originalXML;

        /// <summary>
        /// The defaults XML
        /// </summary>
        private string m_defaultsXML;

        /// <summary>
        /// The folder id on which to search
        /// </summary>
        private string m_folderID;

        /// <summary>
        /// Gets the enumeration type used when searching.
        /// You can use this along with the Expression to apply context to a smart folder, Quick Search ...
        /// </summary>
        public enumSearchType SearchType
        {
            get { return m_searchType; }
        }
        
        /// <summary>
        /// Allows you to get the Expression used during search.
        /// Using the Expression and SearchType you can apply an XML search to a smart folder or Quick Search.
        /// </summary>
        public string Expression
        {
            get { return m_expression; }
        }

        /// <summary>
        /// Allows you to get the original XML that was parsed.
        /// </summary>
        public string OriginalXML
        {
            get { return m_originalXML; }
        }

        /// <summary>
        /// Gets or sets the defaults expressed as xml.
        /// </summary>
        public string DefaultsXML
        {
            get { return m_defaultsXML; }
            set { m_defaultsXML = value; }
        }

        /// <summary>
        /// Gets or sets the id of the folder on which to search.
        /// </summary>
        public string FolderID
        {
            get { return m_folderID; }
            set { m_folderID = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SearchXML()
        {
            ECMAPILog.LogEntry();
            m_originalXML = "";
            m_defaultsXML = "";
            m_searchType = enumSearchType.QuickSearch;
            m_expression = "";
            m_folderID = "";
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Allows you to parse the contents of the XMLstring provided as an argument and expose the values as properties on the object.
        /// </summary>
        /// <param name="xml">The XML as a string.</param>
        public void Parse(string xml)
        {
            ECMAPILog.LogEntry();
            // The raw input is kept even if parsing fails below, so OriginalXML always reflects
            // the last string passed in.
            m_originalXML = xml;
            int err = 0;
            string errDescription = "";
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);

                System.Xml.XmlNode node;
                string s;

                // Values are read only from Search/Defaults; each missing element leaves the
                // matching property at its previous value, not its constructor default.
                node = doc.SelectSingleNode("Search/Defaults/SEARCHTYPE");
                if (node != null)
                {
                    s = node.InnerText;
                    // An empty SEARCHTYPE keeps the current type; a non-numeric one throws and is
                    // turned into an ECMException below.
                    if (s.Length > 0)
                    {
                        int type = System.Convert.ToInt32(s);
                        // The integer is cast without a range check, so an out-of-range number
                        // yields an enumSearchType value with no named member.
                        m_searchType = (enumSearchType)type;
                    }
                }

                node = doc.SelectSingleNode("Search/Defaults/EXPRESSION");
                if (node != null)
                {
                    s = node.InnerText;
                    m_expression = s;
                }

                node = doc.SelectSingleNode("Search/Defaults/LCDFID");
                if (node != null)
                {
                    s = node.InnerText;
                    m_folderID = s;
                }

            }
            catch (System.Exception exc)
            {
                // Every failure, whether bad XML or a bad number, is reported with code -1 and the
                // original message; properties set before the failure keep their new values.
                err = -1;
                errDescription = exc.Message;
                ECMException.DoThrow(new ECMException(err, errDescription));
            }
            ECMAPILog.LogExit();
        }
   }
}
