namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// These are embedded interop types. Only the members declared here can be called, and each
    /// call goes through its DispId.
    /// </summary>
    [ComImport, Guid("000208D7-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface Sheets : IEnumerable
    {
        /// <summary>
        /// Takes a sheet index or a sheet name.
        /// </summary>
        [IndexerName("_Default")]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0)] get; }
    }

    [ComImport, TypeIdentifier, Guid("000208DA-0000-0000-C000-000000000046")]
    public interface _Workbook
    {
        /// <summary>
        /// LCIDConversion passes the locale as the fourth argument. All three parameters may be
        /// left out.
        /// </summary>
        [LCIDConversion(3), DispId(0x115)]
        void Close([In, Optional, MarshalAs(UnmanagedType.Struct)] object SaveChanges, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RouteWorkbook);

        Sheets Sheets { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x1e5)] get; }
    }

    [DefaultMember("_Default"), Guid("000208DB-0000-0000-C000-000000000046"), TypeIdentifier, ComImport]
    public interface Workbooks : IEnumerable
    {

        /// <summary>
        /// Only Filename is required. Every other argument is optional and marshalled as a VARIANT.
        /// </summary>
        [DispId(0x783), LCIDConversion(15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Workbook Open([In, MarshalAs(UnmanagedType.BStr)] string Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object UpdateLinks, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadOnly, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Format, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password, [In, Optional, MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [In, Optional, MarshalAs(UnmanagedType.Struct)] object IgnoreReadOnlyRecommended, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Origin, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Delimiter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Editable, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Notify, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Converter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AddToMru, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Local, [In, Optional, MarshalAs(UnmanagedType.Struct)] object CorruptLoad);
    }

    /// <summary>
    /// A dispatch-only interface. The PreserveSig members return the raw result without turning an
    /// HRESULT into an exception.
    /// </summary>
    [TypeIdentifier, Guid("00020846-0000-0000-C000-000000000046"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range
    {
        Range Cells { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(0xee)] get; }

        int Count { [DispId(0x76), MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// Takes one-based row and column offsets within the range.
        /// </summary>
        [IndexerName("_Default")]
        object this[[In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex] { [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] get; [param: In, MarshalAs(UnmanagedType.Struct)]
        [param: Optional]
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] set; }

        Range Rows { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x102)] get; }

        /// <summary>
        /// Gets or sets raw cell values, without the currency and date formatting that Value
        /// applies.
        /// </summary>
        object Value2 { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0x56c), MethodImpl(MethodImplOptions.PreserveSig)] get; [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x56c)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
    }

    [ComImport, Guid("000208D8-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface _Worksheet
    {
        /// <summary>
        /// Covers the rectangle from the first used cell to the last used cell, not from cell A1.
        /// </summary>
        Range UsedRange { [DispId(0x19c), LCIDConversion(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// The workbook, the worksheet and the application as the COM objects are cast to them; each
    /// goes through IDispatch, by DispId, so only the members declared here are needed.
    /// </summary>
    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Workbook
    {
        Sheets Sheets { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x1e5)] get; }
    }

    [ComImport, Guid("000208D8-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Worksheet
    {
        Range UsedRange { [DispId(0x19c)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application
    {
        Workbooks Workbooks { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x23c)] get; }

        bool Visible { [DispId(0x22e)] get; [DispId(0x22e)] set; }

        [DispId(0x12e)]
        void Quit();
    }
}
