/*
 * Exposes a native DVD ripper through IManagedDvdRipper: the licence check goes to the managed
 * features validator, and chapter durations come from a native call on m_pDvdRipper.
 */
using System;
using System.Runtime.InteropServices;
using DVDRip;

public partial class DvdRipperWrapper : IManagedDvdRipper, IDisposable
{
    private unsafe RSDvdRipper.CDvdRipper* m_pDvdRipper;

    private ManagedInterfaces.IFeaturesValidator featuresValidator;

    private void VirtualDestructor()
    {
        Destructor();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool IsSupportedByLicense()
    {
        // This is a purely managed call, so unlike GetChapterDuration it needs no GC.KeepAlive; if
        // featuresValidator is null, it throws NullReferenceException.
        bool result = featuresValidator.isFeatureAllowed(ManagedInterfaces.EnumTormeraFeatures.eDVDRipperFeature, true);
        return result;
    }

    public virtual unsafe uint GetChapterDuration(int title, int chapter)
    {
        uint result = Module1.GetChapterDuration(m_pDvdRipper, title, chapter);
        GC.KeepAlive(this);
        return result;
    }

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
