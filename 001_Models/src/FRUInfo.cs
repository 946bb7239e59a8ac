namespace Models
{
    /// <summary>
    /// Board, product and chassis inventory text fields; each one is null until set, so display
    /// code must handle a missing field.
    /// </summary>
    public class FRUInfo
    {
        private string _boardManufacturer;
        private string _boardName;
        private string _boardSerial;
        private string _boardPartNumber;

        private string _productManufacturer;
        private string _productName;
        private string _productSerial;
        /// <summary>
        /// The field names are misspelled but private; the public property names are the ones
        /// callers bind to.
        /// </summary>
        private string _prodcutModelNumber;
        private string _prodcutVersion;

        private string _chassisVersion;
        /// <summary>
        /// Chassis type is kept as text, not as a numeric code.
        /// </summary>
        private string _chassisType;
        private string _chassisSerial;
        private string _chassisPartNumber;

        public string BoardManufacturer
        {
            set { _boardManufacturer = value; }
            get { return _boardManufacturer; }
        }
        public string BoardName
        {
            set { _boardName = value; }
            get { return _boardName; }
        }
        public string BoardSerial
        {
            set { _boardSerial = value; }
            get { return _boardSerial; }
        }
        public string BoardPartNumber
        {
            set { _boardPartNumber = value; }
            get { return _boardPartNumber; }
        }

        public string ProductManufacturer
        {
            set { _productManufacturer = value; }
            get { return _productManufacturer; }
        }
        public string ProductName
        {
            set { _productName = value; }
            get { return _productName; }
        }
        public string ProductSerial
        {
            set { _productSerial = value; }
            get { return _productSerial; }
        }
        public string ProductModelNumber
        {
            set { _prodcutModelNumber = value; }
            get { return _prodcutModelNumber; }
        }
        public string ProductVersion
        {
            set { _prodcutVersion = value; }
            get { return _prodcutVersion; }
        }

        public string ChassisVersion
        {
            set { _chassisVersion = value; }
            get { return _chassisVersion; }
        }
        public string ChassisType
        {
            set { _chassisType = value; }
            get { return _chassisType; }
        }
        public string ChassisSerial
        {
            set { _chassisSerial = value; }
            get { return _chassisSerial; }
        }
        public string ChassisPartNumber
        {
            set { _chassisPartNumber = value; }
            get { return _chassisPartNumber; }
        }

    }
}
