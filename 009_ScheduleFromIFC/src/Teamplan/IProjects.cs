/*
 * Declares the COM collection of projects. Item(index) has DispId 0 as the default member, Open
 * loads a project by path or name, and enumeration comes from the inherited IEnumerable.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Teamplan
{
	[ComImport, DefaultMember("Item"), Guid("A57A0000-0201-0002-B2C5-00C0DF438041"), CompilerGenerated]
	public interface IProjects : IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0)][return: MarshalAs(UnmanagedType.Interface)]
		Project Item([In] int index);
		/// <summary>
		/// Only path_or_name is required. The user, password, server, data source, workgroup and
		/// subproject arguments are optional VARIANTs and may be left out.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741825)][return: MarshalAs(UnmanagedType.Interface)]
		Project Open([In, MarshalAs(UnmanagedType.BStr)] string path_or_name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object User, [In, Optional, MarshalAs(UnmanagedType.Struct)] object password, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Server, [In, Optional, MarshalAs(UnmanagedType.Struct)] object data_source_id, [In, Optional, MarshalAs(UnmanagedType.Struct)] object workgroup, [In, Optional, MarshalAs(UnmanagedType.Struct)] object subproject);
	}
}
