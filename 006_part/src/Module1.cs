/*
 * Static helpers that keep managed objects inside native-layout structs, back string and AddInInfo
 * vector storage, and run the module's load and unload bookkeeping. A managed object is held as a
 * GCHandle stored in a struct's first 8 bytes: an Init call allocates the handle, Set and Assign
 * calls change its target, and a Free call releases it and zeroes the slot, so each Init needs
 * exactly one matching Free. Buffer helpers size allocations by element width (72 bytes per
 * AddInInfo, 2 per char) and choose between baw and @new at a 4096-byte threshold. The lock
 * routines reference-count one shared lock object, and _initatexit_m, _initatexit_app_domain,
 * InitializeLanguageSupport, DomainUnload and Cleanup drive load and unload around the counter
 * arr, calling biz when it falls to zero. The overflow-checked arithmetic helpers return 0 on
 * success, or a fixed negative HRESULT on overflow without writing the result.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using AddIn;
using ATL;
using ATL.ATLImplementationDetails;
using b;
using m;
using msclr.interop;
using msclr.interop.details;
using std;

internal partial class Module1
{
	/// <summary>
	/// End of the app-domain exit table; _initatexit_app_domain sets it to the same encoded value
	/// as __onexitbegin_app_domain, so begin equal to end means the table holds no entries yet.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value that GetLockHandle converts back to a GCHandle; null means there is no
	/// handle, and SetLockObject sets it to null before it calls bhk.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* lockHandle;

	/// <summary>
	/// Number of AddLockRef calls not yet matched by RemoveLockRef; it is reset to 0 only when
	/// AddLockRef finds no lock object, and bhm runs when RemoveLockRef brings it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// Capacity of the app-domain exit table in entries: 32, which is the 256 allocated bytes
	/// divided by 8-byte function pointers.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Start of the app-domain exit table, stored after passing through EncodePointer, so it has to
	/// go through DecodePointer before it can be used as an address.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// DomainUnload switches this from 0 to 1 with Interlocked.Exchange, so only the first unload
	/// notification in a domain runs the teardown; ResetUnloadStarted sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadStarted;

	/// <summary>
	/// Set back to Progress.Unknown by ResetNativeProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress nativeProgress;

	/// <summary>
	/// Set back to Progress.Unknown by ResetVtablesProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress vtablesProgress;

	/// <summary>
	/// DomainUnload does nothing while this is 0; ResetModuleInitialized sets it to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int moduleInitialized;

	/// <summary>
	/// Cleared to false by ResetModuleEntered.
	/// </summary>
	[FixedAddressValueType]
	internal static bool moduleEntered;

	/// <summary>
	/// Set back to Progress.Unknown by ResetPerProcessProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress perProcessProgress;

	/// <summary>
	/// Set back to Progress.Unknown by ResetPerAppDomainProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress perAppDomainProgress;

	/// <summary>
	/// Win32 counterpart of EncodePointer; it turns an encoded value, such as the stored exit-table
	/// pointers, back into a usable address.
	/// </summary>
	[CompilerGenerated]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "DecodePointer", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Both _initatexit functions pass the freshly allocated table address through this call, so
	/// the static fields never hold the plain address.
	/// </summary>
	[CompilerGenerated]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "EncodePointer", ExactSpelling = false, PreserveSig = true, SetLastError = false)]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	/// <summary>
	/// MoveChars calls this with a byte count; memmove allows the source and destination ranges to
	/// overlap.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void* bjl(ulong p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe cx* bjm(cx* p0, cx* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe cx* bjm(cx* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int DeregisterEventSource(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ReportEventW(void* p0, ushort p1, ushort p2, uint p3, void* p4, ushort p5, uint p6, char** p7, void* p8);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* bjn(fh* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* RegisterEventSourceW(char* p0, char* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetLastError();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void bjo(cx* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void bjp(void* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void bjq(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* @new(ulong p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void __ExceptionPtrDestroy(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void bjp(void* p0, ulong p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, ulong p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe cx* bjr(cx* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe IAtlStringMgr* AfxGetStringManager();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe fh* bjs(fh* p0, IAtlStringMgr* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void bjt(fh* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int bju(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CAtlComModule* bjv(CAtlComModule* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void bjw(CAtlComModule* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void bjx(CAtlComModule* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe cx* bjm(cx* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* GetProcessHeap();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int UnregisterClassW(char* p0, HINSTANCE__* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int HeapDestroy(void* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* HeapAlloc(void* p0, uint p1, ulong p2);

	/// <summary>
	/// RaiseNativeException calls this with zero arguments and a null argument array.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void RaiseException(uint p0, uint p1, uint p2, ulong* p3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void AfxThrowMemoryException();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* HeapReAlloc(void* p0, uint p1, void* p2, ulong p3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint SysStringByteLen(char* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void AfxThrowOleException(int p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* SysAllocStringByteLen(sbyte* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong HeapSize(void* p0, uint p1, void* p2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int HeapFree(void* p0, uint p1, void* p2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_wait(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_notify();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_unlock();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void _Init_thread_lock();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void** __current_exception_context();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void** __current_exception();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _cexit();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void Sleep(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// Returns long.MaxValue, which is the same upper bound on character counts that AllocateChars,
	/// CharBytes and AllocatorMaxChars use.
	/// </summary>
	internal static long MaxLongValue()
	{
		return long.MaxValue;
	}

	/// <summary>
	/// Passes h to __ExceptionPtrDestroy, which releases whatever exception h refers to.
	/// </summary>
	internal unsafe static void DestroyExceptionPtr(exception_ptr* h)
	{
		__ExceptionPtrDestroy(h);
	}

	/// <summary>
	/// Copies _Rhs into h through __ExceptionPtrCopy and returns h, so the result can be used as
	/// the value of an assignment.
	/// </summary>
	[SpecialName]
	internal unsafe static exception_ptr* AssignExceptionPtr(exception_ptr* h, exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(h, _Rhs);
		return h;
	}

	internal unsafe static void* AllocateBytes(ulong _Bytes)
	{
		return @new(_Bytes);
	}

	/// <summary>
	/// The _Container_base0, _Iterator_base0 and fake-proxy hooks below have empty bodies, so
	/// calling them changes no state.
	/// </summary>
	internal unsafe static void ReleaseContainer(_Container_base0* h)
	{
	}

	internal unsafe static void SwapContainer(_Container_base0* h, _Container_base0* A_0)
	{
	}

	internal unsafe static void AllocProxy(_Container_base0* h, _Fake_allocator* A_0)
	{
	}

	internal unsafe static void AdoptIterator(_Iterator_base0* h, void* A_0)
	{
	}

	/// <summary>
	/// Copies the iterator's single 8-byte field, which is the whole of its state.
	/// </summary>
	internal unsafe static _Iterator_base12* AssignIterator(_Iterator_base12* h, _Iterator_base12* _Right)
	{
		*(long*)h = *(long*)_Right;
		return h;
	}

	/// <summary>
	/// Returns h unchanged and allocates no proxy object.
	/// </summary>
	internal unsafe static _Fake_proxy_ptr_impl* CreateFakeProxy(_Fake_proxy_ptr_impl* h, _Fake_allocator* A_0, _Container_base0* A_1)
	{
		return h;
	}

	internal unsafe static void ReleaseFakeProxy(_Fake_proxy_ptr_impl* h)
	{
	}

	/// <summary>
	/// Inverse of ObjectsEqual: returns 1 when ObjectsEqual returns 0, and 0 otherwise.
	/// </summary>
	internal unsafe static int ObjectsNotEqual(CMObject* h, CMObject* r)
	{
		return (ObjectsEqual(h, r) == 0) ? 1 : 0;
	}

	/// <summary>
	/// Calls InitObject, which allocates a new GCHandle in h for o's target. AssignObject, by
	/// contrast, changes the target of the handle h already holds.
	/// </summary>
	[SpecialName]
	internal unsafe static CMException* AssignException(CMException* h, CMException* o)
	{
		InitObject((CMObject*)h, (CMObject*)o);
		return h;
	}

	/// <summary>
	/// Frees the GCHandle stored in h's first 8 bytes and zeroes that slot.
	/// </summary>
	internal unsafe static void ReleaseObject(CMObject* h)
	{
		FreeObjectHandle((de*)h);
	}

	[SpecialName]
	internal unsafe static CMArgumentException* AssignArgumentException(CMArgumentException* h, CMArgumentException* o)
	{
		// Same pattern as AssignException: h receives a new handle to o's target.
		InitObject((CMObject*)h, (CMObject*)o);
		return h;
	}

	internal unsafe static void ReleaseException(CMException* h)
	{
		FreeObjectHandle((de*)h);
	}

	/// <summary>
	/// Reads ainfo's leading bytes as a br and compares them with the br pointer stored by
	/// InitNameMatcher; the result is true only when awu returns 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NameMatches(AddIn.v.__l13.bt* h, AddInInfo* ainfo)
	{
		return (byte)((awu((br*)ainfo, *(br**)h) == 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Stores n without copying it, so the string n points to must stay valid for as long as
	/// NameMatches is called on h.
	/// </summary>
	internal unsafe static AddIn.v.__l13.bt* InitNameMatcher(AddIn.v.__l13.bt* h, br* n)
	{
		*(br**)h = n;
		return h;
	}

	/// <summary>
	/// Iterators are a single AddInInfo pointer, so two iterators differ exactly when their 8-byte
	/// values differ.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorsDiffer(bu* h, bu* _Right)
	{
		return *(long*)h != *(long*)_Right;
	}

	internal unsafe static AddInInfo* DereferenceIterator(bu* h)
	{
		return *(AddInInfo**)h;
	}

	/// <summary>
	/// Copies the vector's first 8-byte field into the iterator n and returns n.
	/// </summary>
	internal unsafe static bu* GetBegin(cy* h, bu* n)
	{
		*(long*)n = *(long*)h;
		return n;
	}

	internal unsafe static void PushBack(cy* h, AddInInfo* _Val)
	{
		awj(h, _Val);
	}

	internal unsafe static void DestroyVector(cy* h)
	{
		axg(h);
	}

	/// <summary>
	/// The first 8 bytes of cz hold a GCHandle made by CreateMarshalContextHandle. The handle's
	/// target is cast back to marshal_context, so this must not be called after FreeMarshalContext.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static marshal_context GetMarshalContext(cz* h)
	{
		IntPtr intPtr = new IntPtr(*(long*)h);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (marshal_context)gCHandle.Target;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot. A later GetMarshalContext on the same cz would then
	/// build its GCHandle from 0.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeMarshalContext(cz* h)
	{
		IntPtr intPtr = new IntPtr(*(long*)h);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long*)h = 0L;
	}

	/// <summary>
	/// Allocates a normal GCHandle that roots t and stores its raw value in h, so t stays reachable
	/// until FreeMarshalContext.
	/// </summary>
	internal unsafe static cz* CreateMarshalContextHandle(cz* h, marshal_context t)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(t);
		*(void**)h = value.ToPointer();
		return h;
	}

	/// <summary>
	/// Returns the held pointer and zeroes the slot, which hands ownership of the buffer to the
	/// caller; a following FreeBuffer then passes null to bjp.
	/// </summary>
	internal unsafe static sbyte* ReleaseBuffer(da* h)
	{
		long num = *(long*)h;
		*(long*)h = 0L;
		return (sbyte*)num;
	}

	internal unsafe static sbyte* GetBuffer(da* h)
	{
		return *(sbyte**)h;
	}

	/// <summary>
	/// Passes the held pointer to bjp but leaves the slot unchanged, unlike ReleaseBuffer.
	/// </summary>
	internal unsafe static void FreeBuffer(da* h)
	{
		bjp(*(void**)h);
	}

	/// <summary>
	/// Stores the result of bjl(_size) in the slot, overwriting any pointer that was already there.
	/// </summary>
	internal unsafe static da* AllocateBuffer(da* h, ulong _size)
	{
		*(void**)h = bjl(_size);
		return h;
	}

	/// <summary>
	/// Frees the GCHandle that InitHandle allocated and zeroes the slot. Every CMObject,
	/// CMException and CMArgumentException release ends here.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeObjectHandle(de* h)
	{
		IntPtr intPtr = new IntPtr(*(long*)h);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long*)h = 0L;
	}

	internal unsafe static void ReleaseStringAllocator(dh* h)
	{
	}

	internal unsafe static void ReleaseStringValue(dl* h)
	{
	}

	/// <summary>
	/// True when both iterators hold the same AddInInfo address.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorsEqual(bu* h, bu* _Right)
	{
		return (byte)((*(long*)h == *(long*)_Right) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Stores only the element pointer; _Pvector is ignored because the iterator keeps no reference
	/// to its container.
	/// </summary>
	internal unsafe static bu* InitIterator(bu* h, AddInInfo* _Parg, _Container_base0* _Pvector)
	{
		*(AddInInfo**)h = _Parg;
		return h;
	}

	/// <summary>
	/// The allocator is reached by reinterpreting the vector's own address, so the allocator lives
	/// at offset 0 and takes up no separate storage.
	/// </summary>
	internal unsafe static dn* GetVectorAllocator(cy* h)
	{
		return (dn*)h;
	}

	internal unsafe static void DestroyRange(cy* h, AddInInfo* A_0, AddInInfo* A_1)
	{
	}

	internal unsafe static dp* GetStringAllocator(br* h)
	{
		return (dp*)h;
	}

	internal unsafe static dp* GetStringAllocatorConst(br* h)
	{
		return (dp*)h;
	}

	internal unsafe static void ReleaseStringBuffer(dl._Bxty* h)
	{
	}

	internal unsafe static void CheckIteratorsCompatible(bu* h, bu* _Right)
	{
	}

	internal unsafe static dn* GetAllocatorFromPair(dr* h)
	{
		return (dn*)h;
	}

	/// <summary>
	/// Returns a pointer to the larger value, with ties going to _Left; for example, values 5 and 5
	/// return _Left, and values 3 and 7 return _Right.
	/// </summary>
	internal unsafe static ulong* MaxOf(ulong* _Left, ulong* _Right)
	{
		ulong* result;
		if (*_Left >= *_Right)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	internal unsafe static dp* GetStringValueAllocator(dh* h)
	{
		return (dp*)h;
	}

	internal unsafe static dp* GetStringValueAllocatorConst(dh* h)
	{
		return (dp*)h;
	}

	internal unsafe static void CheckStringsCompatible(br* h, br* _Right)
	{
	}

	/// <summary>
	/// Copies one 16-bit code unit.
	/// </summary>
	internal unsafe static void AssignChar(char* _Left, char* _Right)
	{
		*(ushort*)_Left = *(ushort*)_Right;
	}

	/// <summary>
	/// _Count is in characters and memmove takes bytes, so 3 characters move 6 bytes.
	/// </summary>
	internal unsafe static char* MoveChars(char* _First1, char* _First2, ulong _Count)
	{
		memmove(_First1, _First2, _Count * 2);
		return _First1;
	}

	internal unsafe static AddInInfo* UnwrapIterator(bu* _It)
	{
		return *(AddInInfo**)_It;
	}

	internal unsafe static AddInInfo* UnwrapIteratorConst(bu* _It)
	{
		return *(AddInInfo**)_It;
	}

	internal unsafe static ed* ForwardPair(ed* _Val)
	{
		return _Val;
	}

	internal unsafe static AddInInfo* ForwardInfo(AddInInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static AddInInfo* ToAddress(AddInInfo* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void ConstructInfo(dn* __unnamed000, AddInInfo* _Ptr, AddInInfo* h)
	{
		awa(_Ptr, h);
	}

	internal unsafe static dn* ForwardAllocator(dn* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns the old pointer in *_Val and stores *_New_val in its place.
	/// </summary>
	internal unsafe static AddInInfo* ExchangePointer(AddInInfo** _Val, void** _New_val)
	{
		AddInInfo* result = *_Val;
		*(void**)_Val = *_New_val;
		return result;
	}

	internal unsafe static br* ForwardString(br* _Val)
	{
		return _Val;
	}

	internal unsafe static void PropagateAllocator(dp* _Left, dp* _Right)
	{
	}

	internal unsafe static dp* ForwardStringAllocator(dp* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyPointer(char** _Obj)
	{
	}

	/// <summary>
	/// Copies the 8-byte pointer value from h into _Obj.
	/// </summary>
	internal unsafe static void ConstructPointer(char** _Obj, char** h)
	{
		*(long*)_Obj = *(long*)h;
	}

	internal unsafe static char* UnfancyPointer(char* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static dl* ToStringValueAddress(dl* _Val)
	{
		return _Val;
	}

	internal unsafe static dl* ForwardStringValue(dl* _Val)
	{
		return _Val;
	}

	[SpecialName]
	internal unsafe static dn* InitVectorAllocator(dn* h, dn* A_0)
	{
		return h;
	}

	[SpecialName]
	internal unsafe static dp* InitStringAllocator(dp* h, dp* A_0)
	{
		return h;
	}

	[SpecialName]
	internal unsafe static dq* InitPairAllocator(dq* h, dq* A_0)
	{
		return h;
	}

	internal unsafe static AddInInfo* GetIteratorPointer(bu* h)
	{
		return *(AddInInfo**)h;
	}

	/// <summary>
	/// 256204778801521550 is ulong.MaxValue divided by 72, rounded down, so the largest count times
	/// the 72-byte element size still fits in a ulong.
	/// </summary>
	internal unsafe static ulong VectorMaxSize(cy* h)
	{
		return 256204778801521550uL;
	}

	internal unsafe static AddInInfo* AllocateInfos(dn* h, ulong _Count)
	{
		if (_Count > 256204778801521550uL)
		{
			auk();
		}
		ulong num = _Count * 72;
		void* Where;
		if (num >= 4096)
		{
			Where = baw(num);
		}
		else if (num != 0L)
		{
			Where = @new(num);
		}
		else
		{
			Where = null;
		}
		return (AddInInfo*)Where;
	}

	internal unsafe static dn* InitVectorAllocator(dn* h)
	{
		return h;
	}

	/// <summary>
	/// Returns long.MaxValue minus 1.
	/// </summary>
	internal unsafe static ulong StringMaxSize(br* h)
	{
		return 9223372036854775806uL;
	}

	internal unsafe static char* AllocateChars(dp* h, ulong _Count)
	{
		if (_Count > long.MaxValue)
		{
			auk();
		}
		ulong num = _Count * 2;
		void* Where;
		if (num >= 4096)
		{
			Where = baw(num);
		}
		else if (num != 0L)
		{
			Where = @new(num);
		}
		else
		{
			Where = null;
		}
		return (char*)Where;
	}

	internal unsafe static dp* InitStringAllocator(dp* h)
	{
		return h;
	}

	internal unsafe static dn* GetVectorAllocatorConst(cy* h)
	{
		return (dn*)h;
	}

	internal unsafe static ulong AllocatorMaxInfos(dn* A_0)
	{
		return 256204778801521550uL;
	}

	/// <summary>
	/// Zeroes the first 8 bytes of the buffer union and returns h.
	/// </summary>
	internal unsafe static dl._Bxty* InitStringBuffer(dl._Bxty* h)
	{
		*(long*)h = 0L;
		return h;
	}

	internal unsafe static dp* CopyStringAllocator(dp* h, dp* _Al)
	{
		return h;
	}

	internal unsafe static ulong AllocatorMaxChars(dp* A_0)
	{
		return long.MaxValue;
	}

	internal unsafe static dn* GetAllocatorFromPairConst(dr* h)
	{
		return (dn*)h;
	}

	internal unsafe static void VerifyRange(bu* _First, bu* _Last)
	{
	}

	/// <summary>
	/// Writes the raw pointer stored at _UIt into the iterator.
	/// </summary>
	internal unsafe static void SeekIterator(bu* _It, AddInInfo** _UIt)
	{
		*(long*)_It = *(long*)_UIt;
	}

	internal unsafe static void* ToVoidPointer(AddInInfo* _It)
	{
		return _It;
	}

	internal unsafe static AddInInfo* DereferenceInfoPointer(AddInInfo** _It)
	{
		return *_It;
	}

	internal unsafe static dn* ForwardVectorAllocator(dn* _Arg)
	{
		return _Arg;
	}

	internal unsafe static AddInInfo** ForwardInfoPointer(AddInInfo** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns a pointer to the smaller value, with ties going to _Left; for example, values 4 and
	/// 9 return _Left, and values 9 and 4 return _Right.
	/// </summary>
	internal unsafe static ulong* MinOf(ulong* _Left, ulong* _Right)
	{
		ulong* result;
		if (*_Right >= *_Left)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	internal unsafe static dp* ForwardCharAllocator(dp* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ConstructCharPointer(char** _Obj, char** h)
	{
		*(long*)_Obj = *(long*)h;
	}

	internal unsafe static char** AddressOfCharPointer(char** _Val)
	{
		return _Val;
	}

	internal unsafe static void* CharPointerToVoid(char** _It)
	{
		return _It;
	}

	internal unsafe static char** ForwardCharPointer(char** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same limit and 72-byte element size as AllocateInfos, but returns the byte count without
	/// allocating.
	/// </summary>
	internal static ulong InfoBytes(ulong _Count)
	{
		if (_Count > 256204778801521550L)
		{
			auk();
		}
		return _Count * 72;
	}

	internal unsafe static void* AllocateAligned(ulong _Bytes)
	{
		if (_Bytes < 4096)
		{
			if (_Bytes != 0L)
			{
				return @new(_Bytes);
			}
			return null;
		}
		return baw(_Bytes);
	}

	/// <summary>
	/// Character-to-byte conversion with the same long.MaxValue guard as AllocateChars: 10
	/// characters give 20 bytes.
	/// </summary>
	internal static ulong CharBytes(ulong _Count)
	{
		if (_Count > long.MaxValue)
		{
			auk();
		}
		return _Count * 2;
	}

	internal unsafe static void SetIterator(bu* h, AddInInfo* _It)
	{
		*(AddInInfo**)h = _It;
	}

	internal unsafe static AddInInfo** ForwardInfoPointerRef(AddInInfo** _Arg)
	{
		return _Arg;
	}

	internal unsafe static AddInInfo* ForwardInfoArg(AddInInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static char** ForwardCharPointerRef(char** _Arg)
	{
		return _Arg;
	}

	internal unsafe static AddInInfo* InfoAddress(AddInInfo* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static AddInInfo* MoveInfo(AddInInfo* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Builds the element at _Ptr from h through crd, whereas ConstructInfo uses awa.
	/// </summary>
	internal unsafe static void MoveConstructInfo(dn* __unnamed000, AddInInfo* _Ptr, AddInInfo* h)
	{
		crd(_Ptr, h);
	}

	/// <summary>
	/// Placement form: returns _Where unchanged, allocates nothing and ignores _Size.
	/// </summary>
	internal unsafe static void* @new(ulong _Size, void* _Where)
	{
		return _Where;
	}

	internal unsafe static void delete(void* A_0, void* A_1, __clr_placement_new_t A_2)
	{
	}

	internal unsafe static void* @new(ulong __unnamed000, void* _Where, __clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// Every typed getter below reads the GCHandle in the first 8 bytes through GetHandleTarget.
	/// The casts in the Exception variants throw InvalidCastException if the target has another
	/// type.
	/// </summary>
	internal unsafe static object GetObject(CMObject* h)
	{
		return GetHandleTarget((de*)h);
	}

	internal unsafe static object GetObjectConst(CMObject* h)
	{
		return GetHandleTarget((de*)h);
	}

	internal unsafe static Exception GetException(CMException* h)
	{
		return (Exception)GetHandleTarget((de*)h);
	}

	internal unsafe static Exception GetExceptionConst(CMException* h)
	{
		return (Exception)GetHandleTarget((de*)h);
	}

	internal unsafe static ArgumentException GetArgumentException(CMArgumentException* h)
	{
		return (ArgumentException)GetHandleTarget((de*)h);
	}

	internal unsafe static ArgumentException GetArgumentExceptionConst(CMArgumentException* h)
	{
		return (ArgumentException)GetHandleTarget((de*)h);
	}

	internal unsafe static CMObject* InitObject(CMObject* h)
	{
		InitHandle((de*)h);
		return h;
	}

	[SpecialName]
	internal unsafe static CMObject* InitObject(CMObject* h, CMObject* o)
	{
		InitHandle((de*)h, (de*)o);
		return h;
	}

	/// <summary>
	/// Changes the target of h's existing handle to r's target; no handle is allocated or freed,
	/// and r keeps its own handle.
	/// </summary>
	internal unsafe static CMObject* AssignObject(CMObject* h, CMObject* r)
	{
		object target = GetHandleTarget((de*)r);
		IntPtr intPtr = new IntPtr(*(long*)h);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = target;
		return h;
	}

	/// <summary>
	/// Calls Equals on h's target, so a null target in h throws NullReferenceException, while a
	/// null target in r just compares unequal.
	/// </summary>
	internal unsafe static int ObjectsEqual(CMObject* h, CMObject* r)
	{
		object obj = GetHandleTarget((de*)r);
		return GetHandleTarget((de*)h).Equals(obj) ? 1 : 0;
	}

	/// <summary>
	/// Returns 1 when the handle's target is null, which is the state InitObject(h) leaves it in.
	/// </summary>
	internal unsafe static int IsNullObject(CMObject* h)
	{
		return (GetHandleTarget((de*)h) == null) ? 1 : 0;
	}

	/// <summary>
	/// Rebuilds the GCHandle from the first 8 bytes of h and reads its target. The slot must hold a
	/// handle that has not been freed.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static object GetHandleTarget(de* h)
	{
		IntPtr intPtr = new IntPtr(*(long*)h);
		GCHandle gCHandle = (GCHandle)intPtr;
		return gCHandle.Target;
	}

	/// <summary>
	/// Same retargeting as AssignObject, without the CMObject cast.
	/// </summary>
	internal unsafe static de* AssignHandle(de* h, de* r)
	{
		object target = GetHandleTarget(r);
		IntPtr intPtr = new IntPtr(*(long*)h);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = target;
		return h;
	}

	/// <summary>
	/// Allocates a separate handle to r's target, so freeing either handle later leaves the other
	/// one valid.
	/// </summary>
	[SpecialName]
	internal unsafe static de* InitHandle(de* h, de* r)
	{
		IntPtr intPtr = new IntPtr(*(long*)r);
		GCHandle gCHandle = (GCHandle)intPtr;
		IntPtr value = (IntPtr)GCHandle.Alloc(gCHandle.Target);
		*(void**)h = value.ToPointer();
		return h;
	}

	/// <summary>
	/// Allocates a handle with a null target, so a freshly built object reads as null until Assign
	/// or Set gives it a target.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static de* InitHandle(de* h)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(void**)h = value.ToPointer();
		return h;
	}

	internal unsafe static IAtlStringMgr* GetStringManager()
	{
		return AfxGetStringManager();
	}

	internal unsafe static void* @new(ulong __unnamed000, void* _Where, k.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// Values that are 0 or negative as signed integers pass through unchanged. Positive codes keep
	/// their low 16 bits and gain 0x80070000, so 5 becomes 0x80070005.
	/// </summary>
	internal static int HRESULT_FROM_WIN32(uint x)
	{
		uint result;
		if ((int)x <= 0)
		{
			result = x;
		}
		else
		{
			result = (x & 0xFFFFu) | 0x80070000u;
		}
		return (int)result;
	}

	/// <summary>
	/// The product is formed in 64 bits, so overflow can be detected: 65536 times 65536 is 2^32,
	/// which exceeds uint.MaxValue, so the call fails and piResult is left unwritten.
	/// </summary>
	internal unsafe static int MultiplyUInt32(uint* piResult, uint iLeft, uint iRight)
	{
		ulong num = (ulong)iLeft * (ulong)iRight;
		if (num > uint.MaxValue)
		{
			return -2147024362;
		}
		*piResult = (uint)num;
		return 0;
	}

	/// <summary>
	/// Raises a structured exception with the given code and flags, and no extra arguments.
	/// </summary>
	internal unsafe static void RaiseNativeException(uint dwExceptionCode, uint dwExceptionFlags)
	{
		RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
	}

	/// <summary>
	/// One specific HRESULT is sent to AfxThrowMemoryException; every other value goes to
	/// AfxThrowOleException.
	/// </summary>
	internal static void ThrowHResult(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	internal unsafe static void DestroyCriticalSectionWrapper(CComCriticalSection* h)
	{
	}

	/// <summary>
	/// A zero result from bju counts as failure. The thread's last error is then mapped the same
	/// way HRESULT_FROM_WIN32 maps it, and 0 means success.
	/// </summary>
	internal unsafe static int InitCriticalSection(CComCriticalSection* h)
	{
		int result = 0;
		if (bju((_RTL_CRITICAL_SECTION*)h, 0u, 0u) == 0)
		{
			uint x = GetLastError();
			uint num;
			if ((int)x <= 0)
			{
				num = x;
			}
			else
			{
				num = (x & 0xFFFFu) | 0x80070000u;
			}
			result = (int)num;
		}
		return result;
	}

	/// <summary>
	/// Deletes the critical section and always reports success.
	/// </summary>
	internal unsafe static int TermCriticalSection(CComCriticalSection* h)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)h);
		return 0;
	}

	/// <summary>
	/// A null BSTR yields null. Otherwise a new BSTR is allocated with the source's byte length, so
	/// any embedded content is copied in full.
	/// </summary>
	internal unsafe static char* CopyBstr(CComBSTR* h)
	{
		char* bstr = *(char**)h;
		if (bstr == null)
		{
			return null;
		}
		return SysAllocStringByteLen((sbyte*)bstr, SysStringByteLen(bstr));
	}

	/// <summary>
	/// True when the BSTR pointer held in the first 8 bytes is null.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBstrNull(CComBSTR* h)
	{
		return (byte)((*(long*)h == 0L) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Treats the CComVariant as a tagVARIANT and returns VariantCopy's HRESULT unchanged.
	/// </summary>
	internal unsafe static int CopyVariant(CComVariant* h, tagVARIANT* pSrc)
	{
		return VariantCopy((tagVARIANT*)h, pSrc);
	}

	internal unsafe static void InitNilStringData(CNilStringData* h, IAtlStringMgr* pMgr)
	{
		*(IAtlStringMgr**)h = pMgr;
	}

	/// <summary>
	/// Copies the single 8-byte value the time span holds.
	/// </summary>
	[SpecialName]
	internal unsafe static CFileTimeSpan* AssignTimeSpan(CFileTimeSpan* h, CFileTimeSpan* span)
	{
		*(long*)h = *(long*)span;
		return h;
	}

	internal static int _AfxInitManaged()
	{
		return 0;
	}

	/// <summary>
	/// Copies nothing; returns h as it was.
	/// </summary>
	[SpecialName]
	internal unsafe static CDumpContext* AssignDumpContext(CDumpContext* h, CDumpContext* dcSrc)
	{
		return h;
	}

	/// <summary>
	/// Moves the raw handle from h to n and sets h to null, so only n owns it afterwards. Any value
	/// n held before is overwritten.
	/// </summary>
	[SpecialName]
	internal unsafe static CHandle* MoveHandle(CHandle* n, CHandle* h)
	{
		void* num = *(void**)h;
		*(void**)h = null;
		*(void**)n = num;
		return n;
	}

	/// <summary>
	/// Overwrites n's stored handle without closing the previous one.
	/// </summary>
	internal unsafe static void AttachHandle(CHandle* n, void* h)
	{
		*(void**)n = h;
	}

	/// <summary>
	/// Returns the held handle and sets the slot to null, giving the caller ownership.
	/// </summary>
	internal unsafe static void* DetachHandle(CHandle* h)
	{
		void* num = *(void**)h;
		*(void**)h = null;
		return num;
	}

	internal unsafe static CAtlReleaseManagedClassFactories* InitReleaseFactories(CAtlReleaseManagedClassFactories* h)
	{
		return h;
	}

	/// <summary>
	/// Registers bev with _atexit_m, which records it in the exit list that _initatexit_m set up.
	/// </summary>
	internal unsafe static void RegisterReleaseFactories()
	{
		_atexit_m(&bev);
	}

	internal unsafe static IAtlStringMgr* AsStringManager(CAtlStringMgr* h)
	{
		return (IAtlStringMgr*)h;
	}

	/// <summary>
	/// Runs bfd and returns h; InitStringManager runs the same call without an instance.
	/// </summary>
	internal unsafe static CAtlStringMgrStaticInitializer* InitStringManagerStatic(CAtlStringMgrStaticInitializer* h)
	{
		bfd();
		return h;
	}

	internal unsafe static void* StringManagerInitializerAddress(CAtlStringMgrStaticInitializer* h)
	{
		return h;
	}

	internal unsafe static void InitStringManager()
	{
		bfd();
	}

	/// <summary>
	/// Checks headroom before adding: with tLeft equal to ulong.MaxValue minus 1 and tRight equal
	/// to 2, the headroom is 1, which is less than 2, so the call fails and ptResult is left
	/// unwritten.
	/// </summary>
	internal unsafe static int AddUInt64(ulong* ptResult, ulong tLeft, ulong tRight)
	{
		if (ulong.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*(long*)ptResult = (long)(tLeft + tRight);
		return 0;
	}

	/// <summary>
	/// This overload and the ones after it accept a category name and return h unchanged; the name
	/// is not stored.
	/// </summary>
	internal unsafe static jc* InitTraceCategory(jc* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static je* InitTraceCategory(je* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static jg* InitTraceCategory(jg* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static ji* InitTraceCategory(ji* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static jk* InitTraceCategory(jk* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static jm* InitTraceCategory(jm* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static jo* InitTraceCategory(jo* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static jq* InitTraceCategory(jq* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static js* InitTraceCategory(js* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static ju* InitTraceCategory(ju* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static jw* InitTraceCategory(jw* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static jy* InitTraceCategory(jy* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static ka* InitTraceCategory(ka* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static kc* InitTraceCategory(kc* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static ke* InitTraceCategory(ke* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static kg* InitTraceCategory(kg* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static ki* InitTraceCategory(ki* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static kk* InitTraceCategory(kk* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static km* InitTraceCategory(km* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static ko* InitTraceCategory(ko* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static kq* InitTraceCategory(kq* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static ks* InitTraceCategory(ks* h, char* pszCategoryName)
	{
		return h;
	}

	internal unsafe static ku* InitTraceCategory(ku* h, char* pszCategoryName)
	{
		return h;
	}

	/// <summary>
	/// A zero tLeft returns 0 early, which also avoids dividing by zero in the overflow test.
	/// Otherwise ulong.MaxValue divided by tLeft is the largest tRight that fits: 2^32 times 2^32
	/// fails, and 2^32 times (2^32 minus 1) succeeds.
	/// </summary>
	internal unsafe static int MultiplyUInt64(ulong* ptResult, ulong tLeft, ulong tRight)
	{
		if (tLeft == 0L)
		{
			*(long*)ptResult = 0L;
			return 0;
		}
		if (ulong.MaxValue / tLeft < tRight)
		{
			return -2147024362;
		}
		*(long*)ptResult = (long)(tLeft * tRight);
		return 0;
	}

	/// <summary>
	/// Fails when tRight exceeds the room left below int.MaxValue: int.MaxValue minus 1 plus 2
	/// fails.
	/// </summary>
	internal unsafe static int AddInt32(int* ptResult, int tLeft, int tRight)
	{
		if (int.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*(int*)ptResult = tLeft + tRight;
		return 0;
	}

	/// <summary>
	/// Hands the string header to bfu.
	/// </summary>
	internal unsafe static void ReleaseStringHeader(iq* h)
	{
		bfu(h);
	}

	/// <summary>
	/// Rounds n up to a multiple of nAlign, which must be a power of two for the mask to be
	/// correct: n equal to 10 with nAlign equal to 8 gives (10 + 7) &amp; ~7, which is 16.
	/// </summary>
	internal static int AlignUp(int n, uint nAlign)
	{
		return (int)((long)(n + nAlign - 1) & (long)(~(nAlign - 1)));
	}

	/// <summary>
	/// Same headroom test as AddUInt64, on 32-bit values.
	/// </summary>
	internal unsafe static int AddUInt32(uint* ptResult, uint tLeft, uint tRight)
	{
		if (uint.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*ptResult = (uint)(tLeft + tRight);
		return 0;
	}

	/// <summary>
	/// Returns the boxed GCHandle rebuilt from lockHandle, or null when no handle is stored.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ValueType GetLockHandle()
	{
		if (lockHandle != null)
		{
			IntPtr ptr = new IntPtr(lockHandle);
			return (ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(ptr);
		}
		return null;
	}

	/// <summary>
	/// Clears lockHandle first and then passes the new lock object to bhk.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void SetLockObject(object value)
	{
		lockHandle = null;
		bhk(value);
	}

	/// <summary>
	/// True when bhl returns a lock object.
	/// </summary>
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool IsLockInitialized()
	{
		bool result = false;
		object obj = bhl();
		if (obj != null)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// The first reference creates the lock object and resets the count to 0 before incrementing,
	/// so the count starts at 1.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AddLockRef()
	{
		if (!IsLockInitialized())
		{
			SetLockObject(new object());
			lockRefCount = 0;
		}
		lockRefCount = lockRefCount + 1;
	}

	/// <summary>
	/// When the count reaches 0, bhm is called to let go of the lock.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void RemoveLockRef()
	{
		int num = lockRefCount - 1;
		lockRefCount = num;
		if (num == 0)
		{
			bhm();
		}
	}

	/// <summary>
	/// Monitor.Enter throws ArgumentNullException if bhl returns null; TryEnterLock checks for that
	/// case first.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EnterLock()
	{
		Monitor.Enter(bhl());
	}

	/// <summary>
	/// Must run on the thread that called EnterLock, or Monitor.Exit throws
	/// SynchronizationLockException.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(bhl());
	}

	/// <summary>
	/// Enters the lock only when a lock object exists, and reports whether it did.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Adds a reference, creating the lock if needed, and reports whether a lock object now exists.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitLock()
	{
		AddLockRef();
		return IsLockInitialized();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseLock()
	{
		RemoveLockRef();
	}

	/// <summary>
	/// Allocates 256 bytes of unmanaged memory, stores the address encoded in both aqd and aqh, and
	/// sets aqe to 32 entries. Returns 1 only when the lock is available and 0 otherwise.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (InitLock() == flag)
		{
			IntPtr intPtr = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
			aqd = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			aqh = aqd;
			aqe = 32uL;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Sets up the app-domain exit table the same way. It returns 1 even when InitLock reports no
	/// lock, in which case the table fields are left as they were.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		if (InitLock() == flag)
		{
			IntPtr intPtr = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	/// <summary>
	/// Widens the int count to ulong and calls the overload that takes a ulong count.
	/// </summary>
	[System.Runtime.ConstrainedExecution.ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
	{
		__ehvec_dtor(ptr, size, (ulong)count, destructor);
	}

	/// <summary>
	/// Wraps both the exception that stopped the load and the one raised while cleaning up, so
	/// neither is lost.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds the handler to ModuleUninitializer, which InitializeUninitializer uses to attach
	/// DomainUnload.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Reports false while the stored DllMain reason is 0 or 1, which are process detach and
	/// process attach under the Win32 convention, and true for higher values.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		uint num = __scrt_native_dllmain_reason;
		if (num <= 1)
		{
			return false;
		}
		return true;
	}

	[SecuritySafeCritical]
	[CompilerGenerated]
	internal unsafe static int KeepAliveCallback(void* cookie)
	{
		// The call only keeps a boxed constant alive; the callback's result is always 0.
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when bie() holds and arq is false, or when bif() holds, arw is false and the native
	/// startup state is 0; false otherwise.
	/// </summary>
	[CompilerGenerated]
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsNativeInit()
	{
		int result;
		if (bie() && !arq)
		{
			result = 1;
		}
		else if (bif() && !arw && __scrt_current_native_startup_state == 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDefaultDomainReady()
	{
		return aro;
	}

	internal static void ResetModuleInitialized()
	{
		moduleInitialized = 0;
	}

	internal static void ResetUnloadStarted()
	{
		unloadStarted = 0;
	}

	internal static void ResetModuleEntered()
	{
		moduleEntered = false;
	}

	internal static void ResetPerProcessProgress()
	{
		perProcessProgress = Progress.Unknown;
	}

	internal static void ResetNativeProgress()
	{
		nativeProgress = Progress.Unknown;
	}

	internal static void ResetPerAppDomainProgress()
	{
		perAppDomainProgress = Progress.Unknown;
	}

	internal static void ResetVtablesProgress()
	{
		vtablesProgress = Progress.Unknown;
	}

	/// <summary>
	/// The error message is set before bii runs, so if bii throws, InitializeLanguageSupport
	/// reports this text.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* h)
	{
		SetErrorMessage((sx*)h, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		bii();
	}

	/// <summary>
	/// Sets the error message before registering DomainUnload, so a failure during registration is
	/// reported with this text.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void InitializeUninitializer(LanguageSupport* h)
	{
		SetErrorMessage((sx*)h, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(DomainUnload);
	}

	[SecurityCritical]
	internal static void InvokeAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback and clears arq. If art is set, it also runs _cexit, resets the native
	/// startup state and clears art. Finally it clears arw and returns 0.
	/// </summary>
	[CompilerGenerated]
	[SecurityCritical]
	internal unsafe static int ExitCallback(void* cookie)
	{
		_exit_callback();
		arq = false;
		if (art)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			art = false;
		}
		arw = false;
		return 0;
	}

	/// <summary>
	/// Runs only when the module is initialized and this is the first unload notification. The app
	/// exit callback always runs, but biz runs only when decrementing arr reaches 0.
	/// </summary>
	[PrePrepareMethod]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void DomainUnload(object A_0, EventArgs A_1)
	{
		if (moduleInitialized != 0 && Interlocked.Exchange(ref unloadStarted, 1) == 0)
		{
			bool last = Interlocked.Decrement(ref arr) == 0;
			InvokeAppExitCallback();
			if (last)
			{
				biz();
			}
		}
	}

	/// <summary>
	/// Undoes the arr increment from a failed load. Anything thrown here is rethrown as a nested
	/// load exception together with innerException.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void Cleanup(LanguageSupport* h, Exception innerException)
	{
		try
		{
			bool num = Interlocked.Decrement(ref arr) == 0;
			InvokeAppExitCallback();
			if (num)
			{
				biz();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Gives the error-message slot a GCHandle with a null target, ready for SetErrorMessage.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static LanguageSupport* ConstructLanguageSupport(LanguageSupport* h)
	{
		InitErrorMessage((sx*)h);
		return h;
	}

	/// <summary>
	/// Frees the error-message handle; GetErrorMessage must not be called on h after this.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void DestroyLanguageSupport(LanguageSupport* h)
	{
		FreeErrorMessage((sx*)h);
	}

	/// <summary>
	/// Sets a general failure message, increments arr and calls biw. Any exception is converted
	/// into a ModuleLoadException that carries the latest message set on h.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void InitializeLanguageSupport(LanguageSupport* h)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		string errorMessage;
		try
		{
			SetErrorMessage((sx*)h, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// An empty try with the increment in its finally block keeps the increment and flag
			// from being split by an asynchronous abort, so flag is true exactly when arr was
			// incremented.
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref arr);
				flag = true;
			}
			// biw may replace the error message with a more specific one before it throws.
			biw(h);
		}
		catch (Exception ex)
		{
			// Cleanup decrements arr, so it must run only when the increment happened; otherwise
			// the count would drop below its real value.
			if (flag)
			{
				Cleanup(h, ex);
			}
			errorMessage = GetErrorMessage((sx*)h);
			ThrowModuleLoadException(errorMessage, ex);
		}
		catch
		{
			if (flag)
			{
				Cleanup(h, null);
			}
			errorMessage = GetErrorMessage((sx*)h);
			ThrowModuleLoadException(errorMessage, null);
		}
	}

	/// <summary>
	/// Reads the string target of the message handle; the result is null until SetErrorMessage has
	/// been called.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetErrorMessage(sx* h)
	{
		IntPtr intPtr = new IntPtr(*(long*)h);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// Changes the target of the existing handle, with no new allocation.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static sx* SetErrorMessage(sx* h, string t)
	{
		IntPtr intPtr = new IntPtr(*(long*)h);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return h;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeErrorMessage(sx* h)
	{
		IntPtr intPtr = new IntPtr(*(long*)h);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long*)h = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static sx* InitErrorMessage(sx* h)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(void**)h = value.ToPointer();
		return h;
	}

	/// <summary>
	/// Handle of the module that contains ThisModule, which ResolveMethodToken uses for its
	/// lookups.
	/// </summary>
	[DebuggerStepThrough]
	[CompilerGenerated]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Reinterprets the pointer value as a metadata method token, resolves it within this module,
	/// and returns the method's entry point as a function pointer.
	/// </summary>
	[CompilerGenerated]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static delegate*<void*> ResolveMethodToken(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
