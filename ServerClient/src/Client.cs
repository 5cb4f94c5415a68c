using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Data;
using System.Data.SQLite;
using RSA_Lib;
using System.Runtime.Remoting;

namespace ServerClient
{
    public class Client
    {
        string cHost = "localhost",
               UserName,
               Identifier = "TalkIsGood";
        int cPort = 9000;

        ServerTalk Srv;

        CallbackSink Cbs;
        TcpChannel clientChannel;

        bool isClientChannelRegistered = false;

        public Client(string UserName)
        {
            this.UserName = UserName;
            InitializeClientToServer(UserName);
        }

        public Client(string UserName, string IpAddress, int Port, string Identifier)
        {
            this.UserName = UserName;
            this.cHost = IpAddress;
            this.cPort = Port;
            this.Identifier = Identifier;
            InitializeClientToServer(UserName);
        }

        #region OnServerToClient
        /// <summary>
        /// The eventhandler where the Server and clietn comunicate to each others
        /// </summary>
        public event delOnServerToClient OnServerToClient;
        private void HandleOnServerToClient(CommsInfo info, string identifier)
        {
            if (OnServerToClient != null)
            {
                if (info.Message != null)
                    OnServerToClient(info.Message, null, identifier);
                else
                    OnServerToClient(null, info.DataMessage, identifier);
            }
        }
        #endregion

        #region Методы
        /// <summary>
        /// The metod where we initialize and registred comunication to server objecty
        /// </summary>
        private void InitializeClientToServer(string UName)
        {
            if (!isClientChannelRegistered)
            {
                #region channel
                /*
                 * Select a unique "port" for this client
                 * (Note that since our IncrementalCounterSink object 
                 * will work as a listaner we need to acces it by port 
                 * number so we creat a like this for do this and we supose 
                 * that the port is'nt bussy and closed for all other servises )
                 */
                Cbs = new CallbackSink();
                Cbs.OnHostToClient += new delCommsInfoId(HandleOnServerToClient);

                int port = 9003;
                bool goOut = false;
                do
                {
                    try
                    {
                        // Creat a client channel at a unique port and register it; the name follows the port,
                        // so a second client in one process does not clash with the first one's channel name
                        clientChannel = new TcpChannel(new System.Collections.Hashtable { { "name", "tcp" + port }, { "port", port } }, null, null);
                        ChannelServices.RegisterChannel(clientChannel, false);

                        goOut = true;
                    }
                    catch
                    {
                        port++;
                    }
                } while (!goOut);
                #endregion

                #region Создание объекта обмена на строне клиента
                try
                {
                    //this variable will hold the connected to remote object
                    object remObject =
                        Activator.GetObject(
                            typeof(ServerTalk),
                            @"tcp://" + cHost + ":" + cPort + "/" + Identifier);

                    Srv = (ServerTalk)remObject;

                    // Регистрируем UserName, Cbs, является внутренним именем клиента
                    Srv.RegisterHostToClient(UName, new delCommsInfoId(Cbs.HandleToClient));
                }
                catch (Exception ex)
                {
                    ChannelServices.UnregisterChannel(clientChannel);
                    throw ex;
                }
                #endregion

                isClientChannelRegistered = true;
            }
        }

        #endregion
        //Бизнес функция : Просто перепроваляет функции клиента
        public void SendMessage(CommsInfo Message)
        {
            Srv.SendMessageToServer(UserName, Message);
        }

        //Бизнес функция : выполняет пинг указанного адреса
        //строка args - IP-адрес или адрес сайта; 
        //Функция возвращает массив строк :
        //Первый элемент - IP-адрес, введённый пользователем; 
        //Последующие элементы - сообщения об ответах от каждого сервера, который был опрошен службой;
        //Последний элемент - общее сообщение об останове пинга
        public string[] PingGetIpAddress(string args) { return Srv.PingGetIpAddress(args); }

        //Бизнес функция : выполняет трассировку маршрута до указанного адреса
        //массив strarg содержит :
        //  strarg[0] - Адрес, до которого нужно выполнить трассировку
        //  strarg[1] - максимальное количество переходов
        //Функция возвращает массив строк :
        //Первый элемент - IP-адрес, введённый пользователем; 
        //Последующие элементы - сообщения об ответах от каждого сервера, который был опрошен службой;
        //Последний элемент - общее сообщение об останове пинга
        public string[] PingForTrace(string[] args) { return Srv.PingForTrace(args); }

        //Бизнес функция : возвращает данные из DS_WorkSetting, который содержит общие настройки службы + DT_Main_001 - DT_Main_004
        public System.Data.DataSet Get_DS_ServiceSettings() { return Srv.Get_ServiceSettings_ForClient(); }

        //Бизнес функция : сохраняет данные peredannie iz Clienta v DS_WorkSetting
        public System.Data.DataSet Save_DS_ServiceSettings(System.Data.DataSet FromClientDataSet) { return Srv.Save_DS_ServiceSettings(FromClientDataSet); }

        //Бизнес функция : Получить все данные для EditMainDS
        public object[] Get_DS_Main() { return Srv.Get_DS_Main_ForClient(); }

        //Бизнес функция : Сохранить все данные EditMainDS
        public object[] Save_DS_Main(System.Data.DataSet FromClientDataSet) { return Srv.Save_DS_Main(FromClientDataSet); }

        //Бизнес функция : Сохранить данные отдельной таблицы EditMainDS
        public object[] Save_DS_Main(byte TableNumber, System.Data.DataTable DT_EditMainDS) { return Srv.Save_DS_Main(TableNumber, DT_EditMainDS); }

        //Бизнес функция : Поместить данные DS_Main.DT_Main в DS_WorkSetting (импорт из DataSet)
        public object[] Import_DS_Main(System.Data.DataSet _DS_Main)
        {
            // DataSet _DS_Main является DataSet-ом DS_MAIN_IN, содержащим DataTable - DT_Main, которые необходимо вставить в DS_WorkSetting
            return this.Srv.Import_DS_Main(_DS_Main);
        }

        #region Result
        //Бизнес функция : Получает запрашиваемый отчёт из DS_Results
        public object[] Get_DT_Results(string UserId, string _DT_Results_Number, string regCode)
        {
            return Srv.Get_DT_Results(UserId, _DT_Results_Number, regCode, new delCommsInfoId(Cbs.HandleToClient));
        }

        // Экпорт отчетов в Excel и Pdf (один и тот же параметр для формирования имени файла)
        public void SendCommand(Command cmd, object parameter, string identifier, int DS_Main_number)
        { Srv.SendCommand(cmd, parameter, identifier, DS_Main_number); }

        // FileDialogForm
        // drives cross the wire by name (DriveInfo does not serialize under Mono) and are DriveInfo again here
        public List<object> FileDialogForm_GetDrives() { return Srv.FileDialogForm_GetDrives().ConvertAll(d => (object)new System.IO.DriveInfo((string)d)); }
        public string FileDialogForm_GetDriveName(object currentObject) { return Srv.FileDialogForm_GetDriveName(DriveName(currentObject)); }
        public List<object> FileDialogForm_GetDirectories(object currentDirectory) { return Srv.FileDialogForm_GetDirectories(DriveName(currentDirectory)); }
        public List<object> FileDialogForm_GetFiles(object currentDirectory) { return Srv.FileDialogForm_GetFiles(DriveName(currentDirectory)); }
        static object DriveName(object o) { return o is System.IO.DriveInfo ? ((System.IO.DriveInfo)o).Name : o; }
        public bool CheckStatisticsDirectory(string path) { return Srv.CheckStatisticsDirectory(path); }

        //Бизнес функция : Получает список существующих пользователей из DS_User
        public System.Data.DataSet Get_DS_Users() { return Srv.Get_DS_Users(); }

        //Бизнес функция : Сохраняет двнные DS_User
        public System.Data.DataSet Save_DS_Users(System.Data.DataSet _DT_Ussers) { return Srv.Save_DS_Users(_DT_Ussers); }
        #endregion

        //Бизнес функция : Получает таблицу PingStatistics или же PingLog или AlarmLog в зависимости от параметра statTable
        public System.Data.DataTable GetStatTable(string statTable, DateTime dt) { return Srv.GetStatTable(statTable, dt); }
        public List<string> GetDateList(string id, string logtype){return Srv.GetDateList(id, logtype);}
        //Бизнес функция : Очищает таблицу PingStatistics (по Id или целиком)
        public void ClearStatOne(int Id, DateTime dt) { Srv.ClearFromClient("PingStatistics", Id.ToString(), dt); }

        public void ClearStatAll(DateTime dt) { Srv.ClearFromClient("PingStatistics", "*", dt); }

        public void ClearPLogOne(int Id, DateTime dt) { Srv.ClearFromClient("PingLog", Id.ToString(), dt); }

        public void ClearPLogAll(DateTime dt) { Srv.ClearFromClient("PingLog", "*", dt); }

        public void ClearALogOne(int Id, DateTime dt) { Srv.ClearFromClient("AlarmLog", Id.ToString(), dt); }

        public void ClearALogAll(DateTime dt) { Srv.ClearFromClient("AlarmLog", "*", dt); }
        // Состояние сервиса
        public bool StatusPingProcess { get { return Srv._StatusPingProcess; } }

        public bool StatusTrnProcess { get { return Srv._StatusTrnProcess; } }

        public bool StatusNetworkNotification { get { return Srv._StatusNetworkNotification; } }

        public bool StatusSmsNotification { get { return Srv._StatusSmsNotification; } }

        public bool StatusEmailNotification { get { return Srv._StatusEmailNotification; } }

        public long GetRgnStatus() { return Srv.GetRgnStatus(); }

        // SMS
        //Бизнес функция : Отправляет тестовое сообщение
        public string SendTestSms(string apikey, string sender, string phone, string text) { return Srv.SendTestSms(apikey, sender, phone, text); }

        //Бизнес функция : Запрашивает баланс
        public string GetSmsBalance(string apikey) { return Srv.GetSmsBalance(apikey); }
    }
}
