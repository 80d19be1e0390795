/*
 * Declares a COM collection of IDSSChannel objects that can be indexed through Item, the default
 * member, and enumerated with foreach.
 */
namespace DSSCOMMasterLib
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [ComImport, Guid("262F1E01-A6FB-11D1-AAF8-00A024D1C496"), DefaultMember("Item")]
    public interface IDSSChannels : IEnumerable
    {
        /// <summary>
        /// Index is passed by reference and marshalled as a VARIANT, so the caller can supply any
        /// key type the COM object accepts.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDSSChannel Item([In, MarshalAs(UnmanagedType.Struct)] ref object Index);

        /// <summary>
        /// Dispatch ID -4 is the standard COM new-enumerator ID, and the custom marshaler wraps the
        /// returned IEnumVARIANT as a .NET IEnumerator.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
