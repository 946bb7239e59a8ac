/*
 * Groups a payload's confidentiality header and trailer bytes around an IPMI message, with a
 * two-byte length field.
 */
namespace IPMICore.Protocol
{
    public  class Payload
    {
    	
    	internal byte[] confidentialityHeader;
    	IPMIMessage ipmiMessage;
    	internal byte[] confidentialityTrailer;
    	internal byte[]payloadLength=new byte[2];
    	
        public Payload()
        {
            
        }
	 void calPayloadLength()
	 {
	    int size=ipmiMessage.size();
	 
	  }
	  
    }
}
