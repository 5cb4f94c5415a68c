/*
 * Applies client edits and full imports of the host and group configuration to both the in-memory
 * DS_Main data set and the SQLite database, and serves the polling call through which clients get
 * results, status flags and a monitor-slot code. Save_DS_Main and Import_DS_Main each run under
 * locker_DS_Main inside one transaction on _HostsConnection, and both bind their SQL parameters
 * through AddRowParameters, which reads values from DataRow columns named like the parameters.
 * Each successful save or import increments DS_Main_Number, so a polling client can compare it
 * with the number it last saw. Get_DT_Results takes internalLocker and then locker_DT_Results in
 * turn: it first updates the registered-monitor table, then registers or refreshes the caller in
 * linkedTargets, and finally decides whether DT_Results must be sent. RaiseHostToClient pushes
 * messages or data back through the callbacks stored in linkedTargets.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Data;
using System.Data.SQLite;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Security.Cryptography;
namespace ServerClient
{
    public partial class ServerTalk : MarshalByRefObject
    {

        /// <summary>
        /// Writes the edited rows in DT_EditMainDS to DS_Main and the database, where TableNumber 0
        /// means Hosts and 1 means Groups, and returns { DS_Main, error code, DS_Main_Number }. The
        /// error code is 0 on success, 1 for an unknown host Id, 2 for an unknown group Id, 3 for a
        /// missing parent group and 10 for any exception. A TableNumber other than 0 or 1 matches
        /// neither loop, so nothing is written, yet it still counts as a success and the number is
        /// still incremented.
        /// </summary>
        public object[] Save_DS_Main(byte TableNumber, DataTable DT_EditMainDS)
        {
            // The three slots are the data set, the error code and the change counter, and every
            // return path fills them in that order.
            object[] returnobject = new object[3];
            //Default-Connected Required for operation (OK)
            byte readerror = 0;
            // This starts as null so that the catch and finally blocks can test it.
            System.Data.SQLite.SQLiteTransaction mytransaction = null;
            // Holding the lock keeps the in-memory DS_Main and the database writes consistent
            // while another save or import is running.
            lock (locker_DS_Main)
            {
                // The connection is opened for each call and closed again on each path that ends
                // in commit, rollback or the catch.
                _HostsConnection.Open();
                mytransaction = _HostsConnection.BeginTransaction();
                try
                {
                    // A null table skips both the transaction work and the counter increment, and
                    // the call returns the current state with code 0.
                    if (DT_EditMainDS != null)
                    {
                        if (TableNumber == 0)
                        {
                            foreach (DataRow R in DT_EditMainDS.Rows)
                            {
                                // The filter takes the form Id IN ('7') for a row whose Id is 7,
                                // so it matches the in-memory row with that key. Only the first
                                // match is used.
                                DataRow[] hostselect = DS_Main.Tables[0].Select("Id IN ('" + R["Id"].ToString() + "')");
                                if (hostselect.Length > 0)
                                {
                                    // A host is saved only if its GroupTopId names an existing row
                                    // in the in-memory Groups table.
                                    DataRow[] dradd2 = DS_Main.Tables[1].Select("Id IN ('" + R["GroupTopId"].ToString() + "')");
                                    if (dradd2.Length > 0)
                                    {
                                        //Save it to the main dataset, then to database
                                        hostselect[0].ItemArray = R.ItemArray;
                                        // A new command is created for each row, and
                                        // AddRowParameters fills in its parameters from that row.
                                        sqliteCommandMain = _HostsConnection.CreateCommand();
                                        sqliteCommandMain.CommandText = "update Hosts set GroupTopId=@GroupTopId, Enabled=@Enabled, Name=@Name"
                                                                + ", Description=@Description, IpAddress=@IpAddress"
                                                                + ", AlarmOnExecute=@AlarmOnExecute, AlarmOnExecuteParameters=@AlarmOnExecuteParameters"
                                                                + ", AlarmOffExecute=@AlarmOffExecute, AlarmOffExecuteParameters=@AlarmOffExecuteParameters"
                                                                + ", AlarmOnEmailNotification=@AlarmOnEmailNotification, AlarmOffEmailNotification=@AlarmOffEmailNotification"
                                                                + ", AlarmOnSoundNotification=@AlarmOnSoundNotification, AlarmOffSoundNotification=@AlarmOffSoundNotification"
                                                                + ", AlarmOnTrayNotification=@AlarmOnTrayNotification, AlarmOffTrayNotification=@AlarmOffTrayNotification"
                                                                + ", AlarmOnNetworkNotification=@AlarmOnNetworkNotification, AlarmOffNetworkNotification=@AlarmOffNetworkNotification"
                                                                + ", PingSize=@PingSize, PingTTL=@PingTTL"
                                                                + ", PingTimeout=@PingTimeout, PingInterval=@PingInterval"
                                                                + ", PingAttemptsBeforeAlarmOn=@PingAttemptsBeforeAlarmOn, PingAttemptsBeforeAlarmOff=@PingAttemptsBeforeAlarmOff"
                                                                + ", AlarmLog=@AlarmLog, AlarmStatistics=@AlarmStatistics"
                                                                + ", PingLog=@PingLog, PingStatistics=@PingStatistics"
                                                                + ", AlarmOnNotificationsDelay=@AlarmOnNotificationsDelay, PingDonotFragment=@PingDonotFragment"
                                                                + ", AlarmOnPingResponseMore=@AlarmOnPingResponseMore, AlarmOnPingResponseValue=@AlarmOnPingResponseValue"
                                                                + ", UseScheduler=@UseScheduler, statusSunday=@statusSunday"
                                                                + ", statusMonday=@statusMonday"
                                                                + ", statusTuesday=@statusTuesday, statusWednesday=@statusWednesday"
                                                                + ", statusThursday=@statusThursday, statusFriday=@statusFriday"
                                                                + ", statusSaturday=@statusSaturday"
                                                                + ", useRange2=@useRange2, useRange3=@useRange3"
                                                                + ", useRange4=@useRange4, useRange5=@useRange5"
                                                                + ", useRange6=@useRange6"
                                                                + ", range1_1=@range1_1, range1_2=@range1_2"
                                                                + ", range2_1=@range2_1, range2_2=@range2_2"
                                                                + ", range3_1=@range3_1, range3_2=@range3_2"
                                                                + ", range4_1=@range4_1, range4_2=@range4_2"
                                                                + ", range5_1=@range5_1, range5_2=@range5_2"
                                                                + ", range6_1=@range6_1, range6_2=@range6_2"
                                                            + ", ListTypeOfEmailRecepients=@ListTypeOfEmailRecepients , LocalListEmailRecepients=@LocalListEmailRecepients"
                                                            + " , ListTypeOfNetworkRecepients=@ListTypeOfNetworkRecepients, LocalListNetworkRecepients=@LocalListNetworkRecepients"
                                                            + " , ListTypeOfSmsRecepients=@ListTypeOfSmsRecepients, LocalListSmsRecepients=@LocalListSmsRecepients"
                                                            + ", AlarmOnSmsNotification=@AlarmOnSmsNotification, AlarmOffSmsNotification=@AlarmOffSmsNotification"
                                                            + " where Id=@Id;";
                                        // Each @name in the text above must be a column of R. If a
                                        // column is missing, the row lookup throws and the catch
                                        // turns the failure into code 10.
                                        AddRowParameters(sqliteCommandMain, R);
                                        sqliteCommandMain.ExecuteNonQuery();
                                    }
                                    else
                                    {
                                        // The loop stops at the first failure. Rows copied into
                                        // DS_Main before this point are undone by the
                                        // RejectChanges and Rollback below.
                                        readerror = 3;
                                        break;
                                    }
                                }
                                else
                                {
                                    // Code 1 means the edited host Id has no matching row in
                                    // DS_Main.
                                    readerror = 1;
                                    break;
                                }
                            }
                        }
                        if (TableNumber == 1)
                        {
                            foreach (DataRow R in DT_EditMainDS.Rows)
                            {
                                // Groups are matched by Id in the same way as hosts, against
                                // DS_Main.Tables[1].
                                DataRow[] groupselect = DS_Main.Tables[1].Select("Id IN ('" + R["Id"].ToString() + "')");
                                if (groupselect.Length > 0)
                                {
                                    // The parent lookup runs against the in-memory Groups table,
                                    // so it sees values that earlier rows of this same batch have
                                    // already copied in.
                                    DataRow[] groupselect2 = DS_Main.Tables[1].Select("Id IN ('" + R["TopId"].ToString() + "')");
                                    // A TopId of -1 is accepted without a parent row.
                                    // Convert.ToInt32 throws on a value that is not numeric, and
                                    // that ends in code 10.
                                    if (groupselect2.Length > 0 || Convert.ToInt32(R["TopId"])==-1)
                                    {
                                        // The row is copied into DS_Main before the database
                                        // write, so a failure later in the batch relies on
                                        // RejectChanges to restore it.
                                        groupselect[0].ItemArray = R.ItemArray;
                                        sqliteCommandMain = _HostsConnection.CreateCommand();
                                        sqliteCommandMain.CommandText = "update Groups set TopId=@TopId, Enabled=@Enabled, SortIndex=@SortIndex"
                                                                + ", Name=@Name, Description=@Description"
                                                                + ", GenerateAlarmEvents=@GenerateAlarmEvents, GenerateAlarmEventValue=@GenerateAlarmEventValue"
                                                                + ", AlarmOnExecute=@AlarmOnExecute, AlarmOnExecuteParameters=@AlarmOnExecuteParameters"
                                                                + ", AlarmOffExecute=@AlarmOffExecute, AlarmOffExecuteParameters=@AlarmOffExecuteParameters"
                                                                + ", AlarmOnEmailNotification=@AlarmOnEmailNotification, AlarmOffEmailNotification=@AlarmOffEmailNotification"
                                                                + ", AlarmOnSoundNotification=@AlarmOnSoundNotification, AlarmOffSoundNotification=@AlarmOffSoundNotification"
                                                                + ", AlarmOnTrayNotification=@AlarmOnTrayNotification, AlarmOffTrayNotification=@AlarmOffTrayNotification"
                                                                + ", AlarmOnNetworkNotification=@AlarmOnNetworkNotification, AlarmOffNetworkNotification=@AlarmOffNetworkNotification"
                                                                + ", ListTypeOfEmailRecepients=@ListTypeOfEmailRecepients, LocalListEmailRecepients=@LocalListEmailRecepients"
                                                                + ", ListTypeOfNetworkRecepients=@ListTypeOfNetworkRecepients, LocalListNetworkRecepients=@LocalListNetworkRecepients"
                                                                + ", ListTypeOfSmsRecepients=@ListTypeOfSmsRecepients, LocalListSmsRecepients=@LocalListSmsRecepients"
                                                                + ", AlarmOnSmsNotification=@AlarmOnSmsNotification, AlarmOffSmsNotification=@AlarmOffSmsNotification"
                                                                + " where Id=@Id;";
                                        // The parameters come from the row's columns in the same
                                        // way as for hosts.
                                        AddRowParameters(sqliteCommandMain, R);
                                        sqliteCommandMain.ExecuteNonQuery(); 
                                    }
                                    else
                                    {
                                        readerror = 3;
                                        break;
                                    }
                                }
                                else
                                {
                                    // Code 2 means the edited group Id has no matching row in
                                    // DS_Main.
                                    readerror = 2;
                                    break;
                                }
                            }
                        }

                        //Return Okey
                        if (readerror == 0)
                        {
                            // The counter advances only after a clean pass. It wraps after
                            // 1000000: from 1000000 it goes to 1000001 and is then reset to 1, so
                            // it never returns to 0.
                            DS_Main_Number++;
                            if (DS_Main_Number > 1000000)
                            {
                                DS_Main_Number = 1;
                            }
                            // The commit comes before AcceptChanges, so the in-memory edits become
                            // permanent only once the database has accepted them.
                            if (mytransaction != null)
                            {
                                mytransaction.Commit();
                            }
                            _HostsConnection.Close();
                            // Accepting the changes here keeps a later RejectChanges from undoing
                            // this save.
                            DS_Main.AcceptChanges();
                            returnobject[0] = DS_Main;
                            returnobject[1] = readerror;
                            returnobject[2] = DS_Main_Number;
                            return returnobject;
                        }
                        else
                        {
                            // RejectChanges undoes every pending change in DS_Main, not only the
                            // rows from this batch, and the counter is left unchanged.
                            DS_Main.RejectChanges();
                            if (mytransaction != null)
                            {
                                mytransaction.Rollback();
                            }
                            _HostsConnection.Close();
                            returnobject[0] = DS_Main;
                            returnobject[1] = readerror;
                            returnobject[2] = DS_Main_Number;
                            return returnobject;
                        }
                    }
                    else
                    {
                        returnobject[0] = DS_Main;
                        returnobject[1] = readerror;
                        returnobject[2] = DS_Main_Number;
                        return returnobject;
                    }
                }
                catch
                {
                    // Any exception ends up here, including a failed row lookup in
                    // AddRowParameters or a failed ExecuteNonQuery, and it is reported as code 10
                    // with the data reverted.
                    readerror = 10;
                    DS_Main.RejectChanges();
                    if (mytransaction != null)
                    {
                        mytransaction.Rollback();
                    }
                    _HostsConnection.Close();
                    returnobject[0] = DS_Main;
                    returnobject[1] = readerror;
                    returnobject[2] = DS_Main_Number;
                    return returnobject;
                }
                finally
                {
                    // Disposal runs after the return value of whichever branch was taken has been
                    // built.
                    if (mytransaction != null)
                    {
                        mytransaction.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the whole contents of the Hosts and Groups tables with the rows of _DS_Main,
        /// then reloads DS_Main from the database. It returns { DS_Main, DS_Main_Number } on
        /// success, or null when the input is null or an exception occurs before the end.
        /// </summary>
        public object[] Import_DS_Main(System.Data.DataSet _DS_Main)
        {
            // The two slots hold the reloaded data set and the incremented counter.
            object[] returnobject = new object[2];
            System.Data.SQLite.SQLiteTransaction mytransaction = null;
            // This uses the same lock as Save_DS_Main, so an import and a save never overlap.
            lock (locker_DS_Main)
            {
                // The deletes and inserts share one transaction, so a failure before the commit
                // leaves the old rows in place.
                _HostsConnection.Open();
                mytransaction = _HostsConnection.BeginTransaction();
                try
                {
                    if (_DS_Main != null)
                    {
                        // Clear Database
                        sqliteCommandMain = _HostsConnection.CreateCommand();
                        // Both tables are emptied inside the transaction before any rows are
                        // inserted.
                        sqliteCommandMain.CommandText = "delete from Hosts";
                        sqliteCommandMain.ExecuteNonQuery();
                        sqliteCommandMain = _HostsConnection.CreateCommand();
                        sqliteCommandMain.CommandText = "delete from Groups";
                        sqliteCommandMain.ExecuteNonQuery();

                        // Table index 0 of the imported set is taken as hosts, and index 1 as
                        // groups.
                        foreach (DataRow R in _DS_Main.Tables[0].Rows)
                        {
                            sqliteCommandMain = _HostsConnection.CreateCommand();
                            sqliteCommandMain.CommandText = "insert into  Hosts " +
                                                    "( Id, GroupTopId, Enabled, Name, Description, IpAddress, AlarmOnExecute, AlarmOnExecuteParameters, AlarmOffExecute, AlarmOffExecuteParameters, AlarmOnEmailNotification, AlarmOffEmailNotification, AlarmOnSoundNotification, AlarmOffSoundNotification, AlarmOnTrayNotification, AlarmOffTrayNotification, AlarmOnNetworkNotification, AlarmOffNetworkNotification, PingSize, PingTTL, PingTimeout, PingInterval, PingAttemptsBeforeAlarmOn, PingAttemptsBeforeAlarmOff, AlarmLog, AlarmStatistics, PingLog, PingStatistics, AlarmOnNotificationsDelay, PingDonotFragment, AlarmOnPingResponseMore, AlarmOnPingResponseValue) " +
                                                    "values ( @Id , @GroupTopId , @Enabled , @Name , @Description , @IpAddress , @AlarmOnExecute , @AlarmOnExecuteParameters , @AlarmOffExecute , @AlarmOffExecuteParameters , @AlarmOnEmailNotification , @AlarmOffEmailNotification , @AlarmOnSoundNotification , @AlarmOffSoundNotification , @AlarmOnTrayNotification , @AlarmOffTrayNotification , @AlarmOnNetworkNotification , @AlarmOffNetworkNotification , @PingSize , @PingTTL , @PingTimeout , @PingInterval , @PingAttemptsBeforeAlarmOn , @PingAttemptsBeforeAlarmOff , @AlarmLog, @AlarmStatistics , @PingLog , @PingStatistics , @AlarmOnNotificationsDelay , @PingDonotFragment , @AlarmOnPingResponseMore , @AlarmOnPingResponseValue);";
                            // Every @name in the insert text must be a column of the imported row,
                            // or the lookup throws and the whole import rolls back.
                            AddRowParameters(sqliteCommandMain, R);
                            sqliteCommandMain.ExecuteNonQuery();
                            // The insert above names only part of the columns; the rest are written by an update.
                            sqliteCommandMain = _HostsConnection.CreateCommand();
                            // The update text built from HostsColumnNames is bound by the same
                            // AddRowParameters, so every @name it contains must also be a column
                            // of R.
                            sqliteCommandMain.CommandText = BuildUpdateText("Hosts", HostsColumnNames);
                            AddRowParameters(sqliteCommandMain, R);
                            sqliteCommandMain.ExecuteNonQuery();
                        }
                        // Group rows go through the same insert-then-update sequence as the hosts.
                        foreach (DataRow R in _DS_Main.Tables[1].Rows)
                        {
                            sqliteCommandMain = _HostsConnection.CreateCommand();
                            sqliteCommandMain.CommandText = "insert into Groups " +
                                                    "( Id, TopId, Enabled, SortIndex, Name, Description, GenerateAlarmEvents, GenerateAlarmEventValue, AlarmOnExecute, AlarmOnExecuteParameters, AlarmOffExecute, AlarmOffExecuteParameters, AlarmOnEmailNotification, AlarmOffEmailNotification, AlarmOnSoundNotification, AlarmOffSoundNotification, AlarmOnTrayNotification, AlarmOffTrayNotification, AlarmOnNetworkNotification, AlarmOffNetworkNotification) " +
                                                    "values ( @Id, @TopId,@Enabled, @SortIndex, @Name, @Description, "
                                                    + "@GenerateAlarmEvents, @GenerateAlarmEventValue"
                                                    + ", @AlarmOnExecute, @AlarmOnExecuteParameters"
                                                    + ", @AlarmOffExecute, @AlarmOffExecuteParameters,"
                                                    + "@AlarmOnEmailNotification, @AlarmOffEmailNotification, "
                                                    + "@AlarmOnSoundNotification, @AlarmOffSoundNotification, "
                                                    + "@AlarmOnTrayNotification, @AlarmOffTrayNotification, "
                                                    + "@AlarmOnNetworkNotification, @AlarmOffNetworkNotification);";
                            AddRowParameters(sqliteCommandMain, R);
                            sqliteCommandMain.ExecuteNonQuery();
                            // The insert above names only part of the columns; the rest are written by an update.
                            sqliteCommandMain = _HostsConnection.CreateCommand();
                            // The update text built from GroupsColumnNames must name only columns
                            // of the imported group row.
                            sqliteCommandMain.CommandText = BuildUpdateText("Groups", GroupsColumnNames);
                            AddRowParameters(sqliteCommandMain, R);
                            sqliteCommandMain.ExecuteNonQuery();
                        }

                        // The commit happens before DS_Main is cleared, so a failure during the
                        // reload cannot roll back the imported rows. In that case the catch
                        // returns null while the database keeps the new contents.
                        if (mytransaction != null)
                        {
                            mytransaction.Commit();
                            // Once committed, there is nothing for a failed reload to roll back.
                            mytransaction = null;
                        }

                        //Read Databse into System.Data
                        DS_Main.Clear();
                        // DS_Main is emptied and accepted before the fill, so no cleared rows
                        // remain pending when the tables are reloaded.
                        DS_Main.AcceptChanges();
                        String Hostsselect = "select * from Hosts";
                        String Groupsselect = "select * from Groups";
                        // New adapters and command builders replace the stored ones and are bound
                        // to the reloaded select statements on the same connection.
                        _HostsAdapter = new SQLiteDataAdapter(Hostsselect, _HostsConnection);
                        _HostsCommandBuilder = new SQLiteCommandBuilder(_HostsAdapter);
                        _GroupsAdapter = new SQLiteDataAdapter(Groupsselect, _HostsConnection);
                        _GroupsCommandBuilder = new SQLiteCommandBuilder(_GroupsAdapter);
                        // Fill is given the table names Hosts and Groups, in that order, so Hosts
                        // is table 0 and Groups is table 1 as Save_DS_Main expects.
                        _HostsAdapter.Fill(DS_Main, "Hosts");
                        _GroupsAdapter.Fill(DS_Main, "Groups");
                        DS_Main.AcceptChanges();
                        // Unlike in Save_DS_Main, the counter is incremented here without the wrap
                        // check.
                        DS_Main_Number++;

                        _HostsConnection.Close();

                        returnobject[0] = DS_Main;
                        returnobject[1] = DS_Main_Number;
                        return returnobject;
                    }
                    else
                    {
                        // A null input rolls back the transaction, even though it is still empty,
                        // so it can be disposed of cleanly.
                        if (mytransaction != null)
                        {
                            mytransaction.Rollback();
                        }
                        _HostsConnection.Close();
                        return null;
                    }
                }
                catch (System.Exception)
                {
                    // Before the commit, this rollback restores the deleted rows. After the
                    // commit, mytransaction is null and only the connection is closed.
                    if (mytransaction != null)
                    {
                        mytransaction.Rollback();
                    }
                    _HostsConnection.Close();
                    return null;
                }
                finally
                {
                    // After a commit the reference has been set to null, so only a transaction
                    // that was not committed is disposed of here.
                    if (mytransaction != null)
                    {
                        mytransaction.Dispose();
                    }
                }
            }
        }

        private static void AddRowParameters(SQLiteCommand command, DataRow row)
        {
            // The parameters are added in the order they appear in the text. A name that appears
            // twice in the text would be added twice.
            foreach (Match parameter in Regex.Matches(command.CommandText, @"@(\w+)"))
            {
                command.Parameters.AddWithValue(parameter.Value, row[parameter.Groups[1].Value]);
            }
        }

        //Methods Client to Server Communication
        public object[] Get_DT_Results(string UserId, string _DT_Results_Number, string regCode, delCommsInfoId htc)
        {
            // The seven slots are: results table or null, ping status, email status, network
            // status, SMS status, DS_Main_Number, and the monitor code x.
            object[] returnobject = new object[7];
            // x carries the monitor code back to the client. It stays 0 if the first lock throws
            // before it is set.
            int x = 0;
            bool thisexists = false;


            //Managin registered Monitors
            lock (internalLocker)
            {
                try
                {
                    // The registered-monitor table is built on the first call. Columns.Add with
                    // only a name creates string columns, so EnableMonitors is stored as text and
                    // parsed with Convert.ToInt32 below.
                    if (DT_RegisteredMonitors.Columns.Count == 0)
                    {
                        DT_RegisteredMonitors.Columns.Add("RegCode");
                        DT_RegisteredMonitors.Columns.Add("EnableMonitors");
                        DT_RegisteredMonitors.Columns.Add("Monitor1");
                        DT_RegisteredMonitors.Columns.Add("Monitor2");
                        DT_RegisteredMonitors.Columns.Add("Monitor3");
                    }
                    // Only a result above -1 enters the slot handling. That result is also stored
                    // as the EnableMonitors value of a new row.
                    x = en(dec(regCode));
                    if (x>-1)
                    {
                        //Eliminar Monitores que no existen
                        foreach (DataRow dr in DT_RegisteredMonitors.Rows)
                        {
                            thisexists = false;
                            foreach (LinkedTarget hu in linkedTargets)
                            {
                                if (hu.UserIDz == dr["Monitor1"].ToString())
                                {
                                    thisexists = true;
                                    break;
                                }
                            }
                            if (!thisexists)
                            {
                                dr["Monitor1"] = "";
                            }

                            thisexists = false;
                            foreach (LinkedTarget hu in linkedTargets)
                            {
                                if (hu.UserIDz == dr["Monitor2"].ToString())
                                {
                                    thisexists = true;
                                    break;
                                }
                            }
                            if (!thisexists)
                            {
                                dr["Monitor2"] = "";
                            }
                            thisexists = false;
                            foreach (LinkedTarget hu in linkedTargets)
                            {
                                if (hu.UserIDz == dr["Monitor3"].ToString())
                                {
                                    thisexists = true;
                                    break;
                                }
                            }
                            if (!thisexists)
                            {
                                dr["Monitor3"] = "";
                            }
                        }

                        //encontrar si existe la referencia
                        DataRow _drow = null;
                        // RegCode is compared as the exact string the client sent, not the decoded
                        // value.
                        foreach (DataRow dr in DT_RegisteredMonitors.Rows)
                        {
                            if (dr["RegCode"].ToString() == regCode)
                            {
                                _drow = dr;
                                break;
                            }
                        }
                        //Si o existe crearla
                        if (_drow == null)
                        {
                            // A new registration gives the caller Monitor1 and leaves the other
                            // slots empty. The EnableMonitors value is x from this first call and
                            // is not updated on later calls.
                            DataRow tdr = DT_RegisteredMonitors.NewRow();
                            tdr["RegCode"] = regCode;
                            tdr["EnableMonitors"] = x;
                            tdr["Monitor1"] = UserId;
                            tdr["Monitor2"] = "";
                            tdr["Monitor3"] = "";
                            DT_RegisteredMonitors.Rows.Add(tdr);
                        }
                        //Si existe
                        else
                        {
                            //tipo monitorizacion 0 y 1
                            if (Convert.ToInt32(_drow["EnableMonitors"]) == 0 || Convert.ToInt32(_drow["EnableMonitors"]) == 1)
                            {
                                if (_drow["Monitor1"].ToString()!=UserId)
                                {
                                    if (_drow["Monitor1"].ToString().Length == 0)
                                    {
                                        _drow["Monitor1"] = UserId;
                                    }
                                    else
                                    {
                                        x = -2;
                                    }
                                }
                            }
                            //tipo monitorizacion 2
                            else if (Convert.ToInt32(_drow["EnableMonitors"]) == 2)
                            {
                                // Mode 2 allows two users, filled in slot order. For example, with
                                // Monitor1="A", Monitor2="" and caller "B", "B" takes Monitor2 and
                                // x stays 2. A later caller "C" then finds both slots full and
                                // gets -2.
                                if (_drow["Monitor1"].ToString() != UserId && _drow["Monitor2"].ToString()!=UserId)
                                {
                                    if (_drow["Monitor1"].ToString().Length != 0 && _drow["Monitor2"].ToString().Length != 0)
                                    {
                                        x = -2;
                                    }
                                    else if (_drow["Monitor1"].ToString().Length == 0)
                                    {
                                        _drow["Monitor1"] = UserId;
                                    }
                                    else if (_drow["Monitor2"].ToString().Length == 0)
                                    {
                                        _drow["Monitor2"] = UserId;
                                    }
                                }
                            }
                            //tipo monitorizacion 3
                            else
                            {
                                // Mode 3 fills up to three slots in the same way. Any other mode
                                // value fails this test, so the caller is neither given a slot nor
                                // refused, and x keeps its value.
                                if (Convert.ToInt32(_drow["EnableMonitors"]) == 3 && _drow["Monitor1"].ToString() != UserId && _drow["Monitor2"].ToString() != UserId && _drow["Monitor3"].ToString() != UserId)
                                {
                                    if (_drow["Monitor1"].ToString().Length != 0
                                        && _drow["Monitor2"].ToString().Length != 0
                                        && _drow["Monitor3"].ToString().Length != 0)
                                    {
                                        x = -2;
                                    }
                                    else if (_drow["Monitor1"].ToString().Length == 0)
                                    {
                                        _drow["Monitor1"] = UserId;
                                    }
                                    else if (_drow["Monitor2"].ToString().Length == 0)
                                    {
                                        _drow["Monitor2"] = UserId;
                                    }
                                    else if (_drow["Monitor3"].ToString().Length == 0)
                                    {
                                        _drow["Monitor3"] = UserId;
                                    }
                                }
                            }   
                        }
                    }
                    else
                    {
                        // A code of -1 or lower becomes -3 only when statusIsRegBasic is set.
                        // Otherwise the decoded value is returned unchanged.
                        if (statusIsRegBasic)
                        {
                            x = -3;
                        }
                    }
                }
                catch
                {
                    // If the monitor handling fails, the reply carries no results table and skips
                    // registering the caller.
                    returnobject[0] = null;
                    returnobject[1] = _StatusPingProcess;
                    returnobject[2] = _StatusEmailNotification;
                    returnobject[3] = _StatusNetworkNotification;
                    returnobject[4] = _StatusSmsNotification;
                    returnobject[5] = DS_Main_Number;
                    returnobject[6] = x;
                    return returnobject;
                }
            }
            
            // Registration runs in its own lock after the slot handling, so on a client's first
            // call the cleanup above does not yet see the caller in linkedTargets.
            thisexists = false;
            //Registrazión del cliente, si no existe registrarlo.
            lock (internalLocker)
            {              
                foreach (LinkedTarget hu in linkedTargets)
                {
                    // A known caller only has its request refreshed. An unknown one is added,
                    // which keeps linkedTargets free of duplicates for callers that arrive through
                    // this method.
                    if (hu.UserIDz == UserId)
                    {
                        thisexists = true;
                        hu.RefreshRequest();
                        break;
                    }
                }
                if(thisexists==false)
                {
                    // RegisterHostToClient locks internalLocker again. This works because a thread
                    // that already holds a lock may enter it again, so the new-user handler runs
                    // while this lock is still held.
                    RegisterHostToClient(UserId,htc);
                }
            }

            //Chequear que los datos enviandos esten sincronizados con el cliente o actualizarlos.
            
            lock(locker_DT_Results)
            {
                try
                {
                    // The client's counter is compared as a string. When it matches, the table is
                    // left out of the reply to save sending data the client already has.
                    if (_DT_Results_Number == DT_Results_Number.ToString())
                    {
                        returnobject[0] = null;
                        returnobject[1] = _StatusPingProcess;
                        returnobject[2] = _StatusEmailNotification;
                        returnobject[3] = _StatusNetworkNotification;
                        returnobject[4] = _StatusSmsNotification;
                        returnobject[5] = DS_Main_Number;
                        returnobject[6] = x;
                        return returnobject;
                    }
                    else
                    {
                        // When the counter differs or the client sent none, the whole results
                        // table is returned.
                        returnobject[0] = DT_Results;
                        returnobject[1] = _StatusPingProcess;
                        returnobject[2] = _StatusEmailNotification;
                        returnobject[3] = _StatusNetworkNotification;
                        returnobject[4] = _StatusSmsNotification;
                        returnobject[5] = DS_Main_Number;
                        returnobject[6] = x;
                        return returnobject;
                    }
                }
                catch
                {
                    returnobject[0] = null;
                    returnobject[1] = _StatusPingProcess;
                    returnobject[2] = _StatusEmailNotification;
                    returnobject[3] = _StatusNetworkNotification;
                    returnobject[4] = _StatusSmsNotification;
                    returnobject[5] = DS_Main_Number;
                    returnobject[6] = x;
                    return returnobject;
                }
                
            }
            
        }

        /// <summary>
        /// Flag reported to clients in slot 1 of the Get_DT_Results reply.
        /// </summary>
        public bool _StatusPingProcess
        {
            set
            {
                statusPingProcess = value;
            }
            get
            {
                return statusPingProcess;
            }
        }
        /// <summary>
        /// Unlike the other status flags, this one is not included in the Get_DT_Results reply.
        /// </summary>
        public bool _StatusTrnProcess
        {
            set
            {
                statusTrnProcess = value;
            }
            get
            {
                return statusTrnProcess;
            }
        }

        /// <summary>
        /// Reported in slot 3 of the Get_DT_Results reply.
        /// </summary>
        public bool _StatusNetworkNotification
        {
            set
            {
                statusNetworkNotification = value;
            }
            get
            {
                return statusNetworkNotification;
            }
        }

        /// <summary>
        /// Reported in slot 2 of the Get_DT_Results reply.
        /// </summary>
        public bool _StatusEmailNotification
        {
            set
            {
                statusEmailNotification = value;
            }
            get
            {
                return statusEmailNotification;
            }
        }

        /// <summary>
        /// Reported in slot 4 of the Get_DT_Results reply.
        /// </summary>
        public bool _StatusSmsNotification
        {
            set
            {
                statusSmsNotification = value;
            }
            get
            {
                return statusSmsNotification;
            }
        }

        /// <summary>
        /// Obtain the lifetime services for the current instance.
        /// </summary>
        /// <returns>A ILease object used to control the lifetime policy for this instance.</returns>
        public override object InitializeLifetimeService()
        {
            //The object to control the lifetime
            ILease lease = (ILease)base.InitializeLifetimeService();

            // Lease times can be set only while the lease is in the Initial state, and a zero
            // InitialLeaseTime gives the remoted object an infinite lease.
            if (lease.CurrentState == LeaseState.Initial)
            {
                //Never expire
                lease.InitialLeaseTime = TimeSpan.Zero;
            }

            return lease;
        }




        /// <summary>
        /// Channel registered Host
        /// </summary>
        public void RegisterHostToClient(string UserID, delCommsInfoId htc)
        {
            // The target is added without a duplicate check, so callers are expected to look the
            // ID up first, as Get_DT_Results does.
            lock (internalLocker)
            {
                linkedTargets.Add(new LinkedTarget(UserID, htc));
            }

            // The handler is called after the add, so it can already reach the new client through
            // RaiseHostToClient.
            if (_UserInfoHandler != null)
            {
                _UserInfoHandler(UserID);
            }
        }

        //Delegates and Events
        public static delUserInfo NewUser
        {
            // The handler is static, so one assignment serves every ServerTalk instance.
            set { _UserInfoHandler = value; }
            get { return _UserInfoHandler; }
        }

        public static delServerTalkToServer ServerTalkToServer
        {
            // This static handler receives the messages passed in by SendMessageToServer.
            set { _ServerTalkToServerHandler = value; }
            get { return _ServerTalkToServerHandler; }
        }

        public static delCommand OrderToServer
        {
            // This static command handler is shared by all instances in the same way.
            set { _CommandHandler = value; }
            get { return _CommandHandler; }
        }

        //Methods Server to Client Communiation
        public static void RaiseHostToClient(string UserID, string Message, System.Data.DataSet Data, string identifier)
        {
            // The loop runs under internalLocker, and each callback runs in turn while the lock is
            // held, so registration waits until every callback has returned.
            lock (internalLocker)
            {
                foreach (LinkedTarget hostuser in linkedTargets)
                {
                    // A UserID of "*" sends to every linked target, while any other value sends
                    // only to targets with that exact ID.
                    if (hostuser.UserIDz == UserID || UserID == "*")
                    {
                        if (hostuser.HostToClient != null)
                        {
                            // A client that has gone throws here until RefreshMonitors drops it;
                            // the clients after it are still told.
                            try
                            {
                                // A non-null Message takes precedence and carries the identifier.
                                // Otherwise Data is sent and the identifier is replaced with null.
                                if (Message != null)
                                {
                                    hostuser.HostToClient(new CommsInfo(Message), identifier);
                                }
                                else
                                {
                                    hostuser.HostToClient(new CommsInfo(Data), null);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forwards only the text of the message, together with the sender's ID, to the static
        /// server handler.
        /// </summary>
        public void SendMessageToServer(string UserID, CommsInfo Message)
        {
            _ServerTalkToServerHandler(UserID, Message.Message);
        }
    }
}
