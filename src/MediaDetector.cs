/*
 * Polls the system once a second for optical drives that hold media and tells listeners when a
 * disc appears or disappears. The constructor records the drives that already hold media, then
 * starts a timer. On each tick the timer callback builds a fresh list, compares it with the stored
 * one by drive name, and stores the new list. The MediaDetectorListeners instance serves both as
 * the listener registry and as the lock that keeps ticks from overlapping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ManagedInterfaces;

public class MediaDetector : IMediaDetector, IDisposable
{
    private MediaDetectorListeners m_listeners;

    private IList<DriveInfo> m_insertedMedia;

    private System.Threading.Timer m_timer;

    public MediaDetector()
    {
        m_listeners = new MediaDetectorListeners();
        // Discs already present at construction form the starting baseline, so they are never
        // reported as inserted.
        m_insertedMedia = getInsertedMediaList(DriveType.CDRom);
        // The first tick comes after 1000 ms and then every 1000 ms, on a thread-pool thread.
        m_timer = new System.Threading.Timer(new System.Threading.TimerCallback(onTimer), null, 1000, 1000);
    }

    private void Destructor()
    {
        m_timer.Dispose();
    }

    private void onTimer(object state)
    {
        // one check at a time: a tick that comes while the last one still runs is left out
        if (!System.Threading.Monitor.TryEnter(m_listeners))
        {
            return;
        }
        try
        {
            IList<DriveInfo> list = getInsertedMediaList(DriveType.CDRom);
            notifyChanges(m_insertedMedia, list);
            // The stored list is replaced only after notifyChanges completes, so a check that
            // fails keeps the old baseline.
            m_insertedMedia = list;
        }
        catch (IOException)
        {
            // a disc taken out before its label was read: the list stays, the next tick finds it gone
        }
        finally
        {
            System.Threading.Monitor.Exit(m_listeners);
        }
    }

    internal void notifyChanges(IList<DriveInfo> lastList, IList<DriveInfo> newList)
    {
        // Insertions are reported before removals; for example, last {D:\} and new {E:\} gives an
        // insert for E:\ and then a removal for D:\.
        foreach (DriveInfo driveInfo in newList)
        {
            if (!containsDrive(lastList, driveInfo.Name))
            {
                m_listeners.notifyMediaInserted(driveInfo.Name, driveInfo.VolumeLabel);
            }
        }
        foreach (DriveInfo driveInfo in lastList)
        {
            if (!containsDrive(newList, driveInfo.Name))
            {
                m_listeners.notifyMediaRemoved(driveInfo.Name);
            }
        }
    }

    private static bool containsDrive(IList<DriveInfo> list, string name)
    {
        foreach (DriveInfo driveInfo in list)
        {
            if (driveInfo.Name == name)
            {
                return true;
            }
        }
        return false;
    }

    private void VirtualDestructor()
    {
        Dispose();
    }

    public static IList<DriveInfo> getInsertedMediaList(DriveType driveType)
    {
        IList<DriveInfo> list = new List<DriveInfo>();
        DriveInfo[] array = DriveInfo.GetDrives();
        for (int i = 0; i < array.Length; i++)
        {
            DriveInfo driveInfo = array[i];
            // IsReady is false for an empty drive, so drives without a disc are left out.
            if (driveInfo.DriveType == driveType && driveInfo.IsReady)
            {
                list.Add(driveInfo);
            }
        }
        return list;
    }

    public virtual void addListener(IMediaDetectorListener listener)
    {
        m_listeners.@add(listener);
    }

    public virtual void removeListener(IMediaDetectorListener listener)
    {
        m_listeners.@remove(listener);
    }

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
