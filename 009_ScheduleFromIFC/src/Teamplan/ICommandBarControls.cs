/*
 * Declares the COM collection of command bar controls. Item(index) carries DispId 0, the COM
 * default-value ID, which matches DefaultMember("Item"). AddMacroButton creates a control from a
 * macro button type, a command string and an optional position.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Teamplan
{
	[ComImport, CompilerGenerated, DefaultMember("Item"), Guid("A57A0000-0201-0023-B2C5-00C0DF438041")]
	public interface ICommandBarControls : IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0)][return: MarshalAs(UnmanagedType.Interface)]
		CommandBarControl Item([In] int index);
        /// <summary>
        /// DispId -4 is the standard COM enumerator ID. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, so foreach works on this collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741827)][return: MarshalAs(UnmanagedType.Interface)]
		CommandBarControl AddMacroButton([In] ppMacroButtonType macrotype, [In, MarshalAs(UnmanagedType.BStr)] string macrocommand, [In, Optional, MarshalAs(UnmanagedType.Struct)] object position);
	}
}
