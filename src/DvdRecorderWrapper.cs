/*
 * Presents a native DVD recorder as the managed IDvdRecorder. Status and control queries go
 * straight to native functions with m_pDvdRecorder. Recorder events that arrive through the On
 * methods are passed on to the registered listeners through DvdRecorderListeners. Session start
 * and end only store or clear the session id, and the track-status and job-result calls go to the
 * native Tormera item pointer rather than to the recorder.
 */
using System;
using System.Runtime.InteropServices;
using DVDRip;

public partial class DvdRecorderWrapper : IDvdRecorder, IDisposable
{
    private unsafe CDvdRecorderTormeraItem* m_pDvdRecorderTormeraItem;

    private unsafe CUnmanagedDvdRecorder* m_pDvdRecorder;

    private DvdRecorderListeners m_listeners;

    private unsafe ITormeraManager* m_pTormeraManager;

    private ManagedInterfaces.IFeaturesValidator m_featuresValidator;

    private bool m_isTrackInProgress;

    private int m_sessionId;

    private PostProcessing.IPostProcessing m_postProcessing;

    private void VirtualDestructor()
    {
        Destructor();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsAvailable()
    {
        bool result = Module1.IsAvailable(m_pDvdRecorder);
        // KeepAlive keeps this wrapper reachable until the native call has returned, so it cannot
        // be collected and cleaned up while m_pDvdRecorder is still in use; the other methods that
        // call native code follow the same pattern.
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool Stop([MarshalAs(UnmanagedType.U1)] bool cancel)
    {
        bool result = Module1.Stop(m_pDvdRecorder, cancel);
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsRunning()
    {
        bool result = Module1.IsRunning(m_pDvdRecorder);
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool WasCanceled()
    {
        bool result = Module1.WasCanceled(m_pDvdRecorder);
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool IsTrackInProgress()
    {
        // Answered from the managed flag alone, with no native call, so no KeepAlive is needed
        // here.
        return m_isTrackInProgress;
    }

    public virtual unsafe double GetProgressInPercent()
    {
        double result = Module1.GetProgressInPercent(m_pDvdRecorder);
        GC.KeepAlive(this);
        return result;
    }

    public virtual void AddListener(IDvdRecorderListener listener)
    {
        m_listeners.Add(listener);
    }

    public virtual void RemoveListener(IDvdRecorderListener listener)
    {
        m_listeners.Remove(listener);
    }

    public virtual void Uninitialize()
    {
    }

    public void OnBeginSession(int sessionId)
    {
        m_sessionId = sessionId;
    }

    public void OnEndSession()
    {
        // Zero is the value left here after OnEndSession.
        m_sessionId = 0;
    }

    /// <summary>
    /// Each event reaches the listeners synchronously on the caller's thread and under the
    /// listeners' lock before this method returns, and any exception from a listener comes back
    /// through it.
    /// </summary>
    public void OnStartConfiguration()
    {
        m_listeners.NotifyStartConfiguration();
    }

    public void OnStopConfiguration([MarshalAs(UnmanagedType.U1)] bool wasCanceled)
    {
        m_listeners.NotifyStopConfiguration(wasCanceled);
    }

    public void OnStartRecording()
    {
        m_listeners.NotifyStartRecording();
    }

    public void OnFinishedRecording([MarshalAs(UnmanagedType.U1)] bool wasCanceled, [MarshalAs(UnmanagedType.U1)] bool isDamaged)
    {
        m_listeners.NotifyFinishedRecording(wasCanceled, isDamaged);
    }

    public void OnStartPostProcessing()
    {
        m_listeners.NotifyStartPostProcessing();
    }

    public void OnFinishedPostProcessing()
    {
        m_listeners.NotifyFinishedPostProcessing();
    }

    public unsafe void OnResetTrackStatus()
    {
        // The Tormera item pointer is reinterpreted as a CUnmanagedDvdRecorderJob pointer for this
        // call and for SetJobResult.
        Module1.ResetTrackStatus((CUnmanagedDvdRecorderJob*)m_pDvdRecorderTormeraItem);
        GC.KeepAlive(this);
    }

    public unsafe void OnSetJobResult(IPostProcessingQueue.PPInputFile* fileInfo)
    {
        Module1.SetJobResult((CUnmanagedDvdRecorderJob*)m_pDvdRecorderTormeraItem, fileInfo);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Either flag ends in Destructor, directly or through VirtualDestructor.
    /// </summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            VirtualDestructor();
        }
        else
        {
            Destructor();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
