using System;
using System.Collections.Generic;
using System.IO;
using ManagedInterfaces;

public class MediaDetector : IMediaDetector, IDisposable
{
    private MediaDetectorListeners m_listeners;

    public MediaDetector()
    {
        m_listeners = new MediaDetectorListeners();
    }

    private void Destructor()
    {
    }

    private void VirtualDestructor()
    {
        ((IDisposable)this).Dispose();
    }

    public static IList<DriveInfo> getInsertedMediaList(DriveType driveType)
    {
        IList<DriveInfo> list = null;
        DriveInfo[] array = null;
        DriveInfo[] array2 = null;
        DriveInfo driveInfo = null;
        list = new List<DriveInfo>();
        array = DriveInfo.GetDrives();
        array2 = array;
        for (int i = 0; i < array2.Length; i++)
        {
            driveInfo = array2[i];
            if (driveInfo.DriveType == driveType && driveInfo.IsReady)
            {
                list.Add(driveInfo);
            }
        }
        IList<DriveInfo> result = list;
        return result;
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
    protected virtual void Dispose(bool A_0)
    {
        if (A_0)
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
