using System;
using System.Collections;

namespace IPMICore.Protocol
{
	/// <summary>
	/// Session Header for the use of RMCP+ 
	/// </summary>
	public class SessionHeaderPlus
	{
		public byte AuthType;
		public byte payLoadType;

		public byte[] SessionID=new byte[4];
		public byte[] SessionSeq=new byte[4];

		public byte[] OEM_IANA=new byte[4];
		public byte[] OEM_Payload_ID=new byte[2];

    public SessionHeaderPlus()
    {
			
    }
		public byte size()
		{
			// Fixed 10 bytes: auth type, payload type, 4-byte session ID, 4-byte sequence number.
			// OEM fields are never serialized.
			return 10;
		}
		public byte[] rawData()
		{
			// Layout is data[0] auth type, data[1] payload type, data[2..5] session ID, data[6..9]
			// sequence number.
			byte[] data=new byte[size()];
			data[0]=AuthType;
			data[1]=payLoadType;
			Array.Copy(SessionID,0,data,2,4);
			Array.Copy(SessionSeq,0,data,6,4); 
			return data;
		}
		//for the IPMI 1.5 session
		public void init(ArrayList pPara)
		{
			// Expects three byte arrays in order: auth type, sequence number, session ID. Arrays
			// shorter than 4 bytes make the copies throw.
			byte[] raw=(byte[])pPara[0];	//for authtype
			AuthType=raw[0]; // Auth Type
			
			raw=(byte[])pPara[1];	//for session sequence no
			System.Array.Copy(raw,0,SessionSeq,0,4);

			raw=(byte[])pPara[2];	//for session ID
			System.Array.Copy(raw,0,SessionID,0,4);
			
		}
		   public void  setAuthTypeToBeRMCPPLus()
          {
          	AuthType= 0x06;
          }
		//for ipmi v2.0 session only
		public void initForRMCPPlus(ArrayList pPara)
		{
			byte[] raw=(byte[])pPara[0];	//for authtype
			AuthType=raw[0]; // Auth Type
			
			raw=(byte[])pPara[1];	//for payload type
			payLoadType=raw[0];
			
			raw=(byte[])pPara[2];	//for session sequence no
			System.Array.Copy(raw,0,SessionSeq,0,4);

			raw=(byte[])pPara[3];	//for session ID
			System.Array.Copy(raw,0,SessionID,0,4);
			
		}

		 public void  setPayLoadType(byte payLoadType)  
		{
			this.payLoadType=payLoadType;
      	}


	}
}
