/*
 * Windows service shell that names the service, creates its event log component and disposes the
 * components it owns; it also has a character-wise XOR helper.
 */
using System;
using System.Data.SqlClient;
using System.Configuration.Install;
using System.Diagnostics;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Timers;

using RSA_Lib;

namespace PingAssist
{
    /// <summary>
    /// Custom service.
    /// </summary>
    public partial class PingAssist : System.ServiceProcess.ServiceBase
	{
        /// <summary>
        /// Each character code of text is XORed with key and appended to the result. Running it
        /// again with the same key gives back the input, and an empty text gives an empty string.
        /// </summary>
        private string XorWithKey(string text, int key)
		{
            string e = "";
            for (int i = 0; i < text.Length; i++)
            {
                int code = Convert.ToInt32((text[i]));
                code = code ^ key;
                e += char.ConvertFromUtf32(code);
            }
            return e; 
		}
        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are disposed only on an explicit Dispose, not during finalization.
            // The base service then does its own cleanup.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion
            

        private void InitializeComponent()
        {
            #region initialize service

            eventLog = new EventLog();
            ((System.ComponentModel.ISupportInitialize)(eventLog)).BeginInit();
             ServiceName = "PingAssist";
            ((System.ComponentModel.ISupportInitialize)(eventLog)).EndInit();
        #endregion
    }
    }
}
