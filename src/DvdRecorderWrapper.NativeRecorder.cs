/*
 * Builds and frees the native recorder and recording item behind a DvdRecorderWrapper. The
 * constructor points the recorder's first word at Module1's shared vtable and keeps a GCHandle to
 * the wrapper at offset 8, so that engine calls through the vtable find this object again.
 * Registration with the manager comes last, once both blocks are ready, and Destructor undoes it
 * first.
 */
using System;
using System.Runtime.InteropServices;
using ManagedInterfaces;
using PostProcessing;

// DvdRecorderWrapper's native half: what makes and frees its native recorder and recording item, and the track events it raises.
public partial class DvdRecorderWrapper
{
    public unsafe DvdRecorderWrapper( ITormeraManager* pTormeraManager,
                                      IFeaturesValidator featuresValidator,
                                      IPostProcessing postProcessing )
    {
        CUnmanagedDvdRecorder* recorder;
        CDvdRecorderTormeraItem* item;
        nint handle;

        m_pTormeraManager = pTormeraManager;
        m_featuresValidator = featuresValidator;
        m_postProcessing = postProcessing;
        m_listeners = new DvdRecorderListeners();

        recorder = ( CUnmanagedDvdRecorder* ) Module1.@new( ( uint ) sizeof( CUnmanagedDvdRecorder ) );
        *(IntPtr**) recorder = Module1.GetCUnmanagedDvdRecorderVtable();
        handle = ( nint ) GCHandle.Alloc( this );
        *(int*) ( ( nint ) recorder + 8 ) = ( int ) handle;
        m_pDvdRecorder = recorder;

        item = ( CDvdRecorderTormeraItem* ) Module1.@new( ( uint ) sizeof( CDvdRecorderTormeraItem ) );
        // The gcroot slots at offsets 52, 204 and 208 of the PPInputFile at offset 48 go to mt, mr
        // and mp here, and to ms, mq and mo in Destructor.
        Module1.mt( ( gcroot_Object* ) ( ( nint ) item + 48 + 52 ) );
        Module1.mr( ( gcroot_String* ) ( ( nint ) item + 48 + 204 ) );
        Module1.mp( ( gcroot_TagsCollection* ) ( ( nint ) item + 48 + 208 ) );
        m_pDvdRecorderTormeraItem = item;

        Module1.RegisterDvdRecorder( pTormeraManager, recorder, item );
    }

    private unsafe void Destructor()
    {
        CUnmanagedDvdRecorder* recorder = m_pDvdRecorder;
        CDvdRecorderTormeraItem* item = m_pDvdRecorderTormeraItem;

        // The constructor sets both pointers together, so one check covers both, and nulling them
        // makes a second call do nothing.
        if ( recorder != null )
        {
            Module1.RegisterDvdRecorder( m_pTormeraManager, null, null );
            Module1.oq( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) recorder + 8 ) );
            Module1.free( recorder );
            m_pDvdRecorder = null;
            Module1.lu( ( CUnmanagedDvdRecorderJob* ) item );
            Module1.ms( ( gcroot_Object* ) ( ( nint ) item + 48 + 52 ) );
            Module1.mq( ( gcroot_String* ) ( ( nint ) item + 48 + 204 ) );
            Module1.mo( ( gcroot_TagsCollection* ) ( ( nint ) item + 48 + 208 ) );
            Module1.free( item );
            m_pDvdRecorderTormeraItem = null;
        }
    }

    public void OnBeginTrackProgress()
    {
        // The flag changes before listeners are told, so a listener asking IsTrackInProgress
        // during the call sees the new value.
        m_isTrackInProgress = true;
        m_listeners.NotifyBeginTrackProgress();
    }

    public void OnEndTrackProgress( [ MarshalAs( UnmanagedType.U1 ) ] bool wasCanceled, [ MarshalAs( UnmanagedType.U1 ) ] bool isDamaged )
    {
        m_isTrackInProgress = false;
        m_listeners.NotifyEndTrackProgress( wasCanceled, isDamaged );
    }
}
