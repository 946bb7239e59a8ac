namespace Models
{
    /// <summary>
    /// Power state as a bool plus free text; PowerOnOff and the strings are set independently and
    /// can disagree.
    /// </summary>
    public class SystemPowerInfo
    {
        private bool _powerOnOff;
        private string _systempower;
        private string _stateDes;
        private string _deviceState;

        public bool PowerOnOff
        {
            set { _powerOnOff = value; }
            get { return _powerOnOff; }
        }

        public string SystemPower
        {
            set { _systempower = value; }
            get { return _systempower; }
        }

        public string StateDescription
        {
            set { _stateDes = value; }
            get { return _stateDes; }
        }

        public string DeviceState
        {
            set { _deviceState = value; }
            get { return _deviceState; }
        }
    }
}
