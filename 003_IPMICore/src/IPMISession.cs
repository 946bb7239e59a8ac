using System;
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
        private SessionManager _sessionManager = new SessionManager();
        private Commands.DeviceCommands _deviceCommands;
        private Commands.PowerControlCommands _powerCommands;
        private Commands.SensorCommands _sensorCommands;
        private Commands.UserMgmtCommands _userCommands;
        private Commands.EventLogCommands _eventLogCommands;
        private Commands.FRUCommands _fruCommands;

        public void Initilize(string IPAddress)
        {
            _sessionManager.InitSessionManager(IPAddress);
            _deviceCommands = new Commands.DeviceCommands(_sessionManager);
            _powerCommands = new Commands.PowerControlCommands(_sessionManager);
            _sensorCommands = new Commands.SensorCommands(_sessionManager);
            _userCommands = new Commands.UserMgmtCommands(_sessionManager);
            _eventLogCommands = new Commands.EventLogCommands(_sessionManager);
            _fruCommands = new Commands.FRUCommands(_sessionManager);
        }

        public bool Login(string username, string password)
        {
            return _sessionManager.Login(username, password);
        }

        public void LogOut()
        {
            _sessionManager.Logout();
        }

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
            // Major firmware revision in bits 0-6, minor as two BCD digits; the IPMI version is
            // BCD with the major digit in the low nibble.
            verInfo.FirmwareVersion = (info.firmwareRevision1 & 0x7F) + "." + info.firmwareRevision2.ToString("X2");
            verInfo.IPMIVersion = (info.IPMIVersion & 0x0F) + "." + (info.IPMIVersion >> 4);
            return verInfo;
        }

        public SystemPowerInfo GetPowerInfo() { throw new NotImplementedException(); }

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

        public List<SensorRecords> GetSensorRecords() { throw new NotImplementedException(); }
        public SensorReading GetSensorReading(SensorRecords record) { throw new NotImplementedException(); }
        public List<User> GetUsers() { throw new NotImplementedException(); }
        public bool NewUser(string username, string password, byte privilege) { throw new NotImplementedException(); }
        public int DeleteUser(string username) { throw new NotImplementedException(); }
        public bool ChangePassword(string username, string password) { throw new NotImplementedException(); }
        public bool UpdatePrivilege(string username, byte Privilege) { throw new NotImplementedException(); }
        public LANInfo GetLanInfo() { throw new NotImplementedException(); }
        public bool SetLanInfo(LANInfo laninfo) { throw new NotImplementedException(); }
        public bool ColdReset() { throw new NotImplementedException(); }
        public bool WarmReset() { throw new NotImplementedException(); }
        public bool PowerDown() { throw new NotImplementedException(); }
        public bool PowerUp() { throw new NotImplementedException(); }
        public bool PowerCycle() { throw new NotImplementedException(); }
        public PEFInfo GetPEFInfo() { throw new NotImplementedException(); }
        public List<EventFilter> GetEventFilters() { throw new NotImplementedException(); }
        public List<AlertPolicy> GetAlertPolicy() { throw new NotImplementedException(); }
        public List<LANDestinationInfo> GetLANDestinationInfo() { throw new NotImplementedException(); }
        public int GetNumberOfAlertPolicies() { throw new NotImplementedException(); }
        public int GetNumberOfLANDestinations() { throw new NotImplementedException(); }
        public bool SetEventFilter(EventFilter filter) { throw new NotImplementedException(); }
        public bool SetAlertPolicy(AlertPolicy policy) { throw new NotImplementedException(); }
        public bool SetLANDestinationInfo(byte channelNo, LANDestinationInfo lanDestInfo) { throw new NotImplementedException(); }
    }
}
