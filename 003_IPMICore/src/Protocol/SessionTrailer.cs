namespace IPMICore.Protocol
{
	/// <summary>
	/// Session Trailer
	/// </summary>
	public class SessionTrailer
	{
		public byte[] integrityPAD;//pad bytes for integrity field
		/// <summary>
		/// Only meaningful when encryption pads the payload.
		/// </summary>
		public byte padLength;//when encryption with key 1. pad length
		/// <summary>
		/// Defaults to 7 for v2 trailers.
		/// </summary>
		public byte nextHeader=7;//for ipmi v2 session trailer
		public byte[] authCode;//integrity data
		public SessionTrailer()
		{
			
		}
		/// <summary>
		/// Base trailer reports zero bytes; subclasses override with their real size.
		/// </summary>
		public virtual int size()
		{
			return 0;
		} 
	}
}
