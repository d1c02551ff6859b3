using System;
using System.Runtime.InteropServices;
using ManagedInterfaces;
using PostProcessing;

// DvdRecorderWrapper and its native half: what makes and frees the native recorder and its recording item, and the track events it raises.
public partial class DvdRecorderWrapper
{
    public unsafe DvdRecorderWrapper( ITormeraManager* pTormeraManager,
                                      IFeaturesValidator featuresValidator,
                                      IPostProcessing postProcessing )
    {
        CUnmanagedDvdRecorder* t;
        CDvdRecorderTormeraItem* @as;
        nint by;

        m_pTormeraManager = pTormeraManager;
        m_featuresValidator = featuresValidator;
        m_postProcessing = postProcessing;
        m_listeners = new DvdRecorderListeners();

        t = ( CUnmanagedDvdRecorder* ) Module1.@new( 24u );
        *(IntPtr**) t = Module1.GetCUnmanagedDvdRecorderVtable();
        by = ( nint ) GCHandle.Alloc( this );
        *(int*) ( ( nint ) t + 8 ) = ( int ) by;
        m_pDvdRecorder = t;

        @as = ( CDvdRecorderTormeraItem* ) Module1.@new( 320u );
        Module1.mt( ( gcroot_Object* ) ( ( nint ) @as + 48 + 52 ) );
        Module1.mr( ( gcroot_String* ) ( ( nint ) @as + 48 + 204 ) );
        Module1.mp( ( gcroot_TagsCollection* ) ( ( nint ) @as + 48 + 208 ) );
        m_pDvdRecorderTormeraItem = @as;

        Module1.RegisterDvdRecorder( pTormeraManager, t, @as );
    }

    private unsafe void Destructor()
    {
        CUnmanagedDvdRecorder* t = m_pDvdRecorder;
        CDvdRecorderTormeraItem* @as = m_pDvdRecorderTormeraItem;

        if ( t != null )
        {
            Module1.RegisterDvdRecorder( m_pTormeraManager, null, null );
            Module1.oq( ( gcroot_DvdRecorderWrapper* ) ( ( nint ) t + 8 ) );
            Module1.free( t );
            m_pDvdRecorder = null;
            Module1.lu( ( CUnmanagedDvdRecorderJob* ) @as );
            Module1.ms( ( gcroot_Object* ) ( ( nint ) @as + 48 + 52 ) );
            Module1.mq( ( gcroot_String* ) ( ( nint ) @as + 48 + 204 ) );
            Module1.mo( ( gcroot_TagsCollection* ) ( ( nint ) @as + 48 + 208 ) );
            Module1.free( @as );
            m_pDvdRecorderTormeraItem = null;
        ; }
    }

    public void OnBeginTrackProgress()
    {
        m_isTrackInProgress = true;
        m_listeners.NotifyBeginTrackProgress();
    }

    public void OnEndTrackProgress( [ MarshalAs( UnmanagedType.U1 ) ] bool wasCanceled, [ MarshalAs( UnmanagedType.U1 ) ] bool isDamaged )
    {
        m_isTrackInProgress = false;
        m_listeners.NotifyEndTrackProgress( wasCanceled, isDamaged );
    }
}
