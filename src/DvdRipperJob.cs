/*
 * Wraps a native DVD ripper job as a PPQJob: GetUnmanagedJob hands out the raw pointer, and Stop
 * and UpdateProgress pass their values to native functions. Disposing leaves the pointer as it is.
 */
using System;
using System.Runtime.InteropServices;

public class DvdRipperJob : PostProcessing.PPQJob, IDisposable
{
    private unsafe CUnmanagedDvdRipperJob* m_pJob;

    public unsafe DvdRipperJob(CUnmanagedDvdRipperJob* pJob)
    {
        m_pJob = pJob;
    }

    private void Destructor()
    {
    }

    public unsafe override IntPtr GetUnmanagedJob()
    {
        return new IntPtr(m_pJob);
    }

    public unsafe void Stop([MarshalAs(UnmanagedType.U1)] bool wasCancelled)
    {
        // With a null job pointer, Stop and UpdateProgress do nothing except keep the object
        // alive.
        if (m_pJob != null)
        {
            Module1.Stop(m_pJob, wasCancelled);
        }
        GC.KeepAlive(this);
    }

    public unsafe void UpdateProgress(int percentDone)
    {
        if (m_pJob != null)
        {
            Module1.UpdateProgress(m_pJob, percentDone);
        }
        GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            Destructor();
        }
    }

    public sealed override void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
