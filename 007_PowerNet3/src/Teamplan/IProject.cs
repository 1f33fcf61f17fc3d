/*
 * Declares a COM interop interface for a project object. It exposes the name, the current view and
 * the code-library, link-category and cost-centre collections. It also resolves objects from
 * integer IDs, formats a RelativeTime duration and lists UDFs for an object type as one string.
 * The runtime forwards each call to the COM object, marshaling strings as BStr and collections as
 * interface pointers; no state is held on the .NET side.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Teamplan
{
    /// <summary>
    /// With ComImport, TypeIdentifier lets the runtime treat this interface as equivalent to other
    /// declarations with the same Guid, so changing the Guid breaks casts of COM objects to it.
    /// </summary>
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("Name")]
    [Guid("A57A0000-0201-0003-B2C5-00C0DF438041")]
    public interface IProject
    {
        /// <summary>
        /// DispId 0 with DefaultMember("Name") makes Name the default value member, so a late-bound
        /// read of the object itself returns this string.
        /// </summary>
        [DispId(0)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(0x40000002)]
        Teamplan.View CurrentView
        {
            [DispId(0x40000002)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The result arrives as an IDispatch pointer typed object, so callers must cast it or bind
        /// late to reach its members.
        /// </summary>
        [DispId(0x4000000b)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ObjectFromID([In] int objectID);
        /// <summary>
        /// The three trailing parameters are VARIANTs marked Optional, so C# callers may pass only
        /// the duration.
        /// </summary>
        [DispId(0x40000042)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string FormatDuration([In][MarshalAs(UnmanagedType.Interface)] RelativeTime duration_obj, [Optional][In][MarshalAs(UnmanagedType.Struct)] object base_unit_id, [MarshalAs(UnmanagedType.Struct)][In][Optional] object significant_units, [In][MarshalAs(UnmanagedType.Struct)][Optional] object dec_places);

        [DispId(0x07000004)]
        Teamplan.CodeLibrarys AllCodeLibrarys
        {
            [DispId(0x07000004)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(0x71000004)]
        Teamplan.CodeLibrarys CodeLibrarys
        {
            [DispId(0x71000004)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(0x07000008)]
        Teamplan.LinkCategorys AllLinkCategorys
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x07000008)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(0x07000046)]
        Teamplan.CostCentres AllCostCentres
        {
            [DispId(0x07000046)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(0x71000046)]
        Teamplan.CostCentres CostCentres
        {
            [DispId(0x71000046)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(0x4000008D)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ListOfUDFsAsCommaSeparatedString([In] Teamplan.ppObjectType object_type);
        /// <summary>
        /// Both the argument and the result travel as VARIANTs, so id_array and the returned value
        /// are plain objects the caller must cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x400000B5)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ObjectsFromID([In][MarshalAs(UnmanagedType.Struct)] object id_array);
    }
}
