using System.Collections.Generic;
using Models;

namespace IPMICore
{
    /// <summary>
    /// One device's IPMI session: owns the SessionManager and the command classes, and turns their
    /// results into the Models classes.
    /// </summary>
    public class IPMISession : IIPMISession
    {
        /// <summary>
        /// Every command object sends through this one manager and shares its login state.
        /// </summary>
        private SessionManager _sessionManager = new SessionManager();
        private Commands.DeviceCommands _deviceCommands;
        private Commands.PowerControlCommands _powerCommands;
        private Commands.SensorCommands _sensorCommands;
        private Commands.UserMgmtCommands _userCommands;
        private Commands.EventLogCommands _eventLogCommands;
        private Commands.FRUCommands _fruCommands;
        private Commands.LANCommands _lanCommands;
        private Commands.PEFCommands _pefCommands;

        /// <summary>
        /// This must run before any other call, since the command fields stay null until then.
        /// </summary>
        public void Initilize(string IPAddress)
        {
            _sessionManager.InitSessionManager(IPAddress);
            _deviceCommands = new Commands.DeviceCommands(_sessionManager);
            _powerCommands = new Commands.PowerControlCommands(_sessionManager);
            _sensorCommands = new Commands.SensorCommands(_sessionManager);
            _userCommands = new Commands.UserMgmtCommands(_sessionManager);
            _eventLogCommands = new Commands.EventLogCommands(_sessionManager);
            _fruCommands = new Commands.FRUCommands(_sessionManager);
            _lanCommands = new Commands.LANCommands(_sessionManager);
            _pefCommands = new Commands.PEFCommands(_sessionManager);
        }

        public bool Login(string username, string password)
        {
            return _sessionManager.Login(username, password);
        }

        public void LogOut()
        {
            _sessionManager.Logout();
        }

        /// <summary>
        /// Returns true when the session is no longer valid.
        /// </summary>
        public bool IsSessionTimeOut()
        {
            return _sessionManager.IsSessionInValid();
        }

        public DeviceVerInfo GetDeviceVersionInfo()
        {
            Models.DeviceVersionInfo info = _deviceCommands.GetDeviceInfoCommand();
            if (info == null)
                return null;
            DeviceVerInfo verInfo = new DeviceVerInfo();
            // Major firmware revision in bits 0-6, minor as two BCD digits.
            verInfo.FirmwareVersion = (info.firmwareRevision1 & 0x7F) + "." + info.firmwareRevision2.ToString("X2");
            verInfo.IPMIVersion = Utils.ConversionUtils.VersionText(info.IPMIVersion);
            return verInfo;
        }

        public SystemPowerInfo GetPowerInfo()
        {
            SystemPowerInfo powerInfo = new SystemPowerInfo();
            // The on/off state is set even when the ACPI request fails.
            powerInfo.PowerOnOff = _powerCommands.GetChassisPowerInfo();
            // Devices that do not answer Get ACPI Power State leave the state texts null.
            Models.ACPIInfo acpi = _powerCommands.GetACPIPowerState();
            if (acpi != null)
            {
                powerInfo.SystemPower = acpi.getSystemStateInfo();
                powerInfo.StateDescription = acpi.getSystemStateDescription();
                powerInfo.DeviceState = acpi.getDeviceStateInfo();
            }
            return powerInfo;
        }

        public FRUInfo GetFRUInfo()
        {
            return _fruCommands.GetFRUInfo();
        }

        public EventLogInfo GetEventLogInfo()
        {
            return _eventLogCommands.GetEventLogInfo();
        }

        public List<EventLog> GetEvents(int Start, int End, int TotalEntries)
        {
            // The walk ends at End, or at the log's last record, so TotalEntries is not needed.
            return _eventLogCommands.GetEvents(Start, End);
        }

        public bool ClearAllEventLogs()
        {
            return _eventLogCommands.ClearAllEventLogs();
        }

        public List<SensorRecords> GetSensorRecords()
        {
            return _sensorCommands.GetSensorRecords();
        }

        public SensorReading GetSensorReading(SensorRecords record)
        {
            return _sensorCommands.GetSensorReading(record);
        }

        public List<User> GetUsers()
        {
            return _userCommands.GetUsers();
        }

        // The calls by name and the new-ID choice read the user cache, so it is filled first.
        public bool NewUser(string username, string password, byte privilege)
        {
            _userCommands.GetInternalUsers();
            return _userCommands.NewUser(username, password, privilege);
        }

        public int DeleteUser(string username)
        {
            _userCommands.GetInternalUsers();
            return _userCommands.DeleteUser(username);
        }

        public bool ChangePassword(string username, string password)
        {
            _userCommands.GetInternalUsers();
            return _userCommands.ChangePassword(username, password);
        }

        public bool UpdatePrivilege(string username, byte Privilege)
        {
            _userCommands.GetInternalUsers();
            return _userCommands.UpdatePrivilege(username, Privilege);
        }

        public LANInfo GetLanInfo()
        {
            return _lanCommands.GetLanInfo();
        }

        public bool SetLanInfo(LANInfo laninfo)
        {
            return _lanCommands.SetLanInfo(laninfo);
        }

        public bool ColdReset()
        {
            return _powerCommands.ColdReset();
        }

        public bool WarmReset()
        {
            return _powerCommands.WarmReset();
        }

        public bool PowerDown()
        {
            return _powerCommands.sendPowerDown();
        }

        public bool PowerUp()
        {
            return _powerCommands.sendPowerUp();
        }

        public bool PowerCycle()
        {
            return _powerCommands.sendPowerCycle();
        }

        public PEFInfo GetPEFInfo()
        {
            return _pefCommands.GetPEFInfo();
        }

        public List<EventFilter> GetEventFilters()
        {
            return _pefCommands.GetEventFilters();
        }

        public List<AlertPolicy> GetAlertPolicy()
        {
            return _pefCommands.GetAlertPolicy();
        }

        public List<LANDestinationInfo> GetLANDestinationInfo()
        {
            return _lanCommands.GetLANDestinationInfo();
        }

        public int GetNumberOfAlertPolicies()
        {
            return _pefCommands.GetNumberOfAlertPolicies();
        }

        public int GetNumberOfLANDestinations()
        {
            return _lanCommands.GetNumberOfLANDestinations();
        }

        public bool SetEventFilter(EventFilter filter)
        {
            return _pefCommands.SetEventFilter(filter);
        }

        public bool SetAlertPolicy(AlertPolicy policy)
        {
            return _pefCommands.SetAlertPolicy(policy);
        }

        /// <summary>
        /// channelNo applies only to this write. GetLANDestinationInfo reads channel 1.
        /// </summary>
        public bool SetLANDestinationInfo(byte channelNo, LANDestinationInfo lanDestInfo)
        {
            return _lanCommands.SetLANDestinationInfo(channelNo, lanDestInfo);
        }
    }
}
