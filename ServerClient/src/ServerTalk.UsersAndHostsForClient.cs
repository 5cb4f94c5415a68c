/*
 * Builds, caches and hands out the two static DataSets that clients read: the user list with its
 * permission flags, loaded from an encrypted XML file, and the hosts-and-groups set, filled from
 * the SQLite hosts database. Each property fills its static field once and afterwards returns the
 * cached object, so later changes to the source are not seen until the field is set back to null.
 * When a build fails, the field is nulled before the error is rethrown, so the next call starts
 * again from scratch. A small helper turns a string into a lowercase hexadecimal MD5 digest.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Text;
using RSA_Lib;

namespace ServerClient
{
    public partial class ServerTalk : MarshalByRefObject
    {
        /// <summary>
        /// Returns the cached users set or, on first use, creates a one-table set named User with
        /// an auto-incrementing Id primary key, the name and password text columns and five Boolean
        /// permission columns, then fills it from the encrypted file at usersPath. If the table
        /// ends up empty, a single Admin row with every permission and an empty password is added
        /// and written back to that file.
        /// </summary>
        private static DataSet _Get_DS_Users
        {
            get
            {
                // Once built, the set is reused by every caller; nothing here reloads the file
                // while DS_Users is non-null.
                if (DS_Users != null)
                    return DS_Users;

                DS_Users = new DataSet(); // this is the Dataset object

                // таблица Users
                DataTable myTableUser = new DataTable();
                myTableUser.TableName = "User";
                myTableUser.Columns.Add("Id", typeof(System.Int64));
                myTableUser.Columns.Add("Name", typeof(System.String));
                myTableUser.Columns.Add("Password", typeof(System.String));
                myTableUser.Columns.Add("StartStopPing", typeof(System.Boolean));
                myTableUser.Columns.Add("EditHost", typeof(System.Boolean));
                myTableUser.Columns.Add("EditServiceSettings", typeof(System.Boolean));
                myTableUser.Columns.Add("EnableDisableServiceNotifications", typeof(System.Boolean));
                myTableUser.Columns.Add("ClearLogs", typeof(System.Boolean));

                // Id is the key and auto-increments, so rows added without an Id, like the Admin
                // row below, get one from the table; with the default seed of 0 and step 1, the
                // first such row in an empty table gets Id 0.
                DataColumn[] PrimaryKeyColumns1 = new DataColumn[1];
                PrimaryKeyColumns1[0] = myTableUser.Columns[0];
                PrimaryKeyColumns1[0].AutoIncrement = true;
                myTableUser.PrimaryKey = PrimaryKeyColumns1;
                DS_Users.Tables.Add(myTableUser);

                // считываем файл с данными
                try
                {
                    // The reader is built with the same two constructor arguments as the writer
                    // used for the Admin row further down.
                    XMLEncryptor readEncryptor = new XMLEncryptor("YOUR_XML_USERNAME", "YOUR_XML_PASSWORD");
                    DataSet fileData = readEncryptor.ReadEncryptedXML(usersPath);
                    if (fileData != null)
                    {
                        DataRow newRow;
                        // Only the first table of the file is read, and fields are copied by
                        // column name through their string form. The DataTable converts the Id
                        // text to Int64, while each flag must read as True or False, in any letter
                        // case, for Convert.ToBoolean; otherwise the exception lands in the catch
                        // below.
                        foreach (DataRow fileRow in fileData.Tables[0].Rows)
                        {
                            newRow = DS_Users.Tables[0].NewRow();
                            newRow["Id"] = fileRow["Id"].ToString();
                            newRow["Name"] = fileRow["Name"].ToString();
                            newRow["Password"] = fileRow["Password"].ToString();
                            newRow["StartStopPing"] = Convert.ToBoolean(fileRow["StartStopPing"].ToString());
                            newRow["EditHost"] = Convert.ToBoolean(fileRow["EditHost"].ToString());
                            newRow["EditServiceSettings"] = Convert.ToBoolean(fileRow["EditServiceSettings"].ToString());
                            newRow["EnableDisableServiceNotifications"] = Convert.ToBoolean(fileRow["EnableDisableServiceNotifications"].ToString());
                            newRow["ClearLogs"] = Convert.ToBoolean(fileRow["ClearLogs"].ToString());
                            DS_Users.Tables[0].Rows.Add(newRow);
                        }
                        // Marks the loaded rows as Unchanged, so only edits made after loading
                        // count as changes.
                        DS_Users.AcceptChanges();
                    }
                }
                catch
                {
                    // A file that is there but can't be read is not replaced by the lone Admin
                    // entry below; the next call reads it again.
                    if (File.Exists(usersPath))
                    {
                        DS_Users = null;
                        throw;
                    }
                }

                // если таблица пустая доб запись Админа
                if (DS_Users.Tables[0].Rows.Count == 0)
                {
                    // The table can be empty here because the file held no rows, or because
                    // reading failed while no file existed, since the catch above swallows the
                    // error in that case; in the second case, writing the Admin row creates the
                    // file.
                    try
                    {
                        DataRow myDataRow8 = DS_Users.Tables[0].NewRow();
                        myDataRow8["Name"] = "Admin";
                        myDataRow8["Password"] = "";
                        myDataRow8["StartStopPing"] = true;
                        myDataRow8["EditHost"] = true;
                        myDataRow8["EditServiceSettings"] = true;
                        myDataRow8["EnableDisableServiceNotifications"] = true;
                        myDataRow8["ClearLogs"] = true;
                        DS_Users.Tables[0].Rows.Add(myDataRow8);
                        DS_Users.AcceptChanges();
                        XMLEncryptor writeEncryptor = new XMLEncryptor("YOUR_XML_USERNAME", "YOUR_XML_PASSWORD");
                        // Any failure to write is ignored, so the Admin row is still returned from
                        // memory and stays cached even though the file on disk may be missing or
                        // unchanged.
                        writeEncryptor.WriteEncryptedXML(DS_Users, usersPath);
                    }
                    catch
                    {
                    }
                }

                // Leaves every row Unchanged before the set goes out, whichever path was taken.
                DS_Users.AcceptChanges();
                return DS_Users;
            }
        }

        /// <summary>
        /// Returns a two-element array: the cached hosts set at index 0 and the current
        /// DS_Main_Number at index 1. On first use it calls CreateHostsIfNotExisting, opens the
        /// shared hosts connection, defines the Hosts and Groups tables with their column types,
        /// fills both through adapters whose command builders are kept in static fields, and then
        /// closes the connection.
        /// </summary>
        private static object[] _Get_DS_Main_ForClient
        {
            get
            {
                object[] ret = new object[2];

                try
                {
                    // Only the first call, or the first after a failure cleared DS_Main, reads the
                    // database; later calls return the same DataSet object together with whatever
                    // DS_Main_Number holds at that moment.
                    if (DS_Main == null)
                    {
                        DS_Main = new DataSet();

                        // 1-я таблица // формирование структуры данных для датасета
                        CreateHostsIfNotExisting();
                        _HostsConnection.Open();
                        sqliteCommandMain = _HostsConnection.CreateCommand();

                        // Despite its variable name, this table is Hosts. Columns are declared
                        // ahead of Fill so values from the database land in these .NET types; the
                        // columns commented as bool or boolean are Int32, and any database column
                        // not listed here is still added by Fill with an inferred type.
                        System.Data.DataTable myTableGroup = new System.Data.DataTable();
                        myTableGroup.TableName = "Hosts";
                        myTableGroup.Columns.Add("Id", typeof(System.Int64));
                        myTableGroup.Columns.Add("GroupTopId", typeof(System.Int64));
                        myTableGroup.Columns.Add("Enabled", typeof(System.Int32));
                        myTableGroup.Columns.Add("Name", typeof(System.String));
                        myTableGroup.Columns.Add("Description", typeof(System.String));
                        myTableGroup.Columns.Add("IpAddress", typeof(System.String));
                        myTableGroup.Columns.Add("AlarmOnExecute", typeof(System.String));
                        myTableGroup.Columns.Add("AlarmOnExecuteParameters", typeof(System.String));
                        myTableGroup.Columns.Add("AlarmOffExecute", typeof(System.String));
                        myTableGroup.Columns.Add("AlarmOffExecuteParameters", typeof(System.String));
                        myTableGroup.Columns.Add("ListTypeOfEmailRecepients", typeof(System.Int32));
                        myTableGroup.Columns.Add("LocalListEmailRecepients", typeof(System.String));
                        myTableGroup.Columns.Add("ListTypeOfNetworkRecepients", typeof(System.Int32));
                        myTableGroup.Columns.Add("LocalListNetworkRecepients", typeof(System.String));
                        myTableGroup.Columns.Add("ListTypeOfSmsRecepients", typeof(System.Int32));
                        myTableGroup.Columns.Add("LocalListSmsRecepients", typeof(System.String));
                        myTableGroup.Columns.Add("AlarmOnEmailNotification", typeof(System.Int32));
                        myTableGroup.Columns.Add("AlarmOffEmailNotification", typeof(System.Int32));
                        myTableGroup.Columns.Add("AlarmOnSoundNotification", typeof(System.Int32));
                        myTableGroup.Columns.Add("AlarmOffSoundNotification", typeof(System.Int32));
                        myTableGroup.Columns.Add("AlarmOnTrayNotification", typeof(System.Int32));
                        myTableGroup.Columns.Add("AlarmOffTrayNotification", typeof(System.Int32));
                        myTableGroup.Columns.Add("AlarmOnNetworkNotification", typeof(System.Int32));
                        myTableGroup.Columns.Add("AlarmOffNetworkNotification", typeof(System.Int32));
                        myTableGroup.Columns.Add("AlarmOnSmsNotification", typeof(System.Int32));
                        myTableGroup.Columns.Add("AlarmOffSmsNotification", typeof(System.Int32));

                        myTableGroup.Columns.Add("PingSize", typeof(System.Int32));
                        myTableGroup.Columns.Add("PingTTL", typeof(System.Int32));
                        myTableGroup.Columns.Add("PingTimeout", typeof(System.Int32));
                        myTableGroup.Columns.Add("PingInterval", typeof(System.Int32));
                        myTableGroup.Columns.Add("PingAttemptsBeforeAlarmOn", typeof(System.Int32));
                        myTableGroup.Columns.Add("PingAttemptsBeforeAlarmOff", typeof(System.Int32));

                        myTableGroup.Columns.Add("AlarmLog", typeof(System.Int32));
                        myTableGroup.Columns.Add("AlarmStatistics", typeof(System.Int32));
                        myTableGroup.Columns.Add("PingLog", typeof(System.Int32));
                        myTableGroup.Columns.Add("PingStatistics", typeof(System.Int32));
                        myTableGroup.Columns.Add("AlarmOnNotificationsDelay", typeof(System.Int32));
                        myTableGroup.Columns.Add("PingDonotFragment", typeof(System.Int32));
                        myTableGroup.Columns.Add("AlarmOnPingResponseMore", typeof(System.Int32));
                        myTableGroup.Columns.Add("AlarmOnPingResponseValue", typeof(System.Int32));

                        myTableGroup.Columns.Add("UseScheduler", typeof(System.Int32)); // bool
                        myTableGroup.Columns.Add("statusSunday", typeof(System.Int32));
                        myTableGroup.Columns.Add("statusMonday", typeof(System.Int32));
                        myTableGroup.Columns.Add("statusTuesday", typeof(System.Int32));
                        myTableGroup.Columns.Add("statusWednesday", typeof(System.Int32));
                        myTableGroup.Columns.Add("statusThursday", typeof(System.Int32));
                        myTableGroup.Columns.Add("statusFriday", typeof(System.Int32));
                        myTableGroup.Columns.Add("statusSaturday", typeof(System.Int32));
                        myTableGroup.Columns.Add("useRange2", typeof(System.Int32)); // boolean
                        myTableGroup.Columns.Add("useRange3", typeof(System.Int32)); // boolean
                        myTableGroup.Columns.Add("useRange4", typeof(System.Int32)); // boolean
                        myTableGroup.Columns.Add("useRange5", typeof(System.Int32)); // boolean
                        myTableGroup.Columns.Add("useRange6", typeof(System.Int32)); // boolean
                        myTableGroup.Columns.Add("range1_1", typeof(System.Int64));
                        myTableGroup.Columns.Add("range1_2", typeof(System.Int64));
                        myTableGroup.Columns.Add("range2_1", typeof(System.Int64));
                        myTableGroup.Columns.Add("range2_2", typeof(System.Int64));
                        myTableGroup.Columns.Add("range3_1", typeof(System.Int64));
                        myTableGroup.Columns.Add("range3_2", typeof(System.Int64));
                        myTableGroup.Columns.Add("range4_1", typeof(System.Int64));
                        myTableGroup.Columns.Add("range4_2", typeof(System.Int64));
                        myTableGroup.Columns.Add("range5_1", typeof(System.Int64));
                        myTableGroup.Columns.Add("range5_2", typeof(System.Int64));
                        myTableGroup.Columns.Add("range6_1", typeof(System.Int64));
                        myTableGroup.Columns.Add("range6_2", typeof(System.Int64));

                        // Id is the primary key, which lets later code find a row by Id with
                        // Rows.Find.
                        DataColumn[] PrimaryKeyColumns = new DataColumn[1];
                        PrimaryKeyColumns[0] = myTableGroup.Columns[0];
                        PrimaryKeyColumns[0].AutoIncrement = true;
                        myTableGroup.PrimaryKey = PrimaryKeyColumns;
                        DS_Main.Tables.Add(myTableGroup);

                        // 2-я таблица
                        System.Data.DataTable myTableDevice = new System.Data.DataTable();

                        // This variable holds the Groups table; it repeats the alarm action and
                        // notification columns of Hosts and adds TopId, SortIndex and the two
                        // GenerateAlarm columns in place of the ping and schedule settings.
                        myTableDevice.TableName = "Groups";
                        myTableDevice.Columns.Add("Id", typeof(System.Int64));
                        myTableDevice.Columns.Add("TopId", typeof(System.Int64));
                        myTableDevice.Columns.Add("Enabled", typeof(System.Int32));
                        myTableDevice.Columns.Add("SortIndex", typeof(System.Int32));
                        myTableDevice.Columns.Add("Name", typeof(System.String));
                        myTableDevice.Columns.Add("Description", typeof(System.String));
                        myTableDevice.Columns.Add("GenerateAlarmEvents", typeof(System.Int32));
                        myTableDevice.Columns.Add("GenerateAlarmEventValue", typeof(System.Int32));
                        myTableDevice.Columns.Add("AlarmOnExecute", typeof(System.String));
                        myTableDevice.Columns.Add("AlarmOnExecuteParameters", typeof(System.String));
                        myTableDevice.Columns.Add("AlarmOffExecute", typeof(System.String));
                        myTableDevice.Columns.Add("AlarmOffExecuteParameters", typeof(System.String));
                        myTableDevice.Columns.Add("ListTypeOfEmailRecepients", typeof(System.Int32));
                        myTableDevice.Columns.Add("LocalListEmailRecepients", typeof(System.String));
                        myTableDevice.Columns.Add("ListTypeOfNetworkRecepients", typeof(System.Int32));
                        myTableDevice.Columns.Add("LocalListNetworkRecepients", typeof(System.String));
                        myTableDevice.Columns.Add("ListTypeOfSmsRecepients", typeof(System.Int32));
                        myTableDevice.Columns.Add("LocalListSmsRecepients", typeof(System.String));
                        myTableDevice.Columns.Add("AlarmOnEmailNotification", typeof(System.Int32));
                        myTableDevice.Columns.Add("AlarmOffEmailNotification", typeof(System.Int32));
                        myTableDevice.Columns.Add("AlarmOnSoundNotification", typeof(System.Int32));
                        myTableDevice.Columns.Add("AlarmOffSoundNotification", typeof(System.Int32));
                        myTableDevice.Columns.Add("AlarmOnTrayNotification", typeof(System.Int32));
                        myTableDevice.Columns.Add("AlarmOffTrayNotification", typeof(System.Int32));
                        myTableDevice.Columns.Add("AlarmOnNetworkNotification", typeof(System.Int32));
                        myTableDevice.Columns.Add("AlarmOffNetworkNotification", typeof(System.Int32));
                        myTableDevice.Columns.Add("AlarmOnSmsNotification", typeof(System.Int32));
                        myTableDevice.Columns.Add("AlarmOffSmsNotification", typeof(System.Int32));

                        DataColumn[] PrimaryKeyColumns2 = new DataColumn[1];
                        PrimaryKeyColumns2[0] = myTableDevice.Columns[0];
                        PrimaryKeyColumns2[0].AutoIncrement = true;
                        myTableDevice.PrimaryKey = PrimaryKeyColumns2;

                        DS_Main.Tables.Add(myTableDevice);

                        // подключение к базе данных // формирование структуры данных для датасета
                        string SQLstr1 = "select * from Hosts";

                        string SQLstr2 = "select * from Groups";

                        // Each adapter selects every column of its table, and its
                        // SQLiteCommandBuilder derives INSERT, UPDATE and DELETE commands from
                        // that select when an Update is later run through the adapter, which needs
                        // the table's primary key in the result.
                        _HostsAdapter = new SQLiteDataAdapter(SQLstr1, _HostsConnection);
                        _HostsCommandBuilder = new SQLiteCommandBuilder(_HostsAdapter);
                        _GroupsAdapter = new SQLiteDataAdapter(SQLstr2, _HostsConnection);
                        _GroupsCommandBuilder = new SQLiteCommandBuilder(_GroupsAdapter);


                        // Both tables are filled in this order on the one connection, which is
                        // closed right after; if either Fill throws, the catch below discards the
                        // half-built set.
                        _HostsAdapter.Fill(DS_Main, "Hosts");
                        _GroupsAdapter.Fill(DS_Main, "Groups");
                        _HostsConnection.Close();

                        // Fill accepts rows by default; this call makes sure both tables start
                        // with no pending changes.
                        DS_Main.AcceptChanges();
                    }

                }
                catch (Exception ex)
                {
                    // A half-built set would stay and be handed out; the next call builds it anew.
                    DS_Main = null;
                    throw ex;
                }

                ret[0] = DS_Main;
                ret[1] = DS_Main_Number;
                return ret;
            }
        }

        /// <summary>
        /// Hashes the bytes of input in Encoding.Default, the system's ANSI code page, so the same
        /// non-ASCII text can hash differently on machines with different code pages while ASCII
        /// text is unaffected. Each of the 16 MD5 bytes is written as two lowercase hex digits,
        /// giving a 32-character string; a byte of 10 becomes 0a.
        /// </summary>
        private static string GetMd5Hash(string input)
        {
            MD5 md5Hash = MD5.Create();
            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(Encoding.Default.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }
    }
}
