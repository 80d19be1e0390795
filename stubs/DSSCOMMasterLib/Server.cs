// Stand-in for MicroStrategy's DSSCOMMasterLib (not to be had here): the objects that a session on the
// Intelligence Server stand-in hands out, each read from the server's file (see DataSource.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace DSSCOMMasterLib
{
    internal class Session : IDSSSession
    {
        private readonly XElement _server;

        public Session(XElement server)
        {
            _server = server;
        }

        // The server has one component, whatever the role
        public IDSSComponent this[EnumDSSComponentRole Role] => new Component(_server);

        public IDSSServerAdmin ServerAdmin => new ServerAdmin { ServerID = (string)_server.Attribute("ID") };

        public IDSSSource ObjectSource => new Source(_server);

        // Nothing is held open between calls
        public void Close()
        {
        }
    }

    internal class ServerAdmin : IDSSServerAdmin
    {
        public string ServerID { get; set; }
    }

    internal class Source : IDSSSource
    {
        private readonly XElement _server;

        public Source(XElement server)
        {
            _server = server;
        }

        public IDSSObjectInfo FindObject(string ID, EnumDSSObjectType Type, EnumDSSSourceFlags Flags = EnumDSSSourceFlags.DssSourceDefault, IDSSUserRuntime pUserRuntime = null, int Cookie = 0, int UserData = 0)
        {
            if (Type == EnumDSSObjectType.DssTypeServerDef && (string)_server.Attribute("ID") == ID)
                return new ServerDef(_server);
            var element = _server.Elements(Type == EnumDSSObjectType.DssTypeProject ? "Project" : "DBRole")
                .FirstOrDefault(e => (string)e.Attribute("ID") == ID);
            if (element != null && Type == EnumDSSObjectType.DssTypeProject)
                return new Project(element);
            if (element != null && Type == EnumDSSObjectType.DssTypeDBRole)
                return new DBRole(element);
            throw new COMException("Object " + ID + " of type " + Type + " not found");
        }

        public object ExecuteCommand(EnumDSSSourceCommands pCommand, ref object pIn, int iFlags = 0, IDSSUserRuntime pUserRuntime = null)
        {
            return StandIn.Value(_server, "Command", pCommand) ?? throw new COMException("Command " + pCommand + " not supported");
        }
    }

    internal class Component : IDSSComponent, IDSSClientServices6, IDSSSource6, IDSSSecurityService
    {
        private readonly XElement _server;

        public Component(XElement server)
        {
            _server = server;
        }

        public IDSSSecurityService SecurityService => this;

        public object get_SecurityPolicy(EnumDSSSecurityPolicy iPolicyType)
        {
            return StandIn.Value(_server, "SecurityPolicy", iPolicyType);
        }

        public bool QueryChangeJournal(IDSSUserRuntime ipUserRuntime = null)
        {
            return (bool)_server.Element("ChangeJournal").Attribute("Enabled");
        }
    }

    internal class ObjectInfo : IDSSObjectInfo
    {
        public ObjectInfo(XElement element)
        {
            Name = (string)element.Attribute("Name");
        }

        public IDSSObjectInfo Info => this;

        public string Name { get; set; }

        public IDSSPropertyGroup PropertySets { get; protected set; }
    }

    internal class ServerDef : ObjectInfo, IDSSServerDef3
    {
        private readonly XElement _server;

        public ServerDef(XElement server) : base(server)
        {
            _server = server;
        }

        public IDSSProcessingUnits ProcessingUnits => new ProcessingUnits(_server.Elements("ProcessingUnit"), e => new ProcessingUnit(e));

        public IDSSChannels Channels => new Channels(_server.Elements("Channel"), e => new Channel(e));

        public IDSSProjectReferences ProjectReferences => new ProjectReferences(_server.Elements("Project"), e => new ProjectReference(e));

        public object this[EnumDSSServerSettingID SettingID]
        {
            get => StandIn.Value(_server, "Setting", SettingID);
            set => throw new NotImplementedException();
        }
    }

    internal class Project : ObjectInfo, IDSSProject5
    {
        public Project(XElement project) : base(project)
        {
            PropertySets = new PropertyGroup(project.Elements("PropertySet"),
                s => new PropertySet(s.Elements("Property"), p => new Property(StandIn.Value(p))));
        }
    }

    internal class DBRole : ObjectInfo, IDSSDBRole3
    {
        public DBRole(XElement role) : base(role)
        {
            Queue = new Queue(role);
        }

        public IDSSQueue Queue { get; }
    }

    internal class ProjectReference : IDSSProjectReference
    {
        private readonly XElement _project;

        public ProjectReference(XElement project)
        {
            _project = project;
            Name = (string)project.Attribute("Name");
            ID = (string)project.Attribute("ID");
        }

        public string Name { get; set; }

        public string ID { get; set; }

        public object this[EnumDSSServerProjectSettingID SettingID]
        {
            get => StandIn.Value(_project, "Setting", SettingID);
            set => throw new NotImplementedException();
        }
    }

    internal class ProcessingUnit : IDSSProcessingUnit
    {
        public ProcessingUnit(XElement unit)
        {
            Name = (string)unit.Attribute("Name");
            Queue = new Queue(unit);
        }

        public string Name { get; set; }

        public IDSSQueue Queue { get; }
    }

    // A processing unit's or a DB role's queue: its <Queue>s are the sub-queues
    internal class Queue : IDSSQueue
    {
        public Queue(XElement queue)
        {
            Name = (string)queue.Attribute("Name");
            InitThreadCount = (int?)queue.Attribute("InitThreads") ?? 0;
            MaxThreadCount = (int?)queue.Attribute("MaxThreads") ?? 0;
            SubQueues = new Queues(queue.Elements("Queue"), e => new Queue(e));
        }

        public string Name { get; set; }

        public IDSSQueues SubQueues { get; }

        public int InitThreadCount { get; set; }

        public int MaxThreadCount { get; set; }
    }

    internal class Channel : IDSSChannel
    {
        public Channel(XElement channel)
        {
            Name = (string)channel.Attribute("Name");
            MaxConnection = (int)channel.Attribute("MaxConnection");
        }

        public string Name { get; set; }

        public int MaxConnection { get; set; }
    }

    internal class Property : IDSSProperty
    {
        private readonly object _value;

        public Property(object value)
        {
            _value = value;
        }

        public object get_Value()
        {
            return _value;
        }

        public void set_Value(ref object pValue)
        {
            throw new NotImplementedException();
        }
    }

    internal class ProcessingUnits : Items<IDSSProcessingUnit>, IDSSProcessingUnits
    {
        public ProcessingUnits(IEnumerable<XElement> elements, Func<XElement, IDSSProcessingUnit> make) : base(elements, make) { }
    }

    internal class Queues : Items<IDSSQueue>, IDSSQueues
    {
        public Queues(IEnumerable<XElement> elements, Func<XElement, IDSSQueue> make) : base(elements, make) { }
    }

    internal class Channels : Items<IDSSChannel>, IDSSChannels
    {
        public Channels(IEnumerable<XElement> elements, Func<XElement, IDSSChannel> make) : base(elements, make) { }
    }

    internal class ProjectReferences : Items<IDSSProjectReference>, IDSSProjectReferences
    {
        public ProjectReferences(IEnumerable<XElement> elements, Func<XElement, IDSSProjectReference> make) : base(elements, make) { }
    }

    internal class PropertyGroup : Items<IDSSPropertySet>, IDSSPropertyGroup
    {
        public PropertyGroup(IEnumerable<XElement> elements, Func<XElement, IDSSPropertySet> make) : base(elements, make) { }
    }

    internal class PropertySet : Items<IDSSProperty>, IDSSPropertySet
    {
        public PropertySet(IEnumerable<XElement> elements, Func<XElement, IDSSProperty> make) : base(elements, make) { }
    }
}
