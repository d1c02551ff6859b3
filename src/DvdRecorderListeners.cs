/*
 * Keeps a thread-shared list of recorder listeners and passes each recorder event on to them. Add
 * and Remove change the list under a lock on the list itself. Every Notify method takes that same
 * lock, copies the list, and calls one listener method on each entry in the order the entries were
 * added. Because the lock is held for the whole round of callbacks, an Add or Remove on another
 * thread waits until the notification is finished. Disposing with either flag reaches only empty
 * methods, so it releases nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

public class DvdRecorderListeners : IDisposable
{
    /// <summary>
    /// This list object is also the lock for every member, so replacing it after construction would
    /// split the lock between old and new callers.
    /// </summary>
    private IList<DVDRip.IDvdRecorderListener> m_listeners;

    public DvdRecorderListeners()
    {
        m_listeners = new List<DVDRip.IDvdRecorderListener>();
    }

    private void Destructor()
    {
    }

    private void VirtualDestructor()
    {
    }

    public void Add(DVDRip.IDvdRecorderListener listener)
    {
        // Monitor is reentrant, so a listener may call Add or Remove from inside a notification on
        // the same thread; duplicates are allowed, and a listener added twice is notified twice.
        Monitor.Enter(m_listeners);
        m_listeners.Add(listener);
        Monitor.Exit(m_listeners);
    }

    public void Remove(DVDRip.IDvdRecorderListener listener)
    {
        Monitor.Enter(m_listeners);
        // List.Remove drops only the first matching entry, so a listener added twice keeps one
        // registration; removing a listener that is not in the list does nothing.
        m_listeners.Remove(listener);
        Monitor.Exit(m_listeners);
    }

    public void NotifyStartConfiguration()
    {
        IEnumerator<DVDRip.IDvdRecorderListener> enumerator = null;
        Monitor.Enter(m_listeners);
        // Iterating a copy matters: a listener that adds or removes listeners during its callback
        // changes m_listeners, and an enumerator over the live list would then throw
        // InvalidOperationException; with the copy, such changes take effect from the next
        // notification.
        enumerator = new List<DVDRip.IDvdRecorderListener>(m_listeners).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                DVDRip.IDvdRecorderListener listener;
                listener = enumerator.Current;
                // If a listener throws, the rest are skipped for this event, and the finally still
                // releases the lock before the exception leaves the method.
                listener.OnStartConfiguration();
            }
        }
        finally
        {
            enumerator?.Dispose();
            enumerator = null;
            Monitor.Exit(m_listeners);
        }
    }

    /// <summary>
    /// The remaining Notify methods repeat this pattern and differ only in the listener method
    /// called and the flags passed on unchanged; MarshalAs U1 marshals each bool as a single byte.
    /// </summary>
    public void NotifyStopConfiguration([MarshalAs(UnmanagedType.U1)] bool wasCanceled)
    {
        IEnumerator<DVDRip.IDvdRecorderListener> enumerator = null;
        Monitor.Enter(m_listeners);
        enumerator = new List<DVDRip.IDvdRecorderListener>(m_listeners).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                DVDRip.IDvdRecorderListener listener;
                listener = enumerator.Current;
                listener.OnStopConfiguration(wasCanceled);
            }
        }
        finally
        {
            enumerator?.Dispose();
            enumerator = null;
            Monitor.Exit(m_listeners);
        }
    }

    public void NotifyStartRecording()
    {
        IEnumerator<DVDRip.IDvdRecorderListener> enumerator = null;
        Monitor.Enter(m_listeners);
        enumerator = new List<DVDRip.IDvdRecorderListener>(m_listeners).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                DVDRip.IDvdRecorderListener listener;
                listener = enumerator.Current;
                listener.OnStartRecording();
            }
        }
        finally
        {
            enumerator?.Dispose();
            enumerator = null;
            Monitor.Exit(m_listeners);
        }
    }

    public void NotifyFinishedRecording([MarshalAs(UnmanagedType.U1)] bool wasCanceled, [MarshalAs(UnmanagedType.U1)] bool isDamaged)
    {
        IEnumerator<DVDRip.IDvdRecorderListener> enumerator = null;
        Monitor.Enter(m_listeners);
        enumerator = new List<DVDRip.IDvdRecorderListener>(m_listeners).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                DVDRip.IDvdRecorderListener listener;
                listener = enumerator.Current;
                listener.OnFinishedRecording(wasCanceled, isDamaged);
            }
        }
        finally
        {
            enumerator?.Dispose();
            enumerator = null;
            Monitor.Exit(m_listeners);
        }
    }

    public void NotifyStartPostProcessing()
    {
        IEnumerator<DVDRip.IDvdRecorderListener> enumerator = null;
        Monitor.Enter(m_listeners);
        enumerator = new List<DVDRip.IDvdRecorderListener>(m_listeners).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                DVDRip.IDvdRecorderListener listener;
                listener = enumerator.Current;
                listener.OnStartPostProcessing();
            }
        }
        finally
        {
            enumerator?.Dispose();
            enumerator = null;
            Monitor.Exit(m_listeners);
        }
    }

    public void NotifyFinishedPostProcessing()
    {
        IEnumerator<DVDRip.IDvdRecorderListener> enumerator = null;
        Monitor.Enter(m_listeners);
        enumerator = new List<DVDRip.IDvdRecorderListener>(m_listeners).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                DVDRip.IDvdRecorderListener listener;
                listener = enumerator.Current;
                listener.OnFinishedPostProcessing();
            }
        }
        finally
        {
            enumerator?.Dispose();
            enumerator = null;
            Monitor.Exit(m_listeners);
        }
    }

    public void NotifyBeginTrackProgress()
    {
        IEnumerator<DVDRip.IDvdRecorderListener> enumerator = null;
        Monitor.Enter(m_listeners);
        enumerator = new List<DVDRip.IDvdRecorderListener>(m_listeners).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                DVDRip.IDvdRecorderListener listener;
                listener = enumerator.Current;
                listener.OnBeginTrackProgress();
            }
        }
        finally
        {
            enumerator?.Dispose();
            enumerator = null;
            Monitor.Exit(m_listeners);
        }
    }

    public void NotifyEndTrackProgress([MarshalAs(UnmanagedType.U1)] bool wasCanceled, [MarshalAs(UnmanagedType.U1)] bool isDamaged)
    {
        IEnumerator<DVDRip.IDvdRecorderListener> enumerator = null;
        Monitor.Enter(m_listeners);
        enumerator = new List<DVDRip.IDvdRecorderListener>(m_listeners).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                DVDRip.IDvdRecorderListener listener;
                listener = enumerator.Current;
                listener.OnEndTrackProgress(wasCanceled, isDamaged);
            }
        }
        finally
        {
            enumerator?.Dispose();
            enumerator = null;
            Monitor.Exit(m_listeners);
        }
    }

    /// <summary>
    /// The attribute lets catch blocks in this method see corrupted-state exceptions; each branch
    /// calls an empty method.
    /// </summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            Destructor();
        }
        else
        {
            VirtualDestructor();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
