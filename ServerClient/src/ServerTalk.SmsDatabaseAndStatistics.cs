/*
 * Posts form requests to an SMS gateway whose base URL comes from the service settings, and loads
 * the hosts and groups tables from the SQLite file Hosts.db into the cached DS_Main. It also keeps
 * per-day statistics files named yyyyMMdd.db under the Statistics folder, where ping rows, alarm
 * rows and hourly ping aggregates go into per-host tables named by log type plus host id. Each
 * such write registers the host, log type and day in the LogReestr table of DS_LogContent, saved
 * as XML at statSettingsPath. Clients read those tables back by day, list registered dates and
 * drop tables, and ClearOldInStat removes whole day files past a cutoff. The statistics code
 * shares the static _StatisticsConnection, sqliteCommandAux, DS_stat_temp, DS_LogContent and
 * handledStrings, mostly under locker_DT_Stat, and CreateStatistics or CreateFileName must point
 * _StatisticsConnection at a file before it is opened.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;
using System.Data;
using System.Net;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

namespace ServerClient
{
    public partial class ServerTalk : MarshalByRefObject
    {
        /// <summary>
        /// Sends one message through the gateway's sendSms endpoint and returns the raw response
        /// body, which format=json asks to be JSON. Any failure, including a null apikey, sender or
        /// phone that Trim cannot handle, yields an empty string rather than an exception.
        /// </summary>
        public string SendTestSms(string apikey, string sender, string phone, string text)
        {
            // Stays empty unless the whole exchange succeeds, so callers cannot tell a network
            // error from an empty reply.
            string res = "";
            try
            {
                // Each value is percent-encoded, so spaces, ampersands or plus signs in the text
                // cannot split or change the form fields; key, phone and sender are trimmed, but
                // the message text is sent as is, with null sent as empty.
                string data = "format=json&api_key=" + Uri.EscapeDataString(apikey.Trim())
                    + "&phone=" + Uri.EscapeDataString(phone.Trim())
                    + "&sender=" + Uri.EscapeDataString(sender.Trim())
                    + "&text=" + Uri.EscapeDataString(text ?? "");
                UTF8Encoding encoding = new UTF8Encoding();
                byte[] dataBytes = encoding.GetBytes(data);

                // The setting value is joined directly with the endpoint name, so it must end with
                // the path separator; a value ending in a slash gets sendSms appended right after
                // it. Rows.Find looks the setting up by the settings table's primary key.
                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(Get_DS_ServiceSettings_ForServer().Tables[0].Rows.Find("SmsGatewayUrl")["Value"] + "sendSms");
                webReq.Method = "POST";
                webReq.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                // EscapeDataString leaves only ASCII characters, so the UTF-8 byte count equals
                // the string length here; ContentLength must match the bytes written below.
                webReq.ContentLength = dataBytes.Length;
                Stream stream = webReq.GetRequestStream();
                stream.Write(dataBytes, 0, dataBytes.Length);
                // Closing the request stream completes the body before GetResponse is called.
                stream.Close();
                stream.Dispose();

                // GetResponse throws a WebException for error status codes, so a gateway error
                // reply lands in the empty catch and its body is not returned.
                HttpWebResponse webResp = (HttpWebResponse)webReq.GetResponse();
                StreamReader sr = new StreamReader(webResp.GetResponseStream(), Encoding.UTF8);
                res = sr.ReadToEnd().ToString();
                // The body has already been read to the end, so closing the response here loses
                // nothing.
                webResp.Close();
            }
            catch { }
            return res;
        }

        /// <summary>
        /// Posts only the API key to the gateway's getUserInfo endpoint and returns the raw
        /// response body unparsed, or an empty string on any failure; unlike SendTestSms the key is
        /// not trimmed, and null is sent as an empty value.
        /// </summary>
        public string GetSmsBalance(string apikey)
        {
            string res = "";
            try
            {
                string data = "format=json&api_key=" + Uri.EscapeDataString(apikey ?? "");
                UTF8Encoding encoding = new UTF8Encoding();
                byte[] dataBytes = encoding.GetBytes(data);

                // Uses the same base URL setting as SendTestSms, so both endpoints move together
                // when that setting changes.
                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(Get_DS_ServiceSettings_ForServer().Tables[0].Rows.Find("SmsGatewayUrl")["Value"] + "getUserInfo");
                webReq.Method = "POST";
                webReq.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                webReq.ContentLength = dataBytes.Length;
                Stream stream = webReq.GetRequestStream();
                stream.Write(dataBytes, 0, dataBytes.Length);
                stream.Close();
                stream.Dispose();

                HttpWebResponse webResp = (HttpWebResponse)webReq.GetResponse();
                StreamReader sr = new StreamReader(webResp.GetResponseStream(), Encoding.UTF8);
                res = sr.ReadToEnd().ToString();
                webResp.Close();
            }
            catch { }
            return res;
        }

        /// <summary>
        /// Defines the typed in-memory schema of the Hosts table in DS_Main before the adapter
        /// fills it; Fill matches database columns to these by name, so the types given here are
        /// the .NET types the rest of the code reads. DS_Main must already exist when this runs.
        /// </summary>
        static void InitializeHostsDataset()
        {
            DataTable table = new DataTable();
            table.TableName = "Hosts";
            table.Columns.Add("Id", typeof(Int64));
            table.Columns.Add("GroupTopId", typeof(Int64));
            table.Columns.Add("Enabled", typeof(Int32));
            table.Columns.Add("Name", typeof(String));
            table.Columns.Add("Description", typeof(String));
            table.Columns.Add("IpAddress", typeof(String));
            table.Columns.Add("AlarmOnExecute", typeof(String));
            table.Columns.Add("AlarmOnExecuteParameters", typeof(String));
            table.Columns.Add("AlarmOffExecute", typeof(String));
            table.Columns.Add("AlarmOffExecuteParameters", typeof(String));
            table.Columns.Add("ListTypeOfEmailRecepients", typeof(Int32));
            table.Columns.Add("LocalListEmailRecepients", typeof(String));
            table.Columns.Add("ListTypeOfNetworkRecepients", typeof(Int32));
            table.Columns.Add("LocalListNetworkRecepients", typeof(String));
            table.Columns.Add("ListTypeOfSmsRecepients", typeof(Int32));
            table.Columns.Add("LocalListSmsRecepients", typeof(String));

            table.Columns.Add("AlarmOnEmailNotification", typeof(Int32));
            table.Columns.Add("AlarmOffEmailNotification", typeof(Int32));
            table.Columns.Add("AlarmOnSoundNotification", typeof(Int32));
            table.Columns.Add("AlarmOffSoundNotification", typeof(Int32));
            table.Columns.Add("AlarmOnTrayNotification", typeof(Int32));
            table.Columns.Add("AlarmOffTrayNotification", typeof(Int32));
            table.Columns.Add("AlarmOnNetworkNotification", typeof(Int32));
            table.Columns.Add("AlarmOffNetworkNotification", typeof(Int32));
            table.Columns.Add("AlarmOnSmsNotification", typeof(Int32));
            table.Columns.Add("AlarmOffSmsNotification", typeof(Int32));

            table.Columns.Add("PingSize", typeof(Int32));
            table.Columns.Add("PingTTL", typeof(Int32));
            table.Columns.Add("PingTimeout", typeof(Int32));
            table.Columns.Add("PingInterval", typeof(Int32));
            table.Columns.Add("PingAttemptsBeforeAlarmOn", typeof(Int32));
            table.Columns.Add("PingAttemptsBeforeAlarmOff", typeof(Int32));
            table.Columns.Add("AlarmLog", typeof(Int32));
            table.Columns.Add("AlarmStatistics", typeof(Int32));
            table.Columns.Add("PingLog", typeof(Int32));
            table.Columns.Add("PingStatistics", typeof(Int32));

            table.Columns.Add("AlarmOnNotificationsDelay", typeof(Int32));
            table.Columns.Add("PingDonotFragment", typeof(Int32));
            table.Columns.Add("AlarmOnPingResponseMore", typeof(Int32));
            table.Columns.Add("AlarmOnPingResponseValue", typeof(Int32));

            table.Columns.Add("UseScheduler", typeof(Int32));

            table.Columns.Add("statusSunday", typeof(Int32));
            table.Columns.Add("statusMonday", typeof(Int32));
            table.Columns.Add("statusTuesday", typeof(Int32));
            table.Columns.Add("statusWednesday", typeof(Int32));
            table.Columns.Add("statusThursday", typeof(Int32));
            table.Columns.Add("statusFriday", typeof(Int32));
            table.Columns.Add("statusSaturday", typeof(Int32));
            table.Columns.Add("useRange2", typeof(Int32));
            table.Columns.Add("useRange3", typeof(Int32));
            table.Columns.Add("useRange4", typeof(Int32));
            table.Columns.Add("useRange5", typeof(Int32));
            table.Columns.Add("useRange6", typeof(Int32));

            // The six range pairs are 64-bit integers; ranges 2 to 6 each have a useRange switch
            // above, while range1 has none in this schema.
            table.Columns.Add("range1_1", typeof(Int64));
            table.Columns.Add("range1_2", typeof(Int64));
            table.Columns.Add("range2_1", typeof(Int64));
            table.Columns.Add("range2_2", typeof(Int64));
            table.Columns.Add("range3_1", typeof(Int64));
            table.Columns.Add("range3_2", typeof(Int64));
            table.Columns.Add("range4_1", typeof(Int64));
            table.Columns.Add("range4_2", typeof(Int64));
            table.Columns.Add("range5_1", typeof(Int64));
            table.Columns.Add("range5_2", typeof(Int64));
            table.Columns.Add("range6_1", typeof(Int64));
            table.Columns.Add("range6_2", typeof(Int64));

            // primary key
            DataColumn[] pk = new DataColumn[1];
            // Column 0 is Id because it was added first; as primary key it lets Rows.Find look
            // hosts up by Id, and AutoIncrement gives rows added in memory an Id without one being
            // set.
            pk[0] = table.Columns[0];
            pk[0].AutoIncrement = true;
            table.PrimaryKey = pk;
            DS_Main.Tables.Add(table);
        } // end InitializeHostsDataset

        /// <summary>
        /// Defines the Groups schema the same way, with TopId linking a group to its parent group.
        /// </summary>
        static void InitializeGroupsDataset()
        {
            DataTable table = new DataTable();
            table.TableName = "Groups";
            table.Columns.Add("Id", typeof(Int64));
            table.Columns.Add("TopId", typeof(Int64));
            table.Columns.Add("Enabled", typeof(Int32));
            table.Columns.Add("SortIndex", typeof(Int32));
            table.Columns.Add("Name", typeof(String));
            table.Columns.Add("Description", typeof(String));
            table.Columns.Add("GenerateAlarmEvents", typeof(Int32));
            table.Columns.Add("GenerateAlarmEventValue", typeof(Int32));
            table.Columns.Add("AlarmOnExecute", typeof(String));
            table.Columns.Add("AlarmOnExecuteParameters", typeof(String));
            table.Columns.Add("AlarmOffExecute", typeof(String));
            table.Columns.Add("AlarmOffExecuteParameters", typeof(String));
            table.Columns.Add("ListTypeOfEmailRecepients", typeof(Int32));
            table.Columns.Add("LocalListEmailRecepients", typeof(String));
            table.Columns.Add("ListTypeOfNetworkRecepients", typeof(Int32));
            table.Columns.Add("LocalListNetworkRecepients", typeof(String));
            table.Columns.Add("ListTypeOfSmsRecepients", typeof(Int32));
            table.Columns.Add("LocalListSmsRecepients", typeof(String));

            table.Columns.Add("AlarmOnEmailNotification", typeof(Int32));
            table.Columns.Add("AlarmOffEmailNotification", typeof(Int32));
            table.Columns.Add("AlarmOnSoundNotification", typeof(Int32));
            table.Columns.Add("AlarmOffSoundNotification", typeof(Int32));
            table.Columns.Add("AlarmOnTrayNotification", typeof(Int32));
            table.Columns.Add("AlarmOffTrayNotification", typeof(Int32));
            table.Columns.Add("AlarmOnNetworkNotification", typeof(Int32));
            table.Columns.Add("AlarmOffNetworkNotification", typeof(Int32));
            table.Columns.Add("AlarmOnSmsNotification", typeof(Int32));
            table.Columns.Add("AlarmOffSmsNotification", typeof(Int32));
            
            // primary key
            DataColumn[] pk2 = new DataColumn[1];
            // As for Hosts, the primary key on Id supports Rows.Find and in-memory inserts.
            pk2[0] = table.Columns[0];
            pk2[0].AutoIncrement = true;
            table.PrimaryKey = pk2;
            DS_Main.Tables.Add(table);
        } // end InitializeGroupsDataset

        /// <summary>
        /// Returns the cached DS_Main and builds it only when it is null or a reload is asked for.
        /// Building ensures the database file and tables, defines the schemas, sets up the adapters
        /// and fills both tables from Hosts.db. Calls without reload return the same instance, so
        /// edits to it are seen by every holder.
        /// </summary>
        private static DataSet InitializeDataSetAndDataAdapter(bool reloadDataset)
        {

            try
            {
                if (reloadDataset)
                {
                    // The old set is only let go, not cleared: a command handler or the poll on
                    // another thread may still be reading the copy it was handed.
                    DS_Main = null;
                }

                if (DS_Main == null)
                {
                    DS_Main = new DataSet();

                    // Must come first: it assigns _HostsConnection, which everything below uses,
                    // and guarantees that both select statements find their tables.
                    CreateHostsIfNotExisting();
                    // Opened once so both fills share one open, instead of each adapter opening
                    // and closing the connection itself.
                    _HostsConnection.Open();
                    // sqliteCommandMain stays bound to _HostsConnection, which is closed again
                    // before returning, so whoever uses the command must open the connection
                    // first.
                    sqliteCommandMain = _HostsConnection.CreateCommand();

                    // The typed schemas must exist before Fill; otherwise Fill would create the
                    // tables with types taken from the database.
                    InitializeHostsDataset();
                    InitializeGroupsDataset();

                    string hostsSqlString = "select * from Hosts";
                    string groupsSqlString = "select * from Groups";

                    _HostsAdapter = new SQLiteDataAdapter(hostsSqlString, _HostsConnection);
                    // The command builder derives insert, update and delete commands from the
                    // select, so a later Update on the adapter can write DS_Main changes back;
                    // update and delete need the Id primary key.
                    _HostsCommandBuilder = new SQLiteCommandBuilder(_HostsAdapter);

                    _GroupsAdapter = new SQLiteDataAdapter(groupsSqlString, _HostsConnection);
                    _GroupsCommandBuilder = new SQLiteCommandBuilder(_GroupsAdapter);

                    // The table names given to Fill match those set in the schema methods, so rows
                    // go into the typed tables.
                    _HostsAdapter.Fill(DS_Main, "Hosts");
                    _GroupsAdapter.Fill(DS_Main, "Groups");
                    _HostsConnection.Close();

                    // Marks every loaded row unchanged, so a later adapter Update sends only edits
                    // made after loading.
                    DS_Main.AcceptChanges();
                }

            }
            catch (Exception e)
            {
                // A half-built set would stay and be handed out; the next call builds it anew.
                DS_Main = null;
                throw e;
            }

            return DS_Main;
        } // end of InitializeDataSetAndDataAdapter

        /// <summary>
        /// Points _StatisticsConnection at the database file for date dt, named yyyyMMdd.db under
        /// Statistics; New=False means a missing file is not created here.
        /// </summary>
        private static void CreateFileName(DateTime dt)
        {
            // yyyyMMdd gives eight digits, year first, so day files sort in date order and their
            // names compare as numbers, which ClearOldInStat depends on.
            string hosts = dt.ToString("yyyyMMdd") + ".db";
            try
            {
                _StatisticsConnection = new SQLiteConnection("Data Source=" + _dbPath + "\\Statistics\\" + hosts + ";Version=3;New=False;Compress=True;");
                // Opening and closing at once only probes that the file exists; a swallowed
                // FileNotFoundException leaves the connection pointed at the missing file, so the
                // caller's own Open decides what happens next.
                _StatisticsConnection.Open();
                _StatisticsConnection.Close();
            }
            catch (System.IO.FileNotFoundException)
            {
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// Points _StatisticsConnection at today's file and creates it when opening fails with
        /// FileNotFoundException; _StatisticsConnection is left closed, so callers must open it.
        /// </summary>
        private static void CreateStatistics()
        {
            // Uses the current local date, so writes after midnight go to a new file and start new
            // tables there.
            string hosts = System.DateTime.Now.ToString("yyyyMMdd") + ".db";
            try
            {
                _StatisticsConnection = new SQLiteConnection("Data Source=" + _dbPath + "\\Statistics\\" + hosts + ";Version=3;New=False;Compress=True;");
                // Only a FileNotFoundException from this probe leads to creating the file; any
                // other failure goes straight to the caller.
                _StatisticsConnection.Open();
                _StatisticsConnection.Close();
            }
            catch (System.IO.FileNotFoundException)
            {
                try
                {
                    // Opening with New=True creates the day file; the connection is then rebuilt
                    // with the same New=False string as the probe, ready for callers to open.
                    _StatisticsConnection = new SQLiteConnection("Data Source=" + _dbPath + "\\Statistics\\" + hosts + ";Version=3;New=True;Compress=True;");
                    _StatisticsConnection.Open();
                    _StatisticsConnection.Close();
                    _StatisticsConnection = new SQLiteConnection("Data Source=" + _dbPath + "\\Statistics\\" + hosts + ";Version=3;New=False;Compress=True;");
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
        }
        /// <summary>
        /// Points _HostsConnection at the hosts database Hosts.db in the DB folder and creates the
        /// file and its folder, Hosts and Groups tables when they are missing; _HostsConnection is
        /// left closed.
        /// </summary>
        private static void CreateHostsIfNotExisting()
        {
            // CreateDirectory does nothing when the folder already exists, so this runs unchanged
            // on each call.
            Directory.CreateDirectory(_dbPath);
            // SQLite creates Hosts.db on the Open below when the file is missing.
            _HostsConnection = new SQLiteConnection("Data Source=" + _dbPath + "\\Hosts.db;Version=3;");
            _HostsConnection.Open();
            SQLiteCommand command = _HostsConnection.CreateCommand();
            // Index 0 of each names array is skipped because Id is declared here as integer
            // primary key, so each array has to start with Id or its first real column would go
            // missing; the other columns are declared without a type.
            command.CommandText = "create table if not exists Hosts (Id integer primary key, " + string.Join(", ", HostsColumnNames, 1, HostsColumnNames.Length - 1) + ");"
                + "create table if not exists Groups (Id integer primary key, " + string.Join(", ", GroupsColumnNames, 1, GroupsColumnNames.Length - 1) + ");"
                // The tree of groups hangs from one root group (TopId -1), which a new database gets.
                + "insert into Groups (" + string.Join(", ", GroupsColumnNames) + ") select " + string.Join(", ", System.Array.ConvertAll(GroupsColumnNames,
                    c => c == "TopId" ? "-1" : c == "Enabled" ? "1" : c == "Name" ? "@Name" : c == "Description" || c.Contains("Execute") || c.StartsWith("LocalList") ? "''" : "0"))
                + " where not exists (select 1 from Groups);";
            // The seed insert lists every Groups column, Id included, and maps TopId to -1,
            // Enabled to 1, Name to this parameter, Description and every Execute or LocalList
            // column to an empty string and all others to 0, so the root group gets Id 0. The
            // where-not-exists guard makes it insert only into an empty Groups table.
            command.Parameters.AddWithValue("@Name", "Hosts");
            // One call runs all three statements in order, so both tables exist before the seed
            // insert reads Groups.
            command.ExecuteNonQuery();
            _HostsConnection.Close();
        }
        /// <summary>
        /// Accepts only non-empty names of letters, digits and underscores, since table names are
        /// pasted into the SQL text rather than passed as parameters; PingLog12 passes, while a
        /// name with a space, semicolon or quote fails. char.IsLetterOrDigit also accepts non-ASCII
        /// letters.
        /// </summary>
        private static bool IsSafeTableName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            foreach (char ch in name)
            {
                if (!char.IsLetterOrDigit(ch) && ch != '_')
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Moves queued log rows from statTable into today's statistics file in one transaction and
        /// then removes them from statTable; on any failure the transaction is rolled back and the
        /// rows are kept for a later call. Rows whose LogType is neither PingLog nor AlarmLog are
        /// deleted without being written.
        /// </summary>
        public static void UpdateLogTable(ref DataTable statTable)
        {
            string statTableName;
            string sComm;
            lock (locker_DT_Stat)
            {
                // Accepting first makes every row Unchanged, so dr.Delete below only marks rows
                // Deleted instead of removing Added rows from the collection during the foreach,
                // and RejectChanges can bring them all back.
                statTable.AcceptChanges();
                // Creates today's file if needed; the transaction below then covers every insert
                // and table creation of this batch.
                CreateStatistics();
                _StatisticsConnection.Open();

                // Start a local transaction
                SQLiteTransaction sqlTrans = _StatisticsConnection.BeginTransaction();
                try
                {
                    foreach (DataRow dr in statTable.Rows)
                    {
                        if (dr["LogType"].ToString() == "PingLog")
                        {
                            // One table per host and log type, such as PingLog7 for HostID 7; the
                            // name comes from row data and is pasted into the SQL text.
                            statTableName = "PingLog" + dr["HostID"].ToString();
                            sComm = "INSERT INTO " + statTableName
                                     + " VALUES(@DateTimeString, @DateTime, @PingResponse, @PingSuccess);";
                            sqliteCommandAux.CommandText = sComm;
                            sqliteCommandAux.Connection = _StatisticsConnection;
                            // The shared command keeps its parameters between uses, so they are
                            // cleared before this row's values are added; every value is stored as
                            // text.
                            sqliteCommandAux.Parameters.Clear();
                            sqliteCommandAux.Parameters.AddWithValue("@DateTimeString", dr["DateTimeString"].ToString());
                            sqliteCommandAux.Parameters.AddWithValue("@DateTime", dr["DateTime"].ToString());
                            sqliteCommandAux.Parameters.AddWithValue("@PingResponse", dr["PingResponse"].ToString());
                            sqliteCommandAux.Parameters.AddWithValue("@PingSuccess", dr["PingSuccess"].ToString());
                            try
                            {
                                // The first insert into a host's table fails when that table does
                                // not yet exist in today's file.
                                sqliteCommandAux.ExecuteNonQuery();
                            }
                            catch
                            {
                                // The retry insert below reuses the parameters already set, so
                                // only the command text changes. SQLite does not enforce the char
                                // lengths. If the create also fails, the outer catch rolls back
                                // the whole batch.
                                sComm = "CREATE TABLE " + statTableName + " (DateTimeString char[8], DateTime char[50], PingResponse char[100], PingSuccess char[5]);";
                                sqliteCommandAux.CommandText = sComm;
                                sqliteCommandAux.Connection = _StatisticsConnection;
                                sqliteCommandAux.ExecuteNonQuery();

                                sComm = "INSERT INTO " + statTableName
                                     + " VALUES(@DateTimeString, @DateTime, @PingResponse, @PingSuccess);";
                                sqliteCommandAux.CommandText = sComm;
                                sqliteCommandAux.Connection = _StatisticsConnection;
                                sqliteCommandAux.ExecuteNonQuery();
                            }
                            // Registers the host and log type for today in LogReestr; the lock is
                            // already held, and taking the same lock again on the same thread does
                            // not block.
                            UpdateLogContent(dr["HostID"].ToString(), "PingLog");
                        }
                        if (dr["LogType"].ToString() == "AlarmLog")
                        {
                            // Same pattern as the ping branch, with the alarm type and description
                            // as the last two columns of AlarmLog tables.
                            statTableName = "AlarmLog" + dr["HostID"].ToString();
                            sComm = "INSERT INTO " + statTableName
                                     + " VALUES(@DateTimeString, @DateTime, @AlarmType, @AlarmDescription);";
                            sqliteCommandAux.CommandText = sComm;
                            sqliteCommandAux.Connection = _StatisticsConnection;
                            sqliteCommandAux.Parameters.Clear();
                            sqliteCommandAux.Parameters.AddWithValue("@DateTimeString", dr["DateTimeString"].ToString());
                            sqliteCommandAux.Parameters.AddWithValue("@DateTime", dr["DateTime"].ToString());
                            sqliteCommandAux.Parameters.AddWithValue("@AlarmType", dr["AlarmType"].ToString());
                            sqliteCommandAux.Parameters.AddWithValue("@AlarmDescription", dr["AlarmDescription"].ToString());
                            try
                            {
                                sqliteCommandAux.ExecuteNonQuery();
                            }
                            catch
                            {
                                sComm = "CREATE TABLE " + statTableName + " (DateTimeString char[8], DateTime char[50], AlarmType char[3], AlarmDescription char[100]);";
                                sqliteCommandAux.CommandText = sComm;
                                sqliteCommandAux.Connection = _StatisticsConnection;
                                sqliteCommandAux.ExecuteNonQuery();

                                sComm = "INSERT INTO " + statTableName
                                    + " VALUES(@DateTimeString, @DateTime, @AlarmType, @AlarmDescription);";
                                sqliteCommandAux.CommandText = sComm;
                                sqliteCommandAux.Connection = _StatisticsConnection;
                                sqliteCommandAux.ExecuteNonQuery();
                            }
                            UpdateLogContent(dr["HostID"].ToString(), "AlarmLog");
                        }
                        // Marks the row Deleted; the AcceptChanges after the commit then removes
                        // it for good.
                        dr.Delete();
                    }
                    if (sqlTrans != null)
                    {
                        sqlTrans.Commit();
                    }
                    // Only after a successful commit are the written rows removed from statTable.
                    statTable.AcceptChanges();
                    _StatisticsConnection.Close();
                }
                catch
                {
                    if (sqlTrans != null)
                    {
                        sqlTrans.Rollback();
                    }
                    // Restores the rows deleted in this pass; the exception is swallowed, so
                    // callers see no failure and the rows stay queued.
                    statTable.RejectChanges();
                    _StatisticsConnection.Close();
                }
                finally
                {
                    // ALWAYS dispose the transaction
                    if (sqlTrans != null) sqlTrans.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads a whole table, such as PingLog7, from the day file for dt and returns it, or null
        /// when the name fails IsSafeTableName, the file or table is missing, or any other error
        /// occurs.
        /// </summary>
        public DataTable GetStatTable(string tableName, DateTime dt)
        {
            lock (locker_DT_Stat)
            {
                // DS_stat_temp is shared with UpdatePingStatistic, and both use it only under
                // locker_DT_Stat, so replacing it here does not disturb a running update.
                DataSet tempSet = DS_stat_temp = new DataSet();
                try
                {
                    // The caller's name is checked before it is pasted into the select.
                    if (!IsSafeTableName(tableName))
                    {
                        return null;
                    }
                    // Targets the file for the requested day, not today; an Open failure on a
                    // missing file ends in the catch and returns null.
                    CreateFileName(dt);
                    _StatisticsConnection.Open();
                    SQLiteDataAdapter da = new SQLiteDataAdapter("select * from " + tableName, _StatisticsConnection);
                    DS_stat_temp.Clear();
                    // Fill adds the named table as the only table of the fresh set, so Tables[0]
                    // below is that table.
                    da.Fill(DS_stat_temp, tableName);
                    _StatisticsConnection.Close();

                    if (DS_stat_temp.Tables[0] != null)
                    {
                        return DS_stat_temp.Tables[0];
                    }
                    else
                    {
                        return null;
                    }
                }
                catch
                {
                    return null;
                }
                finally
                {
                    if (tempSet != null)
                    {
                        tempSet.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stored Date values for one host and log type; the same list instance queuedStrings is
        /// cleared and reused on every call.
        /// </summary>
        public List<string> GetDateList(string id, string logtype)
        {
            lock (locker_DT_Stat)
            {
                try
                {
                    queuedStrings.Clear();
                    // Date holds DateTime.ToBinary values as text, so turning an entry back into a
                    // date takes parsing it as a long and DateTime.FromBinary; one entry comes
                    // back per registered day.
                    foreach (DataRow dr in DS_LogContent.Tables[0].Rows)
                    {
                        if ((dr["Id"].ToString() == id)
                            && (dr["LogType"].ToString() == logtype))
                        {
                            queuedStrings.Add(dr["Date"].ToString());
                        }
                    }
                    // Returns the shared list itself, so a caller that keeps it sees it cleared
                    // and refilled by the next call.
                    return queuedStrings;
                }
                catch
                {
                    // A DS_LogContent that is still null, or has no table, throws above and ends
                    // here with null.
                    return null;
                }
            }
        }

        /// <summary>
        /// Merges one sample per host from drArr into that host's row for the current hour and day
        /// in its PingStatistics table in today's file, all in one transaction. Each drArr row
        /// needs Id, MinimalPingResponse, AveragePingResponse, MaximalPingResponse and LostPackets.
        /// </summary>
        public static void UpdatePingStatistic(DataTable drArr)
        {
            #region updating ping statistics
            SQLiteDataAdapter da;

            string tableName;
            string sComma;
            DataRow[] resultRow = null;
            string query;

            {
                lock (locker_DT_Stat)
                {
                    CreateStatistics();
                    _StatisticsConnection.Open();

                    // Start a local transaction
                    SQLiteTransaction sqlTrans = _StatisticsConnection.BeginTransaction();

                    try
                    {
                        foreach (DataRow dr in drArr.Rows)
                        {
                            // One aggregate table per host, such as PingStatistics7, holding one
                            // row per day and hour.
                            tableName = "PingStatistics" + dr["Id"].ToString();
                            try
                            {
                                da = new SQLiteDataAdapter("SELECT * FROM " + tableName, _StatisticsConnection);
                                SQLiteCommandBuilder cb = new SQLiteCommandBuilder(da);
                                // Reset drops the previous table and its schema, so after Fill
                                // this host's table is the only one, Tables[0].
                                DS_stat_temp.Reset();
                                da.Fill(DS_stat_temp, tableName);

                                if (DS_stat_temp.Tables[0] != null)
                                {
                                    // Matches the row whose Type is the current two-digit hour on
                                    // the 24-hour clock and whose DateTimeString is today's
                                    // yyyyMMdd.
                                    query =
                                        "Type IN ('"
                                        + DateTime.Now.ToString("HH")
                                        + "') AND DateTimeString IN ('" +
                                        DateTime.Now.Year.ToString("D4") +
                                        DateTime.Now.Month.ToString("D2") +
                                        DateTime.Now.Day.ToString("D2") +
                                        "')";

                                    resultRow = DS_stat_temp.Tables[0].Select(query);

                                    if (resultRow.Length != 0)
                                    {
                                        // A row with Count 0 is the placeholder inserted below;
                                        // the first sample with a real minimum, anything but -1,
                                        // replaces all its values and sets Count to 1.
                                        if (int.Parse(resultRow[0]["Count"].ToString()) == 0 && int.Parse(dr["MinimalPingResponse"].ToString()) != -1)
                                        {
                                            resultRow[0]["MinPing"] = dr["MinimalPingResponse"];
                                            resultRow[0]["AveragePing"] = dr["AveragePingResponse"];
                                            resultRow[0]["MaxPing"] = dr["MaximalPingResponse"];
                                            resultRow[0]["LostPackets"] = dr["LostPackets"];
                                            resultRow[0]["Count"] = 1;
                                        }
                                        else
                                        {
                                            // Otherwise values are merged: MinPing -1 takes the
                                            // new minimum, a lower minimum replaces it, MaxPing
                                            // only grows, AveragePing and LostPackets take the
                                            // latest sample, and Count is left as is. MinPing 12
                                            // and MaxPing 40 with a sample of 9, 20, 35 and 1 give
                                            // MinPing 9, AveragePing 20, MaxPing 40, LostPackets
                                            // 1.
                                            if (int.Parse(resultRow[0]["MinPing"].ToString()) == -1)
                                            {
                                                resultRow[0]["MinPing"] = int.Parse(dr["MinimalPingResponse"].ToString());
                                            }
                                            if (int.Parse(dr["MinimalPingResponse"].ToString()) < int.Parse(resultRow[0]["MinPing"].ToString()))
                                            {
                                                resultRow[0]["MinPing"] = int.Parse(dr["MinimalPingResponse"].ToString());
                                            }
                                            resultRow[0]["AveragePing"] = int.Parse(dr["AveragePingResponse"].ToString());
                                            if (int.Parse(dr["MaximalPingResponse"].ToString()) > int.Parse(resultRow[0]["MaxPing"].ToString()))
                                            {
                                                resultRow[0]["MaxPing"] = int.Parse(dr["MaximalPingResponse"].ToString());
                                            }
                                            resultRow[0]["LostPackets"] = int.Parse(dr["LostPackets"].ToString());
                                        }
                                        // The command builder's update writes the changed row
                                        // back, matched by its Id primary key.
                                        da.Update(DS_stat_temp, tableName);
                                    }
                                    else
                                    {
                                        // A new hour gets a placeholder row with Id one above the
                                        // row count, -1 for every ping value and Count 0, so this
                                        // sample is stored only by the next call for the host;
                                        // with three earlier rows the new Id is 4.
                                        string id = (DS_stat_temp.Tables[0].Rows.Count + 1).ToString();
                                        sComma = "INSERT INTO " + tableName + " VALUES (" + id + ",'" + DateTime.Now.Year.ToString("D4") + DateTime.Now.Month.ToString("D2") + DateTime.Now.Day.ToString("D2") + "','" + DateTime.Now.ToString("HH") + "',-1,-1,-1,-1,0);";
                                        sqliteCommandAux.CommandText = sComma;
                                        sqliteCommandAux.Connection = _StatisticsConnection;
                                        sqliteCommandAux.ExecuteNonQuery();
                                    }
                                }
                            }
                            catch
                            {
                                // Reached when the table is missing from today's file or any step
                                // above fails; the table is created and seeded with this sample as
                                // Id 1 and Count 1. If the table already exists, the create throws
                                // and the outer catch rolls back every host of this batch.
                                sComma = "CREATE TABLE " + tableName + " (Id integer primary key, DateTimeString char[8], Type char[6], MinPing integer, AveragePing integer, MaxPing integer, LostPackets integer, Count integer);";
                                sqliteCommandAux.CommandText = sComma;
                                sqliteCommandAux.Connection = _StatisticsConnection;
                                sqliteCommandAux.ExecuteNonQuery();

                                sComma = "INSERT INTO " + tableName + " VALUES (1,'" +

                                    DateTime.Now.Year.ToString("D4") +
                                    DateTime.Now.Month.ToString("D2") +
                                    DateTime.Now.Day.ToString("D2") +

                                "','" + DateTime.Now.ToString("HH") + "',"
                                    + dr["MinimalPingResponse"] + ","
                                    + dr["AveragePingResponse"] + ","
                                    + dr["MaximalPingResponse"] + ","
                                    + dr["LostPackets"] + ",1);";
                                sqliteCommandAux.CommandText = sComma;
                                sqliteCommandAux.Connection = _StatisticsConnection;
                                sqliteCommandAux.ExecuteNonQuery();
                            }
                            // Registers the host's PingStatistics for today; reached only when
                            // this host's write did not throw.
                            UpdateLogContent(dr["Id"].ToString(), "PingStatistics");
                        }
                        if (sqlTrans != null)
                        {
                            sqlTrans.Commit();
                        }
                        DS_LogContent.AcceptChanges();
                    }
                    catch
                    {
                        if (sqlTrans != null)
                        {
                            sqlTrans.Rollback();
                        }
                        // Any failure drops the whole batch for every host, and the exception is
                        // swallowed.
                        DS_LogContent.RejectChanges();
                    }
                    finally
                    {
                        // ALWAYS dispose the transaction
                        if (sqlTrans != null) sqlTrans.Dispose();
                    }
                    // Closed after the finally, so the connection is closed on both the commit and
                    // the rollback path.
                    _StatisticsConnection.Close();
                }
            }
            #endregion
        }
        /// <summary>
        /// Records in LogReestr that id has logType data today, adding at most one row per host,
        /// type and day, and saves the whole registry to statSettingsPath after each new row.
        /// </summary>
        public static void UpdateLogContent(string id, string logType)
        {
            lock (locker_DT_Stat)
            {
                // handledStrings caches keys already handled, made from id plus log type, so later calls skip
                // the scan and the file write; the key has no date, so the cache has to be cleared
                // when entries go away or the day changes.
                foreach (string i in handledStrings)
                {
                    if (i == id + logType)
                    {
                        return;
                    }
                }
                // The key is cached before the registry is checked, so the scan runs once per host
                // and type until the cache is cleared; for id 7 and PingLog the key is 7PingLog.
                handledStrings.Add(id + logType);
                // The registry loads on first use; a missing or unreadable file is replaced by an
                // empty LogReestr table, which is written out at once.
                if (DS_LogContent == null)
                {
                    DS_LogContent = new DataSet();
                    try
                    {
                        DS_LogContent.ReadXml(statSettingsPath);
                    }
                    catch
                    {
                        DataTable logTable = new DataTable();
                        logTable.TableName = "LogReestr";
                        logTable.Columns.Add("Id", typeof(String));
                        logTable.Columns.Add("LogType", typeof(String));
                        logTable.Columns.Add("DateString", typeof(String));
                        logTable.Columns.Add("Date", typeof(String));
                        DS_LogContent.Tables.Add(logTable);
                        DS_LogContent.WriteXml(statSettingsPath);
                    }
                    DS_LogContent.AcceptChanges();
                }
                foreach (DataRow dr in DS_LogContent.Tables[0].Rows)
                {
                    if ((dr["Id"].ToString() == id)
                    && (dr["LogType"].ToString() == logType))
                    {
                        // A row for an earlier day does not count; only today's DateString ends
                        // the call without adding a row.
                        if (dr["DateString"].ToString() == System.DateTime.Now.ToString("yyyyMMdd"))
                        {
                            return;
                        }
                    }
                }
                DataRow newRow = DS_LogContent.Tables[0].NewRow();
                newRow["Id"] = id;
                newRow["LogType"] = logType;
                newRow["DateString"] = System.DateTime.Now.ToString("yyyyMMdd");
                // Date holds the full local time as DateTime.ToBinary text, which GetDateList
                // hands out, while DateString holds the day used for matching and pruning.
                newRow["Date"] = System.DateTime.Now.ToBinary().ToString();
                DS_LogContent.Tables[0].Rows.Add(newRow);
                DS_LogContent.AcceptChanges();
                // Rewriting the file on each new row keeps it in step with memory.
                DS_LogContent.WriteXml(statSettingsPath);
            }
        }
        /// <summary>
        /// Deletes day files in Statistics older than numOfDays days, plus the registry rows for
        /// those days; for numOfDays 30 the cutoff is the day 30 days back, whose file is kept
        /// while older ones go.
        /// </summary>
        public static void ClearOldInStat(int numOfDays)
        {
            int value;
            DateTime scanDate = DateTime.Now - TimeSpan.FromDays(numOfDays);
            // yyyyMMdd as an integer orders like the date, so a plain less-than finds older days.
            int maxDateNumber = int.Parse(scanDate.ToString("yyyyMMdd"));
            DirectoryInfo di = new DirectoryInfo(_dbPath + "\\Statistics");
            FileInfo[] fi = di.GetFiles();
            foreach (FileInfo i in fi)
            {
                if (i.Extension == ".db")
                {
                    // Only .db files with a numeric name are considered; any other name is
                    // skipped.
                    if (int.TryParse(i.Name.ToString().Replace(".db", ""), out value))
                    {
                        if (int.Parse(i.Name.ToString().Replace(".db", "")) < maxDateNumber)
                        {
                            i.Delete();
                        }
                    }
                }
            }
            // Clearing the cache makes UpdateLogContent look at the registry again, so hosts whose
            // rows are removed below get registered anew when they next log.
            handledStrings.Clear();
            lock (locker_DT_Stat)
            {
                // Registry rows are Unchanged after the AcceptChanges calls elsewhere in this
                // file, so Delete only marks them and the foreach is not disturbed; AcceptChanges
                // then removes them before saving.
                foreach (DataRow dr in DS_LogContent.Tables[0].Rows)
                {
                    // A DateString that is not numeric makes int.Parse throw out of this method.
                    if (int.Parse(dr["DateString"].ToString()) < maxDateNumber)
                    {
                        dr.Delete();
                    }
                }
                DS_LogContent.AcceptChanges();
                DS_LogContent.WriteXml(statSettingsPath);
            }
        }
        /// <summary>
        /// Drops one client-chosen log table for day dt, or with id * every table of logType
        /// registered for that day, and removes the matching registry rows. Table drops and
        /// registry edits are undone together on failure, and errors are swallowed.
        /// </summary>
        public void ClearFromClient(string logType, string id, DateTime dt)
        {
            string tname = null;
            string commS = null;

            lock (locker_DT_Stat)
            {
                SQLiteTransaction sqlTrans;
                // Accepting pending registry changes first makes RejectChanges below undo only
                // this call's deletions, and makes Delete mark rows in place so the index loops
                // are not shifted.
                DS_LogContent.Tables[0].AcceptChanges();
                // Targets the file for dt, not today's.
                CreateFileName(dt);
                _StatisticsConnection.Open();
                if (id != "*")
                {
                    sqlTrans = _StatisticsConnection.BeginTransaction();
                    try
                    {
                        // PingLog and 7 give PingLog7; the check below rejects any name with
                        // characters other than letters, digits and underscores before the drop
                        // runs.
                        tname = logType + id;
                        commS = "DROP TABLE " + tname + ";";
                        sqliteCommandAux.CommandText = commS;
                        sqliteCommandAux.Connection = _StatisticsConnection;
                        try
                        {
                            if (!IsSafeTableName(tname))
                            {
                                throw new ArgumentException("Invalid table name.");
                            }
                            sqliteCommandAux.ExecuteNonQuery();
                            for (int i = 0;
                                i < DS_LogContent.Tables[0].Rows.Count;
                                i++)
                            {
                                if ((DS_LogContent.Tables[0].Rows[i]["LogType"].ToString() == logType)
                                    && (DS_LogContent.Tables[0].Rows[i]["DateString"].ToString() == dt.ToString("yyyyMMdd"))
                                    && (DS_LogContent.Tables[0].Rows[i]["Id"].ToString() == id))
                                {
                                    // Only the first matching registry row is removed;
                                    // UpdateLogContent adds at most one per host, type and day.
                                    DS_LogContent.Tables[0].Rows[i].Delete();
                                    break;
                                }
                            }
                            // The cache has to be cleared, or UpdateLogContent would skip
                            // registering this host and type for today when new data arrives.
                            handledStrings.Clear();
                            if (sqlTrans != null)
                            {
                                sqlTrans.Commit();
                            }
                            DS_LogContent.Tables[0].AcceptChanges();
                            DS_LogContent.WriteXml(statSettingsPath);
                        }
                        catch (Exception)
                        {
                            if (sqlTrans != null)
                            {
                                sqlTrans.Rollback();
                            }
                            DS_LogContent.Tables[0].RejectChanges();
                        }
                    }
                    finally
                    {
                        // ALWAYS dispose the transaction
                        if (sqlTrans != null) sqlTrans.Dispose();
                    }
                }
                else
                {
                    sqlTrans = _StatisticsConnection.BeginTransaction();
                    try
                    {
                        for (int i = 0;
                            i < DS_LogContent.Tables[0].Rows.Count;
                            i++)
                        {
                            // Only tables registered in LogReestr for this type and day are
                            // dropped; a registered table missing from the file makes its drop
                            // throw and the whole clear roll back.
                            if ((DS_LogContent.Tables[0].Rows[i]["LogType"].ToString() == logType)
                                && (DS_LogContent.Tables[0].Rows[i]["DateString"].ToString() == dt.ToString("yyyyMMdd")))
                            {
                                tname = logType + DS_LogContent.Tables[0].Rows[i]["Id"].ToString();
                                if (!IsSafeTableName(tname))
                                {
                                    throw new ArgumentException("Invalid table name.");
                                }
                                commS = "DROP TABLE " + tname + ";";
                                sqliteCommandAux.CommandText = commS;
                                sqliteCommandAux.Connection = _StatisticsConnection;
                                sqliteCommandAux.ExecuteNonQuery();
                                // Delete marks the row but keeps it in Rows, so after the
                                // increment index i still points at the next row.
                                DS_LogContent.Tables[0].Rows[i].Delete();
                            }
                        }
                        handledStrings.Clear();
                        if (sqlTrans != null)
                        {
                            sqlTrans.Commit();
                        }
                        DS_LogContent.Tables[0].AcceptChanges();
                        DS_LogContent.WriteXml(statSettingsPath);
                    }
                    catch (Exception)
                    {
                        if (sqlTrans != null)
                        {
                            sqlTrans.Rollback();
                        }
                        DS_LogContent.Tables[0].RejectChanges();
                    }
                    finally
                    {
                        // ALWAYS dispose the transaction
                        if (sqlTrans != null) sqlTrans.Dispose();
                    }
                }
                // Closed on both paths; the exception from a failed drop never reaches the caller.
                _StatisticsConnection.Close();
            }
        }
    }
}
