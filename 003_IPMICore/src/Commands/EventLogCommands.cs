using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using IPMICore.Utils;
using Models;

namespace IPMICore.Commands
{
    /// <summary>
    /// System event log (SEL) commands of the storage network function.
    /// </summary>
    class EventLogCommands
    {
        SessionManager _sessionManager;
        private GlobalDefine gd = new GlobalDefine();

        public EventLogCommands(SessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        // Get SEL Info; null when the command fails.
        public EventLogInfo GetEventLogInfo()
        {
            EventLogInfo info = null;
            _sessionManager._protocolManager.InitFrame();
            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.STORAGE_REQUEST, GlobalDefine.GET_SEL_INFO, GlobalDefine.RQSA))
            {
                ArrayList ret = _sessionManager._protocolManager.rmcpPlusPacket.retValue;
                byte version = ((byte[])ret[0])[0];
                info = new EventLogInfo();
                info.SELVersion = ConversionUtils.VersionText(version);
                info.TotalEntries = ConversionUtils.ByteToInt((byte[])ret[1], 0, 2).ToString();
                info.FreeSpace = ConversionUtils.ByteToInt((byte[])ret[2], 0, 2).ToString();
                info.REA = ToDateText((byte[])ret[3], 0);
                info.REE = ToDateText((byte[])ret[4], 0);
            }
            return info;
        }

        // Walks the SEL from its first record and returns the entries with index Start up to, not
        // including, End. The walk stops early at the last record or when a read fails.
        public List<EventLog> GetEvents(int Start, int End)
        {
            List<EventLog> events = new List<EventLog>();
            // Reservation ID 0, record ID 0 (the first record), offset 0, 0xFF reads the whole record.
            byte[] request = new byte[] { 0, 0, 0, 0, 0, 0xFF };
            for (int i = 0; i < End; i++)
            {
                _sessionManager._protocolManager.InitFrame();
                _sessionManager._protocolManager.AddParameter(request);
                if (!_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.STORAGE_REQUEST, GlobalDefine.GET_SEL, GlobalDefine.RQSA))
                    break;
                ArrayList ret = _sessionManager._protocolManager.rmcpPlusPacket.retValue;
                byte[] next = (byte[])ret[0];
                byte[] record = (byte[])ret[1];
                if (i >= Start)
                {
                    EventLog log = new EventLog();
                    log.EventID = ConversionUtils.ByteToInt(record, 0, 2).ToString();
                    log.Type = record[2].ToString();
                    log.TimeStamp = ToDateText(record, 3);
                    log.SensorType = gd.getSensorType(record[10]);
                    log.Sensor = record[11].ToString();
                    log.EventType = gd.getEventType(record[12], record[10], record[13], record[14], record[15]);
                    events.Add(log);
                }
                // Next record ID 0xFFFF: this was the last record.
                if (next[0] == 0xFF && next[1] == 0xFF)
                    break;
                request[2] = next[0];
                request[3] = next[1];
            }
            return events;
        }

        // Reserve SEL, then Clear SEL; true when the reply reports the erasure completed.
        public bool ClearAllEventLogs()
        {
            _sessionManager._protocolManager.InitFrame();
            if (!_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.STORAGE_REQUEST, GlobalDefine.RESERVE_SEL_REPOSITORY, GlobalDefine.RQSA))
                return false;
            byte[] reservation = (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[0];

            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(reservation);
            _sessionManager._protocolManager.AddParameter(new byte[] { (byte)'C', (byte)'L', (byte)'R', 0xAA });  // 0xAA: initiate erase
            if (!_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.STORAGE_REQUEST, GlobalDefine.CLEAR_SEL, GlobalDefine.RQSA))
                return false;
            // Bits 0-3 of the reply are the erasure progress: 1 is completed, 0 in progress.
            return (((byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[0])[0] & 0x0F) == 1;
        }

        // IPMI times are seconds since 1970-01-01. The text is culture-independent, and
        // Convert.ToDateTime reads it back under any culture.
        private static string ToDateText(byte[] data, int offset)
        {
            uint seconds = (uint)ConversionUtils.ByteToInt(data, offset, 4);
            return new DateTime(1970, 1, 1).AddSeconds(seconds).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
