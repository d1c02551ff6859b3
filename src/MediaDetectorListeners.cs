/*
 * Holds the media detector's listeners and passes insert and remove events to each of them.
 * Registration and both notifications lock on the inner list. Each notification calls the
 * listeners on a copy taken under that lock, so callbacks can change the registration without
 * breaking the loop.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using ManagedInterfaces;

public class MediaDetectorListeners : IDisposable
{
    private IList<IMediaDetectorListener> m_listeners;

    public MediaDetectorListeners()
    {
        m_listeners = new List<IMediaDetectorListener>();
    }

    private void Destructor()
    {
    }

    public void @add(IMediaDetectorListener listener)
    {
        Monitor.Enter(m_listeners);
        m_listeners.Add(listener);
        Monitor.Exit(m_listeners);
    }

    public void @remove(IMediaDetectorListener listener)
    {
        Monitor.Enter(m_listeners);
        m_listeners.Remove(listener);
        Monitor.Exit(m_listeners);
    }

    public void notifyMediaInserted(string driveLetter, string volumeName)
    {
        IEnumerator<IMediaDetectorListener> enumerator = null;
        Monitor.Enter(m_listeners);
        // This lock is the inner list, which is a separate object from the MediaDetectorListeners
        // instance that MediaDetector locks on, so a tick holds both locks while notifying.
        enumerator = new List<IMediaDetectorListener>(m_listeners).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                IMediaDetectorListener listener;
                listener = enumerator.Current;
                // driveLetter receives the DriveInfo.Name value that MediaDetector compares on; a
                // listener that throws skips the rest of the listeners for this event.
                listener.onMediaInserted(driveLetter, volumeName);
            }
        }
        finally
        {
            enumerator?.Dispose();
            enumerator = null;
            Monitor.Exit(m_listeners);
        }
    }

    public void notifyMediaRemoved(string driveLetter)
    {
        IEnumerator<IMediaDetectorListener> enumerator = null;
        Monitor.Enter(m_listeners);
        enumerator = new List<IMediaDetectorListener>(m_listeners).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                IMediaDetectorListener listener;
                listener = enumerator.Current;
                listener.onMediaRemoved(driveLetter);
            }
        }
        finally
        {
            enumerator?.Dispose();
            enumerator = null;
            Monitor.Exit(m_listeners);
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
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
