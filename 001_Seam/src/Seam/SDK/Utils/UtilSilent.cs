/*
 * Finds the hardware address of the network interface used to reach a host and builds an
 * identifier from it. GetCurrentMAC opens a TCP connection on port 80 to learn the local IP
 * address chosen, then searches each interface's unicast addresses for it; SilentId repeats this
 * on every read.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Net.NetworkInformation;


namespace Seam.SDK.Utils
{
    public class UtilSilent
    {
        public static PhysicalAddress GetCurrentMAC(string allowedURL)
        {
            var socket = new TcpClient();
            // Only the first resolved address is tried; Connect blocks and throws on failure, so
            // the loop below follows an established connection.
            socket.Client.Connect(new IPEndPoint(Dns.GetHostAddresses(allowedURL)[0], 80));

            while (!socket.Connected)
            {
                Thread.Sleep(500);
            }

            IPAddress localIPAddr = ((IPEndPoint)socket.Client.LocalEndPoint).Address;
            socket.Client.Disconnect(false);

            var activeNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            socket.Close();

            if (activeNetworkInterfaces.Length > 0)
            {
                foreach (var networkInterface in activeNetworkInterfaces)
                {
                    var unicastIPAddressInformationCollection = networkInterface.GetIPProperties().UnicastAddresses;
                    if ((unicastIPAddressInformationCollection) != null && unicastIPAddressInformationCollection.Count > 0)
                    {
                        for (int addrIndex = 0; addrIndex < unicastIPAddressInformationCollection.Count; addrIndex++)
                        {
                            if ((unicastIPAddressInformationCollection[addrIndex].Address).Equals(localIPAddr))
                            {
                                // The first interface holding the local IP wins; null is returned
                                // if none matches.
                                return networkInterface.GetPhysicalAddress();
                            }
                        }
                    }
                }
            }

            return null;
        }

        public static string SilentId
        {
            get
            {
                PhysicalAddress macAddress = GetCurrentMAC("silent-id.example");

                // Base64 of the address bytes with / and + replaced by _ and -; a 6-byte address
                // gives 8 characters after the prefix.
                return "SU_" + Convert.ToBase64String(macAddress.GetAddressBytes())
                    .Replace("/", "_")
                    .Replace("+", "-");
            }
        }
    }
}
