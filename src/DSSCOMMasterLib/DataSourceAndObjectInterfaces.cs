/*
 * Declares managed views of COM interfaces so .NET code can call a COM server's data sources,
 * database roles, projects, project references, property sets, processing units and queues. Each
 * interface is bound to its COM IID through Guid and ComImport, and TypeIdentifier lets matching
 * embedded declarations in other assemblies count as the same type. Callers move between objects
 * by navigation: a data source yields a data source enumerator and creates sessions, object info
 * leads to property groups, then property sets, then properties, and queues nest through SubQueues
 * collections. The collections follow the automation pattern of an Item default member with a
 * VARIANT index plus a DISPID -4 enumerator. No member has a body; the runtime forwards each call
 * to the COM object, and members stay in declared order because calls are dispatched by vtable
 * slot.
 */
namespace DSSCOMMasterLib
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("2879DA01-9372-11D1-8E23-006008960167"), TypeIdentifier]
    [DefaultMember("Item")]
    [ComImport]
    public interface IDSSDataSourceEnumerator : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the automation new-enum slot; the custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, and `new` hides the inherited IEnumerable.GetEnumerator
        /// so foreach reaches this COM member.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 makes Item the default member, matching DefaultMember("Item"); the index
        /// crosses as a VARIANT (MarshalAs Struct), so any boxed value can be passed, and [In]
        /// keeps the reference from being copied back.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        IDSSDataSource Item([In, MarshalAs(UnmanagedType.Struct)] ref object Index);

        /// <summary>
        /// Takes and returns nothing; any change to the collection's contents happens inside the
        /// COM object.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void LoadFromRegistry();
    }

    /// <summary>
    /// COM interop does not place base-interface members in a derived interface's vtable, so Info
    /// and Queue are redeclared with `new` to give them slots on this interface.
    /// </summary>
    [TypeIdentifier, DefaultMember("Info"), Guid("1C3E9B8C-F941-4873-9D6E-5409609B2AA9")]
    [ComImport]
    public interface IDSSDBRole3 : IDSSDBRole2
    {
        /// <summary>
        /// DispId 0 matches DefaultMember("Info"), so late-bound callers reading the object's
        /// default value get this object info.
        /// </summary>
        [DispId(0)]
        new IDSSObjectInfo Info { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(7)]
        new IDSSQueue Queue { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Connection settings such as Name, Mode, Type, Location, port, ProjectName, AuthMode, login,
    /// Passwd and ApplicationType are read-write properties; strings cross as BSTRs.
    /// </summary>
    [Guid("DEFDE351-7B23-11D1-8E1B-006008960167"), TypeIdentifier]
    [ComImport]
    public interface IDSSDataSource
    {
        [DispId(0)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(1)]
        EnumDSSConnectionMode Mode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(2)]
        EnumDSSDataSourceType Type { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// An indexed COM property exposed as an indexer named Enumerator; Flag selects refresh
        /// behaviour and defaults to the not-refresh option.
        /// </summary>
        [DispId(3), IndexerName("Enumerator")]
        IDSSDataSourceEnumerator this[[In] EnumDSSDataSourceRefreshOption Flag = EnumDSSDataSourceRefreshOption.DssDataSourceRefreshOptionNotRefresh] { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(5)]
        string Location { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Unlike the string settings, the port is passed as a plain 32-bit integer with no
        /// marshaling attribute.
        /// </summary>
        [DispId(7)]
        int port { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(12)]
        string ProjectName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(14)]
        EnumDSSAuthModes AuthMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(0x10)]
        string login { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x11)]
        string Passwd { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x16)]
        EnumDSSApplicationType ApplicationType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1F)]
        void Init();

        /// <summary>
        /// Returns an IDSSSession interface pointer from the COM server; the interface is not
        /// declared in this file.
        /// </summary>
        [DispId(0x21), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        IDSSSession CreateSession();
    }

    /// <summary>
    /// Has no DefaultMember, so neither member is the object's default value; Name is at DispId 11
    /// rather than 0.
    /// </summary>
    [Guid("694B6E10-385B-11D1-9BD1-006097C50B8E"), TypeIdentifier]
    [ComImport]
    public interface IDSSObjectInfo
    {
        [DispId(11)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Entry point for property access: PropertySets.Item(ref groupIndex) gives an
        /// IDSSPropertySet, its Item(ref propIndex) gives an IDSSProperty, and get_Value returns
        /// the VARIANT as an object.
        /// </summary>
        [DispId(30)]
        IDSSPropertyGroup PropertySets { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [Guid("262F1E0A-A6FB-11D1-AAF8-00A024D1C496"), TypeIdentifier, DefaultMember("Name")]
    [ComImport]
    public interface IDSSProcessingUnit
    {
        [DispId(0)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// The processing unit's queue; its SubQueues can be walked recursively to reach nested
        /// queues.
        /// </summary>
        [DispId(2)]
        IDSSQueue Queue { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [TypeIdentifier, DefaultMember("Item"), Guid("262F1E0B-A6FB-11D1-AAF8-00A024D1C496")]
    [ComImport]
    public interface IDSSProcessingUnits : IEnumerable
    {
        /// <summary>
        /// Same VARIANT-index default member as the other collections; the value passed is handed
        /// to the COM object without conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)]
        IDSSProcessingUnit Item([In, MarshalAs(UnmanagedType.Struct)] ref object Index);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    [TypeIdentifier, Guid("262F1E0E-A6FB-11D1-AAF8-00A024D1C496"), DefaultMember("Info")]
    [ComImport]
    public interface IDSSProject
    {
        [DispId(0)]
        IDSSObjectInfo Info { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Each of IDSSProject2 to IDSSProject5 redeclares Info with `new` at DispId 0 so the member
    /// has a slot on that interface's own vtable, as inherited members get none in COM interop.
    /// </summary>
    [DefaultMember("Info"), TypeIdentifier, Guid("57BAE831-9653-11D5-8FF3-00C04F22304F")]
    [ComImport]
    public interface IDSSProject2 : IDSSProject
    {
        [DispId(0)]
        new IDSSObjectInfo Info { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [TypeIdentifier, DefaultMember("Info"), Guid("80FFD949-C95C-4821-8620-CD2CE37254A6")]
    [ComImport]
    public interface IDSSProject3 : IDSSProject2
    {
        [DispId(0)]
        new IDSSObjectInfo Info { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [DefaultMember("Info"), TypeIdentifier, Guid("34959B7F-5861-4154-9DB8-8B4D12780C62")]
    [ComImport]
    public interface IDSSProject4 : IDSSProject3
    {
        [DispId(0)]
        new IDSSObjectInfo Info { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [TypeIdentifier, Guid("34B49DB5-C49B-46D8-9D21-5C3BECA9FA3F"), DefaultMember("Info")]
    [ComImport]
    public interface IDSSProject5 : IDSSProject4
    {
        [DispId(0)]
        new IDSSObjectInfo Info { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [TypeIdentifier, Guid("6814EC30-D303-11D1-8E46-006008960167")]
    [ComImport]
    public interface IDSSProjectReference
    {
        [DispId(0)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(1)]
        string ID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Indexed COM property named Setting: a VARIANT keyed by a server project setting ID,
        /// readable and writable, with values boxed as object.
        /// </summary>
        [DispId(12), IndexerName("Setting")]
        object this[[In] EnumDSSServerProjectSettingID SettingID] { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
    }

    [TypeIdentifier, Guid("6814EC31-D303-11D1-8E46-006008960167"), DefaultMember("Item")]
    [ComImport]
    public interface IDSSProjectReferences : IEnumerable
    {
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        IDSSProjectReference Item([In, MarshalAs(UnmanagedType.Struct)] ref object Index);

        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Value is declared as explicit get_Value and set_Value methods marked SpecialName instead of
    /// a C# property, both at DispId 0, so the pair acts as the object's default value.
    /// </summary>
    [TypeIdentifier, Guid("F0548410-C40B-11D1-9C05-006097C50B8E"), DefaultMember("Value")]
    [ComImport]
    public interface IDSSProperty
    {
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0)] [return: MarshalAs(UnmanagedType.Struct)]
        object get_Value();

        /// <summary>
        /// The new value crosses as a VARIANT passed by reference, marked [In] so it is not copied
        /// back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0)]
        void set_Value([In, MarshalAs(UnmanagedType.Struct)] ref object pValue);
    }

    /// <summary>
    /// Item is at DispId 0 as the default member; enumeration comes only from the inherited
    /// IEnumerable declaration.
    /// </summary>
    [DefaultMember("Item"), Guid("F0548418-C40B-11D1-9C05-006097C50B8E"), TypeIdentifier]
    [ComImport]
    public interface IDSSPropertyGroup : IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)]
        IDSSPropertySet Item([In, MarshalAs(UnmanagedType.Struct)] ref object pIndex);
    }

    [DefaultMember("Item"), Guid("F0548414-C40B-11D1-9C05-006097C50B8E"), TypeIdentifier]
    [ComImport]
    public interface IDSSPropertySet : IEnumerable
    {
        /// <summary>
        /// Indexes into a property set; the returned IDSSProperty is then read or written through
        /// get_Value and set_Value.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        IDSSProperty Item([In, MarshalAs(UnmanagedType.Struct)] ref object pIndex);
    }

    [TypeIdentifier, DefaultMember("Name"), Guid("262F1E0D-A6FB-11D1-AAF8-00A024D1C496")]
    [ComImport]
    public interface IDSSQueue
    {
        [DispId(0)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Child queues as an IDSSQueues collection, which allows a tree of queues to be walked
        /// recursively.
        /// </summary>
        [DispId(4)]
        IDSSQueues SubQueues { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Initial and maximum thread counts are plain 32-bit integers passed straight through to
        /// the COM object.
        /// </summary>
        [DispId(6)]
        int InitThreadCount { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(7)]
        int MaxThreadCount { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
    }

    [TypeIdentifier, Guid("262F1E0C-A6FB-11D1-AAF8-00A024D1C496"), DefaultMember("Item")]
    [ComImport]
    public interface IDSSQueues : IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)]
        IDSSQueue Item([In, MarshalAs(UnmanagedType.Struct)] ref object Index);

        /// <summary>
        /// Count is a method at DispId 1 rather than a property, so callers write Count() to read
        /// the number of queues.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        int Count();

        /// <summary>
        /// Same new-enum pattern as the other collections: DISPID -4 marshaled to IEnumerator and
        /// hiding IEnumerable.GetEnumerator.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
