namespace Models
{
    /// <summary>
    /// Live reading for one sensor; each threshold flag is a separate bool, and several can be true
    /// at once.
    /// </summary>
    public class SensorReading
    {
        #region "SensorReading Model"
        public string SensorName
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
        /// Value and MaxValue are preformatted strings, not numbers, so comparing them gives text
        /// order.
        /// </summary>
        public string Value
        {
            get;
            set;
        }

        public string MaxValue
        {
            get;
            set;
        }


        public bool LNR
        {
            get;
            set;
        }


        public bool LC
        {
            get;
            set;
        }


        public bool LNC
        {
            get;
            set;
        }


        public bool UNC
        {
            get;
            set;
        }


        public bool UC
        {
            get;
            set;
        }


        public bool UNR
        {
            get;
            set;
        }
        public string CurrentStatus
        {
            get;
            set;
        }
        /// <summary>
        /// Lowercase name, unlike the other properties; any binding by name must match it exactly.
        /// </summary>
        public bool badhealth
        {
            get;
            set;
        }
        #endregion
    }
}
