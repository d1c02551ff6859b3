/*
 * Wraps a native post-processing queue job pointer as a PPQJob so queue code can get it back
 * through GetUnmanagedJob; disposing runs an empty Destructor and leaves the pointer as it is.
 */
using System;

public class DvdRecorderJob : PostProcessing.PPQJob, System.IDisposable
{
    private unsafe IPostProcessingQueue.CJob* m_pJob;

    public unsafe DvdRecorderJob(IPostProcessingQueue.CJob* pJob)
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
