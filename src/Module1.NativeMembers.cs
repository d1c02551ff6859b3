/*
 * Holds Module1's process-wide native state and the bridges between the native recorder engine and
 * the managed wrappers. Each field marked FixedAddressValueType keeps one fixed address, so native
 * code and the pinned pointers in _atexit_m can work on it in place. The small unsafe helpers read
 * and write recording and ripper jobs at fixed byte offsets. CUnmanagedDvdRecorderVirtuals and
 * GetCUnmanagedDvdRecorderVtable turn the managed handlers into the function-pointer table that
 * every native recorder made by DvdRecorderWrapper points at.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.CompilerServices;
using System.Diagnostics;

// Module1's native side: the C runtime's state, exit list and lock, the native half's ripper and recorder calls,
// the recording item's members and the native recorder's vtable.
internal partial class Module1
{
    [ FixedAddressValueType() ] internal static bool fh;

    [ FixedAddressValueType() ] internal static bool fo;

    [ FixedAddressValueType() ] internal static bool ff;

    [ FixedAddressValueType() ] internal static bool fl;

    [ FixedAddressValueType() ] internal static int fi;

    /// <summary>
    /// The begin and end of the exit list, which _atexit_m passes by address, together with
    /// __exit_list_size, to _atexit_helper.
    /// </summary>
    [ FixedAddressValueType() ] internal static unsafe delegate*<void>* __onexitbegin_m;

    [ FixedAddressValueType() ] internal static unsafe delegate*<void>* __onexitend_m;

    [ FixedAddressValueType() ] internal static uint __exit_list_size;

    [ FixedAddressValueType() ] internal static uint __scrt_native_dllmain_reason;

    [ FixedAddressValueType() ] internal static __scrt_native_startup_state __scrt_current_native_startup_state;

    /// <summary>
    /// With ThisCall, p0 is passed as the native this pointer, and every DllImport here uses it;
    /// SetLastError lets Marshal.GetLastWin32Error read the error afterwards.
    /// </summary>
    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void um( ATL.NativeObject* p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void le( int p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void lg();

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void mv( std.vector* p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void nc( std.allocator* p0, std._List_node* p1 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void pk( std.__non_rtti_object* p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void pl( std.bad_alloc* p0 );

    /// <summary>
    /// With U1, the return is marshalled as a one-byte bool instead of the default four-byte Win32
    /// BOOL.
    /// </summary>
    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static extern bool qb();

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static extern bool qc();

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void qf();

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void qt( CrtImplementationDetails.LanguageSupport* p0 );

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void qw();

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void nn();

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void _app_exit_callback();

    [ MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern void _exit_callback();

    /// <summary>
    /// Pins the three exit-list fields and passes their addresses, not their values, so that
    /// whatever _atexit_helper changes lands in the fields themselves; its result is returned
    /// unchanged.
    /// </summary>
    [ SecurityCritical() ]
    internal static unsafe int _atexit_m( delegate*<void> func )
    {
        fixed ( uint* pexit_list_size = &__exit_list_size )
        fixed ( delegate*<void>** ponexitend = &__onexitend_m, ponexitbegin = &__onexitbegin_m )
        {
            return _atexit_helper( func, pexit_list_size, ponexitend, ponexitbegin );
        }
    }

    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static unsafe void rf( object value )
    {
        // Each call allocates a new normal GCHandle for value and overwrites ga with the handle's
        // IntPtr form as a raw pointer.
        ga = GCHandle.ToIntPtr( GCHandle.Alloc( value ) ).ToPointer();
    }

    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static object rg()
    {
        ValueType handle = rd();

        // When rd gives null, rg returns null; otherwise the boxed GCHandle is unboxed and its
        // Target is returned.
        return handle == null ? null : ( ( GCHandle ) handle ).Target;
    }

    [ DebuggerStepThrough() ]
    [ SecurityCritical() ]
    internal static unsafe void rh()
    {
        ValueType handle = rd();

        // The handle is freed and ga is cleared; when rd gives null, nothing happens.
        if ( handle != null )
        {
            ( ( GCHandle ) handle ).Free();
            ga = null;
        }
    }

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void vg( RSDvdRipper.CDvdRipper* p0 );

    /// <summary>
    /// IsAvailable, Stop, IsRunning, WasCanceled and GetProgressInPercent all take as p0 the native
    /// recorder that DvdRecorderWrapper allocated.
    /// </summary>
    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static extern unsafe bool IsAvailable( CUnmanagedDvdRecorder* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static extern unsafe bool Stop( CUnmanagedDvdRecorder* p0, [ MarshalAs( UnmanagedType.U1 ) ] bool p1 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static extern unsafe bool IsRunning( CUnmanagedDvdRecorder* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    [ return: MarshalAs( UnmanagedType.U1 ) ]
    internal static extern unsafe bool WasCanceled( CUnmanagedDvdRecorder* p0 );

    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe double GetProgressInPercent( CUnmanagedDvdRecorder* p0 );

    /// <summary>
    /// DvdRecorderWrapper passes its recorder and item once both are built, and passes nulls for
    /// both before it frees them.
    /// </summary>
    [ DllImport( "DvdRipperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall ) ]
    [ MethodImpl( MethodImplOptions.Unmanaged ) ]
    [ SuppressUnmanagedCodeSecurity() ]
    internal static extern unsafe void RegisterDvdRecorder( ITormeraManager* p0,
                                                            CUnmanagedDvdRecorder* p1,
                                                            CDvdRecorderTormeraItem* p2 );

    /// <summary>
    /// Clears a recording job's track state: the recorded duration becomes 0, the byte at offset 40
    /// becomes 0 and the finished flag becomes false.
    /// </summary>
    internal static unsafe void ResetTrackStatus( CUnmanagedDvdRecorderJob* t )
    {
        SetRecordedDuration( t, 0 );
        *(sbyte*) ( ( nint ) t + 40 ) = 0;
        SetFinished( t, false );
    }

    /// <summary>
    /// The job result lives in the PPInputFile embedded at offset 48 of the job. mb gets that
    /// address and jobResult, and Program reads the path back from the same offset.
    /// </summary>
    internal static unsafe void SetJobResult( CUnmanagedDvdRecorderJob* t,
                                              IPostProcessingQueue.PPInputFile* jobResult )
    {
        mb( ( IPostProcessingQueue.PPInputFile* ) ( ( nint ) t + 48 ), jobResult );
    }

    /// <summary>
    /// Copies the two 32-bit words of a container base from A_0 to t; na and mm pass their
    /// arguments on here, so all three copy the same 8 bytes.
    /// </summary>
    internal static unsafe void nb( std._Container_base0_* t, std._Container_base0_* A_0 )
    {
        *(int*) t = *(int*) A_0;
        *(int*) ( ( nint ) t + 4 ) = *(int*) ( ( nint ) A_0 + 4 );
    }

    internal static unsafe void na( std._Container_base12_* t, std._Container_base12_* A_0 )
    {
        nb( ( std._Container_base0_* ) t, ( std._Container_base0_* ) A_0 );
    }

    internal static unsafe void mm( std.vector* t, std.vector* A_0 )
    {
        nb( ( std._Container_base0_* ) t, ( std._Container_base0_* ) A_0 );
    }

    /// <summary>
    /// Index 8 of the vtable; the slot at offset 8 of the native recorder, which
    /// DvdRecorderWrapper's constructor filled, goes to op, and OnBeginTrackProgress is called on
    /// the result.
    /// </summary>
    internal static unsafe void OnBeginTrackProgress( CUnmanagedDvdRecorder* t )
    {
        op( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) t + 8 ) ).OnBeginTrackProgress();
    }

    /// <summary>
    /// Byte 40 becomes 1 and byte 41 takes wasCancelled, so Stop(true) leaves 1 and 1 in the two
    /// bytes Program reads back.
    /// </summary>
    internal static unsafe void Stop( CUnmanagedDvdRipperJob* t,
                                      [ MarshalAs( UnmanagedType.U1 ) ] bool wasCancelled )
    {
        *(sbyte*) ( ( nint ) t + 40 ) = 1;
        *(bool*) ( ( nint ) t + 41 ) = wasCancelled;
    }

    /// <summary>
    /// Each delegate matches one vtable entry's signature, with the native recorder as its first
    /// argument.
    /// </summary>
    internal unsafe delegate void RecorderEvent( CUnmanagedDvdRecorder* t );

    internal unsafe delegate void RecorderSessionEvent( CUnmanagedDvdRecorder* t, int sessionId );

    internal unsafe delegate void RecorderStopEvent( CUnmanagedDvdRecorder* t,
                                                     [ MarshalAs( UnmanagedType.U1 ) ] bool wasCanceled );

    internal unsafe delegate void RecorderFinishEvent( CUnmanagedDvdRecorder* t,
                                                       [ MarshalAs( UnmanagedType.U1 ) ] bool wasCanceled,
                                                       [ MarshalAs( UnmanagedType.U1 ) ] bool isDamaged );

    internal unsafe delegate void RecorderJobResultEvent( CUnmanagedDvdRecorder* t,
                                                          IPostProcessingQueue.PPInputFile* fileInfo );

    // CUnmanagedDvdRecorder's virtual functions, in the order of its vtable, through which the engine calls them.
    internal static readonly unsafe Delegate[] CUnmanagedDvdRecorderVirtuals = new Delegate[]
    {
        new RecorderSessionEvent( OnBeginSession ), new RecorderEvent( OnEndSession ),
        new RecorderEvent( OnStartConfiguration ), new RecorderStopEvent( OnStopConfiguration ),
        new RecorderEvent( OnStartRecording ), new RecorderFinishEvent( OnFinishedRecording ),
        new RecorderEvent( OnStartPostProcessing ), new RecorderEvent( OnFinishedPostProcessing ),
        new RecorderEvent( OnBeginTrackProgress ), new RecorderFinishEvent( OnEndTrackProgress ),
        new RecorderEvent( OnResetTrackStatus ), new RecorderJobResultEvent( OnSetJobResult )
    };

    /// <summary>
    /// The table is shared by all native recorders. The static readonly array keeps the delegates
    /// alive, and their function pointers stay callable only while the delegates live.
    /// </summary>
    [ FixedAddressValueType() ] internal static unsafe IntPtr* CUnmanagedDvdRecorderVtable;

    internal static unsafe IntPtr* GetCUnmanagedDvdRecorderVtable()
    {
        // Built on first use with one IntPtr per handler, 12 × 8 = 96 bytes in a 64-bit process.
        // Entry i holds the pointer for delegate i, so RecorderEvent.SetJobResult, value 11,
        // reaches OnSetJobResult.
        if ( CUnmanagedDvdRecorderVtable == null )
        {
            IntPtr* vtable = ( IntPtr* ) @new( ( uint ) ( CUnmanagedDvdRecorderVirtuals.Length * IntPtr.Size ) );

            for ( int i = 0; i < CUnmanagedDvdRecorderVirtuals.Length; i = i + 1 )
            {
                vtable[ i ] = Marshal.GetFunctionPointerForDelegate( CUnmanagedDvdRecorderVirtuals[ i ] );
            }

            CUnmanagedDvdRecorderVtable = vtable;
        }

        return CUnmanagedDvdRecorderVtable;
    }
}
