// Stand-in for System.Printing: a queue is the folder $PRINTHOST_ROOT/printers/<queue>, its tickets
// and capabilities the files default.xml, user.xml and capabilities.xml there.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace System.Printing
{
    /// <summary>
    /// Tickets are reread from their files on every get until a setter stores one. Commit writes
    /// back only tickets that were set, and PrintServer does nothing.
    /// </summary>
    public enum PrintSystemDesiredAccess
    {
        None = 0,
        AdministrateServer = 983041,
        EnumerateServer = 131074,
        UsePrinter = 131080,
        AdministratePrinter = 983052
    }

    public sealed class PrintServer : IDisposable
    {
        public void Commit() { }

        public void Dispose() { }
    }

    public sealed class PrintTicket
    {
        internal XDocument Document;

        public PrintTicket(Stream xmlStream)
        {
            Document = XDocument.Load(xmlStream);
        }

        internal PrintTicket(XDocument document)
        {
            Document = new XDocument(document);
        }

        public void SaveTo(Stream outStream) => Document.Save(outStream);

        public MemoryStream GetXmlStream()
        {
            MemoryStream stream = new MemoryStream();
            Document.Save(stream);
            stream.Position = 0;
            return stream;
        }
    }

    public sealed class ValidationResult
    {
        internal ValidationResult(PrintTicket ticket)
        {
            ValidatedPrintTicket = ticket;
        }

        public PrintTicket ValidatedPrintTicket { get; }
    }

    public sealed class PrintQueue : IDisposable
    {
        private readonly string folder;
        private PrintTicket defaultTicket;
        private PrintTicket userTicket;

        public PrintQueue(PrintServer server, string printQueueName, PrintSystemDesiredAccess desiredAccess)
        {
            folder = HostState.PrinterFolder(printQueueName);
            if (!Directory.Exists(folder))
                throw new InvalidOperationException("An exception occurred while creating the PrintQueue object. The printer name is invalid: " + printQueueName);
            Name = printQueueName;
        }

        public string Name { get; }

        private PrintTicket Read(string file) => new PrintTicket(XDocument.Load(Path.Combine(folder, file)));

        public PrintTicket DefaultPrintTicket
        {
            get => defaultTicket ?? Read("default.xml");
            set => defaultTicket = value;
        }

        public PrintTicket UserPrintTicket
        {
            get => userTicket ?? Read("user.xml");
            set => userTicket = value;
        }

        public MemoryStream GetPrintCapabilitiesAsXml() => new MemoryStream(File.ReadAllBytes(Path.Combine(folder, "capabilities.xml")));

        /// <summary>Each top-level Feature, ParameterInit and Property of the delta replaces the base's of that name, or joins it.</summary>
        public ValidationResult MergeAndValidatePrintTicket(PrintTicket basePrintTicket, PrintTicket deltaPrintTicket)
        {
            // System.Printing also validates the merged ticket against the printer's capabilities
            // and resolves conflicts; this stub only merges by element name.
            XDocument merged = new XDocument(basePrintTicket.Document);
            XElement root = merged.Root;
            foreach (XElement item in deltaPrintTicket.Document.Root.Elements())
            {
                string name = (string)item.Attribute("name");
                XElement existing = root.Elements(item.Name).FirstOrDefault(e => (string)e.Attribute("name") == name);
                if (existing != null)
                    existing.ReplaceWith(new XElement(item));
                else
                    root.Add(new XElement(item));
            }
            return new ValidationResult(new PrintTicket(merged));
        }

        public void Commit()
        {
            defaultTicket?.Document.Save(Path.Combine(folder, "default.xml"));
            userTicket?.Document.Save(Path.Combine(folder, "user.xml"));
        }

        public void Dispose() { }
    }
}
