/*
 * Fills the form's controls and schedule fields from the DataSet DS_ServiceSettings, which must
 * already be populated when Load_ServiceSettings runs. Table 0 acts as a name/value store: each
 * setting is looked up by its name as primary key, and its Value column becomes a checkbox state,
 * a number, some text, a radio choice or a schedule field. Tables 1, 2 and 4 supply Address rows
 * for three recipient lists, and table 3 supplies Task rows. After the values are loaded,
 * dependent labels, inputs and group boxes are enabled or disabled to match the loaded checkboxes.
 * A read-only property exposes _reconnectStatus.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Net.Mail;
using System.Net.NetworkInformation;

using PingAssist;

using ServerClient;

namespace PingAssist {
  public partial class SettingsForm : Form {
    /// <summary>
    /// Settings ablak betöltése listákkal
    /// </summary>
    private void Load_ServiceSettings() {
      // One row variable is reused for every lookup. Each block assigns it from Rows.Find before
      // testing it, so a missing key can never act on the row found by the block before.
      DataRow DR;

      // Rows.Find needs a primary key on table 0 whose values are the setting names, and throws
      // MissingPrimaryKeyException without one. A name with no row returns null, and the control
      // then keeps its designer default.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("StartPinging");
      if (DR != null) {
        // Convert.ToBoolean accepts a stored boolean or the strings "True"/"False" in any letter
        // case. Any other text, or DBNull, throws, and the rest of the method never runs. Every
        // later block that fills a field or control after this one stays unfilled.
        chkStartPinging.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      // This row is read only when StartPinging's row exists or not. Both are independent, and the
      // enabled state of this input is set later, in the Form statuses region.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("StartPingingDelay");
      if (DR != null) {
        // NumericUpDown.Value throws ArgumentOutOfRangeException when the number lies outside the
        // control's Minimum and Maximum. A stored delay must therefore fit the range configured on
        // numDelayPinging.
        numDelayPinging.Value = Convert.ToInt32(DR["Value"]);
        DR = null;
      }

      // Text settings are copied with ToString, so a DBNull value shows as an empty string rather
      // than throwing.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("DatabasePath");
      if (DR != null) {
        txtDbPath.Text = DR["Value"].ToString();
        DR = null;
      }

      // The switch that turns on e-mail alarm notifications. Later it also decides whether label7
      // and txtEmailAlarmNotifications are enabled.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailAlarmNotification");
      if (DR != null) {
        chkEmailAlarmNotifications.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      // Chooses one of two radio buttons from a stored method name.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("MethodEmailAlarmNotification");
      if (DR != null) {
        // The comparison is exact and case-sensitive: only the string "Body" selects rbtnSendBody.
        // "body", an empty value and any other text all select rbtnSendSubject.
        if (DR["Value"].ToString() != "Body") {
          rbtnSendSubject.Checked = true;
        } else {
          rbtnSendBody.Checked = true;
        }
        DR = null;
      }

      // Five subject text settings follow: the base one and the variants 1, 1_1, 2 and 2_1. Each
      // setting name maps to the text box with the matching suffix.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification");
      if (DR != null) {
        txtEmailAlarmNotifications.Text = DR["Value"].ToString();
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification1");
      if (DR != null) {
        txtEmailAlarmNotifications1.Text = DR["Value"].ToString();
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification1_1");
      if (DR != null) {
        txtEmailAlarmNotifications1_1.Text = DR["Value"].ToString();
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification2");
      if (DR != null) {
        txtEmailAlarmNotifications2.Text = DR["Value"].ToString();
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification2_1");
      if (DR != null) {
        txtEmailAlarmNotifications2_1.Text = DR["Value"].ToString();
        DR = null;
      }       

      // The switch for e-mail status notifications. Later it enables or disables label9,
      // txtEmailStatusNotifications and the groupBox7 container.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification");
      if (DR != null) {
        chkEmailStatusNotifications.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectStatusNotification");
      if (DR != null) {
        txtEmailStatusNotifications.Text = DR["Value"].ToString();
        DR = null;
      }

      // Twenty-four numbered settings, _00 through _23, each set the checkbox chkEml_ with the
      // same two-digit suffix. For example, EmailStatusNotification_07 drives chkEml_07. A missing
      // number leaves only that one checkbox at its default.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_00");
      if (DR != null) {
        chkEml_00.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_01");
      if (DR != null) {
        chkEml_01.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_02");
      if (DR != null) {
        chkEml_02.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_03");
      if (DR != null) {
        chkEml_03.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_04");
      if (DR != null) {
        chkEml_04.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_05");
      if (DR != null) {
        chkEml_05.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_06");
      if (DR != null) {
        chkEml_06.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_07");
      if (DR != null) {
        chkEml_07.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_08");
      if (DR != null) {
        chkEml_08.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_09");
      if (DR != null) {
        chkEml_09.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_10");
      if (DR != null) {
        chkEml_10.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_11");
      if (DR != null) {
        chkEml_11.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_12");
      if (DR != null) {
        chkEml_12.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_13");
      if (DR != null) {
        chkEml_13.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_14");
      if (DR != null) {
        chkEml_14.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_15");
      if (DR != null) {
        chkEml_15.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_16");
      if (DR != null) {
        chkEml_16.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_17");
      if (DR != null) {
        chkEml_17.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }
      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_18");
      if (DR != null) {
        chkEml_18.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_19");
      if (DR != null) {
        chkEml_19.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_20");
      if (DR != null) {
        chkEml_20.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_21");
      if (DR != null) {
        chkEml_21.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_22");
      if (DR != null) {
        chkEml_22.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_23");
      if (DR != null) {
        chkEml_23.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      // The network alarm switch is loaded here, but no enable logic below depends on it.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkAlarmNotification");
      if (DR != null) {
        chkNetworkAlarmNotifications.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      // This checkbox later enables or disables groupBox9.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification");
      if (DR != null) {
        chkNetworkStatusNotifications.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      // Same 24-entry pattern as the e-mail block: NetworkStatusNotification_NN sets chkNet_NN for
      // NN from 00 to 23.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_00");
      if (DR != null) {
        chkNet_00.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_01");
      if (DR != null) {
        chkNet_01.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_02");
      if (DR != null) {
        chkNet_02.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_03");
      if (DR != null) {
        chkNet_03.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_04");
      if (DR != null) {
        chkNet_04.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_05");
      if (DR != null) {
        chkNet_05.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_06");
      if (DR != null) {
        chkNet_06.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_07");
      if (DR != null) {
        chkNet_07.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_08");
      if (DR != null) {
        chkNet_08.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_09");
      if (DR != null) {
        chkNet_09.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_10");
      if (DR != null) {
        chkNet_10.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_11");
      if (DR != null) {
        chkNet_11.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_12");
      if (DR != null) {
        chkNet_12.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_13");
      if (DR != null) {
        chkNet_13.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_14");
      if (DR != null) {
        chkNet_14.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_15");
      if (DR != null) {
        chkNet_15.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_16");
      if (DR != null) {
        chkNet_16.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_17");
      if (DR != null) {
        chkNet_17.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }
      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_18");
      if (DR != null) {
        chkNet_18.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_19");
      if (DR != null) {
        chkNet_19.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_20");
      if (DR != null) {
        chkNet_20.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_21");
      if (DR != null) {
        chkNet_21.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_22");
      if (DR != null) {
        chkNet_22.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_23");
      if (DR != null) {
        chkNet_23.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      // SMS alarm and status switches. Unlike the e-mail and network switches, neither one drives
      // any enable logic in this method.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsAlarmNotification");
      if (DR != null) {
        chkSmsAlarmNotifications.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification");
      if (DR != null) {
        chkSmsStatusNotifications.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      // The SMS settings go into generically named text boxes: SmsApiKey fills textBox5 and
      // SmsSender fills textBox2. A change to those controls must keep this mapping.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsApiKey");
      if (DR != null) {
        textBox5.Text = DR["Value"].ToString();
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsSender");
      if (DR != null) {
        textBox2.Text = DR["Value"].ToString();
        DR = null;
      }

      // Third run of 24 numbered checkboxes: SmsStatusNotification_NN sets chkSms_NN for NN from
      // 00 to 23.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_00");
      if (DR != null) {
        chkSms_00.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_01");
      if (DR != null) {
        chkSms_01.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_02");
      if (DR != null) {
        chkSms_02.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_03");
      if (DR != null) {
        chkSms_03.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_04");
      if (DR != null) {
        chkSms_04.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_05");
      if (DR != null) {
        chkSms_05.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_06");
      if (DR != null) {
        chkSms_06.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_07");
      if (DR != null) {
        chkSms_07.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_08");
      if (DR != null) {
        chkSms_08.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_09");
      if (DR != null) {
        chkSms_09.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_10");
      if (DR != null) {
        chkSms_10.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_11");
      if (DR != null) {
        chkSms_11.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_12");
      if (DR != null) {
        chkSms_12.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_13");
      if (DR != null) {
        chkSms_13.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_14");
      if (DR != null) {
        chkSms_14.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_15");
      if (DR != null) {
        chkSms_15.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_16");
      if (DR != null) {
        chkSms_16.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_17");
      if (DR != null) {
        chkSms_17.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }
      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_18");
      if (DR != null) {
        chkSms_18.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_19");
      if (DR != null) {
        chkSms_19.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_20");
      if (DR != null) {
        chkSms_20.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_21");
      if (DR != null) {
        chkSms_21.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_22");
      if (DR != null) {
        chkSms_22.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_23");
      if (DR != null) {
        chkSms_23.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      // SMTP connection settings follow: server, port, sender address, an authentication switch,
      // user, password and security mode.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmtpServer");
      if (DR != null) {
        txtSmtpServer.Text = DR["Value"].ToString();
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmtpPort");
      if (DR != null) {
        // Like the ping delay, the port must lie within numSmtpPort's Minimum and Maximum, or the
        // setter throws and loading stops here.
        numSmtpPort.Value = Convert.ToInt32(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmtpEmail");
      if (DR != null) {
        txtSmtpEmail.Text = DR["Value"].ToString();
        DR = null;
      }

      // This switch later enables or disables both the user and password inputs and their labels
      // (label13, label14).
      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmtpAuthentication");
      if (DR != null) {
        chkSmtpAuthentication.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmtpUser");
      if (DR != null) {
        txtSmtpUser.Text = DR["Value"].ToString();
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("SmtpPassword");
      if (DR != null) {
        // The stored text is not shown as is. It is passed through XorText with the fixed argument
        // 235, and the result goes into the password box. Whatever writes this setting back must
        // use the matching transformation with the same argument.
        txtSmtpPassword.Text = XorText(DR["Value"].ToString(), 235);
        DR = null;
      }

      // Two radio buttons pick the connection security mode.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("SecureConnection");
      if (DR != null) {
        // Only the exact, case-sensitive string "Ssl" selects rbnSllSecure. Any other value,
        // including an empty one, selects rbnNoSecure.
        if (DR["Value"].ToString() == "Ssl") {
          rbnSllSecure.Checked = true;
        } else {
          rbnNoSecure.Checked = true;
        }
        DR = null;
      }      

      // Table 1 holds e-mail recipients in an Address column. An empty table adds nothing.
      if (DS_ServiceSettings.Tables[1].Rows.Count > 0) {
        foreach (DataRow DRR in DS_ServiceSettings.Tables[1].Rows) {
          // Rows whose Address is empty are skipped. A DBNull address also becomes an empty string
          // through ToString, so it is skipped too.
          if (DRR["Address"].ToString() != "") {
            // Entries are appended after the list's existing items, so a second call to this
            // method would list every address twice.
            listEmailRecipients.Items.Add(DRR["Address"].ToString());
          }
        }
      }

      // Table 2 fills the network recipient list in the same way: non-empty Address values are
      // appended in row order.
      if (DS_ServiceSettings.Tables[2].Rows.Count > 0) {
        foreach (DataRow DRR in DS_ServiceSettings.Tables[2].Rows) {
          if (DRR["Address"].ToString() != "") {
            listNetworkRecipients.Items.Add(DRR["Address"].ToString());
          }
        }
      }

      // Table 4, not table 3, holds the SMS recipients. The table index is tied to the DataSet's
      // layout, not to the order of these blocks.
      if (DS_ServiceSettings.Tables[4].Rows.Count > 0) {
        foreach (DataRow DRR in DS_ServiceSettings.Tables[4].Rows) {
          if (DRR["Address"].ToString() != "") {
            listSmsRecipients.Items.Add(DRR["Address"].ToString());
          }
        }
      }

      // Table 3 has a Task column instead of Address. Its non-empty values fill listTasks in row
      // order.
      if (DS_ServiceSettings.Tables[3].Rows.Count > 0) {
        foreach (DataRow DRR in DS_ServiceSettings.Tables[3].Rows) {
          if (DRR["Task"].ToString() != "") {
            listTasks.Items.Add(DRR["Task"].ToString());
          }
        }
      }

      //Form státuszok...
      #region Form statuses...

      if (chkStartPinging.Checked) {
        // This region runs after all checkboxes are loaded, so the enabled states reflect the
        // stored values rather than the designer defaults. For example, StartPinging = False
        // disables both the delay label and the delay input, though the input still holds the
        // loaded delay.
        label6.Enabled = true; numDelayPinging.Enabled = true;
      } else {
        label6.Enabled = false; numDelayPinging.Enabled = false;
      }

      // The SMTP user and password inputs are usable only while authentication is checked. Their
      // loaded values stay in place either way.
      if (chkSmtpAuthentication.Checked) {
        label13.Enabled = true; label14.Enabled = true; txtSmtpUser.Enabled = true; txtSmtpPassword.Enabled = true;
      } else {
        label13.Enabled = false; label14.Enabled = false; txtSmtpUser.Enabled = false; txtSmtpPassword.Enabled = false;
      }

      // Only the base alarm subject box is toggled here. The numbered subject boxes (1, 1_1, 2,
      // 2_1) are not touched by this method.
      if (chkEmailAlarmNotifications.Checked) {
        label7.Enabled = true;
        txtEmailAlarmNotifications.Enabled = true;
      } else {
        label7.Enabled = false;
        txtEmailAlarmNotifications.Enabled = false;
      }

      // Turning status notifications off disables groupBox7 as a whole, which in Windows Forms
      // also disables every control inside it.
      if (chkEmailStatusNotifications.Checked) {
        label9.Enabled = true;
        txtEmailStatusNotifications.Enabled = true;
        groupBox7.Enabled = true;
      } else {
        label9.Enabled = false;
        txtEmailStatusNotifications.Enabled = false;
        groupBox7.Enabled = false;
      }

      // groupBox9 follows the network status switch in the same way that groupBox7 follows the
      // e-mail one.
      if (chkNetworkStatusNotifications.Checked) {
        groupBox9.Enabled = true;
      } else {
        groupBox9.Enabled = false;
      }
      #endregion



      // The scheduler switch is read after the Form statuses region, and its button is enabled at
      // the end of the Schedules region.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("UseScheduler");
      if (DR != null) {
        chkUseScheduler.Checked = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      #region Schedules...

      // The seven weekday flags go into fields of the form, not into visible controls. This method
      // only stores them.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("statusSunday");
      if (DR != null) {
        statusSunday = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("statusMonday");
      if (DR != null) {
        statusMonday = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("statusTuesday");
      if (DR != null) {
        statusTuesday = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("statusWednesday");
      if (DR != null) {
        statusWednesday = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("statusThursday");
      if (DR != null) {
        statusThursday = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("statusFriday");
      if (DR != null) {
        statusFriday = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("statusSaturday");
      if (DR != null) {
        statusSaturday = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      // Each range end is stored as a tick count in text form and rebuilt with the DateTime(long
      // ticks) constructor. For example, "306000000000" is 8.5 hours × 36,000,000,000 ticks per
      // hour, giving 0001-01-01 08:30:00. Text that is not an integer makes Convert.ToInt64 throw.
      // A negative count, or one above DateTime.MaxValue.Ticks, makes the constructor throw.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("range1_1");
      if (DR != null) {
        rang1_1 = new DateTime(Convert.ToInt64(DR["Value"].ToString()));
        DR = null;
      }

      // Ranges come in pairs: _1 and _2 of the same number are loaded into rang<n>_1 and
      // rang<n>_2. Six pairs are read in all.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("range1_2");
      if (DR != null) {
        rang1_2 = new DateTime(Convert.ToInt64(DR["Value"].ToString()));
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("range2_1");
      if (DR != null) {
        rang2_1 = new DateTime(Convert.ToInt64(DR["Value"].ToString()));
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("range2_2");
      if (DR != null) {
        rang2_2 = new DateTime(Convert.ToInt64(DR["Value"].ToString()));
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("range3_1");
      if (DR != null) {
        rang3_1 = new DateTime(Convert.ToInt64(DR["Value"].ToString()));
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("range3_2");
      if (DR != null) {
        rang3_2 = new DateTime(Convert.ToInt64(DR["Value"].ToString()));
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("range4_1");
      if (DR != null) {
        rang4_1 = new DateTime(Convert.ToInt64(DR["Value"].ToString()));
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("range4_2");
      if (DR != null) {
        rang4_2 = new DateTime(Convert.ToInt64(DR["Value"].ToString()));
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("range5_1");
      if (DR != null) {
        rang5_1 = new DateTime(Convert.ToInt64(DR["Value"].ToString()));
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("range5_2");
      if (DR != null) {
        rang5_2 = new DateTime(Convert.ToInt64(DR["Value"].ToString()));
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("range6_1");
      if (DR != null) {
        rang6_1 = new DateTime(Convert.ToInt64(DR["Value"].ToString()));
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("range6_2");
      if (DR != null) {
        rang6_2 = new DateTime(Convert.ToInt64(DR["Value"].ToString()));
        DR = null;
      }

      // Use flags are read only for ranges 2 through 6. Range 1's pair is loaded without a flag of
      // its own here.
      DR = DS_ServiceSettings.Tables[0].Rows.Find("useRange2");
      if (DR != null) {
        useRange2 = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("useRange3");
      if (DR != null) {
        useRange3 = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("useRange4");
      if (DR != null) {
        useRange4 = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("useRange5");
      if (DR != null) {
        useRange5 = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      DR = DS_ServiceSettings.Tables[0].Rows.Find("useRange6");
      if (DR != null) {
        useRange6 = Convert.ToBoolean(DR["Value"]);
        DR = null;
      }

      // btnScheduler follows the loaded scheduler switch. The schedule fields above are loaded
      // whether the switch is on or off.
      if (chkUseScheduler.Checked) {
        btnScheduler.Enabled = true;
      } else {
        btnScheduler.Enabled = false;
      }
      #endregion
    }

    /// <summary>
    /// Read-only view of _reconnectStatus. There is no setter, so its value can only change from
    /// inside the class.
    /// </summary>
    public bool reconnectStatus {
      get { return _reconnectStatus; }
    }

  }
}
