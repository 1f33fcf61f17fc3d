/*
 * Static support routines for a mixed native and managed module. They cover interop entry points,
 * helpers that read or write the first 8 bytes of native structures, sized allocation,
 * overflow-checked arithmetic, GCHandle slots that let native memory hold managed objects, and
 * module load and unload bookkeeping. Element helpers add an index times the element size to the
 * base pointer in the first 8 bytes. Allocators route counts above floor(2^64 / size) to gcl, then
 * send 4096 bytes or more to gcb, smaller non-zero sizes to @new, and zero to null. GCHandle
 * helpers allocate a handle into a slot, read or replace its Target, and free it while zeroing the
 * slot. The load path in iid and the unload paths in ihz and iia share the counter fbl, and ihy
 * runs only for the caller that brings it to zero.
 */
using System;
using BIM = CppInterface.BIM;

internal static partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one address for the life of the app
	/// domain, so native code can hold pointers to them across calls.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static f.hv firstRootHandle;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static f.hv secondRootHandle;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static f.ix rootState;

	/// <summary>
	/// Acts as a 0/1 latch. ihz swaps in 1 with Interlocked.Exchange and only the caller that saw 0
	/// runs the exit path; ihj puts it back to 0.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int UnloadExitHandlerState;

	/// <summary>
	/// ihm resets this to Progress.NotStarted; it is one of four Progress fields, each with its own
	/// reset method.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static Progress UnloadInitHandlerRegState;

	/// <summary>
	/// iho resets this to Progress.NotStarted.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static Progress UnloadInitHandlerExecState;

	/// <summary>
	/// ihz runs its exit path only while this is non-zero; ihi resets it to 0.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int pendingInitHandlerRegistrations;

	/// <summary>
	/// ihk clears this back to false.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static bool IsUnloading;

	/// <summary>
	/// ihl resets this to Progress.NotStarted.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static Progress UnloadExitHandlerRegState;

	/// <summary>
	/// ihn resets this to Progress.NotStarted.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static Progress UnloadExitHandlerExecState;

	/// <summary>
	/// End of the app-domain exit list. _initatexit_app_domain sets it equal to the begin pointer,
	/// so a freshly created list has begin equal to end and holds no entries.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Holds a GCHandle as a raw pointer. iii turns a non-null value back into a GCHandle, and iij
	/// sets it to null before handing its object to iik.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static unsafe void* __critical_native_data;

	/// <summary>
	/// Counts clients of the critical data. iio resets it to 0 when the data does not yet exist and
	/// then increments it; iip decrements it and calls iim when it reaches 0.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int __critical_client_reference_count;

	/// <summary>
	/// Capacity of the app-domain exit list in entries. The value 32 comes from the 256-byte block
	/// divided into 8-byte function pointers.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Start of the app-domain exit list, stored in the encoded form EncodePointer returns, so it
	/// has to go through DecodePointer before it can be dereferenced.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Reverses EncodePointer for the current process; it is the counterpart needed to use the
	/// encoded exit-list pointers written by _initatexit_m and _initatexit_app_domain.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	[System.Security.SecurityCritical]
	public unsafe static extern void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Used by both exit-list setup methods so that the list pointers are stored encoded; an
	/// encoded value is only meaningful after DecodePointer.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	[System.Security.SecurityCritical]
	public unsafe static extern void* EncodePointer(void* _Ptr);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int EnableWindow(HWND__* p0, int p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int _purecall();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int iiz(CWnd* p0, CControlCreationInfo* p1, uint p2, tagPOINT* p3, tagSIZE* p4, CWnd* p5, uint p6);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void AfxmEnsureManagedInitialization();

	/// <summary>
	/// fzn copies a RECT into a CRect in place through this call and discards its result.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CopyRect(tagRECT* p0, tagRECT* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CControlCreationInfo* ija(CControlCreationInfo* p0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWnd* ijb(CWnd* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InvalidateRect(HWND__* p0, tagRECT* p1, int p2);

	/// <summary>
	/// fgu and gqb call this with a null new filter, and the previous filter is written through the
	/// second argument into their structure.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CoRegisterMessageFilter(IMessageFilter* p0, IMessageFilter** p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.dw* ijc(ATL.dw* p0, ATL.dw* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowInvalidArgException();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.dw* ijc(ATL.dw* p0, sbyte* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe IUnknown* ijd(CWnd* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ije(CWnd* p0);

	/// <summary>
	/// SendMessage forwards to this wide-character form with all four arguments unchanged.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long SendMessageW(HWND__* p0, uint p1, ulong p2, long p3);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* malloc(ulong p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWinThread* AfxGetThread();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int PostMessageW(HWND__* p0, uint p1, ulong p2, long p3);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.dw* ijc(ATL.dw* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int DeregisterEventSource(void* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ReportEventW(void* p0, ushort p1, ushort p2, uint p3, void* p4, ushort p5, uint p6, char** p7, void* p8);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* ijg(ATL.ii* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* RegisterEventSourceW(char* p0, char* p1);

	/// <summary>
	/// hcb reads this immediately after a failed initialization call, before any other call can
	/// replace the thread's error value.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern uint GetLastError();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ijh(ATL.dw* p0);

	/// <summary>
	/// gab and gbr copy through memmove, so source and destination ranges may overlap.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void iji(sbyte* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(ulong p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ijj(void* p0, ulong p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* ijk(ulong p0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, ulong p1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ijj(void* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.dw* ijl(ATL.dw* p0, char* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.ii* ijm(ATL.ii* p0, ATL.IAtlStringMgr* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ijn(ATL.ii* p0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ijo(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CAtlComModule* ijp(ATL.CAtlComModule* p0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ijq(ATL.CAtlComModule* p0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ijr(ATL.CAtlComModule* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* GetProcessHeap();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int UnregisterClassW(char* p0, HINSTANCE__* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int HeapDestroy(void* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ijs(COleControlSite* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* HeapAlloc(void* p0, uint p1, ulong p2);

	/// <summary>
	/// hbx calls this with zero arguments and a null argument array, so only the code and flags
	/// reach the handler.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void RaiseException(uint p0, uint p1, uint p2, ulong* p3);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowMemoryException();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* HeapReAlloc(void* p0, uint p1, void* p2, ulong p3);

	/// <summary>
	/// hcp pairs this length query with SysAllocStringByteLen to copy a BSTR byte for byte.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint SysStringByteLen(char* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowOleException(int p0);

	/// <summary>
	/// Given a source pointer and byte length, this copies exactly that many bytes. hcp uses it so
	/// embedded null characters are kept.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* SysAllocStringByteLen(sbyte* p0, uint p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __ExceptionPtrDestroy(void* p0);

	/// <summary>
	/// hdy copies a VARIANT into a CComVariant through this and returns its HRESULT unchanged.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong HeapSize(void* p0, uint p1, void* p2);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ijt(Microsoft.VisualC.MFC.CWinFormsControlSite* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int HeapFree(void* p0, uint p1, void* p2);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe _Cvtvec* iju(std._Locinfo* p0, _Cvtvec* p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ushort* ijv(std._Locinfo* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ushort* ijw(std._Locinfo* p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void ijx();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* calloc(ulong p0, ulong p1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _Mbrtowc(char* p0, sbyte* p1, ulong p2, _Mbstatet* p3, _Cvtvec* p4);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// ihx calls this only while fbn is set, then marks native startup as uninitialized.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_wait(uint p0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_notify();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_unlock();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_lock();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception_context();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception();

	/// <summary>
	/// Inequality test for two handle-backed objects. It returns 1 when hbi reports the managed
	/// targets unequal and 0 when they are equal, so it is the exact negation of hbi.
	/// </summary>
	internal unsafe static int ffd(CMObject* a, CMObject* r)
	{
		return ((Module1.hbi(a, r) == 0) ? 1 : 0);
	}

	/// <summary>
	/// Copy-assigns a CMException wrapper through hbg's two-argument form. That form gives a a
	/// newly allocated GCHandle on the object o refers to, without freeing any handle a held
	/// before; a is returned for chaining.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static CMException* ffe(CMException* a, CMException* o)
	{
		Module1.hbg((CMObject*)a, (CMObject*)o);
		return a;
	}

	/// <summary>
	/// Releases the wrapper's GCHandle through gec, which frees the handle and zeroes the slot.
	/// Calling it again would convert a zero value back to a GCHandle, so each wrapper is released
	/// only once.
	/// </summary>
	internal unsafe static void fff(CMObject* a)
	{
		Module1.gec((fz*)a);
	}

	/// <summary>
	/// Same copy as ffe, for CMArgumentException. a ends up with its own handle on o's object, so a
	/// and o are freed separately.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static CMArgumentException* ffg(CMArgumentException* a, CMArgumentException* o)
	{
		Module1.hbg((CMObject*)a, (CMObject*)o);
		return a;
	}

	/// <summary>
	/// Releases the exception wrapper's handle the same way fff does for plain objects.
	/// </summary>
	internal unsafe static void ffh(CMException* a)
	{
		Module1.gec((fz*)a);
	}

	/// <summary>
	/// Passes the pointer stored in the first 8 bytes of a to ijj. The call is skipped when that
	/// pointer is zero, so a BitmapFileData whose pointer was never set is left alone.
	/// </summary>
	internal unsafe static void ffk(BitmapFileData* a)
	{
		ulong num = *(ulong*)a;
		if (num != 0L)
			Module1.ijj((void*)num);
	}

	/// <summary>
	/// Builds a managed string from _count UTF-16 units at _src. Counts above int.MaxValue throw
	/// ArgumentOutOfRangeException before the narrowing cast, because the string constructor takes
	/// an int length; a count of 0 gives an empty string.
	/// </summary>
	internal unsafe static string ffs(char* _src, ulong _count)
	{
		if (_count > int.MaxValue)
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		return new string(_src, 0, (int)_count);
	}

	/// <summary>
	/// Swaps the lowest and third bytes, keeps the middle byte and drops the top byte: 0xAA112233
	/// becomes 0x00332211. Applying it twice returns the low 24 bits of the input.
	/// </summary>
	internal static uint fgf(uint colour)
	{
		return (((uint)(byte)(colour >> 8) | (uint)(byte)colour << 8) << 8 | (byte)(colour >> 16));
	}

	/// <summary>
	/// Gives the same result as fgf with a different order of shifts. Byte 0 moves to bits 16-23,
	/// byte 1 stays at 8-15, byte 2 moves to 0-7 and the top byte is cleared, so 0x00112233 becomes
	/// 0x00332211.
	/// </summary>
	internal static uint fgg(uint tom_colour)
	{
		return ((uint)(byte)(tom_colour >> 8) << 8 | (byte)(tom_colour >> 16) | (uint)(byte)tom_colour << 16);
	}

	/// <summary>
	/// Reinterprets a as a CWnd pointer at the same address and passes it to ije.
	/// </summary>
	internal unsafe static void fgk(Microsoft.VisualC.MFC.fl* a)
	{
		Module1.ije((CWnd*)a);
	}

	/// <summary>
	/// Registers a null message filter with COM, which removes the current one.
	/// CoRegisterMessageFilter writes the previous filter into the first 8 bytes of a, and a is
	/// returned so the caller holds that previous filter.
	/// </summary>
	internal unsafe static CppInterface.PreventRetryMessage* fgu(CppInterface.PreventRetryMessage* a)
	{
		Module1.CoRegisterMessageFilter(null, (IMessageFilter**)a);
		return a;
	}

	/// <summary>
	/// Always returns false; the U1 marshalling makes the result a single byte for native callers.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool fjg()
	{
		return false;
	}

	/// <summary>
	/// Address of float element _Pos: the base pointer from the first 8 bytes of a plus _Pos * 4,
	/// with no bounds check. For example, _Pos 3 lands 12 bytes past the base.
	/// </summary>
	internal unsafe static float* fna(std.fs* a, ulong _Pos)
	{
		return (float*)((long)(_Pos * 4UL) + *(long*)a);
	}

	/// <summary>
	/// Same indexing with 8-byte doubles: _Pos 2 gives the base plus 16.
	/// </summary>
	internal unsafe static double* fnf(std.fq* a, ulong _Pos)
	{
		return (double*)((long)(_Pos * 8UL) + *(long*)a);
	}

	internal unsafe static void fnh(std.fp* a, ApexProductInfo* _Val)
	{
		Module1.fni(a, _Val);
	}

	internal unsafe static void fnk(std.fp* a)
	{
		Module1.fph(a);
	}

	/// <summary>
	/// Element stride is 32 bytes, so _Pos 2 gives the base plus 64; nothing compares _Pos with an
	/// element count.
	/// </summary>
	internal unsafe static std.dv* fnm(std.fk* a, ulong _Pos)
	{
		return (std.dv*)((long)(_Pos * 32UL) + *(long*)a);
	}

	internal unsafe static void fnn(std.fk* a)
	{
		Module1.fpk(a);
	}

	internal unsafe static std.fu* fnq(std.fu* a)
	{
		return a;
	}

	/// <summary>
	/// Turns the 8-byte value at a back into a GCHandle and returns its Target as a
	/// marshal_context. A zero slot cannot be converted to a GCHandle, so fnt must have filled the
	/// slot first.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static msclr.interop.marshal_context fnr(fv* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (msclr.interop.marshal_context)gCHandle.Target;
	}

	/// <summary>
	/// Frees the handle stored at a, then writes 0 so the slot no longer holds a freed handle
	/// value. The marshal_context becomes collectible once nothing else references it.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void fns(fv* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Allocates a new normal GCHandle on t and stores its raw value in the first 8 bytes of a. The
	/// old slot contents are never read, so this is only for an empty slot; fns is the matching
	/// release.
	/// </summary>
	internal unsafe static fv* fnt(fv* a, msclr.interop.marshal_context t)
	{
		System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Reads the handler back from the GCHandle in a. It is null until fnw assigns a Target to the
	/// handle that fny allocated.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static CppInterface.BIMViewerNotificationHandler fnu(fw* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (CppInterface.BIMViewerNotificationHandler)gCHandle.Target;
	}

	/// <summary>
	/// Same read as fnu; both return the current Target of the handle in a.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static CppInterface.BIMViewerNotificationHandler fnv(fw* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (CppInterface.BIMViewerNotificationHandler)gCHandle.Target;
	}

	/// <summary>
	/// Replaces the Target of the existing handle in a rather than allocating a new one. The slot
	/// keeps the same handle value, and the previous handler needs no separate free.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static fw* fnw(fw* a, CppInterface.BIMViewerNotificationHandler t)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Target = t;
		return a;
	}

	/// <summary>
	/// Frees the handler's handle and zeroes the slot; the slot must have been filled by fny before
	/// this runs.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void fnx(fw* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Allocates a handle with a null Target so the slot is valid before any handler exists. fnw
	/// later sets the Target and fnx frees the handle.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static fw* fny(fw* a)
	{
		System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// GUID elements are 16 bytes, so _Pos 4 returns the base plus 64.
	/// </summary>
	internal unsafe static _GUID* fnz(std.fo* a, ulong _Pos)
	{
		return (_GUID*)((long)(_Pos * 16UL) + *(long*)a);
	}

	/// <summary>
	/// Forwards to fnz and returns the same address.
	/// </summary>
	internal unsafe static _GUID* kgz(std.fo* a, ulong _Pos)
	{
		return Module1.fnz(a, _Pos);
	}

	/// <summary>
	/// Copies the 8-byte base pointer from a into b and returns b. b then addresses the element
	/// that fnz(a, 0) would return.
	/// </summary>
	internal unsafe static std.ep* fod(std.fo* a, std.ep* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}

	internal unsafe static void fof(std.fo* a)
	{
		Module1.fpn(a);
	}

	/// <summary>
	/// Hands over the pointer held in a and zeroes the slot. A later fok on a then passes 0 to ijj
	/// instead of the pointer that was handed over.
	/// </summary>
	internal unsafe static sbyte* foi(msclr.interop.details.fx* a)
	{
		long num = *(long*)a;
		*(long*)a = 0L;
		return (sbyte*)num;
	}

	/// <summary>
	/// Reads the pointer without clearing it, so a still holds it afterwards.
	/// </summary>
	internal unsafe static sbyte* foj(msclr.interop.details.fx* a)
	{
		return (sbyte*)(*(long*)a);
	}

	/// <summary>
	/// Passes whatever pointer a holds to ijj, including 0 after foi has emptied the slot.
	/// </summary>
	internal unsafe static void fok(msclr.interop.details.fx* a)
	{
		Module1.ijj((void*)(*(long*)a));
	}

	/// <summary>
	/// Stores the pointer ijk returns for _size into a, overwriting the slot without reading it.
	/// </summary>
	internal unsafe static msclr.interop.details.fx* fol(msclr.interop.details.fx* a, ulong _size)
	{
		*(long*)a = (long)Module1.ijk(_size);
		return a;
	}

	/// <summary>
	/// Assignment with a self-check: when a and _Right are the same object it returns at once.
	/// Otherwise gbf runs on a before gbd takes _Right, and the check keeps gbf from acting on the
	/// object gbd is about to read.
	/// </summary>
	internal unsafe static std.dv* fon(std.dv* a, std.dv* _Right)
	{
		if (a == _Right)
			return a;
		Module1.gbf(a);
		Module1.gbd(a, _Right);
		return a;
	}

	/// <summary>
	/// Builds an iterator by storing A_0 as its pointer; the container argument plays no part.
	/// </summary>
	internal unsafe static std.ep* fot(std.ep* a, _GUID* A_0, std._Container_base0* A_1)
	{
		*(long*)a = (long)A_0;
		return a;
	}

	/// <summary>
	/// Returns the base pointer held in the first 8 bytes of a as a uint pointer.
	/// </summary>
	internal unsafe static uint* fox(std.ft* a)
	{
		return (uint*)(*(long*)a);
	}

	internal unsafe static std.eq* fpe(std.eq* a, _GUID* _Parg, std._Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}

	internal unsafe static std.gb* fpf(std.fp* a)
	{
		return (std.gb*)a;
	}

	internal unsafe static void fpg(std.fp* a, ApexProductInfo* A_0, ApexProductInfo* A_1)
	{
	}

	internal unsafe static std.fu* fpj(std.fk* a)
	{
		return (std.fu*)a;
	}

	internal unsafe static std.ge* fpm(std.fo* a)
	{
		return (std.ge*)a;
	}

	/// <summary>
	/// Advances the iterator in place through fqg and returns the same pointer, so calls can be
	/// chained.
	/// </summary>
	internal unsafe static std.ey* fpp(std.ey* a, long _Off)
	{
		Module1.fqg((std.ex*)a, _Off);
		return a;
	}

	internal unsafe static uint* fpw(std.gf* a)
	{
		return (uint*)(*(long*)a);
	}

	internal unsafe static std.gb* fpx(std.gg* a)
	{
		return (std.gb*)a;
	}

	internal unsafe static std.fu* fpz(std.gh* a)
	{
		return (std.fu*)a;
	}

	internal unsafe static std.ge* fqb(std.gi* a)
	{
		return (std.ge*)a;
	}

	internal unsafe static void fqe(std.ex* a, std.ex* _Right)
	{
	}

	/// <summary>
	/// Returns long.MaxValue, 9223372036854775807, as a fixed upper bound; a is not read.
	/// </summary>
	internal unsafe static ulong fqk(std.fr* a)
	{
		return 9223372036854775807uL;
	}

	/// <summary>
	/// uint elements are 4 bytes, so _Pos 5 gives the base plus 20.
	/// </summary>
	internal unsafe static uint* fql(std.gf* a, ulong _Pos)
	{
		return (uint*)((long)(_Pos * 4UL) + *(long*)a);
	}

	internal unsafe static std.gj* fqo(std.gf* a, std.gj* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}

	internal unsafe static void fqq(std.gf* a, ulong _Newsize, uint* _Val)
	{
		Module1.fsz(a, _Newsize, _Val);
	}

	/// <summary>
	/// Rounds a count up to whole groups of 32 as (_Count + 31) &gt;&gt; 5: 0 gives 0, 32 gives 1
	/// and 33 gives 2.
	/// </summary>
	internal static ulong fqr(ulong _Count)
	{
		return _Count + 31uL >> 5;
	}

	internal unsafe static std.gj* fqs(std.gj* a, uint* A_0, std._Container_base0* A_1)
	{
		*(long*)a = (long)A_0;
		return a;
	}

	/// <summary>
	/// Moves the stored pointer by _Off elements of 4 bytes. A negative _Off moves backward, so
	/// _Off -2 subtracts 8.
	/// </summary>
	internal unsafe static std.gj* fqt(std.gj* a, long _Off)
	{
		*(long*)a = *(long*)a + _Off * 4L;
		return a;
	}

	internal unsafe static std.fa* fqu(std.fa* a, uint* _Parg, std._Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}

	internal unsafe static std.gl* fqv(std.gf* a)
	{
		return (std.gl*)a;
	}

	internal unsafe static void fqw(std.gf* a, uint* A_0, uint* A_1)
	{
	}

	/// <summary>
	/// 2^62 - 1 is the largest count whose size at 4 bytes each still fits in 64 bits; fwi and fzo
	/// check the same limit.
	/// </summary>
	internal unsafe static ulong fqx(std.gf* a)
	{
		return 4611686018427387903uL;
	}

	/// <summary>
	/// Same 4-byte step as fqt: _Off 3 adds 12 to the stored pointer.
	/// </summary>
	internal unsafe static std.fa* fqy(std.fa* a, long _Off)
	{
		*(long*)a = *(long*)a + _Off * 4L;
		return a;
	}

	internal unsafe static std.gl* fqz(std.gm* a)
	{
		return (std.gl*)a;
	}

	internal unsafe static std.gl* khi(std.gf* a)
	{
		return (std.gl*)a;
	}

	/// <summary>
	/// Returns the same 2^62 - 1 limit as fqx; the argument is not read.
	/// </summary>
	internal unsafe static ulong fra(std.gl* A_0)
	{
		return 4611686018427387903uL;
	}

	internal unsafe static void frb(std.fa* a, long _Off)
	{
	}

	internal unsafe static std.gl* khj(std.gm* a)
	{
		return (std.gl*)a;
	}

	/// <summary>
	/// Forwards to the overload that also takes a control type, fixing that type to
	/// EmbeddableViewerControl. Style, rectangle, parent window and ID pass through unchanged.
	/// </summary>
	internal unsafe static int frg(Microsoft.VisualC.MFC.fl* a, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, int nID)
	{
		return Module1.frg(a, typeof(EmbeddableViewer.EmbeddableViewerControl), dwStyle, rect, pParentWnd, nID);
	}

	internal unsafe static ApexProductInfo* frh(ApexProductInfo* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns the GUID address held in the iterator's first 8 bytes.
	/// </summary>
	internal unsafe static _GUID* frj(std.ep* _It)
	{
		return (_GUID*)(*(long*)_It);
	}

	internal unsafe static ApexProductInfo* frl(ApexProductInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ApexProductInfo* frm(ApexProductInfo* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.gb* frp(std.gb* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange: stores the pointer found at _New_val into _Val and returns the value _Val held
	/// before.
	/// </summary>
	internal unsafe static ApexProductInfo* frq(ApexProductInfo** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (ApexProductInfo*)num;
	}

	internal unsafe static std.fk* frt(std.fk* _Val)
	{
		return _Val;
	}

	internal unsafe static void fru(std.fu* _Left, std.fu* _Right)
	{
	}

	internal unsafe static std.fu* frv(std.fu* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same exchange as frq for a different pointer type; the old value is read before the
	/// overwrite.
	/// </summary>
	internal unsafe static std.dv* frw(std.dv** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.dv*)num;
	}

	internal unsafe static std.gd* fsa(std.gd* _Val)
	{
		return _Val;
	}

	internal unsafe static std.fo* fsc(std.fo* _Val)
	{
		return _Val;
	}

	internal unsafe static void fsd(std.ge* _Left, std.ge* _Right)
	{
	}

	internal unsafe static std.ge* fse(std.ge* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same exchange for GUID pointers.
	/// </summary>
	internal unsafe static _GUID* fsf(_GUID** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (_GUID*)num;
	}

	internal unsafe static std.dv* fsi(std.dv* _Val)
	{
		return _Val;
	}

	internal unsafe static void fsj(std.gp* _Left, std.gp* _Right)
	{
	}

	internal unsafe static std.fm* fsk(std.fm* _Val)
	{
		return _Val;
	}

	internal unsafe static void fsl(std.gq* _Left, std.gq* _Right)
	{
	}

	/// <summary>
	/// Reads the bool as a byte, so any non-zero byte counts as true, then passes the iterator
	/// range and that value to fut.
	/// </summary>
	internal unsafe static void fsm(std.ey _First, std.ey _Last, bool* _Val)
	{
		Module1.fut(_First, _Last, *(byte*)_Val != 0);
	}

	internal unsafe static std.ey* fso(std.ey* _It)
	{
		return _It;
	}

	internal unsafe static std.ey* fsq(std.ey* _It, long _Off)
	{
		return _It;
	}

	internal unsafe static void fsr(ApexProductInfo* _First, ApexProductInfo* _Last, std.gb* _Al)
	{
	}

	internal unsafe static void fst(_GUID* _First, _GUID* _Last, std.ge* _Al)
	{
	}

	internal unsafe static uint* fsv(uint* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.gr* fsw(std.gr* _Val)
	{
		return _Val;
	}

	internal unsafe static void fsy(uint* _First, uint* _Last, std.gl* _Al)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.gb* ftb(std.gb* a, std.gb* A_0)
	{
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.fu* fnq(std.fu* a, std.fu* A_0)
	{
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.ge* ftc(std.ge* a, std.ge* A_0)
	{
		return a;
	}

	/// <summary>
	/// Calls fpk on the object whose address is in the first 8 bytes of a. The call is skipped when
	/// that address is 0, so an empty holder does nothing.
	/// </summary>
	internal unsafe static void ftd(std.gs* a)
	{
		ulong num = *(ulong*)a;
		if (num != 0L)
			Module1.fpk((std.fk*)num);
	}

	internal unsafe static std.gx* fte(std.fs* a)
	{
		return (std.gx*)a;
	}

	internal unsafe static void ftf(std.fs* a, float* A_0, float* A_1)
	{
	}

	internal unsafe static _GUID* ftg(std.ep* a)
	{
		return (_GUID*)(*(long*)a);
	}

	/// <summary>
	/// 768614336404564650 is floor(2^64 / 24), the largest count whose total at 24 bytes per item
	/// fits in 64 bits. ftm, ftu and fvf use the same limit.
	/// </summary>
	internal unsafe static ulong ftl(std.fp* a)
	{
		return 768614336404564650uL;
	}

	internal unsafe static ApexProductInfo* ftm(std.gb* a, ulong _Count)
	{
		if (_Count > 768614336404564650uL)
			Module1.gcl();
		ulong num = _Count * 24UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (ApexProductInfo*)result;
	}

	internal unsafe static std.gb* ftb(std.gb* a)
	{
		return a;
	}

	/// <summary>
	/// Capacities above 2^59 - 1, where 32-byte elements would pass 2^64 bytes, are sent to ftv
	/// before ftw is called with the requested capacity.
	/// </summary>
	internal unsafe static void fto(std.fk* a, ulong _Newcapacity)
	{
		if (_Newcapacity > 576460752303423487uL)
			Module1.ftv();
		Module1.ftw(a, _Newcapacity);
	}

	/// <summary>
	/// Computes the base plus _Offset * 16 and stores it into b: _Offset 3 gives the base plus 48.
	/// </summary>
	internal unsafe static std.ep* ftq(std.fo* a, std.ep* b, ulong _Offset)
	{
		*(long*)b = (long)_Offset * 16L + (long)(*(long*)a);
		return b;
	}

	internal unsafe static void ftr(std.fo* a, _GUID* A_0, _GUID* A_1)
	{
	}

	internal unsafe static std.ge* ftc(std.ge* a)
	{
		return a;
	}

	internal unsafe static std.gx* fts(std.gz* a)
	{
		return (std.gx*)a;
	}

	internal unsafe static std.gb* khc(std.fp* a)
	{
		return (std.gb*)a;
	}

	/// <summary>
	/// Same 24-byte item limit as ftl, here taken from the allocator view.
	/// </summary>
	internal unsafe static ulong ftu(std.gb* A_0)
	{
		return 768614336404564650uL;
	}

	/// <summary>
	/// 2^59 - 1 is the largest count of 32-byte elements whose byte size fits in 64 bits; fto, ftz
	/// and fvg check it.
	/// </summary>
	internal unsafe static ulong ftx(std.fk* a)
	{
		return 576460752303423487uL;
	}

	internal unsafe static std.gb* khf(std.gg* a)
	{
		return (std.gb*)a;
	}

	internal unsafe static std.fu* khd(std.fk* a)
	{
		return (std.fu*)a;
	}

	internal unsafe static ulong fty(std.fu* A_0)
	{
		return 576460752303423487uL;
	}

	internal unsafe static std.dv* ftz(std.fu* a, ulong _Count)
	{
		if (_Count > 576460752303423487uL)
			Module1.gcl();
		ulong num = _Count * 32UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (std.dv*)result;
	}

	internal unsafe static std.fu* khg(std.gh* a)
	{
		return (std.fu*)a;
	}

	internal unsafe static void fua(std.ep* _First, std.ep* _Last)
	{
	}

	internal unsafe static void fuc(float* _First, float* _Last, std.gx* _Al)
	{
	}

	/// <summary>
	/// Returns the item address as an untyped pointer, for code that constructs objects in place.
	/// </summary>
	internal unsafe static void* fuf(ApexProductInfo* _It)
	{
		return _It;
	}

	internal unsafe static ApexProductInfo* fuh(ApexProductInfo** _It)
	{
		// Reads the pointer stored at _It.
		return (ApexProductInfo*)(*(long*)_It);
	}

	internal unsafe static std.gb* fui(std.gb* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ApexProductInfo** fuj(ApexProductInfo** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.fu* fuk(std.fu* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.dv** ful(std.dv** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.fu* fum(std.fu* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.ge* fuq(std.ge* _Arg)
	{
		return _Arg;
	}

	internal unsafe static _GUID** fur(_GUID** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void fus(std.ey* _First, std.ey* _Last)
	{
	}

	internal unsafe static std.dv* fuw(std.dv* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static uint* fva(uint** _Val)
	{
		return (uint*)(*(long*)_Val);
	}

	internal unsafe static uint* fvb(uint* _Arg)
	{
		return _Arg;
	}

	internal unsafe static _GUID* fve(_GUID* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Byte size of _Count 24-byte items, with the same limit check as ftm: 3 items give 72.
	/// </summary>
	internal static ulong fvf(ulong _Count)
	{
		if (_Count > 768614336404564650uL)
			Module1.gcl();
		return _Count * 24UL;
	}

	/// <summary>
	/// Byte size of _Count 32-byte items, limited to 2^59 - 1: 5 items give 160.
	/// </summary>
	internal static ulong fvg(ulong _Count)
	{
		if (_Count > 576460752303423487uL)
			Module1.gcl();
		return _Count * 32UL;
	}

	internal unsafe static void fvj(std.hb* a)
	{
	}

	internal unsafe static void fvm(std.hc* a)
	{
	}

	internal unsafe static void fvs(std.he* a)
	{
	}

	internal unsafe static void fvv(std.hf* a)
	{
	}

	/// <summary>
	/// Returns 2^62 - 1, the float-count limit that fwd checks.
	/// </summary>
	internal unsafe static ulong fwc(std.fs* a)
	{
		return 4611686018427387903uL;
	}

	internal unsafe static float* fwd(std.gx* a, ulong _Count)
	{
		if (_Count > 4611686018427387903uL)
			Module1.gcl();
		ulong num = _Count * 4UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (float*)result;
	}

	/// <summary>
	/// Same as fwd for 4-byte uints, with the same limit and the same 4096-byte split.
	/// </summary>
	internal unsafe static uint* fwi(std.gl* a, ulong _Count)
	{
		if (_Count > 4611686018427387903uL)
			Module1.gcl();
		ulong num = _Count * 4UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (uint*)result;
	}

	/// <summary>
	/// 2^60 - 1 is the largest count of 16-byte GUIDs whose size fits in 64 bits; fwo and fxy use
	/// it.
	/// </summary>
	internal unsafe static ulong fwn(std.fo* a)
	{
		return 1152921504606846975uL;
	}

	internal unsafe static _GUID* fwo(std.ge* a, ulong _Count)
	{
		if (_Count > 1152921504606846975uL)
			Module1.gcl();
		ulong num = _Count * 16UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (_GUID*)result;
	}

	internal unsafe static std.gx* khk(std.fs* a)
	{
		return (std.gx*)a;
	}

	internal unsafe static ulong fws(std.gx* A_0)
	{
		return 4611686018427387903uL;
	}

	internal unsafe static std.ge* khe(std.fo* a)
	{
		return (std.ge*)a;
	}

	internal unsafe static ulong fww(std.ge* A_0)
	{
		return 1152921504606846975uL;
	}

	internal unsafe static std.gx* khl(std.gz* a)
	{
		return (std.gx*)a;
	}

	internal unsafe static std.ge* khh(std.gi* a)
	{
		return (std.ge*)a;
	}

	/// <summary>
	/// Reads the GUID pointer stored at _It.
	/// </summary>
	internal unsafe static _GUID* fxc(_GUID** _It)
	{
		return (_GUID*)(*(long*)_It);
	}

	internal unsafe static float* fxh(float** _It)
	{
		return (float*)(*(long*)_It);
	}

	internal unsafe static float* fxi(float* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static float* fxk(float** _Val)
	{
		return (float*)(*(long*)_Val);
	}

	internal unsafe static ApexProductInfo* fxn(ApexProductInfo** _Val)
	{
		return (ApexProductInfo*)(*(long*)_Val);
	}

	internal unsafe static std.ey* fxr(std.ey* _Arg)
	{
		return _Arg;
	}

	internal unsafe static uint* fxt(uint** _It)
	{
		return (uint*)(*(long*)_It);
	}

	internal unsafe static uint* fxv(uint* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Byte size of _Count GUIDs, with the 2^60 - 1 limit: 4 GUIDs give 64.
	/// </summary>
	internal static ulong fxy(ulong _Count)
	{
		if (_Count > 1152921504606846975uL)
			Module1.gcl();
		return _Count * 16UL;
	}

	internal unsafe static _GUID* fya(_GUID** _Val)
	{
		return (_GUID*)(*(long*)_Val);
	}

	internal unsafe static _GUID* fyc(_GUID* _Arg)
	{
		return _Arg;
	}

	internal unsafe static float* fyf(float* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Ignores the first argument and passes only _Ptr to fyo.
	/// </summary>
	internal unsafe static void fyj(std.fu* __unnamed000, std.dv* _Ptr)
	{
		Module1.fyo(_Ptr);
	}

	internal unsafe static uint* fym(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies one 32-bit value from A_0 into the slot at _Ptr; the first argument is unused.
	/// </summary>
	internal unsafe static void fyn(std.gl* __unnamed000, uint* _Ptr, uint* A_0)
	{
		*(int*)_Ptr = *(int*)A_0;
	}

	internal unsafe static _GUID* fyp(_GUID* _Arg)
	{
		return _Arg;
	}

	internal unsafe static _GUID* fyr(_GUID* _Arg)
	{
		return _Arg;
	}

	internal unsafe static float* fyt(float* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies one float from A_0 into _Ptr; the first argument is unused.
	/// </summary>
	internal unsafe static void fyu(std.gx* __unnamed000, float* _Ptr, float* A_0)
	{
		*(float*)_Ptr = *(float*)A_0;
	}

	internal unsafe static void* fyv(float* _It)
	{
		return _It;
	}

	internal unsafe static void* fyw(std.dv* _It)
	{
		return _It;
	}

	internal unsafe static void* fyx(_GUID* _It)
	{
		return _It;
	}

	internal unsafe static uint* fyy(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same 32-bit copy as fyn.
	/// </summary>
	internal unsafe static void fyz(std.gl* __unnamed000, uint* _Ptr, uint* A_0)
	{
		*(int*)_Ptr = *(int*)A_0;
	}

	internal unsafe static void* fza(uint* _It)
	{
		return _It;
	}

	internal unsafe static void fzf(CWnd* a, CDataExchange* pDX)
	{
	}

	internal unsafe static void fzg(CObject* a, CDumpContext* dc)
	{
	}

	internal unsafe static void fzh(CObject* a)
	{
	}

	internal unsafe static void fzi(CObject* a, CArchive* ar)
	{
	}

	/// <summary>
	/// Returns the CRect's address as a CPoint pointer. The point reads the rectangle's first two
	/// fields, left and top, so writes through it move the top-left corner.
	/// </summary>
	internal unsafe static CPoint* fzk(CRect* a)
	{
		return (CPoint*)a;
	}

	/// <summary>
	/// Copies srcRect into a through CopyRect and returns a; CopyRect's success result is
	/// discarded.
	/// </summary>
	internal unsafe static CRect* fzn(CRect* a, tagRECT* srcRect)
	{
		Module1.CopyRect((tagRECT*)a, srcRect);
		return a;
	}

	/// <summary>
	/// Byte size of _Count 4-byte items, limited to 2^62 - 1: 10 items give 40.
	/// </summary>
	internal static ulong fzo(ulong _Count)
	{
		if (_Count > 4611686018427387903uL)
			Module1.gcl();
		return _Count * 4UL;
	}

	/// <summary>
	/// Returns _Len unchanged.
	/// </summary>
	internal static ulong fzp(ulong _Len)
	{
		return _Len;
	}

	/// <summary>
	/// Passes p to the one-argument delete, without a size.
	/// </summary>
	internal unsafe static void fzt(void* p)
	{
		Module1.delete(p);
	}

	/// <summary>
	/// Reads the CWinFormsEventsHelper back from the GCHandle stored at a.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static Microsoft.VisualC.MFC.CWinFormsEventsHelper fzu(hx* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (Microsoft.VisualC.MFC.CWinFormsEventsHelper)gCHandle.Target;
	}

	/// <summary>
	/// Same read as fzu.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static Microsoft.VisualC.MFC.CWinFormsEventsHelper fzv(hx* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (Microsoft.VisualC.MFC.CWinFormsEventsHelper)gCHandle.Target;
	}

	/// <summary>
	/// Returns null whatever the iterator holds, so no container is ever reported for it.
	/// </summary>
	internal unsafe static std._Container_base0* fzx(std._Iterator_base0* a)
	{
		return null;
	}

	internal unsafe static void fzy(std._Iterator_base0* a, void* A_0)
	{
	}

	internal unsafe static std.gq* fzz(std.gq* a)
	{
		return (std.gq*)a;
	}

	/// <summary>
	/// Copies _Count bytes with memmove, so the ranges may overlap, and returns the destination.
	/// </summary>
	internal unsafe static sbyte* gab(sbyte* _First1, sbyte* _First2, ulong _Count)
	{
		Module1.memmove(_First1, _First2, _Count);
		return _First1;
	}

	/// <summary>
	/// Returns ulong.MaxValue as the byte-sized limit; since each item is one byte, no multiply can
	/// overflow.
	/// </summary>
	internal unsafe static ulong gad(std.gq* A_0)
	{
		return 18446744073709551615uL;
	}

	/// <summary>
	/// Returns long.MaxValue, independent of a.
	/// </summary>
	internal unsafe static ulong gae(std.fm* a)
	{
		return 9223372036854775807uL;
	}

	/// <summary>
	/// Byte-sized items need no scaling, so the count is already the byte total.
	/// </summary>
	internal static ulong gaf(ulong _Count)
	{
		return _Count;
	}

	internal unsafe static sbyte* gag(std.gq* a, ulong _Count)
	{
		void* result;
		if (_Count >= 4096L)
			result = Module1.gcb(_Count);
		else
			result = ((_Count == 0L) ? null : Module1.@new(_Count));
		return (sbyte*)result;
	}

	internal unsafe static sbyte** gai(sbyte** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies the pointer value at A_0 into _Obj.
	/// </summary>
	internal unsafe static void gaj(sbyte** _Obj, sbyte** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static std.gq* gam(std.ia* a)
	{
		return (std.gq*)a;
	}

	internal unsafe static std.gq* gan(std.fm* a)
	{
		return (std.gq*)a;
	}

	/// <summary>
	/// Converts IsEqualGUID's int result to bool: any non-zero value means the two GUIDs match.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool gap(_GUID* guidOne, _GUID* guidOther)
	{
		return Module1.IsEqualGUID(guidOne, guidOther) != 0;
	}

	/// <summary>
	/// Placement delete: it does nothing, because the placement new beside it never allocates.
	/// </summary>
	internal unsafe static void delete(void* A_0, void* A_1, ad.__clr_placement_new_t A_2)
	{
	}

	/// <summary>
	/// Placement form: returns _Where without allocating, so construction happens in memory the
	/// caller already holds.
	/// </summary>
	internal unsafe static void* @new(ulong __unnamed000, void* _Where, ad.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// Forwards to SendMessageW unchanged, so callers always get the wide-character form.
	/// </summary>
	internal unsafe static long SendMessage(HWND__* hWnd, uint Msg, ulong wParam, long lParam)
	{
		return Module1.SendMessageW(hWnd, Msg, wParam, lParam);
	}

	internal unsafe static std.gp* gau(std.gp* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.gp* gaw(std.gp* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.it* gax(std.it* _Val)
	{
		return _Val;
	}

	internal unsafe static std.it* gay(std.it* _Val)
	{
		return _Val;
	}

	internal unsafe static char** gba(char** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies one pointer value from A_0 into _Obj.
	/// </summary>
	internal unsafe static void gbb(char** _Obj, char** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static void gbc(std.dv* a, std.dv* _Right)
	{
	}

	internal unsafe static void gbe(char** _Obj)
	{
	}

	internal unsafe static std.gp* gbh(std.gp* a)
	{
		return a;
	}

	/// <summary>
	/// Zeroes the first 8 bytes of a and returns a.
	/// </summary>
	internal unsafe static std.it._Bxty* gbi(std.it._Bxty* a)
	{
		*(long*)a = 0L;
		return a;
	}

	internal unsafe static void gbl(std.it._Bxty* a)
	{
	}

	internal unsafe static void gbm(std.it* a)
	{
	}

	internal unsafe static void gbn(std.ir* a)
	{
	}

	internal unsafe static std._Fake_proxy_ptr_impl* gbo(std._Fake_proxy_ptr_impl* a, std._Fake_allocator* A_0, std._Container_base0* A_1)
	{
		return a;
	}

	/// <summary>
	/// _Count counts 2-byte characters, so memmove moves _Count * 2 bytes: 5 characters move 10
	/// bytes.
	/// </summary>
	internal unsafe static char* gbr(char* _First1, char* _First2, ulong _Count)
	{
		Module1.memmove(_First1, _First2, _Count * 2UL);
		return _First1;
	}

	/// <summary>
	/// Returns long.MaxValue as the character-count limit, the same bound gcm and gcn check.
	/// </summary>
	internal unsafe static ulong gbu(std.gp* A_0)
	{
		return 9223372036854775807uL;
	}

	internal unsafe static std.gp* gbv(std.ir* a)
	{
		return (std.gp*)a;
	}

	internal unsafe static std.gp* gbw(std.dv* a)
	{
		return (std.gp*)a;
	}

	/// <summary>
	/// Returns the pointer to the larger of the two unsigned values, compared through their 8-byte
	/// contents. On a tie it returns _Left, so two 7s give _Left.
	/// </summary>
	internal unsafe static ulong* gbx(ulong* _Left, ulong* _Right)
	{
		return (((ulong)(*(long*)_Left) >= (ulong)(*(long*)_Right)) ? _Left : _Right);
	}

	/// <summary>
	/// Returns the pointer to the smaller value. Equal values also return _Left, because the test
	/// is *_Right &gt;= *_Left.
	/// </summary>
	internal unsafe static ulong* gby(ulong* _Left, ulong* _Right)
	{
		return (((ulong)(*(long*)_Right) >= (ulong)(*(long*)_Left)) ? _Left : _Right);
	}

	/// <summary>
	/// Returns long.MaxValue.
	/// </summary>
	internal static long gbz()
	{
		return 9223372036854775807L;
	}

	/// <summary>
	/// Returns 9223372036854775806, one less than long.MaxValue, without reading a.
	/// </summary>
	internal unsafe static ulong gca(std.dv* a)
	{
		return 9223372036854775806uL;
	}

	internal unsafe static std.gp* khq(std.ir* a)
	{
		return (std.gp*)a;
	}

	internal unsafe static std.gp* khr(std.dv* a)
	{
		return (std.gp*)a;
	}

	internal unsafe static void* gcc(ulong _Bytes)
	{
		return Module1.@new(_Bytes);
	}

	internal unsafe static void* gcd(ulong _Bytes)
	{
		if (_Bytes >= 4096L)
			return Module1.gcb(_Bytes);
		if (_Bytes != 0L)
			return Module1.@new(_Bytes);
		return null;
	}

	/// <summary>
	/// Byte size of _Count 2-byte units, limited to long.MaxValue so the doubled value stays within
	/// 2^64: 6 units give 12.
	/// </summary>
	internal static ulong gcm(ulong _Count)
	{
		if (_Count > 9223372036854775807uL)
			Module1.gcl();
		return _Count * 2UL;
	}

	internal unsafe static char* gcn(std.gp* a, ulong _Count)
	{
		if (_Count > 9223372036854775807uL)
			Module1.gcl();
		ulong num = _Count * 2UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (char*)result;
	}

	/// <summary>
	/// Copies one 16-bit character from _Right to _Left.
	/// </summary>
	internal unsafe static void gcp(char* _Left, char* _Right)
	{
		*(ushort*)_Left = *(ushort*)_Right;
	}

	internal unsafe static void* gcs(char** _It)
	{
		return _It;
	}

	internal unsafe static char** gct(char** _Val)
	{
		return _Val;
	}

	internal unsafe static char** gcu(char** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies one pointer value from A_0 into _Obj.
	/// </summary>
	internal unsafe static void gcv(char** _Obj, char** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static void gcy(std._Fake_proxy_ptr_impl* a)
	{
	}

	internal unsafe static char* gda(char* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Zeroes the first 8 bytes of a and returns a.
	/// </summary>
	internal unsafe static std.jb._Bxty* gdc(std.jb._Bxty* a)
	{
		*(long*)a = 0L;
		return a;
	}

	internal unsafe static void gde(std._Container_base0* a, std._Fake_allocator* A_0)
	{
	}

	/// <summary>
	/// Placement new: returns _Where and allocates nothing.
	/// </summary>
	internal unsafe static void* @new(ulong _Size, void* _Where)
	{
		return _Where;
	}

	internal unsafe static void* gdf(sbyte** _It)
	{
		return _It;
	}

	internal unsafe static sbyte** gdg(sbyte** _Val)
	{
		return _Val;
	}

	internal unsafe static void gdh(std._Container_base0* a, std._Container_base0* A_0)
	{
	}

	internal unsafe static void gdl(std.jb._Bxty* a)
	{
	}

	internal unsafe static void gdm(std.jb* a)
	{
	}

	internal unsafe static void gdn(std.ia* a)
	{
	}

	internal unsafe static void gdo(std._Container_base0* a)
	{
	}

	internal unsafe static std.gq* khm(std.ia* a)
	{
		return (std.gq*)a;
	}

	internal unsafe static std.gq* khn(std.fm* a)
	{
		return (std.gq*)a;
	}

	internal unsafe static void gdp(sbyte** _Obj)
	{
	}

	/// <summary>
	/// Copies one byte from _Right to _Left.
	/// </summary>
	internal unsafe static void gdt(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	internal unsafe static sbyte* gdx(sbyte* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Frees the GCHandle whose raw value is in the first slot of a, then zeroes the slot. The free
	/// has to come first because it needs that value, and the zero leaves no freed handle behind.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static void gec(fz* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	internal unsafe static BIM.iViewer* geh()
	{
		var bIMViewer = (CppInterface.BIMViewer*)Module1.@new(248uL);
		bool flag = false;
		CppInterface.BIMViewer* result;
		try
		{
			if (bIMViewer != null)
			{
				result = Module1.fgh(bIMViewer);
				flag = true;
			}
			else
			{
				result = null;
				flag = true;
			}
		}
		finally
		{
			// flag is still false only when fgh threw. In that case the 248 bytes are returned
			// through sized delete and the exception keeps propagating.
			if (!flag)
				Module1.delete(bIMViewer, 248uL);
		}
		return (BIM.iViewer*)result;
	}

	/// <summary>
	/// Raises the Windows Forms Application.Idle event with empty arguments, so idle handlers run
	/// when this is called, not only when the message loop goes idle.
	/// </summary>
	internal static void gei()
	{
		System.Windows.Forms.Application.RaiseIdle(System.EventArgs.Empty);
	}

	/// <summary>
	/// Sets OwinAuthenticationServices.BaseUri from a null-terminated UTF-16 string. new
	/// string(char*) reads up to the first null character and gives an empty string for a null
	/// pointer.
	/// </summary>
	internal unsafe static void gff(char* uri)
	{
		MiviVan.Api.Utilities.OwinAuthenticationServices.BaseUri = new string(uri);
	}

	/// <summary>
	/// Same byte swap as fgf: 0x00AABBCC becomes 0x00CCBBAA and the top byte is cleared.
	/// </summary>
	internal static uint gfh(uint source)
	{
		return (((uint)(byte)(source >> 8) | (uint)(byte)source << 8) << 8 | (byte)(source >> 16));
	}

	internal unsafe static void gfo(std.jl* a)
	{
		Module1.ggu(a);
	}

	internal unsafe static void gfq(std.jk* a, BIM.CostItemGroup* _Val)
	{
		Module1.gfr(a, _Val);
	}

	internal unsafe static void gft(std.jk* a)
	{
		Module1.gha(a);
	}

	internal unsafe static void gfy(std.ji* a)
	{
		Module1.ghd(a);
	}

	internal unsafe static void gga(std.jh* a, BIMIdentityProvider* _Val)
	{
		Module1.ggb(a, _Val);
	}

	internal unsafe static void ggd(std.jh* a)
	{
		Module1.ghg(a);
	}

	internal unsafe static void ggg(std.jj* a, BIM.CostItemDetails* _Val)
	{
		Module1.ggh(a, _Val);
	}

	internal unsafe static void ggj(std.jj* a)
	{
		Module1.ghj(a);
	}

	/// <summary>
	/// Copies the 8-byte base pointer from a into b, giving an iterator at the first element.
	/// </summary>
	internal unsafe static std.eq* fod(std.fo* a, std.eq* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}

	internal unsafe static void ggl(std.fo* a, _GUID* _Val)
	{
		Module1.ggm(a, _Val);
	}

	internal unsafe static void kht(std.fo* a, _GUID* _Val)
	{
		Module1.ggo(a, _Val);
	}

	internal unsafe static std.jm* ggr(std.jl* a)
	{
		return (std.jm*)a;
	}

	internal unsafe static void ggs(std.jl* a, BIM.ProductSplitMerge* A_0, BIM.ProductSplitMerge* A_1)
	{
	}

	/// <summary>
	/// 329406144173384850 is floor(2^64 / 56), the largest count of 56-byte items whose size fits
	/// in 64 bits; ghp and gke use it.
	/// </summary>
	internal unsafe static ulong ggw(std.jl* a)
	{
		return 329406144173384850uL;
	}

	internal unsafe static std.jn* ggy(std.jk* a)
	{
		return (std.jn*)a;
	}

	internal unsafe static void ggz(std.jk* a, BIM.CostItemGroup* A_0, BIM.CostItemGroup* A_1)
	{
	}

	internal unsafe static std.jo* ghb(std.ji* a)
	{
		return (std.jo*)a;
	}

	internal unsafe static void ghc(std.ji* a, BIM.CostScheduleDetails* A_0, BIM.CostScheduleDetails* A_1)
	{
	}

	internal unsafe static std.jp* ghe(std.jh* a)
	{
		return (std.jp*)a;
	}

	internal unsafe static void ghf(std.jh* a, BIMIdentityProvider* A_0, BIMIdentityProvider* A_1)
	{
	}

	internal unsafe static std.jq* ghh(std.jj* a)
	{
		return (std.jq*)a;
	}

	internal unsafe static void ghi(std.jj* a, BIM.CostItemDetails* A_0, BIM.CostItemDetails* A_1)
	{
	}

	internal unsafe static std.ge* ghk(std.ge* a, std.ge* _Al)
	{
		return a;
	}

	internal unsafe static std.jm* ghm(std.jr* a)
	{
		return (std.jm*)a;
	}

	internal unsafe static std.jm* khu(std.jl* a)
	{
		return (std.jm*)a;
	}

	internal unsafe static ulong gho(std.jm* A_0)
	{
		return 329406144173384850uL;
	}

	internal unsafe static BIM.ProductSplitMerge* ghp(std.jm* a, ulong _Count)
	{
		if (_Count > 329406144173384850uL)
			Module1.gcl();
		ulong num = _Count * 56UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (BIM.ProductSplitMerge*)result;
	}

	internal unsafe static std.jn* ghr(std.jt* a)
	{
		return (std.jn*)a;
	}

	internal unsafe static std.jo* ght(std.ju* a)
	{
		return (std.jo*)a;
	}

	internal unsafe static std.jp* ghv(std.jv* a)
	{
		return (std.jp*)a;
	}

	internal unsafe static std.jq* ghx(std.jw* a)
	{
		return (std.jq*)a;
	}

	internal unsafe static std.jm* khz(std.jr* a)
	{
		return (std.jm*)a;
	}

	internal unsafe static _GUID* gia(std.eq* _It)
	{
		return (_GUID*)(*(long*)_It);
	}

	internal unsafe static BIM.ProductSplitMerge* gib(BIM.ProductSplitMerge* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.ProductSplitMerge* gic(BIM.ProductSplitMerge* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.ProductSplitMerge* gid(BIM.ProductSplitMerge* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.jm* gig(std.jm* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange for ProductSplitMerge pointers: stores the new value and returns the old one.
	/// </summary>
	internal unsafe static BIM.ProductSplitMerge* gih(BIM.ProductSplitMerge** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (BIM.ProductSplitMerge*)num;
	}

	internal unsafe static BIM.CostItemGroup* gik(BIM.CostItemGroup* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.CostItemGroup* gil(BIM.CostItemGroup* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Forwards the target and source to gew; the allocator argument is unused.
	/// </summary>
	internal unsafe static void gim(std.jn* __unnamed000, BIM.CostItemGroup* _Ptr, BIM.CostItemGroup* A_0)
	{
		Module1.gew(_Ptr, A_0);
	}

	internal unsafe static std.jn* gio(std.jn* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.CostItemGroup* gip(BIM.CostItemGroup** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (BIM.CostItemGroup*)num;
	}

	internal unsafe static BIM.CostScheduleDetails* gis(BIM.CostScheduleDetails* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.CostScheduleDetails* git(BIM.CostScheduleDetails* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.jo* giw(std.jo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.CostScheduleDetails* gix(BIM.CostScheduleDetails** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (BIM.CostScheduleDetails*)num;
	}

	internal unsafe static BIMIdentityProvider* gja(BIMIdentityProvider* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIMIdentityProvider* gjb(BIMIdentityProvider* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Forwards to gel with the target and source; the allocator argument is unused.
	/// </summary>
	internal unsafe static void gjc(std.jp* __unnamed000, BIMIdentityProvider* _Ptr, BIMIdentityProvider* A_0)
	{
		Module1.gel(_Ptr, A_0);
	}

	internal unsafe static std.jp* gje(std.jp* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIMIdentityProvider* gjf(BIMIdentityProvider** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (BIMIdentityProvider*)num;
	}

	internal unsafe static BIM.CostItemDetails* gjk(BIM.CostItemDetails* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.CostItemDetails* gjl(BIM.CostItemDetails* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Forwards to ges with the target and source; the allocator argument is unused.
	/// </summary>
	internal unsafe static void gjm(std.jq* __unnamed000, BIM.CostItemDetails* _Ptr, BIM.CostItemDetails* A_0)
	{
		Module1.ges(_Ptr, A_0);
	}

	internal unsafe static std.gd* gjp(std.gd* _Val)
	{
		return _Val;
	}

	internal unsafe static _GUID* gjr(_GUID* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Reads the ProductSplitMerge pointer stored at _It.
	/// </summary>
	internal unsafe static BIM.ProductSplitMerge* gjz(BIM.ProductSplitMerge** _It)
	{
		return (BIM.ProductSplitMerge*)(*(long*)_It);
	}

	/// <summary>
	/// Byte size of _Count 56-byte items: 10 items give 560.
	/// </summary>
	internal static ulong gke(ulong _Count)
	{
		if (_Count > 329406144173384850uL)
			Module1.gcl();
		return _Count * 56UL;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.jm* gkg(std.jm* a, std.jm* A_0)
	{
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.jn* gkh(std.jn* a, std.jn* A_0)
	{
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.jo* gki(std.jo* a, std.jo* A_0)
	{
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.jp* gkj(std.jp* a, std.jp* A_0)
	{
		return a;
	}

	/// <summary>
	/// Calls fpn on the object whose address is in the first 8 bytes of a, and does nothing when
	/// that address is 0.
	/// </summary>
	internal unsafe static void gkn(std.kc* a)
	{
		ulong num = *(ulong*)a;
		if (num != 0L)
			Module1.fpn((std.fo*)num);
	}

	internal unsafe static std.jm* gkg(std.jm* a)
	{
		return a;
	}

	/// <summary>
	/// 256204778801521550 is floor(2^64 / 72), the 72-byte item limit; gkv and gnk use it.
	/// </summary>
	internal unsafe static ulong gku(std.jk* a)
	{
		return 256204778801521550uL;
	}

	internal unsafe static BIM.CostItemGroup* gkv(std.jn* a, ulong _Count)
	{
		if (_Count > 256204778801521550uL)
			Module1.gcl();
		ulong num = _Count * 72UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (BIM.CostItemGroup*)result;
	}

	internal unsafe static std.jn* gkh(std.jn* a)
	{
		return a;
	}

	/// <summary>
	/// Reads the GUID pointer held by the iterator.
	/// </summary>
	internal unsafe static _GUID* gkw(std.eq* a)
	{
		return (_GUID*)(*(long*)a);
	}

	/// <summary>
	/// 384307168202282325 is floor(2^64 / 48), the 48-byte item limit.
	/// </summary>
	internal unsafe static ulong glb(std.ji* a)
	{
		return 384307168202282325uL;
	}

	internal unsafe static BIM.CostScheduleDetails* glc(std.jo* a, ulong _Count)
	{
		if (_Count > 384307168202282325uL)
			Module1.gcl();
		ulong num = _Count * 48UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (BIM.CostScheduleDetails*)result;
	}

	internal unsafe static std.jo* gki(std.jo* a)
	{
		return a;
	}

	/// <summary>
	/// 192153584101141162 is floor(2^64 / 96), the 96-byte item limit.
	/// </summary>
	internal unsafe static ulong glh(std.jh* a)
	{
		return 192153584101141162uL;
	}

	internal unsafe static BIMIdentityProvider* gli(std.jp* a, ulong _Count)
	{
		if (_Count > 192153584101141162uL)
			Module1.gcl();
		ulong num = _Count * 96UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (BIMIdentityProvider*)result;
	}

	internal unsafe static std.jp* gkj(std.jp* a)
	{
		return a;
	}

	internal unsafe static void glj(std.fk* a, std.dv* A_0, std.dv* A_1)
	{
	}

	/// <summary>
	/// 82351536043346212 is floor(2^64 / 224), the 224-byte item limit.
	/// </summary>
	internal unsafe static ulong glo(std.jj* a)
	{
		return 82351536043346212uL;
	}

	internal unsafe static BIM.CostItemDetails* glp(std.jq* a, ulong _Count)
	{
		if (_Count > 82351536043346212uL)
			Module1.gcl();
		ulong num = _Count * 224UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (BIM.CostItemDetails*)result;
	}

	internal unsafe static std.jq* glq(std.jq* a)
	{
		return a;
	}

	/// <summary>
	/// Capacities above 2^60 - 1, where 16-byte GUIDs would pass 2^64 bytes, are sent to fwk before
	/// gmc is called with the requested capacity.
	/// </summary>
	internal unsafe static void glr(std.fo* a, ulong _Newcapacity)
	{
		if (_Newcapacity > 1152921504606846975uL)
			Module1.fwk();
		Module1.gmc(a, _Newcapacity);
	}

	internal unsafe static std.jn* khv(std.jk* a)
	{
		return (std.jn*)a;
	}

	internal unsafe static ulong glu(std.jn* A_0)
	{
		return 256204778801521550uL;
	}

	internal unsafe static std.jo* khw(std.ji* a)
	{
		return (std.jo*)a;
	}

	internal unsafe static ulong glw(std.jo* A_0)
	{
		return 384307168202282325uL;
	}

	internal unsafe static std.jp* khx(std.jh* a)
	{
		return (std.jp*)a;
	}

	internal unsafe static ulong gly(std.jp* A_0)
	{
		return 192153584101141162uL;
	}

	internal unsafe static std.jq* khy(std.jj* a)
	{
		return (std.jq*)a;
	}

	internal unsafe static std.jq* gma(std.jq* a, std.jq* _Al)
	{
		return a;
	}

	internal unsafe static ulong gmb(std.jq* A_0)
	{
		return 82351536043346212uL;
	}

	internal unsafe static std.gp* gme(std.gp* a, std.gp* _Al)
	{
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.jq* glq(std.jq* a, std.jq* A_0)
	{
		return a;
	}

	internal unsafe static std.jn* kia(std.jt* a)
	{
		return (std.jn*)a;
	}

	internal unsafe static std.jo* kib(std.ju* a)
	{
		return (std.jo*)a;
	}

	internal unsafe static std.jp* kic(std.jv* a)
	{
		return (std.jp*)a;
	}

	internal unsafe static std.jq* kid(std.jw* a)
	{
		return (std.jq*)a;
	}

	internal unsafe static void gmf(std.eq* _First, std.eq* _Last)
	{
	}

	internal unsafe static void* gmh(BIM.ProductSplitMerge* _It)
	{
		return _It;
	}

	internal unsafe static std.jm* gmi(std.jm* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.ProductSplitMerge** gmj(BIM.ProductSplitMerge** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* gmk(BIM.CostItemGroup* _It)
	{
		return _It;
	}

	internal unsafe static BIM.CostItemGroup* gmm(BIM.CostItemGroup** _It)
	{
		return (BIM.CostItemGroup*)(*(long*)_It);
	}

	internal unsafe static std.jn* gmn(std.jn* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.CostItemGroup** gmo(BIM.CostItemGroup** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* gmp(BIM.CostScheduleDetails* _It)
	{
		return _It;
	}

	internal unsafe static BIM.CostScheduleDetails* gmr(BIM.CostScheduleDetails** _It)
	{
		return (BIM.CostScheduleDetails*)(*(long*)_It);
	}

	internal unsafe static std.jo* gms(std.jo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.CostScheduleDetails** gmt(BIM.CostScheduleDetails** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* gmu(BIMIdentityProvider* _It)
	{
		return _It;
	}

	internal unsafe static BIMIdentityProvider* gmw(BIMIdentityProvider** _It)
	{
		return (BIMIdentityProvider*)(*(long*)_It);
	}

	internal unsafe static std.jp* gmx(std.jp* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIMIdentityProvider** gmy(BIMIdentityProvider** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* gna(BIM.CostItemDetails* _It)
	{
		return _It;
	}

	internal unsafe static BIM.CostItemDetails* gnc(BIM.CostItemDetails** _It)
	{
		return (BIM.CostItemDetails*)(*(long*)_It);
	}

	internal unsafe static _GUID** gnd(_GUID** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Runs gem on one item; the allocator argument is unused.
	/// </summary>
	internal unsafe static void gni(std.jp* __unnamed000, BIMIdentityProvider* _Ptr)
	{
		Module1.gem(_Ptr);
	}

	/// <summary>
	/// Runs geu on one item; the allocator argument is unused.
	/// </summary>
	internal unsafe static void gnj(std.jq* __unnamed000, BIM.CostItemDetails* _Ptr)
	{
		Module1.geu(_Ptr);
	}

	/// <summary>
	/// Byte size of _Count 72-byte items: 2 items give 144.
	/// </summary>
	internal static ulong gnk(ulong _Count)
	{
		if (_Count > 256204778801521550uL)
			Module1.gcl();
		return _Count * 72UL;
	}

	/// <summary>
	/// Byte size of _Count 48-byte items: 3 items give 144.
	/// </summary>
	internal static ulong gnl(ulong _Count)
	{
		if (_Count > 384307168202282325uL)
			Module1.gcl();
		return _Count * 48UL;
	}

	/// <summary>
	/// Byte size of _Count 96-byte items: 2 items give 192.
	/// </summary>
	internal static ulong gnm(ulong _Count)
	{
		if (_Count > 192153584101141162uL)
			Module1.gcl();
		return _Count * 96UL;
	}

	/// <summary>
	/// Byte size of _Count 224-byte items: 2 items give 448.
	/// </summary>
	internal static ulong gnp(ulong _Count)
	{
		if (_Count > 82351536043346212uL)
			Module1.gcl();
		return _Count * 224UL;
	}

	/// <summary>
	/// Runs gem on the object, then frees its 96 bytes only when bit 0 of A_0 is set. A_0 = 1 runs
	/// gem and frees, A_0 = 0 only runs gem. The returned pointer is a, which no longer points at
	/// usable memory after a free.
	/// </summary>
	internal unsafe static void* gnt(BIMIdentityProvider* a, uint A_0)
	{
		Module1.gem(a);
		if ((int)(A_0 & 1U) != 0)
			Module1.delete(a, 96uL);
		return a;
	}

	/// <summary>
	/// Same pattern for 224-byte objects: geu always runs, and sized delete follows only when bit 0
	/// of A_0 is set.
	/// </summary>
	internal unsafe static void* gnu(BIM.CostItemDetails* a, uint A_0)
	{
		Module1.geu(a);
		if ((int)(A_0 & 1U) != 0)
			Module1.delete(a, 224uL);
		return a;
	}

	/// <summary>
	/// Calls ghj on the object whose address is in the first 8 bytes of a, and does nothing when
	/// that address is 0.
	/// </summary>
	internal unsafe static void gnv(std.ki* a)
	{
		ulong num = *(ulong*)a;
		if (num != 0L)
			Module1.ghj((std.jj*)num);
	}

	/// <summary>
	/// Capacities above the 224-byte limit, 82351536043346212, go to gll before gom is called.
	/// </summary>
	internal unsafe static void gok(std.jj* a, ulong _Newcapacity)
	{
		if (_Newcapacity > 82351536043346212uL)
			Module1.gll();
		Module1.gom(a, _Newcapacity);
	}

	internal unsafe static _GUID* gop(_GUID** _It)
	{
		return (_GUID*)(*(long*)_It);
	}

	internal unsafe static BIM.CostItemGroup* goq(BIM.CostItemGroup* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.CostScheduleDetails* gos(BIM.CostScheduleDetails* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIMIdentityProvider* gou(BIMIdentityProvider* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.dv* gox(std.dv** _It)
	{
		return (std.dv*)(*(long*)_It);
	}

	internal unsafe static BIM.CostItemDetails* goy(BIM.CostItemDetails* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.jq* gpa(std.jq* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.CostItemDetails** gpb(BIM.CostItemDetails** _Arg)
	{
		return _Arg;
	}

	internal unsafe static _GUID* gpe(_GUID** _Val)
	{
		return (_GUID*)(*(long*)_Val);
	}

	internal unsafe static BIM.CostItemGroup* gpg(BIM.CostItemGroup* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Forwards to kie; the allocator argument is unused.
	/// </summary>
	internal unsafe static void gph(std.jn* __unnamed000, BIM.CostItemGroup* _Ptr, BIM.CostItemGroup* A_0)
	{
		Module1.kie(_Ptr, A_0);
	}

	internal unsafe static BIM.CostScheduleDetails* gpi(BIM.CostScheduleDetails* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIMIdentityProvider* gpk(BIMIdentityProvider* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Forwards to kig; the allocator argument is unused.
	/// </summary>
	internal unsafe static void gpl(std.jp* __unnamed000, BIMIdentityProvider* _Ptr, BIMIdentityProvider* A_0)
	{
		Module1.kig(_Ptr, A_0);
	}

	internal unsafe static std.dv* gpm(std.dv* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.CostItemDetails* gpo(BIM.CostItemDetails* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Forwards to kih; the allocator argument is unused.
	/// </summary>
	internal unsafe static void gpp(std.jq* __unnamed000, BIM.CostItemDetails* _Ptr, BIM.CostItemDetails* A_0)
	{
		Module1.kih(_Ptr, A_0);
	}

	internal unsafe static std.dv* gpr(std.dv* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIM.CostItemDetails* gpt(BIM.CostItemDetails* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void gpu(std.jq* __unnamed000, BIM.CostItemDetails* _Ptr, BIM.CostItemDetails* A_0)
	{
		Module1.ges(_Ptr, A_0);
	}

	internal unsafe static std.jq* gpv(std.jq* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange for CostItemDetails pointers: returns the value _Val held before the overwrite.
	/// </summary>
	internal unsafe static BIM.CostItemDetails* gpw(BIM.CostItemDetails** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (BIM.CostItemDetails*)num;
	}

	internal unsafe static BIM.CostItemDetails** gpy(BIM.CostItemDetails** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void delete(void* A_0, void* A_1, af.__clr_placement_new_t A_2)
	{
	}

	internal unsafe static void* @new(ulong __unnamed000, void* _Where, af.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// Same as fgu: a null filter is registered and the previous filter is written into the first
	/// field of a.
	/// </summary>
	internal unsafe static BIM.PreventRetryMessage* gqb(BIM.PreventRetryMessage* a)
	{
		Module1.CoRegisterMessageFilter(null, (IMessageFilter**)a);
		return a;
	}

	/// <summary>
	/// Frees the GCHandle in a through grn, then frees the 8-byte holder itself only when bit 0 of
	/// A_0 is set.
	/// </summary>
	internal unsafe static void* gqt(kt* a, uint A_0)
	{
		Module1.grn(a);
		if ((int)(A_0 & 1U) != 0)
			Module1.delete(a, 8uL);
		return a;
	}

	internal unsafe static void gqu(std.kr* a, BimPropertySetInfo* _Val)
	{
		Module1.gqv(a, _Val);
	}

	internal unsafe static void gqx(std.ks* a, BimQuantitySetInfo* _Val)
	{
		Module1.gqy(a, _Val);
	}

	internal unsafe static void gra(std.kq* a, BIMLocationInfo* _Val)
	{
		Module1.grb(a, _Val);
	}

	internal unsafe static void grd(std.kq* a)
	{
		Module1.gsg(a);
	}

	internal unsafe static void grf(std.kp* a, BIMProductInfo* _Val)
	{
		Module1.grg(a, _Val);
	}

	internal unsafe static void gri(std.kp* a)
	{
		Module1.gsj(a);
	}

	/// <summary>
	/// Returns the IfcNode held by the GCHandle at a; it is null until grm sets a Target.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static MiviVan.IfcNode grk(kt* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (MiviVan.IfcNode)gCHandle.Target;
	}

	/// <summary>
	/// Same read as grk.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static MiviVan.IfcNode grl(kt* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (MiviVan.IfcNode)gCHandle.Target;
	}

	/// <summary>
	/// Changes the Target of the existing handle to t; no handle is allocated or freed.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static kt* grm(kt* a, MiviVan.IfcNode t)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Target = t;
		return a;
	}

	/// <summary>
	/// Frees the IfcNode handle and zeroes the slot, so a second call would find a zero handle
	/// value.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void grn(kt* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Allocates a handle with a null Target so the slot is valid before grm assigns a node.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static kt* gro(kt* a)
	{
		System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	internal unsafe static void grp(std.ku* a, BimPropertySetValue* _Val)
	{
		Module1.grq(a, _Val);
	}

	internal unsafe static void grs(std.ku* a)
	{
		Module1.gsm(a);
	}

	internal unsafe static void gru(std.kv* a, BimQuantity* _Val)
	{
		Module1.grv(a, _Val);
	}

	internal unsafe static void grx(std.kv* a)
	{
		Module1.gsp(a);
	}

	internal unsafe static std.kw* gsa(std.kr* a)
	{
		return (std.kw*)a;
	}

	internal unsafe static void gsb(std.kr* a, BimPropertySetInfo* A_0, BimPropertySetInfo* A_1)
	{
	}

	internal unsafe static std.kx* gsc(std.ks* a)
	{
		return (std.kx*)a;
	}

	internal unsafe static void gsd(std.ks* a, BimQuantitySetInfo* A_0, BimQuantitySetInfo* A_1)
	{
	}

	internal unsafe static std.ky* gse(std.kq* a)
	{
		return (std.ky*)a;
	}

	internal unsafe static void gsf(std.kq* a, BIMLocationInfo* A_0, BIMLocationInfo* A_1)
	{
	}

	internal unsafe static std.kz* gsh(std.kp* a)
	{
		return (std.kz*)a;
	}

	internal unsafe static void gsi(std.kp* a, BIMProductInfo* A_0, BIMProductInfo* A_1)
	{
	}

	internal unsafe static std.la* gsk(std.ku* a)
	{
		return (std.la*)a;
	}

	internal unsafe static void gsl(std.ku* a, BimPropertySetValue* A_0, BimPropertySetValue* A_1)
	{
	}

	internal unsafe static std.lb* gsn(std.kv* a)
	{
		return (std.lb*)a;
	}

	internal unsafe static void gso(std.kv* a, BimQuantity* A_0, BimQuantity* A_1)
	{
	}

	internal unsafe static std.kw* gsr(std.lc* a)
	{
		return (std.kw*)a;
	}

	internal unsafe static std.kx* gss(std.ld* a)
	{
		return (std.kx*)a;
	}

	internal unsafe static std.ky* gst(std.le* a)
	{
		return (std.ky*)a;
	}

	internal unsafe static std.kz* gsv(std.lf* a)
	{
		return (std.kz*)a;
	}

	internal unsafe static std.la* gsx(std.lg* a)
	{
		return (std.la*)a;
	}

	internal unsafe static std.lb* gsz(std.lh* a)
	{
		return (std.lb*)a;
	}

	internal unsafe static BimPropertySetInfo* gtc(BimPropertySetInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BimPropertySetInfo* gtd(BimPropertySetInfo* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void gte(std.kw* __unnamed000, BimPropertySetInfo* _Ptr, BimPropertySetInfo* A_0)
	{
		Module1.gqm(_Ptr, A_0);
	}

	internal unsafe static BimQuantitySetInfo* gtg(BimQuantitySetInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BimQuantitySetInfo* gth(BimQuantitySetInfo* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void gti(std.kx* __unnamed000, BimQuantitySetInfo* _Ptr, BimQuantitySetInfo* A_0)
	{
		Module1.gqk(_Ptr, A_0);
	}

	internal unsafe static BIMLocationInfo* gtk(BIMLocationInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIMLocationInfo* gtl(BIMLocationInfo* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.ky* gto(std.ky* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange for BIMLocationInfo pointers: returns the value _Val held before.
	/// </summary>
	internal unsafe static BIMLocationInfo* gtp(BIMLocationInfo** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (BIMLocationInfo*)num;
	}

	internal unsafe static BIMProductInfo* gts(BIMProductInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIMProductInfo* gtt(BIMProductInfo* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void gtu(std.kz* __unnamed000, BIMProductInfo* _Ptr, BIMProductInfo* A_0)
	{
		Module1.gqf(_Ptr, A_0);
	}

	internal unsafe static std.kz* gtw(std.kz* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange for BIMProductInfo pointers: returns the value _Val held before.
	/// </summary>
	internal unsafe static BIMProductInfo* gtx(BIMProductInfo** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (BIMProductInfo*)num;
	}

	internal unsafe static BimPropertySetValue* gua(BimPropertySetValue* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BimPropertySetValue* gub(BimPropertySetValue* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void guc(std.la* __unnamed000, BimPropertySetValue* _Ptr, BimPropertySetValue* A_0)
	{
		Module1.gqn(_Ptr, A_0);
	}

	internal unsafe static BimQuantity* guf(BimQuantity* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BimQuantity* gug(BimQuantity* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void guh(std.lb* __unnamed000, BimQuantity* _Ptr, BimQuantity* A_0)
	{
		Module1.gql(_Ptr, A_0);
	}

	internal unsafe static std.dv* guk(std.dv* _Val)
	{
		return _Val;
	}

	internal unsafe static void gul(std.gp* _Left, std.gp* _Right)
	{
	}

	internal unsafe static void gum(BIMLocationInfo* _First, BIMLocationInfo* _Last, std.ky* _Al)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.ky* gur(std.ky* a, std.ky* A_0)
	{
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.kz* gus(std.kz* a, std.kz* A_0)
	{
		return a;
	}

	/// <summary>
	/// Returns the 72-byte item limit, floor(2^64 / 72), that gux checks.
	/// </summary>
	internal unsafe static ulong guw(std.kr* a)
	{
		return 256204778801521550uL;
	}

	internal unsafe static BimPropertySetInfo* gux(std.kw* a, ulong _Count)
	{
		if (_Count > 256204778801521550uL)
			Module1.gcl();
		ulong num = _Count * 72UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (BimPropertySetInfo*)result;
	}

	internal unsafe static ulong gvc(std.ks* a)
	{
		return 256204778801521550uL;
	}

	/// <summary>
	/// Same 72-byte allocation as gux for the quantity-set item type.
	/// </summary>
	internal unsafe static BimQuantitySetInfo* gvd(std.kx* a, ulong _Count)
	{
		if (_Count > 256204778801521550uL)
			Module1.gcl();
		ulong num = _Count * 72UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (BimQuantitySetInfo*)result;
	}

	/// <summary>
	/// 922337203685477580 is floor(2^64 / 20), the 20-byte item limit.
	/// </summary>
	internal unsafe static ulong gvj(std.kq* a)
	{
		return 922337203685477580uL;
	}

	internal unsafe static BIMLocationInfo* gvk(std.ky* a, ulong _Count)
	{
		if (_Count > 922337203685477580uL)
			Module1.gcl();
		ulong num = _Count * 20UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (BIMLocationInfo*)result;
	}

	internal unsafe static std.ky* gur(std.ky* a)
	{
		return a;
	}

	/// <summary>
	/// 57646075230342348 is floor(2^64 / 320), the 320-byte item limit.
	/// </summary>
	internal unsafe static ulong gvp(std.kp* a)
	{
		return 57646075230342348uL;
	}

	internal unsafe static BIMProductInfo* gvq(std.kz* a, ulong _Count)
	{
		if (_Count > 57646075230342348uL)
			Module1.gcl();
		ulong num = _Count * 320UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (BIMProductInfo*)result;
	}

	internal unsafe static std.kz* gus(std.kz* a)
	{
		return a;
	}

	/// <summary>
	/// 2^58 - 1 is the largest count of 64-byte items whose size fits in 64 bits.
	/// </summary>
	internal unsafe static ulong gvv(std.ku* a)
	{
		return 288230376151711743uL;
	}

	internal unsafe static BimPropertySetValue* gvw(std.la* a, ulong _Count)
	{
		if (_Count > 288230376151711743uL)
			Module1.gcl();
		ulong num = _Count * 64UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (BimPropertySetValue*)result;
	}

	internal unsafe static std.la* gvx(std.la* a)
	{
		return a;
	}

	internal unsafe static ulong gwc(std.kv* a)
	{
		return 256204778801521550uL;
	}

	/// <summary>
	/// Allocates _Count 72-byte items; the limit and split are the same as gux.
	/// </summary>
	internal unsafe static BimQuantity* gwd(std.lb* a, ulong _Count)
	{
		if (_Count > 256204778801521550uL)
			Module1.gcl();
		ulong num = _Count * 72UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (BimQuantity*)result;
	}

	internal unsafe static std.lb* gwe(std.lb* a)
	{
		return a;
	}

	internal unsafe static std.kw* kij(std.kr* a)
	{
		return (std.kw*)a;
	}

	internal unsafe static ulong gwg(std.kw* A_0)
	{
		return 256204778801521550uL;
	}

	internal unsafe static std.kx* kik(std.ks* a)
	{
		return (std.kx*)a;
	}

	internal unsafe static ulong gwi(std.kx* A_0)
	{
		return 256204778801521550uL;
	}

	internal unsafe static std.ky* kil(std.kq* a)
	{
		return (std.ky*)a;
	}

	internal unsafe static ulong gwk(std.ky* A_0)
	{
		return 922337203685477580uL;
	}

	internal unsafe static std.kz* kim(std.kp* a)
	{
		return (std.kz*)a;
	}

	internal unsafe static ulong gwm(std.kz* A_0)
	{
		return 57646075230342348uL;
	}

	internal unsafe static std.la* kin(std.ku* a)
	{
		return (std.la*)a;
	}

	internal unsafe static std.la* gwo(std.la* a, std.la* _Al)
	{
		return a;
	}

	internal unsafe static ulong gwp(std.la* A_0)
	{
		return 288230376151711743uL;
	}

	internal unsafe static std.lb* kio(std.kv* a)
	{
		return (std.lb*)a;
	}

	internal unsafe static std.lb* gwr(std.lb* a, std.lb* _Al)
	{
		return a;
	}

	internal unsafe static ulong gws(std.lb* A_0)
	{
		return 256204778801521550uL;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.la* gvx(std.la* a, std.la* A_0)
	{
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.lb* gwe(std.lb* a, std.lb* A_0)
	{
		return a;
	}

	internal unsafe static std.kw* kip(std.lc* a)
	{
		return (std.kw*)a;
	}

	internal unsafe static std.kx* kiq(std.ld* a)
	{
		return (std.kx*)a;
	}

	internal unsafe static std.ky* kir(std.le* a)
	{
		return (std.ky*)a;
	}

	internal unsafe static std.kz* kis(std.lf* a)
	{
		return (std.kz*)a;
	}

	internal unsafe static std.la* kit(std.lg* a)
	{
		return (std.la*)a;
	}

	internal unsafe static std.lb* kiu(std.lh* a)
	{
		return (std.lb*)a;
	}

	internal unsafe static void* gwt(BimPropertySetInfo* _It)
	{
		return _It;
	}

	internal unsafe static BimPropertySetInfo* gwv(BimPropertySetInfo** _It)
	{
		return (BimPropertySetInfo*)(*(long*)_It);
	}

	internal unsafe static void* gwx(BimQuantitySetInfo* _It)
	{
		return _It;
	}

	internal unsafe static BimQuantitySetInfo* gwz(BimQuantitySetInfo** _It)
	{
		return (BimQuantitySetInfo*)(*(long*)_It);
	}

	internal unsafe static void* gxb(BIMLocationInfo* _It)
	{
		return _It;
	}

	internal unsafe static BIMLocationInfo* gxd(BIMLocationInfo** _It)
	{
		return (BIMLocationInfo*)(*(long*)_It);
	}

	internal unsafe static std.ky* gxe(std.ky* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIMLocationInfo** gxf(BIMLocationInfo** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* gxg(BIMProductInfo* _It)
	{
		return _It;
	}

	internal unsafe static BIMProductInfo* gxi(BIMProductInfo** _It)
	{
		return (BIMProductInfo*)(*(long*)_It);
	}

	internal unsafe static std.kz* gxj(std.kz* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIMProductInfo** gxk(BIMProductInfo** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* gxl(BimPropertySetValue* _It)
	{
		return _It;
	}

	internal unsafe static BimPropertySetValue* gxn(BimPropertySetValue** _It)
	{
		return (BimPropertySetValue*)(*(long*)_It);
	}

	internal unsafe static void* gxo(BimQuantity* _It)
	{
		return _It;
	}

	internal unsafe static BimQuantity* gxq(BimQuantity** _It)
	{
		return (BimQuantity*)(*(long*)_It);
	}

	/// <summary>
	/// Runs gqg on one 320-byte item; the allocator argument is unused.
	/// </summary>
	internal unsafe static void gxr(std.kz* __unnamed000, BIMProductInfo* _Ptr)
	{
		Module1.gqg(_Ptr);
	}

	/// <summary>
	/// Byte size of _Count 20-byte items: 7 items give 140.
	/// </summary>
	internal static ulong gxu(ulong _Count)
	{
		if (_Count > 922337203685477580uL)
			Module1.gcl();
		return _Count * 20UL;
	}

	/// <summary>
	/// Byte size of _Count 320-byte items: 3 items give 960.
	/// </summary>
	internal static ulong gxv(ulong _Count)
	{
		if (_Count > 57646075230342348uL)
			Module1.gcl();
		return _Count * 320UL;
	}

	/// <summary>
	/// Byte size of _Count 64-byte items: 5 items give 320.
	/// </summary>
	internal static ulong gxy(ulong _Count)
	{
		if (_Count > 288230376151711743uL)
			Module1.gcl();
		return _Count * 64UL;
	}

	/// <summary>
	/// Runs gqg, then frees the 320-byte object when bit 0 of A_0 is set; a is returned in both
	/// cases.
	/// </summary>
	internal unsafe static void* gyb(BIMProductInfo* a, uint A_0)
	{
		Module1.gqg(a);
		if ((int)(A_0 & 1U) != 0)
			Module1.delete(a, 320uL);
		return a;
	}

	/// <summary>
	/// Calls gsp on the object whose address is in the first 8 bytes of a, and does nothing for 0.
	/// </summary>
	internal unsafe static void gye(std.lt* a)
	{
		ulong num = *(ulong*)a;
		if (num != 0L)
			Module1.gsp((std.kv*)num);
	}

	/// <summary>
	/// Calls gsm on the object whose address is in the first 8 bytes of a, and does nothing for 0.
	/// </summary>
	internal unsafe static void gyf(std.lu* a)
	{
		ulong num = *(ulong*)a;
		if (num != 0L)
			Module1.gsm((std.ku*)num);
	}

	internal unsafe static void gyq(std.ly* a)
	{
	}

	/// <summary>
	/// Capacities above 2^58 - 1, the 64-byte limit, go to gvs before gza is called.
	/// </summary>
	internal unsafe static void gyy(std.ku* a, ulong _Newcapacity)
	{
		if (_Newcapacity > 288230376151711743uL)
			Module1.gvs();
		Module1.gza(a, _Newcapacity);
	}

	/// <summary>
	/// Capacities above the 72-byte limit go to gvz before gzb is called.
	/// </summary>
	internal unsafe static void gyz(std.kv* a, ulong _Newcapacity)
	{
		if (_Newcapacity > 256204778801521550uL)
			Module1.gvz();
		Module1.gzb(a, _Newcapacity);
	}

	internal unsafe static BimPropertySetInfo* gzc(BimPropertySetInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BimQuantitySetInfo* gzf(BimQuantitySetInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIMLocationInfo* gzi(BIMLocationInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIMLocationInfo* gzk(BIMLocationInfo** _Val)
	{
		return (BIMLocationInfo*)(*(long*)_Val);
	}

	internal unsafe static BIMProductInfo* gzm(BIMProductInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BimPropertySetValue* gzo(BimPropertySetValue* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BimQuantity* gzq(BimQuantity* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.la* gzs(std.la* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BimPropertySetValue** gzt(BimPropertySetValue** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.lb* gzv(std.lb* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BimQuantity** gzw(BimQuantity** _Arg)
	{
		return _Arg;
	}

	internal unsafe static BimPropertySetInfo* haa(BimPropertySetInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void hab(std.kw* __unnamed000, BimPropertySetInfo* _Ptr, BimPropertySetInfo* A_0)
	{
		Module1.kiv(_Ptr, A_0);
	}

	internal unsafe static BimQuantitySetInfo* hac(BimQuantitySetInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void had(std.kx* __unnamed000, BimQuantitySetInfo* _Ptr, BimQuantitySetInfo* A_0)
	{
		Module1.kiw(_Ptr, A_0);
	}

	internal unsafe static BIMLocationInfo* hae(BIMLocationInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static BIMProductInfo* hag(BIMProductInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void hah(std.kz* __unnamed000, BIMProductInfo* _Ptr, BIMProductInfo* A_0)
	{
		Module1.kix(_Ptr, A_0);
	}

	internal unsafe static BimPropertySetValue* hai(BimPropertySetValue* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void haj(std.la* __unnamed000, BimPropertySetValue* _Ptr, BimPropertySetValue* A_0)
	{
		Module1.kiy(_Ptr, A_0);
	}

	internal unsafe static BimQuantity* hak(BimQuantity* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void hal(std.lb* __unnamed000, BimQuantity* _Ptr, BimQuantity* A_0)
	{
		Module1.kiz(_Ptr, A_0);
	}

	internal unsafe static BimPropertySetValue* hao(BimPropertySetValue* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void hap(std.la* __unnamed000, BimPropertySetValue* _Ptr, BimPropertySetValue* A_0)
	{
		Module1.gqn(_Ptr, A_0);
	}

	internal unsafe static BimQuantity* haq(BimQuantity* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void har(std.lb* __unnamed000, BimQuantity* _Ptr, BimQuantity* A_0)
	{
		Module1.gql(_Ptr, A_0);
	}

	internal unsafe static std.la* has(std.la* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange for BimPropertySetValue pointers: returns the value _Val held before.
	/// </summary>
	internal unsafe static BimPropertySetValue* hat(BimPropertySetValue** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (BimPropertySetValue*)num;
	}

	internal unsafe static std.lb* hav(std.lb* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange for BimQuantity pointers: returns the value _Val held before.
	/// </summary>
	internal unsafe static BimQuantity* haw(BimQuantity** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (BimQuantity*)num;
	}

	internal unsafe static BimPropertySetValue** hay(BimPropertySetValue** _Arg)
	{
		return _Arg;
	}

	internal unsafe static BimQuantity** haz(BimQuantity** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void delete(void* A_0, void* A_1, u.__clr_placement_new_t A_2)
	{
	}

	internal unsafe static void* @new(ulong __unnamed000, void* _Where, u.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// Returns the managed object behind the CMObject wrapper, read through its GCHandle.
	/// </summary>
	internal unsafe static object hba(CMObject* a)
	{
		return Module1.hbr((fz*)a);
	}

	internal unsafe static object hbb(CMObject* a)
	{
		return Module1.hbr((fz*)a);
	}

	/// <summary>
	/// Casts the stored object to System.Exception. A Target of another type throws
	/// InvalidCastException, while a null Target comes through as null.
	/// </summary>
	internal unsafe static System.Exception hbc(CMException* a)
	{
		return (System.Exception)Module1.hbr((fz*)a);
	}

	internal unsafe static System.Exception hbd(CMException* a)
	{
		return (System.Exception)Module1.hbr((fz*)a);
	}

	/// <summary>
	/// Same as hbc with a cast to ArgumentException.
	/// </summary>
	internal unsafe static System.ArgumentException hbe(CMArgumentException* a)
	{
		return (System.ArgumentException)Module1.hbr((fz*)a);
	}

	internal unsafe static System.ArgumentException hbf(CMArgumentException* a)
	{
		return (System.ArgumentException)Module1.hbr((fz*)a);
	}

	/// <summary>
	/// Default-constructs the wrapper: hbt's one-argument form gives a a new handle with a null
	/// Target.
	/// </summary>
	internal unsafe static CMObject* hbg(CMObject* a)
	{
		Module1.hbt((fz*)a);
		return a;
	}

	/// <summary>
	/// Copy-constructs: a gets its own newly allocated handle on o's object, so a and o each need
	/// their own release.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static CMObject* hbg(CMObject* a, CMObject* o)
	{
		Module1.hbt((fz*)a, (fz*)o);
		return a;
	}

	/// <summary>
	/// Assigns r's object to a by changing the Target of a's existing handle. No handle is
	/// allocated or freed, and both wrappers then refer to the same object.
	/// </summary>
	internal unsafe static CMObject* hbh(CMObject* a, CMObject* r)
	{
		object obj = Module1.hbr((fz*)r);
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Target = obj;
		return a;
	}

	/// <summary>
	/// Compares the two targets with the Equals of a's object, so the result follows that type's
	/// equality. A null Target in a throws NullReferenceException.
	/// </summary>
	internal unsafe static int hbi(CMObject* a, CMObject* r)
	{
		object obj = Module1.hbr((fz*)r);
		return Module1.hbr((fz*)a).Equals(obj) ? 1 : 0;
	}

	/// <summary>
	/// Returns 1 when the wrapper's handle has a null Target, and 0 otherwise.
	/// </summary>
	internal unsafe static int hbl(CMObject* a)
	{
		return (Module1.hbr((fz*)a) == null) ? 1 : 0;
	}

	/// <summary>
	/// Central read used by the wrappers above: turns the slot value into a GCHandle and returns
	/// its Target.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static object hbr(fz* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return gCHandle.Target;
	}

	/// <summary>
	/// Same Target assignment as hbh on raw slots; a keeps its handle value and points at r's
	/// object afterwards.
	/// </summary>
	internal unsafe static fz* hbs(fz* a, fz* r)
	{
		object obj = Module1.hbr(r);
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Target = obj;
		return a;
	}

	/// <summary>
	/// Reads r's object and allocates a fresh handle on it into a. The old slot value of a is not
	/// read, so a must not still hold a handle that needs freeing.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static fz* hbt(fz* a, fz* r)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)r);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(gCHandle.Target);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Returns the string manager from AfxGetStringManager unchanged.
	/// </summary>
	internal unsafe static ATL.IAtlStringMgr* hbv()
	{
		return Module1.AfxGetStringManager();
	}

	/// <summary>
	/// Allocates a handle with a null Target into an empty slot; hbs or hbh can set the Target
	/// later.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static fz* hbt(fz* a)
	{
		System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	internal unsafe static void* @new(ulong __unnamed000, void* _Where, ae.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// Values that are 0 or have the top bit set (not positive as an int) pass through unchanged.
	/// Any other value keeps its low 16 bits and gets 0x80070000 ORed in, so 5 becomes 0x80070005
	/// and 0x12345 becomes 0x80072345.
	/// </summary>
	internal static int HRESULT_FROM_WIN32(uint x)
	{
		return (int)((int)x <= 0 ? x : x & 65535U | 2147942400U);
	}

	/// <summary>
	/// Multiplies two uints in 64 bits to detect overflow. 70000 * 70000 = 4,900,000,000 is above
	/// 4,294,967,295, so the fixed negative code is returned and *piResult is left untouched; 1000
	/// * 1000 stores 1,000,000 and returns 0.
	/// </summary>
	internal unsafe static int hbw(uint* piResult, uint iLeft, uint iRight)
	{
		ulong num = (ulong)iLeft * (ulong)iRight;
		if (num > 4294967295uL)
			return -2147024362;
		*piResult = (uint)num;
		return 0;
	}

	/// <summary>
	/// Raises a structured exception with the given code and flags and no argument array.
	/// </summary>
	internal unsafe static void hbx(uint dwExceptionCode, uint dwExceptionFlags)
	{
		Module1.RaiseException(dwExceptionCode, dwExceptionFlags, 0, null);
	}

	/// <summary>
	/// Turns an HRESULT into an MFC exception. The value -2147024882 is first passed to
	/// AfxThrowMemoryException; control then reaches AfxThrowOleException(hr) for any value that
	/// gets past that point.
	/// </summary>
	internal static void hby(int hr)
	{
		if (hr == -2147024882)
			Module1.AfxThrowMemoryException();
		Module1.AfxThrowOleException(hr);
	}

	internal unsafe static void hca(ATL.CComCriticalSection* a)
	{
	}

	/// <summary>
	/// Initializes the critical section through ijo with zero for both extra arguments. A zero
	/// return counts as failure, and the thread's last error is then converted with the same rule
	/// as HRESULT_FROM_WIN32; otherwise the method returns 0.
	/// </summary>
	internal unsafe static int hcb(ATL.CComCriticalSection* a)
	{
		int result = 0;

		if (Module1.ijo((_RTL_CRITICAL_SECTION*)a, 0u, 0u) == 0)
		{
			// The error value is taken right after the failing call so no other call can replace
			// it first.
			uint num = Module1.GetLastError();
			result = (int)((int)num <= 0 ? num : num & 65535u | 2147942400u);
		}
		return result;
	}

	/// <summary>
	/// DeleteCriticalSection returns nothing, so the method reports success unconditionally.
	/// </summary>
	internal unsafe static int hcc(ATL.CComCriticalSection* a)
	{
		Module1.DeleteCriticalSection((_RTL_CRITICAL_SECTION*)a);
		return 0;
	}

	/// <summary>
	/// Copies the BSTR held in a. A null BSTR gives null; otherwise SysAllocStringByteLen copies
	/// exactly SysStringByteLen bytes, so embedded nulls and odd byte lengths are kept. The caller
	/// must free the returned string.
	/// </summary>
	internal unsafe static char* hcp(ATL.CComBSTR* a)
	{
		ulong num = *(ulong*)a;
		if ((num == 0L) ? true : false)
			return null;
		if (num != 0L)
			return Module1.SysAllocStringByteLen((sbyte*)num, Module1.SysStringByteLen((char*)num));
		return Module1.SysAllocStringByteLen(null, 0u);
	}

	/// <summary>
	/// True when the CComBSTR holds no string pointer.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hcq(ATL.CComBSTR* a)
	{
		return (*(long*)a == 0L) ? true : false;
	}

	/// <summary>
	/// Copies pSrc into the CComVariant's own VARIANT storage and returns VariantCopy's HRESULT
	/// unchanged.
	/// </summary>
	internal unsafe static int hdy(ATL.CComVariant* a, tagVARIANT* pSrc)
	{
		return Module1.VariantCopy((tagVARIANT*)a, pSrc);
	}

	/// <summary>
	/// Stores the string manager pointer in the first 8 bytes of a.
	/// </summary>
	internal unsafe static void hec(ATL.CNilStringData* a, ATL.IAtlStringMgr* pMgr)
	{
		*(long*)a = (long)pMgr;
	}

	/// <summary>
	/// Copies the 8-byte span value from span into a and returns a for chaining.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static ATL.CFileTimeSpan* hed(ATL.CFileTimeSpan* a, ATL.CFileTimeSpan* span)
	{
		*(long*)a = *(long*)span;
		return a;
	}

	internal static int _AfxInitManaged()
	{
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static CDumpContext* hef(CDumpContext* a, CDumpContext* dcSrc)
	{
		return a;
	}

	/// <summary>
	/// Move-assignment: reads h's value, zeroes h, then stores the value in a. Because the read
	/// comes first, moving a handle into itself (a == h) ends with the original value back in place
	/// rather than lost.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static ATL.CHandle* heg(ATL.CHandle* a, ATL.CHandle* h)
	{
		long num = *(long*)h;
		*(long*)h = 0L;
		*(long*)a = num;
		return a;
	}

	internal unsafe static void heh(ATL.CHandle* a, void* h)
	{
		*(long*)a = (long)h;
	}

	/// <summary>
	/// Detaches the handle: returns the stored value and leaves 0 behind, so the holder no longer
	/// refers to it.
	/// </summary>
	internal unsafe static void* hei(ATL.CHandle* a)
	{
		long num = *(long*)a;
		*(long*)a = 0L;
		return (void*)num;
	}

	internal unsafe static ATL.CAtlReleaseManagedClassFactories* hes(ATL.CAtlReleaseManagedClassFactories* a)
	{
		return a;
	}

	/// <summary>
	/// Registers hev as an exit callback through _atexit_m.
	/// </summary>
	internal unsafe static void heu()
	{
		Module1._atexit_m((delegate*<void>)(&Module1.hev));
	}

	internal unsafe static ATL.IAtlStringMgr* hfi(ATL.CAtlStringMgr* a)
	{
		return (ATL.IAtlStringMgr*)a;
	}

	/// <summary>
	/// Runs hfd and returns a.
	/// </summary>
	internal unsafe static ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* hfm(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* a)
	{
		Module1.hfd();
		return a;
	}

	internal unsafe static void* hfn(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* a)
	{
		return a;
	}

	/// <summary>
	/// Runs hfd; there is no return value.
	/// </summary>
	internal unsafe static void hfo()
	{
		Module1.hfd();
	}

	/// <summary>
	/// Destroys the exception_ptr through __ExceptionPtrDestroy.
	/// </summary>
	internal unsafe static void hfs(std.exception_ptr* a)
	{
		Module1.__ExceptionPtrDestroy(a);
	}

	/// <summary>
	/// Copy-assigns one exception_ptr into another through __ExceptionPtrCopy and returns a.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.exception_ptr* hft(std.exception_ptr* a, std.exception_ptr* _Rhs)
	{
		Module1.__ExceptionPtrCopy(a, _Rhs);
		return a;
	}

	/// <summary>
	/// Copies the first 8 bytes of _Right into a and returns a.
	/// </summary>
	internal unsafe static std._Iterator_base12* hfv(std._Iterator_base12* a, std._Iterator_base12* _Right)
	{
		*(long*)a = *(long*)_Right;
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.oj* hgc(std.oj* a, std.oj* A_0)
	{
		return a;
	}

	internal unsafe static boost.optional_ns.in_place_init_t* hgg(boost.optional_ns.in_place_init_t* a, boost.optional_ns.in_place_init_t.init_tag A_0)
	{
		return a;
	}

	internal unsafe static boost.optional_ns.in_place_init_if_t* hgh(boost.optional_ns.in_place_init_if_t* a, boost.optional_ns.in_place_init_if_t.init_tag A_0)
	{
		return a;
	}

	/// <summary>
	/// Checked addition: overflow is found by comparing tRight with the room left below
	/// ulong.MaxValue. (2^64 - 10) + 20 returns the negative code and leaves *ptResult unchanged,
	/// while 5 + 7 stores 12 and returns 0.
	/// </summary>
	internal unsafe static int hgw(ulong* ptResult, ulong tLeft, ulong tRight)
	{
		if (18446744073709551615uL - tLeft < tRight)
			return -2147024362;
		*(long*)ptResult = (long)(tLeft + tRight);
		return 0;
	}

	internal unsafe static ATL.qr* hgx(ATL.qr* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.qt* hgy(ATL.qt* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.qv* hgz(ATL.qv* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.qx* hha(ATL.qx* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.qz* hhb(ATL.qz* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.rb* hhc(ATL.rb* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.rd* hhd(ATL.rd* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.rf* hhe(ATL.rf* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.rh* hhf(ATL.rh* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.rj* hhg(ATL.rj* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.rl* hhh(ATL.rl* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.rn* hhi(ATL.rn* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.rp* hhj(ATL.rp* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.rr* hhk(ATL.rr* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.rt* hhl(ATL.rt* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.rv* hhm(ATL.rv* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.rx* hhn(ATL.rx* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.rz* hho(ATL.rz* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.sb* hhp(ATL.sb* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.sd* hhq(ATL.sd* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.sf* hhr(ATL.sf* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.sh* hhs(ATL.sh* a, char* pszCategoryName)
	{
		return a;
	}

	internal unsafe static ATL.sj* hht(ATL.sj* a, char* pszCategoryName)
	{
		return a;
	}

	/// <summary>
	/// Checked multiply. tLeft 0 short-circuits to a result of 0, so the division below never
	/// divides by zero. Otherwise a tRight above ulong.MaxValue / tLeft returns the negative code;
	/// for tLeft 2^32 the largest tRight allowed is 2^32 - 1.
	/// </summary>
	internal unsafe static int hhu(ulong* ptResult, ulong tLeft, ulong tRight)
	{
		if (tLeft == 0L)
		{
			*(long*)ptResult = 0L;
			return 0;
		}
		if (18446744073709551615uL / tLeft < tRight)
			return -2147024362;
		*(long*)ptResult = (long)(tLeft * tRight);
		return 0;
	}

	/// <summary>
	/// Checked int addition against int.MaxValue: 2147483640 + 10 returns the negative code, and
	/// 100 + 200 stores 300 and returns 0.
	/// </summary>
	internal unsafe static int hhv(int* ptResult, int tLeft, int tRight)
	{
		if (2147483647 - tLeft < tRight)
			return -2147024362;
		*ptResult = tLeft + tRight;
		return 0;
	}

	internal unsafe static void hhw(ATL.pw* a)
	{
		Module1.hgm(a);
	}

	/// <summary>
	/// Rounds n up to a multiple of nAlign with the mask ~(nAlign - 1), which rounds correctly only
	/// when nAlign is a power of two. n = 13 with nAlign = 8 gives 20 &amp; ~7 = 16, and n = 16
	/// stays 16.
	/// </summary>
	internal static int hhx(int n, uint nAlign)
	{
		return (int)((ulong)(long)n + (ulong)nAlign - 1UL & ~(ulong)(nAlign - 1U));
	}

	/// <summary>
	/// Checked uint addition: 4294967290 + 10 returns the negative code, and 7 + 8 stores 15.
	/// </summary>
	internal unsafe static int hhy(uint* ptResult, uint tLeft, uint tRight)
	{
		if (4294967295u - tLeft < tRight)
			return -2147024362;
		*(int*)ptResult = (int)(tLeft + tRight);
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.gp* gbh(std.gp* a, std.gp* A_0)
	{
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.gq* fzz(std.gq* a, std.gq* A_0)
	{
		return a;
	}

	/// <summary>
	/// Passes a to hqq twice, once as each of the two parameter types.
	/// </summary>
	internal unsafe static void hjl(std.aci* a)
	{
		Module1.hqq((std.afp*)a, (std.afq*)a);
	}

	internal unsafe static void hjm(std.acj* a)
	{
		Module1.hqo((std.afb*)a, (std.afo*)a);
	}

	internal unsafe static void hjn(std.ack* a)
	{
		Module1.hqm((std.aez*)a, (std.afn*)a);
	}

	internal unsafe static void hjo(std.acl* a)
	{
		Module1.hqk((std.aex*)a, (std.afm*)a);
	}

	/// <summary>
	/// Runs hjt and then hjw on the cache. If hjt throws, hjw is skipped; the catch rethrows with
	/// throw;, so callers see the original exception and stack.
	/// </summary>
	internal unsafe static void hjr(BIM.TaskCache* a)
	{
		try
		{
			Module1.hjt(a);
			Module1.hjw(a);
		}
		catch (System.Exception)
		{
			throw;
		}
	}

	internal unsafe static void hjx(std.acm* a)
	{
		Module1.hqh((std.aev*)a, (std.afi*)a);
	}

	/// <summary>
	/// Records one task edit. It builds an IfcRootEdit with the default Action, a GlobalId
	/// converted from id by fft and the Entity "IfcTask", then adds it to the
	/// List&lt;IfcRootEdit&gt; reached through a GCHandle in the TaskCache that a points at (stored
	/// there by hki). That handle must already target a list.
	/// </summary>
	internal unsafe static void hkh(BIM.ak.__l2.aax* a, std.dv* id)
	{
		MiviVan.Api.IfcRootEdit ifcRootEdit = default(MiviVan.Api.IfcRootEdit);
		ifcRootEdit.Action = default;
		ifcRootEdit.GlobalId = Module1.fft(id);
		ifcRootEdit.Entity = "IfcTask";
		// *(long*)a is the TaskCache address; adding 8 reaches the slot that holds the list's
		// GCHandle.
		Module1.hmg((ade*)(*(long*)a + 8L)).Add(ifcRootEdit);
	}

	/// <summary>
	/// Stores the TaskCache pointer in the first 8 bytes of a; hkh reads it back.
	/// </summary>
	internal unsafe static BIM.ak.__l2.aax* hki(BIM.ak.__l2.aax* a, BIM.TaskCache* _This)
	{
		*(long*)a = (long)_This;
		return a;
	}

	internal unsafe static BIM.al.__l4.aay* hko(BIM.al.__l4.aay* a, std.dv* b)
	{
		*(long*)a = (long)b;
		return a;
	}

	/// <summary>
	/// Calls hkt with the TaskCache stored in a and the mapping reinterpreted as std.dv* at the
	/// same address.
	/// </summary>
	internal unsafe static void hkp(BIM.al.__l2.aba* a, std.aco* mapping)
	{
		Module1.hkt((BIM.TaskCache*)(*(long*)a), (std.dv*)mapping);
	}

	internal unsafe static BIM.al.__l2.aba* hkq(BIM.al.__l2.aba* a, BIM.TaskCache* _This)
	{
		*(long*)a = (long)_This;
		return a;
	}

	/// <summary>
	/// Returns the address 32 bytes past the pointer held in a; the related accessors below use the
	/// same 32-byte offset.
	/// </summary>
	internal unsafe static std.acp* hku(std.aaz* a)
	{
		return (std.acp*)(*(long*)a + 32L);
	}

	/// <summary>
	/// Two iterators are equal exactly when they hold the same 8-byte address.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hkv(std.acq* a, std.acq* _Right)
	{
		return (*(long*)a == *(long*)_Right) ? true : false;
	}

	/// <summary>
	/// Advances the iterator in place through hop and returns it for chaining.
	/// </summary>
	internal unsafe static std.acr* hkw(std.acr* a)
	{
		Module1.hop((std.afh*)a);
		return a;
	}

	/// <summary>
	/// Same 32-byte offset access as hku, on a different iterator type.
	/// </summary>
	internal unsafe static std.acs* hkx(std.acr* a)
	{
		return (std.acs*)(*(long*)a + 32L);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hky(std.act* a, std.act* _Right)
	{
		return ((*(long*)a != *(long*)_Right) ? true : false) ? true : false;
	}

	/// <summary>
	/// Unboxes the Guid held by the handle; a null Target throws NullReferenceException at the
	/// unboxing cast.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static System.Guid hkz(acu* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (System.Guid)gCHandle.Target;
	}

	/// <summary>
	/// Frees the Guid's handle and zeroes the slot.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void hla(acu* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Boxes t and allocates a handle on the box, so later changes to the caller's copy of t are
	/// not seen through the slot.
	/// </summary>
	internal unsafe static acu* hlb(acu* a, System.Guid t)
	{
		System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Returns the MiviVan.Api.Edit held by the handle at a.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static MiviVan.Api.Edit hlc(acv* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (MiviVan.Api.Edit)gCHandle.Target;
	}

	/// <summary>
	/// Frees the Edit handle and zeroes the slot.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void hld(acv* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Allocates a new handle on t into the slot without reading its previous value.
	/// </summary>
	internal unsafe static acv* hle(acv* a, MiviVan.Api.Edit t)
	{
		System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hlf(std.acw* a, std.acw* _Right)
	{
		return ((*(long*)a != *(long*)_Right) ? true : false) ? true : false;
	}

	internal unsafe static std.dv* hlh(std.acw* a)
	{
		return (std.dv*)(*(long*)a + 32L);
	}

	/// <summary>
	/// Copies the 8-byte start value from a into b.
	/// </summary>
	internal unsafe static std.acw* hlk(std.abm* a, std.acw* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}

	internal unsafe static void hlm(std.abm* a)
	{
		Module1.hqh((std.aev*)a, (std.afi*)a);
	}

	internal unsafe static std.acy* hln(std.acx* a)
	{
		return (std.acy*)(*(long*)a + 32L);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hlo(std.aav* a, std.aav* _Right)
	{
		return ((*(long*)a != *(long*)_Right) ? true : false) ? true : false;
	}

	/// <summary>
	/// Stores hqj's result for _Keyval into b, so b is positioned at whatever hqj returns.
	/// </summary>
	internal unsafe static std.acx* hlr(std.acz* a, std.acx* b, std.dv* _Keyval)
	{
		*(long*)b = (long)Module1.hqj(a, _Keyval);
		return b;
	}

	internal unsafe static void hls(std.acz* a)
	{
		Module1.hqk((std.aex*)a, (std.afm*)a);
	}

	internal unsafe static std.aaz* hlv(std.ada* a, std.aaz* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}

	internal unsafe static void hlx(std.ada* a)
	{
		Module1.hqm((std.aez*)a, (std.afn*)a);
	}

	internal unsafe static std.acr* hma(std.adb* a, std.acr* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}

	internal unsafe static void hmc(std.adb* a)
	{
		Module1.hqo((std.afb*)a, (std.afo*)a);
	}

	internal unsafe static void hmf(std.adc* a)
	{
		Module1.hqq((std.afp*)a, (std.afq*)a);
	}

	/// <summary>
	/// Returns the List&lt;IfcRootEdit&gt; held by the handle at a; hkh adds to the list returned
	/// here.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static System.Collections.Generic.List<MiviVan.Api.IfcRootEdit> hmg(ade* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (System.Collections.Generic.List<MiviVan.Api.IfcRootEdit>)gCHandle.Target;
	}

	/// <summary>
	/// Changes the Target of the existing handle to t without allocating.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static ade* hmh(ade* a, System.Collections.Generic.List<MiviVan.Api.IfcRootEdit> t)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Target = t;
		return a;
	}

	/// <summary>
	/// Frees the list's handle and zeroes the slot.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void hmi(ade* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Allocates a null-Target handle so the slot is valid before a list is assigned with hmh.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static ade* hmj(ade* a)
	{
		System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Returns the Task array held by the handle at a.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static MiviVan.Api.Task[] hmk(adf* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (MiviVan.Api.Task[])gCHandle.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal unsafe static MiviVan.Api.Task[] hml(adf* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (MiviVan.Api.Task[])gCHandle.Target;
	}

	/// <summary>
	/// Changes the Target of the existing handle to the array t.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static adf* hmm(adf* a, MiviVan.Api.Task[] t)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Target = t;
		return a;
	}

	/// <summary>
	/// Frees the Task array handle and zeroes the slot.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static void hmn(adf* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Allocates a null-Target handle for the Task array slot.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal unsafe static adf* hmo(adf* a)
	{
		System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Copies the 8-byte base pointer from a into b, giving an iterator at element 0.
	/// </summary>
	internal unsafe static std.aav* hmq(std.fk* a, std.aav* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}

	internal unsafe static std.aau* hmq(std.fk* a, std.aau* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}

	/// <summary>
	/// True when the first byte of a is non-zero.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hms(boost.ach* a)
	{
		return ((*(byte*)a != 0) ? true : false) ? true : false;
	}

	/// <summary>
	/// True when the first byte of a is zero, the opposite of hms.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hmt(boost.ach* a)
	{
		return (*(byte*)a == 0) ? true : false;
	}

	internal unsafe static std.acw* hmv(std.acw* a, std.aeu* A_0, std.aev* A_1)
	{
		*(long*)a = (long)A_0;
		return a;
	}

	internal unsafe static std.acx* hmw(std.acx* a, std.aew* A_0, std.aex* A_1)
	{
		*(long*)a = (long)A_0;
		return a;
	}

	internal unsafe static std.aaz* hmx(std.aaz* a, std.aey* A_0, std.aez* A_1)
	{
		*(long*)a = (long)A_0;
		return a;
	}

	internal unsafe static std.acr* hmy(std.acr* a, std.afa* A_0, std.afb* A_1)
	{
		*(long*)a = (long)A_0;
		return a;
	}

	internal unsafe static std.aau* hmz(std.aau* a, std.dv* A_0, std._Container_base0* A_1)
	{
		*(long*)a = (long)A_0;
		return a;
	}

	internal unsafe static std.afc* hna(std.afc* a, std.aew* A_0, std.aex* A_1)
	{
		*(long*)a = (long)A_0;
		return a;
	}

	internal unsafe static std.acq* hnb(std.acq* a, std.aey* A_0, std.aez* A_1)
	{
		*(long*)a = (long)A_0;
		return a;
	}

	internal unsafe static std.act* hnc(std.act* a, std.afa* A_0, std.afb* A_1)
	{
		*(long*)a = (long)A_0;
		return a;
	}

	internal unsafe static std.acy* hnd(std.acy* _Val)
	{
		return _Val;
	}

	internal unsafe static std.acs* hne(std.acs* _Val)
	{
		return _Val;
	}

	internal unsafe static std.acp* hnf(std.acp* _Val)
	{
		return _Val;
	}

	internal unsafe static std.acp* hng(std.aaz* a)
	{
		return (std.acp*)(*(long*)a + 32L);
	}

	internal unsafe static std.abl* hnh(std.abl* a, std.aey* _Pnode, std.aez* _Plist)
	{
		*(long*)a = (long)_Pnode;
		return a;
	}

	internal unsafe static std.acs* hni(std.acr* a)
	{
		return (std.acs*)(*(long*)a + 32L);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hnj(std.act* a, std.act* _Right)
	{
		return (*(long*)a == *(long*)_Right) ? true : false;
	}

	internal unsafe static std.act* hnk(std.act* a)
	{
		Module1.hop((std.afh*)a);
		return a;
	}

	internal unsafe static std.afh* hnl(std.afh* a, std.afa* _Pnode, std.afb* _Plist)
	{
		*(long*)a = (long)_Pnode;
		return a;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hnm(std.acw* a, std.acw* _Right)
	{
		return (*(long*)a == *(long*)_Right) ? true : false;
	}

	internal unsafe static std.acw* hlg(std.acw* a)
	{
		Module1.hoq((std.abu*)a);
		return a;
	}

	internal unsafe static std.abu* hnn(std.abu* a, std.aeu* _Pnode, std.aev* _Plist)
	{
		*(long*)a = (long)_Pnode;
		return a;
	}

	internal unsafe static std.aev* hno(std.abm* a)
	{
		return (std.aev*)a;
	}

	internal unsafe static std.aev* kjd(std.abm* a)
	{
		return (std.aev*)a;
	}

	internal unsafe static std.afi* hnp(std.abm* a)
	{
		return (std.afi*)a;
	}

	internal unsafe static std.afi* kje(std.abm* a)
	{
		return (std.afi*)a;
	}

	internal unsafe static std.afi* hnr(std.afi* a, std.afi* _Al)
	{
		return a;
	}

	internal unsafe static std.acy* hns(std.acx* a)
	{
		return (std.acy*)(*(long*)a + 32L);
	}

	internal unsafe static std.afl* hnt(std.afl* a, std.aew* _Pnode, std.aex* _Plist)
	{
		*(long*)a = (long)_Pnode;
		return a;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hnu(std.aav* a, std.aav* _Right)
	{
		return (*(long*)a == *(long*)_Right) ? true : false;
	}

	internal unsafe static std.aav* hnv(std.aav* a, std.dv* _Parg, std._Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}

	internal unsafe static std.aex* hnw(std.acz* a)
	{
		return (std.aex*)a;
	}

	internal unsafe static std.afm* hnx(std.acz* a)
	{
		return (std.afm*)a;
	}

	internal unsafe static std.aez* hnz(std.ada* a)
	{
		return (std.aez*)a;
	}

	internal unsafe static std.afn* hoa(std.ada* a)
	{
		return (std.afn*)a;
	}

	internal unsafe static std.afb* hoc(std.adb* a)
	{
		return (std.afb*)a;
	}

	internal unsafe static std.afo* hod(std.adb* a)
	{
		return (std.afo*)a;
	}

	internal unsafe static std.afp* hof(std.adc* a)
	{
		return (std.afp*)a;
	}

	internal unsafe static std.afq* hog(std.adc* a)
	{
		return (std.afq*)a;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hoj(boost.optional_detail.adh* a)
	{
		return (*(byte*)a != 0) ? true : false;
	}

	internal unsafe static std.gq* hol(std.gq* a, std.gq* _Al)
	{
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.afi* hom(std.afi* a, std.afi* A_0)
	{
		return a;
	}

	internal unsafe static std.acp* hon(std.acq* a)
	{
		return (std.acp*)(*(long*)a + 32L);
	}

	internal unsafe static std.acs* hoo(std.act* a)
	{
		return (std.acs*)(*(long*)a + 32L);
	}

	internal unsafe static std.afi* hor(std.afx* a)
	{
		return (std.afi*)a;
	}

	internal unsafe static std.afi* kjn(std.afx* a)
	{
		return (std.afi*)a;
	}

	/// <summary>
	/// Replaces the first 8 bytes of a with hri's result, computed from the same object viewed as
	/// std.afi.
	/// </summary>
	internal unsafe static void hos(std.abm* a)
	{
		*(long*)a = (long)Module1.hri((std.afi*)a);
	}

	internal unsafe static std.acy* hot(std.afc* a)
	{
		return (std.acy*)(*(long*)a + 32L);
	}

	internal unsafe static void hou(std.aav* a, std.aav* _Right)
	{
	}

	internal unsafe static std.afm* hov(std.afy* a)
	{
		return (std.afm*)a;
	}

	/// <summary>
	/// Same pattern as hos, with hrj.
	/// </summary>
	internal unsafe static void how(std.acz* a)
	{
		*(long*)a = (long)Module1.hrj((std.afm*)a);
	}

	internal unsafe static std.afn* hox(std.afz* a)
	{
		return (std.afn*)a;
	}

	/// <summary>
	/// Same pattern as hos, with hrk.
	/// </summary>
	internal unsafe static void hoy(std.ada* a)
	{
		*(long*)a = (long)Module1.hrk((std.afn*)a);
	}

	internal unsafe static std.afo* hoz(std.aga* a)
	{
		return (std.afo*)a;
	}

	/// <summary>
	/// Same pattern as hos, with hrl.
	/// </summary>
	internal unsafe static void hpa(std.adb* a)
	{
		*(long*)a = (long)Module1.hrl((std.afo*)a);
	}

	internal unsafe static std.afq* hpb(std.agb* a)
	{
		return (std.afq*)a;
	}

	/// <summary>
	/// Same pattern as hos, with hrm.
	/// </summary>
	internal unsafe static void hpc(std.adc* a)
	{
		*(long*)a = (long)Module1.hrm((std.afq*)a);
	}

	internal unsafe static std.dv* hpg(boost.optional_detail.agc* a)
	{
		return (std.dv*)a;
	}

	internal unsafe static std.dv* hph(boost.optional_detail.agc* a)
	{
		return (std.dv*)a;
	}

	internal unsafe static void* hpi(boost.optional_detail.agc* a)
	{
		return a;
	}

	internal unsafe static std.dv* hpm(std.aau* _It)
	{
		return (std.dv*)(*(long*)_It);
	}

	internal unsafe static std.dv* hpn(std.aau* _It)
	{
		return (std.dv*)(*(long*)_It);
	}

	/// <summary>
	/// Negates htl's result for a counted string compared with a character pointer.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hpo(std.dv* _Left, char* _Right)
	{
		return (!Module1.htl(_Left, _Right)) ? true : false;
	}

	internal unsafe static std.dv* hpp(std.dv* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.dv* hpx(std.aav* _It)
	{
		return (std.dv*)(*(long*)_It);
	}

	/// <summary>
	/// Returns htl's result for two std.dv values unchanged.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hpy(std.dv* _Left, std.dv* _Right)
	{
		return Module1.htl(_Left, _Right) ? true : false;
	}

	internal unsafe static std.age* hqb(std.age* a, std.aaz* _It)
	{
		*(long*)a = *(long*)_It;
		return a;
	}

	internal unsafe static std.age* hqc(std.age* a, std.aaz* _It)
	{
		*(long*)a = *(long*)_It;
		return a;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hqd(std.acm* _Left, std.acm* _Right)
	{
		return (!Module1.hvz(_Left, _Right)) ? true : false;
	}

	internal unsafe static std.gc* hqr(std.gc* _Val)
	{
		return _Val;
	}

	internal unsafe static std.gc* hqs(std.gc* _Val)
	{
		return _Val;
	}

	internal unsafe static std.acy* hqu(std.acy* _Val)
	{
		return _Val;
	}

	internal unsafe static std.acs* hqv(std.acs* _Val)
	{
		return _Val;
	}

	internal unsafe static std.acp* hqw(std.acp* _Val)
	{
		return _Val;
	}

	internal unsafe static std.aev* hqx(std.aev* _Val)
	{
		return _Val;
	}

	internal unsafe static std.aev* hqy(std.aev* _Val)
	{
		return _Val;
	}

	internal unsafe static std.aex* hra(std.aex* _Val)
	{
		return _Val;
	}

	internal unsafe static std.aez* hrc(std.aez* _Val)
	{
		return _Val;
	}

	internal unsafe static std.afb* hre(std.afb* _Val)
	{
		return _Val;
	}

	internal unsafe static std.afp* hrg(std.afp* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Advances the iterator in place through hty and returns it.
	/// </summary>
	internal unsafe static std.age* hsk(std.age* a)
	{
		Module1.hty((std.abl*)a);
		return a;
	}

	/// <summary>
	/// Returns the address 32 bytes past the pointer held in the iterator.
	/// </summary>
	internal unsafe static std.acp* hsl(std.age* a)
	{
		return (std.acp*)(*(long*)a + 32L);
	}

	internal unsafe static std.age* hsq(std.aaz* a, std.age* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hsr(std.abl* a, std.abl* _Right)
	{
		return ((*(long*)a != *(long*)_Right) ? true : false) ? true : false;
	}

	/// <summary>
	/// Assignment with a self-check. For distinct objects, hur runs on a and then hus copies from
	/// _Right; when a == _Right nothing happens, so hur never acts on the source before hus reads
	/// it.
	/// </summary>
	internal unsafe static std.acm* hss(std.acm* a, std.acm* _Right)
	{
		if (a != _Right)
		{
			Module1.hur((std.abm*)a);
			Module1.hus((std.abm*)a, (std.abm*)_Right);
		}
		return a;
	}

	internal unsafe static std.afj* hst(std.abm* a, std.afj* b)
	{
		return b;
	}

	internal unsafe static std.aeu* hsu(std.afi* a, ulong _Count)
	{
		if (_Count > 288230376151711743uL)
			Module1.gcl();
		ulong num = _Count * 64UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (std.aeu*)result;
	}

	internal unsafe static std.dv* hsv(std.aau* a)
	{
		return (std.dv*)(*(long*)a);
	}

	internal unsafe static std.dv* hsw(std.aav* a)
	{
		return (std.dv*)(*(long*)a);
	}

	internal unsafe static std.aex* kjf(std.acz* a)
	{
		return (std.aex*)a;
	}

	/// <summary>
	/// Allocates _Count 96-byte items with the 96-byte limit; hwn frees items of this size.
	/// </summary>
	internal unsafe static std.aew* hsz(std.afm* a, ulong _Count)
	{
		if (_Count > 192153584101141162uL)
			Module1.gcl();
		ulong num = _Count * 96UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (std.aew*)result;
	}

	internal unsafe static std.aey* htd(std.afn* a, ulong _Count)
	{
		if (_Count > 164703072086692425uL)
			Module1.gcl();
		ulong num = _Count * 112UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (std.aey*)result;
	}

	internal unsafe static std.afa* htg(std.afo* a, ulong _Count)
	{
		if (_Count > 230584300921369395uL)
			Module1.gcl();
		ulong num = _Count * 80UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (std.afa*)result;
	}

	/// <summary>
	/// Allocates _Count 72-byte items; hxk frees items of the same size.
	/// </summary>
	internal unsafe static std.agq* htj(std.afq* a, ulong _Count)
	{
		if (_Count > 256204778801521550uL)
			Module1.gcl();
		ulong num = _Count * 72UL;
		void* result;
		if (num >= 4096L)
			result = Module1.gcb(num);
		else
			result = ((num == 0L) ? null : Module1.@new(num));
		return (std.agq*)result;
	}

	internal unsafe static void htm(std.ahf* a)
	{
		Module1.htt((std.agv*)a);
	}

	internal unsafe static void htn(std.ahg* a)
	{
		Module1.htu((std.agx*)a);
	}

	internal unsafe static void hto(std.ahh* a)
	{
		Module1.htv((std.agz*)a);
	}

	internal unsafe static void htp(std.ahi* a)
	{
		Module1.htw((std.ahb*)a);
	}

	/// <summary>
	/// Stores A_0 as the iterator's pointer; the container argument is unused.
	/// </summary>
	internal unsafe static std.age* htq(std.age* a, std.aey* A_0, std.aez* A_1)
	{
		*(long*)a = (long)A_0;
		return a;
	}

	/// <summary>
	/// Two iterators are equal when they hold the same address.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool htx(std.abl* a, std.abl* _Right)
	{
		return (*(long*)a == *(long*)_Right) ? true : false;
	}

	internal unsafe static std.acp* htz(std.abl* a)
	{
		return (std.acp*)(*(long*)a + 32L);
	}

	internal unsafe static std.afj* hua(std.abm* a)
	{
		return (std.afj*)a;
	}

	/// <summary>
	/// Same self-checked assignment as hss: hur on a and then hus from _Right, skipped entirely
	/// when both are the same object.
	/// </summary>
	internal unsafe static std.abm* hub(std.abm* a, std.abm* _Right)
	{
		if (a != _Right)
		{
			Module1.hur(a);
			Module1.hus(a, _Right);
		}
		return a;
	}

	internal unsafe static ulong hue(std.acz* a)
	{
		return 192153584101141162uL;
	}

	internal unsafe static void huf(std.aez* a, std.aey* _Ptr)
	{
	}

	internal unsafe static ulong huj(std.ada* a)
	{
		return 164703072086692425uL;
	}

	internal unsafe static ulong hum(std.adb* a)
	{
		return 230584300921369395uL;
	}

	internal unsafe static ulong hup(std.adc* a)
	{
		return 256204778801521550uL;
	}

	internal unsafe static std.afj* huq(std.agk* a)
	{
		return (std.afj*)a;
	}

	internal unsafe static std.afj* kjt(std.abm* a)
	{
		return (std.afj*)a;
	}

	internal unsafe static std.afm* kjg(std.acz* a)
	{
		return (std.afm*)a;
	}

	internal unsafe static ulong hut(std.afm* A_0)
	{
		return 192153584101141162uL;
	}

	internal unsafe static std.afn* kji(std.ada* a)
	{
		return (std.afn*)a;
	}

	internal unsafe static ulong hux(std.afn* A_0)
	{
		return 164703072086692425uL;
	}

	internal unsafe static std.afo* kjk(std.adb* a)
	{
		return (std.afo*)a;
	}

	internal unsafe static ulong huz(std.afo* A_0)
	{
		return 230584300921369395uL;
	}

	internal unsafe static std.afq* kjm(std.adc* a)
	{
		return (std.afq*)a;
	}

	internal unsafe static ulong hvb(std.afq* A_0)
	{
		return 256204778801521550uL;
	}

	internal unsafe static std.afj* kju(std.agk* a)
	{
		return (std.afj*)a;
	}

	internal unsafe static void hvd(std.aev* a, std.aeu* _Ptr)
	{
	}

	internal unsafe static std.afm* kjo(std.afy* a)
	{
		return (std.afm*)a;
	}

	internal unsafe static std.afn* kjp(std.afz* a)
	{
		return (std.afn*)a;
	}

	internal unsafe static std.afo* kjq(std.aga* a)
	{
		return (std.afo*)a;
	}

	internal unsafe static std.afq* kjr(std.agb* a)
	{
		return (std.afq*)a;
	}

	internal unsafe static void hvk(std.aau* _First, std.aau* _Last)
	{
	}

	internal unsafe static void hvm(std.aau* _It, std.dv** _UIt)
	{
		*(long*)_It = *(long*)_UIt;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hpy(std.dv* _Left, char* _Right)
	{
		return Module1.htl(_Left, _Right) ? true : false;
	}

	internal unsafe static std.acm* hvq(std.acm* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.acm* hvs(std.acm* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void hvt(std.aau* _It, std.dv** _UIt)
	{
		*(long*)_It = *(long*)_UIt;
	}

	internal unsafe static void hvu(std.aav* _First, std.aav* _Last)
	{
	}

	internal unsafe static void hvv(std.aaz* _First, std.aaz* _Last)
	{
	}

	internal unsafe static std.afi* hwa(std.afi* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Frees one 64-byte block through sized delete; the size matches what hsu allocates per item,
	/// and the allocator argument is unused.
	/// </summary>
	internal unsafe static void hwe(std.afi* _Al, std.aeu* _Ptr)
	{
		delete(_Ptr, 64uL);
	}

	internal unsafe static std.ahv* hwi(std.ahv* a, std.dv* b)
	{
		*(long*)a = (long)b;
		return a;
	}

	internal unsafe static std.oj* hwj(std.oj* a)
	{
		return a;
	}

	/// <summary>
	/// Frees one 96-byte block, the per-item size hsz allocates.
	/// </summary>
	internal unsafe static void hwn(std.afm* _Al, std.aew* _Ptr)
	{
		delete(_Ptr, 96uL);
	}

	internal unsafe static std.dv* hwr(std.dv* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.ahx* hws(std.ahx* a, std.dv* b)
	{
		*(long*)a = (long)b;
		return a;
	}

	/// <summary>
	/// Frees one 112-byte block, the per-item size htd allocates.
	/// </summary>
	internal unsafe static void hww(std.afn* _Al, std.aey* _Ptr)
	{
		delete(_Ptr, 112uL);
	}

	/// <summary>
	/// Frees one 80-byte block, the per-item size htg allocates.
	/// </summary>
	internal unsafe static void hxd(std.afo* _Al, std.afa* _Ptr)
	{
		delete(_Ptr, 80uL);
	}

	/// <summary>
	/// Frees one 72-byte block, the per-item size htj allocates.
	/// </summary>
	internal unsafe static void hxk(std.afq* _Al, std.agq* _Ptr)
	{
		delete(_Ptr, 72uL);
	}

	internal unsafe static std.afj* hxl(std.afj* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std._Zero_then_variadic_args_t* hxm(std._Zero_then_variadic_args_t* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void hxn(std.aeu** _Obj, std.aeu** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static void hxo(std.aew** _Obj, std.aew** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static void hxp(std.aey** _Obj, std.aey** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static void hxq(std.afa** _Obj, std.afa** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static void hxr(std.agq** _Obj, std.agq** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static void hxs(std.agq** _Obj)
	{
	}

	internal unsafe static std.aia* hxt(std.aia* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Exchange: stores the new pointer and returns the old one.
	/// </summary>
	internal unsafe static std.agq* hxv(std.agq** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.agq*)num;
	}

	internal unsafe static void hxw(std.afa** _Obj)
	{
	}

	/// <summary>
	/// Calls hyu on _Ptr with zero as the second argument; the allocator argument is unused.
	/// </summary>
	internal unsafe static void hxx(std.afo* __unnamed000, std.acs* _Ptr)
	{
		Module1.hyu(_Ptr, 0u);
	}

	internal unsafe static std.afa* hxy(std.afa** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.afa*)num;
	}

	internal unsafe static void hxz(std.aey** _Obj)
	{
	}

	/// <summary>
	/// Runs hyz on _Ptr; the allocator argument is unused.
	/// </summary>
	internal unsafe static void hya(std.afn* __unnamed000, std.acp* _Ptr)
	{
		Module1.hyz(_Ptr);
	}

	internal unsafe static std.aey* hyb(std.aey** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.aey*)num;
	}

	internal unsafe static void hyc(std.aew** _Obj)
	{
	}

	internal unsafe static std.aew* hye(std.aew** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.aew*)num;
	}

	internal unsafe static std.acm* hyf(std.acm* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.aex* hyg(std.aex* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Byte size of _Count 112-byte items: 3 items give 336.
	/// </summary>
	internal static ulong hyi(ulong _Count)
	{
		if (_Count > 164703072086692425uL)
			Module1.gcl();
		return _Count * 112UL;
	}

	/// <summary>
	/// Byte size of _Count 80-byte items: 3 items give 240.
	/// </summary>
	internal static ulong hyj(ulong _Count)
	{
		if (_Count > 230584300921369395uL)
			Module1.gcl();
		return _Count * 80UL;
	}

	/// <summary>
	/// String equality over counted buffers. Lengths are compared first, so buffers of length 3 and
	/// 4 return false at once and gls is called only when the lengths match.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hyk(char* _Left, ulong _Left_size, char* _Right, ulong _Right_size)
	{
		return (_Left_size == _Right_size && Module1.gls(_Left, _Right, _Left_size) == 0) ? true : false;
	}

	internal unsafe static std.abm* hyl(std.abm* _Val)
	{
		return _Val;
	}

	internal unsafe static void hym(std.afi* _Left, std.afi* _Right)
	{
	}

	internal unsafe static std.afi* hyn(std.afi* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Swaps the two bytes through a temporary.
	/// </summary>
	internal unsafe static void hyo(sbyte* _Left, sbyte* _Right)
	{
		sbyte b = *_Left;
		*_Left = *_Right;
		*_Right = b;
	}

	/// <summary>
	/// Swaps the two pointer values through a temporary.
	/// </summary>
	internal unsafe static void hyp(std.aeu** _Left, std.aeu** _Right)
	{
		long num = *(long*)_Left;
		*(long*)_Left = *(long*)_Right;
		*(long*)_Right = num;
	}

	/// <summary>
	/// Swaps the two 64-bit values through a temporary.
	/// </summary>
	internal unsafe static void hyq(ulong* _Left, ulong* _Right)
	{
		ulong num = (ulong)(*(long*)_Left);
		*(long*)_Left = *(long*)_Right;
		*(long*)_Right = (long)num;
	}

	/// <summary>
	/// Runs hyz, then frees the 80-byte object only when bit 0 of A_0 is set; a is returned either
	/// way.
	/// </summary>
	internal unsafe static void* hyv(std.acp* a, uint A_0)
	{
		Module1.hyz(a);
		if ((int)(A_0 & 1u) != 0)
			Module1.delete(a, 80uL);
		return a;
	}

	internal unsafe static std.dv* hzd(std.dv* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Copies the 8-byte start value from a into b.
	/// </summary>
	internal unsafe static std.abu* hzn(std.abm* a, std.abu* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}

	internal unsafe static std.afi* hom(std.afi* a)
	{
		return a;
	}

	/// <summary>
	/// Sets the iterator to _It.
	/// </summary>
	internal unsafe static void hzq(std.aav* a, std.dv* _It)
	{
		*(long*)a = (long)_It;
	}

	internal unsafe static std.afj* hzs(std.acz* a)
	{
		return (std.afj*)a;
	}

	internal unsafe static std.afm* hzu(std.afm* a)
	{
		return a;
	}

	internal unsafe static std.aez* kjh(std.ada* a)
	{
		return (std.aez*)a;
	}

	internal unsafe static std.afj* hzw(std.ada* a)
	{
		return (std.afj*)a;
	}

	internal unsafe static std.afn* hzy(std.afn* a)
	{
		return a;
	}

	internal unsafe static std.afb* kjj(std.adb* a)
	{
		return (std.afb*)a;
	}

	internal unsafe static std.afj* iaa(std.adb* a)
	{
		return (std.afj*)a;
	}

	internal unsafe static std.afo* iac(std.afo* a)
	{
		return a;
	}

	/// <summary>
	/// Less-than: true only when ggq returns a negative value, so equal items give false, as a
	/// strict ordering requires.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool iae(std.afj* a, std.dv* _Left, std.dv* _Right)
	{
		return (Module1.ggq(_Left, _Right) < 0) ? true : false;
	}

	internal unsafe static std.afp* kjl(std.adc* a)
	{
		return (std.afp*)a;
	}

	internal unsafe static std.afj* iaf(std.adc* a)
	{
		return (std.afj*)a;
	}

	internal unsafe static std.afq* iah(std.afq* a)
	{
		return a;
	}

	/// <summary>
	/// Passes a to iaj as a std.aid pointer at the same address.
	/// </summary>
	internal unsafe static void iai(std.aif* a)
	{
		Module1.iaj((std.aid*)a);
	}

	/// <summary>
	/// Returns 2^58 - 1, the 64-byte item limit that hsu checks.
	/// </summary>
	internal unsafe static ulong iau(std.abm* a)
	{
		return 288230376151711743uL;
	}

	internal unsafe static std.afj* iav(std.agl* a)
	{
		return (std.afj*)a;
	}

	internal unsafe static std.afj* iaw(std.agm* a)
	{
		return (std.afj*)a;
	}

	internal unsafe static std.afj* iax(std.agn* a)
	{
		return (std.afj*)a;
	}

	internal unsafe static std.afj* iay(std.ago* a)
	{
		return (std.afj*)a;
	}

	internal unsafe static ulong iaz(std.afi* A_0)
	{
		return 288230376151711743uL;
	}

	/// <summary>
	/// Swaps two pointer values, the same steps as hyp.
	/// </summary>
	internal unsafe static void ibc(std.aeu** _Left, std.aeu** _Right)
	{
		long num = *(long*)_Left;
		*(long*)_Left = *(long*)_Right;
		*(long*)_Right = num;
	}

	internal unsafe static std.acw* ibj(std.acw* _Arg)
	{
		return _Arg;
	}

	internal unsafe static bool* ibk(bool* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.dv** ibm(std.dv** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.age* ibn(std.age* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.afj* ibp(std.afj* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std._One_then_variadic_args_t* ibq(std._One_then_variadic_args_t* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange: stores the pointer at _New_val into _Val and returns the old value.
	/// </summary>
	internal unsafe static std.aeu* ibs(std.aeu** _Val, std.aeu** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.aeu*)num;
	}

	internal unsafe static void ibu(std.aeu** _Obj)
	{
	}

	internal unsafe static std.dv* ibv(std.acy* _Val)
	{
		return (std.dv*)_Val;
	}

	internal unsafe static std.aew** ibw(std.aew** _Arg)
	{
		return _Arg;
	}

	internal unsafe static bool* ibx(bool* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.ahv* iby(std.ahv* a, std.dv* _This_arg)
	{
		*(long*)a = (long)_This_arg;
		return a;
	}

	internal unsafe static std.piecewise_construct_t* ibz(std.piecewise_construct_t* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.ahv* ica(std.ahv* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.oj* icb(std.oj* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void icd(std.aew** _Obj, std.aew** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static std.aew** ice(std.aew** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange for std.aew pointers.
	/// </summary>
	internal unsafe static std.aew* icf(std.aew** _Val, std.aew** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.aew*)num;
	}

	internal unsafe static std.dv* ich(std.acp* _Val)
	{
		return (std.dv*)_Val;
	}

	internal unsafe static std.aey** ici(std.aey** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.ahx* icj(std.ahx* a, std.dv* _This_arg)
	{
		*(long*)a = (long)_This_arg;
		return a;
	}

	internal unsafe static std.ahx* ick(std.ahx* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void icm(std.aey** _Obj, std.aey** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static std.aey** icn(std.aey** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange for std.aey pointers.
	/// </summary>
	internal unsafe static std.aey* ico(std.aey** _Val, std.aey** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.aey*)num;
	}

	internal unsafe static std.dv* icp(std.acs* _Val)
	{
		return (std.dv*)_Val;
	}

	internal unsafe static std.afa** icq(std.afa** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ics(std.afa** _Obj, std.afa** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static std.afa** ict(std.afa** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange for std.afa pointers.
	/// </summary>
	internal unsafe static std.afa* icu(std.afa** _Val, std.afa** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.afa*)num;
	}

	internal unsafe static std.dv* icw(std.aia* _Val)
	{
		return (std.dv*)_Val;
	}

	internal unsafe static std.agq** icx(std.agq** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void icz(std.agq** _Obj, std.agq** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static std.agq** ida(std.agq** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange for std.agq pointers.
	/// </summary>
	internal unsafe static std.agq* idb(std.agq** _Val, std.agq** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.agq*)num;
	}

	internal unsafe static std.aeu** idd(std.aeu** _Val)
	{
		return _Val;
	}

	internal unsafe static void* ide(std.aeu** _It)
	{
		return _It;
	}

	internal unsafe static std.aeu** idf(std.aeu** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.aew** idg(std.aew** _Val)
	{
		return _Val;
	}

	internal unsafe static void* idh(std.aew** _It)
	{
		return _It;
	}

	internal unsafe static std.aey** idi(std.aey** _Val)
	{
		return _Val;
	}

	internal unsafe static void* idj(std.aey** _It)
	{
		return _It;
	}

	internal unsafe static std.afa** idk(std.afa** _Val)
	{
		return _Val;
	}

	internal unsafe static void* idl(std.afa** _It)
	{
		return _It;
	}

	internal unsafe static std.agq** idm(std.agq** _Val)
	{
		return _Val;
	}

	internal unsafe static void* idn(std.agq** _It)
	{
		return _It;
	}

	internal unsafe static sbyte* ido(sbyte* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ulong* idp(ulong* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchange using an untyped source pointer.
	/// </summary>
	internal unsafe static std.aeu* idr(std.aeu** _Val, void** _New_val)
	{
		long num = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.aeu*)num;
	}

	internal unsafe static std.dv* idt(std.dv* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.aez* idu(std.aez* _Val)
	{
		return _Val;
	}

	internal unsafe static std.afb* idv(std.afb* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Same strict less-than as iae, without the comparator object.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool idw(std.dv* _Left, std.dv* _Right)
	{
		return (Module1.ggq(_Left, _Right) < 0) ? true : false;
	}

	internal unsafe static std.afp* idx(std.afp* _Val)
	{
		return _Val;
	}

	internal unsafe static std.dv* idz(std.dv* _Val)
	{
		return _Val;
	}

	internal unsafe static std.aeu** iec(std.aeu** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.aeu** ied(std.aeu** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ief(std.aeu** _Obj, std.aeu** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static std.aeu** ieg(std.aeu** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.abu* iej(std.abu* _It)
	{
		return _It;
	}

	internal unsafe static std.abu* iel(std.abu* _It, std._Distance_unknown _Off)
	{
		return _It;
	}

	/// <summary>
	/// Forwards to ifs with a viewed as std.afi, the 8-byte value at the start of a, and _Val. The
	/// tag arguments only select this overload.
	/// </summary>
	internal unsafe static std.aeu* iem(std.abm* a, std.dv* _Val, std.abm._Copy_tag __unnamed001, std.abv __unnamed002)
	{
		return Module1.ifs((std.afi*)a, *(long*)a, _Val);
	}

	internal unsafe static std.ahv* ieo(std.ahv* a, std._Exact_args_t __unnamed000, std.dv* _This_arg)
	{
		*(long*)a = (long)_This_arg;
		return a;
	}

	internal unsafe static void* iep(std.acy* _It)
	{
		return _It;
	}

	internal unsafe static std.aew** ier(std.aew** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.ahx* ies(std.ahx* a, std._Exact_args_t __unnamed000, std.dv* _This_arg)
	{
		*(long*)a = (long)_This_arg;
		return a;
	}

	internal unsafe static void* iet(std.acp* _It)
	{
		return _It;
	}

	internal unsafe static std.aey** iev(std.aey** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* iew(std.acs* _It)
	{
		return _It;
	}

	internal unsafe static std.afa** iey(std.afa** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* iez(std.aia* _It)
	{
		return _It;
	}

	internal unsafe static std.agq** ifb(std.agq** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// True when the two iterators hold different addresses.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool ifc(std.abu* a, std.abu* _Right)
	{
		return ((*(long*)a != *(long*)_Right) ? true : false) ? true : false;
	}

	/// <summary>
	/// Returns the address 32 bytes past the pointer held in the iterator.
	/// </summary>
	internal unsafe static std.dv* ifd(std.abu* a)
	{
		return (std.dv*)(*(long*)a + 32L);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool ife(std.abu* a, std.abu* _Right)
	{
		return (*(long*)a == *(long*)_Right) ? true : false;
	}

	internal unsafe static void iff(std.abu* _First, std.abu* _Last)
	{
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool ifg(std.abw* a, std.dv* _Left, std.dv* _Right)
	{
		return Module1.htl(_Left, _Right) ? true : false;
	}

	/// <summary>
	/// Same forwarding to ifs as iem, without the tag arguments.
	/// </summary>
	internal unsafe static std.aeu* ifh(std.abm* a, std.dv* b)
	{
		return Module1.ifs((std.afi*)a, *(long*)a, b);
	}

	internal unsafe static std.oj* ifi(std.oj* a, std._Exact_args_t A_0)
	{
		return a;
	}

	internal unsafe static std.aim* ifj(std.aim* a, std.dv* _Arg)
	{
		*(long*)a = (long)_Arg;
		return a;
	}

	/// <summary>
	/// Reads the single pointer stored in the tuple.
	/// </summary>
	internal unsafe static std.dv* ifl(std.ahv* _Tuple)
	{
		return (std.dv*)(*(long*)_Tuple);
	}

	internal unsafe static std.ain* ifm(std.ain* a, std.dv* _Arg)
	{
		*(long*)a = (long)_Arg;
		return a;
	}

	internal unsafe static std.dv* ifo(std.ahx* _Tuple)
	{
		return (std.dv*)(*(long*)_Tuple);
	}

	internal unsafe static std.ahv* ift(std.ahv* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.ahx* ifu(std.ahx* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Zeroes the stored pointer and returns a.
	/// </summary>
	internal unsafe static boost.exception_detail.oo* htk(boost.exception_detail.oo* a)
	{
		*(long*)a = 0L;
		return a;
	}

	/// <summary>
	/// Returns the container pointer stored in the first 8 bytes of a.
	/// </summary>
	internal unsafe static boost.exception_detail.error_info_container* igc(boost.exception_detail.oo* a)
	{
		return (boost.exception_detail.error_info_container*)(*(long*)a);
	}

	/// <summary>
	/// Passes the container pointer held by x to ige on a; x itself is not changed.
	/// </summary>
	internal unsafe static boost.exception_detail.oo* igf(boost.exception_detail.oo* a, boost.exception_detail.oo* x)
	{
		Module1.ige(a, (boost.exception_detail.error_info_container*)(*(long*)x));
		return a;
	}

	internal unsafe static void* @new(ulong __unnamed000, void* _Where, ag.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	internal unsafe static std.gq* igm(std.gq* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.gq* igo(std.gq* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.jb* igp(std.jb* _Val)
	{
		return _Val;
	}

	internal unsafe static std.jb* igq(std.jb* _Val)
	{
		return _Val;
	}

	internal unsafe static sbyte** igs(sbyte** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void igt(sbyte** _Obj, sbyte** A_0)
	{
		*(long*)_Obj = *(long*)A_0;
	}

	internal unsafe static void igu(std.fm* a, std.fm* _Right)
	{
	}

	/// <summary>
	/// Always throws a ModuleLoadExceptionHandlerException carrying both exceptions. The failure
	/// that started the load error and the one raised while undoing it are both kept.
	/// </summary>
	internal static void igw(System.Exception innerException, System.Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// Always throws a ModuleLoadException with the given message.
	/// </summary>
	internal static void igx(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	/// <summary>
	/// Always throws a ModuleLoadException that wraps innerException.
	/// </summary>
	internal static void igx(string errorMessage, System.Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Registers handler with ModuleUninitializer; ihu uses this for ihz.
	/// </summary>
	internal static void igy(System.EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Reports whether managed code may run for the current native DLL entry reason: reasons 0 and
	/// 1 give false, and any other value gives true.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		uint num = __scrt_native_dllmain_reason;
		switch (num)
		{
		case 0u:
		case 1u:
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Keeps a boxed int alive and returns 0; the cookie is not used.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static int ihc(void* cookie)
	{
		System.GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when ihd holds and fbk is false, or when ihe holds, fbq is false and native startup is
	/// still uninitialized. Either branch on its own is enough.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool ihf()
	{
		return ((Module1.ihd() && !fbk) || (Module1.ihe() && !fbq && __scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_uninitialized)) ? true : false;
	}

	/// <summary>
	/// Returns the fbi flag.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool ihg()
	{
		return fbi;
	}

	/// <summary>
	/// These one-line resets each put a single unload field back to its starting value and take no
	/// lock.
	/// </summary>
	internal static void ihi()
	{
		pendingInitHandlerRegistrations = 0;
	}

	internal static void ihj()
	{
		UnloadExitHandlerState = 0;
	}

	internal static void ihk()
	{
		IsUnloading = false;
	}

	internal static void ihl()
	{
		UnloadExitHandlerRegState = Progress.NotStarted;
	}

	internal static void ihm()
	{
		UnloadInitHandlerRegState = Progress.NotStarted;
	}

	internal static void ihn()
	{
		UnloadExitHandlerExecState = Progress.NotStarted;
	}

	internal static void iho()
	{
		UnloadInitHandlerExecState = Progress.NotStarted;
	}

	/// <summary>
	/// Stores the failure message for the default-domain step in the slot at thisPtr before calling
	/// ihh, so the slot describes this step while ihh runs.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static void ihq(LanguageSupport* thisPtr)
	{
		Module1.iif((ajy*)thisPtr, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		Module1.ihh();
	}

	/// <summary>
	/// Sets the message for the unload-registration step, then registers ihz as an EventHandler
	/// with ModuleUninitializer.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void ihu(LanguageSupport* thisPtr)
	{
		Module1.iif((ajy*)thisPtr, "The C++ module failed to load during registration for the unload events.\n");
		Module1.igy(new System.EventHandler(Module1.ihz));
	}

	/// <summary>
	/// Runs _app_exit_callback; ihz and iia call it after decrementing fbl.
	/// </summary>
	[System.Security.SecurityCritical]
	internal static void ihw()
	{
		_app_exit_callback();
	}

	[System.Security.SecurityCritical]
	internal unsafe static int ihx(void* cookie)
	{
		_exit_callback();
		fbk = false;
		if (fbn)
		{
			Module1._cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_uninitialized;
			fbn = false;
		}
		fbq = false;
		return 0;
	}

	/// <summary>
	/// Unload handler. It acts only when pendingInitHandlerRegistrations is non-zero and this
	/// caller is the first to swap UnloadExitHandlerState from 0 to 1, so repeated events run the
	/// body once. It then decrements fbl, runs the app-exit callback, and calls ihy only if the
	/// decrement reached 0.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	[System.Runtime.ConstrainedExecution.PrePrepareMethod]
	internal static void ihz(object A_0, System.EventArgs A_1)
	{
		// The && short-circuit means the latch is not taken when no registrations are pending, so
		// a later call can still run the body.
		if (pendingInitHandlerRegistrations != 0 && (System.Threading.Interlocked.Exchange(ref UnloadExitHandlerState, 1) == 0))
		{
			// Whether this decrement reached 0 is captured before ihw runs. Only the caller that
			// brought fbl to 0 goes on to ihy; for example, with fbl at 1 the count drops to 0 and
			// ihy runs.
			bool flag = System.Threading.Interlocked.Decrement(ref fbl) == 0;
			Module1.ihw();
			if (flag)
				Module1.ihy();
		}
	}

	/// <summary>
	/// Undo step for a failed load. It repeats ihz's decrement, callback and ihy sequence. If that
	/// step itself throws, igw raises an exception holding both the load failure and the new one;
	/// the second catch covers exceptions that are not System.Exception.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal unsafe static void iia(LanguageSupport* thisPtr, System.Exception innerException)
	{
		try
		{
			bool flag = System.Threading.Interlocked.Decrement(ref fbl) == 0;
			Module1.ihw();
			if (flag)
				Module1.ihy();
		}
		catch (System.Exception original)
		{
			Module1.igw(innerException, original);
		}
		catch
		{
			Module1.igw(innerException, null);
		}
	}

	/// <summary>
	/// Allocates the null-Target handle for the message slot at thisPtr and returns thisPtr.
	/// </summary>
	[System.Security.SecurityCritical]
	internal unsafe static LanguageSupport* iib(LanguageSupport* thisPtr)
	{
		Module1.iih((ajy*)thisPtr);
		return thisPtr;
	}

	/// <summary>
	/// Frees the message slot's handle.
	/// </summary>
	[System.Security.SecurityCritical]
	internal unsafe static void iic(LanguageSupport* thisPtr)
	{
		Module1.iig((ajy*)thisPtr);
	}

	/// <summary>
	/// Module load sequence. The message slot is set first, so any failure reports a generic load
	/// error; fbl is then incremented and ihv runs. On any exception the increment is undone
	/// through iia only if it happened, and a ModuleLoadException is thrown with the current
	/// message and the original exception.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal unsafe static void iid(LanguageSupport* thisPtr)
	{
		bool flag = false;
		System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			Module1.iif((ajy*)thisPtr, "The C++ module failed to load.\n");
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				// The increment sits in the finally of an empty try inside a constrained region,
				// so an asynchronous abort cannot separate it from setting flag. The catch blocks
				// rely on flag to know whether iia has anything to undo.
				System.Threading.Interlocked.Increment(ref fbl);
				flag = true;
			}
			Module1.ihv(thisPtr);
		}
		catch (System.Exception innerException)
		{
			if (flag)
			{
				Module1.iia(thisPtr, innerException);
			}
			// The message is read when the exception is thrown, so it reflects the last text
			// stored in the slot.
			Module1.igx(Module1.iie((ajy*)thisPtr), innerException);
		}
		catch
		{
			if (flag)
			{
				Module1.iia(thisPtr, null);
			}
			Module1.igx(Module1.iie((ajy*)thisPtr), (System.Exception)null);
		}
	}

	/// <summary>
	/// Returns the message string held by the slot's handle.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static string iie(ajy* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// Changes the slot handle's Target to the message t without allocating.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static ajy* iif(ajy* a, string t)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Target = t;
		return a;
	}

	/// <summary>
	/// Frees the message handle and zeroes the slot.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void iig(ajy* a)
	{
		System.IntPtr intPtr = new System.IntPtr(*(long*)a);
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Allocates a null-Target handle for the message slot.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static ajy* iih(ajy* a)
	{
		System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Returns the GCHandle stored in __critical_native_data, boxed as a ValueType, or null when
	/// the field is null, so callers can test for it without converting a zero handle.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static System.ValueType iii()
	{
		if (__critical_native_data != null)
		{
			System.IntPtr ptr = new System.IntPtr(__critical_native_data);
			return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(ptr);
		}
		return null;
	}

	/// <summary>
	/// Clears the stored handle pointer first, then passes value to iik.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void iij(object value)
	{
		__critical_native_data = null;
		Module1.iik(value);
	}

	/// <summary>
	/// True when iil returns an object, meaning the critical data exists.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool iin()
	{
		return (Module1.iil() == null) ? false : true;
	}

	/// <summary>
	/// Adds a client. When the critical data does not exist yet, the caller creates it through iij
	/// and restarts the count at 0; every call then increments, so after the first call the count
	/// is 1.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static void iio()
	{
		if (!Module1.iin())
		{
			Module1.iij(new object());
			__critical_client_reference_count = 0;
		}
		__critical_client_reference_count++;
	}

	/// <summary>
	/// Removes a client; the call that brings the count from 1 to 0 runs iim.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static void iip()
	{
		__critical_client_reference_count--;
		if (__critical_client_reference_count == 0)
		{
			Module1.iim();
		}
	}

	/// <summary>
	/// Enters the monitor of the object iil returns; each call must be paired with iir on the same
	/// thread.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static void iiq()
	{
		System.Threading.Monitor.Enter(Module1.iil());
	}

	/// <summary>
	/// Exits the monitor entered by iiq; exiting a monitor the thread does not hold throws
	/// SynchronizationLockException.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static void iir()
	{
		System.Threading.Monitor.Exit(Module1.iil());
	}

	/// <summary>
	/// Locks only when the critical data exists and reports whether it did, so the caller knows
	/// whether a matching iit is owed.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool iis()
	{
		bool result = false;
		if (Module1.iin())
		{
			Module1.iiq();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Unlocks only when the critical data exists and reports whether it did.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool iit()
	{
		bool result = false;
		if (Module1.iin())
		{
			Module1.iir();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Registers a client through iio and then reports whether the critical data exists.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool iiu()
	{
		Module1.iio();
		return Module1.iin();
	}

	/// <summary>
	/// Removes a client through iip.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static void iiv()
	{
		Module1.iip();
	}

	/// <summary>
	/// Sets up the module's exit list only when iiu reports that the critical data exists. On that
	/// path it returns 1, and 0 otherwise.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int num = 0;
		if (Module1.iiu() == flag)
		{
			// AllocHGlobal memory is outside the garbage collector, so the block stays at one
			// address until it is freed with FreeHGlobal. fdq and fdu both get the encoded start,
			// the same value for an empty list, and fdr becomes 32 entries (256 bytes divided by 8
			// bytes per function pointer).
			System.IntPtr intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
			fdq = (delegate*<void>*)Module1.EncodePointer(intPtr.ToPointer());
			fdu = fdq;
			fdr = 32uL;
			num = 1;
		}
		return num;
	}

	/// <summary>
	/// Same setup for the app-domain list using the __onexit*_app_domain fields, but it returns 1
	/// even when iiu reports no critical data and nothing is allocated.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		if (Module1.iiu() == flag)
		{
			System.IntPtr intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)Module1.EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	/// <summary>
	/// Widens count from int to ulong and forwards to the overload that takes a ulong count,
	/// passing the pointer, element size and destructor unchanged.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal unsafe static void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
	{
		Module1.__ehvec_dtor(ptr, size, (ulong)count, destructor);
	}

	/// <summary>
	/// Returns the ModuleHandle of the module that defines ThisModule, the scope in which iiy
	/// resolves method tokens.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static System.ModuleHandle iix()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Resolves a method metadata token to a callable function pointer. The token arrives in the
	/// pointer's bits and is narrowed to int, resolved to a method handle in this module, and that
	/// method's entry point is returned. A token that names no method in this module makes
	/// ResolveMethodHandle throw.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static delegate*<void*> iiy(delegate*<void*> methodToken)
	{
		System.IntPtr functionPointer = System.IntPtr.Zero;
		System.RuntimeMethodHandle runtimeMethodHandle = default(System.RuntimeMethodHandle);
		System.ModuleHandle moduleHandle = Module1.iix();
		runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(long)methodToken);
		functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
