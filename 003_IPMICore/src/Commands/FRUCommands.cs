using System;
using System.Collections;
using IPMICore.Utils;
using Models;

namespace IPMICore.Commands
{
    /// <summary>
    /// FRU inventory commands of the storage network function, for FRU device 0.
    /// </summary>
    class FRUCommands
    {
        SessionManager _sessionManager;

        public FRUCommands(SessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        // Reads the whole FRU inventory, then takes the fields of the chassis, board and product
        // areas; null when a command fails.
        public FRUInfo GetFRUInfo()
        {
            // Get FRU Inventory Area Info: the area size in bytes, LS byte first.
            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(new byte[] { 0 });
            if (!_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.STORAGE_REQUEST, GlobalDefine.GET_FRU_INVENTORY_AREA_INFO, GlobalDefine.RQSA))
                return null;
            ArrayList ret = _sessionManager._protocolManager.rmcpPlusPacket.retValue;
            int size = ConversionUtils.ByteToInt((byte[])ret[0], 0, 1) + (ConversionUtils.ByteToInt((byte[])ret[1], 0, 1) << 8);

            // Read FRU Data in pieces of 16 bytes: device ID, offset (LS byte first), count.
            byte[] data = new byte[size];
            for (int offset = 0; offset < size; offset += 16)
            {
                _sessionManager._protocolManager.InitFrame();
                _sessionManager._protocolManager.AddParameter(new byte[] { 0, (byte)offset, (byte)(offset >> 8), (byte)Math.Min(16, size - offset) });
                if (!_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.STORAGE_REQUEST, GlobalDefine.READ_FRU_INVENTORY_DATA, GlobalDefine.RQSA))
                    return null;
                byte[] piece = (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[1];
                Array.Copy(piece, 0, data, offset, Math.Min(piece.Length, size - offset));
            }

            // The common header gives each area's offset in multiples of 8 bytes: byte 2 the
            // chassis, byte 3 the board and byte 4 the product area; 0 means the area is absent.
            FRUInfo info = new FRUInfo();
            if (data[2] != 0)
            {
                int p = data[2] * 8 + 2;    // after the format version and length bytes
                info.ChassisType = data[p++].ToString();
                info.ChassisPartNumber = ReadField(data, ref p);
                info.ChassisSerial = ReadField(data, ref p);
            }
            if (data[3] != 0)
            {
                int p = data[3] * 8 + 6;    // after version, length, language and the 3-byte date
                info.BoardManufacturer = ReadField(data, ref p);
                info.BoardName = ReadField(data, ref p);
                info.BoardSerial = ReadField(data, ref p);
                info.BoardPartNumber = ReadField(data, ref p);
            }
            if (data[4] != 0)
            {
                int p = data[4] * 8 + 3;    // after version, length and language
                info.ProductManufacturer = ReadField(data, ref p);
                info.ProductName = ReadField(data, ref p);
                info.ProductModelNumber = ReadField(data, ref p);
                info.ProductVersion = ReadField(data, ref p);
                info.ProductSerial = ReadField(data, ref p);
            }
            return info;
        }

        // A field starts with its type/length byte; bits 0-5 are the length of the text that
        // follows, read as ASCII.
        private static string ReadField(byte[] data, ref int p)
        {
            int length = data[p] & 0x3F;
            string text = ConversionUtils.NewString(data, p + 1, length);
            p += 1 + length;
            return text;
        }
    }
}
