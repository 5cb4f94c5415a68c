/*
 * Handles the ribbon of the main monitor window: login and logoff against the locally held user
 * table, the service-settings and users dialogs, start and stop commands sent to the ping service,
 * and toggles for the host-list style and for sound and tray notifications. The handlers that talk
 * to the service stop the tooltip timer and hide the tooltip. They then refuse to act while
 * MonitorSettings_StatusCode is -2 or -3, and then check the User permission flags that
 * btnLogin_Click sets. Ribbon tooltips are custom: SetToolTipParameters stores the title, image
 * and text in form fields, timerToolTip delays button tooltips, and toolTip1_Popup and
 * toolTip1_Draw size and paint them from those fields. Local display choices are written into
 * DS_MonitorSettings rows and persisted through Save_MonitorSettings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ServerClient;
using ProgressODoom;
using System.Drawing.Drawing2D;
using System.Net;


namespace PingAssist
{
    public partial class MainForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// Opens the service settings dialog and sends the edited rows back to the ping service. It
        /// checks service state, then login, then the EditServiceSettings permission, each with its
        /// own warning. It fetches fresh settings and shows SettingsForm. On OK it saves only the
        /// changed rows, validating a new database path on the service side. It then tells the
        /// service and other clients that settings changed.
        /// </summary>
        private void btnServiceSettingsTasks_Click(object sender, EventArgs e)
        {
            // The tooltip is hidden before any message box, so a pending delayed tooltip cannot
            // pop up over the dialog.
            timerToolTip.Stop();
            SetToolTipParameters(null);

            if (MonitorSettings_StatusCode == -2) //ping service runs on another pc
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MonitorSettings_StatusCode == -3) //ping service isn't running
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!User.LoginStatus)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!User.EditServiceSettings)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            // Stays empty unless the dialog returns OK with changes. It is reused for the changed
            // rows and then for the saved result.
            DataSet DS_Changed = new DataSet();

            // Taken from the copy held before the refresh below, so the later comparison is
            // against the path known when the button was pressed. Stays "" when the row is absent.
            string oldDatabasePath="";
            DataRow _dr = DS_ServiceSettings.Tables[0].Rows.Find("DatabasePath");
            if (_dr != null)
            {
                oldDatabasePath = _dr["Value"].ToString();
            }

            this.Cursor = Cursors.WaitCursor;

            try
            {
                // Replaces the local settings with the service's current copy, so the dialog edits
                // up-to-date values. If the call throws, the old DataSet is kept and nothing
                // opens.
                DS_ServiceSettings = _client.Get_DS_ServiceSettings();

            }
            catch (Exception ex)
            {
                MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            // The dialog receives the same DataSet instance. Its edits are therefore made on
            // DS_ServiceSettings itself, which is why the Cancel branch and the failed save call
            // RejectChanges on it.
            SettingsForm Frm = new SettingsForm(null,DS_ServiceSettings,5,_client,MonitorSettings_ServiceAddress);

            if (Frm.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                // Skips all saving when the dialog reports no changed service settings, even after
                // OK.
                if (Frm.Get_ChangedServiceSettingsStatus)
                {
                    bool clearStatistics=false;
                    try
                    {
                        DS_Changed = Frm.Get_DS_ServiceSettings;

                        if (DS_Changed != null)
                        {
                            // GetChanges returns only added, modified or deleted rows, or null
                            // when there are none. Only those rows are sent to the service.
                            DS_Changed = DS_Changed.GetChanges();

                            if (DS_Changed != null)
                            {
                                //check if the statistics directory isn't valid
                                DataRow _dr2;
                                try
                                {
                                    // Null when the path row was not edited, and then no directory
                                    // check is made.
                                    _dr2 = DS_Changed.Tables[0].Rows.Find("DatabasePath");
                                    // The check runs only when the path row existed before the
                                    // refresh and is also among the changed rows.
                                    if (_dr != null && _dr2 != null)
                                    {
                                        if (oldDatabasePath != _dr2["Value"].ToString())
                                        {
                                            // The service decides whether the new statistics
                                            // directory is usable. The path is checked on the
                                            // service's machine, not on this one.
                                            if (!_client.CheckStatisticsDirectory(_dr2["Value"].ToString()))
                                            {
                                                // The %%DirectoryName%% placeholder in the resource
                                                // text is replaced with the rejected path.
                                                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox20.Replace("%%DirectoryName%%", _dr2["Value"].ToString()), "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                // Reverts only the path inside the change set. The
                                                // other edited rows are still saved below.
                                                _dr2["Value"] = oldDatabasePath;
                                            }
                                            else 
                                            {
                                                // Set only when a different, accepted path will be
                                                // saved. It triggers the ReloadDbPath command after
                                                // the save.
                                                clearStatistics = true;
                                            }
                                        }
                                    }
                                }
                                catch (Exception exp)
                                {
                                    // A failure while checking the path abandons the whole save.
                                    // Returning here skips the notifications and form disposal,
                                    // and DS_ServiceSettings keeps the dialog's unsaved edits.
                                    DS_Changed = null;
                                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + exp.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;

                                }

                                //try to save ds changes
                                try
                                {
                                    // The service returns a DataSet that becomes the new local
                                    // settings below. A thrown exception leaves DS_Changed null.
                                    DS_Changed = _client.Save_DS_ServiceSettings(DS_Changed);
                                }
                                catch (Exception ex)
                                {
                                    DS_Changed = null;
                                    MessageBox.Show(PingAssist.Properties.Resources.Common_MessageBox1 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }

                                //update DS_ServiceSettings
                                if (DS_Changed != null)
                                {
                                    DS_ServiceSettings = DS_Changed;
                                }
                                else
                                {
                                    // After a failed save, the local edits are undone so the
                                    // in-memory settings match what the service last returned.
                                    DS_ServiceSettings.RejectChanges();
                                }

                                //notice changes to all clients and server
                                string ClientDesc = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
                                try
                                {
                                    // Sent even when the save failed. Send errors are swallowed,
                                    // so a missing notification produces no message.
                                    _client.SendCommand(Command.ServiceSettings, IdHostForCmd, ClientDesc, 0); //send service settings changed
                                }
                                catch { }
                                //if database path changed clear statistics
                                if (clearStatistics)
                                {
                                    try
                                    {
                                        // Sent with a null host id, unlike the settings
                                        // notification. Only this command's failure is reported to
                                        // the user.
                                        _client.SendCommand(Command.ReloadDbPath, null, ClientDesc, 0);
                                    }
                                    catch
                                    {
                                        MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox21, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                }
                                
                            }
                        }
                    }
                    catch { }
                }
            }
            else
            {
                // Cancel discards any edits the dialog made directly in the shared DataSet.
                if (DS_ServiceSettings != null)
                {
                    DS_ServiceSettings.RejectChanges();
                }
            }
            // Reached after OK or Cancel. The early returns above leave the form undisposed and
            // the wait cursor set.
            Frm.Dispose();


            this.Cursor = Cursors.Default;

        }

 

        private void ribbon1_MouseMove(object sender, MouseEventArgs e)
        {


        }

        /// <summary>
        /// Hovering a ribbon item records its tooltip data. Button tooltips then wait for
        /// timerToolTip, while combo and text boxes show at once.
        /// </summary>
        private void RibbonButton_MouseEnter(object sender, MouseEventArgs e)
        {
            SetToolTipParameters(sender);

        }

        /// <summary>
        /// Stops a pending delayed tooltip and hides any visible one, so leaving a button before
        /// the timer fires shows nothing.
        /// </summary>
        private void RibbonButton_MouseLeave(object sender, MouseEventArgs e)
        {
            timerToolTip.Stop();
            SetToolTipParameters(null);

        }


        private void timerToolTip_Tick(object sender, EventArgs e)
        {
            // Shows the text saved by SetToolTipParameters at ToolTipLeft, ToolTipTop relative to
            // the ribbon for 20000 ms. Disabling the timer makes each hover produce a single
            // popup.
            toolTip1.Show(ToolTipText, iWin32Ribbon, ToolTipLeft, ToolTipTop, 20000);
            timerToolTip.Enabled = false;
        }


        /// <summary>
        /// Stores the hovered item's tooltip data in form fields that timerToolTip_Tick and
        /// toolTip1_Draw read later. Passing null hides the tooltip. The item kind is chosen by the
        /// runtime type name, so a subclass with another name matches no branch and is ignored.
        /// </summary>
        private void SetToolTipParameters(object sender)
        {
            if (sender != null)
            {
                if (sender.GetType().Name == "RibbonButton")
                {
                    // Moving onto a different item hides the previous tooltip first. Re-entering
                    // the same item keeps it visible.
                    if (currentControl != sender)
                    {
                        toolTip1.Hide(ribbon1);
                        currentControl = sender;
                    }
                    currentTooltipTitle = ((RibbonButton)sender).ToolTipTitle;
                    ToolTipTitle = ((RibbonButton)sender).ToolTipTitle;
                    // The button's image is drawn at the upper left of the tooltip by
                    // toolTip1_Draw.
                    ControlIm = ((RibbonButton)sender).Image;
                    ToolTipText = ((RibbonButton)sender).ToolTip;
                    iWin32Ribbon = ribbon1;
                    // Only the horizontal position is taken from the button. ToolTipTop keeps
                    // whatever value it already holds.
                    ToolTipLeft=((RibbonButton) sender).Bounds.Left;
                    // Restarting the timer on every enter delays the popup by the timer's
                    // interval.
                    timerToolTip.Start();

                }


                if (sender.GetType().Name == "RibbonComboBox")
                {
                    if (currentControl != sender )
                    {
                        toolTip1.Hide(ribbon1);
                        currentControl = sender;
                    }

                    // The tooltip is shown again only when the title differs from the last one
                    // shown. Re-entering an item with the same title does not show it again.
                    if (currentTooltipTitle != ((RibbonComboBox)sender).ToolTipTitle)
                    {
                        currentTooltipTitle = ((RibbonComboBox)sender).ToolTipTitle;
                        ToolTipTitle = ((RibbonComboBox)sender).ToolTipTitle;
                        // Clearing ControlIm stops toolTip1_Draw from painting the last button's
                        // image in this tooltip.
                        ControlIm = null;
                        toolTip1.Show(((RibbonComboBox)sender).ToolTip, ribbon1);
                    }

                }

                if (sender.GetType().Name == "RibbonTextBox")
                {
                    if (currentControl != sender)
                    {
                        toolTip1.Hide(ribbon1);
                        currentControl = sender;
                    }

                    if (currentTooltipTitle != ((RibbonTextBox)sender).ToolTipTitle)
                    {
                        currentTooltipTitle = ((RibbonTextBox)sender).ToolTipTitle;
                        ToolTipTitle = ((RibbonTextBox)sender).ToolTipTitle;
                        ControlIm = null;
                        toolTip1.Show(((RibbonTextBox)sender).ToolTip, ribbon1);
                    }
                    // Returns early, unlike the other branches. With the checks above it has no
                    // further effect, because no later branch follows.
                    return;

                }

            }
            else
            {
                toolTip1.Hide(ribbon1);
            }
        }


        /// <summary>
        /// Every tooltip is 400 pixels wide. Its height is at least 100, and when the measured
        /// height plus 40 exceeds 100, it becomes the measured height plus 60. For example, a
        /// measured height of 30 gives 70, which is not above 100, so the result is 100. A measured
        /// height of 70 gives 110, so the result is 130.
        /// </summary>
        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {
            e.ToolTipSize = new Size(400,(e.ToolTipSize.Height+40 > 100 ? e.ToolTipSize.Height+60 : 100));
        }

        /// <summary>
        /// Paints the tooltip: a rounded outline with a vertical light-blue gradient, a bold title,
        /// the item's image and text, and a help icon with a help line along the bottom. It reads
        /// ToolTipTitle and ControlIm from the fields set by SetToolTipParameters, and all drawing
        /// objects it creates are disposed at the end.
        /// </summary>
        private void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
        {
            Rectangle Bounds = e.Bounds;
            int Offset = 1;

            GraphicsPath path = new GraphicsPath();

            // Each arc sits in a 2×2 square at a corner and sweeps 90 degrees counter-clockwise.
            // With Offset 1, the corners are rounded by a 1-pixel radius.
            path.AddArc(new Rectangle(0, 0, 2 * Offset, 2 * Offset), 270, -90);
            path.AddArc(new Rectangle(0, Bounds.Height - 2 * Offset, 2 * Offset, 2 * Offset), 180, -90);
            path.AddArc(new Rectangle(Bounds.Width - 2 * Offset,
                Bounds.Height - 2 * Offset, 2 * Offset, 2 * Offset), 90, -90);
            path.AddArc(new Rectangle(Bounds.Width - 2 * Offset, 0, 2 * Offset, 2 * Offset), 0, -90);
            path.CloseFigure();

            // The two white colours are placeholders. InterpolationColors below replaces them, and
            // the 90-degree angle makes the gradient run from top to bottom.
            LinearGradientBrush b = new LinearGradientBrush(Bounds, Color.White, Color.White, 90, false);

            Color[] colors = new Color[]{
                Color.FromArgb( 255, 244, 250, 255 ),
                Color.FromArgb( 255, 198, 226, 255 ),
                Color.FromArgb( 255, 198, 226, 255 ),
                Color.FromArgb( 255, 244, 250, 255 ) };

            // The colours go light at the top edge, darker from 30% to 70% of the height, and
            // light again at the bottom.
            float[] positions = new float[]{0.0f, 0.3f, 0.7f, 1.0f};
            ColorBlend colorBlend = new ColorBlend();
            colorBlend.Colors = colors;
            colorBlend.Positions = positions;
            b.InterpolationColors = colorBlend;

            e.Graphics.FillPath(b, path);

            // The 4-pixel pen is centred on the path along the control's edge, so part of the
            // border falls outside the painted area.
            System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(255, 128, 128, 255), 4);
            e.Graphics.DrawPath(pen, path);

            Image im = LoadImage("Help3_16.png");

            // The help icon sits 15 pixels from the left with its bottom 10 pixels above the lower
            // edge.
            e.Graphics.DrawImage(im,new Point(15,Bounds.Height-im.Height-10));

            SolidBrush myBrush = new SolidBrush(Color.Blue);
            Font boldFont = new Font(e.Font, FontStyle.Bold);
            // The regular font is derived from the bold one, so both keep the tooltip's family and
            // size.
            Font f2 = new Font(boldFont,FontStyle.Regular);

            e.Graphics.DrawString(ToolTipTitle, boldFont, myBrush, new PointF(15,5));
            if (ControlIm != null)
            {
                e.Graphics.DrawImage(ControlIm,new Point(15,25));
            }
            // The text starts at x 60, leaving room for a control image of up to about 45 pixels
            // wide drawn at x 15.
            e.Graphics.DrawString(e.ToolTipText, f2, myBrush, new PointF(60, 25));
            // The help line starts 10 pixels to the right of the icon and 2 pixels lower than the
            // icon's top.
            e.Graphics.DrawString(PingAssist.Properties.Resources.MainForm_HelpMessage, boldFont, myBrush, new PointF(im.Width+25,Bounds.Height-im.Height-8));

            f2.Dispose();
            boldFont.Dispose();
            myBrush.Dispose();
            im.Dispose();
            pen.Dispose();
            b.Dispose();
            path.Dispose();
            
        }


        /// <summary>
        /// Opens the user management dialog. It needs the service reachable, and the user must be
        /// both logged in and the administrator.
        /// </summary>
        private void btnUsers_Click(object sender, EventArgs e)
        {
            timerToolTip.Stop();
            SetToolTipParameters(null);

            if (MonitorSettings_StatusCode == -2) //ping service runs on another pc
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MonitorSettings_StatusCode == -3) //ping service isn't running
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // AdminStatus is granted only by btnLogin_Click, to the user in the first row of the
            // user table.
            if (!User.AdminStatus || !User.LoginStatus)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox16, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            UsersForm Frm = new UsersForm(_client);
            Frm.ShowDialog();
            try
            {
                // Reloads the user list whatever the dialog result, so later logins see added or
                // changed users. A failed reload keeps the old list silently.
                DS_Users = _client.Get_DS_Users();
            }
            catch
            { }
            Frm.Dispose();

            this.Cursor = Cursors.Default;
        }

        private void txtUser_Click(object sender, EventArgs e)
        {

        }

        private void txtUser_TextBoxTextChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Logs in or out, depending on User.LoginStatus. Login looks up the typed name in DS_Users
        /// and copies that row's permission flags into User. Logoff clears LoginStatus and rebuilds
        /// the name drop-down from DS_Users.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            timerToolTip.Stop();
            SetToolTipParameters(null);

            // Moves focus to the host list first, so the ribbon text boxes are not left in edit
            // mode while the button runs.
            listViewHost1.Select();

            if (MonitorSettings_StatusCode == -2) //ping service runs on another pc
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MonitorSettings_StatusCode == -3) //ping service isn't running
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            if (!User.LoginStatus)
            {
                // With an empty name drop-down, the login branch does nothing except clear the
                // password box.
                if (txtUser.DropDownItems.Count > 0)
                {
                    foreach (DataRow u in DS_Users.Tables[0].Rows)
                    {
                        // Only the first row whose Name equals the typed name is tried, since both
                        // outcomes below break the loop. If no row matches, no message is shown
                        // and the user stays logged out.
                        if (u["Name"].ToString() == txtUser.TextBoxText)
                        {
                            // A stored empty password accepts any typed password. Otherwise, the
                            // stored value is run through XorText with key 235 and compared with
                            // the typed text, so the table holds the transformed form of the
                            // password.
                            if (u["Password"].ToString() == "" || XorText(u["Password"].ToString(),235) == txtPassword.TextBoxGetPasswordText)
                            {
                                // The administrator is defined by position: the user in the first
                                // row of the table.
                                DataRow dr = DS_Users.Tables[0].Rows[0];
                                if (u["Name"].ToString() == dr["Name"].ToString())
                                {
                                    User.AdminStatus = true;
                                }
                                else
                                {
                                    User.AdminStatus = false;
                                }
                                User.LoginStatus = true;
                                // Each permission column must convert with Convert.ToBoolean. A
                                // DBNull or unparseable value throws here, after LoginStatus has
                                // already been set to true.
                                User.StartStopPing = Convert.ToBoolean(u["StartStopPing"]);
                                User.EditHost = Convert.ToBoolean(u["EditHost"]);
                                User.EditServiceSettings = Convert.ToBoolean(u["EditServiceSettings"]);
                                User.EnableDisableServiceNotifications = Convert.ToBoolean(u["EnableDisableServiceNotifications"]);
                                User.ClearLogsAndStatistics = Convert.ToBoolean(u["ClearLogs"]);
                                btnLogin.Text = PingAssist.Properties.Resources.MainForm_btnLogoff;
                                txtUser.Enabled = false;
                                txtPassword.Enabled = false;
                                break;
                            }
                            else
                            {
                                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox13, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                        }
                    }
                }
                // The password box is cleared after every login attempt, successful or not.
                txtPassword.TextBoxText = "";
            }
            else
            {
                // Only LoginStatus is reset. The other User flags keep their last values, and the
                // handlers in this file test LoginStatus before them.
                User.LoginStatus = false;
                btnLogin.Text = PingAssist.Properties.Resources.MainForm_btnLogin;
                txtUser.DropDownItems.Clear();

                RibbonItem ri;
                foreach (DataRow dr in DS_Users.Tables[0].Rows)
                {
                    ri = new RibbonButton();
                    ri.Text = dr["Name"].ToString();
                    // Each drop-down entry carries the user's Id in Tag, and the name as its text.
                    ri.Tag = dr["Id"].ToString();
                    txtUser.DropDownItems.Add(ri);
                }
                txtUser.Enabled = true;
                txtPassword.Enabled = true;

                
            }
        }


        /// <summary>
        /// Replaces each UTF-16 code unit with its code XORed with Key, so applying it twice with
        /// the same key returns the input. For example, 'A' (65) XOR 235 gives 170, and 170 XOR 235
        /// gives 65. An empty string returns "". A code unit in the surrogate range D800–DFFF stays
        /// in that range for a key below 256, and char.ConvertFromUtf32 throws for it.
        /// </summary>
        private string XorText(string Text, int Key)
        {
            string newText = "";
            for (int i = 0; i < Text.Length; i++)
            {
                int i2 = Convert.ToInt32(Text[i]);
                i2 = i2 ^ Key;
                // Concatenation builds a new string each step, which costs quadratic time in the
                // text length.
                newText = newText + char.ConvertFromUtf32(i2);
                                    
            }

            return newText;
        }



        /// <summary>
        /// Sends StartPingProcess for IdHostForCmd to the ping service. It needs the service
        /// reachable, a logged-in user and the StartStopPing permission.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {

            timerToolTip.Stop();
            SetToolTipParameters(null);

            if (MonitorSettings_StatusCode == -2) //ping service runs on another pc
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MonitorSettings_StatusCode == -3) //ping service isn't running
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!User.LoginStatus)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!User.StartStopPing)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.Cursor = Cursors.WaitCursor;

            // Identifies the sender to the service as the machine name followed by the user name
            // in parentheses, for example "PC1 (admin)".
            string ClientDesc = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
            try
            {
                // A send failure is reported with the exception text. The cursor is reset in both
                // cases.
                _client.SendCommand(Command.StartPingProcess,IdHostForCmd,ClientDesc,0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox14 + "\r\n(" + ex.Message + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Mirrors btnStart_Click with the same checks, sending StopPingProcess instead.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            timerToolTip.Stop();
            SetToolTipParameters(null);


            if (MonitorSettings_StatusCode == -2) //ping service runs on another pc
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox17, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MonitorSettings_StatusCode == -3) //ping service isn't running
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox19, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!User.LoginStatus)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox3, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!User.StartStopPing)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox4, "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            string ClientDesc = Dns.GetHostName() + " (" + txtUser.TextBoxText + ")";
            try
            {
                _client.SendCommand(Command.StopPingProcess,IdHostForCmd,ClientDesc,0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(PingAssist.Properties.Resources.MainForm_MessageBox14 + "\r\n(" + ex.Message  + ")", "Ping Assist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            this.Cursor = Cursors.Default;
        }

        private void btnViewHostList_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Switches the host list to plain style 0. It swaps the ribbon images, removes every
        /// embedded progress bar from column 2, and persists the choice. It returns at once if
        /// style 0 is already active.
        /// </summary>
        private void btnViewHostListNormal_Click(object sender, EventArgs e)
        {
            if (MonitorSettings_HostListStyle == 0)
            {
                return;
            }


            try
            {
                // The style field is set before the list is touched. If a later step throws, the
                // in-memory style says 0 even though the bars or the saved setting may not match.
                MonitorSettings_HostListStyle = 0;
                btnViewHostList.Image = LoadImage("normal32.png");
                btnViewHostList.SmallImage = LoadImage("normal16.png");
                btnViewHostList1.Image = LoadImage("normal32.png");
                btnViewHostList1.SmallImage = LoadImage("normal16.png");

                this.Cursor = Cursors.WaitCursor;

                // BeginUpdate and EndUpdate suspend redrawing while the bars are removed row by
                // row.
                listViewHost1.BeginUpdate();

                if (listViewHost1.Items.Count > 0)
                {
                    for (int i = 0; i < listViewHost1.Items.Count; i++)
                    {
                        // Column 2 is where btnViewHostListGraphical_Click places the bars. Rows
                        // without a bar return null and are skipped.
                        ProgressBarEx pb = listViewHost1.GetEmbeddedControl(2, i) as ProgressBarEx;
                        if (pb != null)
                        {
                            listViewHost1.RemoveEmbeddedControl(pb);
                        }
                        
                    }
                }

                listViewHost1.EndUpdate();
                listViewHost1.Refresh();



                DataRow dr1 = DS_MonitorSettings.Tables[0].Rows.Find("HostListStyle");
                if (dr1 != null)
                {
                    dr1["Value"] = 0;
                    // Persisted only when the HostListStyle row exists in the monitor settings.
                    Save_MonitorSettings();
                }

                this.Cursor = Cursors.Default;
            }
            catch 
            {
                // Any exception is swallowed. Only the cursor is restored, so a partly switched
                // list is left as it is.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Switches the host list to graphical style 1 by embedding a new response-time progress
        /// bar in column 2 of every row. It then persists the choice and refills the bars through
        /// UpdateResults.
        /// </summary>
        private void btnViewHostListGraphical_Click(object sender, EventArgs e)
        {
            timerToolTip.Stop();
            SetToolTipParameters(null);
            if (MonitorSettings_HostListStyle == 1)
            {
                return;
            }

            try
            {
                MonitorSettings_HostListStyle = 1;
                btnViewHostList.Image = LoadImage("graphical32.png");
                btnViewHostList.SmallImage = LoadImage("graphical16.png");
                btnViewHostList1.Image = LoadImage("graphical32.png");
                btnViewHostList1.SmallImage = LoadImage("graphical16.png");

                // With an empty list, only the style field and images change. No bar is created
                // and the HostListStyle setting is not written.
                if (listViewHost1.Items.Count > 0)
                {
                    this.Cursor = Cursors.WaitCursor;
                    listViewHost1.BeginUpdate();

                    for (int i = 0; i < listViewHost1.Items.Count; i++)
                    {
                        // A new bar and painters are created for each row. The form fields end up
                        // pointing to the last row's objects.
                        TimeAnswerPgoressBar = new ProgressBarEx();
                        plainBackgroundPainterTimeAnswerPgoressBar = new PlainBackgroundPainter();
                        styledBorderPainterTimeAnswerPgoressBar = new StyledBorderPainter();
                        styledBorderPainterTimeAnswerPgoressBar.Border3D = Border3DStyle.Flat;
                        javaProgressPainterTimeAnswerPgoressBar = new JavaProgressPainter();

                        TimeAnswerPgoressBar.BackgroundPainter = this.plainBackgroundPainterTimeAnswerPgoressBar;
                        TimeAnswerPgoressBar.BorderPainter = this.styledBorderPainterTimeAnswerPgoressBar;
                        TimeAnswerPgoressBar.ProgressPainter = this.javaProgressPainterTimeAnswerPgoressBar;
                        TimeAnswerPgoressBar.BackColor = System.Drawing.Color.Gray;
                        TimeAnswerPgoressBar.ForeColor = System.Drawing.Color.Navy;
                        TimeAnswerPgoressBar.Value = 0;
                        // The maximum is MonitorSettings_ProgressbarMxmValue times 100. For
                        // example, a value of 5 gives 500.
                        TimeAnswerPgoressBar.Maximum = MonitorSettings_ProgressbarMxmValue * 100;
                        plainBackgroundPainterTimeAnswerPgoressBar.Color = Color.White;
                        javaProgressPainterTimeAnswerPgoressBar.Color = Color.Gray;

                        // Items[i].Index equals i here, so each bar goes into row i, column 2.
                        listViewHost1.AddEmbeddedControl(TimeAnswerPgoressBar, 2, listViewHost1.Items[i].Index);

                    }

                    listViewHost1.EndUpdate();
                    listViewHost1.Refresh();

                    DataRow dr = DS_MonitorSettings.Tables[0].Rows.Find("HostListStyle");
                    if (dr != null)
                    {
                        dr["Value"] = 1;
                        Save_MonitorSettings();
                    }

                    List<string> Ids = new List<string>();
                    if (DT_Results != null)
                    {
                        foreach (DataRow r in DT_Results.Rows)
                        {
                            Ids.Add(r["Id"].ToString());
                        }

                        // UpdateResults runs only when DT_Results exists, so newly created bars
                        // stay at 0 until results are available.
                        UpdateResults();
                        Ids.Clear();
                    }

                    this.Cursor = Cursors.Default;
                }

            }
            catch 
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Toggles sound notifications. It swaps the 32- and 16-pixel images and writes the new
        /// flag into the EnableSoundAlarm row. The flag changes even when that row is missing, but
        /// it is saved only when the row exists.
        /// </summary>
        private void btnSoundNotifications_Click(object sender, EventArgs e)
        {
            timerToolTip.Stop();
            SetToolTipParameters(null);

            if (MonitorSettings_EnableSoundNotification)
            {
                MonitorSettings_EnableSoundNotification = false;
                btnSoundNotifications.Image = LoadImage("soundntfoff32.png");
                btnSoundNotifications.SmallImage = LoadImage("soundntfoff16.gif");
            }
            else
            {
                MonitorSettings_EnableSoundNotification = true;
                btnSoundNotifications.Image = LoadImage("soundntfon32.png");
                btnSoundNotifications.SmallImage = LoadImage("soundntfon16.gif");
            }

            DataRow dr = DS_MonitorSettings.Tables[0].Rows.Find("EnableSoundAlarm");
            if (dr != null)
            {
                dr["Value"] = MonitorSettings_EnableSoundNotification;
                Save_MonitorSettings();
            }
         }

        /// <summary>
        /// Toggles tray notifications in the same way as the sound button, storing the flag in the
        /// EnableTrayAlarm row.
        /// </summary>
        private void btnTrayNotifications_Click(object sender, EventArgs e)
        {
            timerToolTip.Stop();
            SetToolTipParameters(null);
            if (MonitorSettings_EnableTrayNotification)
            {
                MonitorSettings_EnableTrayNotification = false;
                btnTrayNotifications.Image = LoadImage("trayntfoff32.png");
                btnTrayNotifications.SmallImage = LoadImage("trayntfoff16.gif");
            }
            else
            {
                MonitorSettings_EnableTrayNotification = true;
                btnTrayNotifications.Image = LoadImage("trayntfon32.png");
                btnTrayNotifications.SmallImage = LoadImage("trayntfon16.gif");
            }

            DataRow dr = DS_MonitorSettings.Tables[0].Rows.Find("EnableTrayAlarm");
            if (dr != null)
            {
                dr["Value"] = MonitorSettings_EnableTrayNotification;
                Save_MonitorSettings();
            }

        }

    }
}
