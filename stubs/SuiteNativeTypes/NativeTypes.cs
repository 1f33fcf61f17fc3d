// Stand-in for the scheduling suite's native (C++) types that the Module1 exports of 002/011 take by pointer; each holds what the workers put in it.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The native structs hold a managed value through a GC handle, so a pointer to one can cross
/// the export while the value stays a managed object.
/// </summary>
public static class NativeValue
{
    public static object Get(IntPtr handle)
    {
        return handle == IntPtr.Zero ? null : GCHandle.FromIntPtr(handle).Target;
    }

    public static void Set(ref IntPtr handle, object value)
    {
        Free(ref handle);
        handle = GCHandle.ToIntPtr(GCHandle.Alloc(value));
    }

    public static void Free(ref IntPtr handle)
    {
        if (handle != IntPtr.Zero)
            GCHandle.FromIntPtr(handle).Free();
        handle = IntPtr.Zero;
    }
}

namespace ATL
{
    public struct CString
    {
        private IntPtr _value;
        public string Value { get { return (string)NativeValue.Get(_value); } set { NativeValue.Set(ref _value, value); } }
    }

    /// <summary>An OLE automation date, as the native COleDateTime holds it.</summary>
    public struct COleDateTime
    {
        public double m_dt;
        public int m_status;
    }
}

namespace std
{
    /// <summary>A native wide string (a file name in BlockDownloader).</summary>
    public struct FwHandle
    {
        private IntPtr _value;
        public string Value { get { return (string)NativeValue.Get(_value); } set { NativeValue.Set(ref _value, value); } }
        public void Free() { NativeValue.Free(ref _value); }
    }
}
public struct ProjectList { private IntPtr _value; public object Value { get { return NativeValue.Get(_value); } set { NativeValue.Set(ref _value, value); } } }
public struct UserList { private IntPtr _value; public object Value { get { return NativeValue.Get(_value); } set { NativeValue.Set(ref _value, value); } } public void Free() { NativeValue.Free(ref _value); } }
public struct User { private IntPtr _value; public object Value { get { return NativeValue.Get(_value); } set { NativeValue.Set(ref _value, value); } } }
public struct LicenceData { private IntPtr _value; public object Value { get { return NativeValue.Get(_value); } set { NativeValue.Set(ref _value, value); } } }
public struct LogEntryList { private IntPtr _value; public object Value { get { return NativeValue.Get(_value); } set { NativeValue.Set(ref _value, value); } } }
public struct ASPEvidenceTemplate { private IntPtr _value; public object Value { get { return NativeValue.Get(_value); } set { NativeValue.Set(ref _value, value); } } }
public struct ASPEvidenceItems { private IntPtr _value; public object Value { get { return NativeValue.Get(_value); } set { NativeValue.Set(ref _value, value); } } }
public struct ASPReportConfig { private IntPtr _value; public object Value { get { return NativeValue.Get(_value); } set { NativeValue.Set(ref _value, value); } } }
