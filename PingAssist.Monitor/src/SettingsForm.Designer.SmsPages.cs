using PingAssist.Properties;
using System.Windows.Forms;

namespace PingAssist
{
    partial class SettingsForm
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.tabPage9.Controls.Add(this.groupBox17);
            this.tabPage9.Controls.Add(this.groupBox14);
            this.tabPage9.Controls.Add(this.groupBox15);
            this.tabPage9.Font = null;
            this.helpProvider1.SetHelpKeyword(this.tabPage9, null);
            this.helpProvider1.SetHelpNavigator(this.tabPage9, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabPage9.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.tabPage9, null);
            this.tabPage9.Name = "tabPage9";
            this.helpProvider1.SetShowHelp(this.tabPage9, ((bool)(resources.GetObject("tabPage9.ShowHelp"))));
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // groupBox17
            // 
            this.groupBox17.AccessibleDescription = null;
            this.groupBox17.AccessibleName = null;
            resources.ApplyResources(this.groupBox17, "groupBox17");
            this.groupBox17.BackgroundImage = null;
            this.groupBox17.Controls.Add(this.groupBox18);
            this.groupBox17.Controls.Add(this.groupBox19);
            this.groupBox17.Controls.Add(this.chkSmsStatusNotifications);
            this.groupBox17.Controls.Add(this.chkSmsAlarmNotifications);
            this.groupBox17.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox17, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox17, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox17.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox17, null);
            this.groupBox17.Name = "groupBox17";
            this.helpProvider1.SetShowHelp(this.groupBox17, ((bool)(resources.GetObject("groupBox17.ShowHelp"))));
            this.groupBox17.TabStop = false;
            // 
            // groupBox18
            // 
            this.groupBox18.AccessibleDescription = null;
            this.groupBox18.AccessibleName = null;
            resources.ApplyResources(this.groupBox18, "groupBox18");
            this.groupBox18.BackgroundImage = null;
            this.groupBox18.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox18, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox18, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox18.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox18, null);
            this.groupBox18.Name = "groupBox18";
            this.helpProvider1.SetShowHelp(this.groupBox18, ((bool)(resources.GetObject("groupBox18.ShowHelp"))));
            this.groupBox18.TabStop = false;
            // 
            // groupBox19
            // 
            this.groupBox19.AccessibleDescription = null;
            this.groupBox19.AccessibleName = null;
            resources.ApplyResources(this.groupBox19, "groupBox19");
            this.groupBox19.BackgroundImage = null;
            this.groupBox19.Controls.Add(this.button5);
            this.groupBox19.Controls.Add(this.button6);
            this.groupBox19.Controls.Add(this.chkSms_03);
            this.groupBox19.Controls.Add(this.chkSms_02);
            this.groupBox19.Controls.Add(this.chkSms_01);
            this.groupBox19.Controls.Add(this.chkSms_23);
            this.groupBox19.Controls.Add(this.chkSms_22);
            this.groupBox19.Controls.Add(this.chkSms_21);
            this.groupBox19.Controls.Add(this.chkSms_20);
            this.groupBox19.Controls.Add(this.chkSms_19);
            this.groupBox19.Controls.Add(this.chkSms_18);
            this.groupBox19.Controls.Add(this.chkSms_17);
            this.groupBox19.Controls.Add(this.chkSms_16);
            this.groupBox19.Controls.Add(this.chkSms_15);
            this.groupBox19.Controls.Add(this.chkSms_14);
            this.groupBox19.Controls.Add(this.chkSms_13);
            this.groupBox19.Controls.Add(this.chkSms_12);
            this.groupBox19.Controls.Add(this.chkSms_11);
            this.groupBox19.Controls.Add(this.chkSms_10);
            this.groupBox19.Controls.Add(this.chkSms_09);
            this.groupBox19.Controls.Add(this.chkSms_08);
            this.groupBox19.Controls.Add(this.chkSms_07);
            this.groupBox19.Controls.Add(this.chkSms_06);
            this.groupBox19.Controls.Add(this.chkSms_05);
            this.groupBox19.Controls.Add(this.chkSms_04);
            this.groupBox19.Controls.Add(this.chkSms_00);
            this.groupBox19.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox19, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox19, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox19.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox19, null);
            this.groupBox19.Name = "groupBox19";
            this.helpProvider1.SetShowHelp(this.groupBox19, ((bool)(resources.GetObject("groupBox19.ShowHelp"))));
            this.groupBox19.TabStop = false;
            // 
            // button5
            // 
            this.button5.AccessibleDescription = null;
            this.button5.AccessibleName = null;
            resources.ApplyResources(this.button5, "button5");
            this.button5.BackgroundImage = null;
            this.button5.Font = null;
            this.helpProvider1.SetHelpKeyword(this.button5, null);
            this.helpProvider1.SetHelpNavigator(this.button5, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("button5.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.button5, null);
            this.button5.Name = "button5";
            this.helpProvider1.SetShowHelp(this.button5, ((bool)(resources.GetObject("button5.ShowHelp"))));
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.AccessibleDescription = null;
            this.button6.AccessibleName = null;
            resources.ApplyResources(this.button6, "button6");
            this.button6.BackgroundImage = null;
            this.button6.Font = null;
            this.helpProvider1.SetHelpKeyword(this.button6, null);
            this.helpProvider1.SetHelpNavigator(this.button6, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("button6.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.button6, null);
            this.button6.Name = "button6";
            this.helpProvider1.SetShowHelp(this.button6, ((bool)(resources.GetObject("button6.ShowHelp"))));
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // chkSms_03
            // 
            this.chkSms_03.AccessibleDescription = null;
            this.chkSms_03.AccessibleName = null;
            resources.ApplyResources(this.chkSms_03, "chkSms_03");
            this.chkSms_03.BackgroundImage = null;
            this.chkSms_03.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_03, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_03, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_03.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_03, null);
            this.chkSms_03.Name = "chkSms_03";
            this.helpProvider1.SetShowHelp(this.chkSms_03, ((bool)(resources.GetObject("chkSms_03.ShowHelp"))));
            this.chkSms_03.UseVisualStyleBackColor = true;
            this.chkSms_03.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_02
            // 
            this.chkSms_02.AccessibleDescription = null;
            this.chkSms_02.AccessibleName = null;
            resources.ApplyResources(this.chkSms_02, "chkSms_02");
            this.chkSms_02.BackgroundImage = null;
            this.chkSms_02.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_02, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_02, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_02.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_02, null);
            this.chkSms_02.Name = "chkSms_02";
            this.helpProvider1.SetShowHelp(this.chkSms_02, ((bool)(resources.GetObject("chkSms_02.ShowHelp"))));
            this.chkSms_02.UseVisualStyleBackColor = true;
            this.chkSms_02.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_01
            // 
            this.chkSms_01.AccessibleDescription = null;
            this.chkSms_01.AccessibleName = null;
            resources.ApplyResources(this.chkSms_01, "chkSms_01");
            this.chkSms_01.BackgroundImage = null;
            this.chkSms_01.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_01, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_01, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_01.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_01, null);
            this.chkSms_01.Name = "chkSms_01";
            this.helpProvider1.SetShowHelp(this.chkSms_01, ((bool)(resources.GetObject("chkSms_01.ShowHelp"))));
            this.chkSms_01.UseVisualStyleBackColor = true;
            this.chkSms_01.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_23
            // 
            this.chkSms_23.AccessibleDescription = null;
            this.chkSms_23.AccessibleName = null;
            resources.ApplyResources(this.chkSms_23, "chkSms_23");
            this.chkSms_23.BackgroundImage = null;
            this.chkSms_23.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_23, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_23, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_23.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_23, null);
            this.chkSms_23.Name = "chkSms_23";
            this.helpProvider1.SetShowHelp(this.chkSms_23, ((bool)(resources.GetObject("chkSms_23.ShowHelp"))));
            this.chkSms_23.UseVisualStyleBackColor = true;
            this.chkSms_23.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_22
            // 
            this.chkSms_22.AccessibleDescription = null;
            this.chkSms_22.AccessibleName = null;
            resources.ApplyResources(this.chkSms_22, "chkSms_22");
            this.chkSms_22.BackgroundImage = null;
            this.chkSms_22.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_22, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_22, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_22.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_22, null);
            this.chkSms_22.Name = "chkSms_22";
            this.helpProvider1.SetShowHelp(this.chkSms_22, ((bool)(resources.GetObject("chkSms_22.ShowHelp"))));
            this.chkSms_22.UseVisualStyleBackColor = true;
            this.chkSms_22.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_21
            // 
            this.chkSms_21.AccessibleDescription = null;
            this.chkSms_21.AccessibleName = null;
            resources.ApplyResources(this.chkSms_21, "chkSms_21");
            this.chkSms_21.BackgroundImage = null;
            this.chkSms_21.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_21, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_21, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_21.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_21, null);
            this.chkSms_21.Name = "chkSms_21";
            this.helpProvider1.SetShowHelp(this.chkSms_21, ((bool)(resources.GetObject("chkSms_21.ShowHelp"))));
            this.chkSms_21.UseVisualStyleBackColor = true;
            this.chkSms_21.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_20
            // 
            this.chkSms_20.AccessibleDescription = null;
            this.chkSms_20.AccessibleName = null;
            resources.ApplyResources(this.chkSms_20, "chkSms_20");
            this.chkSms_20.BackgroundImage = null;
            this.chkSms_20.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_20, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_20, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_20.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_20, null);
            this.chkSms_20.Name = "chkSms_20";
            this.helpProvider1.SetShowHelp(this.chkSms_20, ((bool)(resources.GetObject("chkSms_20.ShowHelp"))));
            this.chkSms_20.UseVisualStyleBackColor = true;
            this.chkSms_20.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_19
            // 
            this.chkSms_19.AccessibleDescription = null;
            this.chkSms_19.AccessibleName = null;
            resources.ApplyResources(this.chkSms_19, "chkSms_19");
            this.chkSms_19.BackgroundImage = null;
            this.chkSms_19.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_19, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_19, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_19.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_19, null);
            this.chkSms_19.Name = "chkSms_19";
            this.helpProvider1.SetShowHelp(this.chkSms_19, ((bool)(resources.GetObject("chkSms_19.ShowHelp"))));
            this.chkSms_19.UseVisualStyleBackColor = true;
            this.chkSms_19.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_18
            // 
            this.chkSms_18.AccessibleDescription = null;
            this.chkSms_18.AccessibleName = null;
            resources.ApplyResources(this.chkSms_18, "chkSms_18");
            this.chkSms_18.BackgroundImage = null;
            this.chkSms_18.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_18, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_18, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_18.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_18, null);
            this.chkSms_18.Name = "chkSms_18";
            this.helpProvider1.SetShowHelp(this.chkSms_18, ((bool)(resources.GetObject("chkSms_18.ShowHelp"))));
            this.chkSms_18.UseVisualStyleBackColor = true;
            this.chkSms_18.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_17
            // 
            this.chkSms_17.AccessibleDescription = null;
            this.chkSms_17.AccessibleName = null;
            resources.ApplyResources(this.chkSms_17, "chkSms_17");
            this.chkSms_17.BackgroundImage = null;
            this.chkSms_17.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_17, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_17, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_17.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_17, null);
            this.chkSms_17.Name = "chkSms_17";
            this.helpProvider1.SetShowHelp(this.chkSms_17, ((bool)(resources.GetObject("chkSms_17.ShowHelp"))));
            this.chkSms_17.UseVisualStyleBackColor = true;
            this.chkSms_17.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_16
            // 
            this.chkSms_16.AccessibleDescription = null;
            this.chkSms_16.AccessibleName = null;
            resources.ApplyResources(this.chkSms_16, "chkSms_16");
            this.chkSms_16.BackgroundImage = null;
            this.chkSms_16.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_16, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_16, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_16.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_16, null);
            this.chkSms_16.Name = "chkSms_16";
            this.helpProvider1.SetShowHelp(this.chkSms_16, ((bool)(resources.GetObject("chkSms_16.ShowHelp"))));
            this.chkSms_16.UseVisualStyleBackColor = true;
            this.chkSms_16.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_15
            // 
            this.chkSms_15.AccessibleDescription = null;
            this.chkSms_15.AccessibleName = null;
            resources.ApplyResources(this.chkSms_15, "chkSms_15");
            this.chkSms_15.BackgroundImage = null;
            this.chkSms_15.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_15, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_15, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_15.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_15, null);
            this.chkSms_15.Name = "chkSms_15";
            this.helpProvider1.SetShowHelp(this.chkSms_15, ((bool)(resources.GetObject("chkSms_15.ShowHelp"))));
            this.chkSms_15.UseVisualStyleBackColor = true;
            this.chkSms_15.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_14
            // 
            this.chkSms_14.AccessibleDescription = null;
            this.chkSms_14.AccessibleName = null;
            resources.ApplyResources(this.chkSms_14, "chkSms_14");
            this.chkSms_14.BackgroundImage = null;
            this.chkSms_14.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_14, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_14, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_14.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_14, null);
            this.chkSms_14.Name = "chkSms_14";
            this.helpProvider1.SetShowHelp(this.chkSms_14, ((bool)(resources.GetObject("chkSms_14.ShowHelp"))));
            this.chkSms_14.UseVisualStyleBackColor = true;
            this.chkSms_14.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_13
            // 
            this.chkSms_13.AccessibleDescription = null;
            this.chkSms_13.AccessibleName = null;
            resources.ApplyResources(this.chkSms_13, "chkSms_13");
            this.chkSms_13.BackgroundImage = null;
            this.chkSms_13.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_13, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_13, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_13.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_13, null);
            this.chkSms_13.Name = "chkSms_13";
            this.helpProvider1.SetShowHelp(this.chkSms_13, ((bool)(resources.GetObject("chkSms_13.ShowHelp"))));
            this.chkSms_13.UseVisualStyleBackColor = true;
            this.chkSms_13.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_12
            // 
            this.chkSms_12.AccessibleDescription = null;
            this.chkSms_12.AccessibleName = null;
            resources.ApplyResources(this.chkSms_12, "chkSms_12");
            this.chkSms_12.BackgroundImage = null;
            this.chkSms_12.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_12, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_12, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_12.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_12, null);
            this.chkSms_12.Name = "chkSms_12";
            this.helpProvider1.SetShowHelp(this.chkSms_12, ((bool)(resources.GetObject("chkSms_12.ShowHelp"))));
            this.chkSms_12.UseVisualStyleBackColor = true;
            this.chkSms_12.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_11
            // 
            this.chkSms_11.AccessibleDescription = null;
            this.chkSms_11.AccessibleName = null;
            resources.ApplyResources(this.chkSms_11, "chkSms_11");
            this.chkSms_11.BackgroundImage = null;
            this.chkSms_11.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_11, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_11, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_11.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_11, null);
            this.chkSms_11.Name = "chkSms_11";
            this.helpProvider1.SetShowHelp(this.chkSms_11, ((bool)(resources.GetObject("chkSms_11.ShowHelp"))));
            this.chkSms_11.UseVisualStyleBackColor = true;
            this.chkSms_11.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_10
            // 
            this.chkSms_10.AccessibleDescription = null;
            this.chkSms_10.AccessibleName = null;
            resources.ApplyResources(this.chkSms_10, "chkSms_10");
            this.chkSms_10.BackgroundImage = null;
            this.chkSms_10.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_10, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_10, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_10.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_10, null);
            this.chkSms_10.Name = "chkSms_10";
            this.helpProvider1.SetShowHelp(this.chkSms_10, ((bool)(resources.GetObject("chkSms_10.ShowHelp"))));
            this.chkSms_10.UseVisualStyleBackColor = true;
            this.chkSms_10.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_09
            // 
            this.chkSms_09.AccessibleDescription = null;
            this.chkSms_09.AccessibleName = null;
            resources.ApplyResources(this.chkSms_09, "chkSms_09");
            this.chkSms_09.BackgroundImage = null;
            this.chkSms_09.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_09, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_09, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_09.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_09, null);
            this.chkSms_09.Name = "chkSms_09";
            this.helpProvider1.SetShowHelp(this.chkSms_09, ((bool)(resources.GetObject("chkSms_09.ShowHelp"))));
            this.chkSms_09.UseVisualStyleBackColor = true;
            this.chkSms_09.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_08
            // 
            this.chkSms_08.AccessibleDescription = null;
            this.chkSms_08.AccessibleName = null;
            resources.ApplyResources(this.chkSms_08, "chkSms_08");
            this.chkSms_08.BackgroundImage = null;
            this.chkSms_08.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_08, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_08, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_08.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_08, null);
            this.chkSms_08.Name = "chkSms_08";
            this.helpProvider1.SetShowHelp(this.chkSms_08, ((bool)(resources.GetObject("chkSms_08.ShowHelp"))));
            this.chkSms_08.UseVisualStyleBackColor = true;
            this.chkSms_08.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_07
            // 
            this.chkSms_07.AccessibleDescription = null;
            this.chkSms_07.AccessibleName = null;
            resources.ApplyResources(this.chkSms_07, "chkSms_07");
            this.chkSms_07.BackgroundImage = null;
            this.chkSms_07.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_07, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_07, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_07.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_07, null);
            this.chkSms_07.Name = "chkSms_07";
            this.helpProvider1.SetShowHelp(this.chkSms_07, ((bool)(resources.GetObject("chkSms_07.ShowHelp"))));
            this.chkSms_07.UseVisualStyleBackColor = true;
            this.chkSms_07.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_06
            // 
            this.chkSms_06.AccessibleDescription = null;
            this.chkSms_06.AccessibleName = null;
            resources.ApplyResources(this.chkSms_06, "chkSms_06");
            this.chkSms_06.BackgroundImage = null;
            this.chkSms_06.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_06, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_06, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_06.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_06, null);
            this.chkSms_06.Name = "chkSms_06";
            this.helpProvider1.SetShowHelp(this.chkSms_06, ((bool)(resources.GetObject("chkSms_06.ShowHelp"))));
            this.chkSms_06.UseVisualStyleBackColor = true;
            this.chkSms_06.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_05
            // 
            this.chkSms_05.AccessibleDescription = null;
            this.chkSms_05.AccessibleName = null;
            resources.ApplyResources(this.chkSms_05, "chkSms_05");
            this.chkSms_05.BackgroundImage = null;
            this.chkSms_05.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_05, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_05, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_05.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_05, null);
            this.chkSms_05.Name = "chkSms_05";
            this.helpProvider1.SetShowHelp(this.chkSms_05, ((bool)(resources.GetObject("chkSms_05.ShowHelp"))));
            this.chkSms_05.UseVisualStyleBackColor = true;
            this.chkSms_05.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_04
            // 
            this.chkSms_04.AccessibleDescription = null;
            this.chkSms_04.AccessibleName = null;
            resources.ApplyResources(this.chkSms_04, "chkSms_04");
            this.chkSms_04.BackgroundImage = null;
            this.chkSms_04.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_04, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_04, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_04.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_04, null);
            this.chkSms_04.Name = "chkSms_04";
            this.helpProvider1.SetShowHelp(this.chkSms_04, ((bool)(resources.GetObject("chkSms_04.ShowHelp"))));
            this.chkSms_04.UseVisualStyleBackColor = true;
            this.chkSms_04.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSms_00
            // 
            this.chkSms_00.AccessibleDescription = null;
            this.chkSms_00.AccessibleName = null;
            resources.ApplyResources(this.chkSms_00, "chkSms_00");
            this.chkSms_00.BackgroundImage = null;
            this.chkSms_00.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSms_00, null);
            this.helpProvider1.SetHelpNavigator(this.chkSms_00, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSms_00.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSms_00, null);
            this.chkSms_00.Name = "chkSms_00";
            this.helpProvider1.SetShowHelp(this.chkSms_00, ((bool)(resources.GetObject("chkSms_00.ShowHelp"))));
            this.chkSms_00.UseVisualStyleBackColor = true;
            this.chkSms_00.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkSmsStatusNotifications
            // 
            this.chkSmsStatusNotifications.AccessibleDescription = null;
            this.chkSmsStatusNotifications.AccessibleName = null;
            resources.ApplyResources(this.chkSmsStatusNotifications, "chkSmsStatusNotifications");
            this.chkSmsStatusNotifications.BackgroundImage = null;
            this.chkSmsStatusNotifications.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSmsStatusNotifications, null);
            this.helpProvider1.SetHelpNavigator(this.chkSmsStatusNotifications, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSmsStatusNotifications.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSmsStatusNotifications, null);
            this.chkSmsStatusNotifications.Name = "chkSmsStatusNotifications";
            this.helpProvider1.SetShowHelp(this.chkSmsStatusNotifications, ((bool)(resources.GetObject("chkSmsStatusNotifications.ShowHelp"))));
            this.chkSmsStatusNotifications.UseVisualStyleBackColor = true;
            this.chkSmsStatusNotifications.CheckedChanged += new System.EventHandler(this.chkSmsStatusNotifications_CheckedChanged);
            // 
            // chkSmsAlarmNotifications
            // 
            this.chkSmsAlarmNotifications.AccessibleDescription = null;
            this.chkSmsAlarmNotifications.AccessibleName = null;
            resources.ApplyResources(this.chkSmsAlarmNotifications, "chkSmsAlarmNotifications");
            this.chkSmsAlarmNotifications.BackgroundImage = null;
            this.chkSmsAlarmNotifications.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSmsAlarmNotifications, null);
            this.helpProvider1.SetHelpNavigator(this.chkSmsAlarmNotifications, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSmsAlarmNotifications.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSmsAlarmNotifications, null);
            this.chkSmsAlarmNotifications.Name = "chkSmsAlarmNotifications";
            this.helpProvider1.SetShowHelp(this.chkSmsAlarmNotifications, ((bool)(resources.GetObject("chkSmsAlarmNotifications.ShowHelp"))));
            this.chkSmsAlarmNotifications.UseVisualStyleBackColor = true;
            this.chkSmsAlarmNotifications.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // groupBox14
            // 
            this.groupBox14.AccessibleDescription = null;
            this.groupBox14.AccessibleName = null;
            resources.ApplyResources(this.groupBox14, "groupBox14");
            this.groupBox14.BackgroundImage = null;
            this.groupBox14.Controls.Add(this.button2);
            this.groupBox14.Controls.Add(this.linkLabel4);
            this.groupBox14.Controls.Add(this.label17);
            this.groupBox14.Controls.Add(this.label18);
            this.groupBox14.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox14, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox14, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox14.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox14, null);
            this.groupBox14.Name = "groupBox14";
            this.helpProvider1.SetShowHelp(this.groupBox14, ((bool)(resources.GetObject("groupBox14.ShowHelp"))));
            this.groupBox14.TabStop = false;
            // 
            // button2
            // 
            this.button2.AccessibleDescription = null;
            this.button2.AccessibleName = null;
            resources.ApplyResources(this.button2, "button2");
            this.button2.BackgroundImage = null;
            this.button2.Font = null;
            this.helpProvider1.SetHelpKeyword(this.button2, null);
            this.helpProvider1.SetHelpNavigator(this.button2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("button2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.button2, null);
            this.button2.Name = "button2";
            this.helpProvider1.SetShowHelp(this.button2, ((bool)(resources.GetObject("button2.ShowHelp"))));
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // linkLabel4
            // 
            this.linkLabel4.AccessibleDescription = null;
            this.linkLabel4.AccessibleName = null;
            resources.ApplyResources(this.linkLabel4, "linkLabel4");
            this.linkLabel4.Font = null;
            this.helpProvider1.SetHelpKeyword(this.linkLabel4, null);
            this.helpProvider1.SetHelpNavigator(this.linkLabel4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("linkLabel4.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.linkLabel4, null);
            this.linkLabel4.Name = "linkLabel4";
            this.helpProvider1.SetShowHelp(this.linkLabel4, ((bool)(resources.GetObject("linkLabel4.ShowHelp"))));
            this.linkLabel4.TabStop = true;
            this.linkLabel4.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel4_LinkClicked);
            // 
            // label17
            // 
            this.label17.AccessibleDescription = null;
            this.label17.AccessibleName = null;
            resources.ApplyResources(this.label17, "label17");
            this.label17.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label17, null);
            this.helpProvider1.SetHelpNavigator(this.label17, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label17.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label17, null);
            this.label17.Name = "label17";
            this.helpProvider1.SetShowHelp(this.label17, ((bool)(resources.GetObject("label17.ShowHelp"))));
            // 
            // label18
            // 
            this.label18.AccessibleDescription = null;
            this.label18.AccessibleName = null;
            resources.ApplyResources(this.label18, "label18");
            this.label18.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label18, null);
            this.helpProvider1.SetHelpNavigator(this.label18, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label18.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label18, null);
            this.label18.Name = "label18";
            this.helpProvider1.SetShowHelp(this.label18, ((bool)(resources.GetObject("label18.ShowHelp"))));
            // 
            // groupBox15
            // 
            this.groupBox15.AccessibleDescription = null;
            this.groupBox15.AccessibleName = null;
            resources.ApplyResources(this.groupBox15, "groupBox15");
            this.groupBox15.BackgroundImage = null;
            this.groupBox15.Controls.Add(this.textBox2);
            this.groupBox15.Controls.Add(this.textBox5);
            this.groupBox15.Controls.Add(this.label23);
            this.groupBox15.Controls.Add(this.label22);
            this.groupBox15.Controls.Add(this.linkLabel2);
            this.groupBox15.Controls.Add(this.label19);
            this.groupBox15.Controls.Add(this.button3);
            this.groupBox15.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox15, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox15, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox15.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox15, null);
            this.groupBox15.Name = "groupBox15";
            this.helpProvider1.SetShowHelp(this.groupBox15, ((bool)(resources.GetObject("groupBox15.ShowHelp"))));
            this.groupBox15.TabStop = false;
            // 
            // textBox2
            // 
            this.textBox2.AccessibleDescription = null;
            this.textBox2.AccessibleName = null;
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.BackgroundImage = null;
            this.textBox2.Font = null;
            this.helpProvider1.SetHelpKeyword(this.textBox2, null);
            this.helpProvider1.SetHelpNavigator(this.textBox2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("textBox2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.textBox2, null);
            this.textBox2.Name = "textBox2";
            this.helpProvider1.SetShowHelp(this.textBox2, ((bool)(resources.GetObject("textBox2.ShowHelp"))));
            this.textBox2.TextChanged += new System.EventHandler(this.textBox5_TextChanged);
            // 
            // textBox5
            // 
            this.textBox5.AccessibleDescription = null;
            this.textBox5.AccessibleName = null;
            resources.ApplyResources(this.textBox5, "textBox5");
            this.textBox5.BackgroundImage = null;
            this.textBox5.Font = null;
            this.helpProvider1.SetHelpKeyword(this.textBox5, null);
            this.helpProvider1.SetHelpNavigator(this.textBox5, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("textBox5.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.textBox5, null);
            this.textBox5.Name = "textBox5";
            this.helpProvider1.SetShowHelp(this.textBox5, ((bool)(resources.GetObject("textBox5.ShowHelp"))));
            this.textBox5.TextChanged += new System.EventHandler(this.textBox5_TextChanged);
            // 
            // label23
            // 
            this.label23.AccessibleDescription = null;
            this.label23.AccessibleName = null;
            resources.ApplyResources(this.label23, "label23");
            this.label23.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label23, null);
            this.helpProvider1.SetHelpNavigator(this.label23, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label23.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label23, null);
            this.label23.Name = "label23";
            this.helpProvider1.SetShowHelp(this.label23, ((bool)(resources.GetObject("label23.ShowHelp"))));
            this.label23.Click += new System.EventHandler(this.label23_Click);
            // 
            // label22
            // 
            this.label22.AccessibleDescription = null;
            this.label22.AccessibleName = null;
            resources.ApplyResources(this.label22, "label22");
            this.label22.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label22, null);
            this.helpProvider1.SetHelpNavigator(this.label22, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label22.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label22, null);
            this.label22.Name = "label22";
            this.helpProvider1.SetShowHelp(this.label22, ((bool)(resources.GetObject("label22.ShowHelp"))));
            // 
            // linkLabel2
            // 
            this.linkLabel2.AccessibleDescription = null;
            this.linkLabel2.AccessibleName = null;
            resources.ApplyResources(this.linkLabel2, "linkLabel2");
            this.linkLabel2.Font = null;
            this.helpProvider1.SetHelpKeyword(this.linkLabel2, null);
            this.helpProvider1.SetHelpNavigator(this.linkLabel2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("linkLabel2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.linkLabel2, null);
            this.linkLabel2.Name = "linkLabel2";
            this.helpProvider1.SetShowHelp(this.linkLabel2, ((bool)(resources.GetObject("linkLabel2.ShowHelp"))));
            this.linkLabel2.TabStop = true;
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // label19
            // 
            this.label19.AccessibleDescription = null;
            this.label19.AccessibleName = null;
            resources.ApplyResources(this.label19, "label19");
            this.label19.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label19, null);
            this.helpProvider1.SetHelpNavigator(this.label19, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label19.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label19, null);
            this.label19.Name = "label19";
            this.helpProvider1.SetShowHelp(this.label19, ((bool)(resources.GetObject("label19.ShowHelp"))));
            this.label19.Click += new System.EventHandler(this.label19_Click);
            // 
            // button3
            // 
            this.button3.AccessibleDescription = null;
            this.button3.AccessibleName = null;
            resources.ApplyResources(this.button3, "button3");
            this.button3.BackgroundImage = null;
            this.button3.Font = null;
            this.helpProvider1.SetHelpKeyword(this.button3, null);
            this.helpProvider1.SetHelpNavigator(this.button3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("button3.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.button3, null);
            this.button3.Name = "button3";
            this.helpProvider1.SetShowHelp(this.button3, ((bool)(resources.GetObject("button3.ShowHelp"))));
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // tabPage10
            // 
            this.tabPage10.AccessibleDescription = null;
            this.tabPage10.AccessibleName = null;
            resources.ApplyResources(this.tabPage10, "tabPage10");
            this.tabPage10.BackgroundImage = null;
            this.tabPage10.Controls.Add(this.groupBox16);
            this.tabPage10.Font = null;
            this.helpProvider1.SetHelpKeyword(this.tabPage10, null);
            this.helpProvider1.SetHelpNavigator(this.tabPage10, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabPage10.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.tabPage10, null);
            this.tabPage10.Name = "tabPage10";
            this.helpProvider1.SetShowHelp(this.tabPage10, ((bool)(resources.GetObject("tabPage10.ShowHelp"))));
            this.tabPage10.UseVisualStyleBackColor = true;
            this.tabPage10.Click += new System.EventHandler(this.tabPage10_Click);
            // 
            // groupBox16
            // 
            this.groupBox16.AccessibleDescription = null;
            this.groupBox16.AccessibleName = null;
            resources.ApplyResources(this.groupBox16, "groupBox16");
            this.groupBox16.BackgroundImage = null;
            this.groupBox16.Controls.Add(this.label20);
            this.groupBox16.Controls.Add(this.label21);
            this.groupBox16.Controls.Add(this.btnDeleteSms);
            this.groupBox16.Controls.Add(this.btnAddSms);
            this.groupBox16.Controls.Add(this.textBox1);
            this.groupBox16.Controls.Add(this.listSmsRecipients);
            this.groupBox16.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox16, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox16, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox16.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox16, null);
            this.groupBox16.Name = "groupBox16";
            this.helpProvider1.SetShowHelp(this.groupBox16, ((bool)(resources.GetObject("groupBox16.ShowHelp"))));
            this.groupBox16.TabStop = false;
            // 
            // label20
            // 
            this.label20.AccessibleDescription = null;
            this.label20.AccessibleName = null;
            resources.ApplyResources(this.label20, "label20");
            this.label20.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label20, null);
            this.helpProvider1.SetHelpNavigator(this.label20, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label20.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label20, null);
            this.label20.Name = "label20";
            this.helpProvider1.SetShowHelp(this.label20, ((bool)(resources.GetObject("label20.ShowHelp"))));
            // 
            // label21
            // 
            this.label21.AccessibleDescription = null;
            this.label21.AccessibleName = null;
            resources.ApplyResources(this.label21, "label21");
            this.label21.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label21, null);
            this.helpProvider1.SetHelpNavigator(this.label21, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label21.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label21, null);
            this.label21.Name = "label21";
            this.helpProvider1.SetShowHelp(this.label21, ((bool)(resources.GetObject("label21.ShowHelp"))));
            // 
            // btnDeleteSms
            // 
            this.btnDeleteSms.AccessibleDescription = null;
            this.btnDeleteSms.AccessibleName = null;
            resources.ApplyResources(this.btnDeleteSms, "btnDeleteSms");
            this.btnDeleteSms.BackgroundImage = null;
            this.btnDeleteSms.Font = null;
            this.helpProvider1.SetHelpKeyword(this.btnDeleteSms, null);
            this.helpProvider1.SetHelpNavigator(this.btnDeleteSms, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnDeleteSms.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.btnDeleteSms, null);
            this.btnDeleteSms.Name = "btnDeleteSms";
            this.helpProvider1.SetShowHelp(this.btnDeleteSms, ((bool)(resources.GetObject("btnDeleteSms.ShowHelp"))));
            this.btnDeleteSms.UseVisualStyleBackColor = true;
            this.btnDeleteSms.Click += new System.EventHandler(this.btnDeleteSms_Click);
            // 
            // btnAddSms
            // 
            this.btnAddSms.AccessibleDescription = null;
            this.btnAddSms.AccessibleName = null;
            resources.ApplyResources(this.btnAddSms, "btnAddSms");
            this.btnAddSms.BackgroundImage = null;
            this.btnAddSms.Font = null;
            this.helpProvider1.SetHelpKeyword(this.btnAddSms, null);
            this.helpProvider1.SetHelpNavigator(this.btnAddSms, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnAddSms.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.btnAddSms, null);
            this.btnAddSms.Name = "btnAddSms";
            this.helpProvider1.SetShowHelp(this.btnAddSms, ((bool)(resources.GetObject("btnAddSms.ShowHelp"))));
            this.btnAddSms.UseVisualStyleBackColor = true;
            this.btnAddSms.Click += new System.EventHandler(this.button4_Click);
            // 
            // textBox1
            // 
            this.textBox1.AccessibleDescription = null;
            this.textBox1.AccessibleName = null;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.BackgroundImage = null;
            this.textBox1.Font = null;
            this.helpProvider1.SetHelpKeyword(this.textBox1, null);
            this.helpProvider1.SetHelpNavigator(this.textBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("textBox1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.textBox1, null);
            this.textBox1.Name = "textBox1";
            this.helpProvider1.SetShowHelp(this.textBox1, ((bool)(resources.GetObject("textBox1.ShowHelp"))));
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // listSmsRecipients
            // 
            this.listSmsRecipients.AccessibleDescription = null;
            this.listSmsRecipients.AccessibleName = null;
            resources.ApplyResources(this.listSmsRecipients, "listSmsRecipients");
            this.listSmsRecipients.BackgroundImage = null;
            this.listSmsRecipients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4});
            this.listSmsRecipients.Font = null;
            this.listSmsRecipients.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.helpProvider1.SetHelpKeyword(this.listSmsRecipients, null);
            this.helpProvider1.SetHelpNavigator(this.listSmsRecipients, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("listSmsRecipients.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.listSmsRecipients, null);
            this.listSmsRecipients.HideSelection = false;
            this.listSmsRecipients.Name = "listSmsRecipients";
            this.helpProvider1.SetShowHelp(this.listSmsRecipients, ((bool)(resources.GetObject("listSmsRecipients.ShowHelp"))));
            this.listSmsRecipients.UseCompatibleStateImageBehavior = false;
            this.listSmsRecipients.View = System.Windows.Forms.View.Details;
            this.listSmsRecipients.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listSmsRecipients_ItemSelectionChanged);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = PingAssist.Properties.Resources.MainForm_Message2;
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // btnOk
            // 
            this.btnOk.AccessibleDescription = null;
            this.btnOk.AccessibleName = null;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackgroundImage = null;
            this.btnOk.Font = null;
            this.helpProvider1.SetHelpKeyword(this.btnOk, null);
            this.helpProvider1.SetHelpNavigator(this.btnOk, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnOk.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.btnOk, null);
            this.btnOk.Name = "btnOk";
            this.helpProvider1.SetShowHelp(this.btnOk, ((bool)(resources.GetObject("btnOk.ShowHelp"))));
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.helpProvider1.SetHelpKeyword(this.btnCancel, null);
            this.helpProvider1.SetHelpNavigator(this.btnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnCancel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.btnCancel, null);
            this.btnCancel.Name = "btnCancel";
            this.helpProvider1.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // SettingsForm
            // 
            this.helpProvider1.HelpNamespace = null;
            this.AcceptButton = this.btnOk;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.TabControl1);
            this.Controls.Add(this.treeView1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.helpProvider1.SetHelpKeyword(this, null);
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this, null);
            this.Icon = null;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SettingsForm_KeyUp);
            this.TabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox20.ResumeLayout(false);
            this.groupGeneral.ResumeLayout(false);
            this.groupGeneral.PerformLayout();
            this.groupSoundNtf.ResumeLayout(false);
            this.groupSoundNtf.PerformLayout();
            this.groupListStyle.ResumeLayout(false);
            this.groupListStyle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMxmValue)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayPinging)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSmtpPort)).EndInit();
            this.tabPage6.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.tabPage8.ResumeLayout(false);
            this.groupBox12.ResumeLayout(false);
            this.tabPage9.ResumeLayout(false);
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            this.groupBox19.ResumeLayout(false);
            this.groupBox19.PerformLayout();
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.tabPage10.ResumeLayout(false);
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
