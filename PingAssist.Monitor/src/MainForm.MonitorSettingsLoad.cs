/*
 * Loads the monitor window's settings and layout sizes from two XML files into DataSets, and
 * reapplies them to form fields and controls. Load_MonitorSettings fills a key/value "General"
 * table and an "ExternalCommands" table. Load_MonitorSizes fills a key/value table of splitter
 * positions, list column widths and two detail flags. Both loaders read the file, key the first
 * table on its Key column, copy known values out, add a default row for each missing key, write
 * the file back only when a row was added, and finally call AcceptChanges. The group-panel toggle
 * saves its state through the ShowGroups row, which Load_MonitorSettings adds when the file lacks
 * it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net.NetworkInformation;
using System.Data;
using System.Media;
using System.Drawing;


namespace PingAssist
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Toggles the groups panel (Panel1 of splitContainer2), saves the new state, then rebuilds
        /// the host list so it matches the new layout. The current collapsed state of the panel
        /// decides the direction, so the button and the stored flag follow the panel rather than
        /// the other way round.
        /// </summary>
        private void btnShowGroups_Click(object sender, EventArgs e)
        {
            // The tooltip timer is stopped and the tooltip parameters are cleared before the
            // layout changes, so a pending tooltip does not fire against controls that are about
            // to move or hide.
            timerToolTip.Stop();
            SetToolTipParameters(null);
            
            // A collapsed panel means groups are currently hidden, so this branch turns them on.
            // It swaps both group buttons to the "on" images in large and small sizes, and enables
            // ribbonPanel1 together with the panel.
            if (splitContainer2.Panel1Collapsed)
            {
                MonitorSettings_ShowGroups = true;
                btnGroups.Image = LoadImage("groupson-32.png");
                btnGroups1.Image = LoadImage("groupson-32.png");
                btnGroups.SmallImage = LoadImage("groupson-16.gif");
                btnGroups1.SmallImage = LoadImage("groupson-16.gif");
                splitContainer2.Panel1Collapsed = false;
                ribbonPanel1.Enabled = true;
            }
            else
            {
                // Groups are currently shown, so this branch hides them. It mirrors the branch
                // above with the "off" images and disables ribbonPanel1.
                MonitorSettings_ShowGroups = false;
                btnGroups.Image = LoadImage("groupsoff-32.png");
                btnGroups1.Image = LoadImage("groupsoff-32.png");
                btnGroups.SmallImage = LoadImage("groupsoff-16.gif");
                btnGroups1.SmallImage = LoadImage("groupsoff-16.gif");
                splitContainer2.Panel1Collapsed = true;
                ribbonPanel1.Enabled = false;
            }
            // Load_MonitorSettings sets Key as the primary key of this table, which is what makes
            // Find by key work. If the ShowGroups row is missing, the panel still toggles but the
            // state is not saved.
            DataRow drow = DS_MonitorSettings.Tables[0].Rows.Find("ShowGroups");
            if (drow != null)
            {
                // The Value column is a plain string column, so the bool is stored as its string
                // form ("True" or "False"). Load_MonitorSettings reads it back with
                // Convert.ToBoolean.
                drow["Value"] = MonitorSettings_ShowGroups;
                Save_MonitorSettings();
            }

            // The form is repainted before the wait cursor is set and the list is reloaded, so the
            // new panel layout appears before the possibly slow reload starts.
            this.Refresh();
            this.Cursor = Cursors.WaitCursor;
            // Rebuilding the host list and then the group results, in this order, brings both
            // views in line with the new ShowGroups state.
            Load_ListViewHost1();
            Update_GroupResults(null);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Builds the settings DataSet from MonitorSettings_FileName and copies selected values
        /// into MonitorSettings_* and related fields. For each key, a stored value is read into its
        /// field, and a missing key gets a default row. Keys from AlarmOnEmailNotification onward
        /// are only created when missing and are not copied into fields here. A read failure is
        /// discarded, so a missing or unreadable file gives all defaults. Conversion errors in the
        /// finally block are not caught, and they propagate to the caller.
        /// </summary>
        private void Load_MonitorSettings()
        {
            // Reset drops all existing tables and rows, so reloading starts from the schema
            // defined below plus whatever ReadXml adds.
            DS_MonitorSettings.Reset();
            // The General table's Key and Value columns are added without a type, so both are
            // string columns. Every default written below is stored as text, for example 1 becomes
            // "1" and false becomes "False".
            DataTable dtbl = new DataTable();
            dtbl.TableName = "General";
            dtbl.Columns.Add("Key");
            dtbl.Columns.Add("Value");
            DS_MonitorSettings.Tables.Add(dtbl);

            // ExternalCommands is Tables[1]. Its Id column is a long auto-increment primary key,
            // so rows added below without an Id get one assigned.
            DataTable dtbl_ExternalCommands = new DataTable();
            dtbl_ExternalCommands.TableName = "ExternalCommands";
            dtbl_ExternalCommands.Columns.Add("Id", typeof(long));
            dtbl_ExternalCommands.Columns.Add("Name", typeof(string));
            dtbl_ExternalCommands.Columns.Add("Path", typeof(string));
            dtbl_ExternalCommands.Columns.Add("Parameters", typeof(string));
            DS_MonitorSettings.Tables.Add(dtbl_ExternalCommands);
            // The primary key on Id is set before ReadXml, so rows read from the file are checked
            // for unique Ids as they load.
            DS_MonitorSettings.Tables[1].PrimaryKey = new DataColumn[] { DS_MonitorSettings.Tables[1].Columns[0] };
            DS_MonitorSettings.Tables[1].Columns[0].AutoIncrement = true;
            
            try
            {
                // The file is read into the schema defined above. Any exception (missing file,
                // malformed XML) is swallowed, leaving the tables as they stand, and the finally
                // block then supplies defaults.
                DS_MonitorSettings.ReadXml(MonitorSettings_FileName);
            }
            catch
            {
            }
            finally
            {
                // Key becomes the primary key only after loading, so Rows.Find can look settings
                // up by name. Setting it throws if the file holds the same Key twice, or a null
                // Key, and that exception is not caught here.
                DS_MonitorSettings.Tables[0].PrimaryKey = new DataColumn[] { DS_MonitorSettings.Tables[0].Columns[0] };
                // newrows is set whenever a default row is added anywhere below. It decides
                // whether the file is rewritten at the end, so a file that already holds every key
                // is not written again.
                bool newrows = false;
                // A non-empty stored Code is passed through XorText with 777 before it is kept in
                // MonitorSettings_Code. An empty value is kept as an empty string without that
                // call. A missing row is added with an empty value.
                DataRow drow = DS_MonitorSettings.Tables[0].Rows.Find("Code");
                if (drow != null)
                {
                    if (drow["Value"].ToString().Length > 0)
                        MonitorSettings_Code = XorText(drow["Value"].ToString(), 777);
                    else
                        MonitorSettings_Code = "";
                    drow = null;
                }
                else
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "Code";
                    newrow["Value"] = "";
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    MonitorSettings_Code = "";
                    drow = null;
                }
                // Connect is read as text into MonitorSettings_ServiceAddress. When the row is
                // missing, the field's current value is saved as the default, so whatever the
                // field held before this call is what gets persisted.
                drow = DS_MonitorSettings.Tables[0].Rows.Find("Connect");
                if (drow != null)
                {
                    MonitorSettings_ServiceAddress = drow["Value"].ToString();
                    drow = null;
                }
                else
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "Connect";
                    newrow["Value"] = MonitorSettings_ServiceAddress;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                // When the row exists, its text is converted with Convert.ToInt32, which throws on
                // non-numeric text. When it is missing, a row with 1 is added, but
                // RelustsUpdateInterval itself is not assigned and keeps its prior value for this
                // run.
                drow = DS_MonitorSettings.Tables[0].Rows.Find("RelustsUpdateInterval");
                if (drow != null)
                {
                    RelustsUpdateInterval = Convert.ToInt32(drow["Value"]);
                    drow = null;
                }
                else
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "RelustsUpdateInterval";
                    newrow["Value"] = 1;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                // HostListStyle is read with Convert.ToByte, so stored text outside 0–255 throws.
                // A missing row is seeded from the field's current value.
                drow = DS_MonitorSettings.Tables[0].Rows.Find("HostListStyle");
                if (drow != null)
                {
                    MonitorSettings_HostListStyle = Convert.ToByte(drow["Value"]);
                    drow = null;
                }
                else
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "HostListStyle";
                    newrow["Value"] = MonitorSettings_HostListStyle;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                // Unlike the keys above, a missing ProgressbarMxmValue sets both the row and the
                // field to 500, so the field matches the saved default right away.
                drow = DS_MonitorSettings.Tables[0].Rows.Find("ProgressbarMxmValue");
                if (drow != null)
                {
                    MonitorSettings_ProgressbarMxmValue = Convert.ToInt32(drow["Value"]);
                    drow = null;
                }
                else
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "ProgressbarMxmValue";
                    newrow["Value"] = 500;
                    MonitorSettings_ProgressbarMxmValue = 500;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                // Missing sound paths default to files under a Sounds folder beside the
                // executable, for example StartupPath + "\Sounds\AlarmON.wav". Both the row and
                // the field get the same string. Stored paths are used as they are, and their
                // existence is not checked here.
                drow = DS_MonitorSettings.Tables[0].Rows.Find("SoundAlarmOn");
                if (drow != null)
                {
                    MonitorSettings_SoundAlarmOn = drow["Value"].ToString();
                    drow = null;
                }
                else
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "SoundAlarmOn";
                    newrow["Value"] = Application.StartupPath + "\\Sounds\\AlarmON.wav";
                    MonitorSettings_SoundAlarmOn = Application.StartupPath + "\\Sounds\\AlarmON.wav";
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("SoundAlarmOff");
                if (drow != null)
                {
                    MonitorSettings_SoundAlarmOff = drow["Value"].ToString();
                    drow = null;
                }
                else
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "SoundAlarmOff";
                    newrow["Value"] = Application.StartupPath + "\\Sounds\\AlarmOff.wav";
                    MonitorSettings_SoundAlarmOff = Application.StartupPath + "\\Sounds\\AlarmOff.wav";
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                // ConfirmSoundAlarm text goes through Convert.ToBoolean, which accepts only "True"
                // or "False" (any case, padding allowed) and throws on anything else. A missing
                // row sets both the row and the field to false.
                drow = DS_MonitorSettings.Tables[0].Rows.Find("ConfirmSoundAlarm");
                if (drow != null)
                {
                    MonitorSettings_ConfirmSoundAlarm = Convert.ToBoolean(drow["Value"].ToString());
                    drow = null;
                }
                else
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "ConfirmSoundAlarm";
                    newrow["Value"] = false;
                    MonitorSettings_ConfirmSoundAlarm = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                // ShowGroups, ShowEvents, EnableSoundAlarm and EnableTrayAlarm follow the same
                // pattern. A stored value is converted to bool into its field, and a missing key
                // is seeded from the field's current value. Note the key and field names differ
                // for the sound and tray flags, for example EnableSoundAlarm is read into
                // MonitorSettings_EnableSoundNotification.
                drow = DS_MonitorSettings.Tables[0].Rows.Find("ShowGroups");
                if (drow != null)
                {
                    MonitorSettings_ShowGroups = Convert.ToBoolean(drow["Value"]);
                    drow = null;
                }
                else
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "ShowGroups";
                    newrow["Value"] = MonitorSettings_ShowGroups;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("ShowEvents");
                if (drow != null)
                {
                    MonitorSettings_ShowEvents = Convert.ToBoolean(drow["Value"]);
                    drow = null;
                }
                else
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "ShowEvents";
                    newrow["Value"] = MonitorSettings_ShowEvents;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("EnableSoundAlarm");
                if (drow != null)
                {
                    MonitorSettings_EnableSoundNotification = Convert.ToBoolean(drow["Value"]);
                    drow = null;
                }
                else
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "EnableSoundAlarm";
                    newrow["Value"] = MonitorSettings_EnableSoundNotification;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("EnableTrayAlarm");
                if (drow != null)
                {
                    MonitorSettings_EnableTrayNotification = Convert.ToBoolean(drow["Value"]);
                    drow = null;
                }
                else
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "EnableTrayAlarm";
                    newrow["Value"] = MonitorSettings_EnableTrayNotification;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                // From here to PingStatistics, each key is only guaranteed to exist, with a fixed
                // default. None of them is read into a field in this method.
                drow = DS_MonitorSettings.Tables[0].Rows.Find("AlarmOnEmailNotification");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "AlarmOnEmailNotification";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("AlarmOffEmailNotification");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "AlarmOffEmailNotification";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("AlarmOnSoundNotification");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "AlarmOnSoundNotification";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("AlarmOffSoundNotification");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "AlarmOffSoundNotification";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("AlarmOnTrayNotification");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "AlarmOnTrayNotification";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("AlarmOffTrayNotification");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "AlarmOffTrayNotification";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("AlarmOnNetworkNotification");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "AlarmOnNetworkNotification";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("AlarmOffNetworkNotification");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "AlarmOffNetworkNotification";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("AlarmOnSmsNotification");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "AlarmOnSmsNotification";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("AlarmOffSmsNotification");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "AlarmOffSmsNotification";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                // Ping defaults are stored as text: PingSize 32, PingTTL 255, PingTimeout 5000,
                // PingInterval 60. Existing values are left untouched and are not range-checked
                // here.
                drow = DS_MonitorSettings.Tables[0].Rows.Find("PingSize");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "PingSize";
                    newrow["Value"] = 32;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("PingTTL");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "PingTTL";
                    newrow["Value"] = 255;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("PingTimeout");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "PingTimeout";
                    newrow["Value"] = 5000;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("PingInterval");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "PingInterval";
                    newrow["Value"] = 60;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                // Both attempt counts default to 2 and are only added when absent.
                drow = DS_MonitorSettings.Tables[0].Rows.Find("PingAttemptsBeforeAlarmOn");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "PingAttemptsBeforeAlarmOn";
                    newrow["Value"] = 2;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("PingAttemptsBeforeAlarmOff");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "PingAttemptsBeforeAlarmOff";
                    newrow["Value"] = 2;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                // The four logging and statistics switches (AlarmLog, AlarmStatistics, PingLog,
                // PingStatistics) default to false.
                drow = DS_MonitorSettings.Tables[0].Rows.Find("AlarmLog");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "AlarmLog";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("AlarmStatistics");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "AlarmStatistics";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("PingLog");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "PingLog";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }
                drow = DS_MonitorSettings.Tables[0].Rows.Find("PingStatistics");
                if (drow == null)
                {
                    DataRow newrow = DS_MonitorSettings.Tables[0].NewRow();
                    newrow["Key"] = "PingStatistics";
                    newrow["Value"] = false;
                    DS_MonitorSettings.Tables[0].Rows.Add(newrow);
                    newrows = true;
                    drow = null;
                }

                //Add defaults external commands
                if (DS_MonitorSettings.Tables[1].Rows.Count == 0)
                {
                    // Three commands are seeded only when the commands table is completely empty,
                    // so a file with even one command gets none of them. Each one runs cmd with
                    // /K, and the text between percent signs is stored exactly as written. Their
                    // Ids come from the auto-increment column.
                    DataRow newrow = DS_MonitorSettings.Tables[1].NewRow();
                    newrow["Name"] = "Ping";
                    newrow["Path"] = "cmd";
                    newrow["Parameters"] = "/K ping %IP-addres or DNS-name% -t";
                    DS_MonitorSettings.Tables[1].Rows.Add(newrow);

                    newrow = DS_MonitorSettings.Tables[1].NewRow();
                    newrow["Name"] = "Tracert";
                    newrow["Path"] = "cmd";
                    newrow["Parameters"] = "/K tracert %IP-addres or DNS-name%";
                    DS_MonitorSettings.Tables[1].Rows.Add(newrow);

                    newrow = DS_MonitorSettings.Tables[1].NewRow();
                    newrow["Name"] = "Nslookup";
                    newrow["Path"] = "cmd";
                    newrow["Parameters"] = "/K nslookup %IP-addres or DNS-name%";
                    DS_MonitorSettings.Tables[1].Rows.Add(newrow);

                    // Seeding the commands counts as a change, so the file gets rewritten with
                    // them.
                    newrows = true;
                }

                // WriteXml writes both tables, including rows that came from the file, so the
                // rewritten file holds the full current settings rather than only the new
                // defaults.
                if (newrows)
                    DS_MonitorSettings.WriteXml(MonitorSettings_FileName);
                // MonitorSettings_StatusCode is computed from MonitorSettings_Code as set above,
                // by applying chkRgn to the result of getMd5Hash. It is recomputed on every load,
                // whether or not the file was rewritten.
                MonitorSettings_StatusCode = chkRgn(getMd5Hash(MonitorSettings_Code));
            }
            // AcceptChanges marks every loaded and defaulted row as unchanged, so later change
            // tracking starts from this state. It is skipped if anything in the finally block
            // throws.
            DS_MonitorSettings.AcceptChanges();
        }

        /// <summary>
        /// Loads layout sizes from MonitorSizes_FileName and applies them to the two splitters, the
        /// host list columns and the MonitorSizes_* detail flags. A missing key gets a row that
        /// records the control's current size. Every exception after loading is swallowed by the
        /// inner catch. That catch also stops processing of any later keys and skips writing the
        /// file.
        /// </summary>
        private void Load_MonitorSizes()
        {
            // The container sizes are captured first, because the percentages for missing splitter
            // keys are computed against these values.
            Splitter1Height = this.splitContainer1.Height;
            Splitter2Width = this.splitContainer2.Width;
            DS_MonitorSizes.Reset();
            try
            {
                // If reading fails, the catch creates an empty General table and writes it. The
                // finally block then finds no keys, adds every default, and writes the file a
                // second time with them.
                DS_MonitorSizes.ReadXml(MonitorSizes_FileName);
            }
            catch
            {
                DataTable dtbl = new DataTable();
                dtbl.TableName = "General";
                dtbl.Columns.Add("Key");
                dtbl.Columns.Add("Value");
                DS_MonitorSizes.Tables.Add(dtbl);
                DS_MonitorSizes.WriteXml(MonitorSizes_FileName);
            }
            finally
            {
                try
                {
                    // Keying the table on Key enables Find. Duplicate keys in the file make this
                    // throw, and the inner catch then skips the whole restore.
                    DS_MonitorSizes.Tables[0].PrimaryKey = new DataColumn[] { DS_MonitorSizes.Tables[0].Columns[0] };
                    bool newrows = false;
                    // Panel1Width is kept as a percentage of splitContainer1's height. Stored "25"
                    // with a 600-pixel height gives 25/100*600 = 150 for SplitterDistance. An
                    // empty value leaves the splitter as it is. A result outside the splitter's
                    // allowed range throws into the inner catch.
                    DataRow drow = DS_MonitorSizes.Tables[0].Rows.Find("Panel1Width");
                    if (drow != null)
                    {
                        if (drow["Value"].ToString().Length > 0)
                        {
                            splitContainer1.SplitterDistance=Convert.ToInt32(Convert.ToDouble(drow["Value"].ToString())/100*splitContainer1.Height);
                        }
                        drow = null;
                    }
                    else
                    {
                        DataRow newrow = DS_MonitorSizes.Tables[0].NewRow();
                        newrow["Key"] = "Panel1Width";
                        // The default percentage is computed from the current splitter: a distance
                        // of 150 with Splitter1Height 600 gives 150/600*100 = 25, stored as the
                        // int 25 (as text, since the column is a string column).
                        newrow["Value"] = Convert.ToInt32(((double)splitContainer1.SplitterDistance / (double)Splitter1Height) * 100);
                        DS_MonitorSizes.Tables[0].Rows.Add(newrow);
                        newrows = true;
                        drow = null;
                    }
                    // Panel2Width works the same way against splitContainer2's width. For example,
                    // "30" with a 1000-pixel width sets SplitterDistance to 300.
                    drow = DS_MonitorSizes.Tables[0].Rows.Find("Panel2Width");
                    if (drow != null)
                    {
                        if (drow["Value"].ToString().Length > 0)
                        {
                            splitContainer2.SplitterDistance = Convert.ToInt32(Convert.ToDouble(drow["Value"].ToString()) / 100 * splitContainer2.Width);
                        }
                        drow = null;
                    }
                    else
                    {
                        DataRow newrow = DS_MonitorSizes.Tables[0].NewRow();
                        newrow["Key"] = "Panel2Width";
                        newrow["Value"] = Convert.ToInt32(((double)splitContainer2.SplitterDistance / (double)Splitter2Width) * 100);
                        DS_MonitorSizes.Tables[0].Rows.Add(newrow);
                        newrows = true;
                        drow = null;
                    }
                    // Column widths are stored in pixels as text and applied with Convert.ToInt32.
                    // An empty value keeps the current width. A missing key records the current
                    // width. Column1Width maps to Columns[0], and Column2Width through
                    // Column7Width map to Columns[2] through Columns[7].
                    drow = DS_MonitorSizes.Tables[0].Rows.Find("Column1Width");
                    if (drow != null)
                    {
                        if (drow["Value"].ToString().Length > 0)
                        {
                            listViewHost1.Columns[0].Width=Convert.ToInt32(drow["Value"].ToString());
                        }
                        drow = null;
                    }
                    else
                    {
                        DataRow newrow = DS_MonitorSizes.Tables[0].NewRow();
                        newrow["Key"] = "Column1Width";
                        newrow["Value"] = listViewHost1.Columns[0].Width.ToString();
                        DS_MonitorSizes.Tables[0].Rows.Add(newrow);
                        newrows = true;
                        drow = null;
                    }
                    drow = DS_MonitorSizes.Tables[0].Rows.Find("Column2Width");
                    if (drow != null)
                    {
                        if (drow["Value"].ToString().Length > 0)
                        {
                            listViewHost1.Columns[2].Width=Convert.ToInt32(drow["Value"].ToString());
                        }
                        drow = null;
                    }
                    else
                    {
                        DataRow newrow = DS_MonitorSizes.Tables[0].NewRow();
                        newrow["Key"] = "Column2Width";
                        newrow["Value"] = listViewHost1.Columns[2].Width.ToString();
                        DS_MonitorSizes.Tables[0].Rows.Add(newrow);
                        newrows = true;
                        drow = null;
                    }
                    drow = DS_MonitorSizes.Tables[0].Rows.Find("Column3Width");
                    if (drow != null)
                    {
                        if (drow["Value"].ToString().Length > 0)
                        {
                            listViewHost1.Columns[3].Width=Convert.ToInt32(drow["Value"].ToString());
                        }
                        drow = null;
                    }
                    else
                    {
                        DataRow newrow = DS_MonitorSizes.Tables[0].NewRow();
                        newrow["Key"] = "Column3Width";
                        newrow["Value"] = listViewHost1.Columns[3].Width.ToString();
                        DS_MonitorSizes.Tables[0].Rows.Add(newrow);
                        newrows = true;
                        drow = null;
                    }
                    drow = DS_MonitorSizes.Tables[0].Rows.Find("Column4Width");
                    if (drow != null)
                    {
                        if (drow["Value"].ToString().Length > 0)
                        {
                            listViewHost1.Columns[4].Width=Convert.ToInt32(drow["Value"].ToString());
                        }
                        drow = null;
                    }
                    else
                    {
                        DataRow newrow = DS_MonitorSizes.Tables[0].NewRow();
                        newrow["Key"] = "Column4Width";
                        newrow["Value"] = listViewHost1.Columns[4].Width.ToString();
                        DS_MonitorSizes.Tables[0].Rows.Add(newrow);
                        newrows = true;
                        drow = null;
                    }
                    drow = DS_MonitorSizes.Tables[0].Rows.Find("Column5Width");
                    if (drow != null)
                    {
                        if (drow["Value"].ToString().Length > 0)
                        {
                            listViewHost1.Columns[5].Width=Convert.ToInt32(drow["Value"].ToString());
                        }
                        drow = null;
                    }
                    else
                    {
                        DataRow newrow = DS_MonitorSizes.Tables[0].NewRow();
                        newrow["Key"] = "Column5Width";
                        newrow["Value"] = listViewHost1.Columns[5].Width.ToString();
                        DS_MonitorSizes.Tables[0].Rows.Add(newrow);
                        newrows = true;
                        drow = null;
                    }
                    drow = DS_MonitorSizes.Tables[0].Rows.Find("Column6Width");
                    if (drow != null)
                    {
                        if (drow["Value"].ToString().Length > 0)
                        {
                            listViewHost1.Columns[6].Width=Convert.ToInt32(drow["Value"].ToString());
                        }
                        drow = null;
                    }
                    else
                    {
                        DataRow newrow = DS_MonitorSizes.Tables[0].NewRow();
                        newrow["Key"] = "Column6Width";
                        newrow["Value"] = listViewHost1.Columns[6].Width.ToString();
                        DS_MonitorSizes.Tables[0].Rows.Add(newrow);
                        newrows = true;
                        drow = null;
                    }
                    drow = DS_MonitorSizes.Tables[0].Rows.Find("Column7Width");
                    if (drow != null)
                    {
                        if (drow["Value"].ToString().Length > 0)
                        {
                            listViewHost1.Columns[7].Width=Convert.ToInt32(drow["Value"].ToString());
                        }
                        drow = null;
                    }
                    else
                    {
                        DataRow newrow = DS_MonitorSizes.Tables[0].NewRow();
                        newrow["Key"] = "Column7Width";
                        newrow["Value"] = listViewHost1.Columns[7].Width.ToString();
                        DS_MonitorSizes.Tables[0].Rows.Add(newrow);
                        newrows = true;
                        drow = null;
                    }
                    // Column8Width is stored for Columns[1], the column between the first and
                    // third. listViewHost1 must have at least eight columns, or the indexing
                    // throws into the inner catch.
                    drow = DS_MonitorSizes.Tables[0].Rows.Find("Column8Width");
                    if (drow != null)
                    {
                        if (drow["Value"].ToString().Length > 0)
                        {
                            listViewHost1.Columns[1].Width=Convert.ToInt32(drow["Value"].ToString());
                        }
                        drow = null;
                    }
                    else
                    {
                        DataRow newrow = DS_MonitorSizes.Tables[0].NewRow();
                        newrow["Key"] = "Column8Width";
                        newrow["Value"] = listViewHost1.Columns[1].Width.ToString();
                        DS_MonitorSizes.Tables[0].Rows.Add(newrow);
                        newrows = true;
                        drow = null;
                    }
                    // The two detail flags are read with Convert.ToBoolean when non-empty. When
                    // the key is missing, the row is saved as false, but
                    // MonitorSizes_HostFormDetailed or MonitorSizes_GroupFormDetailed is not
                    // assigned and keeps its current value.
                    drow = DS_MonitorSizes.Tables[0].Rows.Find("HostFormDetailed");
                    if (drow != null)
                    {
                        if (drow["Value"].ToString().Length > 0)
                        {
                            MonitorSizes_HostFormDetailed = Convert.ToBoolean(drow["Value"].ToString());
                        }
                        drow = null;
                    }
                    else
                    {
                        DataRow newrow = DS_MonitorSizes.Tables[0].NewRow();
                        newrow["Key"] = "HostFormDetailed";
                        newrow["Value"] = false;
                        DS_MonitorSizes.Tables[0].Rows.Add(newrow);
                        newrows = true;
                        drow = null;
                    }
                    drow = DS_MonitorSizes.Tables[0].Rows.Find("GroupFormDetailed");
                    if (drow != null)
                    {
                        if (drow["Value"].ToString().Length > 0)
                        {
                            MonitorSizes_GroupFormDetailed = Convert.ToBoolean(drow["Value"].ToString());
                        }
                        drow = null;
                    }
                    else
                    {
                        DataRow newrow = DS_MonitorSizes.Tables[0].NewRow();
                        newrow["Key"] = "GroupFormDetailed";
                        newrow["Value"] = false;
                        DS_MonitorSizes.Tables[0].Rows.Add(newrow);
                        newrows = true;
                        drow = null;
                    }
                    // The file is written only if some key was added, and only if no exception was
                    // raised earlier in this block.
                    if (newrows)
                        DS_MonitorSizes.WriteXml(MonitorSizes_FileName);
                }
                catch { }
            }
            // This runs even after a failed restore, because the inner catch absorbs errors.
            // Whatever rows were loaded or added are marked unchanged. If reading failed and no
            // table was created, DS_MonitorSizes has no tables, and this call simply has nothing
            // to accept.
            DS_MonitorSizes.AcceptChanges();
        }
    }
}
