/*
 * Declares a small set of Word automation interfaces and enums that managed code uses to drive
 * Word over COM. Each ComImport interface carries the Guid of the matching Word interface, so
 * casting a COM object to it queries that interface, and its DispId values number the members for
 * IDispatch. Calls start from _Application and Documents and reach Range through sections, headers
 * and footers, tables, rows and cells. Range's Text reads or writes content, and its Find runs
 * search-and-replace. Optional parameters are ref object VARIANTs, so callers pass object
 * variables, and C# fills in Type.Missing for those it leaves out.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// DispId 0 is the IDispatch value member, and DefaultMember makes Range the default property
	/// to match.
	/// </summary>
	[ComImport]
	[DefaultMember("Range")]
	[Guid("0002094E-0000-0000-C000-000000000046")]
	public interface Cell
	{
		[DispId(0)]
		Range Range
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	/// <summary>
	/// Word collections index from 1, so this[1] is the first cell.
	/// </summary>
	[ComImport]
	[Guid("0002094A-0000-0000-C000-000000000046")]
	public interface Cells : IEnumerable
	{
		[DispId(0)]
		Cell this[[In] int Index]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

	}
	[ComImport]
	[DefaultMember("Item")]
	[Guid("0002096C-0000-0000-C000-000000000046")]
	public interface Documents : IEnumerable
	{
		/// <summary>
		/// Only FileName is required. Every argument is a VARIANT passed by reference, so literals
		/// must first be stored in object variables.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(19)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Document Open([In][MarshalAs(UnmanagedType.Struct)] ref object FileName, [Optional][In][MarshalAs(UnmanagedType.Struct)] ref object ConfirmConversions, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object ReadOnly, [In][MarshalAs(UnmanagedType.Struct)][Optional] ref object AddToRecentFiles, [Optional][In][MarshalAs(UnmanagedType.Struct)] ref object PasswordDocument, [Optional][In][MarshalAs(UnmanagedType.Struct)] ref object PasswordTemplate, [In][MarshalAs(UnmanagedType.Struct)][Optional] ref object Revert, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object WritePasswordDocument, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object WritePasswordTemplate, [MarshalAs(UnmanagedType.Struct)][In][Optional] ref object Format, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object Encoding, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object Visible, [MarshalAs(UnmanagedType.Struct)][Optional][In] ref object OpenAndRepair, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object DocumentDirection, [MarshalAs(UnmanagedType.Struct)][In][Optional] ref object NoEncodingDialog, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object XMLTransform);
	}
	[ComImport]
	[Guid("000209B0-0000-0000-C000-000000000046")]
	public interface Find
	{
		/// <summary>
		/// Find keeps its settings between searches, so this clears format criteria left by an
		/// earlier search.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(31)]
		void ClearFormatting();
		/// <summary>
		/// Returns true when a match is found. For replace-all, pass the new text as ReplaceWith
		/// and WdReplace.wdReplaceAll, which is 2, as Replace, each boxed in an object.
		/// </summary>
		[DispId(444)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Execute([In][MarshalAs(UnmanagedType.Struct)][Optional] ref object FindText, [In][MarshalAs(UnmanagedType.Struct)][Optional] ref object MatchCase, [In][MarshalAs(UnmanagedType.Struct)][Optional] ref object MatchWholeWord, [MarshalAs(UnmanagedType.Struct)][Optional][In] ref object MatchWildcards, [MarshalAs(UnmanagedType.Struct)][Optional][In] ref object MatchSoundsLike, [In][MarshalAs(UnmanagedType.Struct)][Optional] ref object MatchAllWordForms, [In][MarshalAs(UnmanagedType.Struct)][Optional] ref object Forward, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object Wrap, [MarshalAs(UnmanagedType.Struct)][In][Optional] ref object Format, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object ReplaceWith, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object Replace, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object MatchKashida, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object MatchDiacritics, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object MatchAlefHamza, [MarshalAs(UnmanagedType.Struct)][Optional][In] ref object MatchControl);
	}
	[ComImport]
	[Guid("00020985-0000-0000-C000-000000000046")]
	[DefaultMember("Range")]
	public interface HeaderFooter
	{
		[DispId(0)]
		Range Range
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

	}
	[Guid("00020984-0000-0000-C000-000000000046")]
	[ComImport]
	public interface HeadersFooters : IEnumerable
	{
		/// <summary>
		/// Indexed by WdHeaderFooterIndex rather than a position, so the keys start at 1.
		/// </summary>
		[DispId(0)]
		HeaderFooter this[[In] WdHeaderFooterIndex Index]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(0)]
			get;
		}

	}
	[DefaultMember("Text")]
	[ComImport]
	[Guid("0002095E-0000-0000-C000-000000000046")]
	public interface Range
	{
		/// <summary>
		/// The DispId 0 default member, read and written as a BSTR. Setting it replaces the range's
		/// content.
		/// </summary>
		[DispId(0)]
		string Text
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Character position where the range begins; with End it can be moved or narrowed.
		/// </summary>
		[DispId(3)]
		int Start
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			get;
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(4)]
		int End
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			get;
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// When a search through this Find succeeds, the Range is redefined to cover the match.
		/// </summary>
		[DispId(262)]
		Find Find
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(262)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// Unit and Count choose how much to delete, and the return value is the number of units
		/// removed.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(127)]
		int Delete([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Unit, [MarshalAs(UnmanagedType.Struct)][Optional][In] ref object Count);
	}
	[DefaultMember("Range")]
	[ComImport]
	[Guid("00020950-0000-0000-C000-000000000046")]
	public interface Row
	{
		[DispId(0)]
		Range Range
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(100)]
		Cells Cells
		{
			[DispId(100)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

	}
	[ComImport]
	[Guid("0002094C-0000-0000-C000-000000000046")]
	public interface Rows : IEnumerable
	{
		/// <summary>
		/// Because indexing starts at 1, loops run Index from 1 to Count inclusive.
		/// </summary>
		[DispId(2)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			get;
		}
		[DispId(0)]
		Row this[[In] int Index]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

	}
	[ComImport]
	[DefaultMember("Range")]
	[Guid("00020959-0000-0000-C000-000000000046")]
	public interface Section
	{
		[DispId(0)]
		Range Range
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Headers and Footers both return HeadersFooters and differ only in DispId.
		/// </summary>
		[DispId(121)]
		HeadersFooters Headers
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(121)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(122)]
		HeadersFooters Footers
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(122)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

	}
	[ComImport]
	[Guid("0002095A-0000-0000-C000-000000000046")]
	public interface Sections : IEnumerable
	{
		[DispId(0)]
		Section this[[In] int Index]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

	}
	[ComImport]
	[DefaultMember("Range")]
	[Guid("00020951-0000-0000-C000-000000000046")]
	public interface Table
	{
		[DispId(0)]
		Range Range
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(101)]
		Rows Rows
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(101)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// Removes the whole table, not just its contents.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(9)]
		void Delete();
	}
	[ComImport]
	[Guid("0002094D-0000-0000-C000-000000000046")]
	[DefaultMember("Item")]
	public interface Tables : IEnumerable
	{
		/// <summary>
		/// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the IEnumVARIANT that Word
		/// returns as an IEnumerator, so foreach works over the tables. new hides the inherited
		/// IEnumerable member.
		/// </summary>
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		new IEnumerator GetEnumerator();
	}
	[Guid("DB697253-EFC0-3AE8-818D-308F530CD32F")]
	public enum WdAlertLevel
	{
		/// <summary>
		/// Takes the implicit value 0, while the other two members are negative.
		/// </summary>
		wdAlertsNone,
		wdAlertsMessageBox = -2,
		wdAlertsAll = -1
	}
	[Guid("98E477B0-5AC3-3A32-8B67-108CCA2440E2")]
	public enum WdHeaderFooterIndex
	{
		/// <summary>
		/// Starts at 1 to match Word's numbering.
		/// </summary>
		wdHeaderFooterPrimary = 1,
		wdHeaderFooterFirstPage = 2,
		wdHeaderFooterEvenPages = 3
	}
	[Guid("739A8B0A-D71D-3C99-84FF-1E3440263312")]
	public enum WdReplace
	{
		/// <summary>
		/// The implicit values are 0, 1 and 2, which Find.Execute takes as its Replace argument.
		/// </summary>
		wdReplaceNone,
		wdReplaceOne,
		wdReplaceAll
	}
	/// <summary>
	/// Name is the default member, read through DispId 0.
	/// </summary>
	[DefaultMember("Name")]
	[ComImport]
	[Guid("00020970-0000-0000-C000-000000000046")]
	public interface _Application
	{
		[DispId(0)]
		string Name
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(6)]
		Documents Documents
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(23)]
		bool Visible
		{
			[DispId(23)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[DispId(23)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(94)]
		WdAlertLevel DisplayAlerts
		{
			[DispId(94)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(94)]
			set;
		}

		/// <summary>
		/// All three arguments are optional VARIANTs passed by reference, the same as in Open.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1105)]
		void Quit([MarshalAs(UnmanagedType.Struct)][In][Optional] ref object SaveChanges, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object OriginalFormat, [MarshalAs(UnmanagedType.Struct)][Optional][In] ref object RouteDocument);
	}
}
