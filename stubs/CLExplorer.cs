// Stand-in for the outside COM component "BelvaRexLCDFBrowser.CLExplorer", the folder picker that
// BelvaRexLCDFBrowserHelper creates by ProgID. It is no copy of that component: it has no screen
// here, it shows the hierarchy of the server stand-in's data (ECMAPIRDSHelper.RDSHelper) on standard
// output and reads the chosen path or ID from standard input; the choice comes back as an LCDFInfo
// element with its Path and, for each level it passes, the ID and name (Location, Cabinet, Drawer,
// Folder).
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Xml.Linq;
using ECMAPIRDSHelper;

namespace BelvaRexLCDFBrowser
{
    public class CLExplorer
    {
        /// <summary>
        /// Shows the hierarchy below the root (all of it without one), the item of locationXML's
        /// Path marked with '*', and asks for the path or ID of an item of the level whereNeeded
        /// ("Path" takes any level). An answer that names no such item is refused and asked again;
        /// an empty answer cancels (false). userName is the login ID of the caller's session.
        /// </summary>
        public bool ExploreEx2(string server, string userName, bool useSelectionPath, string locationXML,
                               bool useSessionCache, string whereNeeded, ref string returnXML)
        {
            lock (RDSHelper.Data)
            {
                int err = 0;
                string msg = "";
                DataRow session;
                if (!RDSHelper.ConnActiveSession(userName, out session, ref err, ref msg))
                {
                    Console.WriteLine(msg);
                    return false;
                }
                int level = Array.IndexOf(RDSHelper.Hierarchy.LevelNames, whereNeeded);
                if (level < 0 && whereNeeded != "Path")
                {
                    Console.WriteLine("Unknown level " + whereNeeded + ".");
                    return false;
                }

                DataRow root = null;
                DataRow selected = null;
                if (useSelectionPath)
                {
                    string rootPath;
                    string selectionPath;
                    try
                    {
                        rootPath = RDSHelper.XmlValue(locationXML, "LCDFInfo/Root");
                        selectionPath = RDSHelper.XmlValue(locationXML, "LCDFInfo/Path");
                    }
                    catch (XmlException e)
                    {
                        Console.WriteLine("The selection is not valid XML: " + e.Message);
                        return false;
                    }
                    if (rootPath.Length > 0 && (root = RDSHelper.Hierarchy.FindByPath(rootPath, ref err, ref msg)) == null)
                    {
                        Console.WriteLine("There is no " + rootPath + ".");
                        return false;
                    }
                    selected = selectionPath.Length > 0 ? RDSHelper.Hierarchy.FindByPath(selectionPath, ref err, ref msg) : null;
                }

                List<DataRow> shown = new List<DataRow>();
                if (root != null)
                {
                    RDSHelper.Hierarchy.CollectSubtree(root, shown);
                }
                else
                {
                    foreach (DataRow location in RDSHelper.Hierarchy.SortByName(RDSHelper.Hierarchy.ChildFolders(""), true))
                    {
                        RDSHelper.Hierarchy.CollectSubtree(location, shown);
                    }
                }
                Console.WriteLine("Folders on " + server + ":");
                foreach (DataRow r in shown)
                {
                    Console.WriteLine((r == selected ? "* " : "  ") + RDSHelper.Hierarchy.Str(r, "ID") + "  " + RDSHelper.Hierarchy.FolderPath(r));
                }

                while (true)
                {
                    string answer = RDSHelper.UtilAsk("Path or ID of the " + (level < 0 ? "item" : whereNeeded) + ": ");
                    if (answer.Length == 0)
                    {
                        return false;
                    }
                    DataRow chosen = RDSHelper.Hierarchy.FindFolder(answer) ?? RDSHelper.Hierarchy.FindByPath(answer, ref err, ref msg);
                    if (chosen == null || !shown.Contains(chosen))
                    {
                        Console.WriteLine("There is no " + answer + " here.");
                    }
                    else if (level >= 0 && RDSHelper.Hierarchy.FolderType(chosen) != level)
                    {
                        Console.WriteLine(RDSHelper.Hierarchy.FolderPath(chosen) + " is no " + whereNeeded + ".");
                    }
                    else
                    {
                        XElement info = new XElement("LCDFInfo", new XElement("Path", RDSHelper.Hierarchy.FolderPath(chosen)),
                            RDSHelper.Hierarchy.LevelElements(RDSHelper.Hierarchy.Ancestors(chosen)));
                        returnXML = info.ToString(SaveOptions.DisableFormatting);
                        return true;
                    }
                }
            }
        }
    }
}
