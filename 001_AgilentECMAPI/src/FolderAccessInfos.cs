using System;
using System.Xml;


namespace Agilent.ECMAPI
{
	/// <summary>
	/// This class manages the information about "FolderAccessInfos" used by ECM.  This
	///	class understands how to process an XML respresentation of "FolderAccessInfos"
	///	and also how to transmit the information to ECM.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ProgId("Agilent.ECMAPI.FolderAccessInfos")]
	[System.Runtime.InteropServices.Guid("AE231727-4D0B-4476-95A0-7B9E87CC3DF7")]
	public class FolderAccessInfos :System.Collections.CollectionBase, Agilent.ECMAPI.IFolderAccessInfos, IFolderAccessInfos_api
	{
		/// <summary>
		/// Stays null until a constructor or ECMInstance sets it. ValidateECM throws ECMNotSet
		/// before any server call is made while it is null.
		/// </summary>
		private ECM m_ecm = null;//	The ECM object using this object
		/// <summary>
		/// Written into the XML as CLASSVERSION. LoadFromDOM rejects any stored version greater
		/// than this, so raising it makes readers built with the lower value refuse the new output.
		/// </summary>
		internal const uint CLASSVERSION = 1;//	This is the version of this class

        /// <summary>
        /// This property allows a ECM object to be given to this object in order for this object
        /// to communicate with ECM
        /// </summary>
        public ECM ECMInstance
        {
            get { return m_ecm; }
            set { m_ecm = value; }
        }

        /// <summary>
        /// This property allows a ECM object to be given to this object in order for this object
        /// to communicate with ECM
        /// </summary>
        public IECM ixECMInstance
        {
            get { return this.ECMInstance; }
            // The cast throws InvalidCastException if a COM caller passes some other IECM
            // implementation. A null value passes through and is only caught later by ValidateECM.
            set { this.ECMInstance = (ECM)value; }
        }

        /// <summary>
        /// An integer property that provides a count of the number of elements in the
        /// collection.  Same as Count
        /// </summary>
        public int ixCount
        {
            get { return this.Count; }
        }

        /// <summary>
        /// Method to add a item to the collection
        /// </summary>
        /// <param name="item"></param>
        public void ixAdd(Agilent.ECMAPI.IFolderAccessInfo item)
        {
            // The cast requires the concrete FolderAccessInfo type. CollectionBase accepts
            // duplicates, so adding the same object twice stores it twice.
            this.Add((FolderAccessInfo)item);
        }

        /// <summary>
        /// Method to remote a item from the collection
        /// </summary>
        /// <param name="item"></param>
        public void ixRemove(Agilent.ECMAPI.IFolderAccessInfo item)
        {
            // CollectionBase throws ArgumentException when the item is not in the list.
            this.Remove((FolderAccessInfo)item);
        }

        /// <summary>
        /// Method to return a reference to an item in the collection
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public IFolderAccessInfo ixItem(int index)
        {
            // An index outside 0..Count-1 throws ArgumentOutOfRangeException from the underlying
            // list.
            return this[index];
        }

        /// <summary>
        /// Method to load the objects internal variables
        ///	with the information contained in a XML string
        /// </summary>
        /// <param name="data">A XML formatted string</param>
        public void ixLoadFromXML(string data)
        {
            this.LoadFromXML(data);
        }

        /// <summary>
        /// Method to load the contents of this folder access infos with ECM
        /// </summary>
        /// <param name="domainID">A ECM domain ID</param>
        /// <param name="userID">A ECM user ID</param>
        /// <param name="folderID">A ECM Folder ID</param>
        public void ixLoadFromECM(string domainID, string userID, Agilent.ECMAPI.IECMObjectID folderID)
        {
            this.LoadFromECM(domainID, userID, (ECMObjectID)folderID);
        }

        /// <summary>
        /// This is the constructor for the object.
        /// </summary>
        public FolderAccessInfos()
        {
            ECMAPILog.LogEntry();
            //	Set all ECM member stuff to null
            this.m_ecm = null;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Constructor for a FolderAccessInfos class that takes a ECM object pointer as
        ///	its single parameter
        /// </summary>
        /// <param name="ecm">A ECM object pointer that is used to access ECM functions on behalf of this object</param>
        public FolderAccessInfos(ECM ecm)
        {
            ECMAPILog.LogEntry();
            //	Init ECM member stuff
            this.ECMInstance = ecm;
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Add a FolderAccessInfo object to this collection of FolderAccessInfo objects
        /// </summary>
        /// <param name="item">The FolderAccessInfo object that you wish to add</param>
        public void Add(FolderAccessInfo item)
        {
            this.List.Add(item);
        }

        /// <summary>
        /// Remove a FolderAccessInfo object from this collection of FolderAccessInfo objects
        /// </summary>
        /// <param name="item">The FolderAccessInfo object that you wish to remove</param>
        public void Remove(FolderAccessInfo item)
        {
            this.List.Remove(item);
        }

        /// <summary>
        /// A indexer property for the collection
        /// </summary>
        public FolderAccessInfo this[int index]
        {
            get { return ((FolderAccessInfo)List[index]); }
            set { List[index] = value; }
        }

        /// <summary>
        /// Method to return a string representing a XML encoded version of thsi object and its member data
        /// </summary>
        /// <returns></returns>
        public string SaveToXML()
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            // A null parent makes FolderAccessInfos the root element of the new document.
            SaveToDOM(doc, null);
            ECMAPILog.LogExit();
            // InnerXml carries no XML declaration, only the element tree.
            return doc.InnerXml;
        }

        /// <summary>
        /// Method to load the objects internal variables
        ///	with the information contained in a XML string
        /// </summary>
        /// <param name="data">A XML formatted string</param>
        public void LoadFromXML(string data)
        {
            ECMAPILog.LogEntry();
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities named in the caller's text are not
            // fetched while parsing.
            doc.XmlResolver = null;
            // Malformed text throws XmlException here, before any state is touched.
            doc.LoadXml(data);
            // The root element must be named FolderAccessInfos. Any other root makes the whole
            // call a no-op without an error.
            XmlNode node = doc.SelectSingleNode("FolderAccessInfos");
            if (node != null)
            {
                LoadFromDOM(node);
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to load a object with data obtained from a ECM folder specified by the
        ///	user paramter
        /// </summary>
        /// <param name="domainID">A ECM domain id</param>
        /// <param name="userID">A ECM user id</param>
        /// <param name="folderID">A ECM folder id</param>
        public void LoadFromECM(string domainID, string userID, ECMObjectID folderID)
        {
            ECMAPILog.LogEntry();
            this.ValidateECM();
            // The server call fills this collection directly, since it is passed in as the target.
            this.m_ecm.internalGetFolderAccessInfos(domainID, userID, folderID, this);
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Method to populate a XmlDocument DOM with this objects member variables
        /// </summary>
        /// <param name="doc">A XmlDocument that is created and populated by this method</param>
        /// <param name="parentNode">A XmlNode that represents the parent node in the DOM</param>
        /// <returns>True if able to proceed</returns>
        internal bool SaveToDOM(XmlDocument doc, XmlNode parentNode)
        {
            ECMAPILog.LogEntry();
            // Empty namespace, so the element name must match exactly what LoadFromDOM selects.
            XmlNode newClass = doc.CreateNode(XmlNodeType.Element, "FolderAccessInfos", "");

	        //	Add it either to the document or the given parent
            if (parentNode == null)
                doc.AppendChild(newClass);
	        else
                parentNode.AppendChild(newClass);

            //	Add in our class version
            CMiscUtil.AddChildElement(doc, newClass, "CLASSVERSION", FolderAccessInfos.CLASSVERSION.ToString());

            //	Now add in all our folder access infos
            foreach (FolderAccessInfo faInfo in this)
	        {
                // Each item appends its own element under the FolderAccessInfos node, in list
                // order.
                faInfo.SaveToDOM(doc, newClass);
	        }
            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// Method to load the objects internal variables
        ///	with the information contained in a XmlNode
        /// </summary>
        /// <param name="node">The XmlNode with which to initialize this objects member variables</param>
        /// <returns>True if able to proceed</returns>
        internal bool LoadFromDOM(XmlNode node)
        {
            ECMAPILog.LogEntry();
            UInt32 ulClassVersion = 0;
            string szBuffer;

            // Give ourselves stylish versioning
            XmlNode versionNode = node.SelectSingleNode("CLASSVERSION");
            // A missing CLASSVERSION is fatal rather than defaulting to version 0.
            if (versionNode == null)
                throw new Exception("Expected CLASSVERSION missing");

            szBuffer = versionNode.InnerText;
            // Convert.ToUInt32 throws FormatException for empty or non-numeric text and
            // OverflowException for negative or too large values.
            ulClassVersion = System.Convert.ToUInt32(szBuffer);

            // Versions equal to or below the current one are accepted. For example, 0 and 1 pass
            // and 2 throws.
            if (ulClassVersion > FolderAccessInfos.CLASSVERSION)
                    throw new Exception("Attempted to load unsupported version");

            //	Now read in all our folder access infos
            foreach (XmlNode childNode in node.SelectNodes("FolderAccessInfo"))
            {
                FolderAccessInfo faInfo = new FolderAccessInfo(m_ecm);
                faInfo.LoadFromDOM(childNode);
                this.Add(faInfo);
            }
            ECMAPILog.LogExit();
            return true;
        }

        /// <summary>
        /// A private method to validate the ECM module
        /// </summary>
        internal void ValidateECM()
        {
            ECMAPILog.LogEntry();
            if (this.m_ecm == null)
            {
                int iCode = 0;
                string szMessage = "";
                // Fills the code and message from the resource table for ECMNotSet. DoThrow then
                // raises them as an ECMException.
                ECMResource.GetInfo(ECMErrorCode.ECMNotSet, ref iCode, ref szMessage);
                ECMException.DoThrow(new ECMException(iCode, szMessage));
            }
            ECMAPILog.LogExit();
        }

        /// <summary>
        /// Explicit implementation so the COM interface exposes GetType without hiding
        /// Object.GetType on the class.
        /// </summary>
        Type IFolderAccessInfos_api.GetType()
        {
            return base.GetType();
        }


	}//	End of class FolderAccessInfos
}
