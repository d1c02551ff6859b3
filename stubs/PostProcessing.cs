// Stand-in for the Tormera/Audials host's post-processing queue types, which can't be had.
using System;

namespace PostProcessing
{
    public abstract class PPQJob : IDisposable
    {
        public abstract IntPtr GetUnmanagedJob();
        public abstract void Dispose();
    }

    public interface IPostProcessing
    {
    }

    // The host's post-processing queue.
    public class PostProcessingQueue : IPostProcessing
    {
    }
}
