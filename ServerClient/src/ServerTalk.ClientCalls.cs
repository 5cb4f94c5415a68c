/*
 * Remotely callable ServerTalk members that hand the server's settings, users and main data to
 * clients and merge their edits back in. Clients get a DataSet, change it, and send it back. The
 * save methods then replay each row by its RowState onto the server's own DataSet, call
 * AcceptChanges and write the result to disk. Each data set has its own lock object, and the
 * getters take the same lock as the writers. The registration result is kept in the shared
 * statusIsRegBasic field, which both the settings save and GetRgnStatus update from the "Code"
 * settings row.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Timers;
using System.Data;
using System.Numerics;
using RSA_Lib;

namespace ServerClient
{
    public partial class ServerTalk : MarshalByRefObject
    {
        #region IService_Client
        /// <summary>
        /// Takes locker_ServiceSettings, the lock that Save_DS_ServiceSettings and GetRgnStatus
        /// also hold, so this read does not overlap a merge or a registration check.
        /// </summary>
        public DataSet Get_ServiceSettings_ForClient()
        {
            lock (locker_ServiceSettings)
            {
                return _Get_ServiceSettings;
            }
        }

        /// <summary>
        /// Returns the merged server DataSet on success, or null when the argument is null or any
        /// step throws, so a caller must treat null as failure.
        /// </summary>
        public DataSet Save_DS_ServiceSettings(DataSet _DS_ServiceSettings)
        {
            lock (locker_ServiceSettings)
            {
                try
                {
                    if (_DS_ServiceSettings != null)
                    {
                        // Table 0 only takes Modified rows, matched by Key. Added or Deleted rows
                        // in table 0 are ignored, and the whole ItemArray, Key included, replaces
                        // the server row.
                        foreach (DataRow dr in _DS_ServiceSettings.Tables[0].Rows)
                        {
                            if (dr.RowState == System.Data.DataRowState.Modified)
                            {
                                // The key is quoted straight into the filter text, so a key
                                // holding a quote breaks the expression and Select throws, which
                                // lands in the catch below.
                                DataRow[] drs = DS_ServiceSettings.Tables[0].Select("Key IN ('" + dr["Key"].ToString() + "')");
                                if (drs.Length > 0)
                                {
                                    drs[0].ItemArray = dr.ItemArray;
                                }
                            }
                        }

                        //Save Code to test mode
                        DataRow dr_test_mode = _DS_ServiceSettings.Tables[0].Rows.Find("Code");
                        // Rows.Find looks up by table 0's primary key and throws if the table has
                        // none. A missing "Code" row leaves statusIsRegBasic as it was.
                        if (dr_test_mode != null)
                        {
                            // String_To_Int returns 0 for every input, so mylong is 0 and the else
                            // branch runs whenever the Code row exists. Unscramble can throw
                            // first, which goes to the catch.
                            int mylong = String_To_Int(GetMd5Hash(Unscramble(dr_test_mode["Value"].ToString(), 777))); ;
                            if (mylong > 0)
                            {
                                // statusTrnProcess is changed only on this branch. The else branch
                                // leaves it untouched.
                                statusIsRegBasic = true;
                                statusTrnProcess = false;
                            }
                            else
                            {
                                statusIsRegBasic = false;
                            }
                        }

                        // Tables 1 to 4 are merged the same way, by Id: Added rows are inserted,
                        // Modified rows overwrite the match, and Deleted rows delete the match.
                        foreach (DataRow dr in _DS_ServiceSettings.Tables[1].Rows)
                        {
                            if (dr.RowState == System.Data.DataRowState.Added)
                            {
                                DataRow newdr = DS_ServiceSettings.Tables[1].NewRow();
                                // NewRow fills Id from the server table's column settings. It is
                                // read here because the ItemArray copy on the next line overwrites
                                // it.
                                int DeviceId_newdr = Convert.ToInt32(newdr["Id"]);
                                newdr.ItemArray = dr.ItemArray;
                                // The client's Id is discarded: a client row sent with Id 5, where
                                // NewRow gave 12, is stored with Id 12.
                                newdr["Id"] = DeviceId_newdr;
                                DS_ServiceSettings.Tables[1].Rows.Add(newdr);
                            }
                            else if (dr.RowState == System.Data.DataRowState.Modified)
                            {
                                DataRow[] drs = DS_ServiceSettings.Tables[1].Select("Id IN ('" + dr["Id"].ToString() + "')");
                                if (drs.Length > 0)
                                {
                                    drs[0].ItemArray = dr.ItemArray;
                                }
                            }
                            else if (dr.RowState == DataRowState.Deleted)
                            {
                                // A Deleted row's current values cannot be read, so it is restored
                                // first to make dr["Id"] readable. This changes the client's
                                // DataSet as a side effect.
                                dr.RejectChanges();
                                DataRow[] drs = DS_ServiceSettings.Tables[1].Select("Id IN ('" + dr["Id"].ToString() + "')");
                                if (drs.Length > 0)
                                {
                                    drs[0].Delete();
                                }
                            }
                        }



                        foreach (DataRow dr in _DS_ServiceSettings.Tables[2].Rows)
                        {
                            if (dr.RowState == System.Data.DataRowState.Added)
                            {
                                DataRow newdr = DS_ServiceSettings.Tables[2].NewRow();
                                // Same Id capture and restore as in table 1, so server-side Ids
                                // are kept.
                                int DeviceId_newdr = Convert.ToInt32(newdr["Id"]);
                                newdr.ItemArray = dr.ItemArray;
                                newdr["Id"] = DeviceId_newdr;
                                DS_ServiceSettings.Tables[2].Rows.Add(newdr);
                            }
                            else if (dr.RowState == System.Data.DataRowState.Modified)
                            {
                                DataRow[] drs = DS_ServiceSettings.Tables[2].Select("Id IN ('" + dr["Id"].ToString() + "')");
                                if (drs.Length > 0)
                                {
                                    drs[0].ItemArray = dr.ItemArray;
                                }
                            }
                            else if (dr.RowState == DataRowState.Deleted)
                            {
                                // Restored only to read its Id, as with table 1.
                                dr.RejectChanges();
                                DataRow[] drs = DS_ServiceSettings.Tables[2].Select("Id IN ('" + dr["Id"].ToString() + "')");
                                if (drs.Length > 0)
                                {
                                    drs[0].Delete();
                                }
                            }
                        }
                        foreach (DataRow dr in _DS_ServiceSettings.Tables[3].Rows)
                        {
                            if (dr.RowState == System.Data.DataRowState.Added)
                            {
                                DataRow newdr = DS_ServiceSettings.Tables[3].NewRow();
                                // Same Id capture and restore as in table 1.
                                int DeviceId_newdr = Convert.ToInt32(newdr["Id"]);
                                newdr.ItemArray = dr.ItemArray;
                                newdr["Id"] = DeviceId_newdr;
                                DS_ServiceSettings.Tables[3].Rows.Add(newdr);
                            }
                            else if (dr.RowState == System.Data.DataRowState.Modified)
                            {
                                DataRow[] drs = DS_ServiceSettings.Tables[3].Select("Id IN ('" + dr["Id"].ToString() + "')");
                                if (drs.Length > 0)
                                {
                                    drs[0].ItemArray = dr.ItemArray;
                                }
                            }
                            else if (dr.RowState == DataRowState.Deleted)
                            {
                                dr.RejectChanges();
                                DataRow[] drs = DS_ServiceSettings.Tables[3].Select("Id IN ('" + dr["Id"].ToString() + "')");
                                if (drs.Length > 0)
                                {
                                    drs[0].Delete();
                                }
                            }
                        }


                        foreach (DataRow dr in _DS_ServiceSettings.Tables[4].Rows)
                        {
                            if (dr.RowState == System.Data.DataRowState.Added)
                            {
                                // Same Id capture and restore as in table 1, the last table
                                // merged.
                                DataRow newdr = DS_ServiceSettings.Tables[4].NewRow();
                                int DeviceId_newdr = Convert.ToInt32(newdr["Id"]);
                                newdr.ItemArray = dr.ItemArray;
                                newdr["Id"] = DeviceId_newdr;
                                DS_ServiceSettings.Tables[4].Rows.Add(newdr);
                            }
                            else if (dr.RowState == System.Data.DataRowState.Modified)
                            {
                                DataRow[] drs = DS_ServiceSettings.Tables[4].Select("Id IN ('" + dr["Id"].ToString() + "')");
                                if (drs.Length > 0)
                                {
                                    drs[0].ItemArray = dr.ItemArray;
                                }
                            }
                            else if (dr.RowState == DataRowState.Deleted)
                            {
                                dr.RejectChanges();
                                DataRow[] drs = DS_ServiceSettings.Tables[4].Select("Id IN ('" + dr["Id"].ToString() + "')");
                                if (drs.Length > 0)
                                {
                                    drs[0].Delete();
                                }
                            }
                        }


                        // Marks every merged row Unchanged and removes the rows deleted above,
                        // before the file write.
                        DS_ServiceSettings.AcceptChanges();
                        // The whole server DataSet is written, not just the changes, so the file
                        // matches memory after a successful save.
                        DS_ServiceSettings.WriteXml(serviceSettingsPath);
                        return DS_ServiceSettings;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch
                {
                    // RejectChanges undoes only edits not yet accepted. If WriteXml fails after
                    // AcceptChanges, the merged data stays in memory but is not on disk.
                    DS_ServiceSettings.RejectChanges();
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns -1 when statusIsRegBasic is set, otherwise the decrypted Code value if it is
        /// positive and its date is not past, otherwise -2. Every exception is swallowed, so a
        /// failure yields one of these codes.
        /// </summary>
        public long GetRgnStatus()
        {

            try
            {
                // A failed key load is ignored. PublicDecryption below then fails or yields
                // nothing usable, and the inner catch leaves the result at -2.
                rsaEncryption.LoadPublicFromXml(rsaKeyXml);
            }
            catch
            {
            }

            lock (locker_ServiceSettings)
            {

                try
                {
                    if (DS_ServiceSettings != null)
                    {
                        DataRow drCPUID_IsTestMode = DS_ServiceSettings.Tables[0].Rows.Find("Code");

                        // With no Code row, statusIsRegBasic keeps whatever value an earlier save
                        // or call left in it.
                        if (drCPUID_IsTestMode != null)
                        {
                            // Parse_Int returns 0 for every input, so a present Code row always
                            // clears statusIsRegBasic here.
                            int mylong = Parse_Int(GetMd5Hash(Unscramble(drCPUID_IsTestMode["Value"].ToString(), 777)));
                            if (mylong > 0)
                            {
                                statusIsRegBasic = true;
                            }
                            else
                            {
                                statusIsRegBasic = false;
                            }
                        }

                    }

                }
                catch
                {
                }

                long mylongdecrypt = 0;


                try
                {
                    // If DS_ServiceSettings is null, this line throws. The outer catch keeps
                    // mylongdecrypt at 0, so the method returns -2 unless statusIsRegBasic is
                    // still set.
                    DataRow drCodeIsTestMode = DS_ServiceSettings.Tables[0].Rows.Find("Code");

                    if (drCodeIsTestMode != null)
                    {
                        string str_mylong = drCodeIsTestMode["Value"].ToString();
                        str_mylong = Unscramble(str_mylong, 777);
                        // An empty Value unscrambles to an empty string and skips decryption,
                        // giving -2.
                        if (str_mylong.Length > 0)
                        {
                            try
                            {
                                // The pipeline is: unscramble, Base64-decode, RSA public-key
                                // decrypt, read as UTF-8 text, then parse that text as an Int64.
                                byte[] decoded = System.Convert.FromBase64String(str_mylong);
                                byte[] decrypted = null;
                                decrypted = rsaEncryption.PublicDecryption(decoded);
                                str_mylong = Encoding.UTF8.GetString(decrypted);
                                // The Int64 is read as a DateTime.FromBinary value. It is kept
                                // only while today is on or before that date, so an expired value
                                // leaves 0.
                                DateTime dt = DateTime.FromBinary(Convert.ToInt64(str_mylong));
                                if (DateTime.Today <= dt)
                                {
                                    mylongdecrypt = Convert.ToInt64(str_mylong);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                }

                // The registered check wins: -1 is returned even when a valid dated value was
                // decrypted.
                if (statusIsRegBasic)
                {
                    return -1;
                }

                if (mylongdecrypt > 0)
                {
                    return mylongdecrypt;
                }
                return -2;
            }
        }

        /// <summary>
        /// XORs each UTF-16 code unit with key. Example with key 3: 'A' (65) becomes 66, 'B'.
        /// Applying it twice with the same key gives back the input.
        /// </summary>
        private string Unscramble(string text, int key)
        {
            string output = "";
            for (int i = 0; i < text.Length; i++)
            {
                int c = Convert.ToInt32(text[i]);
                c ^= key;
                // ConvertFromUtf32 throws for results in the surrogate range 0xD800–0xDFFF. Both
                // callers catch this.
                output += Char.ConvertFromUtf32(c);
            }
            return output;
        }

        // The licence rule (which codes are valid) is not part of this library: every code
        // counts as not registered / invalid.
        private static int String_To_Int(string value)
        {
            return 0;
        }

        private static int Parse_Int(string value)
        {
            return 0;
        }

        private static string dec(string regCode)
        {
            return "";
        }

        private static int en(string value)
        {
            return -1;
        }

        /// <summary>
        /// Reads _Get_DS_Users under locker_Users, the lock Save_DS_Users holds while merging.
        /// </summary>
        public DataSet Get_DS_Users()
        {
            lock (locker_Users)
            {
                return _Get_DS_Users;
            }
        }

        /// <summary>
        /// Merges client user edits into DS_Users by RowState, with Name kept unique. Rows that
        /// would duplicate a name are skipped silently, not reported. A null argument throws inside
        /// the try and returns null.
        /// </summary>
        public DataSet Save_DS_Users(DataSet _DS_Users)
        {
            lock (locker_Users)
            {
                try
                {
                    foreach (DataRow dr in _DS_Users.Tables[0].Rows)
                    {
                        if (dr.RowState == System.Data.DataRowState.Added)
                        {
                            // The scan includes rows added earlier in this same loop, so of two
                            // new rows sharing a Name only the first is stored. Names are compared
                            // with exact, case-sensitive string equality.
                            bool name_exists = false;
                            foreach (DataRow dr_users in DS_Users.Tables[0].Rows)
                            {
                                if (dr_users["Name"].ToString() == dr["Name"].ToString())
                                {
                                    name_exists = true;
                                    break;
                                }
                            }
                            if (!name_exists)
                            {
                                DataRow newdr = DS_Users.Tables[0].NewRow();
                                // Keeps the Id that the server table gives the new row, as in the
                                // settings merge.
                                int Id_newdr = Convert.ToInt32(newdr["Id"]);
                                newdr.ItemArray = dr.ItemArray;
                                newdr["Id"] = Id_newdr;
                                DS_Users.Tables[0].Rows.Add(newdr);
                            }
                        }
                        else if (dr.RowState == System.Data.DataRowState.Modified)
                        {
                            bool name_exist = false;
                            foreach (DataRow dr_users in DS_Users.Tables[0].Rows)
                            {
                                // A row may keep its own name: only a different Id with the same
                                // Name blocks the update.
                                if (dr_users["Name"].ToString() == dr["Name"].ToString() && dr_users["Id"].ToString() != dr["Id"].ToString())
                                {
                                    name_exist = true;
                                    break;
                                }
                            }
                            if (!name_exist)
                            {
                                DataRow[] drs = DS_Users.Tables[0].Select("Id IN ('" + dr["Id"].ToString() + "')");
                                if (drs.Length > 0)
                                {
                                    drs[0].ItemArray = dr.ItemArray;
                                }
                            }                            
                        }
                        else if (dr.RowState == DataRowState.Deleted)
                        {
                            // Restored so its Id can be read, then the matching server row is
                            // deleted.
                            dr.RejectChanges();
                            DataRow[] drs = DS_Users.Tables[0].Select("Id IN ('" + dr["Id"].ToString() + "')");
                            if (drs.Length > 0)
                            {
                                drs[0].Delete();
                            }
                        }
                    }
                    // Accepting here removes deleted rows before the encrypted copy is written to
                    // usersPath.
                    DS_Users.AcceptChanges();

                    XMLEncryptor xml = new XMLEncryptor("YOUR_XML_USERNAME", "YOUR_XML_PASSWORD");
                    xml.WriteEncryptedXML(DS_Users, usersPath);

                    return DS_Users;
                }
                catch (Exception)
                {
                    // Only returns null. Rows merged before the failure stay in DS_Users with
                    // their pending changes.
                    return null;
                }
            }
        }


        /// <summary>
        /// Reads _Get_DS_Main_ForClient under locker_DS_Main and returns it as an object array.
        /// </summary>
        public object[] Get_DS_Main_ForClient()
        {
            lock (locker_DS_Main)
            {
                return _Get_DS_Main_ForClient;
            }
        }
        #endregion

        /// <summary>
        /// Static and lock-free: returns the shared DS_Main_Number field directly.
        /// </summary>
        public static int Get_DS_Main_Number()
        {
            return DS_Main_Number;
        }

    }
}
