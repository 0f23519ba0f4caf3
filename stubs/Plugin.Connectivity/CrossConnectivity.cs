// Stand-in for the Plugin.Connectivity package (not served here): tells whether the machine
// has a network connection, from its real network state.
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static Conectividad Current { get; } = new Conectividad();
    }

    public class Conectividad
    {
        public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
    }
}
