/*
 * Declares the COM interop interfaces used to reach a server through a session: the server's
 * admin, its definition, an object source and user runtimes. The interfaces are marked ComImport
 * with fixed GUIDs and TypeIdentifier, so they can match embedded interop types by GUID instead of
 * needing one shared assembly. Calls go to the COM object through the listed DispIds and
 * marshalling rules, since no method has a managed body. A session returns its server admin, its
 * components by role and an object source. The source finds objects and runs commands, optionally
 * on behalf of a user runtime.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace DSSCOMMasterLib
{
	[ComImport]
	[Guid("F89A159E-C088-4F6A-AA55-3425827275BC")]
	[TypeIdentifier]
	public interface IDSSSecurityService
	{
		/// <summary>
		/// Declared as a plain method with SpecialName rather than as a C# indexed property, so
		/// callers call get_SecurityPolicy directly; the VARIANT result arrives as object and must
		/// be cast by the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[SpecialName]
		object get_SecurityPolicy([In] EnumDSSSecurityPolicy iPolicyType);
	}
	[ComImport]
	[Guid("6A228FDE-2EA8-11D1-AAB6-00A024D1C496")]
	[TypeIdentifier]
	public interface IDSSServerAdmin
	{
		[DispId(36)]
		string ServerID
		{
			// The server identifier comes back as a BSTR that the marshaller converts to a managed
			// string.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(36)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}
	/// <summary>
	/// DefaultMember("Info") makes Info the default property, matching its DispId of 0.
	/// </summary>
	[ComImport]
	[DefaultMember("Info")]
	[Guid("262F1E10-A6FB-11D1-AAF8-00A024D1C496")]
	[TypeIdentifier]
	public interface IDSSServerDef
	{
		[DispId(0)]
		IDSSObjectInfo Info
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	[ComImport]
	[Guid("8CBD4EF3-8ED0-4729-AC87-9652334CEB66")]
	[TypeIdentifier]
	[DefaultMember("Info")]
	public interface IDSSServerDef2 : IDSSServerDef
	{
		/// <summary>
		/// Info is declared again with new in each derived server definition interface, so every
		/// level lists it with the same DispId 0 as the base.
		/// </summary>
		[DispId(0)]
		new IDSSObjectInfo Info
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	[ComImport]
	[Guid("62A59B2E-B3D0-4E10-BA34-46A1924BBF5D")]
	[TypeIdentifier]
	public interface IDSSServerDef3 : IDSSServerDef2
	{
		[DispId(0)]
		new IDSSObjectInfo Info
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// The third server definition adds the processing units, channels and project references
		/// collections, each returned as a COM interface.
		/// </summary>
		[DispId(2)]
		IDSSProcessingUnits ProcessingUnits
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(4)]
		IDSSChannels Channels
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(5)]
		IDSSProjectReferences ProjectReferences
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// The indexer is exposed under the name Setting and reads or writes one server setting
		/// chosen by EnumDSSServerSettingID; values pass as VARIANTs, so the setter accepts any
		/// object the marshaller can turn into one.
		/// </summary>
		[DispId(11)]
		[IndexerName("Setting")]
		object this[[In] EnumDSSServerSettingID SettingID]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(11)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(11)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}
	[ComImport]
	[Guid("E8B32F10-929F-11D1-8E22-006008960167")]
	[TypeIdentifier]
	public interface IDSSSession
	{
		/// <summary>
		/// Component is an indexer keyed by EnumDSSComponentRole that returns the session's
		/// component for that role.
		/// </summary>
		[IndexerName("Component")]
		[DispId(2)]
		IDSSComponent this[[In] EnumDSSComponentRole Role]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(3)]
		IDSSServerAdmin ServerAdmin
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Close takes no arguments and returns nothing.
		/// </summary>
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Close();

		[DispId(11)]
		IDSSSource ObjectSource
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(11)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	[ComImport]
	[Guid("4952E350-3AA1-11D1-A76A-00A024D1C490")]
	[TypeIdentifier]
	public interface IDSSSource
	{
		/// <summary>
		/// Only ID and Type must be given; flags default to DssSourceDefault, the user runtime to
		/// null and Cookie and UserData to 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(13)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IDSSObjectInfo FindObject([In] [MarshalAs(UnmanagedType.BStr)] string ID, [In] EnumDSSObjectType Type, [In] EnumDSSSourceFlags Flags = EnumDSSSourceFlags.DssSourceDefault, [In] [MarshalAs(UnmanagedType.Interface)] IDSSUserRuntime pUserRuntime = null, [In] int Cookie = 0, [In] int UserData = 0);

		/// <summary>
		/// The command input is an optional VARIANT passed by reference, and the result is also a
		/// VARIANT returned as object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(28)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ExecuteCommand([In] EnumDSSSourceCommands pCommand, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object pIn, [In] int iFlags = 0, [In] [MarshalAs(UnmanagedType.Interface)] IDSSUserRuntime pUserRuntime = null);
	}
	[ComImport]
	[Guid("E7F3D5FA-A062-4A7D-A157-4ECAFE1A09B4")]
	[TypeIdentifier]
	public interface IDSSSource6 : IDSSSource5
	{
		/// <summary>
		/// The change journal query returns a bool, and the user runtime may be left as null.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(67)]
		bool QueryChangeJournal([In] [MarshalAs(UnmanagedType.Interface)] IDSSUserRuntime ipUserRuntime = null);
	}
	[ComImport]
	[DefaultMember("AccessToken")]
	[Guid("E8399B00-20DB-11D2-8E6B-006008960167")]
	[TypeIdentifier]
	public interface IDSSUserRuntime
	{
		/// <summary>
		/// AccessToken has DispId 0 and is the interface's default member; it can be both read and
		/// written as a BSTR.
		/// </summary>
		[DispId(0)]
		string AccessToken
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
}
