using System.Net;
using System.Net.Sockets;

/// <summary>
/// Picks the address family of a server address, so that IPv6-only networks connect too.
/// </summary>
public class IPv6SupportMidleware
{
    public static void getIPType(string serverIp, string serverPort, out string newServerIp, out AddressFamily ipType)
    {
        newServerIp = serverIp;
        ipType = AddressFamily.InterNetwork;
        IPAddress address;
        if (!IPAddress.TryParse(serverIp, out address))
        {
            address = Dns.GetHostAddresses(serverIp)[0];
            newServerIp = address.ToString();
        }
        ipType = address.AddressFamily;
    }
}
