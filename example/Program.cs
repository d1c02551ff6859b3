// The host's part: loads the plug-in's component as the Tormera/Audials host does, and uses what it hands over.
using System;
using System.IO;
using System.Runtime.InteropServices;
using DVDRip;
using ManagedInterfaces;
using PostProcessing;

/// <summary>
/// Prints each media-detector and recorder notification. Main adds one instance to both the
/// detector and the recorder, so a single console trace shows both.
/// </summary>
internal class Listener : IMediaDetectorListener, IDvdRecorderListener
{
    public void onMediaInserted(string driveLetter, string volumeName) { Console.WriteLine($"  media inserted: {driveLetter} ({volumeName})"); }
    public void onMediaRemoved(string driveLetter) { Console.WriteLine($"  media removed: {driveLetter}"); }
    public void OnStartConfiguration() { Console.WriteLine("  recorder: start configuration"); }
    public void OnStopConfiguration(bool wasCanceled) { Console.WriteLine($"  recorder: stop configuration, canceled {wasCanceled}"); }
    public void OnStartRecording() { Console.WriteLine("  recorder: start recording"); }
    public void OnFinishedRecording(bool wasCanceled, bool isDamaged) { Console.WriteLine($"  recorder: finished recording, canceled {wasCanceled}, damaged {isDamaged}"); }
    public void OnStartPostProcessing() { Console.WriteLine("  recorder: start post-processing"); }
    public void OnFinishedPostProcessing() { Console.WriteLine("  recorder: finished post-processing"); }
    public void OnBeginTrackProgress() { Console.WriteLine("  recorder: begin track"); }
    public void OnEndTrackProgress(bool wasCanceled, bool isDamaged) { Console.WriteLine($"  recorder: end track, canceled {wasCanceled}, damaged {isDamaged}"); }
}

internal static class Program
{
    private static unsafe int Main(string[] args)
    {
        // The first argument, if given, is the DVD path; without one, the tests/dvd folder under
        // the working directory is used.
        string dvd = args.Length > 0 ? args[0] : "tests/dvd";
        var listener = new Listener();

        // The component is initialized with the host settings and then fills the collector. The
        // detector used below is only what getInterfaces put there, and an empty collector gives
        // null.
        ITormeraComponent component = new DvdRipperComponent();
        component.initializeComponent(new TormeraSettings());
        var collector = new InterfacesCollector();
        component.getInterfaces(collector);
        Console.WriteLine($"component started: {component.GetType().Name}");
        IMediaDetector detector = collector.getMediaDetector();
        // getInsertedMediaList is static, so the listing for optical and fixed drives needs no
        // detector or listener.
        foreach (DriveType type in new[] { DriveType.CDRom, DriveType.Fixed })
        {
            Console.WriteLine($"inserted media ({type}):");
            foreach (DriveInfo drive in MediaDetector.getInsertedMediaList(type)) Console.WriteLine($"  {drive.Name} ({drive.VolumeLabel})");
        }
        // Added after the listing, so the listener hears insertions and removals from here until
        // removeListener near the end.
        detector.addListener(listener);

        Console.WriteLine($"DVD ripper for {dvd}:");
        // The FeaturesValidator passed in returns false for every feature, and the system temp
        // folder is the ripper's working path.
        using (var ripper = new DvdRipperWrapper(new FeaturesValidator(), dvd, Path.GetTempPath()))
        {
            IManagedDvdRipper dvdRipper = ripper;
            Console.WriteLine($"  supported by licence: {dvdRipper.IsSupportedByLicense()}");
            for (int chapter = 1; chapter <= 3; chapter++) Console.WriteLine($"  title 1 chapter {chapter}: {dvdRipper.GetChapterDuration(1, chapter)} ms");
            Console.WriteLine($"  title 1 chapter 4: {dvdRipper.GetChapterDuration(1, 4)} ms");
        }

        Console.WriteLine("DVD recorder:");
        // The using statements dispose the recorder first, while the manager it registered with in
        // its constructor still exists.
        using (var manager = new TormeraManager())
        using (var recorder = new DvdRecorderWrapper((ITormeraManager*)manager.Handle, new FeaturesValidator(), new PostProcessingQueue()))
        {
            IDvdRecorder dvdRecorder = recorder;
            dvdRecorder.AddListener(listener);
            // IsRunning and GetProgressInPercent report the manager's recording state, so the
            // progress printed is the 42.5 set here.
            manager.StartRecording();
            manager.SetProgress(42.5);
            Console.WriteLine($"  available {dvdRecorder.IsAvailable()}, running {dvdRecorder.IsRunning()}, progress {dvdRecorder.GetProgressInPercent()} %");
            // The events run through one session in engine order. The integer arguments become the
            // handlers' flags, with 0 as false, and BeginSession and EndSession reach no listener
            // method.
            manager.Raise(TormeraManager.RecorderEvent.BeginSession, 1);
            manager.Raise(TormeraManager.RecorderEvent.StartConfiguration);
            manager.Raise(TormeraManager.RecorderEvent.StopConfiguration, 0);
            manager.Raise(TormeraManager.RecorderEvent.StartRecording);
            manager.Raise(TormeraManager.RecorderEvent.BeginTrackProgress);
            // This flag is set on BeginTrackProgress and cleared on EndTrackProgress, so the two
            // prints show True and then False.
            Console.WriteLine($"  track in progress: {dvdRecorder.IsTrackInProgress()}");
            manager.Raise(TormeraManager.RecorderEvent.EndTrackProgress, 0, 0);
            Console.WriteLine($"  track in progress: {dvdRecorder.IsTrackInProgress()}");
            // The native PPInputFile holding this path is copied by SetJobResult into offset 48 of
            // the recording item, which is why the path is read back from RecordingItem + 48.
            IntPtr result = TormeraManager.NewJobResult("recordings/track01.vob");
            manager.Raise(TormeraManager.RecorderEvent.SetJobResult, p: result);
            Console.WriteLine($"  job result stored: {TormeraManager.JobResultPath(manager.RecordingItem + 48)}");
            manager.Raise(TormeraManager.RecorderEvent.FinishedRecording, 0, 0);
            manager.Raise(TormeraManager.RecorderEvent.StartPostProcessing);
            manager.Raise(TormeraManager.RecorderEvent.FinishedPostProcessing);
            manager.Raise(TormeraManager.RecorderEvent.EndSession);
            // After Stop(true), IsRunning prints False and WasCanceled prints True.
            Console.WriteLine($"  stop: {dvdRecorder.Stop(true)}, running {dvdRecorder.IsRunning()}, canceled {dvdRecorder.WasCanceled()}");
        }

        Console.WriteLine("post-processing jobs:");
        // AllocHGlobal leaves the memory undefined, so the block is zeroed before it backs a
        // ripper job and then a recorder job.
        IntPtr nativeJob = Marshal.AllocHGlobal(sizeof(CUnmanagedDvdRipperJob));
        for (int i = 0; i < sizeof(CUnmanagedDvdRipperJob); i++) Marshal.WriteByte(nativeJob, i, 0);
        // The block is read directly: progress as an int at offset 36, and the stopped and
        // canceled bytes at 40 and 41, which Module1.Stop sets to 1 and to its argument.
        using (PPQJob job = new DvdRipperJob((CUnmanagedDvdRipperJob*)nativeJob))
        {
            ((DvdRipperJob)job).UpdateProgress(60);
            ((DvdRipperJob)job).Stop(true);
            Console.WriteLine($"  ripper job: progress {Marshal.ReadInt32(nativeJob, 36)} %, stopped {Marshal.ReadByte(nativeJob, 40) != 0}, canceled {Marshal.ReadByte(nativeJob, 41) != 0}");
        }
        // The same block is reused only to check that GetUnmanagedJob returns the pointer the job
        // was built from.
        using (PPQJob job = new DvdRecorderJob((IPostProcessingQueue.CJob*)nativeJob))
        {
            Console.WriteLine($"  recorder job hands back its native job: {job.GetUnmanagedJob() == nativeJob}");
        }
        // Freed only after both job wrappers are disposed, since each holds a pointer to this
        // block.
        Marshal.FreeHGlobal(nativeJob);

        // The listener is removed before the detector is disposed; the cast is needed because
        // IMediaDetector declares no Dispose.
        detector.removeListener(listener);
        ((IDisposable)detector).Dispose();
        return 0;
    }
}
