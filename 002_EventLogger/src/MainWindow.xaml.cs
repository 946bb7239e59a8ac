/*
 * Polls devices once a minute for new system event log entries and copies them into the EventLogs
 * database. The window's load handler starts a DispatcherTimer; each tick reads the device list,
 * and for each device ProcessEventLogs logs into a new IPMI session, reads the log summary,
 * compares it with the stored SELInfo row, fetches entries from the last stored count onward,
 * inserts them one by one, and then writes the summary back. Ticks run on the dispatcher thread,
 * so one round is over before the next begins.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using EventLogger.DBHelper;

using System.Windows.Threading;

using IPMICore;

using EventLogger.Model;
using Models;

namespace EventLogger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Null until StartTimer runs and again after StopTimer.
        /// </summary>
        DispatcherTimer timer;
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The result of TestConnection is not used; the first tick comes one full interval after
        /// the timer starts.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DBFunctions.TestConnection();
            StartTimer();
        }

        private void StartTimer()
        {
            timer = new DispatcherTimer();
            // 60000 ms, one tick per minute.
            timer.Interval = TimeSpan.FromMilliseconds(60000);
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        public void StopTimer()
        {
            if (timer != null)
            {
                timer.Stop();
                // A fresh delegate still removes the handler, since delegates compare equal by
                // target and method.
                timer.Tick -= new EventHandler(timer_Tick);
                timer = null;
            }
        }

        /// <summary>
        /// An exception for one device is reported to the trace listeners and the round goes on with
        /// the next device; nothing escapes, so the timer keeps running.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Null covers both an empty device table and a read error; in either case nothing
                // is polled this tick.
                List<Device> allDevices = DBHelper.DBFunctions.GetAllDevices();

                if (allDevices != null)
                {
                    foreach (Device dev in allDevices)
                    {
                        try
                        {
                            ProcessEventLogs(dev);
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.TraceError("EventLogger: device {0}: {1}", dev.IPAddress, ex.Message);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void ProcessEventLogs(Device dev)
        {
            // Each device gets a new session on each tick.
            IIPMISession iSession = new IPMISession();
            iSession.Initilize(dev.IPAddress);

            // When login fails, nothing is read or written for this device.
            if (iSession.Login(dev.UserName, dev.Password))
            {
                // These baseline values stand when no summary is stored, so a new device is read
                // from record 0.
                int selInfoFreeSpace = 0, selInfoTotalRecords = 0;
                DateTime selInfoREA = DateTime.Now;

                int currentFreeSpace = 0, currentTotalRecords = 0;
                DateTime currentREA = DateTime.Now;

                EventLogInfo eventLogInfo = iSession.GetEventLogInfo();

                if (eventLogInfo != null)
                {
                    currentFreeSpace = Convert.ToInt32(eventLogInfo.FreeSpace);
                    currentTotalRecords = Convert.ToInt32(eventLogInfo.TotalEntries);
                    currentREA = Convert.ToDateTime(eventLogInfo.REA);
                }
                else
                {
                    // No log info this tick: the stored summary stays as it is, and the device is
                    // read again on the next tick.
                    return;
                }

                SELInfo selInfoDetails = DBFunctions.GetSELInfo(dev.IPAddress);

                // The new summary is written only after the new entries are stored, and counts only
                // the records stored, so entries that could not be read or stored are retried on
                // the next tick.
                SELInfo updateSelEventLog = null, insertNewSelEventLog = null;
                if (selInfoDetails != null)
                {
                    // The REA differs and the stored free space is 0: the baseline count is reset,
                    // so reading restarts at record 0. Example: stored 500 records, free space 0,
                    // new REA, device now has 20, so entries are read from 0 up to 20.
                    if (selInfoDetails.REA != currentREA && selInfoDetails.FreeSpace == 0)
                    {
                        selInfoFreeSpace = selInfoDetails.FreeSpace;
                        selInfoTotalRecords = 0;
                        selInfoREA = selInfoDetails.REA;
                    }
                    else
                    {
                        // The usual case: with 120 records stored and 130 on the device, the read
                        // starts at 120.
                        selInfoFreeSpace = selInfoDetails.FreeSpace;
                        selInfoTotalRecords = selInfoDetails.TotalRecords;
                        selInfoREA = selInfoDetails.REA;
                    }

                    updateSelEventLog = new SELInfo();
                    updateSelEventLog.IPAddress = dev.IPAddress;
                    updateSelEventLog.ID = selInfoDetails.ID;
                    updateSelEventLog.TotalRecords = currentTotalRecords;
                    updateSelEventLog.REA = currentREA;
                    updateSelEventLog.FreeSpace = currentFreeSpace;
                }
                else
                {
                    insertNewSelEventLog = new SELInfo();
                    insertNewSelEventLog.IPAddress = dev.IPAddress;
                    insertNewSelEventLog.TotalRecords = currentTotalRecords;
                    insertNewSelEventLog.REA = currentREA;
                    insertNewSelEventLog.FreeSpace = currentFreeSpace;
                }

                // Nothing is fetched when free space, count and REA all match the stored summary;
                // the summary is still written below.
                if (currentFreeSpace != selInfoFreeSpace || currentTotalRecords != selInfoTotalRecords || currentREA != selInfoREA)
                {

                    // Get the Event Logs                            

                    int startRecord = selInfoTotalRecords;

                    // The device now holds fewer records than stored, e.g. 50 against 200, so the
                    // read starts again at 0.
                    if (startRecord > currentTotalRecords)
                        startRecord = 0;

                    List<EventLog> eventLogList = iSession.GetEvents(startRecord, currentTotalRecords, currentTotalRecords);
                    // Counts up from the start index, so a start at 120 with 7 rows stored saves
                    // 127, and the next tick starts there.
                    int storedRecords = startRecord;

                    if (eventLogList != null)
                    {

                        foreach (EventLog log in eventLogList)
                        {
                            Model.EvtLog eventLog = new Model.EvtLog();

                            eventLog.IPAddress = dev.IPAddress;
                            eventLog.SensorType = GetSensorType(log.SensorType);
                            eventLog.SensorName = log.Sensor;
                            // A timestamp that cannot be converted throws out of this method; the
                            // summary below is then not written for this device.
                            eventLog.TimeStamp = Convert.ToDateTime(log.TimeStamp);
                            eventLog.Description = log.EventType;

                            // A failed insert returns false and ends the round here, so that entry
                            // and the ones after it are read again on the next tick.
                            if (!DBFunctions.InsertEventLogs(eventLog))
                                break;
                            storedRecords++;
                        }
                    }

                    (updateSelEventLog ?? insertNewSelEventLog).TotalRecords = storedRecords;
                }

                // Exactly one of the two objects is non-null, set by the branch above.
                if (updateSelEventLog != null)
                    DBFunctions.UpdateSELInfo(updateSelEventLog);
                else
                    DBFunctions.InsertSELInfo(insertNewSelEventLog);
            }
        }

        /// <summary>
        /// Maps sensor names to codes: Temperature 1, Voltage 2, Fan 4; any other name, null
        /// included, gives 0.
        /// </summary>
        private int GetSensorType(string sensorType)
        {
            int curSensorType = 0;
            switch (sensorType)
            {
                case "Temperature":
                    curSensorType = 1;
                    break;
                case "Voltage":
                    curSensorType = 2;                    
                    break;
                case "Fan":
                    curSensorType = 4;                    
                    break;
                default:
                    break;
            }

            return curSensorType;
        }
    }
}
