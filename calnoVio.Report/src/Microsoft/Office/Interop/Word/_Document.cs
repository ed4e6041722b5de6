/*
 * Declares a managed view of Word's COM document interface, covering only the document name, its
 * tables and sections, closing, getting a range and saving. The runtime supplies every member body
 * through COM interop. DispId numbers identify each member to the COM object, strings come back as
 * BSTRs, returned objects come back as COM interfaces, and optional arguments travel as VARIANTs
 * passed by reference.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// The Guid binds this interface to the COM type, and DefaultMember makes Name the member that
    /// late-bound or reflection-based access uses when no member name is given.
    /// </summary>
    [ComImport]
    [DefaultMember("Name")]
    [Guid("0002096B-0000-0000-C000-000000000046")]
    public interface _Document
    {
        /// <summary>
        /// DispId 0 is the dispatch default value, which matches the DefaultMember attribute on the
        /// interface.
        /// </summary>
        [DispId(0)]
        string Name
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(6)]
        Tables Tables
        {
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(15)]
        Sections Sections
        {
            [DispId(15)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Each optional ref object argument is marshalled as a VARIANT. When C# callers leave one
        /// out, the compiler passes Type.Missing, so Word applies its own default for that
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1105)]
        void Close([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object SaveChanges, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object OriginalFormat, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object RouteDocument);

        /// <summary>
        /// Returns a Range interface for the span given by Start and End. Both are passed as
        /// VARIANTs, so either may be omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2000)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Range([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Start, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object End);

        /// <summary>
        /// FileName and FileFormat come first. Every later argument can be omitted in the same way
        /// as in Close.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(568)]
        void SaveAs2([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object FileName, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object FileFormat, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object LockComments, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Password, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object AddToRecentFiles, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object WritePassword, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object ReadOnlyRecommended, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object EmbedTrueTypeFonts, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object SaveNativePictureFormat, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object SaveFormsData, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object SaveAsAOCELetter, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Encoding, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object InsertLineBreaks, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object AllowSubstitutions, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object LineEnding, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object AddBiDiMarks, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object CompatibilityMode);
    }
}
