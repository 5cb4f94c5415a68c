/*
 * Builds and returns the shared service-settings DataSet. Each read resets one static DataSet,
 * recreates five tables (a key/value General table and four Id-keyed lists), and loads the saved
 * settings XML into that schema. It then goes through a fixed list of General keys, adds a default
 * row for each key the file lacked, and upgrades one older subject template. The file is saved
 * back only when something was added or rewritten. Along the way it settles the database path,
 * creates the Statistics folder under it, derives the statistics file path, loads the log index
 * DataSet when needed, and copies three global switches into static fields before accepting
 * changes and returning the set.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;
using System.IO;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Threading;
using RSA_Lib;

namespace ServerClient
{
    public partial class ServerTalk : MarshalByRefObject
    {
        /// <summary>
        /// This static getter has side effects on every read. It rebuilds the schema, rereads the
        /// settings file, may write it, and updates _dbPath, statSettingsPath, DS_LogContent,
        /// handledStrings and the global status fields. Reading it is therefore a full reload
        /// rather than a cached lookup. Because it always hands back the one static DataSet and the
        /// next read Resets that object, tables and rows a caller took from an earlier read stop
        /// belonging to the set once the property is read again.
        /// </summary>
        private static DataSet _Get_ServiceSettings
        {
            get
            {
                // The DataSet is created only on the first read. Later reads reuse the same
                // object, so every caller shares one instance.
                if ((DS_ServiceSettings == null))
                {
                    DS_ServiceSettings = new DataSet();
                }
                else
                {
                    // Reset removes all tables, rows, relations and constraints, returning the set
                    // to its just-constructed state. Without it, the Tables.Add calls below would
                    // throw on the second read, because a DataSet can't hold two tables with the
                    // same name, such as two called General.
                    DS_ServiceSettings.Reset();
                }

                // The schema is built before the file is read, so ReadXml fills these predefined
                // tables rather than inferring table and column definitions of its own from the
                // document.
                DataTable tGeneral = new DataTable()
                {
                    TableName = "General"
                };
                // Both columns are strings, so every setting, including switches and numbers, is
                // held as text. A non-string default assigned below is converted when stored:
                // false becomes "False", 0 becomes "0" and 25 becomes "25". Code that needs a bool
                // or number back has to parse it, as the three Convert.ToBoolean calls further
                // down do.
                tGeneral.Columns.Add("Key", typeof(string));
                tGeneral.Columns.Add("Value", typeof(string));
                DS_ServiceSettings.Tables.Add(tGeneral);
                // From here on tables are reached by position, not by name. General must stay the
                // first table added, because every lookup below reaches it as Tables[0].
                var _with1 = DS_ServiceSettings.Tables[0];
                // Making Key the primary key is what lets Rows.Find("...") look a setting up by
                // its name; Find on a table without a primary key throws. It also makes Key
                // unique, so General holds at most one row per name. Because DataSet comparisons
                // are case-insensitive by default, two names differing only in capital letters
                // count as the same key.
                _with1.PrimaryKey = new DataColumn[] { _with1.Columns[0] };

                // E-mail recipient 
                DataTable tEmail = new DataTable()
                {
                    TableName = "EmailRecipients"
                };
                // Unlike General, this list is keyed by a numeric Id rather than by a name, so
                // each recipient address is simply one row.
                tEmail.Columns.Add("Id", typeof(long));
                tEmail.Columns.Add("Address", typeof(string));
                DS_ServiceSettings.Tables.Add(tEmail);
                // Index 1 means EmailRecipients only because it was the second table added. The
                // other lists likewise depend on their add order for indices 2, 3 and 4, so
                // inserting a table earlier in this sequence shifts every later index.
                var _with2 = DS_ServiceSettings.Tables[1];
                _with2.PrimaryKey = new DataColumn[] { _with2.Columns[0] };
                // AutoIncrement lets new rows leave Id unset. With the default seed of 0 and step
                // of 1, the first row added to an empty table gets Id 0 and the next gets Id 1.
                _with2.Columns[0].AutoIncrement = true;

                DataTable tNet = new DataTable()
                {
                    TableName = "NetworkRecipients"
                };
                // NetworkRecipients has the same Id/Address shape as the e-mail list but is kept
                // in its own table, at index 2.
                tNet.Columns.Add("Id", typeof(long));
                tNet.Columns.Add("Address", typeof(string));
                DS_ServiceSettings.Tables.Add(tNet);
                var _with3 = DS_ServiceSettings.Tables[2];
                _with3.PrimaryKey = new DataColumn[] { _with3.Columns[0] };
                _with3.Columns[0].AutoIncrement = true;

                DataTable tTasks = new DataTable()
                {
                    TableName = "Tasks"
                };
                // Tasks uses the same auto-numbered Id key as the recipient lists but stores a
                // Task text column instead of an Address.
                tTasks.Columns.Add("Id", typeof(long));
                tTasks.Columns.Add("Task", typeof(string));
                DS_ServiceSettings.Tables.Add(tTasks);
                var _with4 = DS_ServiceSettings.Tables[3];
                _with4.PrimaryKey = new DataColumn[] { _with4.Columns[0] };
                _with4.Columns[0].AutoIncrement = true;

                // SMS recipients 
                DataTable tSms = new DataTable()
                {
                    TableName = "SmsRecipients"
                };
                // SmsRecipients is added last and so sits at index 4. It has the same two columns
                // as the other recipient lists.
                tSms.Columns.Add("Id", typeof(long));
                tSms.Columns.Add("Address", typeof(string));
                DS_ServiceSettings.Tables.Add(tSms);
                var _with5 = DS_ServiceSettings.Tables[4];
                _with5.PrimaryKey = new DataColumn[] { _with5.Columns[0] };
                _with5.Columns[0].AutoIncrement = true;

                try
                {
                    // ReadXml loads the saved rows into the five tables defined above. Any
                    // failure, such as a missing file on a first run or a malformed document, is
                    // swallowed by the empty catch. The default-filling below then supplies every
                    // General key the set still lacks.
                    DS_ServiceSettings.ReadXml(serviceSettingsPath);
                }
                catch
                {
                }

                // Everything from here to the save runs inside one try. An exception at any step
                // skips the remaining defaults, the save and the final AcceptChanges, and reaches
                // the reader of the property through the catch at the end.
                try
                {
                    // flg records whether this read changed the stored settings, either by adding
                    // a missing key or by rewriting template 1, and it is the only trigger for
                    // saving. On a first run with no file, every Find returns null, all 128
                    // defaults are added and the file is written. On a later run where every key
                    // already exists, nothing is written.
                    bool flg = false;

                    // Language
                    var _with6 = DS_ServiceSettings.Tables[0].Rows;
                    // Each block below follows the same pattern. It looks the key up with Find
                    // and, only when the key is absent, builds a row, fills Key and Value,
                    // attaches it and sets flg. A row that already exists keeps whatever text the
                    // file held, so defaults never overwrite saved values.
                    DataRow tmp = _with6.Find("Language");
                    DataRow dRow;
                    // Language is the first key checked. Its value is only ensured here; this
                    // getter never reads it back into any field.
                    if (tmp is null)
                    {
                        // NewRow creates a row with General's columns, but the row stays detached
                        // until Rows.Add. A Find for the same key would not see it before that
                        // call.
                        dRow = DS_ServiceSettings.Tables[0].NewRow();
                        dRow["Key"] = "Language";
                        // The default is a culture name held as plain text, like every other
                        // General value.
                        dRow["Value"] = "en-US";
                        DS_ServiceSettings.Tables[0].Rows.Add(dRow);
                        // flg is only ever set to true, never reset, so a single missing key is
                        // enough to make the whole file be rewritten at the end.
                        flg = true;
                        tmp = null;
                    }

                    // All lookups share the one tmp variable. Each block overwrites it with its
                    // own Find result before testing it, so a result left over from the previous
                    // block is never the one tested.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("Code");
                    DataRow row_Language1;
                    if (tmp is null)
                    {
                        row_Language1 = DS_ServiceSettings.Tables[0].NewRow();
                        row_Language1["Key"] = "Code";
                        row_Language1["Value"] = "";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Language1);
                        flg = true;
                        tmp = null;
                    }

                    // StartPinging is a switch that defaults to "False". Like most switches here
                    // it is only ensured to exist and is not parsed by this getter.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("StartPinging");
                    DataRow row_StartPinging;
                    if (tmp is null)
                    {
                        row_StartPinging = DS_ServiceSettings.Tables[0].NewRow();
                        row_StartPinging["Key"] = "StartPinging";
                        row_StartPinging["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StartPinging);
                        flg = true;
                        tmp = null;
                    }

                    // The delay defaults to the integer 0, stored as "0". No unit or range is
                    // checked here, so whatever number the file holds is passed through unchanged.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("StartPingingDelay");
                    DataRow row_StartPingingDelay;
                    if (tmp is null)
                    {
                        row_StartPingingDelay = DS_ServiceSettings.Tables[0].NewRow();
                        row_StartPingingDelay["Key"] = "StartPingingDelay";
                        row_StartPingingDelay["Value"] = 0;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StartPingingDelay);
                        flg = true;
                        tmp = null;
                    }

                    // The database path decides where the statistics folder and file are placed. A
                    // saved value always wins over the default, which is a Db folder under the
                    // common application data path.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("DatabasePath");
                    DataRow row_dbPath;
                    if (tmp is null)
                    {
                        row_dbPath = DS_ServiceSettings.Tables[0].NewRow();
                        row_dbPath["Key"] = "DatabasePath";
                        // _dbPath is set in both branches. The Statistics folder and statSettingsPath
                        // below depend on it, so this block must run before them.
                        row_dbPath["Value"] = Application.CommonAppDataPath + @"\Db";
                        // Application.CommonAppDataPath is built from the assembly's company,
                        // product and version information. A different product version therefore
                        // yields a different default folder for a first run.
                        _dbPath = Application.CommonAppDataPath + @"\Db";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_dbPath);
                        flg = true;
                        tmp = null;
                    }
                    else
                    {
                        // The saved path is used exactly as stored, and the paths below are formed
                        // by plain string concatenation. For example, a value of C:\Data gives
                        // C:\Data\Statistics for the folder and C:\Data\Statistics\statsetup.xml
                        // for the file.
                        _dbPath = tmp["Value"].ToString();
                    }

                    // Create folder if doesn't exist
                    try
                    {
                        // DirectoryInfo.Create also creates any missing parent folders, so this
                        // step creates _dbPath itself when it doesn't exist yet. All failures in
                        // this block are ignored, and the getter moves on to build the statistics
                        // path even when no folder could be made.
                        DirectoryInfo DI = new DirectoryInfo(_dbPath + @"\Statistics");
                        // Exists is checked only once, before the loop. If the folder appears
                        // between attempts, calling Create on an existing directory simply
                        // succeeds and the loop ends.
                        if (DI.Exists == false)
                        {
                            for (int I = 0, loopTo = 9; I <= loopTo; I++)
                            {
                                try
                                {
                                    DI.Create();
                                    break;
                                }
                                catch
                                {
                                }

                                // The pause only runs after a failed Create, because a successful
                                // attempt breaks out of the loop before reaching it.
                                Thread.Sleep(1000);
                            }
                        }
                    }
                    catch
                    {
                    }

                    // statSettingsPath is recomputed on every read from the current _dbPath.
                    // Changing DatabasePath in the settings file therefore moves the statistics
                    // file used from the next read onward.
                    statSettingsPath = _dbPath + @"\Statistics\statsetup.xml";

                    // Get statistics
                    if (DS_LogContent.Tables.Count == 0 | refreshLogContent)
                    {
                        // This is reached when the log set has no tables yet or a reload was
                        // requested; both operands of the | above are evaluated. Only a reload
                        // replaces the DataSet. When the set merely has no tables, ReadXml below
                        // loads into the existing object, which must therefore already be non-null
                        // the first time this runs.
                        if (refreshLogContent)
                        {
                            // A new DataSet discards the old log tables before the reload.
                            // Clearing refreshLogContent makes the next call reuse this copy instead of
                            // reading again.
                            DS_LogContent = new DataSet();
                            refreshLogContent = false;
                            // The new index has none of the entries the cache says were written.
                            handledStrings.Clear();
                        }

                        try
                        {
                            // A missing or unreadable statistics file throws and drops to the
                            // catch, which builds an empty table instead. A file that parses but
                            // yields no tables takes the branch below and gets the same empty
                            // table.
                            DS_LogContent.ReadXml(statSettingsPath);
                            if (DS_LogContent.Tables.Count == 0)
                            {
                                // LogReestr has four string columns and, unlike the settings
                                // tables, no primary key. Its rows can't be looked up with Find,
                                // and duplicate Id values aren't rejected.
                                DataTable tLog = new DataTable()
                                {
                                    TableName = "LogReestr"
                                };
                                tLog.Columns.Add("Id", typeof(string));
                                tLog.Columns.Add("LogType", typeof(string));
                                tLog.Columns.Add("DateString", typeof(string));
                                // Date is held as text alongside DateString, so any sorting or
                                // comparing on it is ordinal string comparison unless a reader
                                // converts it first.
                                tLog.Columns.Add("Date", typeof(string));
                                DS_LogContent.Tables.Add(tLog);
                                DS_LogContent.AcceptChanges();
                            }
                        }
                        catch
                        {
                            // The catch creates the same four-column table as the branch above. A
                            // first run without a statistics file therefore ends with a single
                            // empty LogReestr table.
                            DataTable tLog = new DataTable()
                            {
                                TableName = "LogReestr"
                            };
                            tLog.Columns.Add("Id", typeof(string));
                            tLog.Columns.Add("LogType", typeof(string));
                            tLog.Columns.Add("DateString", typeof(string));
                            tLog.Columns.Add("Date", typeof(string));
                            DS_LogContent.Tables.Add(tLog);
                            DS_LogContent.AcceptChanges();
                        }

                        // Accepting changes after the load marks every loaded row Unchanged. A
                        // later GetChanges or HasChanges on the log set then reports only edits
                        // made after this point.
                        DS_LogContent.AcceptChanges();
                    }

                    // E-mail text
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailAlarmNotification");
                    // E-mail alarm settings start here: an on/off switch defaulting to "False", a
                    // delivery method, a plain subject, and four templates (1, 1_1, 2 and 2_1)
                    // built from %...% tokens.
                    DataRow r999;
                    if (tmp is null)
                    {
                        r999 = DS_ServiceSettings.Tables[0].NewRow();
                        r999["Key"] = "EmailAlarmNotification";
                        r999["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(r999);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("MethodEmailAlarmNotification");
                    DataRow r998;
                    if (tmp is null)
                    {
                        r998 = DS_ServiceSettings.Tables[0].NewRow();
                        r998["Key"] = "MethodEmailAlarmNotification";
                        // The delivery method is free text defaulting to "Body". This getter
                        // doesn't check it against any list of allowed choices.
                        r998["Value"] = "Body";
                        DS_ServiceSettings.Tables[0].Rows.Add(r998);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification");
                    DataRow row_aT;
                    if (tmp is null)
                    {
                        row_aT = DS_ServiceSettings.Tables[0].NewRow();
                        row_aT["Key"] = "EmailSubjectAlarmNotification";
                        // The plain subject contains no tokens, unlike the numbered templates that
                        // follow it.
                        row_aT["Value"] = "Alarm Notification!";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_aT);
                        flg = true;
                        tmp = null;
                    }

                    // Template 1 is the only setting that is upgraded in place. Any %Group name%
                    // and %Host name% tokens are merged into a single %Name% token. Contains and
                    // Replace on strings are ordinal and case-sensitive, so a token written with
                    // different capitals is left alone. A template containing neither token
                    // matches no branch and doesn't set flg.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification1");
                    DataRow row_a1T;
                    if (tmp is null)
                    {
                        row_a1T = DS_ServiceSettings.Tables[0].NewRow();
                        row_a1T["Key"] = "EmailSubjectAlarmNotification1";
                        // The %...% tokens are literal text here; nothing in this getter
                        // substitutes values for them.
                        row_a1T["Value"] = "%Date% %Time% %Name% %IP-address or DNS-name% %Event% %Alarm Description%";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_a1T);
                        flg = true;
                        tmp = null;
                    }
                    else if (tmp["Value"].ToString().Contains("%Group name%") && !tmp["Value"].ToString().Contains("%Host name%"))
                    {
                        // This is the group-only case. Replace changes every occurrence, so
                        // "%Date% %Group name% %Event%" becomes "%Date% %Name% %Event%".
                        tmp["Value"] = tmp["Value"].ToString().Replace("%Group name%", "%Name%");
                        flg = true;
                    }
                    else if (!tmp["Value"].ToString().Contains("%Group name%") && tmp["Value"].ToString().Contains("%Host name%"))
                    {
                        // This is the host-only case. "%Time% %Host name% %Event%" becomes "%Time%
                        // %Name% %Event%".
                        tmp["Value"] = tmp["Value"].ToString().Replace("%Host name%", "%Name%");
                        flg = true;
                    }
                    else if (tmp["Value"].ToString().Contains("%Group name%") && tmp["Value"].ToString().Contains("%Host name%"))
                    {
                        // With both tokens present, the group token becomes %Name% and the host
                        // token is removed outright, leaving the spaces that surrounded it. For
                        // example, "%Group name% %Host name% %Event%" becomes "%Name%  %Event%"
                        // with two spaces.
                        tmp["Value"] = tmp["Value"].ToString().Replace("%Group name%", "%Name%");
                        tmp["Value"] = tmp["Value"].ToString().Replace("%Host name%", "");
                        // Setting flg saves the upgraded text. The next read then finds neither
                        // old token and takes none of these branches.
                        flg = true;
                    }

                    // Template 1_1 is only created when missing and is never rewritten, so any
                    // older token saved in it is kept as is.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification1_1");
                    DataRow r1998;
                    if (tmp is null)
                    {
                        r1998 = DS_ServiceSettings.Tables[0].NewRow();
                        r1998["Key"] = "EmailSubjectAlarmNotification1_1";
                        // The 1_1 default differs from template 1 only in its last token: %Current
                        // Response Time% replaces %Alarm Description%.
                        r1998["Value"] = "%Date% %Time% %Name% %IP-address or DNS-name% %Event% %Current Response Time%";
                        DS_ServiceSettings.Tables[0].Rows.Add(r1998);
                        flg = true;
                        tmp = null;
                    }

                    // Template 2 drops the address and description tokens that template 1 carries
                    // and keeps only date, time, name and event.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification2");
                    DataRow row_a2T;
                    if (tmp is null)
                    {
                        row_a2T = DS_ServiceSettings.Tables[0].NewRow();
                        row_a2T["Key"] = "EmailSubjectAlarmNotification2";
                        row_a2T["Value"] = "%Date% %Time% %Name% %Event%";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_a2T);
                        flg = true;
                        tmp = null;
                    }

                    // Templates 2 and 2_1 start with identical text, but they are separate keys,
                    // so each keeps its own saved value once edited.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification2_1");
                    DataRow row_a2T_1;
                    if (tmp is null)
                    {
                        row_a2T_1 = DS_ServiceSettings.Tables[0].NewRow();
                        row_a2T_1["Key"] = "EmailSubjectAlarmNotification2_1";
                        row_a2T_1["Value"] = "%Date% %Time% %Name% %Event%";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_a2T_1);
                        flg = true;
                        tmp = null;
                    }

                    // E-mail status text
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification");
                    // Status e-mail settings come next: a main switch, a subject, and then 24
                    // numbered flags from _00 to _23, each created as "False" when absent.
                    DataRow row_StatS;
                    if (tmp is null)
                    {
                        row_StatS = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS["Key"] = "EmailStatusNotification";
                        row_StatS["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectStatusNotification");
                    DataRow row_Stat;
                    if (tmp is null)
                    {
                        row_Stat = DS_ServiceSettings.Tables[0].NewRow();
                        row_Stat["Key"] = "EmailSubjectStatusNotification";
                        // The status subject is a fixed phrase like the alarm subject; no token
                        // templates exist for status mail here.
                        row_Stat["Value"] = "Status Notification!";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Stat);
                        flg = true;
                        tmp = null;
                    }

                    // Each numbered flag is its own key, so a saved file can hold any mix of them.
                    // A file containing only some of them gets just the missing ones added, and
                    // flg is set if even one was absent.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_00");
                    DataRow row_StatS00;
                    if (tmp is null)
                    {
                        row_StatS00 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS00["Key"] = "EmailStatusNotification_00";
                        row_StatS00["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS00);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_01");
                    DataRow row_StatS01;
                    if (tmp is null)
                    {
                        row_StatS01 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS01["Key"] = "EmailStatusNotification_01";
                        row_StatS01["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS01);
                        flg = true;
                        tmp = null;
                    }

                    // Flags are added in ascending order, so in a file written on a first run the
                    // General rows appear as _00, _01, _02 and so on. WriteXml writes rows in the
                    // order they sit in the table.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_02");
                    DataRow row_StatS02;
                    if (tmp is null)
                    {
                        row_StatS02 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS02["Key"] = "EmailStatusNotification_02";
                        row_StatS02["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS02);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_03");
                    DataRow row_StatS03;
                    if (tmp is null)
                    {
                        row_StatS03 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS03["Key"] = "EmailStatusNotification_03";
                        row_StatS03["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS03);
                        flg = true;
                        tmp = null;
                    }

                    // The numbered keys are written out one block at a time rather than generated
                    // in a loop. Adding, removing or renaming one means editing the matching block
                    // in each of the e-mail, network and SMS runs separately.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_04");
                    DataRow row_StatS04;
                    if (tmp is null)
                    {
                        row_StatS04 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS04["Key"] = "EmailStatusNotification_04";
                        row_StatS04["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS04);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_05");
                    DataRow row_StatS05;
                    if (tmp is null)
                    {
                        row_StatS05 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS05["Key"] = "EmailStatusNotification_05";
                        row_StatS05["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS05);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_06");
                    DataRow row_StatS06;
                    if (tmp is null)
                    {
                        row_StatS06 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS06["Key"] = "EmailStatusNotification_06";
                        row_StatS06["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS06);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_07");
                    DataRow row_StatS07;
                    if (tmp is null)
                    {
                        row_StatS07 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS07["Key"] = "EmailStatusNotification_07";
                        row_StatS07["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS07);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_08");
                    DataRow row_StatS08;
                    if (tmp is null)
                    {
                        row_StatS08 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS08["Key"] = "EmailStatusNotification_08";
                        row_StatS08["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS08);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_09");
                    DataRow row_StatS09;
                    if (tmp is null)
                    {
                        row_StatS09 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS09["Key"] = "EmailStatusNotification_09";
                        row_StatS09["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS09);
                        flg = true;
                        tmp = null;
                    }

                    // The blocks don't depend on each other. A file missing only _10 gains just
                    // that row, appended after the rows already loaded rather than placed next to
                    // _09; Find doesn't care about row order.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_10");
                    DataRow row_StatS10;
                    if (tmp is null)
                    {
                        row_StatS10 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS10["Key"] = "EmailStatusNotification_10";
                        row_StatS10["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS10);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_11");
                    DataRow row_StatS11;
                    if (tmp is null)
                    {
                        row_StatS11 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS11["Key"] = "EmailStatusNotification_11";
                        row_StatS11["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS11);
                        flg = true;
                        tmp = null;
                    }

                    // Suffixes are zero-padded to two digits, for example _05 and never _5. Find
                    // matches the exact text apart from letter case, so a saved key ending in _5
                    // would not count, and _05 would be added beside it.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_12");
                    DataRow row_StatS12;
                    if (tmp is null)
                    {
                        row_StatS12 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS12["Key"] = "EmailStatusNotification_12";
                        row_StatS12["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS12);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_13");
                    DataRow row_StatS13;
                    if (tmp is null)
                    {
                        row_StatS13 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS13["Key"] = "EmailStatusNotification_13";
                        row_StatS13["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS13);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_14");
                    DataRow row_StatS14;
                    if (tmp is null)
                    {
                        row_StatS14 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS14["Key"] = "EmailStatusNotification_14";
                        row_StatS14["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS14);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_15");
                    DataRow row_StatS15;
                    if (tmp is null)
                    {
                        row_StatS15 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS15["Key"] = "EmailStatusNotification_15";
                        row_StatS15["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS15);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_16");
                    DataRow row_StatS16;
                    if (tmp is null)
                    {
                        row_StatS16 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS16["Key"] = "EmailStatusNotification_16";
                        row_StatS16["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS16);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_17");
                    DataRow row_StatS17;
                    if (tmp is null)
                    {
                        row_StatS17 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS17["Key"] = "EmailStatusNotification_17";
                        row_StatS17["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS17);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_18");
                    DataRow row_StatS18;
                    if (tmp is null)
                    {
                        row_StatS18 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS18["Key"] = "EmailStatusNotification_18";
                        row_StatS18["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS18);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_19");
                    DataRow row_StatS19;
                    if (tmp is null)
                    {
                        row_StatS19 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS19["Key"] = "EmailStatusNotification_19";
                        row_StatS19["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS19);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_20");
                    DataRow row_StatS20;
                    if (tmp is null)
                    {
                        row_StatS20 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS20["Key"] = "EmailStatusNotification_20";
                        row_StatS20["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS20);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_21");
                    DataRow row_StatS21;
                    if (tmp is null)
                    {
                        row_StatS21 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS21["Key"] = "EmailStatusNotification_21";
                        row_StatS21["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS21);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_22");
                    DataRow row_StatS22;
                    if (tmp is null)
                    {
                        row_StatS22 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS22["Key"] = "EmailStatusNotification_22";
                        row_StatS22["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS22);
                        flg = true;
                        tmp = null;
                    }

                    // _23 closes the e-mail run. There is no _24, so the run counts 24 keys from
                    // _00.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_23");
                    DataRow row_StatS23;
                    if (tmp is null)
                    {
                        row_StatS23 = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatS23["Key"] = "EmailStatusNotification_23";
                        row_StatS23["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatS23);
                        flg = true;
                        tmp = null;
                    }

                    // Network Notification
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkAlarmNotification");
                    // Network notifications follow the e-mail layout without a subject or
                    // templates: an alarm switch, a status switch and the same 24 numbered flags,
                    // all defaulting to "False".
                    DataRow row_NetAlarm;
                    if (tmp is null)
                    {
                        row_NetAlarm = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetAlarm["Key"] = "NetworkAlarmNotification";
                        row_NetAlarm["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetAlarm);
                        flg = true;
                        tmp = null;
                    }

                    // Status text
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification");
                    DataRow row_Net;
                    if (tmp is null)
                    {
                        row_Net = DS_ServiceSettings.Tables[0].NewRow();
                        row_Net["Key"] = "NetworkStatusNotification";
                        row_Net["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Net);
                        flg = true;
                        tmp = null;
                    }

                    // The network flags use the same two-digit suffixes as the e-mail flags but a
                    // different prefix. The three runs share the single General table without
                    // their keys colliding.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_00");
                    DataRow row_NetS00;
                    if (tmp is null)
                    {
                        row_NetS00 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS00["Key"] = "NetworkStatusNotification_00";
                        row_NetS00["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS00);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_01");
                    DataRow row_NetS01;
                    if (tmp is null)
                    {
                        row_NetS01 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS01["Key"] = "NetworkStatusNotification_01";
                        row_NetS01["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS01);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_02");
                    DataRow row_NetS02;
                    if (tmp is null)
                    {
                        row_NetS02 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS02["Key"] = "NetworkStatusNotification_02";
                        row_NetS02["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS02);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_03");
                    DataRow row_NetS03;
                    if (tmp is null)
                    {
                        row_NetS03 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS03["Key"] = "NetworkStatusNotification_03";
                        row_NetS03["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS03);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_04");
                    DataRow row_NetS04;
                    if (tmp is null)
                    {
                        row_NetS04 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS04["Key"] = "NetworkStatusNotification_04";
                        row_NetS04["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS04);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_05");
                    DataRow row_NetS05;
                    if (tmp is null)
                    {
                        row_NetS05 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS05["Key"] = "NetworkStatusNotification_05";
                        row_NetS05["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS05);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_06");
                    DataRow row_NetS06;
                    if (tmp is null)
                    {
                        row_NetS06 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS06["Key"] = "NetworkStatusNotification_06";
                        row_NetS06["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS06);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_07");
                    DataRow row_NetS07;
                    if (tmp is null)
                    {
                        row_NetS07 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS07["Key"] = "NetworkStatusNotification_07";
                        row_NetS07["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS07);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_08");
                    DataRow row_NetS08;
                    if (tmp is null)
                    {
                        row_NetS08 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS08["Key"] = "NetworkStatusNotification_08";
                        row_NetS08["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS08);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_09");
                    DataRow row_NetS09;
                    if (tmp is null)
                    {
                        row_NetS09 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS09["Key"] = "NetworkStatusNotification_09";
                        row_NetS09["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS09);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_10");
                    DataRow row_NetS10;
                    if (tmp is null)
                    {
                        row_NetS10 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS10["Key"] = "NetworkStatusNotification_10";
                        row_NetS10["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS10);
                        flg = true;
                        tmp = null;
                    }

                    // As with every default in this getter, an existing row here is left untouched
                    // even if its text isn't a valid bool. Only the three Global… switches further
                    // down are parsed.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_11");
                    DataRow row_NetS11;
                    if (tmp is null)
                    {
                        row_NetS11 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS11["Key"] = "NetworkStatusNotification_11";
                        row_NetS11["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS11);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_12");
                    DataRow row_NetS12;
                    if (tmp is null)
                    {
                        row_NetS12 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS12["Key"] = "NetworkStatusNotification_12";
                        row_NetS12["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS12);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_13");
                    DataRow row_NetS13;
                    if (tmp is null)
                    {
                        row_NetS13 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS13["Key"] = "NetworkStatusNotification_13";
                        row_NetS13["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS13);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_14");
                    DataRow row_NetS14;
                    if (tmp is null)
                    {
                        row_NetS14 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS14["Key"] = "NetworkStatusNotification_14";
                        row_NetS14["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS14);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_15");
                    DataRow row_NetS15;
                    if (tmp is null)
                    {
                        row_NetS15 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS15["Key"] = "NetworkStatusNotification_15";
                        row_NetS15["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS15);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_16");
                    DataRow row_NetS16;
                    if (tmp is null)
                    {
                        row_NetS16 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS16["Key"] = "NetworkStatusNotification_16";
                        row_NetS16["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS16);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_17");
                    DataRow row_NetS17;
                    if (tmp is null)
                    {
                        row_NetS17 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS17["Key"] = "NetworkStatusNotification_17";
                        row_NetS17["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS17);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_18");
                    DataRow row_NetS18;
                    if (tmp is null)
                    {
                        row_NetS18 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS18["Key"] = "NetworkStatusNotification_18";
                        row_NetS18["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS18);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_19");
                    DataRow row_NetS19;
                    if (tmp is null)
                    {
                        row_NetS19 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS19["Key"] = "NetworkStatusNotification_19";
                        row_NetS19["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS19);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_20");
                    DataRow row_NetS20;
                    if (tmp is null)
                    {
                        row_NetS20 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS20["Key"] = "NetworkStatusNotification_20";
                        row_NetS20["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS20);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_21");
                    DataRow row_NetS21;
                    if (tmp is null)
                    {
                        row_NetS21 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS21["Key"] = "NetworkStatusNotification_21";
                        row_NetS21["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS21);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_22");
                    DataRow row_NetS22;
                    if (tmp is null)
                    {
                        row_NetS22 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS22["Key"] = "NetworkStatusNotification_22";
                        row_NetS22["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS22);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_23");
                    DataRow row_NetS23;
                    if (tmp is null)
                    {
                        row_NetS23 = DS_ServiceSettings.Tables[0].NewRow();
                        row_NetS23["Key"] = "NetworkStatusNotification_23";
                        row_NetS23["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_NetS23);
                        flg = true;
                        tmp = null;
                    }

                    // SMS Notification
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsAlarmNotification");
                    // SMS settings mix switches with gateway details: alarm and status switches,
                    // an API key and a sender name stored as text, the gateway address, and then
                    // the 24 numbered flags.
                    DataRow row_SmsAlarm;
                    if (tmp is null)
                    {
                        row_SmsAlarm = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsAlarm["Key"] = "SmsAlarmNotification";
                        row_SmsAlarm["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsAlarm);
                        flg = true;
                        tmp = null;
                    }

                    // Status text
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification");
                    DataRow row_Sms;
                    if (tmp is null)
                    {
                        row_Sms = DS_ServiceSettings.Tables[0].NewRow();
                        row_Sms["Key"] = "SmsStatusNotification";
                        row_Sms["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Sms);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsApiKey");
                    DataRow row_SmsApiKey;
                    if (tmp is null)
                    {
                        row_SmsApiKey = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsApiKey["Key"] = "SmsApiKey";
                        row_SmsApiKey["Value"] = "";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsApiKey);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsSender");
                    DataRow row_SmsSender;
                    if (tmp is null)
                    {
                        row_SmsSender = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsSender["Key"] = "SmsSender";
                        // The sender defaults to a fixed display name. Like every text default, it
                        // is written once, and the saved text is kept on all later reads.
                        row_SmsSender["Value"] = "Ping Assist";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsSender);
                        flg = true;
                        tmp = null;
                    }

                    // The SMS gateway's address; its methods (sendSms, getUserInfo) are appended to it.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsGatewayUrl");
                    // A saved gateway address is never reset to the default, so a value edited in
                    // the file persists across reads. Only a file with no such key gets the
                    // built-in address.
                    if (tmp is null)
                    {
                        DataRow row_SmsGatewayUrl = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsGatewayUrl["Key"] = "SmsGatewayUrl";
                        row_SmsGatewayUrl["Value"] = "https://api.unisender.com/en/api/";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsGatewayUrl);
                        flg = true;
                        tmp = null;
                    }

                    // The SMS numbered flags form the third run of _00 to _23 and come after the
                    // gateway keys.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_00");
                    DataRow row_SmsS00;
                    if (tmp is null)
                    {
                        row_SmsS00 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS00["Key"] = "SmsStatusNotification_00";
                        row_SmsS00["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS00);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_01");
                    DataRow row_SmsS01;
                    if (tmp is null)
                    {
                        row_SmsS01 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS01["Key"] = "SmsStatusNotification_01";
                        row_SmsS01["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS01);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_02");
                    DataRow row_SmsS02;
                    if (tmp is null)
                    {
                        row_SmsS02 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS02["Key"] = "SmsStatusNotification_02";
                        row_SmsS02["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS02);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_03");
                    DataRow row_SmsS03;
                    if (tmp is null)
                    {
                        row_SmsS03 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS03["Key"] = "SmsStatusNotification_03";
                        row_SmsS03["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS03);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_04");
                    DataRow row_SmsS04;
                    if (tmp is null)
                    {
                        row_SmsS04 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS04["Key"] = "SmsStatusNotification_04";
                        row_SmsS04["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS04);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_05");
                    DataRow row_SmsS05;
                    if (tmp is null)
                    {
                        row_SmsS05 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS05["Key"] = "SmsStatusNotification_05";
                        row_SmsS05["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS05);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_06");
                    DataRow row_SmsS06;
                    if (tmp is null)
                    {
                        row_SmsS06 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS06["Key"] = "SmsStatusNotification_06";
                        row_SmsS06["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS06);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_07");
                    DataRow row_SmsS07;
                    if (tmp is null)
                    {
                        row_SmsS07 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS07["Key"] = "SmsStatusNotification_07";
                        row_SmsS07["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS07);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_08");
                    DataRow row_SmsS08;
                    if (tmp is null)
                    {
                        row_SmsS08 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS08["Key"] = "SmsStatusNotification_08";
                        row_SmsS08["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS08);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_09");
                    DataRow row_SmsS09;
                    if (tmp is null)
                    {
                        row_SmsS09 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS09["Key"] = "SmsStatusNotification_09";
                        row_SmsS09["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS09);
                        // With the three 24-key runs plus the other settings, this getter ensures
                        // 128 General keys in total. A first run adds all of them in one pass and
                        // saves once at the end, not once per key.
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_10");
                    DataRow row_SmsS10;
                    if (tmp is null)
                    {
                        row_SmsS10 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS10["Key"] = "SmsStatusNotification_10";
                        row_SmsS10["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS10);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_11");
                    DataRow row_SmsS11;
                    if (tmp is null)
                    {
                        row_SmsS11 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS11["Key"] = "SmsStatusNotification_11";
                        row_SmsS11["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS11);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_12");
                    DataRow row_SmsS12;
                    if (tmp is null)
                    {
                        row_SmsS12 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS12["Key"] = "SmsStatusNotification_12";
                        row_SmsS12["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS12);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_13");
                    DataRow row_SmsS13;
                    if (tmp is null)
                    {
                        row_SmsS13 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS13["Key"] = "SmsStatusNotification_13";
                        row_SmsS13["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS13);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_14");
                    DataRow row_SmsS14;
                    if (tmp is null)
                    {
                        row_SmsS14 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS14["Key"] = "SmsStatusNotification_14";
                        row_SmsS14["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS14);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_15");
                    DataRow row_SmsS15;
                    if (tmp is null)
                    {
                        row_SmsS15 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS15["Key"] = "SmsStatusNotification_15";
                        row_SmsS15["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS15);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_16");
                    DataRow row_SmsS16;
                    if (tmp is null)
                    {
                        row_SmsS16 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS16["Key"] = "SmsStatusNotification_16";
                        row_SmsS16["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS16);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_17");
                    DataRow row_SmsS17;
                    if (tmp is null)
                    {
                        row_SmsS17 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS17["Key"] = "SmsStatusNotification_17";
                        row_SmsS17["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS17);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_18");
                    DataRow row_SmsS18;
                    if (tmp is null)
                    {
                        row_SmsS18 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS18["Key"] = "SmsStatusNotification_18";
                        row_SmsS18["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS18);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_19");
                    DataRow row_SmsS19;
                    if (tmp is null)
                    {
                        row_SmsS19 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS19["Key"] = "SmsStatusNotification_19";
                        row_SmsS19["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS19);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_20");
                    DataRow row_SmsS20;
                    if (tmp is null)
                    {
                        row_SmsS20 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS20["Key"] = "SmsStatusNotification_20";
                        row_SmsS20["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS20);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_21");
                    DataRow row_SmsS21;
                    if (tmp is null)
                    {
                        row_SmsS21 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS21["Key"] = "SmsStatusNotification_21";
                        row_SmsS21["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS21);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_22");
                    DataRow row_SmsS22;
                    if (tmp is null)
                    {
                        row_SmsS22 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS22["Key"] = "SmsStatusNotification_22";
                        row_SmsS22["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS22);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_23");
                    DataRow row_SmsS23;
                    if (tmp is null)
                    {
                        row_SmsS23 = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmsS23["Key"] = "SmsStatusNotification_23";
                        row_SmsS23["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmsS23);
                        flg = true;
                        tmp = null;
                    }

                    // SMTP connection settings follow: server, port, sender address, an
                    // authentication switch with a user and password, and a secure-connection
                    // choice.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmtpServer");
                    DataRow row_smtpServer;
                    if (tmp is null)
                    {
                        row_smtpServer = DS_ServiceSettings.Tables[0].NewRow();
                        row_smtpServer["Key"] = "SmtpServer";
                        row_smtpServer["Value"] = "";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_smtpServer);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmtpPort");
                    DataRow row_smtpPort;
                    if (tmp is null)
                    {
                        row_smtpPort = DS_ServiceSettings.Tables[0].NewRow();
                        row_smtpPort["Key"] = "SmtpPort";
                        // Port 25 is stored as the text "25"; code that opens a connection has to
                        // parse it back into a number.
                        row_smtpPort["Value"] = 25;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_smtpPort);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmtpEmail");
                    DataRow row_smtpEmail;
                    if (tmp is null)
                    {
                        row_smtpEmail = DS_ServiceSettings.Tables[0].NewRow();
                        row_smtpEmail["Key"] = "SmtpEmail";
                        row_smtpEmail["Value"] = "";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_smtpEmail);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmtpAuthentication");
                    DataRow row_SmtpAtuh;
                    if (tmp is null)
                    {
                        row_SmtpAtuh = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmtpAtuh["Key"] = "SmtpAuthentication";
                        // The authentication switch defaults to "False". The user and password
                        // rows below are created whether or not it is on.
                        row_SmtpAtuh["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmtpAtuh);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmtpUser");
                    DataRow row_SmtpUser;
                    if (tmp is null)
                    {
                        row_SmtpUser = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmtpUser["Key"] = "SmtpUser";
                        row_SmtpUser["Value"] = "";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmtpUser);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SmtpPassword");
                    DataRow row_SmtpPass;
                    if (tmp is null)
                    {
                        row_SmtpPass = DS_ServiceSettings.Tables[0].NewRow();
                        row_SmtpPass["Key"] = "SmtpPassword";
                        row_SmtpPass["Value"] = "";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SmtpPass);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("SecureConnection");
                    DataRow row_SecConn;
                    if (tmp is null)
                    {
                        row_SecConn = DS_ServiceSettings.Tables[0].NewRow();
                        row_SecConn["Key"] = "SecureConnection";
                        // Unlike the switches above, SecureConnection defaults to the word "No"
                        // rather than "False". Readers must compare it as text instead of parsing
                        // it as a bool.
                        row_SecConn["Value"] = "No";
                        DS_ServiceSettings.Tables[0].Rows.Add(row_SecConn);
                        flg = true;
                        tmp = null;
                    }

                    // The three Global… switches default to "True", unlike the channel switches
                    // above. They are the only settings this getter copies into static fields.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("GlobalStatusEmailNotification");
                    DataRow row_aGlEnN;
                    if (tmp is null)
                    {
                        // When the row is missing, statusEmailNotification isn't assigned here.
                        // Until the next read, the field keeps whatever value it held before, even
                        // though "True" has just been stored for it.
                        row_aGlEnN = DS_ServiceSettings.Tables[0].NewRow();
                        row_aGlEnN["Key"] = "GlobalStatusEmailNotification";
                        row_aGlEnN["Value"] = true;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_aGlEnN);
                        flg = true;
                        tmp = null;
                    }
                    else
                    {
                        // Convert.ToBoolean parses the stored text without regard to case: "True"
                        // gives true and "false" gives false. Text such as "1" or "yes" throws
                        // FormatException, which aborts the whole getter through the outer catch.
                        statusEmailNotification = Convert.ToBoolean(tmp["Value"]);
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("GlobalStatusNetworkNotification");
                    DataRow row_gStatNet;
                    if (tmp is null)
                    {
                        row_gStatNet = DS_ServiceSettings.Tables[0].NewRow();
                        row_gStatNet["Key"] = "GlobalStatusNetworkNotification";
                        // This is the same pattern for the network channel: "True" is stored on
                        // creation, and the static field is only refreshed from a row that already
                        // exists.
                        row_gStatNet["Value"] = true;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_gStatNet);
                        flg = true;
                        tmp = null;
                    }
                    else
                    {
                        // If this value fails to parse, statusEmailNotification has already been
                        // updated while statusSmsNotification has not. The three fields can
                        // therefore be left partly refreshed when the getter throws.
                        statusNetworkNotification = Convert.ToBoolean(tmp["Value"]);
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("GlobalStatusSmsNotification");
                    DataRow row_GlSNn;
                    if (tmp is null)
                    {
                        row_GlSNn = DS_ServiceSettings.Tables[0].NewRow();
                        row_GlSNn["Key"] = "GlobalStatusSmsNotification";
                        row_GlSNn["Value"] = true;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_GlSNn);
                        flg = true;
                        tmp = null;
                    }
                    else
                    {
                        // This is the last of the three switches. It is reached only if both
                        // earlier ones parsed or were newly created.
                        statusSmsNotification = Convert.ToBoolean(tmp["Value"]);
                    }

                    // Scheduler settings come next: a UseScheduler switch defaulting to "False",
                    // seven weekday switches, six numbered range pairs, and enable flags for
                    // ranges 2 to 6.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("UseScheduler");
                    DataRow row_Scheduler;
                    if (tmp is null)
                    {
                        row_Scheduler = DS_ServiceSettings.Tables[0].NewRow();
                        row_Scheduler["Key"] = "UseScheduler";
                        row_Scheduler["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Scheduler);
                        flg = true;
                        tmp = null;
                    }

                    // The weekday keys start with a lower-case letter, unlike most other keys.
                    // With the default case-insensitive lookup, a saved "StatusSunday" would still
                    // match this Find and would not be duplicated.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("statusSunday");
                    DataRow row_statusSunday;
                    if (tmp is null)
                    {
                        row_statusSunday = DS_ServiceSettings.Tables[0].NewRow();
                        row_statusSunday["Key"] = "statusSunday";
                        // All seven weekdays default to "True", so a fresh schedule covers the
                        // whole week.
                        row_statusSunday["Value"] = true;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_statusSunday);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("statusMonday");
                    DataRow row_StatusMOnday;
                    if (tmp is null)
                    {
                        row_StatusMOnday = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatusMOnday["Key"] = "statusMonday";
                        row_StatusMOnday["Value"] = true;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatusMOnday);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("statusTuesday");
                    DataRow row_StatusTuesday;
                    if (tmp is null)
                    {
                        row_StatusTuesday = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatusTuesday["Key"] = "statusTuesday";
                        row_StatusTuesday["Value"] = true;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatusTuesday);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("statusWednesday");
                    DataRow row_StatusWednesday;
                    if (tmp is null)
                    {
                        row_StatusWednesday = DS_ServiceSettings.Tables[0].NewRow();
                        row_StatusWednesday["Key"] = "statusWednesday";
                        row_StatusWednesday["Value"] = true;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_StatusWednesday);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("statusThursday");
                    DataRow row_statusThursday;
                    if (tmp is null)
                    {
                        row_statusThursday = DS_ServiceSettings.Tables[0].NewRow();
                        row_statusThursday["Key"] = "statusThursday";
                        row_statusThursday["Value"] = true;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_statusThursday);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("statusFriday");
                    DataRow row_Statu;
                    if (tmp is null)
                    {
                        row_Statu = DS_ServiceSettings.Tables[0].NewRow();
                        row_Statu["Key"] = "statusFriday";
                        row_Statu["Value"] = true;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Statu);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("statusSaturday");
                    DataRow row_statusSaturda;
                    if (tmp is null)
                    {
                        row_statusSaturda = DS_ServiceSettings.Tables[0].NewRow();
                        row_statusSaturda["Key"] = "statusSaturday";
                        row_statusSaturda["Value"] = true;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_statusSaturda);
                        flg = true;
                        tmp = null;
                    }

                    // Each range has a _1 key and a _2 key, both defaulting to
                    // DateTime.Today.Ticks: local midnight at the start of the current day,
                    // written as a decimal count of 100-nanosecond intervals. A newly created pair
                    // therefore starts and ends at the same instant.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("range1_1");
                    DataRow row_Range1_1;
                    if (tmp is null)
                    {
                        row_Range1_1 = DS_ServiceSettings.Tables[0].NewRow();
                        row_Range1_1["Key"] = "range1_1";
                        // The ticks are stored as a plain digit string. long.Parse turns the text
                        // back into the same value, and new DateTime(ticks) restores the day.
                        row_Range1_1["Value"] = DateTime.Today.Ticks.ToString();
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Range1_1);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("range1_2");
                    DataRow row_Range1_2;
                    if (tmp is null)
                    {
                        row_Range1_2 = DS_ServiceSettings.Tables[0].NewRow();
                        row_Range1_2["Key"] = "range1_2";
                        // Each default reads DateTime.Today afresh. If a first run crosses
                        // midnight between two of these blocks, the two ends of a pair can differ
                        // by one day's worth of ticks.
                        row_Range1_2["Value"] = DateTime.Today.Ticks.ToString();
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Range1_2);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("range2_1");
                    DataRow row_Range2_1;
                    if (tmp is null)
                    {
                        row_Range2_1 = DS_ServiceSettings.Tables[0].NewRow();
                        row_Range2_1["Key"] = "range2_1";
                        row_Range2_1["Value"] = DateTime.Today.Ticks.ToString();
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Range2_1);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("range2_2");
                    DataRow row_Range2_2;
                    if (tmp is null)
                    {
                        row_Range2_2 = DS_ServiceSettings.Tables[0].NewRow();
                        row_Range2_2["Key"] = "range2_2";
                        row_Range2_2["Value"] = DateTime.Today.Ticks.ToString();
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Range2_2);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("range3_1");
                    DataRow row_Range3_1;
                    if (tmp is null)
                    {
                        row_Range3_1 = DS_ServiceSettings.Tables[0].NewRow();
                        row_Range3_1["Key"] = "range3_1";
                        row_Range3_1["Value"] = DateTime.Today.Ticks.ToString();
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Range3_1);
                        flg = true;
                        tmp = null;
                    }

                    // Pairs are created in the order range1_1, range1_2, range2_1 and so on, so
                    // each range's two bounds sit next to each other in a freshly written file.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("range3_2");
                    DataRow row_Range3_2;
                    if (tmp is null)
                    {
                        row_Range3_2 = DS_ServiceSettings.Tables[0].NewRow();
                        row_Range3_2["Key"] = "range3_2";
                        row_Range3_2["Value"] = DateTime.Today.Ticks.ToString();
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Range3_2);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("range4_1");
                    DataRow row_Range4_1;
                    if (tmp is null)
                    {
                        row_Range4_1 = DS_ServiceSettings.Tables[0].NewRow();
                        row_Range4_1["Key"] = "range4_1";
                        row_Range4_1["Value"] = DateTime.Today.Ticks.ToString();
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Range4_1);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("range4_2");
                    DataRow row_Range4_2;
                    if (tmp is null)
                    {
                        row_Range4_2 = DS_ServiceSettings.Tables[0].NewRow();
                        row_Range4_2["Key"] = "range4_2";
                        row_Range4_2["Value"] = DateTime.Today.Ticks.ToString();
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Range4_2);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("range5_1");
                    DataRow row_Range5_1;
                    if (tmp is null)
                    {
                        row_Range5_1 = DS_ServiceSettings.Tables[0].NewRow();
                        row_Range5_1["Key"] = "range5_1";
                        row_Range5_1["Value"] = DateTime.Today.Ticks.ToString();
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Range5_1);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("range5_2");
                    DataRow row_Range5_2;
                    if (tmp is null)
                    {
                        row_Range5_2 = DS_ServiceSettings.Tables[0].NewRow();
                        row_Range5_2["Key"] = "range5_2";
                        row_Range5_2["Value"] = DateTime.Today.Ticks.ToString();
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Range5_2);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("range6_1");
                    DataRow row_Range6_1;
                    if (tmp is null)
                    {
                        row_Range6_1 = DS_ServiceSettings.Tables[0].NewRow();
                        row_Range6_1["Key"] = "range6_1";
                        row_Range6_1["Value"] = DateTime.Today.Ticks.ToString();
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Range6_1);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("range6_2");
                    DataRow row_Range6_2;
                    if (tmp is null)
                    {
                        row_Range6_2 = DS_ServiceSettings.Tables[0].NewRow();
                        row_Range6_2["Key"] = "range6_2";
                        row_Range6_2["Value"] = DateTime.Today.Ticks.ToString();
                        DS_ServiceSettings.Tables[0].Rows.Add(row_Range6_2);
                        flg = true;
                        tmp = null;
                    }

                    // There is no useRange1 key: range 1 has only its two bounds, while ranges 2
                    // to 6 each get an on/off flag defaulting to "False".
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("useRange2");
                    DataRow row_useRange2;
                    if (tmp is null)
                    {
                        row_useRange2 = DS_ServiceSettings.Tables[0].NewRow();
                        row_useRange2["Key"] = "useRange2";
                        row_useRange2["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_useRange2);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("useRange3");
                    DataRow row_UseRange3;
                    if (tmp is null)
                    {
                        row_UseRange3 = DS_ServiceSettings.Tables[0].NewRow();
                        row_UseRange3["Key"] = "useRange3";
                        row_UseRange3["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_UseRange3);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("useRange4");
                    DataRow row_UseRange4;
                    if (tmp is null)
                    {
                        row_UseRange4 = DS_ServiceSettings.Tables[0].NewRow();
                        row_UseRange4["Key"] = "useRange4";
                        row_UseRange4["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_UseRange4);
                        flg = true;
                        tmp = null;
                    }

                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("useRange5");
                    DataRow row_UseRange5;
                    if (tmp is null)
                    {
                        row_UseRange5 = DS_ServiceSettings.Tables[0].NewRow();
                        row_UseRange5["Key"] = "useRange5";
                        row_UseRange5["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_UseRange5);
                        flg = true;
                        tmp = null;
                    }

                    // This is the last default. After it, flg tells whether any of the 128 General
                    // keys was missing or template 1 was rewritten.
                    tmp = DS_ServiceSettings.Tables[0].Rows.Find("useRange6");
                    DataRow row_UseRange6;
                    if (tmp is null)
                    {
                        row_UseRange6 = DS_ServiceSettings.Tables[0].NewRow();
                        row_UseRange6["Key"] = "useRange6";
                        row_UseRange6["Value"] = false;
                        DS_ServiceSettings.Tables[0].Rows.Add(row_UseRange6);
                        flg = true;
                        tmp = null;
                    }



                    // Writing only when flg is set leaves the file untouched on ordinary reads.
                    // WriteXml writes every table, including the four list tables and their
                    // current rows. This overload writes data only, with no inline schema.
                    if (flg)
                    {
                        // If the folder holding serviceSettingsPath can't be written, WriteXml
                        // throws. The catch then passes the exception on, so the reader gets no
                        // DataSet from this read.
                        DS_ServiceSettings.WriteXml(serviceSettingsPath);
                    }
                }

                catch (Exception ex)
                {
                    // The exception goes on to whoever read the property, and the AcceptChanges
                    // and return below are skipped. DS_ServiceSettings still holds the partly
                    // filled set until the next read Resets it.
                    throw ex;
                }

                // AcceptChanges turns every added or edited row into Unchanged. A caller that
                // later edits values and checks RowState or GetChanges then sees only its own
                // edits, not the defaults added here.
                DS_ServiceSettings.AcceptChanges();
                // The shared static instance itself is returned, not a copy. Whatever a caller
                // changes in it is the same object this getter will Reset on the next read.
                return DS_ServiceSettings;
            }
        }
    }
}
