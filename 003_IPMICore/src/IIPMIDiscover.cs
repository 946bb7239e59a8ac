/*
 * Declares probing an IP address for IPMI, then reading back the version found and a status code.
 */
namespace IPMICore
{
    // Discover Interface
    public interface IIPMIDiscover
    {
        IIPMIDiscover GetIPMIInterface();
        bool RunDiscover(string ipAddress, bool bIPMI20, bool bIPMI15);
        string GetIPMIVersion();
        int GetStatus();
    }
}
