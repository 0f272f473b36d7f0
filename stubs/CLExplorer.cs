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
                        rootPath = ExplorerValue(locationXML, "LCDFInfo/Root");
                        selectionPath = ExplorerValue(locationXML, "LCDFInfo/Path");
                    }
                    catch (XmlException e)
                    {
                        Console.WriteLine("The selection is not valid XML: " + e.Message);
                        return false;
                    }
                    if (rootPath.Length > 0 && (root = ExplorerFind(rootPath)) == null)
                    {
                        Console.WriteLine("There is no " + rootPath + ".");
                        return false;
                    }
                    selected = selectionPath.Length > 0 ? ExplorerFind(selectionPath) : null;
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
                    Console.Write("Path or ID of the " + (level < 0 ? "item" : whereNeeded) + ": ");
                    string answer = (Console.ReadLine() ?? "").Trim();
                    if (answer.Length == 0)
                    {
                        return false;
                    }
                    DataRow chosen = RDSHelper.Hierarchy.FindFolder(answer) ?? ExplorerFind(answer);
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
                        returnXML = ExplorerInfo(chosen).ToString(SaveOptions.DisableFormatting);
                        return true;
                    }
                }
            }
        }

        // The object at that path, or null when the path names no location, cabinet, drawer or folder.
        private static DataRow ExplorerFind(string path)
        {
            string[] ids = new string[RDSHelper.Hierarchy.LevelNames.Length];
            string fileName = "";
            int err = 0;
            string msg = "";
            if (!RDSHelper.Hierarchy.ResolvePath(path, ids, ref fileName, ref err, ref msg) || fileName.Length > 0)
            {
                return null;
            }
            for (int i = ids.Length - 1; i >= 0; i--)
            {
                if (ids[i].Length > 0)
                {
                    return RDSHelper.Hierarchy.FindFolder(ids[i]);
                }
            }
            return null;
        }

        private static XElement ExplorerInfo(DataRow chosen)
        {
            XElement info = new XElement("LCDFInfo", new XElement("Path", RDSHelper.Hierarchy.FolderPath(chosen)));
            XElement[] levels = new XElement[RDSHelper.Hierarchy.LevelNames.Length];
            for (DataRow r = chosen; r != null; r = RDSHelper.Hierarchy.FolderType(r) == 0 ? null : RDSHelper.Hierarchy.FindFolder(RDSHelper.Hierarchy.ParentOf(r)))
            {
                int type = RDSHelper.Hierarchy.FolderType(r);
                if (levels[type] == null)
                {
                    levels[type] = new XElement(RDSHelper.Hierarchy.LevelNames[type],
                        new XElement("ID", RDSHelper.Hierarchy.Str(r, "ID")),
                        new XElement("Name", RDSHelper.Hierarchy.Str(r, "NAME")));
                }
            }
            foreach (XElement level in levels)
            {
                if (level != null)
                {
                    info.Add(level);
                }
            }
            return info;
        }

        // The text at that path of the XML; "" when the XML or the node is missing.
        private static string ExplorerValue(string xml, string path)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return "";
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlNode node = doc.SelectSingleNode(path);
            return node == null ? "" : node.InnerText.Trim();
        }
    }
}
