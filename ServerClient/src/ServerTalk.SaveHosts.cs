/*
 * Saves a client's edited copy of the main hosts-and-groups DataSet into the SQLite Hosts and
 * Groups tables and into the server's shared in-memory DS_Main. Save_DS_Main walks the incoming
 * hosts table first and then the groups table. For each Added, Modified or Deleted row it checks
 * the target against DS_Main, copies the change into DS_Main and runs a parameterized insert,
 * update or delete, all inside one transaction. The statements come from BuildInsertText and
 * BuildUpdateText and are bound by AddColumnParameters, all driven by the same column-name lists.
 * On success the transaction is committed, DS_Main accepts its changes and a version counter
 * rises; on an error code the in-memory edits are rejected and nothing is committed.
 */
using System;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Data;

using RSA_Lib;
using System.Data.SQLite;

namespace ServerClient
{
    public partial class ServerTalk : MarshalByRefObject
    {
        /// <summary>
        /// Each name serves three roles at once: a column of the Hosts table in SQLite, a column of
        /// the DataRow read by AddColumnParameters, and the parameter name "@" plus the column. A
        /// name missing from the row makes the indexer throw, which Save_DS_Main reports as error
        /// 10. "Id" must stay in the list because the update text filters on it.
        /// </summary>
        private static readonly string[] HostsColumnNames = new string[]
        {
            "Id", "GroupTopId", "Enabled", "Name", "Description", "IpAddress", "AlarmOnExecute", "AlarmOnExecuteParameters",
            "AlarmOffExecute", "AlarmOffExecuteParameters", "AlarmOnEmailNotification", "AlarmOffEmailNotification",
            "AlarmOnSoundNotification", "AlarmOffSoundNotification", "AlarmOnTrayNotification", "AlarmOffTrayNotification",
            "AlarmOnNetworkNotification", "AlarmOffNetworkNotification", "PingSize", "PingTTL", "PingTimeout", "PingInterval",
            "PingAttemptsBeforeAlarmOn", "PingAttemptsBeforeAlarmOff", "AlarmLog", "AlarmStatistics", "PingLog", "PingStatistics",
            "AlarmOnNotificationsDelay", "PingDonotFragment", "AlarmOnPingResponseMore", "AlarmOnPingResponseValue", "UseScheduler",
            "statusSunday", "statusMonday", "statusTuesday", "statusWednesday", "statusThursday", "statusFriday", "statusSaturday",
            "useRange2", "useRange3", "useRange4", "useRange5", "useRange6", "range1_1", "range1_2", "range2_1", "range2_2",
            "range3_1", "range3_2", "range4_1", "range4_2", "range5_1", "range5_2", "range6_1", "range6_2",
            "ListTypeOfEmailRecepients", "LocalListEmailRecepients", "ListTypeOfNetworkRecepients", "LocalListNetworkRecepients",
            "ListTypeOfSmsRecepients", "LocalListSmsRecepients", "AlarmOnSmsNotification", "AlarmOffSmsNotification"
        };

        /// <summary>
        /// Groups counterpart of HostsColumnNames, with the same three-way naming rule. TopId is
        /// the parent group's Id, and -1 marks a top-level group.
        /// </summary>
        private static readonly string[] GroupsColumnNames = new string[]
        {
            "Id", "TopId", "Enabled", "SortIndex", "Name", "Description", "GenerateAlarmEvents", "GenerateAlarmEventValue",
            "AlarmOnExecute", "AlarmOnExecuteParameters", "AlarmOffExecute", "AlarmOffExecuteParameters",
            "AlarmOnEmailNotification", "AlarmOffEmailNotification", "AlarmOnSoundNotification", "AlarmOffSoundNotification",
            "AlarmOnTrayNotification", "AlarmOffTrayNotification", "AlarmOnNetworkNotification", "AlarmOffNetworkNotification",
            "ListTypeOfEmailRecepients", "LocalListEmailRecepients", "ListTypeOfNetworkRecepients", "LocalListNetworkRecepients",
            "ListTypeOfSmsRecepients", "LocalListSmsRecepients", "AlarmOnSmsNotification", "AlarmOffSmsNotification"
        };

        private static void AddColumnParameters(SQLiteCommand command, DataRow row, string[] columnNames)
        {
            foreach (string columnName in columnNames)
            {
                command.Parameters.AddWithValue("@" + columnName, row[columnName]);
            }
        }

        private static string BuildInsertText(string tableName, string[] columnNames)
        {
            return "insert into " + tableName + " ( " + string.Join(", ", columnNames) + ") values ( @"
                + string.Join(" , @", columnNames) + ");";
        }

        private static string BuildUpdateText(string tableName, string[] columnNames)
        {
            return "update " + tableName + " set "
                + string.Join(", ", columnNames.Where(c => c != "Id").Select(c => c + "=@" + c))
                + " where Id=@Id;";
        }

        /// <summary>
        /// Checks each incoming row against the server's DS_Main rather than against the client's
        /// data, so the client's copy only says what to change. Hosts are handled before groups. A
        /// break leaves only the loop it is in, so after a host error the groups loop still runs
        /// and may overwrite ErrorRecord, although nothing is committed.
        /// </summary>
        public object[] Save_DS_Main(DataSet _DS_Main)
        {
            // The reply holds three slots: [0] the server's DS_Main, [1] the byte error code, and
            // [2] DS_Main_Number.
            object[] _GetDataSet = new object[3];

            // The codes are 0 for success, 1 when a modified host is not in DS_Main, 2 when a
            // modified or deleted group is not in DS_Main, 3 when a referenced parent group is
            // missing, and 10 when any exception occurs.
            byte ErrorRecord = 0;

            // DS_Main, _HostsConnection, sqliteCommandMain and DS_Main_Number are shared fields,
            // so the whole save runs under locker_DS_Main.
            lock (locker_DS_Main)
            {
                try
                {
                    if (_DS_Main != null)
                    {
                        _HostsConnection.Open();
                        using (SQLiteTransaction sqlTrans = _HostsConnection.BeginTransaction())
                        {
                            foreach (DataRow myRow in _DS_Main.Tables[0].Rows)
                            {
                                if (myRow.RowState == DataRowState.Added)
                                {
                                    // A new host is accepted only if the group named by its
                                    // GroupTopId already exists in the server's groups table.
                                    DataRow[] MyRow2 = DS_Main.Tables[1].Select("Id IN ('" + myRow["GroupTopId"].ToString() + "')");
                                    if (MyRow2.Length > 0)
                                    {
                                        // A fresh row from the server table carries the server's
                                        // default Id. The client's values are copied over it and
                                        // that Id is put back, so the client's own Id for a new
                                        // row is discarded. The database insert uses NewRow1, so
                                        // it stores the same Id as DS_Main.
                                        DataRow NewRow1 = DS_Main.Tables[0].NewRow();
                                        Int32 maxId = Convert.ToInt32(NewRow1["Id"]);
                                        NewRow1.ItemArray = myRow.ItemArray;
                                        NewRow1["Id"] = maxId;
                                        DS_Main.Tables[0].Rows.Add(NewRow1);
                                        sqliteCommandMain = _HostsConnection.CreateCommand();
                                        sqliteCommandMain.CommandText = BuildInsertText(" Hosts", HostsColumnNames);
                                        AddColumnParameters(sqliteCommandMain, NewRow1, HostsColumnNames);
                                        sqliteCommandMain.ExecuteNonQuery();
                                    }
                                    else
                                    {
                                        // This breaks out of the hosts loop only. The rows saved
                                        // before it remain in the uncommitted transaction, and
                                        // DS_Main.RejectChanges undoes them in memory.
                                        ErrorRecord = 3;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (myRow.RowState == DataRowState.Modified)
                                    {
                                        // Rows are looked up by their Id through a DataTable
                                        // filter expression. A row that is not in DS_Main yields
                                        // code 1 instead of an update that would change nothing.
                                        DataRow[] MyRow1 = DS_Main.Tables[0].Select("Id IN ('" + myRow["Id"].ToString() + "')");
                                        if (MyRow1.Length > 0)
                                        {
                                            DataRow[] MyRow2 = DS_Main.Tables[1].Select("Id IN ('" + myRow["GroupTopId"].ToString() + "')");
                                            if (MyRow2.Length > 0)
                                            {
                                                // Copies every client value into the server row, Id
                                                // included. The Id is the same one used for the
                                                // match, so the row keeps its identity.
                                                MyRow1[0].ItemArray = myRow.ItemArray;
                                                sqliteCommandMain = _HostsConnection.CreateCommand();
                                                sqliteCommandMain.CommandText = BuildUpdateText("Hosts", HostsColumnNames);
                                                AddColumnParameters(sqliteCommandMain, myRow, HostsColumnNames);
                                                sqliteCommandMain.ExecuteNonQuery();
                                            }
                                            else
                                            {
                                                ErrorRecord = 3;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            ErrorRecord = 1;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // A Deleted row's values can't be read, so RejectChanges
                                        // restores the client row to Unchanged first, which lets
                                        // its Id be read. A host that no longer exists on the
                                        // server is skipped without an error code.
                                        if (myRow.RowState == DataRowState.Deleted)
                                        {
                                            myRow.RejectChanges();
                                            DataRow[] MyRow1 = DS_Main.Tables[0].Select("Id IN ('" + myRow["Id"].ToString() + "')");
                                            if (MyRow1.Length > 0)
                                            {
                                                MyRow1[0].Delete();
                                                sqliteCommandMain = _HostsConnection.CreateCommand();
                                                sqliteCommandMain.CommandText = "delete from Hosts where Id=@Id;";
                                                sqliteCommandMain.Parameters.AddWithValue("@Id", myRow["Id"]);
                                                sqliteCommandMain.ExecuteNonQuery();
                                            }
                                        }
                                    }
                                }
                            }

                            // Groups follow the same pattern as hosts, with TopId in place of
                            // GroupTopId. A new group still needs an existing parent, because this
                            // check has no -1 exception.
                            foreach (DataRow myRow in _DS_Main.Tables[1].Rows)
                            {
                                if (myRow.RowState == DataRowState.Added)
                                {
                                    DataRow[] MyRow2 = DS_Main.Tables[1].Select("Id IN ('" + myRow["TopId"].ToString() + "')");
                                    if (MyRow2.Length > 0)
                                    {
                                        DataRow NewRow1 = DS_Main.Tables[1].NewRow();
                                        Int32 maxId = Convert.ToInt32(NewRow1["Id"]);
                                        NewRow1.ItemArray = myRow.ItemArray;
                                        NewRow1["Id"] = maxId;
                                        DS_Main.Tables[1].Rows.Add(NewRow1);
                                        sqliteCommandMain = _HostsConnection.CreateCommand();
                                        sqliteCommandMain.CommandText = BuildInsertText("Groups", GroupsColumnNames);
                                        AddColumnParameters(sqliteCommandMain, NewRow1, GroupsColumnNames);
                                        sqliteCommandMain.ExecuteNonQuery();
                                    }
                                    else
                                    {
                                        ErrorRecord = 3;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (myRow.RowState == DataRowState.Modified)
                                    {
                                        DataRow[] MyRow1 = DS_Main.Tables[1].Select("Id IN ('" + myRow["Id"].ToString() + "')");
                                        if (MyRow1.Length > 0)
                                        {
                                            DataRow[] MyRow2 = DS_Main.Tables[1].Select("Id IN ('" + myRow["TopId"].ToString() + "')");
                                            // An edited group may point to an existing parent or
                                            // to -1, the top level.
                                            if (MyRow2.Length > 0 || Convert.ToInt32(myRow["TopId"]) == -1)
                                            {
                                                MyRow1[0].ItemArray = myRow.ItemArray;
                                                sqliteCommandMain = _HostsConnection.CreateCommand();
                                                sqliteCommandMain.CommandText = BuildUpdateText("Groups", GroupsColumnNames);
                                                AddColumnParameters(sqliteCommandMain, myRow, GroupsColumnNames);

                                                sqliteCommandMain.ExecuteNonQuery();
                                            }
                                            else
                                            {
                                                ErrorRecord = 3;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // A group to modify that is missing on the server
                                            // gives code 2.
                                            ErrorRecord = 2;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (myRow.RowState == DataRowState.Deleted)
                                        {
                                            myRow.RejectChanges();
                                            DataRow[] MyRow1 = DS_Main.Tables[1].Select("Id IN ('" + myRow["Id"].ToString() + "')");
                                            if (MyRow1.Length > 0)
                                            {
                                                // Top-level groups, those with TopId -1 or below,
                                                // are never deleted, and this happens without an
                                                // error code. A group missing from DS_Main, by
                                                // contrast, gives code 2.
                                                if (Convert.ToInt32(myRow["TopId"]) > -1)
                                                {
                                                    MyRow1[0].Delete();
                                                    sqliteCommandMain = _HostsConnection.CreateCommand();
                                                    sqliteCommandMain.CommandText = "delete from Groups where Id=@Id;";
                                                    sqliteCommandMain.Parameters.AddWithValue("@Id", myRow["Id"]);
                                                    sqliteCommandMain.ExecuteNonQuery();
                                                }
                                            }
                                            else
                                            {
                                                ErrorRecord = 2;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            // The checks are done and the code decides between commit and
                            // rollback.
                            if (ErrorRecord == 0)
                            {
                                DS_Main_Number++;
                                // The version counter wraps from 1000000 back to 1. Clients can
                                // compare it with their own copy to see whether DS_Main changed.
                                if (DS_Main_Number > 1000000) { DS_Main_Number = 1; }

                                if (sqlTrans != null)
                                {
                                    // Only this branch commits. The other paths leave the using
                                    // block without Commit, and disposing an uncommitted
                                    // SQLiteTransaction rolls it back.
                                    sqlTrans.Commit();
                                }
                                _HostsConnection.Close();
                                // Marks the rows added, modified and deleted in DS_Main during
                                // this call as Unchanged, making them the new baseline.
                                DS_Main.AcceptChanges();
                                _GetDataSet[0] = DS_Main;
                                _GetDataSet[1] = ErrorRecord;
                                _GetDataSet[2] = DS_Main_Number;
                                return _GetDataSet;
                            }
                            else
                            {
                                // Undoes the in-memory edits made during this call: added rows are
                                // removed, and modified or deleted rows get their prior values
                                // back. The client then receives the state held before the call.
                                DS_Main.RejectChanges();
                                _HostsConnection.Close();
                                _GetDataSet[0] = DS_Main;
                                _GetDataSet[1] = ErrorRecord;
                                _GetDataSet[2] = DS_Main_Number;
                                return _GetDataSet;
                            }
                        }
                    }
                    else
                    {
                        // A null input saves nothing and returns the current data with code 0 and
                        // an unchanged counter.
                        _GetDataSet[0] = DS_Main;
                        _GetDataSet[1] = ErrorRecord;
                        _GetDataSet[2] = DS_Main_Number;
                        return _GetDataSet;
                    }
                }
                catch (Exception)
                {
                    // Any exception, including one from Open, a missing column or an SQLite error,
                    // ends up here. The in-memory edits are reverted and the transaction, if one
                    // was begun, is not committed.
                    ErrorRecord = 10;
                    DS_Main.RejectChanges();
                    _HostsConnection.Close();
                    _GetDataSet[0] = DS_Main;
                    _GetDataSet[1] = ErrorRecord;
                    _GetDataSet[2] = DS_Main_Number;
                    return _GetDataSet;
                }
            }
        }
    }
}
