// Stand-in for the outside COM component "SSILitigationHold.LHControl", the litigation hold
// management UI that LitigationHoldWrapper creates by ProgID. It is no copy of that component: it has
// no screen here, it lists the litigation holds of the server stand-in (ECMAPIRDSHelper.RDSHelper) on
// standard output, reads the chosen hold from standard input, and applies it to or removes it from
// the files through the server stand-in's own hold routines.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ECMAPIRDSHelper;

namespace SSILitigationHold
{
    public class LHControl
    {
        /// <summary>
        /// Lists all holds, asks which one and applies it to the files (asked for as well when
        /// none are given). False when cancelled or refused; the reason is shown.
        /// </summary>
        public bool ShowApplyHold(string domainID, string userID, string serverName, object fileIDs)
        {
            return HoldDialog(true, domainID, userID, serverName, fileIDs as string[]);
        }

        /// <summary>
        /// Lists the holds applied to the files, asks which one and removes it from them.
        /// </summary>
        public bool ShowRemoveHold(string domainID, string userID, string serverName, object fileIDs)
        {
            return HoldDialog(false, domainID, userID, serverName, fileIDs as string[]);
        }

        private static bool HoldDialog(bool apply, string domainID, string userID, string serverName, string[] fileIDs)
        {
            lock (RDSHelper.Data)
            {
                RDSHelper helper = new RDSHelper();
                Console.WriteLine((apply ? "Apply a litigation hold" : "Remove a litigation hold") + " on " + serverName);
                List<string> files = new List<string>(fileIDs ?? new string[0]);
                if (files.Count == 0)
                {
                    Console.Write("IDs of the files, separated by spaces: ");
                    files.AddRange((Console.ReadLine() ?? "").Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries));
                    if (files.Count == 0)
                    {
                        return false;
                    }
                }
                Console.WriteLine("Files: " + string.Join(" ", files));

                IEnumerable<DataRow> holds = RDSHelper.LitigationHolds.Rows.Cast<DataRow>();
                if (!apply)
                {
                    HashSet<string> applied = new HashSet<string>(RDSHelper.FileHolds.Rows.Cast<DataRow>()
                        .Where(r => files.Contains(r["FILEID"].ToString()))
                        .Select(r => r["HOLDID"].ToString()));
                    holds = holds.Where(h => applied.Contains(h["ID"].ToString()));
                }
                foreach (DataRow h in holds.OrderBy(h => Convert.ToInt32(h["ID"])))
                {
                    Console.WriteLine("  " + h["ID"] + "  " + h["NAME"] + "  (" + h["REASON"] + ")");
                }
                string answer = RDSHelper.UtilAsk("ID of the hold: ");
                if (answer.Length == 0)
                {
                    return false;
                }
                int holdID;
                if (!int.TryParse(answer, out holdID))
                {
                    Console.WriteLine("There is no hold " + answer + ".");
                    return false;
                }
                foreach (string fileID in files)
                {
                    int err = 0;
                    string msg = "";
                    bool ok = apply ? helper.ApplyLitigationHold(domainID, userID, fileID, holdID, ref err, ref msg)
                                    : helper.RemoveLitigationHold(domainID, userID, fileID, holdID, ref err, ref msg);
                    if (!ok)
                    {
                        Console.WriteLine(msg);
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
