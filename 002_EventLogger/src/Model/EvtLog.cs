/*
 * Holds one event log entry as it is written to the EventLog table. MainWindow fills it from an
 * IPMI entry and passes it to InsertEventLogs, which copies every field except EventID.
 */
using System;


namespace EventLogger.Model
{
    public class EvtLog
    {
        /// <summary>
        /// Not set or written by the shown code.
        /// </summary>
        private int _eventId;
        private string _ipaddress;
        /// <summary>
        /// A code from GetSensorType: 1, 2, 4, or 0 for any other sensor name.
        /// </summary>
        private int _sensortype;
        private string _sensorName;
        /// <summary>
        /// The device's own time for the entry, converted from the IPMI entry's value.
        /// </summary>
        private DateTime _timestamp;
        /// <summary>
        /// Holds the entry's event type text.
        /// </summary>
        private string _description;
        public int EventID
        {
            get
            {
                return _eventId;
            }
            set
            {
                _eventId = value;
            }
        }

        public string IPAddress
        {
            get 
            {
                return _ipaddress;
            }
            set
            {
                _ipaddress = value;            
            }
        }

        public int SensorType
        {
            get 
            {
                return _sensortype;
            }
            set
            {
                _sensortype = value;
            }
        }

        public string SensorName
        {
            get 
            {
                return _sensorName;
            }
            set
            {
                _sensorName = value;
            }
        }

        public string Description
        {
            get 
            {
                return _description;
            }
            set
            {
                _description = value;            
            }
        }

        public DateTime TimeStamp
        {
            get 
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;
            }
        }
    }
}
