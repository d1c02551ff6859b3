// Stand-in for the Tormera/Audials host's ManagedInterfaces assembly, which can't be had:
// the members this module calls, and the host's plain settings, collector and licence check.
using System;
using System.Runtime.InteropServices;

namespace ManagedInterfaces
{
    public enum EnumTormeraFeatures
    {
        eDVDRipperFeature
    }

    public interface ITormeraSettings
    {
        IntPtr getUnmanagedRSConfig();
    }

    public interface IMediaDetectorListener
    {
        void onMediaInserted(string driveLetter, string volumeName);
        void onMediaRemoved(string driveLetter);
    }

    public interface IMediaDetector
    {
        void addListener(IMediaDetectorListener listener);
        void removeListener(IMediaDetectorListener listener);
    }

    public interface IFeaturesValidator
    {
        bool isFeatureAllowed(EnumTormeraFeatures feature, bool showMessage);
    }

    public abstract class ITormeraComponent
    {
        public abstract void initializeComponent(ITormeraSettings tormeraSettings);
        public abstract void getInterfaces(InterfacesCollector collector);
    }

    public class InterfacesCollector
    {
        private IMediaDetector m_mediaDetector;

        public void setMediaDetector(IMediaDetector mediaDetector) { m_mediaDetector = mediaDetector; }

        public IMediaDetector getMediaDetector() { return m_mediaDetector; }
    }

    // The host's settings: a native RSConfig block, whose content this module only hands on.
    public class TormeraSettings : ITormeraSettings
    {
        private readonly IntPtr m_rsConfig = Marshal.AllocHGlobal(1);

        public IntPtr getUnmanagedRSConfig() { return m_rsConfig; }
    }

    // Stands in for the host's licence server: it never allows a feature.
    public class FeaturesValidator : IFeaturesValidator
    {
        public bool isFeatureAllowed(EnumTormeraFeatures feature, bool showMessage) { return false; }
    }
}
