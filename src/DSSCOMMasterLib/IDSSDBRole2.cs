/*
 * Derives from IDSSDBRole under a new GUID and re-declares the read-only Info property with new,
 * keeping it at dispatch ID 0 as the default member.
 */
namespace DSSCOMMasterLib
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [ComImport, Guid("532EF89A-8EDB-11D4-85E9-00C04F685B52"), DefaultMember("Info")]
    public interface IDSSDBRole2 : IDSSDBRole
    {
        [DispId(0)]
        new IDSSObjectInfo Info { [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
