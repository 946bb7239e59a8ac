/*
 * Singleton that picks the RMCP packet class from the session's IPMI version. IPMIV20Plus gets
 * RMCPPlus. IPMIV15 and any other value get plain RMCP.
 */
namespace IPMICore.Protocol
{
    class RMCPFactory
    {
        public static readonly RMCPFactory instance = new RMCPFactory();
        GlobalDefine gd = new GlobalDefine();

        /**
         * @param session Session holding the IPMI version.
         * @return Protocol::RMCP
         */
        public virtual RMCP createRMCP(CSession session)
        {
            if (session.IPMIVersion == GlobalDefine.IPMIV15)
            {
                return new RMCP();
                
            }
            else if (session.IPMIVersion == GlobalDefine.IPMIV20Plus)
            {
                return new RMCPPlus();
            }
            else
                return new RMCP();
        }

        /// <summary>
        /// Returns the same object as the public instance field, so both routes share one factory.
        /// </summary>
        public static RMCPFactory Instance
        {
            get { return instance; }
        }
    }
}
