/*
 * Declares a COM interface, imported by its GUID, for a channel object with a read-write Name and
 * MaxConnection. Name is the default member at dispatch ID 0.
 */
namespace DSSCOMMasterLib
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [ComImport, Guid("262F1E00-A6FB-11D1-AAF8-00A024D1C496"), DefaultMember("Name")]
    public interface IDSSChannel
    {
        [DispId(0)]
        string Name { [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int MaxConnection { [DispId(3)] get; [DispId(3)] [param: In] set; }
    }
}
