/*
 * Reads a controller's sensor data repository through the session's protocol manager and turns its
 * records into readable values. GetSensorRecords first asks for the repository size. GetSDRRecords
 * then reserves the repository, walks its records by ID, fetches each record in chunks, decodes
 * its conversion factors and current reading, and stores the result in sRecords. GetSensorRecords
 * keeps the type 1, 2 and 4 records whose live reading can be fetched. GetSensorReading later
 * re-reads one sensor and turns its raw byte and status bits into a value string and threshold
 * state. Each request resets and fills the one shared protocol-manager frame before executing, so
 * requests run one after another.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using IPMICore.Utils;
using Models;

namespace IPMICore.Commands
{
    /// <summary>
    /// Holds state between calls: the repository count, the raw record list and the filtered result
    /// list are reused and cleared rather than reallocated.
    /// </summary>
    internal class SensorCommands
    {
        /// <summary>
        /// Repository record count set by GetSDRRepoInfo. It bounds the record walk, keeps its last
        /// value when that request fails, and is 0 before any success.
        /// </summary>
        private int TotalSDR;

        private SessionManager _sessionManager;

        /// <summary>
        /// Every record decoded by the last walk whose byte 3 is 1, of any sensor type, stored as
        /// SensorRecords. GetSensorRecords filters from here.
        /// </summary>
        public ArrayList sRecords = new ArrayList(10);

        /// <summary>
        /// Result list returned by GetSensorRecords. The same instance is cleared and refilled on
        /// each call, so a list a caller holds changes too.
        /// </summary>
        private List<SensorRecords> Records = new List<SensorRecords>(15);

        public SensorCommands(SessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        /// <summary>
        /// Returns null when the record walk fails and an empty list when TotalSDR is 0. Otherwise
        /// it returns the type 1, 2 and 4 records whose reading request succeeded.
        /// </summary>
        public List<SensorRecords> GetSensorRecords()
        {
            Records.Clear();

            // The return value is ignored: on failure TotalSDR keeps its earlier value and the
            // walk runs against that.
            GetSDRRepoInfo();     // will set TotalSDR

            // get the sensor records
            if (TotalSDR > 0)
            {
                // Cleared here because GetSDRRecords only appends.
                sRecords.Clear();
                if (!GetSDRRecords()) return null;    // at this point we have all the SDRs we are going to get.
                for (int i = 0; i < sRecords.Count; i++)
                {
                    SensorRecords record = (SensorRecords)sRecords[i];
                    // Only sensor types 1, 2 and 4 are returned, the three types GetSensorValue
                    // converts.
                    if (record.SensorType == 1 || record.SensorType == 2 || record.SensorType == 4)
                    {
                        // A fresh buffer per sensor, because GetSensor leaves the buffer untouched
                        // when it fails.
                        byte[] byteresult = new byte[256];
                        bool bresult = GetSensor(record.SensorNumber, byteresult);
                        // Its result does not decide inclusion; only the reading's success does.
                        // It writes threshold bytes over the start of the same buffer.
                        GetSensorThresholds(record.SensorNumber, byteresult);
                        if (bresult) Records.Add(record);
                    }
                }
            }

            return Records;
        }
        // get the sensor reading by parse the sensor record- comes from GetSensorRecords
        public SensorReading GetSensorReading(SensorRecords record)
        {
            byte[] byteresult = new byte[256];   // may look like a big array, but its not, a lot is 0
            bool bresult = GetSensor(record.SensorNumber, byteresult);

            SensorReading oSensor = new SensorReading();

            oSensor.SensorName = record.SensorName;
            oSensor.SensorType = record.SensorType;
            oSensor.MaxValue = record.MaxString;
            // GetSensorValue may rewrite byteresult[0], but the flags read below use only byte 2.
            oSensor.Value = GetSensorValue(record, byteresult, bresult);
            // Bits 0 to 5 of response byte 2 set the six flags in the order LNC, LC, LNR, UNC, UC,
            // UNR.
            oSensor.LNC = ConversionUtils.IsBitSet(byteresult[2], 0);  // threshold
            oSensor.LC = ConversionUtils.IsBitSet(byteresult[2], 1);
            oSensor.LNR = ConversionUtils.IsBitSet(byteresult[2], 2);
            oSensor.UNC = ConversionUtils.IsBitSet(byteresult[2], 3);
            oSensor.UC = ConversionUtils.IsBitSet(byteresult[2], 4);
            oSensor.UNR = ConversionUtils.IsBitSet(byteresult[2], 5);
            // When several flags are set, the status names the first one in that order.
            if (oSensor.LNC) oSensor.CurrentStatus = "Lower non-critical";
            else if (oSensor.LC) oSensor.CurrentStatus = "Lower critical";
            else if (oSensor.LNR) oSensor.CurrentStatus = "Lower non-recoverable";
            else if (oSensor.UNC) oSensor.CurrentStatus = "Upper non-critical";
            else if (oSensor.UC) oSensor.CurrentStatus = "Upper critical";
            else if (oSensor.UNR) oSensor.CurrentStatus = "Upper non-recoverable";
            else oSensor.CurrentStatus = "Normal";
            // badhealth is true exactly when any of the six flags is set.
            if (!oSensor.LNC && !oSensor.LC && !oSensor.LNR && !oSensor.UNC && !oSensor.UC && !oSensor.UNR) oSensor.badhealth = false;
            else if (oSensor.LNC || oSensor.LC || oSensor.LNR || oSensor.UNC || oSensor.UC || oSensor.UNR) oSensor.badhealth = true;
            return oSensor;
        }
        // helper function, called by GetSensorReading, actually does the calculation on the sensors raw value.  
        private string GetSensorValue(SensorRecords record, byte[] byteresult, bool bresult)
        {
            string value = "0";
            int M = record.M;
            int B = record.B;
            int RExp = record.RExp;
            int BExp = record.BExp;
            int reading = ConversionUtils.ByteToInt(byteresult, 0, 1);
            if (record.SensorType == 4) //temperature
            {
                // This only changes byteresult[0] after the reading has been taken from it. It does
                // affect the "0.0" check below.
                if (!bresult) byteresult[0] = unchecked((byte)-1);  // if its not a good reading, set to max byte val
                double rval = (M * reading + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp);
                int x;
                // Linearization 7 takes the reciprocal and 8 the square before truncating; any
                // other value is truncated as it is.
                if (record.Linearization == 7) x = (int)(1 / rval);
                else if (record.Linearization == 8) x = (int)(rval * rval);
                else x = (int)rval;

                value = x.ToString();    

                int y = -1;
                unchecked
                {
                    // A raw 0 becomes 0xFF, so raw 0, raw 255 and a failed reading all end as
                    // "0.0".
                    if (byteresult[0] == 0) byteresult[0] = (byte)y;
                    if (byteresult[0] == (byte)y) value = "0.0";
                }
            }
            else if (record.SensorType == 2)  //voltage
            {
                // Scaled by 100 and truncated, so 1.239 becomes 123 and then "1.23".
                int x = (int)((M * reading + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                // A raw 0 or 255 is treated as no valid reading. This also clears byteresult[0] in the
                // caller's buffer.
                if (reading == 0 || reading == 255)  //if its 0, thats bad
                {
                    value = "0.0";
                    byteresult[0] = 0; 
                }
                else
                {
                    double y = ((double)x / 100);
                    value = y.ToString();
                }
            }
            else if (record.SensorType == 1)
            {
                int x = (int)((M * reading + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                // Same rule as voltage, except that the caller's buffer is left as it is.
                if (reading == 0 || reading == 255)
                {
                    value = "0.0";
                }
                else
                {
                    value = ((double)x / 100).ToString();
                }
            }

            return value;
        }
        // get as much as we can from the SDRs.
        private bool GetSDRRecords()
        {
            byte[] RecordID = new byte[] { 0, 0 };
            byte[] NextRecordID = new byte[] { 0, 0 };
            // This array receives the reservation ID from ReserveSDR and is sent as GetSDRRecord's
            // first argument. ByteToRead is the value sent as the read offset.
            byte[] Offset = new byte[] { 0, 0 };
            byte[] ByteToRead = new byte[] { 0 };
            byte[] byteresult = new byte[128];
            byte[] byteresult2 = new byte[128];
            // Holds each sensor's live reading while its record is decoded.
            byte[] byteret = new byte[128];

            int[] retlength = new int[1];
            int[] retlength2 = new int[1];

            int recIndex = 0;
            bool bresult = false;

            RecordID[0] = ((byte)(recIndex));
            RecordID[1] = ((byte)(recIndex >> 8));

            if (ReserveSDR(Offset))
            {
                int count = recIndex;
                do
                {
                    bresult = false;
                    ByteToRead[0] = 0;
                    // Cleared first, so bytes a partial read leaves out are 0 rather than the
                    // previous record's.
                    Array.Clear(byteresult, 0, byteresult.Length);
                    // The first read asks for 16 bytes: a controller may refuse 0xFF (the whole
                    // record) with 0xCA, as ipmi_sim does. The loop below fetches the rest.
                    if (GetSDRRecord(Offset, RecordID, NextRecordID, ByteToRead, byteresult, retlength, 16))
                    {
                        // Created on every successful read, but added to sRecords only for records
                        // whose byte 3 is 1.
                        SensorRecords sr = new SensorRecords();

                        if (byteresult[3] == 1)
                        {
                            // The record's full length is byte 4 plus 5. For example, byte 4 = 43
                            // and a 16-byte first read leave 43 - 16 + 5 = 32 bytes, fetched as
                            // four reads of 8.
                            int remain = (byteresult[4] - retlength[0]) + 5;
                            while (remain > 0)
                            {
                                // Each chunk starts where the bytes held so far end.
                                ByteToRead[0] = (byte)retlength[0];

                                byte num = 0;
                                if (remain > 8)
                                {
                                    num = 8;
                                }
                                else
                                {
                                    num = (byte)remain;
                                }
                                if (!GetSDRRecord(Offset, RecordID, NextRecordID, ByteToRead, byteresult2, retlength2, num))
                                {
                                    break;
                                }
                                // Stops on an empty chunk or one that would overrun the 128-byte
                                // buffer. The record is still decoded from what was read, with the
                                // rest left 0.
                                if (retlength2[0] <= 0 || retlength[0] + retlength2[0] > byteresult.Length)
                                {
                                    break;
                                }
                                Array.Copy(byteresult2, 0, byteresult, retlength[0], retlength2[0]);
                                retlength[0] = retlength[0] + retlength2[0];
                                remain = remain - retlength2[0];
                            }


                            // RecordID still holds this record's ID here; it moves to NextRecordID
                            // only after decoding.
                            sr.RecordID = ConversionUtils.ByteToInt(RecordID, 0, RecordID.Length);
                            sr.SensorNumber = byteresult[7] & 255;
                            sr.SensorType = ConversionUtils.ByteToInt(byteresult, 12, 1);
                            // Cleared first, so a failed reading gives 0 rather than the previous
                            // sensor's bytes.
                            Array.Clear(byteret, 0, byteret.Length);
                            GetSensor(sr.SensorNumber, byteret);
                            int rawReading = ConversionUtils.ByteToInt(byteret, 0, 1);
                            // For sensor types 5, 8 and 192 the stored reading is response byte 2
                            // rather than byte 0. A type 192 sensor with bit value 32 set in byte
                            // 1 is stored as 7.
                            if (sr.SensorType == 5 || sr.SensorType == 8 || sr.SensorType == 192)
                            {
                                sr.Reading = byteret[2];
                                if (sr.SensorType == 192 && (byteret[1] & 32) > 0)
                                {
                                    sr.Reading = 7;
                                }
                            }
                            else
                            {
                                sr.Reading = byteret[0];
                            }
                            // Name bytes run from offset 48 to the end of what was read, so a
                            // record of 48 bytes or fewer gives an empty name.
                            int namelen = Math.Max(retlength[0] - 48, 0);
                            sr.SensorName = ConversionUtils.NewString(byteresult, 48, namelen);
                            sr.Maximum = byteresult[34];
                            sr.Minimum = byteresult[35];
  
                            int Linearization = byteresult[23] & 127;
                            // M is 10 bits read as two's complement: the top two bits of byte 25
                            // become bits 8 and 9, and byte 24 gives the low eight. For example,
                            // byte 25 = 0xC0 and byte 24 = 0x10 give 784, which is at least 512,
                            // so M = -(512 - 272) = -240.
                            int M = (byteresult[25] & 192) * 4 + (byteresult[24] & 255);
                            if (M >= 512)
                            {
                                M = -(512 - (M & 511));
                            }
                            // B is built and sign-extended the same way from bytes 26 and 27.
                            int B = (byteresult[27] & 192) * 4 + (byteresult[26] & 255);
                            if (B >= 512)
                            {
                                B = -(512 - (B & 511));
                            }
                            // Byte 29 holds two signed 4-bit exponents, RExp in the high nibble
                            // and BExp in the low. A nibble of 0xF becomes -(8 - 7) = -1.
                            int RExp = (byteresult[29] & 240) >> 4;
                            if (RExp >= 8)
                            {
                                RExp = -(8 - (RExp & 7));
                            }
                            int BExp = byteresult[29] & 15;
                            if (BExp >= 8)
                            {
                                BExp = -(8 - (BExp & 7));
                            }
                            // convert the numbers into nice things
                            if (sr.SensorType == 4) //temperature
                            {
                                double fValue;
                                int intvalue;
                                if (Linearization == 7)
                                {
                                    // The reciprocal of the converted value is truncated to an
                                    // int, and bytes 34 and 35 get the same treatment.
                                    fValue = (M * rawReading + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp);
                                    intvalue = (int)(1 / fValue);
                                    sr.valueString = intvalue.ToString();

                                    fValue = (M * ConversionUtils.ByteToInt(byteresult, 34, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp);
                                    intvalue = (int)(1 / fValue);
                                    sr.MaxString = intvalue.ToString();

                                    fValue = (M * ConversionUtils.ByteToInt(byteresult, 35, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp);
                                    intvalue = (int)(1 / fValue);
                                    sr.MinString = intvalue.ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 36, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.UNR = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 37, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.UC = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 38, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.UNC = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 39, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.LNR = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 40, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.LC = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 41, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.LNC = ((double)intvalue / 100).ToString();
                                }
                                else if (Linearization == 8)
                                {
                                    // The square of the converted value is truncated to an int,
                                    // and bytes 34 and 35 get the same treatment.
                                    fValue = (M * rawReading + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp);
                                    intvalue = (int)(fValue * fValue);
                                    sr.valueString = intvalue.ToString();

                                    fValue = (M * ConversionUtils.ByteToInt(byteresult, 34, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp);
                                    intvalue = (int)(fValue * fValue);
                                    sr.MaxString = intvalue.ToString();

                                    fValue = (M * ConversionUtils.ByteToInt(byteresult, 35, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp);
                                    intvalue = (int)(fValue * fValue);
                                    sr.MinString = intvalue.ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 36, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.UNR = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 37, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.UC = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 38, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.UNC = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 39, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.LNR = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 40, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.LC = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 41, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.LNC = ((double)intvalue / 100).ToString();
                                }
                                else
                                {
                                    // Without linearization 7 or 8, the plain value is truncated
                                    // to a whole number.
                                    intvalue = (int)((M * rawReading + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp));
                                    sr.valueString = intvalue.ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 34, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp));
                                    sr.MaxString = intvalue.ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 35, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp));
                                    sr.MinString = intvalue.ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 36, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.UNR = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 37, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.UC = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 38, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.UNC = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 39, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.LNR = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 40, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.LC = ((double)intvalue / 100).ToString();

                                    intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 41, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                    sr.LNC = ((double)intvalue / 100).ToString();
                                }
                            }
                            else
                            {
                                // Other sensor types keep two decimals for the value, for range
                                // bytes 34 and 35, and for thresholds 36 to 41, stored as UNR, UC,
                                // UNC, LNR, LC, LNC.
                                int intvalue = (int)(((M * rawReading + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp)) * 100);
                                sr.valueString = ((double)intvalue / 100).ToString();

                                intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 34, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                sr.MaxString = ((double)intvalue / 100).ToString();

                                intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 35, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                sr.MinString = ((double)intvalue / 100).ToString();

                                intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 36, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                sr.UNR = ((double)intvalue / 100).ToString();

                                intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 37, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                sr.UC = ((double)intvalue / 100).ToString();

                                intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 38, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                sr.UNC = ((double)intvalue / 100).ToString();

                                intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 39, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                sr.LNR = ((double)intvalue / 100).ToString();

                                intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 40, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                sr.LC = ((double)intvalue / 100).ToString();

                                intvalue = (int)((M * ConversionUtils.ByteToInt(byteresult, 41, 1) + B * Math.Pow(10, BExp)) * Math.Pow(10, RExp) * 100);
                                sr.LNC = ((double)intvalue / 100).ToString();
                            }
                            // The conversion factors are stored so GetSensorValue can convert
                            // later readings without the record bytes.
                            sr.Linearization = Linearization;
                            sr.M = M;
                            sr.B = B;
                            sr.RExp = RExp;
                            sr.BExp = BExp;
                            sRecords.Add(sr);
                        }

                        // Moves to the next record only after a successful read. A failed read
                        // leaves bresult false, which ends the loop.
                        Array.Copy(NextRecordID, 0, RecordID, 0, 2);
                        bresult = true;
                    }
                    // Counts read attempts, not stored records, so records skipped for their byte
                    // 3 still use up the TotalSDR budget.
                    count++;
                }
                while ((ConversionUtils.ByteToInt(RecordID, 0, 2) != 65535) && bresult && (count < TotalSDR));
            }
            // True only if the last record read succeeded.
            return bresult;
        }
        // this function calls the IPMI function to get get the sensor raw data.
        private bool GetSensor(int SensorNum, byte[] byteResult)
        {
            // Sends the sensor number as one byte and copies the first response element into
            // byteResult, cut to the buffer's length. On failure the buffer is left untouched, so
            // callers pass a zeroed buffer.
            bool result = false;
            byte[] dataToSend = new byte[1];
            dataToSend[0] = (byte)SensorNum;

            byte[] ret;
            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(dataToSend);
            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.SENSOR_EVENT_REQUEST, GlobalDefine.GET_SENSOR_READING, GlobalDefine.RQSA))
            {
                ret = (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[0];
                Array.Copy(ret, 0, byteResult, 0, Math.Min(ret.Length, byteResult.Length));
                result = true;
            }
            return result;
        }
        // helper function
        private bool GetSDRRepoInfo()
        {
            // On success, the first two bytes of the second response element become TotalSDR.
            bool result = false;
            byte[] ret;

            _sessionManager._protocolManager.InitFrame();
            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.STORAGE_REQUEST, GlobalDefine.GET_SDR_REPOSITORY_INFO, GlobalDefine.RQSA))
            {
                ret = (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[1];
                TotalSDR = ConversionUtils.ByteToInt(ret, 0, 2);
                result = true;
            }
            return result;
        }
        // helper function
        private bool GetSDRRecord(byte[] ReserveID, byte[] RecordID, byte[] NextRecordID, byte[] Offset, byte[] byteResult,
            int[] retlength, byte pByteToRead)
        {

            // Sends the reservation ID, record ID, offset and byte count in that order. The first
            // response element gives up to two bytes of next-record ID. The second gives the
            // record data, copied up to byteResult's length, with the copied count left in
            // retlength[0].
            bool result = false;
            byte[] dataToSend = new byte[] { pByteToRead };
            byte[] ret;
            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(ReserveID);

            _sessionManager._protocolManager.AddParameter(RecordID);
            _sessionManager._protocolManager.AddParameter(Offset);
            _sessionManager._protocolManager.AddParameter(dataToSend);
            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.STORAGE_REQUEST, GlobalDefine.GET_SDR, GlobalDefine.RQSA))
            {
                ret = (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[0];
                Array.Copy(ret, 0, NextRecordID, 0, Math.Min(ret.Length, 2));
                ret = (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[1];
                int copyLength = Math.Min(ret.Length, byteResult.Length);
                Array.Copy(ret, 0, byteResult, 0, copyLength);
                retlength[0] = copyLength;
                result = true;
            }
            return result;
        }
        // helper function
        private bool ReserveSDR(byte[] ReserveID)
        {
            // Copies up to two bytes of the first response element into ReserveID. GetSDRRecords
            // sends these bytes with every read of its walk.
            bool result = false;
            byte[] ret;
            _sessionManager._protocolManager.InitFrame();
            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.STORAGE_REQUEST, GlobalDefine.RESERVE_SDR_REPOSITORY, GlobalDefine.RQSA))
            {
                ret = (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[0];
                Array.Copy(ret, 0, ReserveID, 0, Math.Min(ret.Length, 2));
                result = true;
            }
            return result;
        }

        // gets the sensor thresholds
        private bool GetSensorThresholds(int SensorNumber, byte[] bytesToRead)
        {
            // Skips the first response byte and copies up to the next six bytes into the start of
            // bytesToRead. Returns true whenever the request succeeds, even when nothing was
            // copied.
            bool result = false;
            byte[] dataToSend = new byte[] { (byte)SensorNumber };
            byte[] ret;
            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(dataToSend);
            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.SENSOR_EVENT_REQUEST, GlobalDefine.GET_SENSOR_THRESHOLD, GlobalDefine.RQSA))
            {
                ret = (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[0];
                // A response of one byte or less gives a length of 0 or below, so nothing is
                // copied.
                int thresholdLength = Math.Min(6, Math.Min(ret.Length - 1, bytesToRead.Length));
                if (thresholdLength > 0)
                {
                    Array.Copy(ret, 1, bytesToRead, 0, thresholdLength);
                }
                result = true;
            }
            return result;
        }

    }
}
