using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Collection of UserConfiguration objects. Inherited from CollectionBase.
    /// </summary>
    [GuidAttribute("39114955-5C2E-4d29-88BE-FD1E01EC37D6"), ProgIdAttribute("Agilent.ECMAPI.UserConfigurations"), ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class UserConfigurations : System.Collections.CollectionBase, IUserConfigurations, IUserConfigurations_api
    {
        /// <summary>
        /// Version stamped into the saved UserConfigurations element; loading refuses any higher
        /// number.
        /// </summary>
        internal static readonly UInt32 CLASSVERSION = 1;

        // interface wrappers
        public int ixCount { get { return Count; } }
        /// <summary>
        /// The cast throws InvalidCastException if the COM caller passes an object of any other
        /// implementing type.
        /// </summary>
        public void ixAdd(IUserConfiguration item) { Add((UserConfiguration)item); }
        public void ixRemove(IUserConfiguration item) { Remove((UserConfiguration)item); }
        public IUserConfiguration ixItem(int index) { return this[index]; }

        /// <summary>
        /// Constructor
        /// </summary>
        public UserConfigurations()
        {
            ECMAPILog.LogEntry();
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Writes the contents of the collection to XML.  Format of XML is specific to the ECMAPI.
        /// </summary>
        /// <returns>A string containing the XML.</returns>
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlDocument doc = new XmlDocument();
            SaveToDOM(doc, null);
            ECMAPILog.LogExit();

            return doc.InnerXml;
        }

        /// <summary>
        /// Loads the collection contents from XML. Format of XML is specific to ECMAPI.
        /// </summary>
        /// <param name="data">A string containing XML.</param>
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // Only a root UserConfigurations element is loaded; any other root leaves the
            // collection unchanged.
            System.Xml.XmlNode node = doc.SelectSingleNode("UserConfigurations");
            if (node != null)
            {
                LoadFromDOM(node);
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Adds a UserConfiguration object to the collection.
        /// </summary>
        /// <param name="item"></param>
        public void Add(UserConfiguration item)
        {
            List.Add(item);
        }

        /// <summary>
        /// Removes a UserConfiguration object from the collection.
        /// </summary>
        /// <param name="item">The UserConfiguration object to be removed.</param>
        public void Remove(UserConfiguration item)
        {
            List.Remove(item);
        }

        /// <summary>
        /// Gets or sets a UserConfiguration object based on an index.
        /// </summary>
        /// <param name="index">A positive int value.</param>
        public new UserConfiguration this[int index]
        {
            get { return ((UserConfiguration)List[index]); }
            set { List[index] = value; }
        }

        /// <summary>
        /// Internal API use.
        /// </summary>
        internal bool SaveToDOM(System.Xml.XmlDocument doc, System.Xml.XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            System.Xml.XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "UserConfigurations", "");
            if (parentNode == null)
            {
                doc.AppendChild(rootNode);
            }
            else
            {
                parentNode.AppendChild(rootNode);
            }
            // Unlike the other collections, no Loaded element is written, since this collection is
            // not filled from the server here.
            CMiscUtil.AddChildElement(doc, rootNode, "CLASSVERSION", UserConfigurations.CLASSVERSION.ToString());

            foreach (UserConfiguration userConfiguration in this)
            {
                userConfiguration.SaveToDOM(doc, rootNode);
            }
            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Internal API use.
        /// </summary>
        internal bool LoadFromDOM(System.Xml.XmlNode node)
        {
            ECMAPILog.LogEntry();
            UInt32 classVersion = 0;
            string s;
            System.Xml.XmlNode verNode = node.SelectSingleNode("CLASSVERSION");
            if (verNode == null) { throw new System.Exception("Expected CLASSVERSION missing"); }
            s = verNode.InnerText;
            classVersion = System.Convert.ToUInt32(s);
            // Versions up to this class's own are accepted; a newer one throws before any item is
            // added.
            if (classVersion > UserConfigurations.CLASSVERSION) { throw new System.Exception("Attempted to load unsupported version"); }
            if (node.HasChildNodes)
            {
                System.Xml.XmlNodeList cnodes = node.ChildNodes;
                for (int j = 0; j < cnodes.Count; j++)
                {
                    System.Xml.XmlNode cnode = cnodes[j];
                    switch (String.IsInterned(cnode.Name))
                    {
                        case "UserConfiguration":
                            {
                                // Items are appended to whatever the collection already holds, and
                                // duplicate Names are not merged.
                                UserConfiguration userConfiguration = new UserConfiguration();
                                userConfiguration.LoadFromDOM(cnode);
                                Add(userConfiguration);
                            }
                            break;
                    }
                }
            }
            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Explicit implementation so COM callers of IUserConfigurations_api get the runtime type
        /// of this object.
        /// </summary>
        Type IUserConfigurations_api.GetType()
        {
            return base.GetType();
        }
    }
}
