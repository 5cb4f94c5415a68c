/*
 * Sets up the main window the first time it is shown. It sizes the ribbon panel captions and loads
 * the saved monitor sizes. For each disabled setting it shows the "off" icons and hides the
 * matching pane. It then asks the service client for the main data set and, on success, fills and
 * expands the tree. Last, it starts the results timer and minimizes the window when launched with
 * "/hide". Image loading and caption sizing are done by the two helpers below.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;//
using System.Media;
using ServerClient;

namespace PingAssist
{
	public partial class MainForm : Form
	{
		#region Form Events

		private void MainForm_Shown(object sender, EventArgs e)
		{
			// The uncut captions are kept in fields before AdjustPanelText may overwrite the panel
			// text.
			ribbonPanel7Text = ribbonPanel7.Text;
			ribbonPanel8Text = ribbonPanel8.Text;
			ribbonPanel13Text = ribbonPanel13.Text;

			// Shorten the panel captions to match the size the ribbon chose for their buttons
			AdjustPanelText(ribbonPanel7, btnSoundNotifications, ribbonPanel7Text);
			AdjustPanelText(ribbonPanel8, btnEmailNotifications, ribbonPanel8Text);
			AdjustPanelText(ribbonPanel13, btnOpenAlarmLog1, ribbonPanel13Text);

			Load_MonitorSizes();
			ShowInTaskbar = true;

			// Both button copies get the large and small "off" icons, so either ribbon shows the
			// same state.
			if (!MonitorSettings_ShowGroups)
			{
				((RibbonItem)btnGroups).Image = LoadImage("groupsoff-32.png");
				((RibbonItem)btnGroups1).Image = LoadImage("groupsoff-32.png");
				btnGroups.SmallImage = LoadImage("groupsoff-16.gif");
				btnGroups1.SmallImage = LoadImage("groupsoff-16.gif");
				splitContainer2.Panel1Collapsed = true;
				ribbonPanel1.Enabled = false;
			}

			if (!MonitorSettings_ShowEvents)
			{
				((RibbonItem)btnViewEventLog).Image = LoadImage("eventloghide32.png");
				((RibbonItem)btnViewEventLog1).Image = LoadImage("eventloghide32.png");
				btnViewEventLog.SmallImage = LoadImage("eventloghide16.gif");
				btnViewEventLog1.SmallImage = LoadImage("eventloghide16.gif");
				splitContainer1.Panel2Collapsed = true;
			}

			if (!MonitorSettings_EnableSoundNotification)
			{
				((RibbonItem)btnSoundNotifications).Image = LoadImage("soundntfoff32.png");
				btnSoundNotifications.SmallImage = LoadImage("soundntfoff16.gif");
			}

			if (!MonitorSettings_EnableTrayNotification)
			{
				((RibbonItem)btnTrayNotifications).Image = LoadImage("trayntfoff32.png");
				btnTrayNotifications.SmallImage = LoadImage("trayntfoff16.gif");
			}

			// Fetch the main data set from the service
			DataSet dataSet = new DataSet();
			bool loaded = false;
			try
			{
				object[] result = _client.Get_DS_Main();
				// result[0] carries the data set and result[1] a number that is stored only when
				// the set is non-null; a null set leaves loaded false without any message.
				dataSet = (DataSet)result[0];
				if (dataSet != null)
				{
					loaded = true;
					DS_Main_Number = (int)result[1];
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(Properties.Resources.ResourceManager.GetString("MainForm_MessageBox2") + "\r\n(" + ex.Message + ")",
								"Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				loaded = false;
			}

			if (loaded)
			{
				connectToServiceStatus = true;
				_connectToServiceStatus = 0;
				DS_Main = dataSet;
				Load_TreeView1();
				// Selecting Nodes[0] requires Load_TreeView1 to have added at least one root node.
				treeView1.SelectedNode = treeView1.Nodes[0];
				treeView1.ExpandAll();
			}

			DT_Results = null;
			tmrUpdateResults.Enabled = true;
			Activate();

			string[] args = Environment.GetCommandLineArgs();
			// args[0] is the program path, so "/hide" must be the first real argument, matched
			// case-sensitively.
			if (args.Length > 1 && args[1] == "/hide")
				WindowState = FormWindowState.Minimized;
		}

		#endregion

		#region Misc

		/// <summary>
		/// Medium mode keeps the first word plus " ...", cutting it to 12 characters when it is
		/// longer than 13: "Notifications" (13) stays whole, while a 14-letter word keeps its first
		/// 12. Compact mode clears the caption, and any other mode restores fullText.
		/// </summary>
		private static void AdjustPanelText(RibbonPanel panel, RibbonItem sizeItem, string fullText)
		{
			if (sizeItem.SizeMode == RibbonElementSizeMode.Medium)
			{
				string firstWord = fullText.Split(' ')[0];
				if (firstWord.Length > 13)
					panel.Text = firstWord.Substring(0, 12) + " ...";
				else
					panel.Text = firstWord + " ...";
			}
			else if (sizeItem.SizeMode == RibbonElementSizeMode.Compact)
			{
				panel.Text = "";
			}
			else
			{
				panel.Text = fullText;
			}
		}

		private static Image LoadImage(string fileName)
		{
			// Image.FromFile throws if the file is missing under the Images folder next to the
			// executable. The path is built with the platform's separator, as GDI+ under Mono
			// takes no backslash paths.
			return Image.FromFile(System.IO.Path.Combine(Application.StartupPath, "Images", fileName.Replace('\\', System.IO.Path.DirectorySeparatorChar)));
		}

		#endregion
	}
}
