// Stand-in for MicroStrategy's DSSCOMMasterLib (not to be had here): the data source and the data source
// enumerator that src/ creates. An Intelligence Server is the file <Location>.xml, and the data sources
// of the registry are DataSources.xml, both in the folder that DSSCOM_SERVERS names (else the current one).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace DSSCOMMasterLib
{
    public class DSSDataSource : IDSSDataSource
    {
        private XElement _server;

        public string Name { get; set; }
        public EnumDSSConnectionMode Mode { get; set; }
        public EnumDSSDataSourceType Type { get; set; }
        public string Location { get; set; }
        public int port { get; set; }
        public string ProjectName { get; set; }
        public EnumDSSAuthModes AuthMode { get; set; }
        public string login { get; set; }
        public string Passwd { get; set; }
        public EnumDSSApplicationType ApplicationType { get; set; }

        // One data source a project of the server, in file order
        public IDSSDataSourceEnumerator this[EnumDSSDataSourceRefreshOption Flag] =>
            new DSSDataSourceEnumerator(_server.Elements("Project"), p => new DSSDataSource
            {
                Name = Name, Location = Location, port = port, ProjectName = (string)p.Attribute("Name")
            });

        public void Init()
        {
            var file = Path.Combine(StandIn.Folder, Location + ".xml");
            _server = File.Exists(file) ? XElement.Load(file) : null;
            if (_server == null || (int)_server.Attribute("Port") != port)
            {
                _server = null;
                throw new COMException("Unable to connect to Intelligence Server " + Location + " on port " + port);
            }
        }

        public IDSSSession CreateSession()
        {
            if (!_server.Elements("Login").Any(l => (string)l.Attribute("Name") == login && (string)l.Attribute("Password") == (Passwd ?? "")))
                throw new COMException("Login failed for user " + login);
            return new Session(_server);
        }
    }

    public class DSSDataSourceEnumerator : Items<IDSSDataSource>, IDSSDataSourceEnumerator
    {
        public DSSDataSourceEnumerator()
        {
        }

        internal DSSDataSourceEnumerator(IEnumerable<XElement> elements, Func<XElement, IDSSDataSource> make) : base(elements, make)
        {
        }

        public void LoadFromRegistry()
        {
            Load(XElement.Load(Path.Combine(StandIn.Folder, "DataSources.xml")).Elements("DataSource"), d => new DSSDataSource
            {
                Name = (string)d.Attribute("Name"),
                Location = (string)d.Attribute("Location"),
                port = (int)d.Attribute("Port"),
                login = (string)d.Attribute("Login"),
                Passwd = (string)d.Attribute("Password"),
                AuthMode = StandIn.Parse<EnumDSSAuthModes>(d, "AuthMode"),
                Type = StandIn.Parse<EnumDSSDataSourceType>(d, "Type"),
                Mode = StandIn.Parse<EnumDSSConnectionMode>(d, "Mode")
            });
        }
    }

    // A collection of the COM library: an enumeration in file order, Item by 1-based position or by Name
    public class Items<T> : IEnumerable
    {
        private List<XElement> _elements = new List<XElement>();
        private List<T> _items = new List<T>();

        protected Items()
        {
        }

        internal Items(IEnumerable<XElement> elements, Func<XElement, T> make)
        {
            Load(elements, make);
        }

        protected void Load(IEnumerable<XElement> elements, Func<XElement, T> make)
        {
            _elements = elements.ToList();
            _items = _elements.Select(make).ToList();
        }

        public T Item(ref object Index)
        {
            var name = Index as string;
            var i = Index is int n ? n - 1 : _elements.FindIndex(e => (string)e.Attribute("Name") == name);
            if (i < 0 || i >= _items.Count)
                throw new COMException("Item " + Index + " not found");
            return _items[i];
        }

        public int Count()
        {
            return _items.Count;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    internal static class StandIn
    {
        public static string Folder => Environment.GetEnvironmentVariable("DSSCOM_SERVERS") ?? Directory.GetCurrentDirectory();

        public static TEnum Parse<TEnum>(XElement element, string attribute)
        {
            return (TEnum)Enum.Parse(typeof(TEnum), (string)element.Attribute(attribute));
        }

        // The Value of the child element whose Name is that enumeration member (any of its names); null when absent
        public static object Value(XElement owner, string element, Enum name)
        {
            return Value(owner.Elements(element).FirstOrDefault(e => Enum.Parse(name.GetType(), (string)e.Attribute("Name")).Equals(name)));
        }

        // An int where the Value reads as a whole number, else a string
        public static object Value(XElement element)
        {
            var value = (string)element?.Attribute("Value");
            return int.TryParse(value, out var number) ? (object)number : value;
        }
    }
}
