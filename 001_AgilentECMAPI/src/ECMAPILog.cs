using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Owns and uses the event log for the ECMAPI.
    /// </summary>
    internal class ECMAPILog
    {

        /// <summary>
        /// Stores if we started logging
        /// </summary>
        bool m_loggingEnabled = false;

        /// <summary>
        /// Stores optional file logging mode
        /// </summary>
        string m_logFile = "";

        /// <summary>
        /// Stores if we log our entries/exits
        /// </summary>
        bool m_logEntryExit = false;

        /// <summary>
        /// Stores if we log general information
        /// </summary>
        bool m_logInfo = false;

        /// <summary>
        /// Stores if we log warnings
        /// </summary>
        bool m_logWarning = false;

        /// <summary>
        /// Stores if we log errors
        /// </summary>
        bool m_logError = false;

        /// <summary>
        /// Stores the name of the log
        /// </summary>
        string m_logName = "Agilent ECMAPI";

        /// <summary>
        /// Stores the name of the source
        /// </summary>
        string m_source = "Agilent ECMAPI";


        /// <summary>
        /// Stores the entry nexting level
        /// </summary>
        int m_currentEntryLevel = 0;

        /// <summary>
        /// Stores if an entry is being logged
        /// </summary>
        bool m_processingEntry = false;

        /// <summary>
        /// Stores if an exit is being logged
        /// </summary>
        bool m_processingExit = false;

        /// <summary>
        /// Stores if we checked for registry changes
        /// </summary>
        bool m_didSetupAndCheck = false;

		/// <summary>
		/// Resets the entry/exit counter
		/// </summary>
        internal static void ResetEntryExitCounter()
        {
			// Nothing is reset if no logger has been created yet.
			if(m_ECMAPILog != null)
				m_ECMAPILog.m_currentEntryLevel = 0;
        }

        /// <summary>
        /// Stores the singleton object for our class
        /// </summary>
        static ECMAPILog m_ECMAPILog = null;

        #region ctor
        /// <summary>
        /// C-tor.  Reads parms from the registry.
        /// </summary>
        private ECMAPILog()
        {
            SetupFromRegistry();
        }
        #endregion

        /// <summary>
        /// Reads parameters from the registry
        /// </summary>
        private void SetupFromRegistry()
        {
            try
            {
                // Get information about the event log we should use
                RegistryKey rlm = Registry.LocalMachine;
                // Settings are read once, when the singleton is built; later registry edits take
                // effect only in a new process. A missing key keeps every flag off.
                RegistryKey rKey = rlm.OpenSubKey(@"SOFTWARE\Scientific Software, Inc.\ECMAPI", false);
                if (rKey != null)
                {
                    object val;
                    int ival;

                    val = rKey.GetValue("LoggingEnabled");
                    if (val != null)
                    {
                        // Any nonzero value enables the option; a value that will not convert
                        // throws and is swallowed below, leaving the remaining settings at their
                        // defaults.
                        ival = Convert.ToInt32(val);
                        if (ival == 0)
                            m_loggingEnabled = false;
                        else
                            m_loggingEnabled = true;
                    }
                    val = rKey.GetValue("LogFile");
                    if (val != null)
                    {
                        // A non-empty path sends all output to this text file instead of the event
                        // log.
                        m_logFile = val.ToString();
                    }
                    val = rKey.GetValue("LogEntryExit");
                    if (val != null)
                    {
                        ival = Convert.ToInt32(val);
                        if (ival == 0)
                            m_logEntryExit = false;
                        else
                            m_logEntryExit = true;
                    }
                    val = rKey.GetValue("LogInfo");
                    if (val != null)
                    {
                        ival = Convert.ToInt32(val);
                        if (ival == 0)
                            m_logInfo = false;
                        else
                            m_logInfo = true;
                    }
                    val = rKey.GetValue("LogWarning");
                    if (val != null)
                    {
                        ival = Convert.ToInt32(val);
                        if (ival == 0)
                            m_logWarning = false;
                        else
                            m_logWarning = true;
                    }
                    val = rKey.GetValue("LogError");
                    if (val != null)
                    {
                        ival = Convert.ToInt32(val);
                        if (ival == 0)
                            m_logError = false;
                        else
                            m_logError = true;
                    }
                    rKey.Close();
                }
            }
            catch (Exception)
            {
            }
        }


        #region public methods
        /// <summary>
        /// Log an entry to the log
        /// </summary>
        internal static void LogEntry()
        {
            // get the current stack trace and method name
            if (SetupAndCheck() == false)
                return;

            if (m_ECMAPILog.m_loggingEnabled == false)
                return;

            if (m_ECMAPILog.m_logEntryExit == false)
                return;

            // Frame 1 is the method that called LogEntry, so the logged name is the caller rather
            // than this helper.
            StackTrace stackTrace = new StackTrace();
            StackFrame stackFrame = stackTrace.GetFrame(1);
            System.Reflection.MethodBase methodBase = stackFrame.GetMethod();
            string methodBaseName = methodBase.DeclaringType.FullName + "." + methodBase.Name;

            // log the message
            LogEntry(methodBaseName);
        }

        /// <summary>
        /// Log an entry to the log
        /// </summary>
        internal static void LogEntry(string info)
        {
            if (SetupAndCheck() == false)
                return;

            if (m_ECMAPILog.m_loggingEnabled == false)
                return;

            if (m_ECMAPILog.m_logEntryExit == false)
                return;

            // The level is raised before writing so the entry line is indented one step deeper
            // than its caller; LogExit lowers it only after writing, so a matching exit lines up
            // with its entry.
            m_ECMAPILog.m_currentEntryLevel++;

            // These flags tell Log to add indentation and the "enter " or "exit " prefix; only
            // file output uses them.
            m_ECMAPILog.m_processingEntry = true;
            Log(info, EventLogEntryType.SuccessAudit);
            m_ECMAPILog.m_processingEntry = false;
        }
        /// <summary>
        /// Log an exit to the log
        /// </summary>
        internal static void LogExit()
        {
            // get the current stack trace and method name
            if (SetupAndCheck() == false)
                return;

            if (m_ECMAPILog.m_loggingEnabled == false)
                return;

            if (m_ECMAPILog.m_logEntryExit == false)
                return;

            StackTrace stackTrace = new StackTrace();
            StackFrame stackFrame = stackTrace.GetFrame(1);
            System.Reflection.MethodBase methodBase = stackFrame.GetMethod();
            string methodBaseName = methodBase.DeclaringType.FullName + "." + methodBase.Name;

            // log the message
            LogExit(methodBaseName);
        }

        /// <summary>
        /// Log an exit to the log
        /// </summary>
        internal static void LogExit(string info)
        {
            if (SetupAndCheck() == false)
                return;

            if (m_ECMAPILog.m_loggingEnabled == false)
                return;

            if (m_ECMAPILog.m_logEntryExit == false)
                return;

            m_ECMAPILog.m_processingExit = true;
            Log(info, EventLogEntryType.SuccessAudit);
            m_ECMAPILog.m_processingExit = false;

            m_ECMAPILog.m_currentEntryLevel--;
        }

        /// <summary>
        /// Log general information to the log
        /// </summary>
        internal static void LogInfo(string info)
        {
            if (SetupAndCheck() == false)
                return;

            if (m_ECMAPILog.m_loggingEnabled == false)
                return;

            if (m_ECMAPILog.m_logInfo == false)
                return;

            Log(info, EventLogEntryType.SuccessAudit);
        }
        /// <summary>
        /// Log warning information to the log
        /// </summary>
        internal static void LogWarning(string info)
        {
            if (SetupAndCheck() == false)
                return;

            if (m_ECMAPILog.m_loggingEnabled == false)
                return;

            if (m_ECMAPILog.m_logWarning == false)
                return;

            Log(info, EventLogEntryType.Warning);
        }
        /// <summary>
        /// Log error information to the log
        /// </summary>
        internal static void LogError(string info)
        {
            if (SetupAndCheck() == false)
                return;

            if (m_ECMAPILog.m_loggingEnabled == false)
                return;

            if (m_ECMAPILog.m_logError == false)
                return;

            Log(info, EventLogEntryType.Error);
        }
        #endregion

        /// <summary>
        /// Creates the EventLog in the system if it doesn't exist yet.
        /// Requires admin rights to execute.
        /// </summary>
        internal static void CreateEventLog()
        {
            // Event-source creation needs admin rights, so callers use this at install time;
            // unlike SetupAndCheck it lets exceptions through.
            if (m_ECMAPILog == null)
                m_ECMAPILog = new ECMAPILog();

            if (m_ECMAPILog.m_loggingEnabled == false)
                return;

            if (EventLog.SourceExists(m_ECMAPILog.m_source) == false)
                EventLog.CreateEventSource(m_ECMAPILog.m_source, m_ECMAPILog.m_logName);
        }

        /// <summary>
        /// Deletes the EventLog from the system.
        /// Requires admin rights to execute.
        /// </summary>
        public static void DeleteEventLog()
        {
            // Failures, such as missing rights or an absent log, are swallowed.
            try
            {
                if (m_ECMAPILog == null)
                    m_ECMAPILog = new ECMAPILog();

                if (m_ECMAPILog.m_loggingEnabled == false)
                    return;

                EventLog.Delete(m_ECMAPILog.m_logName);
            }
            catch (Exception)
            {
            }
        }


        #region private methods
        /// <summary>
        /// Log an EventLog info to the log
        /// </summary>
        static void Log(string info, EventLogEntryType type)
        {
            try
            {
                if (SetupAndCheck() == false)
                    return;

                // File mode opens, appends and closes the file on every message. Any I/O failure
                // is swallowed, so a logging fault never reaches the caller.
                if (m_ECMAPILog.m_logFile.Length > 0)
                {
                    System.IO.StreamWriter sw = System.IO.File.AppendText(m_ECMAPILog.m_logFile);
                    string format = DateTime.Now.ToLongTimeString() + " " + DateTime.Now.ToLongDateString() + ": ";

                    // insert tabbing based on entry/exit level
                    if (m_ECMAPILog.m_processingEntry || m_ECMAPILog.m_processingExit)
                    {
                        // Indentation starts at level 2, and then uses one tab per level: level 3
                        // gives three tabs, and level 1 gives none.
                        if (m_ECMAPILog.m_currentEntryLevel > 1)
                        {
                            string tabs = "";
                            for (int i = 1; i <= m_ECMAPILog.m_currentEntryLevel; i++)
                            {
                                tabs += "\t";
                            }
                            format += tabs;
                        }

                        if (m_ECMAPILog.m_processingEntry)
                            format += "enter ";
                        else if (m_ECMAPILog.m_processingExit)
                            format += "exit ";

                    }

                    sw.Write(format);
                    sw.Write(info);
                    sw.Write("\r\n");
                    sw.Flush();
                    sw.Close();
                }
                else
                {
                    EventLog.WriteEntry(m_ECMAPILog.m_source, info, type);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Setup and check if we should continue
        /// </summary>
        static bool SetupAndCheck()
        {
            if (m_ECMAPILog == null)
                m_ECMAPILog = new ECMAPILog();

            if (m_ECMAPILog.m_loggingEnabled == false)
                return false;

            // The event-source check runs only once per process, after logging is first found
            // enabled.
            if (m_ECMAPILog.m_didSetupAndCheck)
                return true;

            // Create an EventLog instance and assign its source.
            try
            {
                if (m_ECMAPILog.m_logFile.Length == 0)
                {
                    // An event source is created only in event-log mode; this can fail without admin
                    // rights.
                    if (EventLog.SourceExists(m_ECMAPILog.m_source) == false)
                        EventLog.CreateEventSource(m_ECMAPILog.m_source, m_ECMAPILog.m_logName);
                }
            }
            catch (Exception)
            {
            }
            m_ECMAPILog.m_didSetupAndCheck = true;
            return true;
        }
        #endregion

    }
}
