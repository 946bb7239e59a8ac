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
        private Commands.LANCommands _lanCommands;
        private Commands.PEFCommands _pefCommands;

        public void Initilize(string IPAddress)
        {
            _sessionManager.InitSessionManager(IPAddress);
            _deviceCommands = new Commands.DeviceCommands(_sessionManager);
            _powerCommands = new Commands.PowerControlCommands(_sessionManager);
            _sensorCommands = new Commands.SensorCommands(_sessionManager);
            _userCommands = new Commands.UserMgmtCommands(_sessionManager);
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
        public FRUInfo GetFRUInfo() { throw new NotImplementedException(); }
        public EventLogInfo GetEventLogInfo() { throw new NotImplementedException(); }
        public List<EventLog> GetEvents(int Start, int End, int TotalEntries) { throw new NotImplementedException(); }
        public bool ClearAllEventLogs() { throw new NotImplementedException(); }
        public List<SensorRecords> GetSensorRecords() { throw new NotImplementedException(); }
        public SensorReading GetSensorReading(SensorRecords record) { throw new NotImplementedException(); }
        public List<User> GetUsers() { throw new NotImplementedException(); }
        public bool NewUser(string username, string password, byte privilege) { throw new NotImplementedException(); }
        public int DeleteUser(string username) { throw new NotImplementedException(); }
        public bool ChangePassword(string username, string password) { throw new NotImplementedException(); }
        public bool UpdatePrivilege(string username, byte Privilege) { throw new NotImplementedException(); }
        public LANInfo GetLanInfo() { return _lanCommands.GetLanInfo(); }
        public bool SetLanInfo(LANInfo laninfo) { return _lanCommands.SetLanInfo(laninfo); }
        public bool ColdReset() { throw new NotImplementedException(); }
        public bool WarmReset() { throw new NotImplementedException(); }
        public bool PowerDown() { throw new NotImplementedException(); }
        public bool PowerUp() { throw new NotImplementedException(); }
        public bool PowerCycle() { throw new NotImplementedException(); }
        public PEFInfo GetPEFInfo() { return _pefCommands.GetPEFInfo(); }
        public List<EventFilter> GetEventFilters() { return _pefCommands.GetEventFilters(); }
        public List<AlertPolicy> GetAlertPolicy() { return _pefCommands.GetAlertPolicy(); }
        public List<LANDestinationInfo> GetLANDestinationInfo() { return _lanCommands.GetLANDestinationInfo(); }
        public int GetNumberOfAlertPolicies() { return _pefCommands.GetNumberOfAlertPolicies(); }
        public int GetNumberOfLANDestinations() { return _lanCommands.GetNumberOfLANDestinations(); }
        public bool SetEventFilter(EventFilter filter) { return _pefCommands.SetEventFilter(filter); }
        public bool SetAlertPolicy(AlertPolicy policy) { return _pefCommands.SetAlertPolicy(policy); }
        public bool SetLANDestinationInfo(byte channelNo, LANDestinationInfo lanDestInfo) { return _lanCommands.SetLANDestinationInfo(channelNo, lanDestInfo); }
    }
}
