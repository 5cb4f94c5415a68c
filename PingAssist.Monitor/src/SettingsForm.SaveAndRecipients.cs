using System;
using System.Data;
using System.Windows.Forms;

namespace PingAssist
{
   partial class SettingsForm
    {
      private void Save_MonitorSettings()
      {
         DataRow dr;
         dr = DS_MonitorSettings.Tables[0].Rows.Find("Connect");
         if (dr != null)
         {
            if (dr["Value"].ToString() != txtSrvAddr.Text)
            {
               MessageBox.Show(Properties.Resources.SettingForm_MessageBox1, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
               _reconnectStatus = true;

            }
            dr["Value"] = txtSrvAddr.Text;
            dr = null;
         }

         dr = DS_MonitorSettings.Tables[0].Rows.Find("RelustsUpdateInterval");
         if (dr != null)
         {
            dr["Value"] = RelustsUpdateInterval;
            dr = null;
         }

         dr = DS_MonitorSettings.Tables[0].Rows.Find("HostListStyle");
         if (dr != null)
         {
            if (rbtnDetailedStyle.Checked == true)
               dr["Value"] = 2;
            else if (rbtnGraphikalStyle.Checked == true)
               dr["Value"] = 1;
            dr = null;
         }


         dr = DS_MonitorSettings.Tables[0].Rows.Find("ProgressbarMxmValue");
         if (dr != null)
         {
            dr["Value"] = numMxmValue.Value;
            dr = null;
         }

         dr = DS_MonitorSettings.Tables[0].Rows.Find("SoundAlarmOn");
         if (dr != null)
         {
            dr["Value"] = txtSoundAlarmOn.Text;
            dr = null;
         }

         dr = DS_MonitorSettings.Tables[0].Rows.Find("SoundAlarmOff");
         if (dr != null)
         {
            dr["Value"] = txtSoundAlarmOff.Text;
            dr = null;
         }

         dr = DS_MonitorSettings.Tables[0].Rows.Find("ConfirmSoundAlarm");
         if (dr != null)
         {
            dr["Value"] = chkConfirmSoundNotifications.Checked;
            dr = null;
         }
      }

      private void Save_ServiceSettings()
      {
         DataRow dr;
         dr = DS_ServiceSettings.Tables[0].Rows.Find("StartPinging");
         if (dr != null)
         {
            dr["Value"] = chkStartPinging.Checked;
            dr = null;
         }
         dr = DS_ServiceSettings.Tables[0].Rows.Find("StartPingingDelay");
         if (dr != null)
         {
            dr["Value"] = numDelayPinging.Value;
            dr = null;
         }
         dr = DS_ServiceSettings.Tables[0].Rows.Find("DatabasePath");
         if (dr != null)
         {
            dr["Value"] = txtDbPath.Text;
            dr = null;
         }

         //EMAIL
         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailAlarmNotification");
         if (dr != null)
         {
            dr["Value"] = chkEmailAlarmNotifications.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("MethodEmailAlarmNotification");
         if (dr != null)
         {
            if (rbtnSendBody.Checked == true)
               dr["Value"] = "Body";
            else
               dr["Value"] = "Subject";
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification");
         if (dr != null)
         {
            dr["Value"] = txtEmailAlarmNotifications.Text;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification1");
         if (dr != null)
         {
            dr["Value"] = txtEmailAlarmNotifications1.Text;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification1_1");
         if (dr != null)
         {
            dr["Value"] = txtEmailAlarmNotifications1_1.Text;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification2");
         if (dr != null)
         {
            dr["Value"] = txtEmailAlarmNotifications2.Text;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectAlarmNotification2_1");
         if (dr != null)
         {
            dr["Value"] = txtEmailAlarmNotifications2_1.Text;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification");
         if (dr != null)
         {
            dr["Value"] = chkEmailStatusNotifications.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailSubjectStatusNotification");
         if (dr != null)
         {
            dr["Value"] = txtEmailStatusNotifications.Text;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_00");
         if (dr != null)
         {
            dr["Value"] = chkEml_00.Checked;
            chkEml_00.Checked = Convert.ToBoolean(dr["Value"]);
            dr = null;
         }
         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_01");
         if (dr != null)
         {
            dr["Value"] = chkEml_01.Checked;
            dr = null;
         }
         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_02");
         if (dr != null)
         {
            dr["Value"] = chkEml_02.Checked;
            dr = null;
         }
         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_03");
         if (dr != null)
         {
            dr["Value"] = chkEml_03.Checked;
            dr = null;
         }
         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_04");
         if (dr != null)
         {
            dr["Value"] = chkEml_04.Checked;
            dr = null;
         }
         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_05");
         if (dr != null)
         {
            dr["Value"] = chkEml_05.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_06");
         if (dr != null)
         {
            dr["Value"] = chkEml_06.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_07");
         if (dr != null)
         {
            dr["Value"] = chkEml_07.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_08");
         if (dr != null)
         {
            dr["Value"] = chkEml_08.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_09");
         if (dr != null)
         {
            dr["Value"] = chkEml_09.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_10");
         if (dr != null)
         {
            dr["Value"] = chkEml_10.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_11");
         if (dr != null)
         {
            dr["Value"] = chkEml_11.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_12");
         if (dr != null)
         {
            dr["Value"] = chkEml_12.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_13");
         if (dr != null)
         {
            dr["Value"] = chkEml_13.Checked;
            chkEml_13.Checked = Convert.ToBoolean(dr["Value"]);
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_14");
         if (dr != null)
         {
            dr["Value"] = chkEml_14.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_15");
         if (dr != null)
         {
            dr["Value"] = chkEml_15.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_16");
         if (dr != null)
         {
            dr["Value"] = chkEml_16.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_17");
         if (dr != null)
         {
            dr["Value"] = chkEml_17.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_18");
         if (dr != null)
         {
            dr["Value"] = chkEml_18.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_19");
         if (dr != null)
         {
            dr["Value"] = chkEml_19.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_20");
         if (dr != null)
         {
            dr["Value"] = chkEml_20.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_21");
         if (dr != null)
         {
            dr["Value"] = chkEml_21.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_22");
         if (dr != null)
         {
            dr["Value"] = chkEml_22.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("EmailStatusNotification_23");
         if (dr != null)
         {
            dr["Value"] = chkEml_23.Checked;
            dr = null;
         }

         // NETWORK
         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkAlarmNotification");
         if (dr != null)
         {
            dr["Value"] = chkNetworkAlarmNotifications.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification");
         if (dr != null)
         {
            dr["Value"] = chkNetworkStatusNotifications.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_00");
         if (dr != null)
         {
            dr["Value"] = chkNet_00.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_01");
         if (dr != null)
         {
            dr["Value"] = chkNet_01.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_02");
         if (dr != null)
         {
            dr["Value"] = chkNet_02.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_03");
         if (dr != null)
         {
            dr["Value"] = chkNet_03.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_04");
         if (dr != null)
         {
            dr["Value"] = chkNet_04.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_05");
         if (dr != null)
         {
            dr["Value"] = chkNet_05.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_06");
         if (dr != null)
         {
            dr["Value"] = chkNet_06.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_07");
         if (dr != null)
         {
            dr["Value"] = chkNet_07.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_08");
         if (dr != null)
         {
            dr["Value"] = chkNet_08.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_09");
         if (dr != null)
         {
            dr["Value"] = chkNet_09.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_10");
         if (dr != null)
         {
            dr["Value"] = chkNet_10.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_11");
         if (dr != null)
         {
            dr["Value"] = chkNet_11.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_12");
         if (dr != null)
         {
            dr["Value"] = chkNet_12.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_13");
         if (dr != null)
         {
            dr["Value"] = chkNet_13.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_14");
         if (dr != null)
         {
            dr["Value"] = chkNet_14.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_15");
         if (dr != null)
         {
            dr["Value"] = chkNet_15.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_16");
         if (dr != null)
         {
            dr["Value"] = chkNet_16.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_17");
         if (dr != null)
         {
            dr["Value"] = chkNet_17.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_18");
         if (dr != null)
         {
            dr["Value"] = chkNet_18.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_19");
         if (dr != null)
         {
            dr["Value"] = chkNet_19.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_20");
         if (dr != null)
         {
            dr["Value"] = chkNet_20.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_21");
         if (dr != null)
         {
            dr["Value"] = chkNet_21.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_22");
         if (dr != null)
         {
            dr["Value"] = chkNet_22.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("NetworkStatusNotification_23");
         if (dr != null)
         {
            dr["Value"] = chkNet_23.Checked;
            dr = null;
         }

         //SMS
         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsAlarmNotification");
         if (dr != null)
         {
            dr["Value"] = chkSmsAlarmNotifications.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification");
         if (dr != null)
         {
            dr["Value"] = chkSmsStatusNotifications.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsApiKey");
         if (dr != null)
         {
            dr["Value"] = textBox5.Text.Trim();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsSender");
         if (dr != null)
         {
            dr["Value"] = textBox2.Text.Trim();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_00");
         if (dr != null)
         {
            dr["Value"] = chkSms_00.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_01");
         if (dr != null)
         {
            dr["Value"] = chkSms_01.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_02");
         if (dr != null)
         {
            dr["Value"] = chkSms_02.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_03");
         if (dr != null)
         {
            dr["Value"] = chkSms_03.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_04");
         if (dr != null)
         {
            dr["Value"] = chkSms_04.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_05");
         if (dr != null)
         {
            dr["Value"] = chkSms_05.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_06");
         if (dr != null)
         {
            dr["Value"] = chkSms_06.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_07");
         if (dr != null)
         {
            dr["Value"] = chkSms_07.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_08");
         if (dr != null)
         {
            dr["Value"] = chkSms_08.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_09");
         if (dr != null)
         {
            dr["Value"] = chkSms_09.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_10");
         if (dr != null)
         {
            dr["Value"] = chkSms_10.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_11");
         if (dr != null)
         {
            dr["Value"] = chkSms_11.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_12");
         if (dr != null)
         {
            dr["Value"] = chkSms_12.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_13");
         if (dr != null)
         {
            dr["Value"] = chkSms_13.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_14");
         if (dr != null)
         {
            dr["Value"] = chkSms_14.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_15");
         if (dr != null)
         {
            dr["Value"] = chkSms_15.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_16");
         if (dr != null)
         {
            dr["Value"] = chkSms_16.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_17");
         if (dr != null)
         {
            dr["Value"] = chkSms_17.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_18");
         if (dr != null)
         {
            dr["Value"] = chkSms_18.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_19");
         if (dr != null)
         {
            dr["Value"] = chkSms_19.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_20");
         if (dr != null)
         {
            dr["Value"] = chkSms_20.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_21");
         if (dr != null)
         {
            dr["Value"] = chkSms_21.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_22");
         if (dr != null)
         {
            dr["Value"] = chkSms_22.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmsStatusNotification_23");
         if (dr != null)
         {
            dr["Value"] = chkSms_23.Checked;
            dr = null;
         }

         //SMTP
         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmtpServer");
         if (dr != null)
         {
            dr["Value"] = txtSmtpServer.Text;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmtpPort");
         if (dr != null)
         {
            dr["Value"] = numSmtpPort.Value;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmtpEmail");
         if (dr != null)
         {
            dr["Value"] = txtSmtpEmail.Text;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmtpAuthentication");
         if (dr != null)
         {
            dr["Value"] = chkSmtpAuthentication.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmtpUser");
         if (dr != null)
         {
            dr["Value"] = txtSmtpUser.Text;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SmtpPassword");
         if (dr != null)
         {
            dr["Value"] = XorText(txtSmtpPassword.Text, 235);
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("SecureConnection");
         if (dr != null)
         {
            if (rbnSllSecure.Checked == true) dr["Value"] = "Ssl";
            else dr["Value"] = "No";
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("UseScheduler");
         if (dr != null)
         {
            dr["Value"] = chkUseScheduler.Checked;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("statusSunday");
         if (dr != null)
         {
            dr["Value"] = statusSunday;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("statusMonday");
         if (dr != null)
         {
            dr["Value"] = statusMonday;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("statusTuesday");
         if (dr != null)
         {
            dr["Value"] = statusTuesday;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("statusWednesday");
         if (dr != null)
         {
            dr["Value"] = statusWednesday;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("statusThursday");
         if (dr != null)
         {
            dr["Value"] = statusThursday;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("statusFriday");
         if (dr != null)
         {
            dr["Value"] = statusFriday;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("statusSaturday");
         if (dr != null)
         {
            dr["Value"] = statusSaturday;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("range1_1");
         if (dr != null)
         {
            dr["Value"] = rang1_1.Ticks.ToString();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("range1_2");
         if (dr != null)
         {
            dr["Value"] = rang1_2.Ticks.ToString();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("range2_1");
         if (dr != null)
         {
            dr["Value"] = rang2_1.Ticks.ToString();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("range2_2");
         if (dr != null)
         {
            dr["Value"] = rang2_2.Ticks.ToString();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("range3_1");
         if (dr != null)
         {
            dr["Value"] = rang3_1.Ticks.ToString();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("range3_2");
         if (dr != null)
         {
            dr["Value"] = rang3_2.Ticks.ToString();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("range4_1");
         if (dr != null)
         {
            dr["Value"] = rang4_1.Ticks.ToString();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("range4_2");
         if (dr != null)
         {
            dr["Value"] = rang4_2.Ticks.ToString();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("range5_1");
         if (dr != null)
         {
            dr["Value"] = rang5_1.Ticks.ToString();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("range5_2");
         if (dr != null)
         {
            dr["Value"] = rang5_2.Ticks.ToString();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("range6_1");
         if (dr != null)
         {
            dr["Value"] = rang6_1.Ticks.ToString();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("range6_2");
         if (dr != null)
         {
            dr["Value"] = rang6_2.Ticks.ToString();
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("useRange2");
         if (dr != null)
         {
            dr["Value"] = useRange2;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("useRange3");
         if (dr != null)
         {
            dr["Value"] = useRange3;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("useRange4");
         if (dr != null)
         {
            dr["Value"] = useRange4;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("useRange5");
         if (dr != null)
         {
            dr["Value"] = useRange5;
            dr = null;
         }

         dr = DS_ServiceSettings.Tables[0].Rows.Find("useRange6");
         if (dr != null)
         {
            dr["Value"] = useRange6;
            dr = null;
         }
      }

      private void btnAddEmail_Click(object sender, EventArgs e)
      {
         try
         {
            DataRow newRow = DS_ServiceSettings.Tables[1].NewRow();
            newRow["Address"] = txtEmail.Text;

            DS_ServiceSettings.Tables[1].Rows.Add(newRow);
            listEmailRecipients.Items.Add(txtEmail.Text);

            txtEmail.Text = "";

            if (listEmailRecipients.SelectedItems.Count > 0)
            {
               foreach (ListViewItem itm in listEmailRecipients.SelectedItems)
               {
                  itm.Selected = false;
                  itm.Focused = false;
               }
            }

            listEmailRecipients.Items[listEmailRecipients.Items.Count - 1].Selected = true;
            listEmailRecipients.Items[listEmailRecipients.Items.Count - 1].Focused = true;

            listEmailRecipients.Focus();
            btnDeleteEmail.Enabled = true;
            flagChangedServiceSettings = true;
         }
         catch (ConstraintException)
         {
            MessageBox.Show(Properties.Resources.SettingForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
         }
         catch { }
      }

      private void btnDeleteEmail_Click(object sender, EventArgs e)
      {
         string address = "";
         try
         {
            if (listEmailRecipients.SelectedItems.Count > 0)
            {
               ListViewItem itm = listEmailRecipients.SelectedItems[0];
               address = address + "'" + itm.Text.Replace("'", "''") + "', ";

               DataRow[] row_arr = DS_ServiceSettings.Tables[1].Select("Address IN (" + address + ")");
               if (row_arr.Length > 0)
               {
                  DataRow dr = row_arr[0];
                  dr.Delete();
                  itm.Remove();
                  flagChangedServiceSettings = true;
               }

               btnDeleteEmail.Enabled = false;
            }
         }
         catch { }
      }

      private void listEmailRecipients_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
      {
         if (listEmailRecipients.SelectedItems.Count > 0)
         {
            btnDeleteEmail.Enabled = true;
         }
      }

      private void txtEmail_TextChanged(object sender, EventArgs e)
      {
         if (txtEmail.Text.Length > 0)
         {
            btnAddEmail.Enabled = true;
         }
         else
         {
            btnAddEmail.Enabled = false;
         }
      }

      private void btnAddNet_Click(object sender, EventArgs e)
      {
         try
         {
            DataRow newRow = DS_ServiceSettings.Tables[2].NewRow();
            newRow["Address"] = txtNet.Text;

            DS_ServiceSettings.Tables[2].Rows.Add(newRow);
            listNetworkRecipients.Items.Add(txtNet.Text);

            txtNet.Text = "";

            if (listNetworkRecipients.SelectedItems.Count > 0)
            {
               foreach (ListViewItem itm in listNetworkRecipients.SelectedItems)
               {
                  itm.Selected = false;
                  itm.Focused = false;
               }
            }

            listNetworkRecipients.Items[listNetworkRecipients.Items.Count - 1].Selected = true;
            listNetworkRecipients.Items[listNetworkRecipients.Items.Count - 1].Focused = true;

            listNetworkRecipients.Focus();
            btnDeleteNet.Enabled = true;
            flagChangedServiceSettings = true;
         }
         catch (ConstraintException)
         {
            MessageBox.Show(Properties.Resources.SettingForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Information);
         }
         catch { }
      }

      private void btnDeleteNet_Click(object sender, EventArgs e)
      {
         string address = "";
         if (listNetworkRecipients.SelectedItems.Count > 0)
         {
            ListViewItem itm = listNetworkRecipients.SelectedItems[0];
            address = address + "'" + itm.Text.Replace("'", "''") + "', ";

            DataRow[] row_arr = DS_ServiceSettings.Tables[2].Select("Address IN (" + address + ")");
            if (row_arr.Length > 0)
            {
               DataRow dr = row_arr[0];
               dr.Delete();
               itm.Remove();
               flagChangedServiceSettings = true;
            }

            btnDeleteNet.Enabled = false;
         }
      }

      private void listNetworkRecipients_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
      {
         if (listNetworkRecipients.SelectedItems.Count > 0)
         {
            btnDeleteNet.Enabled = true;
         }
      }

      private void txtNet_TextChanged(object sender, EventArgs e)
      {
         if (txtNet.Text.Length > 0)
         {
            btnAddNet.Enabled = true;
         }
         else
         {
            btnAddNet.Enabled = false;
         }
      }
   }
}
