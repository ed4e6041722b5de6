/*
 * Declares a dispatch-only COM interface identified by its GUID, with one Color property that is
 * read and written through dispatch ID 99 and marshalled as a VARIANT, which is why its type is
 * object.
 */
namespace Microsoft.Office.Interop.Excel
{
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;
using Microsoft.Office.Core;    using System.Globalization;
   
    #pragma warning disable 1591
    
[ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("00020870-0000-0000-C000-000000000046")]
public interface Interior
{
    [DispId(99)]
    object Color {[DispId(99), 
    MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(99), 
    MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set;}
}
}
