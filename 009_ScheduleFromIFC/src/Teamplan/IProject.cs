/*
 * Declares the COM interface of a scheduling project so managed code can call it directly. It has
 * read-only properties for the name, file, current view and collections such as code libraries,
 * cost centres, link categories and IFC models and searches. Its methods save, close, run
 * transactions, add user-defined fields of each kind and fetch objects by numeric ID. Every member
 * is an InternalCall stub with a DispId that the runtime forwards to the COM object. The MarshalAs
 * attributes say how BSTR, VARIANT and interface values are converted, and because the interface
 * is ComImport, the member order must stay as declared to match the object's vtable.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Teamplan
{
	[ComImport, CompilerGenerated, Guid("A57A0000-0201-0003-B2C5-00C0DF438041"), DefaultMember("Name")]
	public interface IProject
	{
		/// <summary>
		/// DispId 0 is the COM default-value ID and matches DefaultMember("Name"), so a late-bound
		/// read of the project object itself yields its name.
		/// </summary>
		[DispId(0)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(0)][return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		[DispId(1073741826)]
		View CurrentView
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741826)][return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[DispId(1073741832)]
		bool IsLocalProject
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741832)]
			get;
		}
		[DispId(1073741833)]
		string FileName
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741833)][return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		/// <summary>
		/// The result is an IDispatch object whose concrete type depends on the ID given; callers
		/// use it late-bound, as embedded interop types give it to them.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741835)][return: MarshalAs(UnmanagedType.IDispatch)]
		dynamic ObjectFromID([In] int objectID);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741836)]
		void DeleteObject([In] int objectID);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741838)]
		void Save();
		/// <summary>
		/// Both arguments are optional VARIANTs. An omitted one is passed as a missing-parameter
		/// VARIANT rather than as null.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741843)]
		void Close([In, Optional, MarshalAs(UnmanagedType.Struct)] object saveChanges, [In, Optional, MarshalAs(UnmanagedType.Struct)] object path);
		/// <summary>
		/// Starting, checking, ending and abandoning a transaction are separate calls with no
		/// managed wrapper. Each caller must pair StartTransaction with EndTransaction or
		/// AbandonTransaction itself, also when an exception is thrown between them.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741845)]
		void StartTransaction([In, MarshalAs(UnmanagedType.BStr)] string pTransName);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741846)]
		bool TransactionInProgress();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741847)]
		void EndTransaction();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741848)]
		void AbandonTransaction();
		/// <summary>
		/// The result arrives as an object converted from a VARIANT, so callers must test or cast
		/// its runtime type before using it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741863)][return: MarshalAs(UnmanagedType.Struct)]
		object ExecuteTQL([In, MarshalAs(UnmanagedType.BStr)] string query, [In] ppTqlQueryOption Option, [In] ppExecLocale exec_local);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741874)]
		void Mount();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741875)]
		void Dismount();
		/// <summary>
		/// Only the string and URL field adders take a Length. The integer, boolean, floating, date
		/// and duration adders take just the object type and the name.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741876)]
		void AddStringUDF([In] ppObjectType object_type, [In, MarshalAs(UnmanagedType.BStr)] string Name, [In] int Length);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741877)]
		void AddIntegerUDF([In] ppObjectType object_type, [In, MarshalAs(UnmanagedType.BStr)] string Name);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741878)]
		void AddBoolUDF([In] ppObjectType object_type, [In, MarshalAs(UnmanagedType.BStr)] string Name);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741879)]
		void AddFloatingUDF([In] ppObjectType object_type, [In, MarshalAs(UnmanagedType.BStr)] string Name);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741880)]
		void AddDateUDF([In] ppObjectType object_type, [In, MarshalAs(UnmanagedType.BStr)] string Name);
		/// <summary>
		/// Returns its list as an object converted from a VARIANT, unlike
		/// ListOfUDFsAsCommaSeparatedString, which returns a single string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741882)][return: MarshalAs(UnmanagedType.Struct)]
		object ListOfUDFs([In] ppObjectType object_type);
		/// <summary>
		/// The RelativeTime returned here is the type that FormatDuration takes, so a duration can
		/// go from text to object and back to text.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741892)][return: MarshalAs(UnmanagedType.Interface)]
		RelativeTime DurationFromString([In, MarshalAs(UnmanagedType.BStr)] string duration_str);
		[DispId(1895825412)]
		CodeLibrarys CodeLibrarys
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(1895825412)][return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741974)]
		void AddUrlUDF([In] ppObjectType object_type, [In, MarshalAs(UnmanagedType.BStr)] string Name, [In] int Length);
		/// <summary>
		/// Pairs such as AllIFCProductSearchs and IFCProductSearchs, or AllCostCentres and
		/// CostCentres, have different DispIds, so each one reaches a separate member of the COM
		/// object.
		/// </summary>
		[DispId(117464412)]
		IFCProductSearchs AllIFCProductSearchs
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(117464412)][return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[DispId(1895849308)]
		IFCProductSearchs IFCProductSearchs
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(1895849308)][return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[DispId(117464612)]
		IFCModels AllIFCModels
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(117464612)][return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[DispId(117466012)]
		IFCGroupModels AllIFCGroupModels
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(117466012)][return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073742012)]
		void AddDurationUDF([In] ppObjectType object_type, [In, MarshalAs(UnmanagedType.BStr)] string Name);
		/// <summary>
		/// Only duration_obj is required. The base unit, significant units and decimal places are
		/// optional VARIANTs that may be omitted.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741890)][return: MarshalAs(UnmanagedType.BStr)]
		string FormatDuration([In, MarshalAs(UnmanagedType.Interface)] RelativeTime duration_obj, [In, Optional, MarshalAs(UnmanagedType.Struct)] object base_unit_id, [In, Optional, MarshalAs(UnmanagedType.Struct)] object significant_units, [In, Optional, MarshalAs(UnmanagedType.Struct)] object dec_places);
		[DispId(117440516)]
		CodeLibrarys AllCodeLibrarys
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(117440516)][return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[DispId(117440520)]
		LinkCategorys AllLinkCategorys
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(117440520)][return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[DispId(117440582)]
		CostCentres AllCostCentres
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(117440582)][return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[DispId(1895825478)]
		CostCentres CostCentres
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(1895825478)][return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// The field names come back as one comma-separated string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073741965)][return: MarshalAs(UnmanagedType.BStr)]
		string ListOfUDFsAsCommaSeparatedString([In] ppObjectType object_type);
		/// <summary>
		/// The ID array goes over as a VARIANT and the result comes back the same way as an object.
		/// ObjectFromID above handles a single int ID.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1073742005)][return: MarshalAs(UnmanagedType.Struct)]
		object ObjectsFromID([In, MarshalAs(UnmanagedType.Struct)] object id_array);
	}
}
