/*
 * Tests the managed job wrappers over native job structs kept on the stack: progress and stop
 * reach the native struct, and both jobs return the pointer they were given.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class PostProcessingJobTests
{
    [Fact]
    public void ProgressAndACancelledStopReachTheNativeJob()
    {
        var native = new CUnmanagedDvdRipperJob();
        using (var job = new DvdRipperJob(&native))
        {
            job.UpdateProgress(60);
            job.Stop(true);

            Assert.Equal((IntPtr)(&native), job.GetUnmanagedJob());
        }

        // Reads raw memory at fixed byte offsets in the native struct, so these checks break if
        // its field layout changes.
        Assert.Equal(60, *(int*)((nint)(&native) + 36));
        Assert.Equal(new byte[] { 1, 1 }, new[] { *(byte*)((nint)(&native) + 40), *(byte*)((nint)(&native) + 41) });
    }

    [Fact]
    public void AJobWithoutANativeJobIgnoresProgressAndStop()
    {
        // A null native pointer is allowed, and progress and stop calls then do nothing.
        using (var job = new DvdRipperJob(null))
        {
            job.UpdateProgress(60);
            job.Stop(false);

            Assert.Equal(IntPtr.Zero, job.GetUnmanagedJob());
        }
    }

    [Fact]
    public void ARecorderJobHandsBackItsNativeJob()
    {
        var native = new IPostProcessingQueue.CJob();
        using (var job = new DvdRecorderJob(&native))
        {
            Assert.Equal((IntPtr)(&native), job.GetUnmanagedJob());
        }
    }
}
