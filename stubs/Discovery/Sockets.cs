// Stand-in for the installer's printer discovery library: the network clients and their log.
using Makaretu.Dns;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace PrinterDiscovery.Sockets
{
    /// <summary>Writes the discovery's messages to the standard trace.</summary>
    public class LogHelper
    {
        public void Log(string message) => System.Diagnostics.Trace.WriteLine("Discovery: " + message);
    }

    public static class Logging
    {
        public static LogHelper LogHelperSingleton { get; } = new LogHelper();
    }

    /// <summary>Sends mDNS queries to the multicast group and hands on the answers that come back.</summary>
    public sealed class UdpMulticastClient : IDisposable
    {
        private readonly LogHelper log;
        private MulticastService service;

        public UdpMulticastClient(LogHelper log)
        {
            this.log = log;
        }

        public event Action<Message> AnswerReceived;

        public void Query(string serviceType)
        {
            if (service == null)
            {
                service = new MulticastService();
                service.AnswerReceived += (sender, e) => AnswerReceived?.Invoke(e.Message);
                service.Start();
            }
            log.Log("query " + serviceType);
            service.SendQuery(serviceType, DnsClass.IN, DnsType.PTR);
        }

        public void Dispose()
        {
            service?.Stop();
            service?.Dispose();
            service = null;
        }
    }

    /// <summary>Resolves a host name that an answer left without an address.</summary>
    public sealed class UdpUnicastClient
    {
        private readonly LogHelper log;

        public UdpUnicastClient(LogHelper log)
        {
            this.log = log;
        }

        public string Resolve(string hostname)
        {
            try
            {
                return Dns.GetHostAddresses(hostname).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString();
            }
            catch (SocketException e)
            {
                log.Log("cannot resolve " + hostname + ": " + e.Message);
                return null;
            }
        }
    }
}
