// Stand-in for the outside COM component "CLSearch.Search", the search dialog that CLSearchWrapper
// creates by ProgID. It is no copy of that component: the dialog has no screen here, it asks for the
// search on standard output, reads the answers from standard input, checks them against the server
// stand-in's data (ECMAPIRDSHelper.RDSHelper) and gives back the search as XML:
// <Search><Defaults><SEARCHTYPE/><EXPRESSION/><LCDFID/></Defaults></Search>.
using System;
using System.Data;
using System.Xml;
using System.Xml.Linq;
using ECMAPIRDSHelper;

namespace CLSearch
{
    public class Search
    {
        private const int ErrNotFound = -2;
        private const int ErrInvalidInput = -3;

        // The search types the dialog offers, by number.
        private static readonly string[] SearchTypeNames = { "", "files of a folder", "quick search", "smart search", "advanced search" };

        // The options tab: when shown, the dialog also asks whether the search becomes the default
        // values of the next one.
        private bool m_optionsTabHidden = false;

        public bool SetOptionsTabHidden()
        {
            m_optionsTabHidden = true;
            return true;
        }

        /// <summary>
        /// Asks for the search type, the expression and the folder to search in (the caller's
        /// folder, or that of the prior search in originalXML, unless another is given).
        /// originalXML receives the search; an empty answer to the type cancels and leaves
        /// originalXML empty. defaultsXML receives the search too when the options tab is shown
        /// and the user keeps it as the defaults.
        /// </summary>
        public bool ShowSearchDialog(string server, string domainID, string userID, string folderID,
                                     ref string originalXML, ref string defaultsXML, ref int err, ref string msg)
        {
            lock (RDSHelper.Data)
            {
                RDSHelper helper = new RDSHelper();
                if (!helper.ConnKnownUser(domainID, userID, ref err, ref msg))
                {
                    return false;
                }
                string priorFolder;
                try
                {
                    priorFolder = RDSHelper.XmlValue(originalXML, "Search/Defaults/LCDFID");
                }
                catch (XmlException e)
                {
                    return RDSHelper.Fail(ref err, ref msg, ErrInvalidInput, "The prior search is not valid XML: " + e.Message);
                }
                string defaultFolder = string.IsNullOrEmpty(folderID) ? priorFolder : folderID;

                Console.WriteLine("Search on " + server);
                for (int i = 1; i < SearchTypeNames.Length; i++)
                {
                    Console.WriteLine("  " + i + "  " + SearchTypeNames[i]);
                }
                string type = RDSHelper.UtilAsk("Search type: ");
                if (type.Length == 0)
                {
                    originalXML = "";
                    return true;
                }
                int typeNumber;
                if (!int.TryParse(type, out typeNumber) || typeNumber < 1 || typeNumber >= SearchTypeNames.Length)
                {
                    return RDSHelper.Fail(ref err, ref msg, ErrInvalidInput, "Unknown search type " + type + ".");
                }
                string expression = "";
                if (typeNumber > 1)
                {
                    expression = RDSHelper.UtilAsk("Search expression: ");
                }
                string folder = RDSHelper.UtilAsk("ID of the folder to search in" +
                    (defaultFolder.Length > 0 ? " [" + defaultFolder + "]" : typeNumber > 1 ? " [all]" : "") + ": ");
                if (folder.Length == 0)
                {
                    folder = defaultFolder;
                }
                if (folder.Length == 0 && typeNumber == 1)
                {
                    return RDSHelper.Fail(ref err, ref msg, ErrInvalidInput, "A search of the files of a folder needs a folder.");
                }
                DataRow row = folder.Length == 0 ? null : RDSHelper.Hierarchy.FindFolder(folder);
                if (folder.Length > 0 && row == null)
                {
                    return RDSHelper.Fail(ref err, ref msg, ErrNotFound, "Unknown folder ID " + folder + ".");
                }
                if (row != null)
                {
                    Console.WriteLine("Searching in " + RDSHelper.Hierarchy.FolderPath(row));
                }

                XElement search = new XElement("Search",
                    new XElement("Defaults",
                        new XElement("SEARCHTYPE", typeNumber),
                        new XElement("EXPRESSION", expression),
                        new XElement("LCDFID", folder)));
                originalXML = search.ToString(SaveOptions.DisableFormatting);
                if (!m_optionsTabHidden)
                {
                    if (RDSHelper.UtilYes("Keep this search as the default values (y/n): "))
                    {
                        defaultsXML = originalXML;
                    }
                }
                return true;
            }
        }
    }
}
