/*
 * Holds one ACPI power state pair, a system state byte and a device state byte, and maps each to a
 * short label and a longer description. fromRaw builds an instance from a two-entry response.
 * Every lookup is a switch on the stored byte, with a fallback for codes outside the table. The
 * getters and setters read and write the same two bytes without range checks.
 */
using System;
using System.Linq;
using System.Collections;

namespace IPMICore.Models
{
    class ACPIInfo
    {
        /// <summary>
        /// Both states start at 0, so an instance made with new and never filled reads as "S0/G0"
        /// and "D0".
        /// </summary>
        byte systemState = 0;
        byte deviceState = 0;

        /**
         * Create an ACPIInfo instance from a raw data.
         * 
         * @param raw bytes received
         * 
         * @return ACPIInfo
         */
        public static ACPIInfo fromRaw(ArrayList raw)
        {
            // Exactly two entries are accepted, system state first and device state second. Any
            // other count, including an empty list, gives null rather than a partial object.
            if (raw.Count != 2)
            {
                return null;
            }

            ACPIInfo ret = new ACPIInfo();
            // Only the first byte of each entry is read. An entry that is not a byte[] throws
            // InvalidCastException, and an empty array throws IndexOutOfRangeException. For
            // example, entries {0x05} and {0x03} give systemState 5 and deviceState 3.
            ret.systemState = ((byte[])raw[0])[0];
            ret.deviceState = ((byte[])raw[1])[0];

            return ret;
        }

        /**
         * Retrieve The system state information.
         * 
         * @return String
         */
        public string getSystemStateInfo()
        {
            string info = "";
            // Codes 0 to 10, 32, 33 and 42 have labels. Any other value, such as 11 or 34, falls
            // to "undefined". For example, 5 gives "S5/G2" and 42 gives "unknown".
            switch (systemState)
            {
                case 0:
                    info = "S0/G0";
                    break;
                case 1:
                    info = "S1";
                    break;
                case 2:
                    info = "S2";
                    break;
                case 3:
                    info = "S3";
                    break;
                case 4:
                    info = "S4";
                    break;
                case 5:
                    info = "S5/G2";
                    break;
                case 6:
                    info = "S4/S5";
                    break;
                case 7:
                    info = "G3";
                    break;
                case 8:
                    info = "sleeping";
                    break;
                case 9:
                    info = "G1 sleeping";
                    break;
                case 10:
                    info = "override";
                    break;
                case 32:
                    info = "Legacy On";
                    break;
                case 33:
                    info = "Legacy Off";
                    break;
                case 42:
                    info = "unknown";
                    break;
                default:
                    info = "undefined";
                    break;
            }

            return info;
        }

        /**
         * Retrieve the description of system state..
         * 
         * @return String
         */
        public string getSystemStateDescription()
        {
            string info = "";
            // Uses the same code set as getSystemStateInfo, so a code with a label also has a
            // description. For example, 6 gives "S4/S5" there and "soft off, cannot differentiate
            // between S4 and S5" here.
            switch (systemState)
            {
                case 0:
                    info = "working";
                    break;
                case 1:
                    info = "hardware context maintained, typically equates to processor/chip set clocks stopped";
                    break;
                case 2:
                    info = "typically equates to stopped clocks with processor/cache context lost";
                    break;
                case 3:
                    info = "typically equates to \"suspend-to-RAM\"";
                    break;
                case 4:
                    info = "typically equates to \"suspend-to-disk\"";
                    break;
                case 5:
                    info = "soft off";
                    break;
                case 6:
                    info = "soft off, cannot differentiate between S4 and S5";
                    break;
                case 7:
                    info = "mechanical off";
                    break;
                case 8:
                    info = "sleeping - cannot differentiate between S1-S3";
                    break;
                case 9:
                    info = "sleeping - cannot differentiate between S1-S4";
                    break;
                case 10:
                    info = "S5 entered by override";
                    break;
                case 32:
                    info = "Legacy On (indicates On for system that don't support ACPI or have ACPI capabilities disabled)";
                    break;
                case 33:
                    info = "Legacy Soft-Off";
                    break;
                case 42:
                    info = "power state has not been initialized, or device lost track of power state";
                    break;
                default:
                    info = "undefined";
                    break;
            }

            return info;
        }

        /**
         * Retrieve the device state info.
         * 
         * @return String
         */
        public string getDeviceStateInfo()
        {
            string info = "";
            // Only D0 to D3 and the code 42 are named. Every other byte returns "undefined".
            switch (deviceState)
            {
                case 0:
                    info = "D0";
                    break;
                case 1:
                    info = "D1";
                    break;
                case 2:
                    info = "D2";
                    break;
                case 3:
                    info = "D3";
                    break;
                case 42:
                    info = "unknown";
                    break;
                default:
                    info = "undefined";
                    break;
            }

            return info;
        }

        /**
         * Retrieve the device state description.
         * 
         * @return String
         */
        public string getDeviceStateDescription()
        {
            string info = "";

            // Device states 0 to 3 return an empty string. Only 42 and out-of-table codes give
            // text, so a caller showing this value gets nothing for a normal D0 to D3 state.
            switch (deviceState)
            {
                case 0:
                    info = "";
                    break;
                case 1:
                    info = "";
                    break;
                case 2:
                    info = "";
                    break;
                case 3:
                    info = "";
                    break;
                case 42:
                    info = "power state has not been initialized, or device lost track of power state";
                    break;
                default:
                    info = "undefined";
                    break;
            }

            return info;
        }

        /**
         * Setter for 'deviceState'.
         * 
         * @param deviceState
         */
        public void setDeviceState(byte deviceState)
        {
            // Any byte is stored as given. A code outside the table later reads back as
            // "undefined" from the info and description methods.
            this.deviceState = deviceState;
        }

        /**
         * Setter for 'systemState'.
         * 
         * @param systemState
         */
        public void setSystemState(byte systemState)
        {
            // No range check here either. For example, 11 is kept but is reported as "undefined".
            this.systemState = systemState;
        }

        /**
         * Getter for 'deviceState'.
         * 
         * @return byte
         */
        public byte getDeviceState()
        {
            return deviceState;
        }

        /**
         * Getter for 'systemState'.
         * 
         * @return byte
         */
        public byte getSystemState()
        {
            return systemState;
        }
    }
}
