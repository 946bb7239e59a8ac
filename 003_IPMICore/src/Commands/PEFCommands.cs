using System;
using System.Collections.Generic;
using Models;

namespace IPMICore.Commands
{
    /// <summary>
    /// PEF capabilities, the event filter table (parameter 6) and the alert policy table
    /// (parameters 8 and 9). Entries the device answers with a non-zero completion code are left
    /// out of the lists.
    /// </summary>
    class PEFCommands
    {
        private SessionManager _sessionManager;
        private GlobalDefine gd = new GlobalDefine();

        public PEFCommands(SessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        public PEFInfo GetPEFInfo()
        {
            _sessionManager._protocolManager.InitFrame();
            if (!_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.SENSOR_EVENT_REQUEST, GlobalDefine.GET_PEF_CAPABILITIES, GlobalDefine.RQSA))
                return null;
            byte[] d = (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[0];
            PEFInfo info = new PEFInfo();
            // The action support bits are given as hex.
            info.PefVersion = Utils.ConversionUtils.VersionText(d[0]);
            info.ActionSup = d[1].ToString("X2");
            info.NumEvtFilter = d[2].ToString();
            return info;
        }

        /// <summary>
        /// Reads filters 1 to the count in the capabilities.
        /// </summary>
        public List<EventFilter> GetEventFilters()
        {
            PEFInfo pef = GetPEFInfo();
            return GetTable(6, pef == null ? 0 : int.Parse(pef.NumEvtFilter), d => new EventFilter
            {
                // d[0] is the revision, d[1] the filter number, then the 20 filter bytes.
                FilterNum = (byte)(d[1] & 0x7f),
                FilterCfg = (d[2] & 0x80) != 0,
                FilterAction = d[3], AlertPolicyNum = d[4], EvtSeverity = d[5],
                GenIdByte1 = d[6], GenIdByte2 = d[7],
                SensorType = d[8], SensorTypeDes = gd.getSensorType(d[8]), SensorNum = d[9], EvtTrigger = d[10],
                // Only the low byte of the two-byte event offset mask has a field.
                EvtData1OffsetMask = d[11], EvtData1AndMask = d[13], EvtData1Compare1 = d[14], EvtData1Compare2 = d[15],
                EvtData2AndMask = d[16], EvtData2Compare1 = d[17], EvtData2Compare2 = d[18],
                EvtData3AndMask = d[19], EvtData3Compare1 = d[20], EvtData3Compare2 = d[21]
            });
        }

        /// <summary>
        /// FilterCfg sets the enable bit of a software-configurable filter; the high byte of the
        /// event offset mask is written as 0.
        /// </summary>
        public bool SetEventFilter(EventFilter f)
        {
            byte[] data = { f.FilterNum, (byte)(f.FilterCfg ? 0x80 : 0x00), f.FilterAction, f.AlertPolicyNum,
                f.EvtSeverity, f.GenIdByte1, f.GenIdByte2, f.SensorType, f.SensorNum, f.EvtTrigger,
                f.EvtData1OffsetMask, 0x00, f.EvtData1AndMask, f.EvtData1Compare1, f.EvtData1Compare2,
                f.EvtData2AndMask, f.EvtData2Compare1, f.EvtData2Compare2,
                f.EvtData3AndMask, f.EvtData3Compare1, f.EvtData3Compare2 };
            return SetPefConfig(6, data);
        }

        /// <summary>
        /// Parameter 8; 0 when the device does not answer it.
        /// </summary>
        public int GetNumberOfAlertPolicies()
        {
            byte[] d = GetPefConfig(8, 0);
            return d == null ? 0 : d[1] & 0x7f;
        }

        public List<AlertPolicy> GetAlertPolicy()
        {
            return GetTable(9, GetNumberOfAlertPolicies(), d => new AlertPolicy
            {
                // d[0] is the revision, d[1] the entry number, then the three policy bytes.
                EntryNum = (byte)(d[1] & 0x7f),
                PolicyNum = (byte)(d[2] >> 4),
                EnableFlag = (d[2] & 0x08) != 0,
                Policy = (byte)(d[2] & 0x07),
                Channel = (byte)(d[3] >> 4),
                DestSel = (byte)(d[3] & 0x0f),
                AlertEnableEventspecific = (d[4] & 0x80) != 0,
                AlertStrKey = (byte)(d[4] & 0x7f)
            });
        }

        public bool SetAlertPolicy(AlertPolicy p)
        {
            byte[] data = { p.EntryNum, (byte)((p.PolicyNum << 4) | (p.EnableFlag ? 0x08 : 0) | (p.Policy & 0x07)),
                (byte)((p.Channel << 4) | (p.DestSel & 0x0f)),
                (byte)((p.AlertEnableEventspecific ? 0x80 : 0) | (p.AlertStrKey & 0x7f)) };
            return SetPefConfig(9, data);
        }

        /// <summary>
        /// Entries 1 to count of a table parameter, leaving out those the device refuses.
        /// </summary>
        private List<T> GetTable<T>(byte parameter, int count, Func<byte[], T> parse)
        {
            List<T> list = new List<T>();
            for (byte i = 1; i <= count; i++)
            {
                byte[] d = GetPefConfig(parameter, i);
                if (d != null)
                    list.Add(parse(d));
            }
            return list;
        }

        /// <summary>
        /// Get PEF Configuration Parameters: the reply's data from the revision byte on, or null
        /// when the device answers with a non-zero completion code.
        /// </summary>
        private byte[] GetPefConfig(byte parameter, byte setSelector)
        {
            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(new byte[] { parameter, setSelector, 0x00 });
            if (!_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.SENSOR_EVENT_REQUEST, GlobalDefine.GET_PEF_CONFIGURATION_PARAMETERS, GlobalDefine.RQSA))
                return null;
            return (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[0];
        }

        private bool SetPefConfig(byte parameter, byte[] data)
        {
            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(new byte[] { parameter });
            _sessionManager._protocolManager.AddParameter(data);
            return _sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.SENSOR_EVENT_REQUEST, GlobalDefine.SET_PEF_CONFIGURATION_PARAMETERS, GlobalDefine.RQSA);
        }
    }
}
