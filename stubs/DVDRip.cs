// Stand-in for the Tormera/Audials host's DVDRip interfaces, which can't be had: the members this module implements and calls.
namespace DVDRip
{
    public interface IManagedDvdRipper
    {
        bool IsSupportedByLicense();
        uint GetChapterDuration(int title, int chapter);
    }

    public interface IDvdRecorderListener
    {
        void OnStartConfiguration();
        void OnStopConfiguration(bool wasCanceled);
        void OnStartRecording();
        void OnFinishedRecording(bool wasCanceled, bool isDamaged);
        void OnStartPostProcessing();
        void OnFinishedPostProcessing();
        void OnBeginTrackProgress();
        void OnEndTrackProgress(bool wasCanceled, bool isDamaged);
    }

    public interface IDvdRecorder
    {
        bool IsAvailable();
        bool Stop(bool cancel);
        bool IsRunning();
        bool WasCanceled();
        bool IsTrackInProgress();
        double GetProgressInPercent();
        void AddListener(IDvdRecorderListener listener);
        void RemoveListener(IDvdRecorderListener listener);
        void Uninitialize();
    }
}
