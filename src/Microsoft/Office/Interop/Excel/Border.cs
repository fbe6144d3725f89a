/*
 * Declares the Excel Border dispatch interface for COM interop, with only its LineStyle property,
 * and turns off missing-XML-comment warnings for it.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Dispatch interface for Border
[ComImport]
[TypeIdentifier]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("00020854-0000-0000-C000-000000000046")]
public interface Border
{
    /// <summary>
    /// LineStyle crosses COM as a VARIANT (UnmanagedType.Struct), so it is typed object; both
    /// accessors are runtime-implemented calls on dispatch id 119.
    /// </summary>
    [DispId(119)]
    object LineStyle
    {
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(119)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        get;
        [param: In]
        [DispId(119)]
        [param: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        set;
    }
}
}

#pragma warning restore 1591
