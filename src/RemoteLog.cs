using System.Net.Sockets;
using System.Text;

/// <summary>
/// Sends the log lines to the log server of the settings (UDP); off while no address is set.
/// </summary>
public class RemoteLog
{
    public static readonly RemoteLog Instance = new RemoteLog();
    private UdpClient client;

    public void Start(string ip, int port)
    {
        if (client != null)
            client.Close();
        client = string.IsNullOrEmpty(ip) || port <= 0 ? null : new UdpClient(ip, port);
    }

    public void Send(string line)
    {
        if (client == null)
            return;
        byte[] bytes = Encoding.UTF8.GetBytes(line);
        client.Send(bytes, bytes.Length);
    }
}
