/*
 * Builds, inside the reportData set, one table of label text per culture name, so a label can be
 * found by culture name and column name. The method adds eight tables in turn, each with the same
 * nineteen string columns and exactly one row of text. At the end it commits the whole set with
 * AcceptChanges. Tables, columns and cells are all reached by string name. That makes the culture
 * names and column names written here the keys that any code reading reportData must match
 * exactly. The method expects reportData to hold none of these tables yet.
 */
#region Using Directives

using System;
using System.Data;
using System.ServiceProcess;


#endregion

namespace PingAssist
{
	public partial class PingAssist : ServiceBase
	{
		/// <summary>
		/// Must run only once per reportData instance. DataTableCollection.Add(string) throws
		/// DuplicateNameException when a table with that name already exists, so a second call on a
		/// populated set fails at the first table, en-US, and no later table is touched. The eight
		/// blocks are independent copies of one pattern: add table, declare columns, fill one row,
		/// add the row. The order of cultures only sets the order of tables in the collection.
		/// </summary>
		void BuildLocaleTables()
		{
		    // Tables.Add returns the new table, but each following line fetches it again through
		    // the string indexer. Every statement in this block therefore depends on the name
		    // being spelled the same each time; a misspelled name makes the indexer return null
		    // and the next member access throw.
		    reportData.Tables.Add("en-US");
		    // Every column is typed string, and none sets a default value or turns off
		    // AllowDBNull. A column declared here but never assigned in the row below therefore
		    // reads as DBNull, not as an empty string. Columns.Add also throws
		    // DuplicateNameException if the same column name is added twice to one table.
		    reportData.Tables["en-US"].Columns.Add("DateTime", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("Host", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("Group", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("EventAlarmOn", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("Description", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("EventAlarmOff", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("CurrentState", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("TotalHosts", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("Alarmed", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("Name", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("IP", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("Event", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("PingResponse", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("MinResponseTime", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("AvgResponseTime", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("MaxResponseTime", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("LostPackets", typeof(string));
		    reportData.Tables["en-US"].Columns.Add("Duration", typeof(string));
		    // Errorcode1231 is the last of the nineteen columns. In every culture its text carries
		    // the number 1231 written as plain digits, so the number is not formatted per culture.
		    reportData.Tables["en-US"].Columns.Add("Errorcode1231", typeof(string));
		
		    // NewRow builds a detached row from the columns the table has at this moment, so all
		    // columns must be declared above it. Assigning to a column name the table lacks throws
		    // ArgumentException, which is why the column list and the assignments below must name
		    // the same nineteen keys.
		    DataRow enRow = reportData.Tables["en-US"].NewRow();
		    // In all eight rows, the strings for DateTime through Alarmed end with a space, most
		    // of them with a colon and a space, so text placed straight after them stays
		    // separated. The strings for Name through Errorcode1231 carry no trailing separator.
		    enRow["DateTime"] = "Date/Time: ";
		    enRow["Host"] = "Host: ";
		    enRow["Group"] = "Group: ";
		    enRow["EventAlarmOn"] = "Alarm ON ";
		    enRow["Description"] = "Description: ";
		    enRow["EventAlarmOff"] = "Alarm OFF ";
		    enRow["CurrentState"] = "Current polling status: ";
		    enRow["TotalHosts"] = "Total hosts: ";
		    enRow["Alarmed"] = "Failed: ";
		    // Name through Errorcode1231 are bare words or short phrases with no colon. Unlike the
		    // prefix-style labels above, they are not built to have a value appended.
		    enRow["Name"] = "Name";
		    enRow["IP"] = "IP address or DNS name";
		    enRow["Event"] = "Event";
		    enRow["PingResponse"] = "Ping Response";
		    enRow["MinResponseTime"] = "Min Response Time";
		    enRow["AvgResponseTime"] = "Avg Response Time";
		    enRow["MaxResponseTime"] = "Max Response Time";
		    enRow["LostPackets"] = "Lost Packets";
		    enRow["Duration"] = "Duration";
		    enRow["Errorcode1231"] = "Error code 1231";
		    // Rows.Add attaches the row to this table with RowState Added; a row built by NewRow
		    // but never added would not appear in Rows. After this line the table holds exactly
		    // one row.
		    reportData.Tables["en-US"].Rows.Add(enRow);
		
		
		    // Each further culture repeats the en-US column list name for name. If a column is
		    // added to only some tables, reading that column from another culture's row throws
		    // ArgumentException. A new label therefore needs a column and an assignment in all
		    // eight blocks.
		    reportData.Tables.Add("it-IT");
		    reportData.Tables["it-IT"].Columns.Add("DateTime", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("Host", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("Group", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("EventAlarmOn", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("Description", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("EventAlarmOff", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("CurrentState", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("TotalHosts", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("Alarmed", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("Name", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("IP", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("Event", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("PingResponse", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("MinResponseTime", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("AvgResponseTime", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("MaxResponseTime", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("LostPackets", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("Duration", typeof(string));
		    reportData.Tables["it-IT"].Columns.Add("Errorcode1231", typeof(string));
		
		    // Same column keys as en-US with only the values changed, so switching language means
		    // reading the same column names from a different table name.
		    DataRow itRow = reportData.Tables["it-IT"].NewRow();
		    itRow["DateTime"] = "Data/Ora: ";
		    itRow["Host"] = "Host: ";
		    itRow["Group"] = "Gruppo: ";
		    itRow["EventAlarmOn"] = "Allarme ON ";
		    itRow["Description"] = "Descrizone: ";
		    itRow["EventAlarmOff"] = "Allarme OFF ";
		    itRow["CurrentState"] = "Stato corrente del polling: ";
		    itRow["TotalHosts"] = "Host totali: ";
		    itRow["Alarmed"] = "Fallito: ";
		    itRow["Name"] = "Nome";
		    itRow["IP"] = "Indirizzo IP o Nome DNS";
		    // This cell holds the same text as en-US, so this label reads the same in both
		    // cultures.
		    itRow["Event"] = "Event";
		    itRow["PingResponse"] = "Risposta Ping";
		    itRow["MinResponseTime"] = "Tempo di rispota Minimo";
		    itRow["AvgResponseTime"] = "Tempo di risposta medio";
		    itRow["MaxResponseTime"] = "Tempo di risposta Massimo";
		    itRow["LostPackets"] = "Pacchetti persi";
		    itRow["Duration"] = "Durata";
		    itRow["Errorcode1231"] = "Codice errore 1231";
		    reportData.Tables["it-IT"].Rows.Add(itRow);
		
		    // Same nineteen-column schema as the tables above; only the table name and the row
		    // values differ.
		    reportData.Tables.Add("ru-RU");
		    reportData.Tables["ru-RU"].Columns.Add("DateTime", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("Host", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("Group", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("EventAlarmOn", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("Description", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("EventAlarmOff", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("CurrentState", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("TotalHosts", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("Alarmed", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("Name", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("IP", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("Event", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("PingResponse", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("MinResponseTime", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("AvgResponseTime", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("MaxResponseTime", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("LostPackets", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("Duration", typeof(string));
		    reportData.Tables["ru-RU"].Columns.Add("Errorcode1231", typeof(string));
		
		    DataRow ruRow = reportData.Tables["ru-RU"].NewRow();
		    ruRow["DateTime"] = "Дата/Время: ";
		    ruRow["Host"] = "Хост: ";
		    ruRow["Group"] = "Группа: ";
		    // EventAlarmOn, EventAlarmOff and Event in this row hold the en-US strings, so these
		    // three labels appear in English for this culture while the rest are in Russian.
		    ruRow["EventAlarmOn"] = "Alarm ON ";
		    ruRow["Description"] = "Описание: ";
		    ruRow["EventAlarmOff"] = "Alarm OFF ";
		    ruRow["CurrentState"] = "Текушее состояние: ";
		    ruRow["TotalHosts"] = "Всего хостов: ";
		    ruRow["Alarmed"] = "В аварии: ";
		    ruRow["Name"] = "Наименование";
		    ruRow["IP"] = "IP адрес or DNS имя";
		    ruRow["Event"] = "Event";
		    ruRow["PingResponse"] = "Время ответа";
		    ruRow["MinResponseTime"] = "Мин. время ответа";
		    ruRow["AvgResponseTime"] = "Ср. время ответа";
		    ruRow["MaxResponseTime"] = "Макс. время ответа";
		    ruRow["LostPackets"] = "Потерянные пакеты";
		    ruRow["Duration"] = "Продолжительность";
		    ruRow["Errorcode1231"] = "Код ошибки 1231";
		    reportData.Tables["ru-RU"].Rows.Add(ruRow);
		
		    // Some pt-PT values contain letters outside ASCII. They are held as ordinary .NET
		    // strings, and their byte encoding is only decided by whatever writes them out later.
		    reportData.Tables.Add("pt-PT");
		    reportData.Tables["pt-PT"].Columns.Add("DateTime", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("Host", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("Group", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("EventAlarmOn", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("Description", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("EventAlarmOff", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("CurrentState", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("TotalHosts", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("Alarmed", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("Name", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("IP", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("Event", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("PingResponse", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("MinResponseTime", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("AvgResponseTime", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("MaxResponseTime", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("LostPackets", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("Duration", typeof(string));
		    reportData.Tables["pt-PT"].Columns.Add("Errorcode1231", typeof(string));
		
		    DataRow ptRow = reportData.Tables["pt-PT"].NewRow();
		    ptRow["DateTime"] = "Data/Hora: ";
		    ptRow["Host"] = "Anfitrião: ";
		    ptRow["Group"] = "Grupo: ";
		    ptRow["EventAlarmOn"] = "Alarme LIGADO ";
		    ptRow["Description"] = "Descrição: ";
		    ptRow["EventAlarmOff"] = "Alarme DESLIGADO ";
		    ptRow["CurrentState"] = "Estado actual da pesquisa: ";
		    ptRow["TotalHosts"] = "Total de anfitriões: ";
		    ptRow["Alarmed"] = "Falhados: ";
		    ptRow["Name"] = "Nome";
		    ptRow["IP"] = "Endereço IP ou nome DNS";
		    ptRow["Event"] = "Evento";
		    ptRow["PingResponse"] = "Resposta PING";
		    ptRow["MinResponseTime"] = "Tempo Mínimo";
		    ptRow["AvgResponseTime"] = "Tempo Médio";
		    ptRow["MaxResponseTime"] = "Tempo Máximo";
		    ptRow["LostPackets"] = "Pacotes Perdidos";
		    ptRow["Duration"] = "Duração";
		    ptRow["Errorcode1231"] = "Código de erro 1231";
		    reportData.Tables["pt-PT"].Rows.Add(ptRow);
		
		    // German table with the same schema. Besides en-US, it is the only culture whose Host
		    // and Name values match the en-US text word for word.
		    reportData.Tables.Add("de-DE");
		    reportData.Tables["de-DE"].Columns.Add("DateTime", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("Host", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("Group", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("EventAlarmOn", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("Description", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("EventAlarmOff", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("CurrentState", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("TotalHosts", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("Alarmed", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("Name", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("IP", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("Event", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("PingResponse", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("MinResponseTime", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("AvgResponseTime", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("MaxResponseTime", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("LostPackets", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("Duration", typeof(string));
		    reportData.Tables["de-DE"].Columns.Add("Errorcode1231", typeof(string));
		
		    DataRow deRow = reportData.Tables["de-DE"].NewRow();
		    deRow["DateTime"] = "Datum/Zeit: ";
		    deRow["Host"] = "Host: ";
		    deRow["Group"] = "Gruppe: ";
		    // In this row EventAlarmOn holds the text containing OFFLINE and EventAlarmOff the
		    // text containing ONLINE, where the other cultures use ON and OFF wording. Code
		    // reading these cells gets the text exactly as written here.
		    deRow["EventAlarmOn"] = "OFFLINE Alarm ";
		    deRow["Description"] = "Beschreibung: ";
		    deRow["EventAlarmOff"] = "ONLINE Alarm ";
		    deRow["CurrentState"] = "Aktueller Abfragestatus: ";
		    deRow["TotalHosts"] = "Gesamtzahl der Hosts: ";
		    deRow["Alarmed"] = "Fehlgeschlagen: ";
		    deRow["Name"] = "Name";
		    deRow["IP"] = "IP-Adresse oder DNS-Name";
		    deRow["Event"] = "Ereignis";
		    deRow["PingResponse"] = "Ping-Antwort";
		    deRow["MinResponseTime"] = "Minimale Antwortzeit";
		    deRow["AvgResponseTime"] = "Durchschnittliche Antwortzeit";
		    deRow["MaxResponseTime"] = "Maximale Antwortzeit";
		    deRow["LostPackets"] = "Verlorene Pakete";
		    deRow["Duration"] = "Dauer";
		    deRow["Errorcode1231"] = "Fehlercode 1231";
		    reportData.Tables["de-DE"].Rows.Add(deRow);
		
		    // Czech table with the same schema as the others.
		    reportData.Tables.Add("cs-CZ");
		    reportData.Tables["cs-CZ"].Columns.Add("DateTime", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("Host", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("Group", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("EventAlarmOn", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("Description", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("EventAlarmOff", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("CurrentState", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("TotalHosts", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("Alarmed", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("Name", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("IP", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("Event", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("PingResponse", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("MinResponseTime", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("AvgResponseTime", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("MaxResponseTime", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("LostPackets", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("Duration", typeof(string));
		    reportData.Tables["cs-CZ"].Columns.Add("Errorcode1231", typeof(string));
		
		    DataRow csRow = reportData.Tables["cs-CZ"].NewRow();
		    csRow["DateTime"] = "Datum/Čas: ";
		    csRow["Host"] = "Zařízení: ";
		    csRow["Group"] = "Skupina: ";
		    // Both alarm cells in this row start with the same leading word and colon ahead of the
		    // alarm text, so they are longer than in most other cultures. They keep the trailing
		    // space like the others.
		    csRow["EventAlarmOn"] = "Událost: Alarm ON ";
		    csRow["Description"] = "Popis: ";
		    csRow["EventAlarmOff"] = "Událost: Alarm OFF ";
		    csRow["CurrentState"] = "Stávající volební stav: ";
		    csRow["TotalHosts"] = "Celkem zařízení: ";
		    csRow["Alarmed"] = "Selhalo: ";
		    csRow["Name"] = "Jméno";
		    csRow["IP"] = "IP adresa nebo DNS jméno";
		    csRow["Event"] = "Akce";
		    csRow["PingResponse"] = "Ping odezva";
		    csRow["MinResponseTime"] = "Min. doba odezvy";
		    csRow["AvgResponseTime"] = "Prům. doba odezvy";
		    csRow["MaxResponseTime"] = "Max. doba odezvy";
		    csRow["LostPackets"] = "Ztráta packetů";
		    csRow["Duration"] = "Doba trvání";
		    csRow["Errorcode1231"] = "Kód chyby 1231";
		    reportData.Tables["cs-CZ"].Rows.Add(csRow);
		
		    // zh-CHS and zh-CHT are the older .NET neutral culture names for Simplified and
		    // Traditional Chinese, not language-region names like the six above. A lookup by a
		    // region name such as zh-CN or zh-TW does not find these tables unless the caller maps
		    // it to one of these names.
		    reportData.Tables.Add("zh-CHS");
		    reportData.Tables["zh-CHS"].Columns.Add("DateTime", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("Host", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("Group", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("EventAlarmOn", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("Description", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("EventAlarmOff", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("CurrentState", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("TotalHosts", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("Alarmed", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("Name", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("IP", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("Event", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("PingResponse", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("MinResponseTime", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("AvgResponseTime", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("MaxResponseTime", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("LostPackets", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("Duration", typeof(string));
		    reportData.Tables["zh-CHS"].Columns.Add("Errorcode1231", typeof(string));
		
		    // The Chinese labels use an ASCII colon followed by a space, the same separator the
		    // other cultures use. Text appended after them is spaced the same way.
		    DataRow chsRow = reportData.Tables["zh-CHS"].NewRow();
		    chsRow["DateTime"] = "日期/时间: ";
		    chsRow["Host"] = "主机: ";
		    chsRow["Group"] = "群组: ";
		    chsRow["EventAlarmOn"] = "警报启动 ";
		    chsRow["Description"] = "描述: ";
		    chsRow["EventAlarmOff"] = "警报关闭 ";
		    chsRow["CurrentState"] = "目前轮询状态: ";
		    chsRow["TotalHosts"] = "主机总数: ";
		    chsRow["Alarmed"] = "失败: ";
		    chsRow["Name"] = "名称";
		    chsRow["IP"] = "IP 地址或 DNS 名称";
		    chsRow["Event"] = "事件";
		    chsRow["PingResponse"] = "Ping响应";
		    chsRow["MinResponseTime"] = "最小响应时间";
		    chsRow["AvgResponseTime"] = "平均响应时间";
		    chsRow["MaxResponseTime"] = "最大响应时间";
		    chsRow["LostPackets"] = "丢失封包";
		    chsRow["Duration"] = "期间";
		    chsRow["Errorcode1231"] = "错误码1231";
		    reportData.Tables["zh-CHS"].Rows.Add(chsRow);
		
		    // Traditional Chinese table, column for column the same as zh-CHS. It is the eighth
		    // and last table built here.
		    reportData.Tables.Add("zh-CHT");
		    reportData.Tables["zh-CHT"].Columns.Add("DateTime", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("Host", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("Group", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("EventAlarmOn", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("Description", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("EventAlarmOff", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("CurrentState", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("TotalHosts", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("Alarmed", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("Name", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("IP", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("Event", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("PingResponse", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("MinResponseTime", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("AvgResponseTime", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("MaxResponseTime", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("LostPackets", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("Duration", typeof(string));
		    reportData.Tables["zh-CHT"].Columns.Add("Errorcode1231", typeof(string));
		
		    DataRow chtRow = reportData.Tables["zh-CHT"].NewRow();
		    chtRow["DateTime"] = "日期/時間: ";
		    chtRow["Host"] = "主機: ";
		    chtRow["Group"] = "群組: ";
		    chtRow["EventAlarmOn"] = "警報啟動 ";
		    chtRow["Description"] = "描述: ";
		    chtRow["EventAlarmOff"] = "警報關閉 ";
		    chtRow["CurrentState"] = "目前輪詢狀態: ";
		    chtRow["TotalHosts"] = "主機總數: ";
		    chtRow["Alarmed"] = "失敗: ";
		    chtRow["Name"] = "名稱";
		    chtRow["IP"] = "IP 位址或 DNS 名稱";
		    chtRow["Event"] = "事件";
		    chtRow["PingResponse"] = "Ping 回應";
		    chtRow["MinResponseTime"] = "最小回應時間";
		    chtRow["AvgResponseTime"] = "平均回應時間";
		    chtRow["MaxResponseTime"] = "最大回應時間";
		    chtRow["LostPackets"] = "丟失封包";
		    chtRow["Duration"] = "期間";
		    chtRow["Errorcode1231"] = "錯誤碼 1231";
		    reportData.Tables["zh-CHT"].Rows.Add(chtRow);
		
		    // AcceptChanges on the whole set moves every row added above from Added to Unchanged.
		    // HasChanges is then false, and GetChanges returns null for these label rows, so only
		    // edits made to reportData after this point are tracked. It must run after all eight
		    // rows are added, or the rows added later stay marked Added.
		    reportData.AcceptChanges();
		}
	}
}
