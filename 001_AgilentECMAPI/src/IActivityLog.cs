using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Agilent.ECMAPI
{
    /// <summary> 
    /// Represents the class that offers activity log functionality.
    /// </summary> 
    public interface IActivityLog
    {
        /// <summary>
        /// DispIds in the 100 range form the COM-facing contract. Changing or reusing one breaks
        /// late-bound clients compiled against the old numbers.
        /// </summary>
        [DispId(100)] IECM ixECMInstance { get; set; }

        [DispId(101)] enumActivityLogType LogType { get; set; }

        [DispId(102)] void AddEntry(
            string description,
            string reason,
            enumLogActivityType logActivityType,
            string computerName,
            string application,
            string objectID,
            enumLogObjectType logObjectType
        );

        /// <summary>
        /// Returns the COM interface type. The _api counterpart, Search, returns the concrete
        /// ActivityLogEntries for C# callers.
        /// </summary>
        [DispId(103)] IActivityLogEntries ixSearch(
            string objectID,
            string fromDatetime,
            string toDatetime,
            string user,
            string description,
            string reason,

            bool files,
            bool folders,
            bool system,
            bool scheduler,
            bool instrument
        );

        [DispId(104)] string SaveToXML();

        [DispId(105)] void LoadFromXML(string data);

        [DispId(106)] enumLogObjectType StringToLogObjectType(
            string sVal
            );

        /// <summary>
        /// ChunkSize and NextChunkIndex describe paged retrieval. Reset the index before starting a
        /// new pass.
        /// </summary>
        [DispId(107)] void ResetNextChunkIndex();

        [DispId(108)] int ChunkSize { get; set; }

        [DispId(109)] int NextChunkIndex { get; set; }
    }

    /// <summary> 
    /// Represents the activity log members of the C# API.
    /// </summary>
    public interface IActivityLog_api
    {
        /// <summary>
        /// The C# API members use DispIds from 1000, so they never clash with the 100-range COM
        /// members.
        /// </summary>
        [DispId(1000)] ECM ECMInstance { get; set; }


        [DispId(1001)] ActivityLogEntries Search(
            string objectID,
            string fromDatetime,
            string toDatetime,
            string user,
            string description,
            string reason,

            bool files,
            bool folders,
            bool system,
            bool scheduler,
            bool instrument
        );
    }

   /// <summary> 
   /// Represents a list of activity log data that extends IList.
   /// </summary>
   /// <pre>
   /// I. Helpful Hints
   ///   This interface is based off the .NET List Interface which can be found at:
   /// http://msdn2.microsoft.com/en-us/library/5z6yd08k(VS.80).aspx
   ///
   /// II. Known Limitations
   ///   Although this C# interface is based off the .NET List Interface, 
   /// the Sort() function has been removed as it requires comparison objects.
   ///
   /// III. Injunctions
   ///   1) Each member of the list represents one activity log entry.
   ///   Although the API user is not allowed to overwrite this data,
   ///   he/she may invoke the available methods such as add, clear and
   ///   remove.
   ///
   ///   2) If objects that support these interfaces are created in a
   ///   managed container such as Visual Basic 6, these CLR supported
   ///   classes can bring surrogate, sink, and binding complications.
   ///   
   ///   We recommend that the C++ or .NET clients directly instantiate
   ///   supported classes with new() rather than letting a managed
   ///   container create the object automatically.
   /// </pre>
   public interface IActivityLogEntries
   {
        [DispId(100)] IECM ixECMInstance { get; set; }

        [DispId(101)] string SaveToXML();

        [DispId(102)] void LoadFromXML(string data);

        /// <summary> 
        /// Returns the number of entries in the list.
        /// </summary>
        /// <returns> 
        /// Number of entries in the list.
        /// </returns>
        [DispId(200)] int ixCount { get; }

        /// <summary> 
        /// Add a new entry to the ActivityLogEntries list.
        /// </summary>
        /// <param name="item"> 
        /// The activity log entry to add.
        /// </param>
        [DispId(201)] void ixAdd(IActivityLogEntry item);

        /// <summary> 
        /// Remove a specified entry from the
        /// ActivityLogEntries list.
        /// </summary>
        /// <param name="item"> 
        /// The activity log entry to remove.
        /// </param>
        [DispId(202)] void ixRemove(IActivityLogEntry item);

        /// <summary> 
        /// Get the specified ActivityLogEntries entry from
        /// the list using an index.
        /// </summary>
        /// <param name="index"> 
        /// Specifies the activity log entry to return.
        /// </param>
        /// <returns> 
        /// Activity log entry in the list.
        /// </returns>
        [DispId(203)] IActivityLogEntry ixItem(int index);
   }

    /// <summary>
    /// Mirrors the IList members for C# callers. GetType and ToString are listed so they are
    /// reachable through this interface.
    /// </summary>
    public interface IActivityLogEntries_api
    {
        #region public members

        ActivityLogEntry this[int index] { get; set; }

        int Count { get; }

        void Add(ActivityLogEntry item);

        void Clear();

        void Remove(ActivityLogEntry item);

        void RemoveAt(int iIndex);

        Type GetType();

        string ToString();

        #endregion
    }

  /// <summary> 
  /// Represents a single entry of activity log data.
  /// </summary>
  public interface IActivityLogEntry
  {
      [DispId(100)] IECM ixECMInstance { get; set; }

      /// <summary> 
      /// The date/time stamp for when the event was recorded as occurring.
      /// </summary> 
      [DispId(101)] string DateTime { get; }

      /// <summary> 
      /// The user name of the person who generated the event.
      /// </summary> 
      [DispId(102)] string User { get; }

      /// <summary> 
      /// The description of the entry used by the ECM Administrator
      /// to manage Server specific activity log entries.
      /// </summary> 
      [DispId(103)] string Description { get; }

      /// <summary> 
      /// The reason for the event occurrence (if any).
      /// </summary> 
      [DispId(104)] string Reason { get; }

      /// <summary> 
      /// The type of activity representing the enumLogActivityType.
      /// </summary> 
      [DispId(105)] enumLogActivityType LogActivityType { get; }

      /// <summary> 
      /// The type of object representing enumLogObjectType. For example,
      /// a file versus folder object.
      /// </summary> 
      [DispId(106)] enumLogObjectType LogObjectType { get; }

      /// <summary> 
      /// The name of the computer which triggered the event.
      /// </summary> 
      [DispId(107)] string ComputerName { get; }

      /// <summary> 
      /// The application causing the event. This can be the eLIMS Agent
      /// or the Agilent ECM Viewer.
      /// </summary> 
      [DispId(108)] string Application { get; }

      /// <summary> 
      /// For example the file ID or folder ID generating the event.
      /// </summary> 
      [DispId(109)] string ObjectID { get; }

      [DispId(110)] string SaveToXML();

      [DispId(111)] void LoadFromXML(string data);

      /// <summary>
      /// Entry fields are read-only on the public interface. Each CustomSet method takes a token
      /// and returns a bool, in the same pattern as UserInfos.CustomSet_Loaded.
      /// </summary>
      [DispId(112)] bool CustomSet_DateTime(string token, string value);

      [DispId(113)] bool CustomSet_User(string token, string value);

      [DispId(114)] bool CustomSet_Description(string token, string value);

      [DispId(115)] bool CustomSet_Reason(string token, string value);

      [DispId(116)] bool CustomSet_LogActivityType(string token, enumLogActivityType value);

      [DispId(117)] bool CustomSet_LogObjectType(string token, enumLogObjectType value);

      [DispId(118)] bool CustomSet_ComputerName(string token, string value);

      [DispId(119)] bool CustomSet_Application(string token, string value);

      [DispId(120)] bool CustomSet_ObjectID(string token, string value);
  }

    /// <summary> 
    /// Represents the C# API members of a single entry of activity log data.
    /// </summary>
    public interface IActivityLogEntry_api
    {
        [DispId(1000)]
        Agilent.ECMAPI.ECM ECMInstance { get; set; }
    }
}
