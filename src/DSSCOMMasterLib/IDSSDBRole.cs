/*
 * Declares a COM interface for a database role whose only member, the default Info property,
 * returns its object information.
 */
namespace DSSCOMMasterLib
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [ComImport, Guid("3411A560-BD28-11D1-8E3A-006008960167"), DefaultMember("Info")]
    public interface IDSSDBRole
    {
        [DispId(0)]
        IDSSObjectInfo Info { [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
