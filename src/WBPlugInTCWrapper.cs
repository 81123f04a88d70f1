/*
 * Wraps a session handle kept in unmanaged memory in a disposable managed object. Constructing
 * WBPlugInTCWrapper allocates a WBPlugInTC block through Module1 and opens a session into it.
 * Logout closes that session and returns the close result. Disposal, whether explicit or through
 * the finalizer, ends in ReleaseNative, which closes the session, frees the block and clears the
 * pointer. The std and NativeBlock structs are opaque value types whose declared sizes fix their
 * byte lengths.
 */
using Microsoft.VisualC;
using std;
using System;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Windows.Forms;

namespace Teamcenter.MELMEDEX {
    public class WBPlugInTCWrapper : IDisposable {
        /// <summary>
        /// Unmanaged block owned by this instance; it is null once ReleaseNative has run.
        /// </summary>
        private unsafe WBPlugInTC* wbplugintc;

        public unsafe WBPlugInTCWrapper()
        {
            wbplugintc = Module1.@new();
        }

        ~WBPlugInTCWrapper()
        {
            Dispose(false);
        }

        private void OnDispose()
        {
            ReleaseNative();
        }

        /// <summary>
        /// The field is cleared after freeing, so a repeated Dispose call finds null and neither
        /// closes nor frees the same block twice.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            if (wbplugintc != null)
            {
                Module1.zg(wbplugintc);
                Module1.delete(wbplugintc);
                wbplugintc = null;
            }
        }

        public unsafe int Logout()
        {
            return Module1.zc(wbplugintc);
        }


        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing)
            {
                ReleaseNative();
            }
            else
            {
                OnDispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The native block is already released, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }
    }
}
namespace std {
    [MiscellaneousBits(64)]
    [NativeCppClass]
    [DebugInfoInPDB]
    internal struct NativeValueA{
        [SpecialName]
        public unsafe static void AssignFrom(NativeValueA* destination, NativeValueA* source)
        {
        }
    }

    [DebugInfoInPDB]
    [NativeCppClass]
    [MiscellaneousBits(64)]
    internal struct NativeValueB
    {
        [SpecialName]
        public unsafe static void AssignFrom(NativeValueB* destination, NativeValueB* source)
        {
        }

    }
}

/// <summary>
/// Size overrides the natural 8 bytes of the single long field, so this struct occupies 35 bytes;
/// the sibling structs below follow the same pattern with sizes 36 to 40.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 35)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
[UnsafeValueType]
internal struct NativeBlock35
{
    private long adb;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[UnsafeValueType]
[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct NativeBlock36
{
    private long adc;
}

[StructLayout(LayoutKind.Sequential, Size = 37)]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock37
{
    private long adj;
}

[StructLayout(LayoutKind.Sequential, Size = 38)]
[NativeCppClass]
[UnsafeValueType]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
internal struct NativeBlock38
{
    private long adk;
}

[StructLayout(LayoutKind.Sequential, Size = 39)]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock39
{
    private long adg;
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock40
{
    private long adf;
}

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
[UnsafeValueType]
internal struct WBPlugInTC
{
    public int session;
}

internal static class Module1
{
    public unsafe static WBPlugInTC* @new()
    {
        // AllocHGlobal does not zero the memory, so session is written before the pointer is
        // returned.
        var p = (WBPlugInTC*)Marshal.AllocHGlobal(sizeof(WBPlugInTC));
        p->session = SessionServer.Open();
        return p;
    }

    public unsafe static int zc(WBPlugInTC* p)
    {
        return SessionServer.Close(p->session);
    }

    /// <summary>
    /// Performs the same close as zc but discards its result, for use during teardown.
    /// </summary>
    public unsafe static void zg(WBPlugInTC* p)
    {
        SessionServer.Close(p->session);
    }

    public unsafe static void delete(WBPlugInTC* p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }
}
