/*
 * Declares the COM collection of ribbon groups, with a Count, an Item(index) default member at
 * DispId 0, a COM enumerator and Add for creating a group.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Teamplan
{
	[ComImport, CompilerGenerated, DefaultMember("Item"), Guid("A57A0000-0201-0025-B2C5-00C0DF438041")]
	public interface IRibbonGroups : IEnumerable
	{
		[DispId(498)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(498)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0)][return: MarshalAs(UnmanagedType.Interface)]
		RibbonGroup Item([In] int index);
        /// <summary>
        /// DispId -4 marks the COM enumerator. The custom marshaler turns the returned IEnumVARIANT
        /// into an IEnumerator so foreach can walk the groups.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
		/// <summary>
		/// position is an optional VARIANT, and when it is omitted a missing-parameter value is
		/// passed instead of null.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741825)][return: MarshalAs(UnmanagedType.Interface)]
		RibbonGroup Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object position);
	}
}
