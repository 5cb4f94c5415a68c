// The monitor's own strings and images (Resources.resx beside this file), read through one ResourceManager
// in the UI culture of the thread, as the form files name them.
using System.Drawing;
using System.Resources;

namespace PingAssist.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PingAssist.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        private static string Get(string name) { return ResourceManager.GetString(name); }

        private static Bitmap Image(string name) { return (Bitmap)ResourceManager.GetObject(name); }

        internal static string AlarmOff { get { return Get("AlarmOff"); } }
        internal static string AlarmOn { get { return Get("AlarmOn"); } }
        internal static string BuyPage { get { return Get("BuyPage"); } }
        internal static string Common_Message1 { get { return Get("Common_Message1"); } }
        internal static string Common_MessageBox1 { get { return Get("Common_MessageBox1"); } }
        internal static string Common_MessageBox2 { get { return Get("Common_MessageBox2"); } }
        internal static string Common_MessageBox3 { get { return Get("Common_MessageBox3"); } }
        internal static string HomePage { get { return Get("HomePage"); } }
        internal static string MainForm_GroupLbl2 { get { return Get("MainForm_GroupLbl2"); } }
        internal static string MainForm_GroupLbl3 { get { return Get("MainForm_GroupLbl3"); } }
        internal static string MainForm_HelpMessage { get { return Get("MainForm_HelpMessage"); } }
        internal static string MainForm_Message2 { get { return Get("MainForm_Message2"); } }
        internal static string MainForm_Message5 { get { return Get("MainForm_Message5"); } }
        internal static string MainForm_MessageBox1 { get { return Get("MainForm_MessageBox1"); } }
        internal static string MainForm_MessageBox12 { get { return Get("MainForm_MessageBox12"); } }
        internal static string MainForm_MessageBox13 { get { return Get("MainForm_MessageBox13"); } }
        internal static string MainForm_MessageBox14 { get { return Get("MainForm_MessageBox14"); } }
        internal static string MainForm_MessageBox15 { get { return Get("MainForm_MessageBox15"); } }
        internal static string MainForm_MessageBox16 { get { return Get("MainForm_MessageBox16"); } }
        internal static string MainForm_MessageBox17 { get { return Get("MainForm_MessageBox17"); } }
        internal static string MainForm_MessageBox18 { get { return Get("MainForm_MessageBox18"); } }
        internal static string MainForm_MessageBox19 { get { return Get("MainForm_MessageBox19"); } }
        internal static string MainForm_MessageBox2 { get { return Get("MainForm_MessageBox2"); } }
        internal static string MainForm_MessageBox20 { get { return Get("MainForm_MessageBox20"); } }
        internal static string MainForm_MessageBox21 { get { return Get("MainForm_MessageBox21"); } }
        internal static string MainForm_MessageBox22 { get { return Get("MainForm_MessageBox22"); } }
        internal static string MainForm_MessageBox23 { get { return Get("MainForm_MessageBox23"); } }
        internal static string MainForm_MessageBox24 { get { return Get("MainForm_MessageBox24"); } }
        internal static string MainForm_MessageBox3 { get { return Get("MainForm_MessageBox3"); } }
        internal static string MainForm_MessageBox4 { get { return Get("MainForm_MessageBox4"); } }
        internal static string MainForm_MessageBox6 { get { return Get("MainForm_MessageBox6"); } }
        internal static string MainForm_MessageBox7 { get { return Get("MainForm_MessageBox7"); } }
        internal static string MainForm_MessageBox8 { get { return Get("MainForm_MessageBox8"); } }
        internal static string MainForm_MessageBox9 { get { return Get("MainForm_MessageBox9"); } }
        internal static string MainForm_StatusMessage1 { get { return Get("MainForm_StatusMessage1"); } }
        internal static string MainForm_StatusMessage2 { get { return Get("MainForm_StatusMessage2"); } }
        internal static string MainForm_StatusMessage3 { get { return Get("MainForm_StatusMessage3"); } }
        internal static string MainForm_btnLogin { get { return Get("MainForm_btnLogin"); } }
        internal static string MainForm_btnLogoff { get { return Get("MainForm_btnLogoff"); } }
        internal static string SettingForm_EmailTestBody { get { return Get("SettingForm_EmailTestBody"); } }
        internal static string SettingForm_EmailTestOk { get { return Get("SettingForm_EmailTestOk"); } }
        internal static string SettingForm_EmailTestSubject { get { return Get("SettingForm_EmailTestSubject"); } }
        internal static string SettingForm_Menu1 { get { return Get("SettingForm_Menu1"); } }
        internal static string SettingForm_Menu2 { get { return Get("SettingForm_Menu2"); } }
        internal static string SettingForm_Menu3 { get { return Get("SettingForm_Menu3"); } }
        internal static string SettingForm_Menu4 { get { return Get("SettingForm_Menu4"); } }
        internal static string SettingForm_Menu5 { get { return Get("SettingForm_Menu5"); } }
        internal static string SettingForm_Menu6 { get { return Get("SettingForm_Menu6"); } }
        internal static string SettingForm_Menu7 { get { return Get("SettingForm_Menu7"); } }
        internal static string SettingForm_Menu8 { get { return Get("SettingForm_Menu8"); } }
        internal static string SettingForm_Menu9 { get { return Get("SettingForm_Menu9"); } }
        internal static string SettingForm_MessageBox1 { get { return Get("SettingForm_MessageBox1"); } }
        internal static string SettingForm_MessageBox10 { get { return Get("SettingForm_MessageBox10"); } }
        internal static string SettingForm_MessageBox11 { get { return Get("SettingForm_MessageBox11"); } }
        internal static string SettingForm_MessageBox3 { get { return Get("SettingForm_MessageBox3"); } }
        internal static string SettingForm_MessageBox4 { get { return Get("SettingForm_MessageBox4"); } }
        internal static string SettingForm_MessageBox5 { get { return Get("SettingForm_MessageBox5"); } }
        internal static string SettingForm_MessageBox6 { get { return Get("SettingForm_MessageBox6"); } }
        internal static string SettingForm_MessageBox7 { get { return Get("SettingForm_MessageBox7"); } }
        internal static string SettingForm_MessageBox8 { get { return Get("SettingForm_MessageBox8"); } }
        internal static string SettingForm_MessageBox9 { get { return Get("SettingForm_MessageBox9"); } }
        internal static string SettingForm_SmsBalance { get { return Get("SettingForm_SmsBalance"); } }
        internal static string SettingForm_SmsTest { get { return Get("SettingForm_SmsTest"); } }
        internal static string Sms_Message1 { get { return Get("Sms_Message1"); } }
        internal static string Sms_Message2 { get { return Get("Sms_Message2"); } }
        internal static string Sms_Message3 { get { return Get("Sms_Message3"); } }
        internal static string Sms_Message4 { get { return Get("Sms_Message4"); } }
        internal static string Sms_Message5 { get { return Get("Sms_Message5"); } }
        internal static string Sms_Message6 { get { return Get("Sms_Message6"); } }
        internal static string Sms_Message6_1 { get { return Get("Sms_Message6_1"); } }
        internal static string SupportEmail { get { return Get("SupportEmail"); } }
        internal static string UserForm_MessageBox1 { get { return Get("UserForm_MessageBox1"); } }
        internal static string UserForm_MessageBox2 { get { return Get("UserForm_MessageBox2"); } }
        internal static string UserForm_MessageBox3 { get { return Get("UserForm_MessageBox3"); } }
        internal static string UsersForm_Label1 { get { return Get("UsersForm_Label1"); } }
        internal static string UsersForm_Label2 { get { return Get("UsersForm_Label2"); } }

        internal static Bitmap down { get { return Image("down"); } }
        internal static Bitmap en_US { get { return Image("en_US"); } }
        internal static Bitmap key32 { get { return Image("key32"); } }
        internal static Bitmap ru_RU { get { return Image("ru_RU"); } }
        internal static Bitmap up { get { return Image("up"); } }
    }
}
