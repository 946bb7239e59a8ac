using System;

namespace IPMICore.Commands
{
    class PowerControlCommands
    {
        private SessionManager _sessionManager;

        public PowerControlCommands(SessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        public IPMICore.Models.ACPIInfo GetACPIPowerState()
        {
            IPMICore.Models.ACPIInfo acpi = null;

            this._sessionManager._protocolManager.InitFrame();

            if (this._sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, 
                GlobalDefine.GET_ACPI_POWER_STATE, GlobalDefine.RQSA))
            {
                acpi = IPMICore.Models.ACPIInfo.fromRaw(this._sessionManager._protocolManager.rmcpPlusPacket.retValue);
            }

            return acpi;
        }


        /// <summary>
        /// 获取机箱电源是否开启
        /// </summary>
        /// <returns></returns>
        public bool GetChassisPowerInfo()
        {
            // If the status command fails, data stays zero and this reports power off.
            bool retValue = false;
            byte[] data = new byte[4];
            GetChassisStatusCommmand(data);

            // Bit 0 of the first status byte is the power-on flag.
            retValue = IPMICore.Utils.ConversionUtils.IsBitSet(data[0], 0);

            return retValue;

        }

        /// <summary>
        /// 获取机箱状态指令
        /// </summary>
        /// <param name="data"></param>
        public bool GetChassisStatusCommmand(byte[] data)
        {
            bool retValue = false;
            this._sessionManager._protocolManager.InitFrame();
           
            if (this._sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.CHASSIS_REQUEST, 
               GlobalDefine.GET_CHASSIS_STATUS, GlobalDefine.RQSA))
            {
                byte[] ret = (byte[])this._sessionManager._protocolManager.rmcpPlusPacket.retValue[0];
                // The caller's buffer must hold at least as many bytes as the reply.
                System.Array.Copy(ret, 0, data, 0, ret.Length);
                retValue = true;
            }

            return retValue;
        }

        /// <summary>
        /// This function sends a power down command to the host machine.
        /// </summary>
        public bool sendPowerDown()
        {
            byte[] data = new byte[] { 0x00 };
            return this.sendCommand(GlobalDefine.CHASSIS_REQUEST, GlobalDefine.CHASSIS_CONTROL, data);
        }

        /// <summary>
        /// This function sends a power on command to the host machine.
        /// </summary>
        public bool sendPowerUp()
        {
            byte[] data = new byte[] { 0x01 };
            return this.sendCommand(GlobalDefine.CHASSIS_REQUEST, GlobalDefine.CHASSIS_CONTROL, data);
        }

        /// <summary>
        /// This function sends a power cycle command to the host machine.
        /// </summary>
        public bool sendPowerCycle()
        {
            byte[] data = new byte[] { 0x02 };
            return this.sendCommand(GlobalDefine.CHASSIS_REQUEST, GlobalDefine.CHASSIS_CONTROL, data);
        }

        /// <summary>
        /// This function sends a cold reset command.
        /// </summary>
        /// <returns></returns>
        public bool ColdReset()
        {

            // Resets use network function 0x18 with no data; host power actions use 0x00 with
            // command 0x02 and one control byte.
            return this.sendCommand(GlobalDefine.APP_REQUEST, GlobalDefine.COLD_RESET, null);
        }

        /// <summary>
        ///  This function sends a warm reset command.
        /// </summary>
        public bool WarmReset()
        {

            return this.sendCommand(GlobalDefine.APP_REQUEST, GlobalDefine.WARM_RESET, null);
        }


        /// <summary>
        ///  This function sends a softshutdown command(via ACPI) to the host machine.
        /// </summary>
        //0x05: Initiates a soft-shutdown of OS via ACPI by calling Diagnostic Interrupt (sleep button pseudo press).
        public bool sendSoftShutdown()
        {
            
            byte[] data = new byte[] { 0x05 };
            return this.sendCommand(GlobalDefine.CHASSIS_REQUEST, GlobalDefine.CHASSIS_CONTROL, data);
        }


        /// <summary>
        ///  This function sends a hardreset command to the host machine.
        /// </summary>
        /*Possible settings
        0x00: Power down
            0x01: Power up
            0x02: Power cycle
            0x03: Hard reset
            0x05: Initiates a soft-shutdown of OS via ACPI by calling Diagnostic Interrupt (sleep button pseudo press).
        */
        public bool sendHardReset()
        {
            byte[] data = new byte[] { 0x03 };
            return this.sendCommand(GlobalDefine.CHASSIS_REQUEST, GlobalDefine.CHASSIS_CONTROL, data);
        }

        /// <summary>
        /// 发送机箱命令，执行相关的动作
        /// </summary>
        /// <param name="netFn"></param>
        /// <param name="appCommand"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool sendCommand(byte netFn, byte appCommand, byte[] param)
        {
            bool bRetVal = false;
            this._sessionManager._protocolManager.InitFrame();

            if (param != null)
            {
                this._sessionManager._protocolManager.AddParameter(param);
            }

            if (this._sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, netFn ,
                    appCommand, GlobalDefine.RQSA))
            {

                bRetVal = true;
            }

            return bRetVal;

        }
    }

}
