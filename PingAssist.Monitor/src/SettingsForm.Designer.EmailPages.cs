using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PingAssist;
using PingAssist.Properties;
using System.Data;
using System.Net.NetworkInformation;
using System.Data.SqlClient;
using ServerClient;
namespace PingAssist
{
    public partial class SettingsForm :Form
    {
        #region Component Designer generated code

        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.helpProvider1.SetHelpString(this.comboBox3, null);
            this.comboBox3.Items.AddRange(new object[] {
            resources.GetString("comboBox3.Items"),
            resources.GetString("comboBox3.Items1"),
            resources.GetString("comboBox3.Items2"),
            resources.GetString("comboBox3.Items3")});
            this.comboBox3.Name = "comboBox3";
            this.helpProvider1.SetShowHelp(this.comboBox3, ((bool)(resources.GetObject("comboBox3.ShowHelp"))));
            this.comboBox3.TabStop = false;
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // comboBox2
            // 
            this.comboBox2.AccessibleDescription = null;
            this.comboBox2.AccessibleName = null;
            resources.ApplyResources(this.comboBox2, "comboBox2");
            this.comboBox2.BackgroundImage = null;
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.DropDownWidth = 200;
            this.comboBox2.Font = null;
            this.comboBox2.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.comboBox2, null);
            this.helpProvider1.SetHelpNavigator(this.comboBox2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("comboBox2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.comboBox2, null);
            this.comboBox2.Items.AddRange(new object[] {
            resources.GetString("comboBox2.Items"),
            resources.GetString("comboBox2.Items1"),
            resources.GetString("comboBox2.Items2"),
            resources.GetString("comboBox2.Items3"),
            resources.GetString("comboBox2.Items4"),
            resources.GetString("comboBox2.Items5")});
            this.comboBox2.Name = "comboBox2";
            this.helpProvider1.SetShowHelp(this.comboBox2, ((bool)(resources.GetObject("comboBox2.ShowHelp"))));
            this.comboBox2.TabStop = false;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.AccessibleDescription = null;
            this.comboBox1.AccessibleName = null;
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.BackgroundImage = null;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.DropDownWidth = 200;
            this.comboBox1.Font = null;
            this.comboBox1.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.comboBox1, null);
            this.helpProvider1.SetHelpNavigator(this.comboBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("comboBox1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.comboBox1, null);
            this.comboBox1.Items.AddRange(new object[] {
            resources.GetString("comboBox1.Items"),
            resources.GetString("comboBox1.Items1"),
            resources.GetString("comboBox1.Items2"),
            resources.GetString("comboBox1.Items3"),
            resources.GetString("comboBox1.Items4"),
            resources.GetString("comboBox1.Items5")});
            this.comboBox1.Name = "comboBox1";
            this.helpProvider1.SetShowHelp(this.comboBox1, ((bool)(resources.GetObject("comboBox1.ShowHelp"))));
            this.comboBox1.TabStop = false;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleDescription = null;
            this.groupBox2.AccessibleName = null;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackgroundImage = null;
            this.groupBox2.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox2, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox2, null);
            this.groupBox2.Name = "groupBox2";
            this.helpProvider1.SetShowHelp(this.groupBox2, ((bool)(resources.GetObject("groupBox2.ShowHelp"))));
            this.groupBox2.TabStop = false;
            // 
            // rbtnSendSubject
            // 
            this.rbtnSendSubject.AccessibleDescription = null;
            this.rbtnSendSubject.AccessibleName = null;
            resources.ApplyResources(this.rbtnSendSubject, "rbtnSendSubject");
            this.rbtnSendSubject.BackgroundImage = null;
            this.rbtnSendSubject.Font = null;
            this.helpProvider1.SetHelpKeyword(this.rbtnSendSubject, null);
            this.helpProvider1.SetHelpNavigator(this.rbtnSendSubject, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnSendSubject.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.rbtnSendSubject, null);
            this.rbtnSendSubject.Name = "rbtnSendSubject";
            this.helpProvider1.SetShowHelp(this.rbtnSendSubject, ((bool)(resources.GetObject("rbtnSendSubject.ShowHelp"))));
            this.rbtnSendSubject.UseVisualStyleBackColor = true;
            this.rbtnSendSubject.CheckedChanged += new System.EventHandler(this.rbtnSendSubject_CheckedChanged);
            // 
            // rbtnSendBody
            // 
            this.rbtnSendBody.AccessibleDescription = null;
            this.rbtnSendBody.AccessibleName = null;
            resources.ApplyResources(this.rbtnSendBody, "rbtnSendBody");
            this.rbtnSendBody.BackgroundImage = null;
            this.rbtnSendBody.Checked = true;
            this.rbtnSendBody.Font = null;
            this.helpProvider1.SetHelpKeyword(this.rbtnSendBody, null);
            this.helpProvider1.SetHelpNavigator(this.rbtnSendBody, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnSendBody.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.rbtnSendBody, null);
            this.rbtnSendBody.Name = "rbtnSendBody";
            this.helpProvider1.SetShowHelp(this.rbtnSendBody, ((bool)(resources.GetObject("rbtnSendBody.ShowHelp"))));
            this.rbtnSendBody.TabStop = true;
            this.rbtnSendBody.UseVisualStyleBackColor = true;
            this.rbtnSendBody.CheckedChanged += new System.EventHandler(this.rbtnSendBody_CheckedChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.AccessibleDescription = null;
            this.groupBox7.AccessibleName = null;
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.BackgroundImage = null;
            this.groupBox7.Controls.Add(this.btnUnCheckAllEmail);
            this.groupBox7.Controls.Add(this.btnCheckAllEmail);
            this.groupBox7.Controls.Add(this.chkEml_03);
            this.groupBox7.Controls.Add(this.chkEml_02);
            this.groupBox7.Controls.Add(this.chkEml_01);
            this.groupBox7.Controls.Add(this.chkEml_23);
            this.groupBox7.Controls.Add(this.chkEml_22);
            this.groupBox7.Controls.Add(this.chkEml_21);
            this.groupBox7.Controls.Add(this.chkEml_20);
            this.groupBox7.Controls.Add(this.chkEml_19);
            this.groupBox7.Controls.Add(this.chkEml_18);
            this.groupBox7.Controls.Add(this.chkEml_17);
            this.groupBox7.Controls.Add(this.chkEml_16);
            this.groupBox7.Controls.Add(this.chkEml_15);
            this.groupBox7.Controls.Add(this.chkEml_14);
            this.groupBox7.Controls.Add(this.chkEml_13);
            this.groupBox7.Controls.Add(this.chkEml_12);
            this.groupBox7.Controls.Add(this.chkEml_11);
            this.groupBox7.Controls.Add(this.chkEml_10);
            this.groupBox7.Controls.Add(this.chkEml_09);
            this.groupBox7.Controls.Add(this.chkEml_08);
            this.groupBox7.Controls.Add(this.chkEml_07);
            this.groupBox7.Controls.Add(this.chkEml_06);
            this.groupBox7.Controls.Add(this.chkEml_05);
            this.groupBox7.Controls.Add(this.chkEml_04);
            this.groupBox7.Controls.Add(this.chkEml_00);
            this.groupBox7.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox7, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox7, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox7.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox7, null);
            this.groupBox7.Name = "groupBox7";
            this.helpProvider1.SetShowHelp(this.groupBox7, ((bool)(resources.GetObject("groupBox7.ShowHelp"))));
            this.groupBox7.TabStop = false;
            // 
            // btnUnCheckAllEmail
            // 
            this.btnUnCheckAllEmail.AccessibleDescription = null;
            this.btnUnCheckAllEmail.AccessibleName = null;
            resources.ApplyResources(this.btnUnCheckAllEmail, "btnUnCheckAllEmail");
            this.btnUnCheckAllEmail.BackgroundImage = null;
            this.btnUnCheckAllEmail.Font = null;
            this.helpProvider1.SetHelpKeyword(this.btnUnCheckAllEmail, null);
            this.helpProvider1.SetHelpNavigator(this.btnUnCheckAllEmail, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnUnCheckAllEmail.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.btnUnCheckAllEmail, null);
            this.btnUnCheckAllEmail.Name = "btnUnCheckAllEmail";
            this.helpProvider1.SetShowHelp(this.btnUnCheckAllEmail, ((bool)(resources.GetObject("btnUnCheckAllEmail.ShowHelp"))));
            this.btnUnCheckAllEmail.UseVisualStyleBackColor = true;
            this.btnUnCheckAllEmail.Click += new System.EventHandler(this.btnUnCheckAllEmail_Click);
            // 
            // btnCheckAllEmail
            // 
            this.btnCheckAllEmail.AccessibleDescription = null;
            this.btnCheckAllEmail.AccessibleName = null;
            resources.ApplyResources(this.btnCheckAllEmail, "btnCheckAllEmail");
            this.btnCheckAllEmail.BackgroundImage = null;
            this.btnCheckAllEmail.Font = null;
            this.helpProvider1.SetHelpKeyword(this.btnCheckAllEmail, null);
            this.helpProvider1.SetHelpNavigator(this.btnCheckAllEmail, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnCheckAllEmail.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.btnCheckAllEmail, null);
            this.btnCheckAllEmail.Name = "btnCheckAllEmail";
            this.helpProvider1.SetShowHelp(this.btnCheckAllEmail, ((bool)(resources.GetObject("btnCheckAllEmail.ShowHelp"))));
            this.btnCheckAllEmail.UseVisualStyleBackColor = true;
            this.btnCheckAllEmail.Click += new System.EventHandler(this.btnCheckAllEmail_Click);
            // 
            // chkEml_03
            // 
            this.chkEml_03.AccessibleDescription = null;
            this.chkEml_03.AccessibleName = null;
            resources.ApplyResources(this.chkEml_03, "chkEml_03");
            this.chkEml_03.BackgroundImage = null;
            this.chkEml_03.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_03, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_03, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_03.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_03, null);
            this.chkEml_03.Name = "chkEml_03";
            this.helpProvider1.SetShowHelp(this.chkEml_03, ((bool)(resources.GetObject("chkEml_03.ShowHelp"))));
            this.chkEml_03.UseVisualStyleBackColor = true;
            this.chkEml_03.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_02
            // 
            this.chkEml_02.AccessibleDescription = null;
            this.chkEml_02.AccessibleName = null;
            resources.ApplyResources(this.chkEml_02, "chkEml_02");
            this.chkEml_02.BackgroundImage = null;
            this.chkEml_02.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_02, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_02, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_02.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_02, null);
            this.chkEml_02.Name = "chkEml_02";
            this.helpProvider1.SetShowHelp(this.chkEml_02, ((bool)(resources.GetObject("chkEml_02.ShowHelp"))));
            this.chkEml_02.UseVisualStyleBackColor = true;
            this.chkEml_02.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_01
            // 
            this.chkEml_01.AccessibleDescription = null;
            this.chkEml_01.AccessibleName = null;
            resources.ApplyResources(this.chkEml_01, "chkEml_01");
            this.chkEml_01.BackgroundImage = null;
            this.chkEml_01.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_01, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_01, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_01.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_01, null);
            this.chkEml_01.Name = "chkEml_01";
            this.helpProvider1.SetShowHelp(this.chkEml_01, ((bool)(resources.GetObject("chkEml_01.ShowHelp"))));
            this.chkEml_01.UseVisualStyleBackColor = true;
            this.chkEml_01.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_23
            // 
            this.chkEml_23.AccessibleDescription = null;
            this.chkEml_23.AccessibleName = null;
            resources.ApplyResources(this.chkEml_23, "chkEml_23");
            this.chkEml_23.BackgroundImage = null;
            this.chkEml_23.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_23, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_23, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_23.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_23, null);
            this.chkEml_23.Name = "chkEml_23";
            this.helpProvider1.SetShowHelp(this.chkEml_23, ((bool)(resources.GetObject("chkEml_23.ShowHelp"))));
            this.chkEml_23.UseVisualStyleBackColor = true;
            this.chkEml_23.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_22
            // 
            this.chkEml_22.AccessibleDescription = null;
            this.chkEml_22.AccessibleName = null;
            resources.ApplyResources(this.chkEml_22, "chkEml_22");
            this.chkEml_22.BackgroundImage = null;
            this.chkEml_22.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_22, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_22, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_22.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_22, null);
            this.chkEml_22.Name = "chkEml_22";
            this.helpProvider1.SetShowHelp(this.chkEml_22, ((bool)(resources.GetObject("chkEml_22.ShowHelp"))));
            this.chkEml_22.UseVisualStyleBackColor = true;
            this.chkEml_22.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_21
            // 
            this.chkEml_21.AccessibleDescription = null;
            this.chkEml_21.AccessibleName = null;
            resources.ApplyResources(this.chkEml_21, "chkEml_21");
            this.chkEml_21.BackgroundImage = null;
            this.chkEml_21.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_21, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_21, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_21.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_21, null);
            this.chkEml_21.Name = "chkEml_21";
            this.helpProvider1.SetShowHelp(this.chkEml_21, ((bool)(resources.GetObject("chkEml_21.ShowHelp"))));
            this.chkEml_21.UseVisualStyleBackColor = true;
            this.chkEml_21.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_20
            // 
            this.chkEml_20.AccessibleDescription = null;
            this.chkEml_20.AccessibleName = null;
            resources.ApplyResources(this.chkEml_20, "chkEml_20");
            this.chkEml_20.BackgroundImage = null;
            this.chkEml_20.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_20, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_20, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_20.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_20, null);
            this.chkEml_20.Name = "chkEml_20";
            this.helpProvider1.SetShowHelp(this.chkEml_20, ((bool)(resources.GetObject("chkEml_20.ShowHelp"))));
            this.chkEml_20.UseVisualStyleBackColor = true;
            this.chkEml_20.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_19
            // 
            this.chkEml_19.AccessibleDescription = null;
            this.chkEml_19.AccessibleName = null;
            resources.ApplyResources(this.chkEml_19, "chkEml_19");
            this.chkEml_19.BackgroundImage = null;
            this.chkEml_19.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_19, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_19, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_19.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_19, null);
            this.chkEml_19.Name = "chkEml_19";
            this.helpProvider1.SetShowHelp(this.chkEml_19, ((bool)(resources.GetObject("chkEml_19.ShowHelp"))));
            this.chkEml_19.UseVisualStyleBackColor = true;
            this.chkEml_19.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_18
            // 
            this.chkEml_18.AccessibleDescription = null;
            this.chkEml_18.AccessibleName = null;
            resources.ApplyResources(this.chkEml_18, "chkEml_18");
            this.chkEml_18.BackgroundImage = null;
            this.chkEml_18.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_18, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_18, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_18.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_18, null);
            this.chkEml_18.Name = "chkEml_18";
            this.helpProvider1.SetShowHelp(this.chkEml_18, ((bool)(resources.GetObject("chkEml_18.ShowHelp"))));
            this.chkEml_18.UseVisualStyleBackColor = true;
            this.chkEml_18.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_17
            // 
            this.chkEml_17.AccessibleDescription = null;
            this.chkEml_17.AccessibleName = null;
            resources.ApplyResources(this.chkEml_17, "chkEml_17");
            this.chkEml_17.BackgroundImage = null;
            this.chkEml_17.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_17, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_17, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_17.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_17, null);
            this.chkEml_17.Name = "chkEml_17";
            this.helpProvider1.SetShowHelp(this.chkEml_17, ((bool)(resources.GetObject("chkEml_17.ShowHelp"))));
            this.chkEml_17.UseVisualStyleBackColor = true;
            this.chkEml_17.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_16
            // 
            this.chkEml_16.AccessibleDescription = null;
            this.chkEml_16.AccessibleName = null;
            resources.ApplyResources(this.chkEml_16, "chkEml_16");
            this.chkEml_16.BackgroundImage = null;
            this.chkEml_16.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_16, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_16, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_16.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_16, null);
            this.chkEml_16.Name = "chkEml_16";
            this.helpProvider1.SetShowHelp(this.chkEml_16, ((bool)(resources.GetObject("chkEml_16.ShowHelp"))));
            this.chkEml_16.UseVisualStyleBackColor = true;
            this.chkEml_16.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_15
            // 
            this.chkEml_15.AccessibleDescription = null;
            this.chkEml_15.AccessibleName = null;
            resources.ApplyResources(this.chkEml_15, "chkEml_15");
            this.chkEml_15.BackgroundImage = null;
            this.chkEml_15.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_15, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_15, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_15.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_15, null);
            this.chkEml_15.Name = "chkEml_15";
            this.helpProvider1.SetShowHelp(this.chkEml_15, ((bool)(resources.GetObject("chkEml_15.ShowHelp"))));
            this.chkEml_15.UseVisualStyleBackColor = true;
            this.chkEml_15.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_14
            // 
            this.chkEml_14.AccessibleDescription = null;
            this.chkEml_14.AccessibleName = null;
            resources.ApplyResources(this.chkEml_14, "chkEml_14");
            this.chkEml_14.BackgroundImage = null;
            this.chkEml_14.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_14, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_14, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_14.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_14, null);
            this.chkEml_14.Name = "chkEml_14";
            this.helpProvider1.SetShowHelp(this.chkEml_14, ((bool)(resources.GetObject("chkEml_14.ShowHelp"))));
            this.chkEml_14.UseVisualStyleBackColor = true;
            this.chkEml_14.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_13
            // 
            this.chkEml_13.AccessibleDescription = null;
            this.chkEml_13.AccessibleName = null;
            resources.ApplyResources(this.chkEml_13, "chkEml_13");
            this.chkEml_13.BackgroundImage = null;
            this.chkEml_13.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_13, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_13, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_13.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_13, null);
            this.chkEml_13.Name = "chkEml_13";
            this.helpProvider1.SetShowHelp(this.chkEml_13, ((bool)(resources.GetObject("chkEml_13.ShowHelp"))));
            this.chkEml_13.UseVisualStyleBackColor = true;
            this.chkEml_13.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_12
            // 
            this.chkEml_12.AccessibleDescription = null;
            this.chkEml_12.AccessibleName = null;
            resources.ApplyResources(this.chkEml_12, "chkEml_12");
            this.chkEml_12.BackgroundImage = null;
            this.chkEml_12.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_12, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_12, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_12.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_12, null);
            this.chkEml_12.Name = "chkEml_12";
            this.helpProvider1.SetShowHelp(this.chkEml_12, ((bool)(resources.GetObject("chkEml_12.ShowHelp"))));
            this.chkEml_12.UseVisualStyleBackColor = true;
            this.chkEml_12.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_11
            // 
            this.chkEml_11.AccessibleDescription = null;
            this.chkEml_11.AccessibleName = null;
            resources.ApplyResources(this.chkEml_11, "chkEml_11");
            this.chkEml_11.BackgroundImage = null;
            this.chkEml_11.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_11, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_11, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_11.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_11, null);
            this.chkEml_11.Name = "chkEml_11";
            this.helpProvider1.SetShowHelp(this.chkEml_11, ((bool)(resources.GetObject("chkEml_11.ShowHelp"))));
            this.chkEml_11.UseVisualStyleBackColor = true;
            this.chkEml_11.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_10
            // 
            this.chkEml_10.AccessibleDescription = null;
            this.chkEml_10.AccessibleName = null;
            resources.ApplyResources(this.chkEml_10, "chkEml_10");
            this.chkEml_10.BackgroundImage = null;
            this.chkEml_10.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_10, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_10, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_10.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_10, null);
            this.chkEml_10.Name = "chkEml_10";
            this.helpProvider1.SetShowHelp(this.chkEml_10, ((bool)(resources.GetObject("chkEml_10.ShowHelp"))));
            this.chkEml_10.UseVisualStyleBackColor = true;
            this.chkEml_10.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_09
            // 
            this.chkEml_09.AccessibleDescription = null;
            this.chkEml_09.AccessibleName = null;
            resources.ApplyResources(this.chkEml_09, "chkEml_09");
            this.chkEml_09.BackgroundImage = null;
            this.chkEml_09.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_09, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_09, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_09.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_09, null);
            this.chkEml_09.Name = "chkEml_09";
            this.helpProvider1.SetShowHelp(this.chkEml_09, ((bool)(resources.GetObject("chkEml_09.ShowHelp"))));
            this.chkEml_09.UseVisualStyleBackColor = true;
            this.chkEml_09.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_08
            // 
            this.chkEml_08.AccessibleDescription = null;
            this.chkEml_08.AccessibleName = null;
            resources.ApplyResources(this.chkEml_08, "chkEml_08");
            this.chkEml_08.BackgroundImage = null;
            this.chkEml_08.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_08, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_08, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_08.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_08, null);
            this.chkEml_08.Name = "chkEml_08";
            this.helpProvider1.SetShowHelp(this.chkEml_08, ((bool)(resources.GetObject("chkEml_08.ShowHelp"))));
            this.chkEml_08.UseVisualStyleBackColor = true;
            this.chkEml_08.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_07
            // 
            this.chkEml_07.AccessibleDescription = null;
            this.chkEml_07.AccessibleName = null;
            resources.ApplyResources(this.chkEml_07, "chkEml_07");
            this.chkEml_07.BackgroundImage = null;
            this.chkEml_07.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_07, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_07, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_07.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_07, null);
            this.chkEml_07.Name = "chkEml_07";
            this.helpProvider1.SetShowHelp(this.chkEml_07, ((bool)(resources.GetObject("chkEml_07.ShowHelp"))));
            this.chkEml_07.UseVisualStyleBackColor = true;
            this.chkEml_07.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_06
            // 
            this.chkEml_06.AccessibleDescription = null;
            this.chkEml_06.AccessibleName = null;
            resources.ApplyResources(this.chkEml_06, "chkEml_06");
            this.chkEml_06.BackgroundImage = null;
            this.chkEml_06.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_06, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_06, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_06.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_06, null);
            this.chkEml_06.Name = "chkEml_06";
            this.helpProvider1.SetShowHelp(this.chkEml_06, ((bool)(resources.GetObject("chkEml_06.ShowHelp"))));
            this.chkEml_06.UseVisualStyleBackColor = true;
            this.chkEml_06.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_05
            // 
            this.chkEml_05.AccessibleDescription = null;
            this.chkEml_05.AccessibleName = null;
            resources.ApplyResources(this.chkEml_05, "chkEml_05");
            this.chkEml_05.BackgroundImage = null;
            this.chkEml_05.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_05, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_05, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_05.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_05, null);
            this.chkEml_05.Name = "chkEml_05";
            this.helpProvider1.SetShowHelp(this.chkEml_05, ((bool)(resources.GetObject("chkEml_05.ShowHelp"))));
            this.chkEml_05.UseVisualStyleBackColor = true;
            this.chkEml_05.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_04
            // 
            this.chkEml_04.AccessibleDescription = null;
            this.chkEml_04.AccessibleName = null;
            resources.ApplyResources(this.chkEml_04, "chkEml_04");
            this.chkEml_04.BackgroundImage = null;
            this.chkEml_04.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_04, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_04, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_04.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_04, null);
            this.chkEml_04.Name = "chkEml_04";
            this.helpProvider1.SetShowHelp(this.chkEml_04, ((bool)(resources.GetObject("chkEml_04.ShowHelp"))));
            this.chkEml_04.UseVisualStyleBackColor = true;
            this.chkEml_04.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // chkEml_00
            // 
            this.chkEml_00.AccessibleDescription = null;
            this.chkEml_00.AccessibleName = null;
            resources.ApplyResources(this.chkEml_00, "chkEml_00");
            this.chkEml_00.BackgroundImage = null;
            this.chkEml_00.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEml_00, null);
            this.helpProvider1.SetHelpNavigator(this.chkEml_00, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEml_00.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEml_00, null);
            this.chkEml_00.Name = "chkEml_00";
            this.helpProvider1.SetShowHelp(this.chkEml_00, ((bool)(resources.GetObject("chkEml_00.ShowHelp"))));
            this.chkEml_00.UseVisualStyleBackColor = true;
            this.chkEml_00.CheckedChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // txtEmailStatusNotifications
            // 
            this.txtEmailStatusNotifications.AccessibleDescription = null;
            this.txtEmailStatusNotifications.AccessibleName = null;
            resources.ApplyResources(this.txtEmailStatusNotifications, "txtEmailStatusNotifications");
            this.txtEmailStatusNotifications.BackgroundImage = null;
            this.txtEmailStatusNotifications.Font = null;
            this.helpProvider1.SetHelpKeyword(this.txtEmailStatusNotifications, null);
            this.helpProvider1.SetHelpNavigator(this.txtEmailStatusNotifications, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtEmailStatusNotifications.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.txtEmailStatusNotifications, null);
            this.txtEmailStatusNotifications.Name = "txtEmailStatusNotifications";
            this.helpProvider1.SetShowHelp(this.txtEmailStatusNotifications, ((bool)(resources.GetObject("txtEmailStatusNotifications.ShowHelp"))));
            this.txtEmailStatusNotifications.TextChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // label9
            // 
            this.label9.AccessibleDescription = null;
            this.label9.AccessibleName = null;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label9, null);
            this.helpProvider1.SetHelpNavigator(this.label9, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label9.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label9, null);
            this.label9.Name = "label9";
            this.helpProvider1.SetShowHelp(this.label9, ((bool)(resources.GetObject("label9.ShowHelp"))));
            // 
            // txtEmailAlarmNotifications2_1
            // 
            this.txtEmailAlarmNotifications2_1.AccessibleDescription = null;
            this.txtEmailAlarmNotifications2_1.AccessibleName = null;
            resources.ApplyResources(this.txtEmailAlarmNotifications2_1, "txtEmailAlarmNotifications2_1");
            this.txtEmailAlarmNotifications2_1.BackgroundImage = null;
            this.txtEmailAlarmNotifications2_1.Font = null;
            this.helpProvider1.SetHelpKeyword(this.txtEmailAlarmNotifications2_1, null);
            this.helpProvider1.SetHelpNavigator(this.txtEmailAlarmNotifications2_1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtEmailAlarmNotifications2_1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.txtEmailAlarmNotifications2_1, null);
            this.txtEmailAlarmNotifications2_1.Name = "txtEmailAlarmNotifications2_1";
            this.helpProvider1.SetShowHelp(this.txtEmailAlarmNotifications2_1, ((bool)(resources.GetObject("txtEmailAlarmNotifications2_1.ShowHelp"))));
            this.txtEmailAlarmNotifications2_1.TextChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // txtEmailAlarmNotifications2
            // 
            this.txtEmailAlarmNotifications2.AccessibleDescription = null;
            this.txtEmailAlarmNotifications2.AccessibleName = null;
            resources.ApplyResources(this.txtEmailAlarmNotifications2, "txtEmailAlarmNotifications2");
            this.txtEmailAlarmNotifications2.BackgroundImage = null;
            this.txtEmailAlarmNotifications2.Font = null;
            this.helpProvider1.SetHelpKeyword(this.txtEmailAlarmNotifications2, null);
            this.helpProvider1.SetHelpNavigator(this.txtEmailAlarmNotifications2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtEmailAlarmNotifications2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.txtEmailAlarmNotifications2, null);
            this.txtEmailAlarmNotifications2.Name = "txtEmailAlarmNotifications2";
            this.helpProvider1.SetShowHelp(this.txtEmailAlarmNotifications2, ((bool)(resources.GetObject("txtEmailAlarmNotifications2.ShowHelp"))));
            this.txtEmailAlarmNotifications2.TextChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // txtEmailAlarmNotifications1_1
            // 
            this.txtEmailAlarmNotifications1_1.AccessibleDescription = null;
            this.txtEmailAlarmNotifications1_1.AccessibleName = null;
            resources.ApplyResources(this.txtEmailAlarmNotifications1_1, "txtEmailAlarmNotifications1_1");
            this.txtEmailAlarmNotifications1_1.BackgroundImage = null;
            this.txtEmailAlarmNotifications1_1.Font = null;
            this.helpProvider1.SetHelpKeyword(this.txtEmailAlarmNotifications1_1, null);
            this.helpProvider1.SetHelpNavigator(this.txtEmailAlarmNotifications1_1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtEmailAlarmNotifications1_1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.txtEmailAlarmNotifications1_1, null);
            this.txtEmailAlarmNotifications1_1.Name = "txtEmailAlarmNotifications1_1";
            this.helpProvider1.SetShowHelp(this.txtEmailAlarmNotifications1_1, ((bool)(resources.GetObject("txtEmailAlarmNotifications1_1.ShowHelp"))));
            this.txtEmailAlarmNotifications1_1.TextChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // txtEmailAlarmNotifications1
            // 
            this.txtEmailAlarmNotifications1.AccessibleDescription = null;
            this.txtEmailAlarmNotifications1.AccessibleName = null;
            resources.ApplyResources(this.txtEmailAlarmNotifications1, "txtEmailAlarmNotifications1");
            this.txtEmailAlarmNotifications1.BackgroundImage = null;
            this.txtEmailAlarmNotifications1.Font = null;
            this.helpProvider1.SetHelpKeyword(this.txtEmailAlarmNotifications1, null);
            this.helpProvider1.SetHelpNavigator(this.txtEmailAlarmNotifications1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtEmailAlarmNotifications1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.txtEmailAlarmNotifications1, null);
            this.txtEmailAlarmNotifications1.Name = "txtEmailAlarmNotifications1";
            this.helpProvider1.SetShowHelp(this.txtEmailAlarmNotifications1, ((bool)(resources.GetObject("txtEmailAlarmNotifications1.ShowHelp"))));
            this.txtEmailAlarmNotifications1.TextChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // txtEmailAlarmNotifications
            // 
            this.txtEmailAlarmNotifications.AccessibleDescription = null;
            this.txtEmailAlarmNotifications.AccessibleName = null;
            resources.ApplyResources(this.txtEmailAlarmNotifications, "txtEmailAlarmNotifications");
            this.txtEmailAlarmNotifications.BackgroundImage = null;
            this.txtEmailAlarmNotifications.Font = null;
            this.helpProvider1.SetHelpKeyword(this.txtEmailAlarmNotifications, null);
            this.helpProvider1.SetHelpNavigator(this.txtEmailAlarmNotifications, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtEmailAlarmNotifications.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.txtEmailAlarmNotifications, null);
            this.txtEmailAlarmNotifications.Name = "txtEmailAlarmNotifications";
            this.helpProvider1.SetShowHelp(this.txtEmailAlarmNotifications, ((bool)(resources.GetObject("txtEmailAlarmNotifications.ShowHelp"))));
            this.txtEmailAlarmNotifications.TextChanged += new System.EventHandler(this.changed_service_settings);
            // 
            // label5_3
            // 
            this.label5_3.AccessibleDescription = null;
            this.label5_3.AccessibleName = null;
            resources.ApplyResources(this.label5_3, "label5_3");
            this.label5_3.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label5_3, null);
            this.helpProvider1.SetHelpNavigator(this.label5_3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label5_3.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label5_3, null);
            this.label5_3.Name = "label5_3";
            this.helpProvider1.SetShowHelp(this.label5_3, ((bool)(resources.GetObject("label5_3.ShowHelp"))));
            // 
            // label5_1
            // 
            this.label5_1.AccessibleDescription = null;
            this.label5_1.AccessibleName = null;
            resources.ApplyResources(this.label5_1, "label5_1");
            this.label5_1.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label5_1, null);
            this.helpProvider1.SetHelpNavigator(this.label5_1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label5_1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label5_1, null);
            this.label5_1.Name = "label5_1";
            this.helpProvider1.SetShowHelp(this.label5_1, ((bool)(resources.GetObject("label5_1.ShowHelp"))));
            // 
            // label5_2
            // 
            this.label5_2.AccessibleDescription = null;
            this.label5_2.AccessibleName = null;
            resources.ApplyResources(this.label5_2, "label5_2");
            this.label5_2.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label5_2, null);
            this.helpProvider1.SetHelpNavigator(this.label5_2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label5_2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label5_2, null);
            this.label5_2.Name = "label5_2";
            this.helpProvider1.SetShowHelp(this.label5_2, ((bool)(resources.GetObject("label5_2.ShowHelp"))));
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label5, null);
            this.helpProvider1.SetHelpNavigator(this.label5, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label5.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label5, null);
            this.label5.Name = "label5";
            this.helpProvider1.SetShowHelp(this.label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label7, null);
            this.helpProvider1.SetHelpNavigator(this.label7, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label7.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label7, null);
            this.label7.Name = "label7";
            this.helpProvider1.SetShowHelp(this.label7, ((bool)(resources.GetObject("label7.ShowHelp"))));
            // 
            // chkEmailStatusNotifications
            // 
            this.chkEmailStatusNotifications.AccessibleDescription = null;
            this.chkEmailStatusNotifications.AccessibleName = null;
            resources.ApplyResources(this.chkEmailStatusNotifications, "chkEmailStatusNotifications");
            this.chkEmailStatusNotifications.BackgroundImage = null;
            this.chkEmailStatusNotifications.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEmailStatusNotifications, null);
            this.helpProvider1.SetHelpNavigator(this.chkEmailStatusNotifications, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEmailStatusNotifications.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEmailStatusNotifications, null);
            this.chkEmailStatusNotifications.Name = "chkEmailStatusNotifications";
            this.helpProvider1.SetShowHelp(this.chkEmailStatusNotifications, ((bool)(resources.GetObject("chkEmailStatusNotifications.ShowHelp"))));
            this.chkEmailStatusNotifications.UseVisualStyleBackColor = true;
            this.chkEmailStatusNotifications.CheckedChanged += new System.EventHandler(this.chkEmailStatusNotifications_CheckedChanged);
            // 
            // chkEmailAlarmNotifications
            // 
            this.chkEmailAlarmNotifications.AccessibleDescription = null;
            this.chkEmailAlarmNotifications.AccessibleName = null;
            resources.ApplyResources(this.chkEmailAlarmNotifications, "chkEmailAlarmNotifications");
            this.chkEmailAlarmNotifications.BackgroundImage = null;
            this.chkEmailAlarmNotifications.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkEmailAlarmNotifications, null);
            this.helpProvider1.SetHelpNavigator(this.chkEmailAlarmNotifications, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkEmailAlarmNotifications.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkEmailAlarmNotifications, null);
            this.chkEmailAlarmNotifications.Name = "chkEmailAlarmNotifications";
            this.helpProvider1.SetShowHelp(this.chkEmailAlarmNotifications, ((bool)(resources.GetObject("chkEmailAlarmNotifications.ShowHelp"))));
            this.chkEmailAlarmNotifications.UseVisualStyleBackColor = true;
            this.chkEmailAlarmNotifications.CheckedChanged += new System.EventHandler(this.chkEmailAlarmNotifications_CheckedChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.AccessibleDescription = null;
            this.tabPage4.AccessibleName = null;
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.BackgroundImage = null;
            this.tabPage4.Controls.Add(this.groupBox10);
            this.tabPage4.Font = null;
            this.helpProvider1.SetHelpKeyword(this.tabPage4, null);
            this.helpProvider1.SetHelpNavigator(this.tabPage4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabPage4.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.tabPage4, null);
            this.tabPage4.Name = "tabPage4";
            this.helpProvider1.SetShowHelp(this.tabPage4, ((bool)(resources.GetObject("tabPage4.ShowHelp"))));
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.AccessibleDescription = null;
            this.groupBox10.AccessibleName = null;
            resources.ApplyResources(this.groupBox10, "groupBox10");
            this.groupBox10.BackgroundImage = null;
            this.groupBox10.Controls.Add(this.label15);
            this.groupBox10.Controls.Add(this.label1);
            this.groupBox10.Controls.Add(this.btnDeleteEmail);
            this.groupBox10.Controls.Add(this.btnAddEmail);
            this.groupBox10.Controls.Add(this.txtEmail);
            this.groupBox10.Controls.Add(this.listEmailRecipients);
            this.groupBox10.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox10, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox10, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox10.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox10, null);
            this.groupBox10.Name = "groupBox10";
            this.helpProvider1.SetShowHelp(this.groupBox10, ((bool)(resources.GetObject("groupBox10.ShowHelp"))));
            this.groupBox10.TabStop = false;
            // 
            // label15
            // 
            this.label15.AccessibleDescription = null;
            this.label15.AccessibleName = null;
            resources.ApplyResources(this.label15, "label15");
            this.label15.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label15, null);
            this.helpProvider1.SetHelpNavigator(this.label15, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label15.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label15, null);
            this.label15.Name = "label15";
            this.helpProvider1.SetShowHelp(this.label15, ((bool)(resources.GetObject("label15.ShowHelp"))));
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.helpProvider1.SetHelpKeyword(this.label1, null);
            this.helpProvider1.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label1, null);
            this.label1.Name = "label1";
            this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // btnDeleteEmail
            // 
            this.btnDeleteEmail.AccessibleDescription = null;
            this.btnDeleteEmail.AccessibleName = null;
            resources.ApplyResources(this.btnDeleteEmail, "btnDeleteEmail");
            this.btnDeleteEmail.BackgroundImage = null;
            this.btnDeleteEmail.Font = null;
            this.helpProvider1.SetHelpKeyword(this.btnDeleteEmail, null);
            this.helpProvider1.SetHelpNavigator(this.btnDeleteEmail, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnDeleteEmail.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.btnDeleteEmail, null);
            this.btnDeleteEmail.Name = "btnDeleteEmail";
            this.helpProvider1.SetShowHelp(this.btnDeleteEmail, ((bool)(resources.GetObject("btnDeleteEmail.ShowHelp"))));
            this.btnDeleteEmail.UseVisualStyleBackColor = true;
            this.btnDeleteEmail.Click += new System.EventHandler(this.btnDeleteEmail_Click);
            // 
            // btnAddEmail
            // 
            this.btnAddEmail.AccessibleDescription = null;
            this.btnAddEmail.AccessibleName = null;
            resources.ApplyResources(this.btnAddEmail, "btnAddEmail");
            this.btnAddEmail.BackgroundImage = null;
            this.btnAddEmail.Font = null;
            this.helpProvider1.SetHelpKeyword(this.btnAddEmail, null);
            this.helpProvider1.SetHelpNavigator(this.btnAddEmail, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnAddEmail.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.btnAddEmail, null);
            this.btnAddEmail.Name = "btnAddEmail";
            this.helpProvider1.SetShowHelp(this.btnAddEmail, ((bool)(resources.GetObject("btnAddEmail.ShowHelp"))));
            this.btnAddEmail.UseVisualStyleBackColor = true;
            this.btnAddEmail.Click += new System.EventHandler(this.btnAddEmail_Click);
            // 
            // txtEmail
            // 
            this.txtEmail.AccessibleDescription = null;
            this.txtEmail.AccessibleName = null;
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.BackgroundImage = null;
            this.txtEmail.Font = null;
            this.helpProvider1.SetHelpKeyword(this.txtEmail, null);
            this.helpProvider1.SetHelpNavigator(this.txtEmail, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtEmail.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.txtEmail, null);
            this.txtEmail.Name = "txtEmail";
            this.helpProvider1.SetShowHelp(this.txtEmail, ((bool)(resources.GetObject("txtEmail.ShowHelp"))));
            this.txtEmail.TextChanged += new System.EventHandler(this.txtEmail_TextChanged);
            // 
            // listEmailRecipients
            // 
            this.listEmailRecipients.AccessibleDescription = null;
            this.listEmailRecipients.AccessibleName = null;
            resources.ApplyResources(this.listEmailRecipients, "listEmailRecipients");
            this.listEmailRecipients.BackgroundImage = null;
            this.listEmailRecipients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listEmailRecipients.Font = null;
            this.listEmailRecipients.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.helpProvider1.SetHelpKeyword(this.listEmailRecipients, null);
            this.helpProvider1.SetHelpNavigator(this.listEmailRecipients, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("listEmailRecipients.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.listEmailRecipients, null);
            this.listEmailRecipients.HideSelection = false;
            this.listEmailRecipients.Name = "listEmailRecipients";
            this.helpProvider1.SetShowHelp(this.listEmailRecipients, ((bool)(resources.GetObject("listEmailRecipients.ShowHelp"))));
            this.listEmailRecipients.UseCompatibleStateImageBehavior = false;
            this.listEmailRecipients.View = System.Windows.Forms.View.Details;
            this.listEmailRecipients.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listEmailRecipients_ItemSelectionChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = PingAssist.Properties.Resources.MainForm_Message2;
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // tabPage5
            // 
            this.tabPage5.AccessibleDescription = null;
            this.tabPage5.AccessibleName = null;
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.BackgroundImage = null;
            this.tabPage5.Controls.Add(this.groupBox1);
            this.tabPage5.Controls.Add(this.btnEmailTest);
            this.tabPage5.Controls.Add(this.groupBox13);
            this.tabPage5.Font = null;
            this.helpProvider1.SetHelpKeyword(this.tabPage5, null);
            this.helpProvider1.SetHelpNavigator(this.tabPage5, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabPage5.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.tabPage5, null);
            this.tabPage5.Name = "tabPage5";
            this.helpProvider1.SetShowHelp(this.tabPage5, ((bool)(resources.GetObject("tabPage5.ShowHelp"))));
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.rbnSllSecure);
            this.groupBox1.Controls.Add(this.rbnNoSecure);
            this.groupBox1.Controls.Add(this.chkSmtpAuthentication);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.txtSmtpPassword);
            this.groupBox1.Controls.Add(this.txtSmtpUser);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Font = null;
            this.helpProvider1.SetHelpKeyword(this.groupBox1, null);
            this.helpProvider1.SetHelpNavigator(this.groupBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox1, null);
            this.groupBox1.Name = "groupBox1";
            this.helpProvider1.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // rbnSllSecure
            // 
            this.rbnSllSecure.AccessibleDescription = null;
            this.rbnSllSecure.AccessibleName = null;
            resources.ApplyResources(this.rbnSllSecure, "rbnSllSecure");
            this.rbnSllSecure.BackgroundImage = null;
            this.rbnSllSecure.Font = null;
            this.helpProvider1.SetHelpKeyword(this.rbnSllSecure, null);
            this.helpProvider1.SetHelpNavigator(this.rbnSllSecure, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbnSllSecure.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.rbnSllSecure, null);
            this.rbnSllSecure.Name = "rbnSllSecure";
            this.helpProvider1.SetShowHelp(this.rbnSllSecure, ((bool)(resources.GetObject("rbnSllSecure.ShowHelp"))));
            this.rbnSllSecure.TabStop = true;
            this.rbnSllSecure.UseVisualStyleBackColor = true;
            this.rbnSllSecure.CheckedChanged += new System.EventHandler(this.rbnSllSecure_CheckedChanged);
            // 
            // rbnNoSecure
            // 
            this.rbnNoSecure.AccessibleDescription = null;
            this.rbnNoSecure.AccessibleName = null;
            resources.ApplyResources(this.rbnNoSecure, "rbnNoSecure");
            this.rbnNoSecure.BackgroundImage = null;
            this.rbnNoSecure.Font = null;
            this.helpProvider1.SetHelpKeyword(this.rbnNoSecure, null);
            this.helpProvider1.SetHelpNavigator(this.rbnNoSecure, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbnNoSecure.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.rbnNoSecure, null);
            this.rbnNoSecure.Name = "rbnNoSecure";
            this.helpProvider1.SetShowHelp(this.rbnNoSecure, ((bool)(resources.GetObject("rbnNoSecure.ShowHelp"))));
            this.rbnNoSecure.TabStop = true;
            this.rbnNoSecure.UseVisualStyleBackColor = true;
            this.rbnNoSecure.CheckedChanged += new System.EventHandler(this.rbnNoSecure_CheckedChanged);
            // 
            // chkSmtpAuthentication
            // 
            this.chkSmtpAuthentication.AccessibleDescription = null;
            this.chkSmtpAuthentication.AccessibleName = null;
            resources.ApplyResources(this.chkSmtpAuthentication, "chkSmtpAuthentication");
            this.chkSmtpAuthentication.BackgroundImage = null;
            this.chkSmtpAuthentication.Font = null;
            this.helpProvider1.SetHelpKeyword(this.chkSmtpAuthentication, null);
            this.helpProvider1.SetHelpNavigator(this.chkSmtpAuthentication, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkSmtpAuthentication.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkSmtpAuthentication, null);
            this.chkSmtpAuthentication.Name = "chkSmtpAuthentication";
            this.helpProvider1.SetShowHelp(this.chkSmtpAuthentication, ((bool)(resources.GetObject("chkSmtpAuthentication.ShowHelp"))));
            this.chkSmtpAuthentication.UseVisualStyleBackColor = true;
            this.chkSmtpAuthentication.CheckedChanged += new System.EventHandler(this.chkSmtpAuthentication_CheckedChanged);
        }

        #endregion

    }
}
