namespace Models
{
    /// <summary>
    /// One event log row; every field, including the ID and timestamp, is a string, so sorting by
    /// these properties is text order, not numeric or chronological order.
    /// </summary>
    public class EventLog
    {
        private string _eventId;
        private string _type;
        private string _timeStamp;
        private string _sensorType;
        private string _sensor;
        private string _eventType;

        public string EventID
        {
            set { _eventId = value; }
            get { return _eventId; }
        }

        public string Type
        {
            set { _type = value; }
            get { return _type; }
        }

        public string TimeStamp
        {
            set { _timeStamp = value; }
            get { return _timeStamp; }
        }

        public string SensorType
        {
            set { _sensorType = value; }
            get { return _sensorType; }
        }

        public string Sensor
        {
            set { _sensor = value; }
            get { return _sensor; }
        }

        public string EventType
        {
            set { _eventType = value; }
            get { return _eventType; }
        }
    }
}
