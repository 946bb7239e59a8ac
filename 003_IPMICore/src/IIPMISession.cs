/*
 * Declares the operations of one remote management session: initialise it with an address, log in,
 * then read or change device versions, power state, FRU data, event logs, sensors, users, LAN
 * settings and platform event filtering. Most changes report only a bool, so the contract gives no
 * reason when one fails.
 */
using System.Collections.Generic;
using Models;

namespace IPMICore
{
    public interface IIPMISession
    {
        void Initilize(string IPAddress);
        bool Login(string username, string password);
        void LogOut();
        bool IsSessionTimeOut();

        DeviceVerInfo GetDeviceVersionInfo();
        SystemPowerInfo GetPowerInfo();
        FRUInfo GetFRUInfo();
        EventLogInfo GetEventLogInfo();
        List<EventLog> GetEvents(int Start, int End, int TotalEntries);
        bool ClearAllEventLogs();

        List<SensorRecords> GetSensorRecords();
        /// <summary>
        /// Takes one record of the kind GetSensorRecords returns, so a full scan makes one call per
        /// record.
        /// </summary>
        SensorReading GetSensorReading(SensorRecords record);

        List<User> GetUsers();
        bool NewUser(string username, string password, byte privilege);
        /// <summary>
        /// Unlike the other user operations, this returns an int rather than a bool, so its result
        /// can carry more than success or failure.
        /// </summary>
        int DeleteUser(string username);
        bool ChangePassword(string username, string password);
        bool UpdatePrivilege(string username, byte Privilege);

        LANInfo GetLanInfo();
        bool SetLanInfo(LANInfo laninfo);

        bool ColdReset();
        bool WarmReset();
        bool PowerDown();
        bool PowerUp();
        bool PowerCycle();

        PEFInfo GetPEFInfo();
        List<EventFilter> GetEventFilters();
        List<AlertPolicy> GetAlertPolicy();
        List<LANDestinationInfo> GetLANDestinationInfo();

        int GetNumberOfAlertPolicies();
        int GetNumberOfLANDestinations();

        bool SetEventFilter(EventFilter filter);
        bool SetAlertPolicy(AlertPolicy policy);
        /// <summary>
        /// Unlike the other setters, this one needs a channel number along with the value.
        /// </summary>
        bool SetLANDestinationInfo(byte channelNo, LANDestinationInfo lanDestInfo);
    }
}
