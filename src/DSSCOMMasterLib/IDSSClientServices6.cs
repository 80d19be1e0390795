/*
 * Extends IDSSClientServices5 with a read-only SecurityService property, returned as a COM
 * interface pointer at dispatch ID 0x130.
 */
namespace DSSCOMMasterLib
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("8864363A-2ABB-464C-9A7B-477F18BE343B")]
    public interface IDSSClientServices6 : IDSSClientServices5
    {
        [DispId(0x130)]
        IDSSSecurityService SecurityService { [DispId(0x130)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
