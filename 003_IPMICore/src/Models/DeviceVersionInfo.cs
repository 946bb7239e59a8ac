/*
 * Turns a list of byte arrays into named device version fields. fromRaw expects one byte[] per
 * field, in the order RMCP.ResolvePacket adds them for GET_DEVICE_ID: six single-byte fields, then
 * a 3-byte manufacturer ID, a 2-byte product ID and an optional 4-byte auxiliary revision. It
 * copies each array field into a new array of fixed size. The getters and setters then expose the
 * fields one by one.
 */
using System;
using System.Linq;
using System.Collections;
namespace IPMICore.Models
{
    /// <summary>
    /// Maintains device version information.
    /// </summary>
    class DeviceVersionInfo
    {
        public byte deviceID;

        public byte deviceRevision;

        public byte firmwareRevision1;

        public byte firmwareRevision2;

        public byte IPMIVersion;

        public byte additionalDeviceSupport;

        public byte[] manufacturerID;

        public byte[] productID;

        public byte[] auxiliaryFirmwareRevisionInfo;

        public byte[] raw;


        /**
        * @return DeviceVersionInfo object
        */
        public static DeviceVersionInfo fromRaw(ArrayList raw)
        {
            // Returns null rather than throwing. Fewer than 8 entries is rejected up front. Any
            // entry that is not a byte[], is null or empty, or is shorter than the bytes copied
            // from it raises an exception, and the catch below turns that into null.
            try
            {
                //response does not have enough data
                if (raw.Count < 8) return null;

                // rawPosition walks the list one entry per field, so the field order here must
                // match the order in which the entries were added.
                int rawPosition = 0;
                DeviceVersionInfo deviceVersion = new DeviceVersionInfo();

                //Device id
                deviceVersion.deviceID = ((byte[])raw[rawPosition])[0];
                rawPosition++;

                //Device revision
                deviceVersion.deviceRevision = ((byte[])raw[rawPosition])[0];
                rawPosition++;

                //Firmware revision 1
                deviceVersion.firmwareRevision1 = ((byte[])raw[rawPosition])[0];
                rawPosition++;

                //Firmware revision 2
                deviceVersion.firmwareRevision2 = ((byte[])raw[rawPosition])[0];
                rawPosition++;

                //IPMI Version
                deviceVersion.IPMIVersion = ((byte[])raw[rawPosition])[0];
                rawPosition++;

                //Additional device support
                deviceVersion.additionalDeviceSupport = ((byte[])raw[rawPosition])[0];
                rawPosition++;

                //Manufacturer ID
                deviceVersion.manufacturerID = new byte[3];
                // Only the first 3 bytes of this entry are taken. A longer entry is truncated, and
                // a shorter one makes Array.Copy throw into the catch.
                byte[] tmpArray = (byte[])raw[rawPosition];
                Array.Copy(tmpArray, 0, deviceVersion.manufacturerID, 0, 3);
                rawPosition++;

                //Product ID
                deviceVersion.productID = new byte[2];
                // Same rule as the manufacturer ID, with 2 bytes: extra bytes are ignored and
                // fewer bytes end in null.
                tmpArray = (byte[])raw[rawPosition];
                Array.Copy(tmpArray, 0, deviceVersion.productID, 0, 2);
                rawPosition++;

                //Auxiliary Firmware Revision Information - optional
                deviceVersion.auxiliaryFirmwareRevisionInfo = new byte[4];
                // The auxiliary array is always allocated, so with exactly 8 entries it stays as
                // four zero bytes rather than null. A ninth entry supplies it, read at rawPosition
                // 8.
                if (raw.Count > 8)
                {
                    tmpArray = (byte[])raw[rawPosition];
                    Array.Copy(tmpArray, 0, deviceVersion.auxiliaryFirmwareRevisionInfo, 0, 4);
                }

                return deviceVersion;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Array setters and getters share the caller's array reference without copying, so a
        /// change made through either side shows on the other.
        /// </summary>
        public void setDeviceID(byte deviceID) { this.deviceID = deviceID; }
        public void setDeviceRevision(byte deviceRevision) { this.deviceRevision = deviceRevision; }
        public void setFirmwareRevision1(byte firmwareRevision1) { this.firmwareRevision1 = firmwareRevision1; }
        public void setFirmwareRevision2(byte firmwareRevision2) { this.firmwareRevision2 = firmwareRevision2; }
        public void setAdditionalDeviceSupport(byte additionalDeviceSupport) { this.additionalDeviceSupport = additionalDeviceSupport; }
        public void setManufacturerID(byte[] manufacturerID) { this.manufacturerID = manufacturerID; }
        public void setProductID(byte[] productID) { this.productID = productID; }
        public void setAuxiliaryFirmwareRevisionInfo(byte[] auxiliaryFirmwareRevisionInfo) { this.auxiliaryFirmwareRevisionInfo = auxiliaryFirmwareRevisionInfo; }
        public void setIPMIVersion(byte IPMIVersion) { this.IPMIVersion = IPMIVersion; }

        public byte getDeviceID() { return deviceID; }
        public byte getDeviceRevision() { return deviceRevision; }
        public byte getFirmwareRevision1() { return firmwareRevision1; }
        public byte getFirmwareRevision2() { return firmwareRevision2; }
        public byte getAdditionalDeviceSupport() { return additionalDeviceSupport; }
        public byte[] getManufacturerID() { return manufacturerID; }
        public byte[] getProductID() { return productID; }
        public byte[] getAuxiliaryFirmwareRevisionInfo() { return auxiliaryFirmwareRevisionInfo; }
        public byte getIPMIVersion() { return IPMIVersion; }
    }
}
