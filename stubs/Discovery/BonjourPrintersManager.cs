// Stand-in for the installer's printer discovery library: an mDNS search for printers of the
// given service types, reporting each printer found and the end of the search.
using Makaretu.Dns;
using PrinterDiscovery.Models;
using PrinterDiscovery.Sockets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PrinterDiscovery.Mdns
{
    /// <summary>
    /// Sends one multicast query per service type, with trailing dots dropped. For each answer it
    /// matches PTR records of those types, takes the host from the instance's SRV record and the
    /// address from an A record or a unicast lookup. Each instance is reported once, until the
    /// timer ends the search.
    /// </summary>
    public sealed class BonjourPrintersManager : IDisposable
    {
        private readonly Func<UdpMulticastClient> multicastFactory;
        private readonly Func<UdpUnicastClient> unicastFactory;
        private readonly LogHelper log;
        private readonly HashSet<string> found = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly object sync = new object();
        private UdpMulticastClient multicast;
        private UdpUnicastClient unicast;
        private List<string> serviceTypes = new List<string>();
        private Timer timer;

        public BonjourPrintersManager(Func<UdpMulticastClient> multicastFactory, Func<UdpUnicastClient> unicastFactory, LogHelper log)
        {
            this.multicastFactory = multicastFactory;
            this.unicastFactory = unicastFactory;
            this.log = log;
        }

        public event DeviceFoundEventHandler DeviceFound;

        public event EventHandler DiscoveryCompleted;

        /// <summary>Queries each service type, and reports DiscoveryCompleted once the timeout has passed.</summary>
        public void StartSearch(TimeSpan timeout, List<string> types)
        {
            StopSearch();
            serviceTypes = types.Select(t => t.TrimEnd('.')).ToList();
            multicast = multicastFactory();
            unicast = unicastFactory();
            multicast.AnswerReceived += OnAnswer;
            timer = new Timer(_ => Complete(), null, timeout, Timeout.InfiniteTimeSpan);
            foreach (string type in serviceTypes)
                multicast.Query(type);
        }

        private void Complete()
        {
            if (StopSearchInternal())
                DiscoveryCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Ends the search; no event follows.</summary>
        public void StopSearch()
        {
            StopSearchInternal();
        }

        private bool StopSearchInternal()
        {
            lock (sync)
            {
                if (timer == null)
                    return false;
                timer.Dispose();
                timer = null;
                multicast.AnswerReceived -= OnAnswer;
                multicast.Dispose();
                return true;
            }
        }

        private void OnAnswer(Message message)
        {
            List<ResourceRecord> records = message.Answers.Concat(message.AdditionalRecords).ToList();
            foreach (PTRRecord pointer in records.OfType<PTRRecord>().Where(p => serviceTypes.Contains(p.Name.ToString().TrimEnd('.'), StringComparer.OrdinalIgnoreCase)))
            {
                string instance = pointer.DomainName.ToString();
                SRVRecord service = records.OfType<SRVRecord>().FirstOrDefault(s => s.Name.ToString() == instance);
                string host = service?.Target.ToString().TrimEnd('.');
                string address = records.OfType<ARecord>().FirstOrDefault(a => host != null && a.Name.ToString().TrimEnd('.') == host)?.Address.ToString()
                    ?? (host == null ? null : unicast.Resolve(host));
                string model = records.OfType<TXTRecord>().Where(t => t.Name.ToString() == instance).SelectMany(t => t.Strings)
                    .Where(s => s.StartsWith("ty=") || s.StartsWith("product=")).Select(s => s.Substring(s.IndexOf('=') + 1).Trim('(', ')')).FirstOrDefault();
                lock (sync)
                {
                    if (address == null || timer == null || !found.Add(instance))
                        continue;
                }
                log.Log("found " + instance + " at " + address);
                DeviceFound?.Invoke(this, new DeviceFoundEventArgs(new BonjourDevice
                {
                    ModelName = model ?? instance.Split('.')[0],
                    IpAddress = address,
                    Hostname = host
                }));
            }
        }

        public void Dispose()
        {
            StopSearch();
        }
    }
}
