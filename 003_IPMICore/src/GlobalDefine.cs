/*
 * Holds IPMI wire-level constants (network function values, per-function command codes, completion
 * codes, message byte offsets, version, privilege and OEM codes) and turns sensor and event type
 * codes from event records into readable text. getEventType splits the event type byte into a
 * direction bit and a 7-bit type. It then sends the offset from event data 1 either to the generic
 * EventTypeCodes lookup or to the sensor-specific SensorTypeCodes lookup. Both tables are keyed by
 * uppercase hexadecimal strings and end in a "-" sentinel row that stops every scan. Nothing is
 * written after construction, so the methods only read state.
 */
using System;
using System.Linq;

namespace IPMICore
{
    /// <summary>
    /// Not a static class, so the const members are reached as GlobalDefine.NAME without an object,
    /// but every lookup method reads the instance tables and needs a constructed GlobalDefine.
    /// </summary>
    public class GlobalDefine
    {
        #region Client side Property

        /// <summary>
        /// The two message classes differ only in the lowest bit, 0x06 versus 0x07, so testing that
        /// bit is enough to tell them apart.
        /// </summary>
        public const byte ASFMessage = 0x06;  //0000 0110b  xxx0 0000b
        public const byte IPMIMessage = 0x07; //0000 0111b  xxx0 0000b

        #endregion

        #region Network Functional Class

        /// <summary>
        /// Each value is the function number already shifted into the upper six bits of the
        /// netFn/LUN byte, with the two LUN bits left zero. Chassis 0x00 stays 0x00 and App 0x06
        /// becomes 0x18. A response function is the request function plus one, so every *_RESPONSE
        /// here is its request plus 4, for example 0x18 to 0x1C.
        /// </summary>
        public const byte CHASSIS_REQUEST = 0x00;       //0000 xxx0b
        public const byte CHASSIS_RESPONSE = 0x04;      //0000 xxx1b
        public const byte BRIDGE_REQUEST = 0x08;        //0001 xxx0b
        public const byte BRIDGE_RESPONSE = 0x0C;       //0001 xxx1b
        public const byte SENSOR_EVENT_REQUEST = 0x10;  //0010 xxx0b
        public const byte SENSOR_EVENT_RESPONSE = 0x14; //0010 xxx1b
        public const byte APP_REQUEST = 0x18;           //0011 xxx0b
        public const byte APP_RESPONSE = 0x1C;          //0011 xxx1b
        public const byte FW_REQUEST = 0x20;            //0100 xxx0b
        public const byte FW_RESPONSE = 0x24;           //0100 xxx1b
        public const byte STORAGE_REQUEST = 0x28;       //0101 xxx0b
        public const byte STORAGE_RESPONSE = 0x2C;      //0101 xxx1b
        public const byte TRANSPORT_REQUEST = 0x30;     //0110 xxx0b
        public const byte TRANSPORT_RESPONSE = 0x34;    //0110 xxx1b

        /// <summary>
        /// The negative sbyte literals carry the bit patterns 0xC0 and 0xC4, that is functions 0x30
        /// and 0x31 shifted left two. Comparing them with a byte taken from a packet promotes both
        /// sides to int, giving 192 against -64, so one side must be cast (unchecked) before they
        /// can match.
        /// </summary>
        public const sbyte OEM_REQUEST= -0x40; //1100 0000b xxx0 0000b
        public const sbyte OEM_RESPONSE = -0x3C; //1100 0100b xxx0 0000b
        /// <summary>
        /// Holds the same bit pattern as OEM_REQUEST, so either name produces the identical netFn
        /// byte.
        /// </summary>
        public const sbyte DCM_SDK_GA_REQUEST = -0x40; //1100 0000b xxx0 0000b

        #endregion

        #region Commands
        #region Chassis Commands
        /// <summary>
        /// Command codes are only unique within one network function. GET_DEVICE_ID and
        /// GET_CHASSIS_STATUS are both 0x01, and 0x10 reappears below as a PEF, an FRU and an OEM
        /// command. A command is identified only by its netFn byte and its code taken together.
        /// </summary>
        public const byte GET_DEVICE_ID = 0x01;                 //0000 0001
        public const byte GET_CHASSIS_STATUS = 0x01;            //0000 0001
        public const byte COLD_RESET = 0x02;                    //0000 0010
        public const byte WARM_RESET = 0x03;                    //0000 0011
        public const byte GET_SELF_TEST_RESULTS = 0x04;         //0000 0100
        public const byte SET_ACPI_POWER_STATE = 0x0006;        //0000 0110
        public const byte GET_ACPI_POWER_STATE = 0x07;          //0000 0111
        public const byte GET_DEVICE_GUID = 0x08;               //0000 1000
        #endregion

        #region Bridge Commands
        public const byte GET_MESSAGE = 0X33;                   //0011 0011
        public const byte SEND_MESSAGE = 0X34;                  //0011 0100
        public const byte GET_SYSTEM_GUID = 0x37;               //0011 0111
        public const byte GET_CHANNEL_AUTH_CAP = 0x38;          //0011 1000
        /// <summary>
        /// The session commands 0x38 to 0x3C are numbered in the order a session is opened and
        /// closed: capabilities, challenge, activate, set privilege, close.
        /// </summary>
        public const byte GET_SESSION_CHALLENGE = 0x39;         //0011 1001
        public const byte ACTIVATE_SESSION = 0x3A;              //0011 1010
        public const byte SET_SESSION_PRIVILEGE  = 0x3B;        //0011 1011
        public const byte CLOSE_SESSION = 0x3C;                 //0011 1100
        public const byte GET_SESSION_INFO = 0X3D;              //0011 1101

        /// <summary>
        /// The user account commands take the consecutive codes 0x43 to 0x47, and the payload
        /// commands follow directly at 0x48 and 0x49.
        /// </summary>
        public const byte SET_USER_ACCESS = 0x43;               //0100 0011
        public const byte GET_USER_ACCESS = 0x44;               //0100 0100
        public const byte SET_USER_NAME = 0x45;                 //0100 0101
        public const byte GET_USER_NAME = 0x46;                 //0100 0110
        public const byte SET_USER_PASSWORD = 0x47;             //0100 0111
        public const byte ACTIVATE_PAYLOAD = 0x48;              //0100 1000
        public const byte DEACTIVATE_PAYLOAD = 0x49;            //0100 1001

        public const byte GET_CHANNEL_CIPHER_SUITES = 0x54;     //0101 0100

        /// <summary>
        /// The three I2C master codes are consecutive, covering write only, read only and combined
        /// write-then-read.
        /// </summary>
        public const byte MASTER_WRITE_I2C = 0x50;              //0101 0000
        public const byte MASTER_READ_I2C =  0x51;              //0101 0001
        public const byte MASTER_WRITE_READ_I2C = 0x52;         //0101 0010
        public const byte DUMP_TASK = 0x5D;               //0101 1101

        public const byte SET_USER_PAYLOAD_ACCESS = 0x4C;       //0100 1100
        public const byte GET_USER_PAYLOAD_ACCESS = 0x4D;       //0100 1101
        #endregion

        #region Sensor Event Commands
        /// <summary>
        /// 0x02 here repeats the value of COLD_RESET and CHASSIS_CONTROL, and 0x20 to 0x28 overlap
        /// the storage codes, so the netFn sent alongside decides which command is meant.
        /// </summary>
        public const byte PLATFORM_EVENT_MESSAGE = 0x02;        //0000 0010
        public const byte GET_DEVICE_SDR_INFO = 0x20;           //0010 0000
        public const byte GET_DEVICE_SDR = 0x21;                //0010 0001
        public const byte GET_SENSOR_HISTERISIS = 0x25;         //0010 0101
        public const byte GET_SENSOR_THRESHOLD = 0x27;          //0010 0111
        public const byte SET_SENSOR_EVENT_ENABLE = 0x28;       //0010 1000
        public const byte GET_SENSOR_EVENT_STATUS = 0x2B;       //0010 1011
        public const byte GET_SENSOR_READING = 0x2D;            //0010 1101
        public const byte GET_SENSOR_TYPE = 0x2F;               //0010 1111

        #endregion

        #region PEF Commands
        /// <summary>
        /// These PEF codes share 0x10 to 0x12 with the FRU commands below; only the network
        /// function separates them.
        /// </summary>
        public const byte GET_PEF_CAPABILITIES = 0x10;          //0001 0000
        public const byte ARM_PEF_POSTPONE_TIMER = 0x11;        //0001 0001
        public const byte SET_PEF_CONFIGURATION_PARAMETERS = 0x12;  //0001 0010
        public const byte GET_PEF_CONFIGURATION_PARAMETERS = 0x13;  //0001 0011
        public const byte SET_LAST_PROCESSED_EVENT_ID = 0x14;       //0001 0100
        public const byte GET_LAST_PROCESSED_EVENT_ID = 0x15;       //0001 0101
        public const byte ALERT_IMMEDIATE = 0x16;                   //0001 0110
        public const byte PET_ACKNOWLEDGE = 0x17;                   //0001 0111
        #endregion

        #region FW Commands
        /// <summary>
        /// The FRU commands follow a fixed sequence: area info (0x10) gives the size of the area,
        /// and read and write (0x11, 0x12) then work inside it.
        /// </summary>
        public const byte GET_FRU_INVENTORY_AREA_INFO = 0x10;   //0001 0000
        public const byte READ_FRU_INVENTORY_DATA = 0x11;       //0001 0001
        public const byte WRITE_FRU_INVENTORY_DATA = 0x12;      //0001 0010

        public const byte READ_BMC_MEMORY = 0x1b;               //0001 1011
        #endregion

        #region Sensor Storage Commands
        //SDR Repository Commands
        public const byte GET_SDR_REPOSITORY_INFO = 0x20;       //0010 0000
        /// <summary>
        /// Within the storage function, the SDR repository commands occupy the 0x2x range and the
        /// SEL commands the 0x4x range.
        /// </summary>
        public const byte RESERVE_SDR_REPOSITORY = 0x22;        //0010 0010
        public const byte GET_SDR = 0x23;                       //0010 0011
        public const byte PARTIAL_ADD_SDR = 0x25;               //0010 0101
        public const byte CLEAR_SDR_REPOSITORY = 0x27;          //0010 0111
        public const byte GET_SDR_REPOSITORY_TIME = 0x28;       //0010 1000

        //SEL repository commands
        public const byte GET_SEL_INFO = 0x40;                  //0100 0000
        /// <summary>
        /// The reserve command sits at the same relative place in both families: 0x22 for SDR and
        /// 0x42 for SEL, each one below the matching get.
        /// </summary>
        public const byte RESERVE_SEL_REPOSITORY = 0x42;        //0100 0010
        public const byte GET_SEL = 0x43;                       //0100 0011
        public const byte ADD_SEL_ENTRY = 0x44;                 //0100 0100
        public const byte PARTIAL_ADD_SEL = 0x45;               //0100 0101

        public const byte DELETE_SEL = 0x46;                    //0100 0110
        public const byte CLEAR_SEL = 0x47;                     //0100 0111
        public const byte GET_SEL_TIME = 0x48;                  //0100 1000
        public const byte SET_SEL_TIME = 0x49;                  //0100 1001
        #endregion

        #region Transport Commands
        /// <summary>
        /// The LAN configuration and statistics commands alternate set and get, on odd and even
        /// codes respectively.
        /// </summary>
        public const byte SET_LAN_CONFIGURATION = 0x01;         //0000 0001
        public const byte GET_LAN_CONFIGURATION  = 0x02;        //0000 0010
        public const byte SET_LAN_STATISTICS = 0x03;            //0000 0011
        public const byte GET_LAN_STATISTICS   = 0x04;          //0000 0100

        /// <summary>
        /// The SOL configuration commands follow the LAN pattern, with set on 0x21 and get on 0x22
        /// within the transport function.
        /// </summary>
        public const byte SET_SOL_CONFIGURATION_PARAMETERS = 0x21; //0010 0001
        public const byte GET_SOL_CONFIGURATION_PARAMETERS = 0x22; //0010 0010
        #endregion

        #region Firmware Update Commands
        /// <summary>
        /// The firmware transfer commands occupy the consecutive codes 0x00 to 0x05; the trailing
        /// comments simply restate each value.
        /// </summary>
        public const byte ENTER_FW_TRANSFER  = 0x00;            //0x00;
        public const byte FW_PROGRAM_MEMORY  = 0x01;            //0x01
        public const byte FW_READ_MEMORY  = 0x02;               //0x02
        public const byte GET_FW_CHECKSUM  = 0x03;              //0x03
        public const byte EXIT_FW_TRANSFER  = 0x04;             //0x04
        public const byte SET_SEGMENT  = 0x05;                  //0x05
        #endregion

        #region DCM_SDK_GA OEM Commands
        /// <summary>
        /// These OEM command codes reuse values found in the standard groups, such as 0x02, 0x10
        /// and 0x21, so they only carry these meanings together with the OEM netFn byte.
        /// </summary>
        public const byte CHASSIS_CONTROL = 0x02;               //0000 0010
        public const byte GET_BMC_MANUFACTORY = 0x0B;           //0000 1011
        public const byte GET_BIOS_TYPE = 0x0C;                 //0000 1100
        public const byte GET_PRODUCT_ID = 0x21;                //0010 0001
        public const byte ENABLE_UID_LED = 0x0D;                //0000 1101
        public const byte DISABLE_UID_LED = 0x0E;               //0000 1110
        public const byte IS_UID_LED_PRESENT = 0x10;            //0001 0000

        /// <summary>
        /// Declared as sbyte, so the byte values 136 and 135 given in the trailing comments appear
        /// as -120 and -121. Convert with unchecked((byte)value) before writing one into a byte
        /// buffer.
        /// </summary>
        public const sbyte IS_SUPPORT_STANDARD_GRACEFUL_SHUTDOWN_FOR_OSA = -120; //136 = 1000 1000b 
        public const sbyte IS_POWER_SUPPLY_FAILURE_REVERSE = -121;//135 = 1000 0111b 
        /// <summary>
        /// The trailing comments give each code in binary, hex and decimal, for example 0x14 is 20.
        /// </summary>
        public const byte GET_LAN_DRIVER = 0x14;                //0001 0100b 0x14 /20
        public const byte CHECK_NO_VM_AND_WEB = 0x27;           //0010 0111b 0x27 /39

        public const byte IS_OEM_COMMAND_SUPPORTED = 0x29;      //0010 1001 0x29 /41
        #endregion
        #endregion

        #region Event Data 3 Offset 11:10
        /// <summary>
        /// These are two independent 0/1 pairs. The first pair chooses whether data is appended or
        /// replaces a record. The second pair marks a partial add as still in progress or as
        /// carrying the last piece of data.
        /// </summary>
        public const byte APPEND_RECORD = 0x00;                    //0000 0x00
        public const byte REPLACE_RECORD = 0x01;                    //0000 0x01

        public const byte PARTIAL_ADD_IN_PROGRESS = 0x00;
        public const byte LAST_RECORD_DATA = 0x01;
        #endregion

        #region Complete Code
        /// <summary>
        /// Only COMPCODE_NORMAL is a byte. Every other code is a negative sbyte whose bit pattern
        /// is the real code: -0x40 is 0xC0, -0x2C is 0xD4 and -0x01 is 0xFF. A completion code read
        /// at RSP_OFFSET_COMPCODE promotes to 193 for 0xC1, which never equals -63, so cast before
        /// comparing.
        /// </summary>
        public const byte COMPCODE_NORMAL = 0x00;                        //0000 0000 
        public const sbyte COMPCODE_NODEBUSY = -0x40;                      //1100 0000  
        public const sbyte COMPCODE_INVALIDCMD = -0x3F;                    //1100 0001  
        public const sbyte COMPCODE_INVALIDLUN = -0x3E;                    //1100 0010  
        public const sbyte COMPCODE_TIMEOUT = -0x3D;                     //1100 0011 
        public const sbyte COMPCODE_OUTOFSPACE = -0x3C;                  //1100 0100 
        public const sbyte COMPCODE_RESVTNCNCLD = -0x3B;                 //1100 0101  
        public const sbyte COMPCODE_REQDATATRUNC = -0x3A;                //1100 0110 
        public const sbyte COMPCODE_REQDATABADLEN = -0x39;               //1100 0111 
        public const sbyte COMPCODE_REQDATATOOLONG = -0x38;              //1100 1000
        public const sbyte COMPCODE_OFFSETOUTOFRANGE = -0x37;            //1100 1001
        public const sbyte COMPCODE_RESPDATATRUNC = -0x36;               //1100 1010  
        public const sbyte COMPCODE_NOTFOUND = -0x35;                    //1100 1011 
        public const sbyte COMPCODE_INVALIDFIELD = -0x34;                //1100 1100 
        public const sbyte COMPCODE_COMMANDILLEGAL = -0x33;              //1100 1101 
        public const sbyte COMPCODE_NORESPONSE = -0x32;                  //1100 1110
        public const sbyte COMPCODE_DUPLCATEDREQ = -0x31;                //1100 1111  
        public const sbyte COMPCODE_SDRINUPDATE = -0x30;                 //1101 0000 
        public const sbyte COMPCODE_FIRMWAREUPDATE = -0x2F;              //1101 0001  
        public const sbyte COMPCODE_BMCINITING = -0x2E;                  //1101 0010 
        public const sbyte COMPCODE_DESTUNAVAIL = -0x2D;                 //1101 0011
        /// <summary>
        /// The codes run contiguously from 0xC0 to 0xD4, and 0xFF (-0x01) stands alone as the
        /// catch-all.
        /// </summary>
        public const sbyte COMPCODE_INSUFFPRIVLEVEL = -0x2C;             //1101 0100 
        public const sbyte COMPCODE_UNSPECIFIED = -0x01;                 //1111 1111  
        #endregion

        #region Master Write-Read I2C status values
        /// <summary>
        /// Status 0 means success on both the write side and the read side. The write constant is
        /// sbyte while its neighbours are byte, which changes nothing when comparing against the
        /// value 0.
        /// </summary>
        public const sbyte I2C_WRITE_STATUS_NORMAL = 0x00;
        /// <summary>
        /// The nonzero write statuses 1 to 6 each name a separate failure: lost arbitration, bus
        /// error, NAK on write, truncated read, NAK on address and bad length.
        /// </summary>
        public const byte I2C_WRITE_STATUS_LOST_ARB = 0x01;
        public const byte I2C_WRITE_STATUS_BUS_ERROR = 0x02;
        public const byte I2C_WRITE_STATUS_NAK_WRITE = 0x03;
        public const byte I2C_WRITE_STATUS_TRUNC_READ = 0x04;
        public const byte I2C_WRITE_STATUS_NAK_ADDRESS = 0x05;
        public const byte I2C_WRITE_STATUS_BAD_LENGTH = 0x06;
        public const byte I2C_READ_STATUS_NORMAL = 0x00;
        #endregion

        #region Offset define
        //request command offset
        public const byte REQ_OFFSET_NETFN = 0x00;
        /// <summary>
        /// Request buffers hold the netFn at index 0, the command at 1 and data from 2 onward, so a
        /// request with n data bytes is n + 2 bytes long.
        /// </summary>
        public const byte REQ_OFFSET_CMD = 0x01;
        public const byte REQ_OFFSET_DATA = 0x02;
        //response command offset
        public const byte RSP_OFFSET_ADDR = 0x00;
        /// <summary>
        /// Responses start with one address byte, which moves every field one place to the right
        /// compared with requests: netFn 1, command 2, completion code 3, data from 4. A 3-byte
        /// response payload therefore spans indices 4 to 6.
        /// </summary>
        public const byte RSP_OFFSET_NETFN = 0x01;
        public const byte RSP_OFFSET_CMD = 0x02;
        public const byte RSP_OFFSET_COMPCODE = 0x03;
        public const byte RSP_OFFSET_DATA = 0x04;

        //IMB response command offset
        public const byte IMB_RSP_OFFSET_RQADDR = 0x00;
        /// <summary>
        /// The IMB response layout places a checksum, the responder address and the sequence/LUN
        /// byte ahead of the command. This moves the completion code to index 6 and data to index
        /// 7, three further than the plain layout. Using the wrong offset set shifts every field by
        /// three.
        /// </summary>
        public const byte IMB_RSP_OFFSET_NETFN = 0x01;
        public const byte IMB_RSP_OFFSET_CKSUM = 0x02;
        public const byte IMB_RSP_OFFSET_RSADDR = 0x03;
        public const byte IMB_RSP_OFFSET_RQSEQRSLUN = 0x04;
        public const byte IMB_RSP_OFFSET_CMD = 0x05;
        public const byte IMB_RSP_OFFSET_COMPCODE = 0x06;
        public const byte IMB_RSP_OFFSET_DATA = 0x07;
        #endregion

        #region Version Define

        /// <summary>
        /// The known levels are numbered 0, 1 and 2 in the order 1.5, 2.0, 2.0Plus.
        /// IPMIVERSION_UNKNOWN sits well outside that range, so it cannot be taken for a real
        /// level.
        /// </summary>
        public const byte IPMIV20Plus = 0x02;
        public const byte IPMIV20 = 0x01;
        public const byte IPMIV15 = 0x00;
        public const byte IPMIVERSION_UNKNOWN = 0x79;

        #endregion

        #region Privilege Define

        /// <summary>
        /// The privilege values run 0 to 5, from the value named highest through callback, user,
        /// operator and administrator up to OEM.
        /// </summary>
        public const byte PRIVILEGE_HIGHEST = 0x00;
        public const byte PRIVILEGE_CALLBACK = 0x01;
        public const byte PRIVILEGE_USER = 0x02;
        public const byte PRIVILEGE_OPERATOR = 0x03;
        public const byte PRIVILEGE_ADMINISTRATOR = 0x04;
        public const byte PRIVILEGE_OEM = 0x05;

        #endregion

        #region BIOS type Define
        /// <summary>
        /// 0x7F serves as the unknown marker in this group and in the BMC and NIC groups below. It
        /// stays clear of the small recognised codes, which start at 0 or 1.
        /// </summary>
        public const byte BIOS_UNKNOWN = 0x7F;
        public const byte BIOS_AWARD = 0x00;
        public const byte BIOS_PHOENIX = 0x01;
        public const byte BIOS_AMI = 0x02;
        #endregion

        #region Check NO VM and Web define
        public const byte BMC_UNKNOWN = 0x7F;
        public const byte BMC_SUPERMICRO = 0x01;
        #endregion

        #region NIC(LAN) define
        public const byte NIC_UNKNOWN = 0x7F;
        public const byte NIC_B5721 = 0x00;
        public const byte NIC_B5704 = 0x01;
        public const byte NIC_I82546 = 0x02;
        public const byte NIC_I82541 = 0x03;
        public const byte NIC_I82573 = 0x04;
        #endregion

        public const byte RQSA = 0x41;

        #region Sensor event type code 2.0
        /// <summary>
        /// Each row holds: the sensor type in uppercase hex without leading zeros, exactly as
        /// int.ToString("X") prints it; the offset in hex, or "-" for a whole-type entry; the type
        /// name; and the event text. Rows of one type must stay contiguous, because
        /// LookupSensorType stops scanning at the first row of another type. The final "-" row must
        /// stay last, since it ends every scan. As an instance field initializer, the table is
        /// built anew for each GlobalDefine object.
        /// </summary>
        private string[,] SensorTypeCodes = {
            {"1", "-", "Temperature", "Temperature"},
			{"2", "-", "Voltage", "Voltage"},
			{"3", "-", "Current", "Current"},
			{"4", "-", "Fan", "Fan"},
			{"5", "0", "Physical_Security_Chassis_Intrusion", "General_Chassis_Intrusion"},
			{"5", "1", "Physical_Security_Chassis_Intrusion", "Drive Bay intrusion"},
			{"5", "2", "Physical_Security_Chassis_Intrusion", "I/O Card area intrusion"},
			{"5", "3", "Physical_Security_Chassis_Intrusion", "Processor area intrusion"},
			{"5", "4", "Physical_Security_Chassis_Intrusion", "LAN Leash Lost (system has been unplugged from LAN)"},
			{"5", "5", "Physical_Security_Chassis_Intrusion", "Unauthorized dock/undock"},
			{"5", "6", "Physical_Security_Chassis_Intrusion", "FAN area intrusion (supports detection of hot plug fan tampering)"},
			{"6", "0", "Platform_Security_Violation_Attempt", "Secure Mode (Front Panel Lockout) Violation attempt"},
			{"6", "1", "Platform_Security_Violation_Attempt", "Pre-boot Password Violation - user password"},
			{"6", "2", "Platform_Security_Violation_Attempt", "Pre-boot Password Violation attempt - setup password"},
			{"6", "3", "Platform_Security_Violation_Attempt", "Pre-boot Password Violation - network boot password"},
			{"6", "4", "Platform_Security_Violation_Attempt", "Other pre-boot Password Violation"},
			{"6", "5", "Platform_Security_Violation_Attempt", "Out-of-band Access Password Violation"},
			{"7", "0", "Processor", "IERR"},
			{"7", "1", "Processor", "Thermal Trip"},
			{"7", "2", "Processor", "FRB1/BIST failure"},
			{"7", "3", "Processor", "FRB2/Hang in POST failure."},
			{"7", "4", "Processor", "FRB3/Processor Startup/Initialization failure (CPU didn't start)"},
			{"7", "5", "Processor", "Configuration Error (for DMI)"},
			{"7", "6", "Processor", "SM BIOS 'Uncorrectable CPU-complex Error'"},
			{"7", "7", "Processor", "Processor Presence detected"},
			{"7", "8", "Processor", "Processor disabled"},
			{"7", "9", "Processor", "Terminator Presence Detected"},
			{"8", "0", "Power_Supply", "Presence detected"},
			{"8", "1", "Power_Supply", "Power_Supply_Failure_detected"},
			{"8", "2", "Power_Supply", "Predictive Failure asserted"},
			{"8", "3", "Power_Supply", "Power Supply AC lost"},
			{"8", "4", "Power_Supply", "AC lost or out-of-range"},
			{"8", "5", "Power_Supply", "AC out-of-range, but present"},
			{"9", "0", "Power_Unit", "Power Off / Power Down"},
			{"9", "1", "Power_Unit", "Power Cycle"},
			{"9", "2", "Power_Unit", "240VA Power Down"},
			{"9", "3", "Power_Unit", "Interlock Power Down"},
			{"9", "4", "Power_Unit", "AC lost"},
			{"9", "5", "Power_Unit", "Soft Power Control Failure (unit did not respond to request to turn on)"},
			{"9", "6", "Power_Unit", "Power Unit Failure detected"},
			{"A", "-", "Cooling Device", "-"},
			{"B", "-", "Other Units-based Sensor (per units given in SDR)", "-"},
			{"C", "0", "Memory", "Correctable ECC"},
			{"C", "1", "Memory", "Uncorrectable ECC"},
			{"C", "2", "Memory", "Parity"},
			{"C", "3", "Memory", "Memory Scrub Failed (stuck bit)"},
			{"C", "4", "Memory", "Memory Device Disabled"},
			{"C", "5", "Memory", "Correctable ECC / other correctable memory error logging limit reached"},
			{"D", "-", "Drive Slot (Bay)", "-"},
			{"E", "-", "POST Memory Resize", "-"},
			{"F", "0", "System Firmware Progress (formerly POST Error)", "System Firmware Error (POST Error)"},
			{"F", "1", "System Firmware Progress (formerly POST Error)", "System Firmware Hang (uses same Event Data 2 definition as following System Firmware Progress offset)"},
			{"F", "2", "System Firmware Progress (formerly POST Error)", "System Firmware Progress"},

			{"10", "0", "Event Logging Disabled", "Correctable Memory Error Logging Disabled"},
			{"10", "1", "Event Logging Disabled", "Event 'Type' Logging Disabled."},
			{"10", "2", "Event Logging Disabled", "Log Area Reset/Cleared"},
			{"10", "3", "Event Logging Disabled", "All Event Logging Disabled"},
			{"11", "0", "Watchdog 1", "BIOS Watchdog Reset"},
			{"11", "1", "Watchdog 1", "OS Watchdog Reset"},
			{"11", "2", "Watchdog 1", "OS Watchdog Shut Down"},
			{"11", "3", "Watchdog 1", "OS Watchdog Power Down"},
			{"11", "4", "Watchdog 1", "OS Watchdog Power Cycle"},
			{"11", "5", "Watchdog 1", "OS Watchdog NMI / Diagnostic Interrupt"},
			{"11", "6", "Watchdog 1", "OS Watchdog Expired, status only"},
			{"11", "7", "Watchdog 1", "OS Watchdog pre-timeout Interrupt, non-NMI"},
			{"12", "0", "System Event", "System Reconfigured"},
			{"12", "1", "System Event", "OEM System Boot Event"},
			{"12", "2", "System Event", "Undetermined system hardware failure"},

			{"13", "0", "Critical Interrupt", "Front Panel NMI / Diagnostic Interrupt"},
			{"13", "1", "Critical Interrupt", "Bus Timeout"},
			{"13", "2", "Critical Interrupt", "I/O channel check NMI"},
			{"13", "3", "Critical Interrupt", "Software NMI"},
			{"13", "4", "Critical Interrupt", "PCI PERR"},
			{"13", "5", "Critical Interrupt", "PCI SERR"},
			{"13", "6", "Critical Interrupt", "EISA Fail Safe Timeout"},
			{"13", "7", "Critical Interrupt", "Bus Correctable Error"},
			{"13", "8", "Critical Interrupt", "Bus Uncorrectable Error"},
			{"13", "9", "Critical Interrupt", "Fatal NMI (port 61h, bit 7)"},
			{"14", "0", "Button", "Power Button pressed"},
			{"14", "1", "Button", "Sleep Button pressed"},
			{"14", "2", "Button", "Reset Button pressed"},
			{"15", "-", "Module / Board", "-"},
			{"16", "-", "Microcontroller / Coprocessor", "-"},
			{"17", "-", "Add-in Card", "-"},
			{"18", "-", "Chassis", "-"},
			{"19", "-", "Chip Set", "-"},
			{"1A", "-", "Other FRU", "-"},
			{"1B", "-", "Cable / Interconnect", "-"},
			{"1C", "-", "Terminator", "-"},
			{"1D", "0", "System Boot Initiated", "Initiated by power up"},
			{"1D", "1", "System Boot Initiated", "Initiated by hard reset"},
			{"1D", "2", "System Boot Initiated", "Initiated by warm reset"},
			{"1D", "3", "System Boot Initiated", "User requested PXE boot"},
			{"1D", "4", "System Boot Initiated", "Automatic boot to diagnostic"},

			{"1E", "0", "Boot Error", "No bootable media"},
			{"1E", "1", "Boot Error", "Non-bootable diskette left in drive"},
			{"1E", "2", "Boot Error", "PXE Server not found"},
			{"1E", "3", "Boot Error", "Invalid boot sector"},
			{"1E", "4", "Boot Error", "Timeout waiting for user selection of boot source"},
			{"1F", "0", "OS Boot", "A: boot completed"},
			{"1F", "1", "OS Boot", "C: boot completed"},
			{"1F", "2", "OS Boot", "PXE boot completed"},
			{"1F", "3", "OS Boot", "Diagnostic boot completed"},
			{"1F", "4", "OS Boot", "CD-ROM boot completed"},
			{"1F", "5", "OS Boot", "ROM boot completed"},
			{"1F", "6", "OS Boot", "boot completed - boot device not specified"},
			{"20", "0", "OS Critical Stop", "Stop during OS load / initialization"},
			{"20", "1", "OS Critical Stop", "Run-time Stop"},
			{"21", "0", "Slot / Connector", "Fault Status asserted"},
			{"21", "1", "Slot / Connector", "Identify Status asserted"},
			{"21", "2", "Slot / Connector", "Slot / Connector Device installed/attached"},
			{"21", "3", "Slot / Connector", "Slot / Connector Ready for Device Installation."},
			{"21", "4", "Slot / Connector", "Slot/Connector Ready for Device Removal"},
			{"21", "5", "Slot / Connector", "Slot Power is Off"},
			{"21", "6", "Slot / Connector", "Slot / Connector Device Removal Request."},
			{"21", "7", "Slot / Connector", "Interlock asserted."},
			{"21", "8", "Slot / Connector", "Slot is Disabled"},
			{"22", "0", "System ACPI Power State", "S0 / G0 'working'"},
			{"22", "1", "System ACPI Power State", "S1 'sleeping with system h/w & processor context maintained'"},
			{"22", "2", "System ACPI Power State", "S2 'sleeping, processor context lost'"},
			{"22", "3", "System ACPI Power State", "S3 'sleeping, processor & h/w context lost, memory retained.'"},
			{"22", "4", "System ACPI Power State", "S4 'non-volatile sleep / suspend-to disk'"},
			{"22", "5", "System ACPI Power State", "S5 / G2 'soft-off'"},
			{"22", "6", "System ACPI Power State", "S4 / S5 soft-off, particular S4 / S5 state cannot be determined"},
			{"22", "7", "System ACPI Power State", "G3 / Mechanical Off"},
			{"22", "8", "System ACPI Power State", "Sleeping in an S1, S2, or S3 states"},
			{"22", "9", "System ACPI Power State", "G1 sleeping (S1-S4 state cannot be determined)"},
			{"22", "A", "System ACPI Power State", "S5 entered by override"},
			{"22", "B", "System ACPI Power State", "Legacy ON state"},
			{"22", "C", "System ACPI Power State", "Legacy OFF state"},
			{"22", "E", "System ACPI Power State", "Unknown"},

			{"23", "0", "Watchdog 2", "Timer expired, status only (no action, no interrupt)"},
			{"23", "1", "Watchdog 2", "Hard Reset"},
			{"23", "2", "Watchdog 2", "Power Down"},
			{"23", "3", "Watchdog 2", "Power Cycle"},
			{"23", "4", "Watchdog 2", "reserved"},
			{"23", "5", "Watchdog 2", "reserved"},
			{"23", "6", "Watchdog 2", "reserved"},
			{"23", "7", "Watchdog 2", "reserved"},
			{"23", "8", "Watchdog 2", "Timer interrupt"},
			{"24", "0", "Platform Alert", "platform generated page"},
			{"24", "1", "Platform Alert", "platform generated LAN alert"},
			{"24", "2", "Platform Alert", "Platform Event Trap generated, formatted per IPMI PET specification"},
			{"24", "3", "Platform Alert", "platform generated SNMP trap, OEM format"},
			{"25", "0", "Entity Presence", "Entity Present."},
			{"25", "1", "Entity Presence", "Entity Absent."},
			{"26", "-", "Monitor ASIC / IC", "-"},
			{"27", "0", "LAN", "LAN Heartbeat Lost"},
			{"27", "1", "LAN", "LAN Heartbeat"},
			{"28", "0", "Management Subsystem Healt", "sensor access degraded or unavailable"},
			{"28", "1", "Management Subsystem Healt", "controller access degraded or unavailable"},
			{"28", "2", "Management Subsystem Healt", "management controller off-line"},
			{"28", "3", "Management Subsystem Healt", "management controller unavailable"},

            {"C1", "1", "Blade", "OverHeat"},

            {"C2", "1", "PowerSupply", "OverHeat"},

            {"C3", "1", "GigabitSwitch", "OverHeat"},

            {"C4", "1", "Inifiniband", "OverHeat"},

            {"C5", "1", "CMM", "CMM"},
			{"-", "-", "", ""}
			};
        #endregion

        #region Event type code generic 2.0
        /// <summary>
        /// Each row holds the generic event type in hex, the offset in hex and the description, all
        /// in the format int.ToString("X") produces. The last "-" row only ends the scan in
        /// LookupEventType; its text is never returned.
        /// </summary>
        private string[,] EventTypeCodes = {
		{"1", "0", "Lower_Non-critical_-_going_low"},
		{"1", "1", "Lower_Non-critical_-_going_high"},
		{"1", "2", "Lower_Critical_-_going_low"},
		{"1", "3", "Lower_Critical_-_going_high"},
		{"1", "4", "Lower_Non-recoverable_-_going_low"},
		{"1", "5", "Lower_Non-recoverable_-_going_high"},
		{"1", "6", "Upper_Non-critical_-_going_low"},
		{"1", "7", "Upper_Non-critical_-_going_high"},
		{"1", "8", "Upper_Critical_-_going_low"},
		{"1", "9", "Upper_Critical_-_going_high"},
		{"1", "A", "Upper_Non-recoverable_-_going_low"},
		{"1", "B", "Upper_Non-recoverable_-_going_high"},
		{"2", "0", "Transition to Idle"},
		{"2", "1", "Transition to Active"},
		{"2", "2", "Transition to Busy"},
		{"3", "0", "State Deasserted"},
		{"3", "1", "State Asserted"},
		{"4", "0", "Predictive Failure deasserted"},
		{"4", "1", "Predictive Failure asserted"},
		{"5", "0", "Limit Not Exceeded"},
		{"5", "1", "Limit Exceeded"},
		{"6", "0", "Performance Met"},
		{"6", "1", "Performance Lags"},
		{"7", "0", "transition to OK"},
		{"7", "1", "transition to Non-Critical from OK"},
		{"7", "2", "transition to Critical from less severe"},
		{"7", "3", "transition to Non-recoverable from less severe"},
		{"7", "4", "transition to Non-Critical from more severe"},
		{"7", "5", "transition to Critical from Non-recoverable"},
		{"7", "6", "transition to Non-recoverable"},
		{"7", "7", "Monitor"},
		{"7", "8", "Informational"},
		{"8", "0", "Device Removed / Device Absent"},
		{"8", "1", "Device Inserted / Device Present"},
		{"9", "0", "Device Disabled"},
		{"9", "1", "Device Enabled"},
		{"A", "0", "transition to Running"},
		{"A", "1", "transition to In Test"},
		{"A", "2", "transition to Power Off"},
		{"A", "3", "transition to On Line"},
		{"A", "4", "transition to Off Line"},
		{"A", "5", "transition to Off Duty"},
		{"A", "6", "transition to Degraded"},
		{"A", "7", "transition to Power Save"},
		{"A", "8", "Install Error"},
		{"B", "0", "Redundancy Regained"},
		{"B", "1", "Redundancy Lost"},
		{"B", "2", "Redundancy Degraded"},
		{"-", "-", "Redundancy Degraded"}
		};
        #endregion




        #region Public Method

        #region Senser type related method

        /// <summary>
        /// Formats the code in decimal, not hex, so 0x1A gives "26". The string therefore does not
        /// share the key format of the tables.
        /// </summary>
        public string getSensorTypeCode(int TypeCode)
        {
            return TypeCode.ToString();
        }

        /// <summary>
        /// Returns only the type name from column 2, without any event text, and ignores offsets
        /// entirely.
        /// </summary>
        public string getSensorType(int TypeCode)
        {
            // Codes from 0xC0 upward are answered as OEM before any table scan takes place.
            if (TypeCode >= 0xC0)
            {
                return "OEM";
            }

            // 0x00 has no row in the table, so it is answered directly.
            if (TypeCode == 0x00)
            {
                return "undefined";
            }

            // Scans every row, the sentinel included, and returns the first row whose type key
            // matches. Every row of one type carries the same name, so the first match is enough.
            // For example, 0x0C formats as "C" and returns "Memory", while 0x29 to 0xBF find no
            // row and end with "undefined".
            for (int SensorTypeIndex = 0; SensorTypeIndex < SensorTypeCodes.GetLength(0); SensorTypeIndex++)
            {
                if (TypeCode.ToString("X").Equals(SensorTypeCodes[SensorTypeIndex, 0],
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    return SensorTypeCodes[SensorTypeIndex, 2];
                }
            }
            return "undefined";
        }

        /// <summary>
        /// eventData1 is never read, so the result is always the same as the single-argument
        /// overload.
        /// </summary>
        public string getSensorType(int TypeCode, byte eventData1)
        {
            return getSensorType(TypeCode);
        }

        /// <summary>
        /// Unlike getSensorType, this also matches the offset and appends the event text. Callers
        /// pass the low nibble of event data 1 as the offset.
        /// </summary>
        public string LookupSensorType(int SensorType, int Offset)
        {
            if (SensorType >= 0xC0)
            {
                return "OEM";
            }

            // The scan index is shared by the outer and inner loops, so the inner loop continues
            // from the first matching row without restarting.
            int SensorTypeIndex = 0;
            // The "-" sentinel stops the scan, so a type with no rows, such as 0x00 formatted as
            // "0", ends here with "undefined".
            while (SensorTypeCodes[SensorTypeIndex, 0] != "-")
            {
                if (SensorType.ToString("X").Equals(SensorTypeCodes[SensorTypeIndex, 0],
                                                  StringComparison.InvariantCultureIgnoreCase))
                {
                    // Walks only the rows of the matched type. Because the sentinel's key "-"
                    // never equals a hex number, this inner loop cannot run past the end of the
                    // table.
                    while (SensorType.ToString("X").Equals(
                                                SensorTypeCodes[SensorTypeIndex, 0],
                                                StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A "-" offset marks a type without per-offset events. Its name is
                        // returned for any offset, with no event text appended.
                        if (SensorTypeCodes[SensorTypeIndex, 1] == "-")
                            return SensorTypeCodes[SensorTypeIndex, 2];

                        // For example, SensorType 0x07 with Offset 1 matches the row "7","1" and
                        // returns "Processor, Event = Thermal Trip".
                        if (Offset.ToString("X").Equals(
                                                        SensorTypeCodes[SensorTypeIndex, 1],
                                                        StringComparison.InvariantCultureIgnoreCase))
                        {
                            return SensorTypeCodes[SensorTypeIndex, 2] + ", Event = " +
                                   SensorTypeCodes[SensorTypeIndex, 3];
                        }

                        SensorTypeIndex++;
                    }
                    // Reached when every row of the type has been checked without a matching
                    // offset. For example, type 0x22 with offset 0xD finds rows for 0 to C and E
                    // but not D.
                    return "undefined";
                }
                SensorTypeIndex++;
            }
            return "undefined";
        }

        /// <summary>
        /// Only the generic event types 0x01 to 0x0B have rows, so any other type code falls
        /// through to "undefined".
        /// </summary>
        public string LookupEventType(int TypeCode, int Offset)
        {
            int EventTypeIndex = 0;
            // A linear scan that ends at the sentinel row; both the type and the offset must match
            // in the same row.
            while (EventTypeCodes[EventTypeIndex, 0] != "-")
            {
                // Both keys are compared as uppercase hex, ignoring case. For example, TypeCode
                // 0x07 with Offset 2 matches "7","2" and returns "transition to Critical from less
                // severe".
                if (TypeCode.ToString("X").Equals(EventTypeCodes[EventTypeIndex, 0],
                                                StringComparison.InvariantCultureIgnoreCase) &&
                    Offset.ToString("X").Equals(EventTypeCodes[EventTypeIndex, 1],
                                                StringComparison.InvariantCultureIgnoreCase))
                {
                    return EventTypeCodes[EventTypeIndex, 2];
                }
                EventTypeIndex++;
            }
            return "undefined";
        }

        public string getEventType(int TypeCode, byte SType, byte EData1, byte EData2, byte EData3)
        {
            // Supplies a zeroed two-byte array for the six-argument overload, which never reads
            // it, so the result depends only on TypeCode, SType and EData1.
            byte[] productID = new byte[2]; //always  two bytes
            return getEventType(TypeCode, SType, EData1, EData2, EData3, productID);
        }

        /// <summary>
        /// Builds a compact colon-separated key instead of readable text, keeping the direction
        /// flag, the type code and the offset as raw values.
        /// </summary>
        public string getEventTypenOffset(int TypeCode, byte EData1)
        {
            // Masking with 0x7F removes the direction bit and leaves the 7-bit event type.
            int code = TypeCode & 0x7f;
            // A clear bit 7 means assertion, following the same rule as getEventType.
            bool asserted = (TypeCode & 0x80) == 0;

            string name;
            // bool formats as "True" or "False" and the numbers in decimal. For example, TypeCode
            // 0x81 with EData1 0x32 gives "False:1:2".
            name = asserted + ":" + code + ":" + (EData1 & 0x0f);
            return name;
        }

        /// <summary>
        /// Joins the two event data bytes unchanged so callers can display or compare them.
        /// </summary>
        public string getData(byte EData2, byte EData3)
        {
            // The byte-plus-string expression concatenates in decimal, so 0x0A and 0xFF give
            // "10:255".
            string data = EData2 + ":" + EData3;
            return data;
        }

        /// <summary>
        /// Bit 7 of TypeCode is the direction flag (clear means assertion) and bits 0-6 are the
        /// event type; the low nibble of EData1 is the offset. Example: 0x81 with EData1 0x02 gives
        /// "De-assertion: Lower_Critical_-_going_low". SType is read only for sensor-specific events;
        /// EData2, EData3 and productID are not read.
        /// </summary>
        public string getEventType(int TypeCode, byte SType, byte EData1, byte EData2, byte EData3, byte[] productID)
        {
            // Bit 7 clear means assertion, and the prefix chosen here is kept only by the two
            // lookup branches below.
            bool asserted = (TypeCode & 0x80) == 0;
            int code = TypeCode & 0x7f;
            string name = null;
            if (asserted)
            {
                name = "Assertion: ";
            }
            else
            {
                name = "De-assertion: ";
            }

            // Type 0 returns "unspecified" with no assertion or de-assertion prefix.
            if (code == 0)
            {
                return "unspecified";
            }
            else if (code >= 0x01 && code <= 0x0B)
            {
                // Generic event types look up the offset in EventTypeCodes; an unknown offset
                // yields the prefix followed by "undefined".
                name = name + LookupEventType(code, (EData1 & 0x0f));
            }
            else if (code == 0x6F || code == 0x70)
            {
                // Sensor-specific: the offset is looked up under the sensor type SType.
                name = name + LookupSensorType(SType, (EData1 & 0x0f));
            }
            else if (code >= 0x70 && code <= 0x7F)
            {
                // Because 0x70 is already taken by the sensor-specific branch above, this branch
                // returns "OEM" only for 0x71 to 0x7F.
                return "OEM";
            }
            else
            {
                // Covers 0x0C to 0x6E. The prefix is dropped here, just as in the OEM and
                // unspecified cases.
                return "reserved";
            }
            // For example, 0x6F with SType 0x08 and EData1 0x01 returns "Assertion: Power_Supply,
            // Event = Power_Supply_Failure_detected".
            return name;
        }
        #endregion
        #endregion

    }
}
