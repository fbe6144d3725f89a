/*
 * Declares the Excel Borders collection as an enumerable IDispatch interface whose only member is
 * a default indexer returning one Border per XlBordersIndex.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{

using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

// Dispatch interface for Borders
[ComImport]
[TypeIdentifier]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("00020855-0000-0000-C000-000000000046")]
public interface Borders : IEnumerable
{
    /// <summary>
    /// Dispatch id 0 is the COM default member; IndexerName gives the indexer the CLR name
    /// _Default, and the result is marshalled as an interface pointer.
    /// </summary>
    [IndexerName("_Default")]
    [DispId(0)]
    Border this[[In] XlBordersIndex Index] { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
}
}

#pragma warning restore 1591
