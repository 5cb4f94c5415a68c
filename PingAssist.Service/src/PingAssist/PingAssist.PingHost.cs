/*
 * Pings one host per call, then updates that host's live and statistics counters, its alarm state
 * and its queue of alarm notifications. PingHost unboxes a PingFunctional.HostClass and sends one
 * echo request using the host's TTL, don't-fragment flag, timeout and buffer. It then takes one of
 * three branches: a successful reply, a non-success status, or an exception. Each branch updates
 * counters on the host object and may add rows to the shared pingLogTable, alarmEvents and
 * alarmLogTable under locks. When a countdown of consecutive results runs out, it calls
 * RaiseHostAlarm or ClearHostAlarm. Until then it sleeps one second and calls itself again for the
 * same host.
 */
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
		/// <summary>
		/// The argument must be a PingFunctional.HostClass passed as object. The cast sits before
		/// the try, so a wrong type throws out of this method instead of reaching the catch below.
		/// </summary>
		private void PingHost(object hostObject)
		{
			PingFunctional.HostClass host = (PingFunctional.HostClass)hostObject;
			// Builds the options for every send from the host's own TTL and don't-fragment
			// setting.
			PingOptions poptions = new PingOptions(host.PingTTL, host.PingDonotFragment);
            PingReply preply = null;
			try
			{
				// Send blocks for up to PingTimeout and returns a reply whose Status tells success
				// from failure. Send errors go to the catch block, as does any exception thrown
				// later inside this try, and each of them is counted as a lost packet there.
				preply = host.hostPing.Send(host.IpAddress, host.PingTimeout, host.buffer, poptions);
				if (preply.Status == IPStatus.Success)
				{
					if (host.PingLog)
					{
						// The lock makes NewRow, Add and AcceptChanges one step for anyone else
						// locking pingLogTable, so rows from different hosts don't interleave.
						lock (pingLogTable)
						{
							DataRow drp = pingLogTable.NewRow();
							drp["LogType"] = "PingLog";
							drp["HostID"] = host.ID;
							// Builds a year-month-day key by zero-padding each part separately: a
							// four-digit year, then a month and a day of two digits each, so month
							// 3 becomes "03".
							drp["DateTimeString"] = System.DateTime.Now.Year.ToString("D4") + 
														System.DateTime.Now.Month.ToString("D2") +
														System.DateTime.Now.Day.ToString("D2");
							// ToBinary stores the local timestamp as a long that keeps the
							// DateTime Kind, so DateTime.FromBinary can rebuild it.
							drp["DateTime"] = System.DateTime.Now.ToBinary();
							drp["PingResponse"] = preply.RoundtripTime;
							drp["PingSuccess"] = "true";
							pingLogTable.Rows.Add(drp);
							// AcceptChanges marks the new row as unchanged, so the table holds no
							// pending additions.
							pingLogTable.AcceptChanges();
						}
					}
					// The alarm is on, so count this success toward turning it off; the alarm
					// clears only after PingAttemptsBeforeAlarmOff successes counted in a row.
					if (host.AlarmFlag)
					{
						host.numtriesalarmoff--;
						// Example: with PingAttemptsBeforeAlarmOff = 3 and the counter at 3, the
						// first two successes leave 2 and 1 and take the retry branch; the third
						// reaches 0, reloads 3 and tries to clear.
						if (host.numtriesalarmoff <= 0)
						{
							host.numtriesalarmoff = host.PingAttemptsBeforeAlarmOff;
							// With the response-time threshold on, a reply only clears the alarm
							// if its round trip is at or below AlarmOnPingResponseValue; a slower
							// reply keeps the alarm and records the slow time.
							if (host.AlarmOnPingResponseMore)
							{
								if (preply.RoundtripTime <= host.AlarmOnPingResponseValue)
								{
									host.ForResultTable.LastPingStatus = preply.Status.ToString();
									// AlarmStatus takes the off text only if the alarm-on
									// notifications went out for this alarm.
									if (host.IsAlarmOnNotificationsSended)
									{
										host.ForResultTable.AlarmStatus = GetHostAlarmOffStatus(host);
									}
									ClearHostAlarm(host, preply.RoundtripTime.ToString() + " ms");
								}
								else
									host.ForResultTable.LastPingStatus = "Ping response > " + host.AlarmOnPingResponseValue.ToString() + " ms (" + ((int)preply.RoundtripTime).ToString() + " ms)";
							}
							else
							{
								host.ForResultTable.LastPingStatus = preply.Status.ToString();
								if (host.IsAlarmOnNotificationsSended)
								{
									host.ForResultTable.AlarmStatus = GetHostAlarmOffStatus(host);
								}
								ClearHostAlarm(host, preply.RoundtripTime.ToString() + " ms");
							}
						}
						else
						{
							// The countdown has not run out, so wait one second and ping the same
							// host again inside this call. Once the inner call returns, execution
							// goes on below with the counters and the notification check for this
							// call as well.
							Thread.Sleep(1000);
							this.PingHost(hostObject);
						}
					}
					else
					{
						// With no alarm on, a reply slower than the threshold counts toward
						// raising one, just like a failed ping.
						if (host.AlarmOnPingResponseMore)
						{
							if (preply.RoundtripTime > host.AlarmOnPingResponseValue)
							{
								host.numtriesalarmon--;
								if (host.numtriesalarmon <= 0)
								{
									// Both countdowns are reloaded here, so a later recovery has
									// to count off the full number of successes again.
									host.numtriesalarmon = host.PingAttemptsBeforeAlarmOn;
									host.numtriesalarmoff = host.PingAttemptsBeforeAlarmOff;
									host.ForResultTable.LastPingStatus = "Ping response > " + host.AlarmOnPingResponseValue.ToString() + " ms (" + ((int)preply.RoundtripTime).ToString() + " ms)";
									// LastPingStatus gets the same slow-response text both before
									// and after RaiseHostAlarm, so that text is what remains even
									// if RaiseHostAlarm changes the field.
									RaiseHostAlarm(host, "Ping response > " + host.AlarmOnPingResponseValue.ToString() + " ms (" + ((int)preply.RoundtripTime).ToString() + " ms)");
									host.ForResultTable.LastPingStatus = "Ping response > " + host.AlarmOnPingResponseValue.ToString() + " ms (" + ((int)preply.RoundtripTime).ToString() + " ms)";
								}
								else
								{
									Thread.Sleep(1000);
									this.PingHost(hostObject);
								}
							}
							else
							{
								// A reply within the threshold reloads the alarm-on countdown, so
								// only consecutive slow replies can raise the alarm.
								host.ForResultTable.LastPingStatus = preply.Status.ToString();
								host.numtriesalarmon = host.PingAttemptsBeforeAlarmOn;
							}
						}
						else
						{
							host.ForResultTable.LastPingStatus = preply.Status.ToString();
							host.numtriesalarmon = host.PingAttemptsBeforeAlarmOn;
						}
					}
					// Live figures for this host. MinPingResponse uses -1 to mean no sample yet,
					// so the first reply sets it directly.
					host.ForResultTable.LastPingResponse = (int)preply.RoundtripTime;
					if (host.ForResultTable.MinPingResponse == -1)
					{
						host.ForResultTable.MinPingResponse = (int)preply.RoundtripTime;
					}
					if (preply.RoundtripTime < host.ForResultTable.MinPingResponse)
					{
						host.ForResultTable.MinPingResponse = (int)preply.RoundtripTime;
					}
					if (preply.RoundtripTime > host.ForResultTable.MaxPingResponse)
					{
						host.ForResultTable.MaxPingResponse = (int)preply.RoundtripTime;
					}
					// LostPacketsCount counts every attempt, successful or not, and is the
					// denominator of the loss percentage; here only the denominator grows.
					host.AverageCount = host.AverageCount + 1;
					host.LostPacketsCount = host.LostPacketsCount + 1;
					// Running mean without keeping a sum: new = old + (sample - old) / count.
					// Example: replies of 10 ms then 20 ms give 10, then 10 + (20 - 10) / 2 = 15.
					host.AverageSum = host.AverageSum + (preply.RoundtripTime - host.AverageSum) / host.AverageCount; //Average
					host.ForResultTable.AveragePingResponse = (int)host.AverageSum;
					// Loss as a percentage of all attempts. Example: 1 lost out of 4 attempts
					// gives 100 * 1 / 4 = 25.
					host.ForResultTable.LostPackets = Convert.ToInt32(100 * host.LostPackets / host.LostPacketsCount);
					// Same min/max/mean/loss bookkeeping as above, kept in a separate set of
					// counters and written to ForStatistics, only when statistics are enabled for
					// the host.
					if (host.PingStatistics)
					{
						if (host.ForStatistics.MinPingResponse == -1)
						{
							host.ForStatistics.MinPingResponse = (int)preply.RoundtripTime;
						}
						if (preply.RoundtripTime < host.ForStatistics.MinPingResponse)
						{
							host.ForStatistics.MinPingResponse = (int)preply.RoundtripTime;
						}
						if (preply.RoundtripTime > host.ForStatistics.MaxPingResponse)
						{
							host.ForStatistics.MaxPingResponse = (int)preply.RoundtripTime;
						}
						host.AverageCountStat = host.AverageCountStat + 1;
						host.LostPacketsStatCount = host.LostPacketsStatCount + 1;
						host.AverageSumStat = host.AverageSumStat + (preply.RoundtripTime - host.AverageSumStat) / host.AverageCountStat; //Average
						host.ForStatistics.AveragePingResponse = (int)host.AverageSumStat;
						host.ForStatistics.LostPackets = Convert.ToInt32(100 * host.LostPacketsStat / host.LostPacketsStatCount);
					}
					// Every successful reply, slow or not, reloads the alarm-on countdown once the
					// branches above have run.
					host.numtriesalarmon = host.PingAttemptsBeforeAlarmOn;
					// Alarm-on notifications go out once per alarm, after a delay.
					// IsAlarmOnNotificationsSended is set first, so later calls during the same
					// alarm skip this block.
					if (host.AlarmFlag && !host.IsAlarmOnNotificationsSended)
					{
						// AlarmOnNotificationsDelay is in minutes. Example: a value of 5 needs
						// PrevDur above 300 seconds; a value of 0 sends at once.
						if (host.PrevDur.TotalSeconds > Convert.ToDouble(host.AlarmOnNotificationsDelay) * 60 ||
							Convert.ToDouble(host.AlarmOnNotificationsDelay) == 0)
						{
							host.IsAlarmOnNotificationsSended = true;
							host.ForResultTable.AlarmStatus = GetHostAlarmOnStatus(host);
							if (host.AlarmOnNotification.Email || host.AlarmOnNotification.Network || host.AlarmOnNotification.Sms)
							{
								// Rows.Find looks up the "Language" row by primary key. Its Value
								// names the table in reportData whose first row holds the
								// localized event texts.
								DataRow drl = serviceSettings.Tables[0].Rows.Find("Language");
								string LanguageString = drl["Value"].ToString();
								// Each channel's list-type value decides where its notification
								// goes. Value 1 queues it only in alarmEvents, value 3 only in
								// alarmLogTable along with the host's local lists, and value 2 in
								// both. Any other value, or a channel that is off, adds nothing.
								bool isRecepientsEmailNecessary = false;
								bool isRecepientsNetworkNecessary = false;
								bool isRecepientsSmsNecessary = false;
								bool isAlarmRecepientsEmailNecessary = false;
								bool isAlarmRecepientsNetworkNecessary = false;
								bool isAlarmRecepientsSmsNecessary = false;
								if (host.AlarmOnNotification.Email)
								{
									if (host.ListTypeOfEmailRecepients == 1 || host.ListTypeOfEmailRecepients == 2)
										isRecepientsEmailNecessary = true;
								}
								if (host.AlarmOnNotification.Network)
								{
									if (host.ListTypeOfNetworkRecepients == 1 || host.ListTypeOfNetworkRecepients == 2)
										isRecepientsNetworkNecessary = true;
								}
								if (host.AlarmOnNotification.Sms)
								{
									if (host.ListTypeOfSmsRecepients == 1 || host.ListTypeOfSmsRecepients == 2)
										isRecepientsSmsNecessary = true;
								}
								if (host.AlarmOnNotification.Email)
								{
									if (host.ListTypeOfEmailRecepients == 2 || host.ListTypeOfEmailRecepients == 3)
										isAlarmRecepientsEmailNecessary = true;
								}
								if (host.AlarmOnNotification.Network)
								{
									if (host.ListTypeOfNetworkRecepients == 2 || host.ListTypeOfNetworkRecepients == 3)
										isAlarmRecepientsNetworkNecessary = true;
								}
								if (host.AlarmOnNotification.Sms)
								{
									if (host.ListTypeOfSmsRecepients == 2 || host.ListTypeOfSmsRecepients == 3)
										isAlarmRecepientsSmsNecessary = true;
								}
								if (isRecepientsEmailNecessary || isRecepientsNetworkNecessary || isRecepientsSmsNecessary)
								{
									// One alarmEvents row covers all channels; its SendEmail,
									// SendNetwork and SendSms flags say which channels should use
									// it.
									lock (alarmEvents)
									{
										DataRow dr = alarmEvents.NewRow();
										dr["Date"] = host.AlarmDateTime.ToShortDateString();
										dr["Time"] = host.AlarmDateTime.ToLongTimeString();
										dr["HostName"] = host.Name;
										dr["GroupName"] = "";
										dr["IP"] = host.IpAddress;
										dr["Event"] = reportData.Tables[LanguageString].Rows[0]["EventAlarmOn"].ToString();
										dr["Event_Type"] = "AlarmOn";
										// The slow-response text is used only when the threshold
										// is on and this reply exceeded it; otherwise the
										// description stays empty.
										if (host.AlarmOnPingResponseMore && preply.RoundtripTime > host.AlarmOnPingResponseValue)
										{
											dr["Description"] = "Ping response > " + host.AlarmOnPingResponseValue.ToString() + " ms (" + ((int)preply.RoundtripTime).ToString() + " ms)";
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
									// The alarmLogTable row repeats the event fields and adds the
									// host's local recipient lists for each channel.
									lock (alarmLogTable)
									{
										DataRow dr = alarmLogTable.NewRow();
										dr["Date"] = host.AlarmDateTime.ToShortDateString();
										dr["Time"] = host.AlarmDateTime.ToLongTimeString();
										dr["HostName"] = host.Name;
										dr["GroupName"] = "";
										dr["IP"] = host.IpAddress;
										dr["Event"] = reportData.Tables[LanguageString].Rows[0]["EventAlarmOn"].ToString();
										dr["Event_Type"] = "AlarmOn";
										if (host.AlarmOnPingResponseMore && preply.RoundtripTime > host.AlarmOnPingResponseValue)
										{
											dr["Description"] = "Ping response > " + host.AlarmOnPingResponseValue.ToString() + " ms (" + ((int)preply.RoundtripTime).ToString() + " ms)";
										}
										else
										{
											dr["Description"] = "";
										}
										dr["SendEmail"] = isAlarmRecepientsEmailNecessary;
										dr["SendNetwork"] = isAlarmRecepientsNetworkNecessary;
										dr["SendSms"] = isAlarmRecepientsSmsNecessary;
										dr["LocalEmailList"] = host.LocalListEmailRecepients;
										dr["LocalNetworkList"] = host.LocalListNetworkRecepients;
										dr["LocalSmsList"] = host.LocalListSmsRecepients;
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
					// A non-success status counts as a lost packet in both the numerator and the
					// denominator. Example: 1 earlier loss in 3 attempts, then this one, gives 100
					// * 2 / 4 = 50.
					host.LostPackets = host.LostPackets + 1;
					host.LostPacketsCount = host.LostPacketsCount + 1;
					host.ForResultTable.LostPackets = Convert.ToInt32(100 * host.LostPackets / host.LostPacketsCount);
					if (host.PingLog)
					{
						lock (pingLogTable)
						{
							DataRow drp = pingLogTable.NewRow();
							drp["LogType"] = "PingLog";
							drp["HostID"] = host.ID;
							drp["DateTimeString"] = System.DateTime.Now.Year.ToString("D4") + 
														System.DateTime.Now.Month.ToString("D2") +
														System.DateTime.Now.Day.ToString("D2");
							drp["DateTime"] = System.DateTime.Now.ToBinary();
							// For a failed ping, PingResponse stores the status rather than a
							// round-trip time, and PingSuccess is "false".
							drp["PingResponse"] = preply.Status;
							drp["PingSuccess"] = "false";
							pingLogTable.Rows.Add(drp);
							pingLogTable.AcceptChanges();
						}
					}
					if (host.PingStatistics)
					{
						host.LostPacketsStat = host.LostPacketsStat + 1;
						host.LostPacketsStatCount = host.LostPacketsStatCount + 1;
						host.ForStatistics.LostPackets = Convert.ToInt32(100 * host.LostPacketsStat / host.LostPacketsStatCount);
					}
					// Each failure counts down toward raising the alarm. When the countdown
					// reaches 0 it is reloaded and the alarm is raised with the status text;
					// before that the host is retried after one second.
					if (!host.AlarmFlag)
					{
						host.numtriesalarmon--;
						if (host.numtriesalarmon <= 0)
						{
							host.numtriesalarmon = host.PingAttemptsBeforeAlarmOn;
							host.ForResultTable.LastPingStatus = preply.Status.ToString();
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
						// With the alarm already on, a failure reloads the alarm-off countdown, so
						// a recovery must start its run of successes again.
						host.numtriesalarmoff = host.PingAttemptsBeforeAlarmOff;
					}
					// Same delayed, one-time notification as in the success branch; the
					// description comes from the reply status.
					if (host.AlarmFlag && !host.IsAlarmOnNotificationsSended)
					{
						if (host.PrevDur.TotalSeconds > Convert.ToDouble(host.AlarmOnNotificationsDelay) * 60 ||
							Convert.ToDouble(host.AlarmOnNotificationsDelay) == 0)
						{
							host.IsAlarmOnNotificationsSended = true;
							host.ForResultTable.AlarmStatus = GetHostAlarmOnStatus(host);
							if (host.AlarmOnNotification.Email || host.AlarmOnNotification.Network || host.AlarmOnNotification.Sms)
							{
								DataRow drl = serviceSettings.Tables[0].Rows.Find("Language");
								string LanguageString = drl["Value"].ToString();
								bool isRecepientsEmailNecessary = false;
								bool isRecepientsNetworkNecessary = false;
								bool isRecepientsSmsNecessary = false;
								bool isAlarmRecepientsEmailNecessary = false;
								bool isAlarmRecepientsNetworkNecessary = false;
								bool isAlarmRecepientsSmsNecessary = false;
								if (host.AlarmOnNotification.Email)
								{
									if (host.ListTypeOfEmailRecepients == 1 || host.ListTypeOfEmailRecepients == 2)
										isRecepientsEmailNecessary = true;
								}
								if (host.AlarmOnNotification.Network)
								{
									if (host.ListTypeOfNetworkRecepients == 1 || host.ListTypeOfNetworkRecepients == 2)
										isRecepientsNetworkNecessary = true;
								}
								if (host.AlarmOnNotification.Sms)
								{
									if (host.ListTypeOfSmsRecepients == 1 || host.ListTypeOfSmsRecepients == 2)
										isRecepientsSmsNecessary = true;
								}
								if (host.AlarmOnNotification.Email)
								{
									if (host.ListTypeOfEmailRecepients == 2 || host.ListTypeOfEmailRecepients == 3)
										isAlarmRecepientsEmailNecessary = true;
								}
								if (host.AlarmOnNotification.Network)
								{
									if (host.ListTypeOfNetworkRecepients == 2 || host.ListTypeOfNetworkRecepients == 3)
										isAlarmRecepientsNetworkNecessary = true;
								}
								if (host.AlarmOnNotification.Sms)
								{
									if (host.ListTypeOfSmsRecepients == 2 || host.ListTypeOfSmsRecepients == 3)
										isAlarmRecepientsSmsNecessary = true;
								}
								if (isRecepientsEmailNecessary || isRecepientsNetworkNecessary || isRecepientsSmsNecessary)
								{
									lock (alarmEvents)
									{
										DataRow dr = alarmEvents.NewRow();
										dr["Date"] = host.AlarmDateTime.ToShortDateString();
										dr["Time"] = host.AlarmDateTime.ToLongTimeString();
										dr["HostName"] = host.Name;
										dr["GroupName"] = "";
										dr["IP"] = host.IpAddress;
										dr["Event"] = reportData.Tables[LanguageString].Rows[0]["EventAlarmOn"].ToString();
										dr["Event_Type"] = "AlarmOn";
										// The status text is compared as a string. When it equals
										// "1231", the description is the localized Errorcode1231
										// text instead of the raw status.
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
										dr["HostName"] = host.Name;
										dr["GroupName"] = "";
										dr["IP"] = host.IpAddress;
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
										dr["LocalEmailList"] = host.LocalListEmailRecepients;
										dr["LocalNetworkList"] = host.LocalListNetworkRecepients;
										dr["LocalSmsList"] = host.LocalListSmsRecepients;
										alarmLogTable.Rows.Add(dr);
										alarmLogTable.AcceptChanges();
									}
								}
							}
						}
					}
				}
				// Pinging is cleared at the end of both the normal path and the catch path.
				host.Pinging = false;
			}
			catch (Exception ex)
			{
				// ErrorMessageText is set only when this call raises the alarm. If the alarm was
				// already on at entry it stays empty, and so does the notification description
				// below.
				string ErrorMessageText = "";
				host.LostPackets = host.LostPackets + 1;
				host.LostPacketsCount = host.LostPacketsCount + 1;
				host.ForResultTable.LostPackets = Convert.ToInt32(100 * host.LostPackets / host.LostPacketsCount);
				if (host.PingStatistics)
				{
					host.LostPacketsStat = host.LostPacketsStat + 1;
					host.LostPacketsStatCount = host.LostPacketsStatCount + 1;
					host.ForStatistics.LostPackets = Convert.ToInt32(100 * host.LostPacketsStat / host.LostPacketsStatCount);
				}
				// Same countdown as for a failed status, but the alarm message is taken from the
				// exception.
				if (!host.AlarmFlag)
				{
					host.numtriesalarmon--;
					if (host.numtriesalarmon <= 0)
					{
						// The inner exception's message is preferred, because it usually carries
						// the underlying network error; otherwise the exception's own message is
						// used.
						if (ex.InnerException != null)
						{
							ErrorMessageText = ex.InnerException.Message.ToString();
							host.ForResultTable.LastPingStatus = ex.InnerException.Message.ToString();
							RaiseHostAlarm(host, ex.InnerException.Message.ToString());
						}
						else if (ex.Message != null)
						{
							ErrorMessageText = ex.Message;
							host.ForResultTable.LastPingStatus = ex.Message;
							RaiseHostAlarm(host, ex.Message);
						}
						else
						{
							ErrorMessageText = "Unknown problem";
							host.ForResultTable.LastPingStatus = "Unknown problem";
							RaiseHostAlarm(host, "Unknown problem");
						}
					}
					else
					{
						Thread.Sleep(1000);
						this.PingHost(hostObject);
					}
				}
				// Same delayed, one-time notification logic as the other branches, with
				// ErrorMessageText as the description.
				if (host.AlarmFlag && !host.IsAlarmOnNotificationsSended)
				{
					if (host.PrevDur.TotalSeconds > Convert.ToDouble(host.AlarmOnNotificationsDelay) * 60 ||
						Convert.ToDouble(host.AlarmOnNotificationsDelay) == 0)
					{
						host.IsAlarmOnNotificationsSended = true;
						host.ForResultTable.AlarmStatus = GetHostAlarmOnStatus(host);
						if (host.AlarmOnNotification.Email || host.AlarmOnNotification.Network || host.AlarmOnNotification.Sms)
						{
							DataRow drl = serviceSettings.Tables[0].Rows.Find("Language");
							string LanguageString = drl["Value"].ToString();
							bool isRecepientsEmailNecessary = false;
							bool isRecepientsNetworkNecessary = false;
							bool isRecepientsSmsNecessary = false;
							bool isAlarmRecepientsEmailNecessary = false;
							bool isAlarmRecepientsNetworkNecessary = false;
							bool isAlarmRecepientsSmsNecessary = false;
							if (host.AlarmOnNotification.Email)
							{
								if (host.ListTypeOfEmailRecepients == 1 || host.ListTypeOfEmailRecepients == 2)
									isRecepientsEmailNecessary = true;
							}
							if (host.AlarmOnNotification.Network)
							{
								if (host.ListTypeOfNetworkRecepients == 1 || host.ListTypeOfNetworkRecepients == 2)
									isRecepientsNetworkNecessary = true;
							}
							if (host.AlarmOnNotification.Sms)
							{
								if (host.ListTypeOfSmsRecepients == 1 || host.ListTypeOfSmsRecepients == 2)
									isRecepientsSmsNecessary = true;
							}
							if (host.AlarmOnNotification.Email)
							{
								if (host.ListTypeOfEmailRecepients == 2 || host.ListTypeOfEmailRecepients == 3)
									isAlarmRecepientsEmailNecessary = true;
							}
							if (host.AlarmOnNotification.Network)
							{
								if (host.ListTypeOfNetworkRecepients == 2 || host.ListTypeOfNetworkRecepients == 3)
									isAlarmRecepientsNetworkNecessary = true;
							}
							if (host.AlarmOnNotification.Sms)
							{
								if (host.ListTypeOfSmsRecepients == 2 || host.ListTypeOfSmsRecepients == 3)
									isAlarmRecepientsSmsNecessary = true;
							}
							if (isRecepientsEmailNecessary || isRecepientsNetworkNecessary || isRecepientsSmsNecessary)
							{
								lock (alarmEvents)
								{
									DataRow dr = alarmEvents.NewRow();
									dr["Date"] = host.AlarmDateTime.ToShortDateString();
									dr["Time"] = host.AlarmDateTime.ToLongTimeString();
									dr["HostName"] = host.Name;
									dr["GroupName"] = "";
									dr["IP"] = host.IpAddress;
									dr["Event"] = reportData.Tables[LanguageString].Rows[0]["EventAlarmOn"].ToString();
									dr["Event_Type"] = "AlarmOn";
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
									dr["HostName"] = host.Name;
									dr["GroupName"] = "";
									dr["IP"] = host.IpAddress;
									dr["Event"] = reportData.Tables[LanguageString].Rows[0]["EventAlarmOn"].ToString();
									dr["Event_Type"] = "AlarmOn";
									dr["Description"] = ErrorMessageText;
									dr["SendEmail"] = isAlarmRecepientsEmailNecessary;
									dr["SendNetwork"] = isAlarmRecepientsNetworkNecessary;
									dr["SendSms"] = isAlarmRecepientsSmsNecessary;
									dr["LocalEmailList"] = host.LocalListEmailRecepients;
									dr["LocalNetworkList"] = host.LocalListNetworkRecepients;
									dr["LocalSmsList"] = host.LocalListSmsRecepients;
									alarmLogTable.Rows.Add(dr);
									alarmLogTable.AcceptChanges();
								}
							}
						}
					}
				}
				if (host.PingLog)
				{
					lock (pingLogTable)
					{
						DataRow drp = pingLogTable.NewRow();
						drp["LogType"] = "PingLog";
						drp["HostID"] = host.ID;
						drp["DateTimeString"] = System.DateTime.Now.Year.ToString("D4") + 
													System.DateTime.Now.Month.ToString("D2") +
													System.DateTime.Now.Day.ToString("D2");
						drp["DateTime"] = System.DateTime.Now.ToBinary();
						// The ping log stores the error message in PingResponse, chosen in the
						// same order as for the alarm text, inner exception first.
						drp["PingResponse"] = ex.InnerException != null ? ex.InnerException.Message.ToString() : ex.Message;
						drp["PingSuccess"] = "false";
						pingLogTable.Rows.Add(drp);
						pingLogTable.AcceptChanges();
					}
				}
				// Cleared here as well, so the flag is reset even when the send or the processing
				// after it threw.
				host.Pinging = false;
			}
		}
	}
}
