using System;
using System.Timers;
using RSA_Lib;
using System.Threading;
using System.Security.Cryptography;
using System.Data;
using PingAssist;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace PingAssist
{
	public partial class PingAssist : System.ServiceProcess.ServiceBase
	{
		private void PingHost(object hostObject)
		{
			// PingHost runs once per host on its own thread, taking the host object as an untyped
			// argument. The cast sits outside the try, so a wrong argument type throws straight to
			// the caller and skips every counter update below.
			PingFunctional.HostClass host = (PingFunctional.HostClass)hostObject;
			// The TTL and don't-fragment options are rebuilt on every call, so setting changes
			// take effect on the next ping, including the retry pings made further down.
			PingOptions poptions = new PingOptions(host.get_PingTTL(), host.get_PingDonotFragment());
            PingReply preply = null;
			try
			{
				// A non-success reply and an exception are two separate paths. A status such as a
				// timeout goes to the else branch, while errors thrown by Send go to the catch
				// block. Both count as lost packets and both move toward an alarm.
				preply = host.hostPing.Send(host.get_IpAddress(), host.get_PingTimeout(), host.buffer, poptions);
				if (preply.Status == IPStatus.Success)
				{
					if (host.get_PingLog())
					{
						// The log, event and alarm tables are shared by all host threads. Every
						// row is added under a lock on its own table so that concurrent Rows.Add
						// calls on one DataTable do not overlap.
						lock (pingLogTable)
						{
							DataRow drp = pingLogTable.NewRow();
							drp["LogType"] = "PingLog";
							drp["HostID"] = host.get_ID();
							// Builds a yyyyMMdd key, for example 2024, 3 and 7 become "20240307".
							// The zero padding keeps string order the same as date order.
							drp["DateTimeString"] = System.DateTime.Now.Year.ToString("D4") + 
														System.DateTime.Now.Month.ToString("D2") +
														System.DateTime.Now.Day.ToString("D2");
							// ToBinary keeps the DateTimeKind along with the ticks, so FromBinary
							// restores local time exactly.
							drp["DateTime"] = System.DateTime.Now.ToBinary();
							drp["PingResponse"] = preply.RoundtripTime;
							drp["PingSuccess"] = "true";
							pingLogTable.Rows.Add(drp);
							// AcceptChanges marks the new row as Unchanged. Any consumer of this
							// table must therefore read rows directly rather than through
							// GetChanges.
							pingLogTable.AcceptChanges();
						}
					}
					if (host.get_AlarmFlaf())
					{
						// While the alarm is on, every success counts down toward clearing it. The
						// countdown restarts only when it reaches zero here, when a failure resets
						// it, or when an alarm is raised.
						host.numtriesalarmoff--;
						if (host.numtriesalarmoff <= 0)
						{
							host.numtriesalarmoff = host.get_PingAttemptsBeforeAlarmOff();
							// When response-time alarming is on, a reply only counts toward
							// clearing if it is within the limit. A slow reply keeps the alarm and
							// only updates the status text.
							if (host.get_AlarmOnPingResponseMore())
							{
								if (preply.RoundtripTime <= host.get_AlarmOnPingResponseValue())
								{
									host.ForResultTable.set_LastPingStatus(preply.Status.ToString());
									if (host.get_IsAlarmOnNotificationsSended())
									{
										host.ForResultTable.set_AlarmStatus(GetHostAlarmOffStatus(host));
									}
									ClearHostAlarm(host, preply.RoundtripTime.ToString() + " ms");
								}
								else
									host.ForResultTable.set_LastPingStatus("Ping response > " + host.get_AlarmOnPingResponseValue().ToString() + " ms (" + ((int)preply.RoundtripTime).ToString() + " ms)");
							}
							else
							{
								host.ForResultTable.set_LastPingStatus(preply.Status.ToString());
								if (host.get_IsAlarmOnNotificationsSended())
								{
									host.ForResultTable.set_AlarmStatus(GetHostAlarmOffStatus(host));
								}
								ClearHostAlarm(host, preply.RoundtripTime.ToString() + " ms");
							}
						}
						else
						{
							// The countdown has not reached zero, so the host is pinged again
							// after one second. Each retry is a nested call, and the recursion
							// depth is at most the configured attempt count. When the nested call
							// returns, this call carries on and updates the statistics for its own
							// reply as well.
							Thread.Sleep(1000);
							this.PingHost(hostObject);
						}
					}
					else
					{
						if (host.get_AlarmOnPingResponseMore())
						{
							if (preply.RoundtripTime > host.get_AlarmOnPingResponseValue())
							{
								// A slow reply counts toward raising the alarm just as a lost
								// packet does. The check happens only while no alarm is active.
								host.numtriesalarmon--;
								if (host.numtriesalarmon <= 0)
								{
									host.numtriesalarmon = host.get_PingAttemptsBeforeAlarmOn();
									// Raising the alarm also resets the clear countdown, so
									// clearing again needs a full run of
									// PingAttemptsBeforeAlarmOff good replies.
									host.numtriesalarmoff = host.get_PingAttemptsBeforeAlarmOff();
									host.ForResultTable.set_LastPingStatus("Ping response > " + host.get_AlarmOnPingResponseValue().ToString() + " ms (" + ((int)preply.RoundtripTime).ToString() + " ms)");
									RaiseHostAlarm(host, "Ping response > " + host.get_AlarmOnPingResponseValue().ToString() + " ms (" + ((int)preply.RoundtripTime).ToString() + " ms)");
									host.ForResultTable.set_LastPingStatus("Ping response > " + host.get_AlarmOnPingResponseValue().ToString() + " ms (" + ((int)preply.RoundtripTime).ToString() + " ms)");
								}
								else
								{
									Thread.Sleep(1000);
									this.PingHost(hostObject);
								}
							}
							else
							{
								host.ForResultTable.set_LastPingStatus(preply.Status.ToString());
								// A fast reply breaks a run of slow or lost replies, so the raise
								// countdown starts over.
								host.numtriesalarmon = host.get_PingAttemptsBeforeAlarmOn();
							}
						}
						else
						{
							host.ForResultTable.set_LastPingStatus(preply.Status.ToString());
							host.numtriesalarmon = host.get_PingAttemptsBeforeAlarmOn();
						}
					}
					host.ForResultTable.set_LastPingResponse((int)preply.RoundtripTime);
					// -1 marks "no reply recorded yet". Without this seed, the minimum would stay
					// at -1, since no round-trip time is below it.
					if (host.ForResultTable.get_MinPingResponse() == -1)
					{
						host.ForResultTable.set_MinPingResponse((int)preply.RoundtripTime);
					}
					if (preply.RoundtripTime < host.ForResultTable.get_MinPingResponse())
					{
						host.ForResultTable.set_MinPingResponse((int)preply.RoundtripTime);
					}
					if (preply.RoundtripTime > host.ForResultTable.get_MaxPingResponse())
					{
						host.ForResultTable.set_MaxPingResponse((int)preply.RoundtripTime);
					}
					host.set_AverageCount(host.get_AverageCount() + 1);
					// LostPacketsCount is the total number of attempts, both successes and
					// failures. It is the denominator of the loss percentage, so it is incremented
					// on every path.
					host.set_LostPacketsCount(host.get_LostPacketsCount() + 1);
					// This is an incremental mean, avg += (x - avg) / n. For example, with avg 20,
					// n becoming 3 and x 50: 20 + 30/3 = 30. It assumes AverageSum holds the mean
					// itself, not a running total.
					host.set_AverageSum(host.get_AverageSum() + (preply.RoundtripTime - host.get_AverageSum()) / host.get_AverageCount()); //Average
					host.ForResultTable.set_AveragePingResponse((int)host.get_AverageSum());
					// Percent lost, for example 3 lost of 40 attempts gives 300/40 = 7.
					// Multiplying by 100 before dividing keeps the precision.
					host.ForResultTable.set_LostPackets(Convert.ToInt32(100 * host.get_LostPackets() / host.get_LostPacketsCount()));
					// The statistics counters run alongside the result-table counters but are
					// separate, so each set can be reset on its own.
					if (host.get_PingStatistics())
					{
						if (host.ForStatistics.get_MinPingResponse() == -1)
						{
							host.ForStatistics.set_MinPingResponse((int)preply.RoundtripTime);
						}
						if (preply.RoundtripTime < host.ForStatistics.get_MinPingResponse())
						{
							host.ForStatistics.set_MinPingResponse((int)preply.RoundtripTime);
						}
						if (preply.RoundtripTime > host.ForStatistics.get_MaxPingResponse())
						{
							host.ForStatistics.set_MaxPingResponse((int)preply.RoundtripTime);
						}
						host.set_AverageCountStat(host.get_AverageCountStat() + 1);
						host.set_LostPacketsStatCount(host.get_LostPacketsStatCount() + 1);
						host.set_AverageSumStat(host.get_AverageSumStat() + (preply.RoundtripTime - host.get_AverageSumStat()) / host.get_AverageCountStat()); //Average
						host.ForStatistics.set_AveragePingResponse((int)host.get_AverageSumStat());
						host.ForStatistics.set_LostPackets(Convert.ToInt32(100 * host.get_LostPacketsStat() / host.get_LostPacketsStatCount()));
					}
					// After any successful reply, the raise countdown is back at its full value.
					host.numtriesalarmon = host.get_PingAttemptsBeforeAlarmOn();
					// Notifications wait until the alarm has lasted longer than
					// AlarmOnNotificationsDelay minutes, for example 5 gives 300 seconds of
					// PrevDur. A delay of 0 sends at once. The sent flag makes sure they are
					// queued only once per alarm. This check also runs on successful pings, so a
					// delayed notice can go out while the host is answering.
					if (host.get_AlarmFlaf() && !host.get_IsAlarmOnNotificationsSended())
					{
						if (host.get_PrevDur().TotalSeconds > Convert.ToDouble(host.get_AlarmOnNotificationsDelay()) * 60 ||
							Convert.ToDouble(host.get_AlarmOnNotificationsDelay()) == 0)
						{
							host.set_IsAlarmOnNotificationsSended(true);
							host.ForResultTable.set_AlarmStatus(GetHostAlarmOnStatus(host));
							if (host.AlarmOnNotification.get_Email() || host.AlarmOnNotification.get_Network() || host.AlarmOnNotification.get_Sms())
							{
								// The language setting selects which localized table in reportData
								// supplies the event text. The "Language" row must exist,
								// otherwise drl is null.
								DataRow drl = serviceSettings.Tables[0].Rows.Find("Language");
								string LanguageString = drl["Value"].ToString();
								bool isRecepientsEmailNecessary = false;
								bool isRecepientsNetworkNecessary = false;
								bool isRecepientsSmsNecessary = false;
								bool isAlarmRecepientsEmailNecessary = false;
								bool isAlarmRecepientsNetworkNecessary = false;
								bool isAlarmRecepientsSmsNecessary = false;
								if (host.AlarmOnNotification.get_Email())
								{
									// List type 1 sends to the general recipients only, 3 sends to
									// the host's local lists only, and 2 sends to both. Types 1
									// and 2 queue a row in alarmEvents.
									if (host.get_ListTypeOfEmailRecepients() == 1 || host.get_ListTypeOfEmailRecepients() == 2)
										isRecepientsEmailNecessary = true;
								}
								if (host.AlarmOnNotification.get_Network())
								{
									if (host.get_ListTypeOfNetworkRecepients() == 1 || host.get_ListTypeOfNetworkRecepients() == 2)
										isRecepientsNetworkNecessary = true;
								}
								if (host.AlarmOnNotification.get_Sms())
								{
									if (host.get_ListTypeOfSmsRecepients() == 1 || host.get_ListTypeOfSmsRecepients() == 2)
										isRecepientsSmsNecessary = true;
								}
								if (host.AlarmOnNotification.get_Email())
								{
									// Types 2 and 3 queue a row in alarmLogTable, which also
									// carries the host's local recipient lists.
									if (host.get_ListTypeOfEmailRecepients() == 2 || host.get_ListTypeOfEmailRecepients() == 3)
										isAlarmRecepientsEmailNecessary = true;
								}
								if (host.AlarmOnNotification.get_Network())
								{
									if (host.get_ListTypeOfNetworkRecepients() == 2 || host.get_ListTypeOfNetworkRecepients() == 3)
										isAlarmRecepientsNetworkNecessary = true;
								}
								if (host.AlarmOnNotification.get_Sms())
								{
									if (host.get_ListTypeOfSmsRecepients() == 2 || host.get_ListTypeOfSmsRecepients() == 3)
										isAlarmRecepientsSmsNecessary = true;
								}
								if (isRecepientsEmailNecessary || isRecepientsNetworkNecessary || isRecepientsSmsNecessary)
								{
									lock (alarmEvents)
									{
										DataRow dr = alarmEvents.NewRow();
										dr["Date"] = host.AlarmDateTime.ToShortDateString();
										dr["Time"] = host.AlarmDateTime.ToLongTimeString();
										dr["HostName"] = host.get_Name();
										dr["GroupName"] = "";
										dr["IP"] = host.get_IpAddress();
										dr["Event"] = reportData.Tables[LanguageString].Rows[0]["EventAlarmOn"].ToString();
										dr["Event_Type"] = "AlarmOn";
										if (host.get_AlarmOnPingResponseMore() && preply.RoundtripTime > host.get_AlarmOnPingResponseValue())
										{
											dr["Description"] = "Ping response > " + host.get_AlarmOnPingResponseValue().ToString() + " ms (" + ((int)preply.RoundtripTime).ToString() + " ms)";
										}
										else
										{
											dr["Description"] = "";
										}
										dr["SendEmail"] = isRecepientsEmailNecessary;
										dr["SendNetwork"] = isRecepientsNetworkNecessary;
										dr["SendSms"] = isRecepientsSmsNecessary;
										alarmEvents.Rows.Add(dr);
										alarmEvents.AcceptChanges();
									}
								}
								if (isAlarmRecepientsEmailNecessary || isAlarmRecepientsNetworkNecessary || isAlarmRecepientsSmsNecessary)
								{
									lock (alarmLogTable)
									{
										DataRow dr = alarmLogTable.NewRow();
										dr["Date"] = host.AlarmDateTime.ToShortDateString();
										dr["Time"] = host.AlarmDateTime.ToLongTimeString();
										dr["HostName"] = host.get_Name();
										dr["GroupName"] = "";
										dr["IP"] = host.get_IpAddress();
										dr["Event"] = reportData.Tables[LanguageString].Rows[0]["EventAlarmOn"].ToString();
										dr["Event_Type"] = "AlarmOn";
										if (host.get_AlarmOnPingResponseMore() && preply.RoundtripTime > host.get_AlarmOnPingResponseValue())
										{
											dr["Description"] = "Ping response > " + host.get_AlarmOnPingResponseValue().ToString() + " ms (" + ((int)preply.RoundtripTime).ToString() + " ms)";
										}
										else
										{
											dr["Description"] = "";
										}
										dr["SendEmail"] = isAlarmRecepientsEmailNecessary;
										dr["SendNetwork"] = isAlarmRecepientsNetworkNecessary;
										dr["SendSms"] = isAlarmRecepientsSmsNecessary;
										dr["LocalEmailList"] = host.get_LocalListEmailRecepients();
										dr["LocalNetworkList"] = host.get_LocalListNetworkRecepients();
										dr["LocalSmsList"] = host.get_LocalListSmsRecepients();
										alarmLogTable.Rows.Add(dr);
										alarmLogTable.AcceptChanges();
									}
								}
							}
						}
					}
				}
				else
				{
					// A non-success status counts as a lost packet, even though no exception
					// occurred.
					host.set_LostPackets(host.get_LostPackets() + 1);
					host.set_LostPacketsCount(host.get_LostPacketsCount() + 1);
					host.ForResultTable.set_LostPackets(Convert.ToInt32(100 * host.get_LostPackets() / host.get_LostPacketsCount()));
					if (host.get_PingLog())
					{
						lock (pingLogTable)
						{
							DataRow drp = pingLogTable.NewRow();
							drp["LogType"] = "PingLog";
							drp["HostID"] = host.get_ID();
							drp["DateTimeString"] = System.DateTime.Now.Year.ToString("D4") + 
														System.DateTime.Now.Month.ToString("D2") +
														System.DateTime.Now.Day.ToString("D2");
							drp["DateTime"] = System.DateTime.Now.ToBinary();
							// On failure, the response column holds the status name instead of a
							// time, so the column has to accept both kinds of value.
							drp["PingResponse"] = preply.Status;
							drp["PingSuccess"] = "false";
							pingLogTable.Rows.Add(drp);
							pingLogTable.AcceptChanges();
						}
					}
					if (host.get_PingStatistics())
					{
						host.set_LostPacketsStat(host.get_LostPacketsStat() + 1);
						host.set_LostPacketsStatCount(host.get_LostPacketsStatCount() + 1);
						host.ForStatistics.set_LostPackets(Convert.ToInt32(100 * host.get_LostPacketsStat() / host.get_LostPacketsStatCount()));
					}
					if (!host.get_AlarmFlaf())
					{
						host.numtriesalarmon--;
						if (host.numtriesalarmon <= 0)
						{
							host.numtriesalarmon = host.get_PingAttemptsBeforeAlarmOn();
							host.ForResultTable.set_LastPingStatus(preply.Status.ToString());
							RaiseHostAlarm(host, preply.Status.ToString());
						}
						else
						{
							Thread.Sleep(1000);
							this.PingHost(hostObject);
						}
					}
					else
					{
						// While the alarm is active, a failure resets the clear countdown.
						// Clearing therefore needs consecutive good replies.
						host.numtriesalarmoff = host.get_PingAttemptsBeforeAlarmOff();
					}
					if (host.get_AlarmFlaf() && !host.get_IsAlarmOnNotificationsSended())
					{
						if (host.get_PrevDur().TotalSeconds > Convert.ToDouble(host.get_AlarmOnNotificationsDelay()) * 60 ||
							Convert.ToDouble(host.get_AlarmOnNotificationsDelay()) == 0)
						{
							host.set_IsAlarmOnNotificationsSended(true);
							host.ForResultTable.set_AlarmStatus(GetHostAlarmOnStatus(host));
							if (host.AlarmOnNotification.get_Email() || host.AlarmOnNotification.get_Network() || host.AlarmOnNotification.get_Sms())
							{
								DataRow drl = serviceSettings.Tables[0].Rows.Find("Language");
								string LanguageString = drl["Value"].ToString();
								bool isRecepientsEmailNecessary = false;
								bool isRecepientsNetworkNecessary = false;
								bool isRecepientsSmsNecessary = false;
								bool isAlarmRecepientsEmailNecessary = false;
								bool isAlarmRecepientsNetworkNecessary = false;
								bool isAlarmRecepientsSmsNecessary = false;
								if (host.AlarmOnNotification.get_Email())
								{
									if (host.get_ListTypeOfEmailRecepients() == 1 || host.get_ListTypeOfEmailRecepients() == 2)
										isRecepientsEmailNecessary = true;
								}
								if (host.AlarmOnNotification.get_Network())
								{
									if (host.get_ListTypeOfNetworkRecepients() == 1 || host.get_ListTypeOfNetworkRecepients() == 2)
										isRecepientsNetworkNecessary = true;
								}
								if (host.AlarmOnNotification.get_Sms())
								{
									if (host.get_ListTypeOfSmsRecepients() == 1 || host.get_ListTypeOfSmsRecepients() == 2)
										isRecepientsSmsNecessary = true;
								}
								if (host.AlarmOnNotification.get_Email())
								{
									if (host.get_ListTypeOfEmailRecepients() == 2 || host.get_ListTypeOfEmailRecepients() == 3)
										isAlarmRecepientsEmailNecessary = true;
								}
								if (host.AlarmOnNotification.get_Network())
								{
									if (host.get_ListTypeOfNetworkRecepients() == 2 || host.get_ListTypeOfNetworkRecepients() == 3)
										isAlarmRecepientsNetworkNecessary = true;
								}
								if (host.AlarmOnNotification.get_Sms())
								{
									if (host.get_ListTypeOfSmsRecepients() == 2 || host.get_ListTypeOfSmsRecepients() == 3)
										isAlarmRecepientsSmsNecessary = true;
								}
								if (isRecepientsEmailNecessary || isRecepientsNetworkNecessary || isRecepientsSmsNecessary)
								{
									lock (alarmEvents)
									{
										DataRow dr = alarmEvents.NewRow();
										dr["Date"] = host.AlarmDateTime.ToShortDateString();
										dr["Time"] = host.AlarmDateTime.ToLongTimeString();
										dr["HostName"] = host.get_Name();
										dr["GroupName"] = "";
										dr["IP"] = host.get_IpAddress();
										dr["Event"] = reportData.Tables[LanguageString].Rows[0]["EventAlarmOn"].ToString();
										dr["Event_Type"] = "AlarmOn";
										if (preply.Status.ToString() == "1231")
										{
											dr["Description"] = reportData.Tables[LanguageString].Rows[0]["Errorcode1231"].ToString();
										}
										else
										{
											dr["Description"] = preply.Status.ToString();
										}
										dr["SendEmail"] = isRecepientsEmailNecessary;
										dr["SendNetwork"] = isRecepientsNetworkNecessary;
										dr["SendSms"] = isRecepientsSmsNecessary;
										alarmEvents.Rows.Add(dr);
										alarmEvents.AcceptChanges();
									}
								}
								if (isAlarmRecepientsEmailNecessary || isAlarmRecepientsNetworkNecessary || isAlarmRecepientsSmsNecessary)
								{
									lock (alarmLogTable)
									{
										DataRow dr = alarmLogTable.NewRow();
										dr["Date"] = host.AlarmDateTime.ToShortDateString();
										dr["Time"] = host.AlarmDateTime.ToLongTimeString();
										dr["HostName"] = host.get_Name();
										dr["GroupName"] = "";
										dr["IP"] = host.get_IpAddress();
										dr["Event"] = reportData.Tables[LanguageString].Rows[0]["EventAlarmOn"].ToString();
										dr["Event_Type"] = "AlarmOn";
										if (preply.Status.ToString() == "1231")
										{
											dr["Description"] = reportData.Tables[LanguageString].Rows[0]["Errorcode1231"].ToString();
										}
										else
										{
											dr["Description"] = preply.Status.ToString();
										}
										dr["SendEmail"] = isAlarmRecepientsEmailNecessary;
										dr["SendNetwork"] = isAlarmRecepientsNetworkNecessary;
										dr["SendSms"] = isAlarmRecepientsSmsNecessary;
										dr["LocalEmailList"] = host.get_LocalListEmailRecepients();
										dr["LocalNetworkList"] = host.get_LocalListNetworkRecepients();
										dr["LocalSmsList"] = host.get_LocalListSmsRecepients();
										alarmLogTable.Rows.Add(dr);
										alarmLogTable.AcceptChanges();
									}
								}
							}
						}
					}
				}
				// Clears the in-progress flag so the scheduler can start the next ping for this
				// host. Nested retry calls clear it too, before this outer call has finished.
				host.set_Pinging(false);
			}
			catch (Exception ex)
			{
				string ErrorMessageText = "";
				// An exception from Send is treated as a lost packet and counts toward the alarm,
				// just as a failed status does.
				host.set_LostPackets(host.get_LostPackets() + 1);
				host.set_LostPacketsCount(host.get_LostPacketsCount() + 1);
				host.ForResultTable.set_LostPackets(Convert.ToInt32(100 * host.get_LostPackets() / host.get_LostPacketsCount()));
				if (host.get_PingStatistics())
				{
					host.set_LostPacketsStat(host.get_LostPacketsStat() + 1);
					host.set_LostPacketsStatCount(host.get_LostPacketsStatCount() + 1);
					host.ForStatistics.set_LostPackets(Convert.ToInt32(100 * host.get_LostPacketsStat() / host.get_LostPacketsStatCount()));
				}
				if (!host.get_AlarmFlaf())
				{
					host.numtriesalarmon--;
					if (host.numtriesalarmon == 0)
					{
						// The inner exception usually holds the socket-level cause, so its message
						// is preferred for the status and the alarm text.
						if (ex.InnerException != null)
						{
							ErrorMessageText = ex.InnerException.Message.ToString();
							host.ForResultTable.set_LastPingStatus(ex.InnerException.Message.ToString());
							RaiseHostAlarm(host, ex.InnerException.Message.ToString());
						}
						else if (ex.Message != null)
						{
							ErrorMessageText = ex.Message;
							host.ForResultTable.set_LastPingStatus(ex.Message);
							RaiseHostAlarm(host, ex.Message);
						}
						else
						{
							ErrorMessageText = "Unknown problem";
							host.ForResultTable.set_LastPingStatus("Unknown problem");
							RaiseHostAlarm(host, "Unknown problem");
						}
					}
					else
					{
						Thread.Sleep(1000);
						this.PingHost(hostObject);
					}
				}
				if (host.get_AlarmFlaf() && !host.get_IsAlarmOnNotificationsSended())
				{
					if (host.get_PrevDur().TotalSeconds > Convert.ToDouble(host.get_AlarmOnNotificationsDelay()) * 60 ||
						Convert.ToDouble(host.get_AlarmOnNotificationsDelay()) == 0)
					{
						host.set_IsAlarmOnNotificationsSended(true);
						host.ForResultTable.set_AlarmStatus(GetHostAlarmOnStatus(host));
						if (host.AlarmOnNotification.get_Email() || host.AlarmOnNotification.get_Network() || host.AlarmOnNotification.get_Sms())
						{
							DataRow drl = serviceSettings.Tables[0].Rows.Find("Language");
							string LanguageString = drl["Value"].ToString();
							bool isRecepientsEmailNecessary = false;
							bool isRecepientsNetworkNecessary = false;
							bool isRecepientsSmsNecessary = false;
							bool isAlarmRecepientsEmailNecessary = false;
							bool isAlarmRecepientsNetworkNecessary = false;
							bool isAlarmRecepientsSmsNecessary = false;
							if (host.AlarmOnNotification.get_Email())
							{
								if (host.get_ListTypeOfEmailRecepients() == 1 || host.get_ListTypeOfEmailRecepients() == 2)
									isRecepientsEmailNecessary = true;
							}
							if (host.AlarmOnNotification.get_Network())
							{
								if (host.get_ListTypeOfNetworkRecepients() == 1 || host.get_ListTypeOfNetworkRecepients() == 2)
									isRecepientsNetworkNecessary = true;
							}
							if (host.AlarmOnNotification.get_Sms())
							{
								if (host.get_ListTypeOfSmsRecepients() == 1 || host.get_ListTypeOfSmsRecepients() == 2)
									isRecepientsSmsNecessary = true;
							}
							if (host.AlarmOnNotification.get_Email())
							{
								if (host.get_ListTypeOfEmailRecepients() == 2 || host.get_ListTypeOfEmailRecepients() == 3)
									isAlarmRecepientsEmailNecessary = true;
							}
							if (host.AlarmOnNotification.get_Network())
							{
								if (host.get_ListTypeOfNetworkRecepients() == 2 || host.get_ListTypeOfNetworkRecepients() == 3)
									isAlarmRecepientsNetworkNecessary = true;
							}
							if (host.AlarmOnNotification.get_Sms())
							{
								if (host.get_ListTypeOfSmsRecepients() == 2 || host.get_ListTypeOfSmsRecepients() == 3)
									isAlarmRecepientsSmsNecessary = true;
							}
							if (isRecepientsEmailNecessary || isRecepientsNetworkNecessary || isRecepientsSmsNecessary)
							{
								lock (alarmEvents)
								{
									DataRow dr = alarmEvents.NewRow();
									dr["Date"] = host.AlarmDateTime.ToShortDateString();
									dr["Time"] = host.AlarmDateTime.ToLongTimeString();
									dr["HostName"] = host.get_Name();
									dr["GroupName"] = "";
									dr["IP"] = host.get_IpAddress();
									dr["Event"] = reportData.Tables[LanguageString].Rows[0]["EventAlarmOn"].ToString();
									dr["Event_Type"] = "AlarmOn";
									// ErrorMessageText is set only in the call that raised the
									// alarm. A delayed notification from a later exception
									// therefore has an empty description.
									dr["Description"] = ErrorMessageText;
									dr["SendEmail"] = isRecepientsEmailNecessary;
									dr["SendNetwork"] = isRecepientsNetworkNecessary;
									dr["SendSms"] = isRecepientsSmsNecessary;
									alarmEvents.Rows.Add(dr);
									alarmEvents.AcceptChanges();
								}
							}
							if (isAlarmRecepientsEmailNecessary || isAlarmRecepientsNetworkNecessary || isAlarmRecepientsSmsNecessary)
							{
								lock (alarmLogTable)
								{
									DataRow dr = alarmLogTable.NewRow();
									dr["Date"] = host.AlarmDateTime.ToShortDateString();
									dr["Time"] = host.AlarmDateTime.ToLongTimeString();
									dr["HostName"] = host.get_Name();
									dr["GroupName"] = "";
									dr["IP"] = host.get_IpAddress();
									dr["Event"] = reportData.Tables[LanguageString].Rows[0]["EventAlarmOn"].ToString();
									dr["Event_Type"] = "AlarmOn";
									dr["Description"] = ErrorMessageText;
									dr["SendEmail"] = isAlarmRecepientsEmailNecessary;
									dr["SendNetwork"] = isAlarmRecepientsNetworkNecessary;
									dr["SendSms"] = isAlarmRecepientsSmsNecessary;
									dr["LocalEmailList"] = host.get_LocalListEmailRecepients();
									dr["LocalNetworkList"] = host.get_LocalListNetworkRecepients();
									dr["LocalSmsList"] = host.get_LocalListSmsRecepients();
									alarmLogTable.Rows.Add(dr);
									alarmLogTable.AcceptChanges();
								}
							}
						}
					}
				}
				if (host.get_PingLog())
				{
					lock (pingLogTable)
					{
						DataRow drp = pingLogTable.NewRow();
						drp["LogType"] = "PingLog";
						drp["HostID"] = host.get_ID();
						drp["DateTimeString"] = System.DateTime.Now.Year.ToString("D4") + 
													System.DateTime.Now.Month.ToString("D2") +
													System.DateTime.Now.Day.ToString("D2");
						drp["DateTime"] = System.DateTime.Now.ToBinary();
						// The same message choice as the alarm text, inner message first, so the
						// log matches the reported status.
						drp["PingResponse"] = ex.InnerException != null ? ex.InnerException.Message.ToString() : ex.Message;
						drp["PingSuccess"] = "false";
						pingLogTable.Rows.Add(drp);
						pingLogTable.AcceptChanges();
					}
				}
				host.set_Pinging(false);
			}
		}
	}
}
