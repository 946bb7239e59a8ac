namespace Models
{
    /// <summary>
    /// Sensor record holding raw bytes, formatted strings and conversion factors side by side; the
    /// strings are not computed from the bytes here.
    /// </summary>
    public class SensorRecords
    {
        public int SensorNumber
        {
            get;
            set;
        }
        public int SensorType
        {
            get;
            set;
        }
        /// <summary>
        /// Reading, Maximum and Minimum are single raw bytes (0 to 255) before any conversion
        /// through M, B and the exponents.
        /// </summary>
        public byte Reading
        {
            get;
            set;
        }
        public byte Maximum
        {
            get;
            set;
        }
        public byte Minimum
        {
            get;
            set;
        }
        public string valueString
        {
            get;
            set;
        }
        public string MaxString
        {
            get;
            set;
        }
        public string MinString
        {
            get;
            set;
        }
        /// <summary>
        /// Threshold values as text here, whereas SensorReading keeps bool flags under the same
        /// names.
        /// </summary>
        public string LNR
        {
            get;
            set;
        }
        public string LC
        {
            get;
            set;
        }
        public string LNC
        {
            get;
            set;
        }
        public string UNC
        {
            get;
            set;
        }
        public string UC
        {
            get;
            set;
        }
        public string UNR
        {
            get;
            set;
        }
        public string SensorName
        {
            get;
            set;
        }
        public byte UpperLimit
        {
            get;
            set;
        }
        public byte LowerLimit
        {
            get;
            set;
        }
        public int Linearization
        {
            get;
            set;
        }
        /// <summary>
        /// The conversion factors M, B, RExp and BExp are plain ints; this class applies no formula
        /// to them.
        /// </summary>
        public int M
        {
            get;
            set;
        }
        public int B
        {
            get;
            set;
        }
        public int RExp
        {
            get;
            set;
        }
        public int BExp
        {
            get;
            set;
        }

        /// <summary>
        /// RecordID sits apart from SensorNumber, so two records can share a sensor number.
        /// </summary>
        public int RecordID
        {
            get;
            set;
        }


    }
}
