/*
 * Connects native C++ structures with managed code through static helpers that read and write raw
 * pointers at fixed byte offsets. Managed objects sit behind GCHandles whose values are kept in
 * 32-bit slots inside native structs. One family of helpers allocates those handles with a null
 * target, sets them, reads them and frees them, and the record-copy routine reuses them so that
 * destination and source slots refer to the same managed object. Other helpers allocate
 * 32-byte-aligned blocks, splice or release doubly linked list nodes, and forward recorder events
 * to a managed wrapper. Module startup and teardown share pinned Progress, counter and flag
 * fields, and a reference-counted lock guards the encoded at-exit function lists.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Security.Permissions;
using System.Threading;
using AudialsItems;
using MediaManager.Tagging;

internal partial class Module1 
{
    /// <summary>
    /// Like fe, fk and fn, this Progress field is pinned at one address by FixedAddressValueType,
    /// so native code can hold a pointer to it; the only writes here are the resets to NotStarted
    /// in ql, qm, qk and qj.
    /// </summary>
    [ FixedAddressValueType() ] internal static CrtImplementationDetails.Progress fb;

    /// <summary>
    /// One-shot latch for qx: Interlocked.Exchange sets it to 1 and only the caller that saw 0 runs
    /// the teardown; qh re-arms it by writing 0.
    /// </summary>
    [ FixedAddressValueType() ] internal static int fd;

    [ FixedAddressValueType() ] internal static CrtImplementationDetails.Progress fe;

    /// <summary>
    /// qx does nothing while this is zero; qg clears it.
    /// </summary>
    [ FixedAddressValueType() ] internal static int fj;

    [ FixedAddressValueType() ] internal static CrtImplementationDetails.Progress fk;

    /// <summary>
    /// qi resets it to false.
    /// </summary>
    [ FixedAddressValueType() ] internal static bool fm;

    [ FixedAddressValueType() ] internal static CrtImplementationDetails.Progress fn;

    /// <summary>
    /// End of the app-domain exit list, stored in EncodePointer form like __onexitbegin_app_domain;
    /// _initatexit_app_domain starts both at the same value, so an empty list has begin equal to
    /// end.
    /// </summary>
    [ FixedAddressValueType() ] internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value read by rd, where null means no handle; re clears it before passing its
    /// value to rf.
    /// </summary>
    [ FixedAddressValueType() ] internal static unsafe void* ga;

    /// <summary>
    /// Use count kept by rj and rk: rj restarts it at 0 when it has to create a lock object, and rk
    /// calls rh when it falls back to 0.
    /// </summary>
    [ FixedAddressValueType() ] internal static int gb;

    /// <summary>
    /// Capacity of the app-domain exit list counted in 4-byte entries, not bytes; it is set to 32
    /// for the initial 128-byte block.
    /// </summary>
    [ FixedAddressValueType() ] internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Start of the app-domain exit list, kept encoded; it must go through DecodePointer before
    /// entries are read or pointer arithmetic is done.
    /// </summary>
    [ FixedAddressValueType() ] internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Kernel32 counterpart of EncodePointer; _atexit_helper decodes the stored begin and end
    /// pointers with it before computing their distance.
    /// </summary>
    [ DllImport( "KERNEL32.dll", EntryPoint = "DecodePointer" ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    [ SecurityCritical() ]
    [ ReliabilityContract( Consistency.WillNotCorruptState, Cer.Success ) ]
    public static extern unsafe void* DecodePointer( void* _Ptr );

    /// <summary>
    /// Every exit-list pointer passes through this before it is written back to a static, so the
    /// stored value is never the raw address.
    /// </summary>
    [ DllImport( "KERNEL32.dll", EntryPoint = "EncodePointer" ) ]
    [ ReliabilityContract( Consistency.WillNotCorruptState, Cer.Success ) ]
    [ SecurityCritical() ]
    [ SuppressUnmanagedCodeSecurity() ]
    public static extern unsafe void* EncodePointer( void* _Ptr );

    /// <summary>
    /// Imports bound to DvdRipperNative set SetLastError, so Marshal.GetLastWin32Error returns
    /// their error code right after the call.
    /// </summary>
    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void __std_exception_destroy( __std_exception_data* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void __std_exception_copy( __std_exception_data* p0,
                                                             __std_exception_data* p1 );

    /// <summary>
    /// With CallingConvention.ThisCall, p0 travels as the instance pointer of the native object and
    /// the remaining parameters follow; uh has four overloads that differ only in their parameter
    /// lists.
    /// </summary>
    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.CStringW* uh( ATL.CStringW* p0, char* p1 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void ui( void* p0, uint p1 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void delete( void* p0, uint p1 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.CStringW* uj( ATL.CStringW* p0, char* p1 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.CStringW* uh( ATL.CStringW* p0, ATL.CStringW* p1 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.CStringT* uk( ATL.CStringT* p0,
                                                    ATL.IAtlStringMgr* p1 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.StdCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void ul( ATL.CStringT* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void um( ATL.CStringW* p0 );

    /// <summary>
    /// The signature matches the Win32 MessageBoxW call: owner window, text, caption and style
    /// flags, returning an int.
    /// </summary>
    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.StdCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe int MessageBoxW( HWND__* p0, char* p1, char* p2, uint p3 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe int un( ATL.CStringW* p0, uint p1 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static extern bool isWinXP();

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void uo( AFX_MAINTAIN_STATE2* p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe AFX_MODULE_STATE* AfxGetStaticModuleState();

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe AFX_MAINTAIN_STATE2* up( AFX_MAINTAIN_STATE2* p0,
                                                           AFX_MODULE_STATE* p1 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.StdCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void _CxxThrowException( void* p0, _s__ThrowInfo* p1 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void* @new( uint p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe char* uq( ATL.CStringT* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.CStringW* uh( ATL.CStringW* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void ur( RSConfig* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void us( RSConfig* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void ut( RSConfig* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.CStringW* uu( ATL.CStringW* p0, ATL.CStringT* p1 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.IAtlStringMgr* uv( ATL.CStringW* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.CStringW* uh( ATL.CStringW* p0,
                                                    ATL.IAtlStringMgr* p1 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void uw( ATL.CStringT* p0,
                                           char* p1,
                                           int p2,
                                           char* p3,
                                           int p4 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void ux( CAudioStream* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe int uy( char* p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.CStringW* uz( ATL.CStringW* p0,
                                                    _CRSModule_.EModule p1 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void va( ATL.CStringW* p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.CStringW* vb( ATL.CStringW* p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void SmartAddBackSlash( ATL.CStringW* p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.CStringW* vc( ATL.CStringW* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe uint GetChapterDuration( RSDvdRipper.CDvdRipper* p0, int p1, int p2 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe RSDvdRipper.CDvdRipper* ve( RSDvdRipper.CDvdRipper* p0,
                                                              ATL.CStringW* p1,
                                                              ATL.CStringW* p2 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe int vf( ATL.CStringT* p0 );

    /// <summary>
    /// The parameter order follows the Win32 call: root path, volume name buffer and its length,
    /// serial number, maximum component length, file system flags, then the file system name buffer
    /// and its length.
    /// </summary>
    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.StdCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe int GetVolumeInformationW( char* p0,
                                                            char* p1,
                                                            uint p2,
                                                            uint* p3,
                                                            uint* p4,
                                                            uint* p5,
                                                            char* p6,
                                                            uint p7 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void vh( ATL.CStringT* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.CStringW* uj( ATL.CStringW* p0, ATL.CStringW* p1 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe ATL.CAtlComModule* vi( ATL.CAtlComModule* p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void vj( ATL.CAtlComModule* p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void vk( ATL.CAtlComModule* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void free( void* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.StdCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void AfxThrowMemoryException();

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.StdCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void AfxThrowOleException( int p0 );

    /// <summary>
    /// Both the return value and p2 marshal as one-byte bools (U1).
    /// </summary>
    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static extern unsafe bool vl( ATL.CStringW* p0,
                                           ParameterValueInfo* p1,
                                           [ MarshalAs( UnmanagedType.U1 ) ] bool p2,
                                           PRIORITY p3 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.StdCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern int AfxIsModuleDll();

    /// <summary>
    /// pm calls this with 1 and pn with 0 as p1; both pass null for p2.
    /// </summary>
    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe int InternalDllMain( HINSTANCE__* p0,
                                                       uint p1,
                                                       void* p2 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.StdCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe HINSTANCE__* AfxGetInstanceHandleHelper();

    /// <summary>
    /// pq, pr and ps each call this with a null instance; pq and pr pass 1 and ps passes 0.
    /// </summary>
    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe int RawDllMain( HINSTANCE__* p0,
                                                  uint p1,
                                                  void* p2 );
    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe int __FrameUnwindFilter( _EXCEPTION_POINTERS* p0 );

    /// <summary>
    /// pt writes the faulting context through the slot this returns, and the record through the
    /// slot from __current_exception, before it calls terminate.
    /// </summary>
    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void** __current_exception_context();

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void terminate();

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void** __current_exception();

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void* _getFiberPtrId();

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void _cexit();

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.StdCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void Sleep( uint p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void abort();

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void __security_init_cookie();

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void _Init_thread_wait( uint p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void _Init_thread_notify();

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static extern unsafe bool FileExists( ATL.CStringW* p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe char* GetAppDir();

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void vm( BelsaTra.BaseServices.log4NetNativeWrapper.Log* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe BelsaTra.BaseServices.log4NetNativeWrapper.Log* vn( BelsaTra.BaseServices.log4NetNativeWrapper.Log* p0,
                                                                                          ATL.CStringW* p1 );

    /// <summary>
    /// Returns true when the managed state handle 320 bytes into the item has a null target, for
    /// example after kt allocated it and nothing has assigned a state yet; a non-null state gives
    /// false.
    /// </summary>
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static unsafe bool kl( CDvdRecorderAudialsItem* t )
    {
        int by;

        if ( ( object ) kq( ( gcroot_ManagedAudialsItemState* ) ( ( nint ) t + 320 ) ) == null )
        {
            by = 1;
        }
        else
        {
            by = 0;
        }

        bool @as = by != 0;

        return @as;
    }

    /// <summary>
    /// Returns true only when a state object exists and it reports IsFailed or IsStopped; with no
    /// state it returns false, the opposite of kn for that case.
    /// </summary>
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static unsafe bool km( CDvdRecorderAudialsItem* t )
    {
        bool @as;

        if ( ( object ) kq( ( gcroot_ManagedAudialsItemState* ) ( ( nint ) t + 320 ) ) != null )
        {
            int by;

            // kp is called twice on the same slot, so both flags come from the object that kq just
            // tested for null.
            if ( !kp( ( gcroot_ManagedAudialsItemState* ) ( ( nint ) t + 320 ) ).IsFailed &&
                 !kp( ( gcroot_ManagedAudialsItemState* ) ( ( nint ) t + 320 ) ).IsStopped )
            {
                by = 0;
            }
            else
            {
                by = 1;
            }

            @as = by != 0;
        }
        else
        {
            @as = false;
        }

        return @as;
    }

    /// <summary>
    /// A missing state counts as true here; an existing state gives true only while IsProcessing is
    /// false.
    /// </summary>
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static unsafe bool kn( CDvdRecorderAudialsItem* t )
    {
        bool @as;

        if ( ( object ) kq( ( gcroot_ManagedAudialsItemState* ) ( ( nint ) t + 320 ) ) != null )
        {
            int by;

            if ( !kp( ( gcroot_ManagedAudialsItemState* ) ( ( nint ) t + 320 ) ).IsProcessing )
            {
                by = 1;
            }
            else
            {
                by = 0;
            }

            @as = by != 0;
        }
        else
        {
            @as = true;
        }

        return @as;
    }

    /// <summary>
    /// Reads the first 4 bytes of the slot as the handle value, converts it to a GCHandle and casts
    /// the target. A zero slot fails in the GCHandle conversion, and a target of another type fails
    /// the cast.
    /// </summary>
    [ SecuritySafeCritical() ]
    internal static unsafe ManagedAudialsItemState kp( gcroot_ManagedAudialsItemState* t )
    {
        ManagedAudialsItemState @as;
        nint @do = new IntPtr( *(int*) t );
        GCHandle @if = ( GCHandle ) @do;
        @as = ( ManagedAudialsItemState ) @if.Target;

        return @as;
    }

    /// <summary>
    /// Follows the same steps as kp; kl, km and kn use kq for the null test and kp for the flag
    /// reads.
    /// </summary>
    [ SecuritySafeCritical() ]
    internal static unsafe ManagedAudialsItemState kq( gcroot_ManagedAudialsItemState* t )
    {
        ManagedAudialsItemState @as;
        nint @do = new IntPtr( *(int*) t );
        GCHandle @if = ( GCHandle ) @do;
        @as = ( ManagedAudialsItemState ) @if.Target;

        return @as;
    }

    /// <summary>
    /// Replaces the target of the handle already in the slot rather than allocating a new one, so
    /// kt must have run first; it returns the slot so calls can chain.
    /// </summary>
    [ SecurityCritical() ]
    [ DebuggerStepThrough() ]
    internal static unsafe gcroot_ManagedAudialsItemState* kr( gcroot_ManagedAudialsItemState* @as,
                                                               ManagedAudialsItemState t )
    {
        gcroot_ManagedAudialsItemState* by;
        nint @if = new IntPtr( *(int*) @as );
        GCHandle @in = ( GCHandle ) @if;
        @in.Target = t;
        by = @as;

        return by;
    }

    /// <summary>
    /// Frees the handle and writes 0 back, so the slot no longer holds a freed handle value; kt has
    /// to run again before kp, kq or kr can use the slot.
    /// </summary>
    [ SecurityCritical() ]
    [ DebuggerStepThrough() ]
    internal static unsafe void ks( gcroot_ManagedAudialsItemState* t )
    {
        nint by = new IntPtr( *(int*) t );
        GCHandle @do = ( GCHandle ) by;
        @do.Free();
        *(int*) t = 0;
    }

    /// <summary>
    /// Allocates a normal handle with a null target and stores its value in the slot; kl reports
    /// true on it until kr sets a state.
    /// </summary>
    [ SecuritySafeCritical() ]
    [ DebuggerStepThrough() ]
    internal static unsafe gcroot_ManagedAudialsItemState* kt( gcroot_ManagedAudialsItemState* t )
    {
        nint @as = ( nint ) ( GCHandle.Alloc( null ) );
        *(int*) t = ( int ) @as;

        return t;
    }

    /// <summary>
    /// Reads the value at byte offset 4 and passes it to le only when it is nonzero.
    /// </summary>
    internal static unsafe void ku( std._Container_base12_* t )
    {
        if ( *(int*) ( ( nint ) t + 4 ) != 0 )
        {
            le( *(int*) ( ( nint ) t + 4 ) );
        }
    }

    /// <summary>
    /// Applies the same test and call as ku to the other container base type.
    /// </summary>
    internal static unsafe void kv( std._Container_base0_* t )
    {
        if ( *(int*) ( ( nint ) t + 4 ) != 0 )
        {
            le( *(int*) ( ( nint ) t + 4 ) );
        }
    }

    internal static unsafe void delete( void* A_0, void* A_1, PlacementNew.__clr_placement_new_t A_2 )
    {
    }

    /// <summary>
    /// Returns 0 and does nothing else.
    /// </summary>
    internal static int _AfxInitManaged()
    {
        int t = 0;

        return t;
    }

    internal static unsafe void* lh( uint _Bytes )
    {
        uint t;
        void* @as;
        // When adding 35 wraps past the uint range, the sum is no larger than _Bytes and lg is
        // called before allocating; for example, _Bytes 4294967290 wraps to 29.
        uint by = _Bytes + 35u;

        if ( by <= _Bytes )
        {
            lg();
        }

        t = ( uint ) @new( by );

        // A zero result from @new is sent to _invalid_parameter_noinfo_noreturn.
        if ( t != 0 )
        {
        }
        else
        {
            _invalid_parameter_noinfo_noreturn();
        }

        // Adding 35 and then clearing the low five bits gives a 32-byte boundary that leaves room
        // for the stored pointer. A raw address of 4100 becomes 4128, and 4100 is written at 4124,
        // a gap of 28. The gap always falls between 4 and 35 bytes, the range nj checks.
        @as = ( void* ) ( ( t + 35u ) & 4294967264u );
        *(int*) ( ( nint ) @as + -4 ) = ( int ) t;

        void* @do = @as;

        return @do;
    }

    /// <summary>
    /// Passes both text strings to vh and writes -1 to the percentage, a value outside 0 to 100.
    /// </summary>
    internal static unsafe void lm( IPostProcessingQueue.CJob* t,
                                    ATL.CStringW* statusText,
                                    ATL.CStringW* tooltipText,
                                    int* iProgressPercent )
    {
        vh( ( ATL.CStringT* ) statusText );
        vh( ( ATL.CStringT* ) tooltipText );
        *iProgressPercent = -1;
    }

    /// <summary>
    /// Passes the start of the properties record, the string field that mc copies first, to um.
    /// </summary>
    internal static unsafe void lo( ConverterDefs.ConverterFileProperties* t )
    {
        um( ( ATL.CStringW* ) t );
    }

    internal static unsafe void lu( CUnmanagedDvdRecorderJob* t )
    {
    }

    /// <summary>
    /// Stores the duration as a raw int at byte offset 28 of the job, with no range check.
    /// </summary>
    internal static unsafe void SetRecordedDuration( CUnmanagedDvdRecorderJob* t,
                                                     int recordedDuration )
    {
        *(int*) ( ( nint ) t + 28 ) = recordedDuration;
    }

    /// <summary>
    /// Copies each field of the post-processing input record from A_0 into t in layout order and
    /// returns t so calls can chain. CStringW fields go to uj in offset pairs, plain bytes and ints
    /// are copied directly, and the nested parts at 72, 212 and 252 use their own routines.
    /// </summary>
    internal static unsafe IPostProcessingQueue.PPInputFile*
        mb( IPostProcessingQueue.PPInputFile* t, IPostProcessingQueue.PPInputFile* A_0 )
    {
        std._String_val* @as, by;
        TagsCollection @do;
        string @if;

        object @in = null;
        @if = null;
        @do = null;
        uj( ( ATL.CStringW* ) t, ( ATL.CStringW* ) A_0 );
        *(byte*) ( ( nint ) t + 4 ) = *(byte*) ( ( nint ) A_0 + 4 );
        *(byte*) ( ( nint ) t + 5 ) = *(byte*) ( ( nint ) A_0 + 5 );
        *(byte*) ( ( nint ) t + 6 ) = *(byte*) ( ( nint ) A_0 + 6 );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 8 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 8 ) );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 12 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 12 ) );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 16 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 16 ) );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 20 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 20 ) );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 24 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 24 ) );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 28 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 28 ) );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 32 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 32 ) );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 36 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 36 ) );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 40 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 40 ) );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 44 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 44 ) );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 48 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 48 ) );
        IPostProcessingQueue.PPInputFile* @is;
        nint on;
        gcroot_TagsCollection* @or;
        nint wc;
        gcroot_String* wd;
        nint we;
        // The object handle at 52 is not copied as a handle value. The destination keeps its own
        // handle and receives only the source's target, so t's handle must already be allocated,
        // for example by mt; afterwards both records refer to the same managed object.
        gcroot_Object* wf = ( gcroot_Object* ) ( ( nint ) t + 52 );
        @in = my( ( gcroot_Object* ) ( ( nint ) A_0 + 52 ) );
        we = new IntPtr( *(int*) wf );

        System.Runtime.InteropServices.GCHandle wg, wh;
        System.Runtime.InteropServices.GCHandle wi = ( System.Runtime.InteropServices.GCHandle ) we;
        wi.Target = @in;
        *(byte*) ( ( nint ) t + 56 ) = *(byte*) ( ( nint ) A_0 + 56 );
        *(byte*) ( ( nint ) t + 57 ) = *(byte*) ( ( nint ) A_0 + 57 );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 60 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 60 ) );
        *(byte*) ( ( nint ) t + 64 ) = *(byte*) ( ( nint ) A_0 + 64 );
        *(byte*) ( ( nint ) t + 65 ) = *(byte*) ( ( nint ) A_0 + 65 );
        *(byte*) ( ( nint ) t + 66 ) = *(byte*) ( ( nint ) A_0 + 66 );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 68 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 68 ) );
        // The nested properties record spans offsets 72 to 127: mc's last field is the int at its
        // offset 52, ending at 56, and 72 + 56 = 128, where the copying here resumes.
        mc( ( ConverterDefs.ConverterFileProperties* ) ( ( nint ) t + 72 ),
            ( ConverterDefs.ConverterFileProperties* ) ( ( nint ) A_0 + 72 ) );
        *(int*) ( ( nint ) t + 128 ) = *(int*) ( ( nint ) A_0 + 128 );
        *(byte*) ( ( nint ) t + 132 ) = *(byte*) ( ( nint ) A_0 + 132 );
        *(byte*) ( ( nint ) t + 133 ) = *(byte*) ( ( nint ) A_0 + 133 );
        *(byte*) ( ( nint ) t + 134 ) = *(byte*) ( ( nint ) A_0 + 134 );
        *(int*) ( ( nint ) t + 136 ) = *(int*) ( ( nint ) A_0 + 136 );
        *(int*) ( ( nint ) t + 140 ) = *(int*) ( ( nint ) A_0 + 140 );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 144 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 144 ) );
        *(int*) ( ( nint ) t + 148 ) = *(int*) ( ( nint ) A_0 + 148 );
        *(int*) ( ( nint ) t + 152 ) = *(int*) ( ( nint ) A_0 + 152 );
        *(int*) ( ( nint ) t + 156 ) = *(int*) ( ( nint ) A_0 + 156 );
        *(int*) ( ( nint ) t + 160 ) = *(int*) ( ( nint ) A_0 + 160 );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 164 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 164 ) );
        *(byte*) ( ( nint ) t + 168 ) = *(byte*) ( ( nint ) A_0 + 168 );
        *(int*) ( ( nint ) t + 172 ) = *(int*) ( ( nint ) A_0 + 172 );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 176 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 176 ) );
        *(byte*) ( ( nint ) t + 180 ) = *(byte*) ( ( nint ) A_0 + 180 );
        *(byte*) ( ( nint ) t + 181 ) = *(byte*) ( ( nint ) A_0 + 181 );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 184 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 184 ) );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 188 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 188 ) );
        *(byte*) ( ( nint ) t + 192 ) = *(byte*) ( ( nint ) A_0 + 192 );
        *(byte*) ( ( nint ) t + 193 ) = *(byte*) ( ( nint ) A_0 + 193 );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 196 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 196 ) );
        *(int*) ( ( nint ) t + 200 ) = *(int*) ( ( nint ) A_0 + 200 );
        // The string handle at 204 and the tag collection handle at 208 follow the same rule as
        // the object at 52: their targets are shared, the destination handles stay in place, and
        // mr and mp must have filled those slots beforehand.
        wd = ( gcroot_String* ) ( ( nint ) t + 204 );
        @if = mx( ( gcroot_String* ) ( ( nint ) A_0 + 204 ) );
        wc = new IntPtr( *(int*) wd );
        wh = ( System.Runtime.InteropServices.GCHandle ) wc;
        wh.Target = @if;
        @or = ( gcroot_TagsCollection* ) ( ( nint ) t + 208 );
        @do = mw( ( gcroot_TagsCollection* ) ( ( nint ) A_0 + 208 ) );
        on = new IntPtr( *(int*) @or );
        wg = ( System.Runtime.InteropServices.GCHandle ) on;
        wg.Target = @do;
        // The 8 bytes from 212 up to 220 are passed to mm as a vector, with the destination first.
        mm( ( std.vector* ) ( ( nint ) t + 212 ), ( std.vector* ) ( ( nint ) A_0 + 212 ) );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 220 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 220 ) );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 224 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 224 ) );
        *(int*) ( ( nint ) t + 228 ) = *(int*) ( ( nint ) A_0 + 228 );
        *(int*) ( ( nint ) t + 232 ) = *(int*) ( ( nint ) A_0 + 232 );
        *(int*) ( ( nint ) t + 236 ) = *(int*) ( ( nint ) A_0 + 236 );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 240 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 240 ) );
        *(int*) ( ( nint ) t + 244 ) = *(int*) ( ( nint ) A_0 + 244 );
        uj( ( ATL.CStringW* ) ( ( nint ) t + 248 ), ( ATL.CStringW* ) ( ( nint ) A_0 + 248 ) );
        by = ( std._String_val* ) ( ( nint ) A_0 + 252 );
        @as = ( std._String_val* ) ( ( nint ) t + 252 );
        nb( ( std._Container_base0_* ) @as, ( std._Container_base0_* ) by );
        na( ( std._Container_base12_* ) ( ( nint ) @as + 8 ),
            ( std._Container_base12_* ) ( ( nint ) by + 8 ) );
        *(int*) ( ( nint ) t + 268 ) = *(int*) ( ( nint ) A_0 + 268 );

        @is = t;

        return @is;
    }

    /// <summary>
    /// Copies the converter properties field by field: the leading CStringW through uj, two bytes,
    /// four ints, a double at 24, then ints up to offset 52; it returns t.
    /// </summary>
    internal static unsafe ConverterDefs.ConverterFileProperties*
        mc( ConverterDefs.ConverterFileProperties* t,
            ConverterDefs.ConverterFileProperties* A_0 )
    {
        uj( ( ATL.CStringW* ) t, ( ATL.CStringW* ) A_0 );
        *(byte*) ( ( nint ) t + 4 ) = *(byte*) ( ( nint ) A_0 + 4 );
        *(byte*) ( ( nint ) t + 5 ) = *(byte*) ( ( nint ) A_0 + 5 );
        *(int*) ( ( nint ) t + 8 ) = *(int*) ( ( nint ) A_0 + 8 );
        *(int*) ( ( nint ) t + 12 ) = *(int*) ( ( nint ) A_0 + 12 );
        *(int*) ( ( nint ) t + 16 ) = *(int*) ( ( nint ) A_0 + 16 );
        *(int*) ( ( nint ) t + 20 ) = *(int*) ( ( nint ) A_0 + 20 );
        *(double*) ( ( nint ) t + 24 ) = *(double*) ( ( nint ) A_0 + 24 );
        *(int*) ( ( nint ) t + 32 ) = *(int*) ( ( nint ) A_0 + 32 );

        // Copies the four consecutive ints at offsets 36, 40, 44 and 48; for @as = 3 the offset is
        // 36 + 12 = 48.
        for ( uint @as = 0u; @as < 4; @as = @as + 1 )
        {
            *(int*) ( (nint) t + 36 + (int) ( @as * 4 ) ) = *(int*) ( (nint) A_0 + 36 + (int) ( @as * 4 ) );
        }

        *(int*) ( ( nint ) t + 52 ) = *(int*) ( ( nint ) A_0 + 52 );

        ConverterDefs.ConverterFileProperties* by = t;

        return by;
    }

    /// <summary>
    /// Writes the flag to byte offset 41 of the job; mj calls this with true.
    /// </summary>
    internal static unsafe void SetFinished( CUnmanagedDvdRecorderJob* t,
                                             [ MarshalAs( UnmanagedType.U1 ) ] bool isFinished )
    {
        *(bool*) ( ( nint ) t + 41 ) = isFinished;
    }

    /// <summary>
    /// Copies the record embedded at offset 48 of the job into jobResult through mb. jobResult's
    /// handle slots must be allocated beforehand, and afterwards they share their managed targets
    /// with the job's record.
    /// </summary>
    internal static unsafe void GetJobResult( CUnmanagedDvdRecorderJob* t,
                                              IPostProcessingQueue.PPInputFile* jobResult )
    {
        mb( jobResult, ( IPostProcessingQueue.PPInputFile* ) ( ( nint ) t + 48 ) );
    }

    /// <summary>
    /// Writes 1 to byte offset 40, the byte just before the one SetFinished uses.
    /// </summary>
    internal static unsafe void mg( CUnmanagedDvdRecorderJob* t )
    {
        *(sbyte*) ( ( nint ) t + 40 ) = 1;
    }

    /// <summary>
    /// Returns false without reading t; mi below does the same.
    /// </summary>
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static unsafe bool mh( CUnmanagedDvdRecorderJob* t )
    {
        bool @as = false;

        return @as;
    }

    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static unsafe bool mi( CUnmanagedDvdRecorderJob* t )
    {
        bool @as = false;

        return @as;
    }

    internal static unsafe void mj( CUnmanagedDvdRecorderJob* t )
    {
        SetFinished( t, true );
    }

    internal static unsafe void mn( std.vector* t )
    {
        mv( t );
    }

    /// <summary>
    /// Frees the tag collection handle and zeroes the slot. mp is the matching allocator, and mb
    /// cannot copy into or out of a record with a zeroed slot until mp fills it again.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static unsafe void mo( gcroot_TagsCollection* t )
    {
        nint by = new IntPtr( *(int*) t );
        GCHandle @do = ( GCHandle ) by;
        @do.Free();
        *(int*) t = 0;
    }

    /// <summary>
    /// Allocates a handle with a null target for the slot, so mw returns null until a target is
    /// set, for example by mb.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecuritySafeCritical() ]
    internal static unsafe gcroot_TagsCollection* mp( gcroot_TagsCollection* t )
    {
        nint @as = ( nint ) ( GCHandle.Alloc( null ) );
        *(int*) t = ( int ) @as;

        return t;
    }


    /// <summary>
    /// Applies the same free-and-zero pattern as mo to string slots; ra uses it on the message slot
    /// of LanguageSupport.
    /// </summary>
    [ SecurityCritical() ]
    [ DebuggerStepThrough() ]
    internal static unsafe void mq( gcroot_String* t )
    {
        nint @as = new IntPtr( *(int*) t );
        GCHandle by = ( GCHandle ) @as;
        by.Free();
        *(int*) t = 0;
    }

    /// <summary>
    /// Allocates a string slot with a null target; qz uses it so that rc can later store a message
    /// through the same handle.
    /// </summary>
    [ SecuritySafeCritical() ]
    [ DebuggerStepThrough() ]
    internal static unsafe gcroot_String* mr( gcroot_String* t )
    {
        nint @as = ( nint ) ( GCHandle.Alloc( null ) );
        *(int*) t = ( int ) @as;

        return t;
    }

    /// <summary>
    /// Applies the free-and-zero pattern to plain object slots, such as the one at offset 52 of the
    /// input record.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static unsafe void ms( gcroot_Object* t )
    {
        nint @as = new IntPtr( *(int*) t );
        GCHandle by = ( GCHandle ) @as;
        by.Free();
        *(int*) t = 0;
    }

    /// <summary>
    /// Allocates a plain object slot with a null target; my returns null for it until a target is
    /// assigned.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecuritySafeCritical() ]
    internal static unsafe gcroot_Object* mt( gcroot_Object* t )
    {
        nint @as = ( nint ) ( GCHandle.Alloc( null ) );
        *(int*) t = ( int ) @as;

        return t;
    }

    /// <summary>
    /// Reads the tag collection behind the slot; the cast fails if the handle holds an object of
    /// another type.
    /// </summary>
    [ SecuritySafeCritical() ]
    internal static unsafe TagsCollection mw( gcroot_TagsCollection* t )
    {
        TagsCollection @as;
        nint @do = new IntPtr( *(int*) t );
        GCHandle @if = ( GCHandle ) @do;
        @as = ( TagsCollection ) @if.Target;

        return @as;
    }

    /// <summary>
    /// Reads the string behind the slot; rb uses it to fetch the failure message that rc last
    /// stored.
    /// </summary>
    [ SecuritySafeCritical() ]
    internal static unsafe string mx( gcroot_String* t )
    {
        string @as;
        nint @do = new IntPtr( *(int*) t );
        GCHandle @if = ( GCHandle ) @do;
        @as = ( string ) @if.Target;

        return @as;
    }

    /// <summary>
    /// Returns the target without a cast, so an object of any type passes through; mb uses it for
    /// the slot at 52.
    /// </summary>
    [ SecuritySafeCritical() ]
    internal static unsafe object my( gcroot_Object* t )
    {
        object @as;
        nint @do = new IntPtr( *(int*) t );
        GCHandle @if = ( GCHandle ) @do;
        @as = @if.Target;

        return @as;
    }

    /// <summary>
    /// Allocates raw storage for _Count list nodes of 12 bytes each, without initializing it; it
    /// returns null when _Count is 0.
    /// </summary>
    internal static unsafe std._List_node* mz( std.allocator* t, uint _Count )
    {
        uint @as;
        void* by;
        std._List_node* @do;

        // 357913941 is the largest count whose product with 12 still fits in a uint (4294967292);
        // any larger count would wrap, so such counts reach lg first.
        if ( _Count > 357913941 )
        {
            lg();
        }

        @as = _Count * 12;

        // Requests of 4096 bytes or more go through lh for the aligned layout that nj undoes;
        // smaller ones call @new directly. For example, 3 nodes give 36 bytes from @new, and 400
        // nodes give 4800 bytes from lh.
        if ( @as >= 4096u )
        {
            by = lh( @as );
        }
        else
        {
            if ( @as != 0 )
            {
                by = @new( @as );
            }
            else
            {
                by = null;
            }
        }

        @do = ( std._List_node* ) by;

        return @do;
    }

    /// <summary>
    /// Releases a chain of temporary nodes. The allocator is at offset 0, the count at 4, the last
    /// node at 8 and the first node at 12; a count of zero leaves everything untouched.
    /// </summary>
    internal static unsafe void ne( std._List_temp_nodes* t )
    {
        if ( *(int*) ( ( nint ) t + 4 ) == 0 )
        {
        }
        else
        {
            std._List_node* @as, by, @do;
            std._List_node** @in, @is;
            std._List_node* on;
            std._List_node** @or;
            std._List_node* wc = null;

            // Nulls the first node's back link and the last node's forward link, so the walk below
            // ends after the last node.
            @or = ( std._List_node** ) ( *(int*) ( ( nint ) t + 12 ) + 4 );
            *(int*) @or = ( int ) wc;
            on = null;
            @is = ( std._List_node** ) *(int*) ( ( nint ) t + 8 );
            *(int*) @is = ( int ) on;

            @as = ( std._List_node* ) *(int*) ( ( nint ) t + 12 );

            // Each node's forward link at offset 0 is read before the node goes to nc, so the walk
            // does not depend on the node's contents after that call.
            while ( @as != null )
            {
                @in = ( std._List_node** ) @as;
                @do = @as;
                @as = @in[ 0 ];
                by = @do;
                nc( ( std.allocator* ) *(int*) t, by );
            }
        }
    }

    /// <summary>
    /// Unlinks the nodes from _First up to but not including _Last, passes each one to nc, lowers
    /// the size at offset 4 of t by the number removed, and returns _Last. An empty range returns
    /// _Last without touching the list.
    /// </summary>
    internal static unsafe std._List_node*
        nf( std.vector* t, std._List_node* _First, std._List_node* _Last )
    {
        uint @as;
        std._List_node* by, @do;

        if ( _First == _Last )
        {
            @do = _Last;
        }
        else
        {
            by = ( std._List_node* ) *(int*) ( ( nint ) _First + 4 );
            *(int*) by = ( int ) _Last;
            *(int*) ( ( nint ) _Last + 4 ) = ( int ) by;
            std._List_node* @if;
            // nc receives t itself cast as the allocator.
            std.allocator* @in = ( std.allocator* ) t;
            @as = 0u;

            do
            {
                @if = ( std._List_node* ) *(int*) _First;
                nc( @in, _First );
                _First = @if;
                @as = @as + 1;
            }
            while ( _First != _Last );

            *(int*) ( ( nint ) t + 4 ) = *(int*) ( ( nint ) t + 4 ) - ( int ) @as;
            @do = _Last;
        }

        return @do;
    }

    /// <summary>
    /// Splices the temporary chain into a list in front of _Insert_before and returns the first
    /// spliced node; with a count of 0 it returns _Insert_before and changes nothing.
    /// </summary>
    internal static unsafe std._List_node* ni( std._List_temp_nodes* t,
                                               std._List_val* _List_data,
                                               std._List_node* _Insert_before )
    {
        std._List_node* @as, by, @do, @if;
        uint @in = ( uint ) ( *(int*) ( ( nint ) t + 4 ) );

        if ( @in == 0u )
        {
            @if = _Insert_before;
        }
        else
        {
            // The head (offset 12) takes _Insert_before's old predecessor as its back link and
            // becomes that node's successor, and the tail (offset 8) links forward to
            // _Insert_before. For example, splicing 3 nodes into a list of size 5 gives size 8,
            // and the temporary count drops to 0, so ne afterwards leaves the spliced nodes alone.
            @as = ( std._List_node* ) *(int*) ( ( nint ) t + 12 );
            @do = ( std._List_node* ) *(int*) ( ( nint ) t + 8 );
            by = ( std._List_node* ) *(int*) ( ( nint ) _Insert_before + 4 );
            *(int*) ( ( nint ) @as + 4 ) = ( int ) by;
            *(int*) ( ( nint ) by + 0 ) = ( int ) @as;
            *(int*) ( ( nint ) @do + 0 ) = ( int ) _Insert_before;
            *(int*) ( ( nint ) _Insert_before + 4 ) = ( int ) @do;
            *(int*) ( ( nint ) _List_data + 4 ) = *(int*) ( ( nint ) _List_data + 4 ) + ( int ) @in;
            *(int*) ( ( nint ) t + 4 ) = 0;
            @if = @as;
        }

        return @if;
    }

    /// <summary>
    /// Reverses lh's layout: it adds the 35 bytes back to *_Bytes, reads the raw pointer stored 4
    /// bytes below the aligned one, and replaces *_Ptr with it. For an aligned 4128 holding 4100,
    /// the gap is 28 and *_Ptr becomes 4100. A gap outside 4 to 35 bytes, which lh never produces,
    /// goes to _invalid_parameter_noinfo_noreturn.
    /// </summary>
    internal static unsafe void nj( void** _Ptr, uint* _Bytes )
    {
        *(int*) _Bytes = *(int*) _Bytes + 35;

        uint t, @as;
        uint* by = ( uint* ) *(int*) _Ptr;
        @as = ( uint ) ( *(int*) ( ( nint ) by + -4 ) );
        t = ( uint ) ( *(int*) _Ptr ) - @as;

        if ( t >= 4u && ( t <= 35u ) )
        {
        }
        else
        {
            _invalid_parameter_noinfo_noreturn();
        }

        *(int*) _Ptr = ( int ) @as;
    }

    /// <summary>
    /// Passes the address of nn to _atexit_m.
    /// </summary>
    internal static unsafe void nm()
    {
        _atexit_m( ( delegate*<void> )( &nn ) );
    }

    /// <summary>
    /// Each On... method forwards one native recorder event, with its arguments unchanged, to the
    /// managed wrapper whose handle sits at byte offset 8 of the native recorder; the handle must
    /// hold a DvdRecorderWrapper or op's cast throws.
    /// </summary>
    internal static unsafe void OnBeginSession( CUnmanagedDvdRecorder* t, int sessionId )
    {
        op( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) t + 8 ) ).OnBeginSession( sessionId );
    }

    internal static unsafe void OnEndSession( CUnmanagedDvdRecorder* t )
    {
        op( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) t + 8 ) ).OnEndSession();
    }

    internal static unsafe void OnStartConfiguration( CUnmanagedDvdRecorder* t )
    {
        op( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) t + 8 ) ).OnStartConfiguration();
    }

    internal static unsafe void OnStopConfiguration( CUnmanagedDvdRecorder* t,
                                                     [ MarshalAs( UnmanagedType.U1 ) ] bool wasCanceled )
    {
        op( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) t + 8 ) ).OnStopConfiguration( wasCanceled );
    }

    internal static unsafe void OnStartRecording( CUnmanagedDvdRecorder* t )
    {
        op( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) t + 8 ) ).OnStartRecording();
    }

    internal static unsafe void OnFinishedRecording( CUnmanagedDvdRecorder* t,
                                                     [ MarshalAs( UnmanagedType.U1 ) ] bool wasCanceled,
                                                     [ MarshalAs( UnmanagedType.U1 ) ] bool isDamaged )
    {
        op( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) t + 8 ) ).OnFinishedRecording( wasCanceled,
                                                                                     isDamaged );
    }

    internal static unsafe void OnStartPostProcessing( CUnmanagedDvdRecorder* t )
    {
        op( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) t + 8 ) ).OnStartPostProcessing();
    }

    internal static unsafe void OnFinishedPostProcessing( CUnmanagedDvdRecorder* t )
    {
        op( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) t + 8 ) ).OnFinishedPostProcessing();
    }

    internal static unsafe void OnEndTrackProgress( CUnmanagedDvdRecorder* t,
                                                    [ MarshalAs( UnmanagedType.U1 ) ] bool wasCanceled,
                                                    [ MarshalAs( UnmanagedType.U1 ) ] bool isDamaged )
    {
        op( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) t + 8 ) ).OnEndTrackProgress( wasCanceled, isDamaged );
    }

    internal static unsafe void OnResetTrackStatus( CUnmanagedDvdRecorder* t )
    {
        op( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) t + 8 ) ).OnResetTrackStatus();
    }

    /// <summary>
    /// Passes the raw native record pointer to the wrapper, not a managed copy.
    /// </summary>
    internal static unsafe void OnSetJobResult( CUnmanagedDvdRecorder* t,
                                                IPostProcessingQueue.PPInputFile* fileInfo )
    {
        op( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) t + 8 ) ).OnSetJobResult( fileInfo );
    }

    /// <summary>
    /// Resolves the wrapper handle to its DvdRecorderWrapper target, with the same read pattern as
    /// kp.
    /// </summary>
    [ SecuritySafeCritical() ]
    internal static unsafe DvdRecorderWrapper op( gcroot_DvdRecorderWrapper* t )
    {
        DvdRecorderWrapper @as;
        nint @do = new IntPtr( *(int*) t );
        GCHandle @if = ( GCHandle ) @do;
        @as = ( DvdRecorderWrapper ) @if.Target;

        return @as;
    }

    /// <summary>
    /// Frees the wrapper handle and zeroes the slot; after this, any On... call on the same
    /// recorder fails in op.
    /// </summary>
    [ SecurityCritical() ]
    [ DebuggerStepThrough() ]
    internal static unsafe void oq( gcroot_DvdRecorderWrapper* t )
    {
        nint by = new IntPtr( *(int*) t );
        GCHandle @do = ( GCHandle ) by;
        @do.Free();
        *(int*) t = 0;
    }

    /// <summary>
    /// Returns false without reading the job; ot below does the same.
    /// </summary>
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static unsafe bool os( CUnmanagedDvdRipperJob* t )
    {
        bool @as = false;

        return @as;
    }

    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static unsafe bool ot( CUnmanagedDvdRipperJob* t )
    {
        bool @as = false;

        return @as;
    }

    /// <summary>
    /// Stores the value at byte offset 36 as given, with no clamping to 0 to 100.
    /// </summary>
    internal static unsafe void UpdateProgress( CUnmanagedDvdRipperJob* t, int percentDone )
    {
        *(int*) ( ( nint ) t + 36 ) = percentDone;
    }

    /// <summary>
    /// Returns -1 without reading the job.
    /// </summary>
    internal static unsafe int ph( CUnmanagedDvdRipperJob* t )
    {
        int @as = -1;

        return @as;
    }

    internal static unsafe void pi( std.__non_rtti_object* t )
    {
        pk( t );
    }

    internal static unsafe void pj( std.bad_alloc* t )
    {
        pl( t );
    }

    /// <summary>
    /// Stores the result of AfxIsModuleDll at offset 0 and the instance handle at offset 4. When
    /// the stored value is nonzero, it runs InternalDllMain with 1; pn later uses both stored
    /// values for the matching call with 0.
    /// </summary>
    internal static unsafe PostDllMain* pm( PostDllMain* t )
    {
        *(int*) t = 0;
        *(int*) t = AfxIsModuleDll();

        HINSTANCE__* @as = AfxGetInstanceHandleHelper();
        *(int*) ( ( nint ) t + 4 ) = ( int ) @as;

        if ( *(int*) t != 0 )
        {
            InternalDllMain( @as, 1, null );
        }

        return t;
    }

    /// <summary>
    /// Skips the call when pm stored 0, so a module for which AfxIsModuleDll returned 0 gets
    /// neither call.
    /// </summary>
    internal static unsafe void pn( PostDllMain* t )
    {
        if ( *(int*) t != 0 )
        {
            InternalDllMain( ( HINSTANCE__* ) *(int*) ( ( nint ) t + 4 ), 0, null );
        }
    }

    /// <summary>
    /// Calls RawDllMain with 1 and a null instance and returns t unchanged; unlike pr, it queues no
    /// matching call with 0.
    /// </summary>
    internal static unsafe PostRawDllMain*
        pq( PostRawDllMain* t )
    {
        RawDllMain( null, 1, null );

        return t;
    }

    /// <summary>
    /// Calls RawDllMain with 1, then hands ps to _atexit_m; ps makes the matching call with 0.
    /// </summary>
    internal static unsafe void pr()
    {
        RawDllMain( null, 1, null );
        _atexit_m( ( delegate*<void> )( &ps ) );
    }

    internal static unsafe void ps()
    {
        RawDllMain( null, 0, null );
    }


    /// <summary>
    /// Exception filter that takes the record pointer from the first field of pExPtrs and returns 0
    /// for any record whose first int differs from the fixed code tested below. For a matching
    /// record, it stores the record and the context (the second field of pExPtrs) in the
    /// current-exception slots and calls terminate; the final return of 0 runs only if terminate
    /// returns.
    /// </summary>
    [ ReliabilityContract( Consistency.WillNotCorruptState, Cer.Success ) ]
    [ SecurityCritical() ]
    [ SecurityPermissionAttribute( SecurityAction.Assert, UnmanagedCode = true ) ]
    internal static unsafe int pt( _EXCEPTION_POINTERS* pExPtrs )
    {
        EHExceptionRecord* t = ( EHExceptionRecord* ) *(int*) pExPtrs;

        if ( *(int*) t != -529697949 )
        {
            return 0;
        }

        *(int*) __current_exception() = ( int ) t;
        int @as = *(int*) ( ( nint ) pExPtrs + 4 );
        *(int*) __current_exception_context() = @as;
        terminate();

        return 0;
    }

    /// <summary>
    /// Always throws, bundling the exception that stopped the load with the one raised during
    /// cleanup; qy calls it from both of its catch blocks.
    /// </summary>
    internal static void pu( Exception innerException, Exception nestedException )
    {
        throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException( "A nested exception occurred after the primary exception " +
                                                       "that caused the C++ module to fail to load.\n", innerException,
                                                       nestedException );
    }

    /// <summary>
    /// Throws ModuleLoadException with the message alone; rb uses the overload below, which adds
    /// the inner exception.
    /// </summary>
    internal static void pv( string errorMessage )
    {
        throw new CrtImplementationDetails.ModuleLoadException( errorMessage );
    }

    internal static void pv( string errorMessage, Exception innerException )
    {
        throw new CrtImplementationDetails.ModuleLoadException( errorMessage, innerException );
    }

    /// <summary>
    /// Adds handler to the module uninitializer's handlers; qs registers qx this way.
    /// </summary>
    internal static void pw( EventHandler handler )
    {
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler( handler );
    }

    /// <summary>
    /// Builds a System.Guid from the 16-byte native layout: a uint at 0, ushorts at 4 and 6, then
    /// bytes 8 to 15 in order, read in the machine's byte order.
    /// </summary>
    [ SecuritySafeCritical() ]
    internal static unsafe Guid px( _GUID* guid )
    {
        Guid t = new ( ( uint ) ( *(int*) guid ), *(ushort*) ( ( nint ) guid + 4 ), *(ushort*) ( ( nint ) guid + 6 ),
                       *(byte*) ( ( nint ) guid + 8 ), *(byte*) ( ( nint ) guid + 9 ), *(byte*) ( ( nint ) guid + 10 ),
                       *(byte*) ( ( nint ) guid + 11 ), *(byte*) ( ( nint ) guid + 12 ), *(byte*) ( ( nint ) guid + 13 ),
                       *(byte*) ( ( nint ) guid + 14 ), *(byte*) ( ( nint ) guid + 15 ) );

        return t;
    }

    /// <summary>
    /// Returns false while __scrt_native_dllmain_reason is 0 or 1 and true for any other value; for
    /// example, 2 gives true.
    /// </summary>
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        uint u = __scrt_native_dllmain_reason;

        switch ( u )
        {
        case 0:
        case 1:
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns 0 for any cookie; cookie is not read.
    /// </summary>
    [ SecuritySafeCritical() ]
    internal static unsafe int qa( void* cookie )
    {
        GC.KeepAlive( int.MaxValue );

        return 0;
    }

    /// <summary>
    /// Gives true when qb() holds and fh is false, or when qc() holds, fo is false and the native
    /// startup state is still uninitialized; &amp;&amp; groups before ||, and any other combination
    /// gives false.
    /// </summary>
    [ SecuritySafeCritical() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static bool qd()
    {
        int t;

        if ( qb() && !fh ||
             qc() && !fo && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized )
        {
            t = 1;
        }
        else
        {
            t = 0;
        }

        bool @as = ( byte ) t != 0;

        return @as;
    }

    /// <summary>
    /// Returns the current value of ff.
    /// </summary>
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static bool qe()
    {
        bool @as = ff;

        return @as;
    }

    /// <summary>
    /// qg through qm each reset one pinned field to its starting value: fj and fd to 0, fm to
    /// false, and fn, fk, fb and fe to NotStarted. Resetting fd re-arms the one-shot latch in qx.
    /// </summary>
    internal static void qg()
    {
        fj = 0;
    }

    internal static void qh()
    {
        fd = 0;
    }

    internal static void qi()
    {
        fm = false;
    }

    internal static void qj()
    {
        fn = CrtImplementationDetails.Progress.NotStarted;
    }

    internal static void qk()
    {
        fk = CrtImplementationDetails.Progress.NotStarted;
    }

    internal static void ql()
    {
        fb = CrtImplementationDetails.Progress.NotStarted;
    }

    internal static void qm()
    {
        fe = CrtImplementationDetails.Progress.NotStarted;
    }

    /// <summary>
    /// Stores the message before calling qf, so a failure in qf is reported with this text by any
    /// handler that reads the slot through mx, as rb's catch blocks do.
    /// </summary>
    [ SecuritySafeCritical() ]
    internal static unsafe void qo( CrtImplementationDetails.LanguageSupport* t )
    {
        rc( ( gcroot_String* ) t,
            "The C++ module failed to load while attempting to initialize the default appdomain.\n" );
        qf();
    }

    /// <summary>
    /// Follows the same pattern: the message names the unload-event registration step, and then qx
    /// is added as an unload handler through pw.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static unsafe void qs( CrtImplementationDetails.LanguageSupport* t )
    {
        rc( ( gcroot_String* ) t,
            "The C++ module failed to load during registration for the unload events.\n" );
        pw( new EventHandler( qx ) );
    }

    /// <summary>
    /// Runs _app_exit_callback; qx and qy both call it after decrementing fi.
    /// </summary>
    [ SecurityCritical() ]
    internal static void qu()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback and clears fh. When fl is set, it also calls _cexit, returns the native
    /// startup state to uninitialized and clears fl. fo is cleared in every case, and cookie is not
    /// read.
    /// </summary>
    [ SecurityCritical() ]
    internal static unsafe int qv( void* cookie )
    {
        _exit_callback();
        fh = false;

        if ( fl )
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            fl = false;
        }

        fo = false;

        return 0;
    }

    /// <summary>
    /// Unload handler registered by qs. It acts only when fj is nonzero, and the exchange on fd
    /// lets only the first caller through; a later event finds fd already at 1 and returns.
    /// </summary>
    [ ReliabilityContract( Consistency.WillNotCorruptState, Cer.Success ) ]
    [ PrePrepareMethod() ]
    [ SecurityCritical() ]
    internal static void qx( object A_0, EventArgs A_1 )
    {
        if ( fj != 0 )
        {
            int t = Interlocked.Exchange( ref fd, 1 );

            if ( t == 0 )
            {
                // fi is decremented before qu runs, and qw depends on that result: fi going from 2
                // to 1 runs qu only, and fi going from 1 to 0 runs qu and then qw.
                int @as = Interlocked.Decrement( ref fi );
                bool by = @as == 0;

                qu();

                if ( ( byte ) ( by ? 1 : 0 ) != 0 )
                {
                    qw();
                }
            }
        }
    }

    /// <summary>
    /// Undo path for rb after fi was incremented. It performs the same decrement, qu and
    /// conditional qw as qx, but without the fj and fd checks. Any exception raised there is passed
    /// with the incoming innerException to pu, which throws, so this method returns normally only
    /// when the cleanup completes.
    /// </summary>
    [ ReliabilityContract( Consistency.WillNotCorruptState, Cer.Success ) ]
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static unsafe void qy( CrtImplementationDetails.LanguageSupport* t, Exception innerException )
    {
        try
        {
            int @as = Interlocked.Decrement( ref fi );
            bool by = @as == 0;

            qu();

            if ( ( byte ) ( by ? 1 : 0 ) != 0 )
            {
                qw();
            }
        }
        catch ( System.Exception object0 )
        {
            System.Exception ex0 = object0;
            pu( innerException, ex0 );
        }
        catch
        {
            pu( innerException, null );
        }
    }

    /// <summary>
    /// Allocates the message handle at the start of LanguageSupport with a null target; rc, mx and
    /// ra all use this slot, so it must run first.
    /// </summary>
    [ SecurityCritical() ]
    internal static unsafe CrtImplementationDetails.LanguageSupport* qz( CrtImplementationDetails.LanguageSupport* t )
    {
        mr( ( gcroot_String* ) t );

        return t;
    }

    /// <summary>
    /// Frees the message handle and zeroes the slot; no message can be stored or read afterwards
    /// until qz runs again.
    /// </summary>
    [ SecurityCritical() ]
    internal static unsafe void ra( CrtImplementationDetails.LanguageSupport* t )
    {
        mq( ( gcroot_String* ) t );
    }

    /// <summary>
    /// Loads the module: it stores a general failure message, increments fi inside a constrained
    /// finally block, then runs qt. On any exception it undoes the increment through qy only if the
    /// increment happened, then throws ModuleLoadException through pv with the message last stored
    /// in the slot, which steps such as qo and qs may have replaced.
    /// </summary>
    [ ReliabilityContract( Consistency.WillNotCorruptState, Cer.Success ) ]
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static unsafe void rb( CrtImplementationDetails.LanguageSupport* t )
    {
        bool @as = false;
        RuntimeHelpers.PrepareConstrainedRegions();

        try
        {
            rc( ( gcroot_String* ) t, "The C++ module failed to load.\n" );
            RuntimeHelpers.PrepareConstrainedRegions();

            // With the increment in the finally block of an empty try, the runtime treats the
            // increment and the flag write as one region that a thread abort cannot split, so @as
            // is true exactly when fi was raised.
            try
            {
            }
            finally
            {
                int by = Interlocked.Increment( ref fi );
                @as = true;
            }

            qt( t );
        }
        catch ( System.Exception object0 )
        {
            System.Exception ex0 = object0;

            // qy has to run before pv, because pv always throws.
            if ( @as )
            {
                qy( t, ex0 );
            }

            pv( mx( ( gcroot_String* ) t ), ex0 );
        }
        catch
        {
            if ( @as )
            {
                qy( t, null );
            }

            pv( mx( ( gcroot_String* ) t ), null );
        }
    }

    /// <summary>
    /// Sets the target of the handle already in the slot and returns the slot; qz must have
    /// allocated it.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static unsafe gcroot_String*
        rc( gcroot_String* @as, string t )
    {
        nint @do = new IntPtr( *(int*) @as );
        GCHandle @if = ( GCHandle ) @do;
        @if.Target = t;

        return @as;
    }

    /// <summary>
    /// Returns the GCHandle stored in ga, boxed as a ValueType, or null when ga is null.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static unsafe ValueType rd()
    {
        if ( ga != null )
        {
            nint t = new IntPtr( ga );

            return ( ValueType ) ( GCHandle.FromIntPtr( t ) );
        }

        return null;
    }

    /// <summary>
    /// Clears ga before passing value to rf.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static unsafe void re( object value )
    {
        ga = null;

        rf( value );
    }

    /// <summary>
    /// Returns true when rg returns an object; rn, ro and rp use it to tell whether a lock object
    /// exists.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static bool ri()
    {
        int t;

        if ( rg() == null )
        {
            t = 0;
        }
        else
        {
            t = 1;
        }

        bool @as = ( byte ) t != 0;

        return @as;
    }

    /// <summary>
    /// On first use it creates a lock object through re and restarts gb at 0, then counts this use;
    /// two calls leave gb at 2.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static void rj()
    {
        if ( ri() == false )
        {
            re( new object() );
            gb = 0;
        }

        gb = gb + 1;
    }

    /// <summary>
    /// Drops one use; when gb reaches 0, for example after two rj calls and two rk calls, rh runs.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static void rk()
    {
        gb = gb - 1;

        if ( gb == 0 )
        {
            rh();
        }
    }

    /// <summary>
    /// The Enter in rl and the Exit in rm must pair on the same rg object; rn and ro wrap them and
    /// skip both when no lock object exists.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static void rl()
    {
        Monitor.Enter( rg() );
    }

    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static void rm()
    {
        Monitor.Exit( rg() );
    }

    /// <summary>
    /// Locks only when a lock object exists and returns whether it did; _atexit_helper leaves the
    /// list untouched when this is false.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static bool rn()
    {
        bool t = false;

        if ( ri() != false )
        {
            rl();
            t = true;
        }

        return t;
    }

    /// <summary>
    /// Mirror of rn: releases the lock only if a lock object exists, and returns whether it did.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static bool ro()
    {
        bool t = false;

        if ( ri() != false )
        {
            rm();
            t = true;
        }

        return t;
    }

    /// <summary>
    /// Adds a use through rj and reports whether a lock object now exists; both _initatexit methods
    /// branch on this result.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static bool rp()
    {
        rj();
        bool t = ri();

        return t;
    }

    /// <summary>
    /// Removes one use through rk.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static void rq()
    {
        rk();
    }

    /// <summary>
    /// Appends func to an exit list described by its encoded begin and end pointers and its
    /// capacity in 4-byte entries, growing the block when it is full. It returns 0 only when the
    /// entry was stored; a null func, a missing lock object or an out-of-memory failure all give
    /// -1.
    /// </summary>
    [ SecurityCritical() ]
    internal static unsafe int
        _atexit_helper( delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e )
    {
        bool t = true;
        delegate*<void>* @as, by;
        uint @do, @if;
        nint @in;
        uint @is;
        nint on;
        uint @or;
        int wc;
        delegate*<void> wd = null;

        if ( func == null )
        {
            return -1;
        }

        // All list work runs under the rn lock, which the finally block releases through ro even
        // when reallocation throws.
        if ( rn() == t )
        {
            try
            {
                @as = ( delegate*<void>* ) DecodePointer( ( void* ) *(int*) __ponexitbegin_e );
                by = ( delegate*<void>* ) DecodePointer( ( void* ) *(int*) __ponexitend_e );
                // wc is the used length in bytes, and the block counts as full when that many
                // 4-byte entries reach the capacity. For example, capacity 32 with 32 entries
                // gives wc = 128, 128 >> 2 = 32, and 31 < 32 triggers growth.
                wc = ( int ) ( ( nint ) by - ( nint ) @as );

                if ( ( uint ) ( *(int*) __pexit_list_size - 1 ) < ( ( uint ) wc >> 2 ) )
                {
                    nint we, wf, wg, wh;

                    try
                    {
                        // Growth adds the current byte size, capped at 2048 bytes, and raises the
                        // capacity by the same amount in entries, capped at 512. So 32 entries in
                        // 128 bytes become 64 entries in 256 bytes, and 1024 entries in 4096 bytes
                        // become 1536 entries in 6144 bytes.
                        @if = ( uint ) ( *(int*) __pexit_list_size * 4 );

                        if ( @if < 2048u )
                        {
                            @or = @if;
                        }
                        else
                        {
                            @or = 2048;
                        }

                        wh = new IntPtr( ( int ) ( @if + @or ) );
                        wg = new IntPtr( ( void* ) @as );
                        on = System.Runtime.InteropServices.Marshal.ReAllocHGlobal( wg, wh );

                        System.IntPtr wk = on;

                        by = ( delegate*<void>* ) ( ( nint ) wk.ToPointer() + wc );
                        @as = ( delegate*<void>* ) wk.ToPointer();

                        @do = ( uint ) ( *(int*) __pexit_list_size );

                        if ( 512u < @do )
                        {
                            @is = 512;
                        }
                        else
                        {
                            @is = @do;
                        }

                        *(int*) __pexit_list_size = ( int ) ( @do + @is );
                    }
                    catch ( OutOfMemoryException )
                    {
                        // If the larger reallocation runs out of memory, a second attempt grows
                        // the block by only 4 entries (16 bytes); if that also fails, the outer
                        // catch swallows the exception and the stored pointers are not written.
                        wf = new IntPtr( *(int*) __pexit_list_size * 4 + 16 );
                        we = new IntPtr( ( void* ) @as );
                        @in = System.Runtime.InteropServices.Marshal.ReAllocHGlobal( we, wf );

                        System.IntPtr wi2 = @in;
                        by = ( delegate*<void>* ) ( ( (nint)wi2.ToPointer() ) - ( nint ) @as + ( nint ) by );
                        @as = ( delegate*<void>* ) wi2.ToPointer();

                        *(int*) __pexit_list_size = *(int*) __pexit_list_size + 4;
                    }
                }

                *by = func;
                by = ( delegate*<void>* ) ( ( nint ) by + 4 );
                // wd is set only after func is stored, so the test after the finally block can
                // tell success from a swallowed exception; both pointers are re-encoded before
                // they are written back.
                wd = func;
                *(int*) __ponexitbegin_e = ( int ) EncodePointer( @as );
                *(int*) __ponexitend_e = ( int ) EncodePointer( by );
            }
            catch ( OutOfMemoryException )
            {
            }
            finally
            {
                ro();
            }

            if ( wd != null )
            {
                return 0;
            }
        }

        return -1;
    }

    /// <summary>
    /// Takes a use of the lock object through rp and, when one exists, allocates 128 bytes for 32
    /// entries and sets begin and end to the same encoded pointer with capacity 32; it returns 1 on
    /// that path and 0 otherwise.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static unsafe int _initatexit_m()
    {
        bool t = true;
        int @as = 0;

        if ( rp() == t )
        {
            System.IntPtr by = System.Runtime.InteropServices.Marshal.AllocHGlobal( 128 );
            __onexitbegin_m = ( delegate*<void>* ) EncodePointer( by.ToPointer() );
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            @as = 1;
        }

        return @as;
    }

    /// <summary>
    /// Performs the same setup for this class's app-domain list fields, but it returns 1 even when
    /// rp reports no lock object and the fields are left unset.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static unsafe int _initatexit_app_domain()
    {
        bool t = true;

        if ( rp() == t )
        {
            System.IntPtr @as = System.Runtime.InteropServices.Marshal.AllocHGlobal( 128 );
            __onexitbegin_app_domain = ( delegate*<void>* ) EncodePointer( @as.ToPointer() );
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }

        return 1;
    }

    /// <summary>
    /// Returns the handle of the module that defines ThisModule; rs resolves tokens against it.
    /// </summary>
    [ DebuggerStepThrough() ]
    internal static ModuleHandle rr()
    {
        return typeof( CrtImplementationDetails.ThisModule ).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the incoming value as a metadata method token, resolves it in this module and returns
    /// the method's native entry point; a token that does not name a method in the module makes
    /// ResolveMethodHandle throw.
    /// </summary>
    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static unsafe delegate*<void*> rs( delegate*<void*> methodToken )
    {
        IntPtr t;
        RuntimeMethodHandle @as;
        ModuleHandle by = rr();

        @as = by.ResolveMethodHandle( ( int ) methodToken );

        t = @as.GetFunctionPointer();

        return ( delegate*<void*> )( t.ToPointer() );
    }
}
