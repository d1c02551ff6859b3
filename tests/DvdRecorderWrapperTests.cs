/*
 * xUnit tests that drive a DvdRecorderWrapper the way the engine does: events raised on a
 * TormeraManager reach the wrapper through the native recorder it registered. xUnit builds a new
 * instance for each test, so every test gets a fresh manager, recorder, recording item and
 * listener. The Listener records each notification as a string and then runs Then, which tests
 * replace in order to throw or to remove the listener mid-notification.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using DVDRip;
using ManagedInterfaces;
using PostProcessing;
using Xunit;
using Event = ManagedInterfaces.TormeraManager.RecorderEvent;

public unsafe class DvdRecorderWrapperTests : IDisposable
{
    internal class Listener : IDvdRecorderListener
    {
        public readonly List<string> Heard = new List<string>();
        /// <summary>
        /// By default, nothing runs after an event is recorded.
        /// </summary>
        public Action<Listener> Then = l => { };
        private void Hear(string e) { Heard.Add(e); Then(this); }
        public void OnStartConfiguration() { Hear("StartConfiguration"); }
        public void OnStopConfiguration(bool wasCanceled) { Hear($"StopConfiguration {wasCanceled}"); }
        public void OnStartRecording() { Hear("StartRecording"); }
        public void OnFinishedRecording(bool wasCanceled, bool isDamaged) { Hear($"FinishedRecording {wasCanceled} {isDamaged}"); }
        public void OnStartPostProcessing() { Hear("StartPostProcessing"); }
        public void OnFinishedPostProcessing() { Hear("FinishedPostProcessing"); }
        public void OnBeginTrackProgress() { Hear("BeginTrackProgress"); }
        public void OnEndTrackProgress(bool wasCanceled, bool isDamaged) { Hear($"EndTrackProgress {wasCanceled} {isDamaged}"); }
    }

    private readonly TormeraManager manager = new TormeraManager();
    private readonly DvdRecorderWrapper recorder;
    private readonly Listener listener = new Listener();

    public DvdRecorderWrapperTests()
    {
        recorder = new DvdRecorderWrapper((ITormeraManager*)manager.Handle, new FeaturesValidator(), new PostProcessingQueue());
        recorder.AddListener(listener);
    }

    public void Dispose()
    {
        recorder.Dispose();
        // The recorder goes first, while the manager it registered with still exists.
        manager.Dispose();
    }

    [Fact]
    public void TheEnginesEventsReachTheListenersThroughTheNativeRecorder()
    {
        // BeginSession and EndSession have no listener method, so only the six events between them
        // appear; an argument of 1 prints True and 0 prints False.
        manager.Raise(Event.BeginSession, 7);
        manager.Raise(Event.StartConfiguration);
        manager.Raise(Event.StopConfiguration, 1);
        manager.Raise(Event.StartRecording);
        manager.Raise(Event.FinishedRecording, 0, 1);
        manager.Raise(Event.StartPostProcessing);
        manager.Raise(Event.FinishedPostProcessing);
        manager.Raise(Event.EndSession);

        Assert.Equal(new[] { "StartConfiguration", "StopConfiguration True", "StartRecording", "FinishedRecording False True",
                             "StartPostProcessing", "FinishedPostProcessing" }, listener.Heard);
    }

    [Fact]
    public void IsTrackInProgressFollowsATracksBeginAndEnd()
    {
        manager.Raise(Event.BeginTrackProgress);
        bool inTrack = recorder.IsTrackInProgress();
        manager.Raise(Event.EndTrackProgress, 1, 0);

        Assert.True(inTrack);
        Assert.False(recorder.IsTrackInProgress());
        Assert.Equal(new[] { "BeginTrackProgress", "EndTrackProgress True False" }, listener.Heard);
    }

    [Fact]
    public void AStoredJobResultReadsBackWithItsPath()
    {
        IntPtr stored = TormeraManager.NewJobResult("recordings/track 1.vob");
        // readBack starts with an empty path, so the assertion passes only if GetJobResult copied
        // the stored path into it.
        IntPtr readBack = TormeraManager.NewJobResult("");

        manager.Raise(Event.SetJobResult, p: stored);
        Module1.GetJobResult((CUnmanagedDvdRecorderJob*)manager.RecordingItem, (IPostProcessingQueue.PPInputFile*)readBack);

        Assert.Equal("recordings/track 1.vob", TormeraManager.JobResultPath(readBack));
    }

    [Fact]
    public void ResettingTheTrackStatusClearsTheItemsTrack()
    {
        var item = (CUnmanagedDvdRecorderJob*)manager.RecordingItem;
        // The item gets a duration of 5000 and is passed to mg and mj before the event; bytes 28,
        // 40 and 41 are then expected to be 0.
        Module1.SetRecordedDuration(item, 5000);
        Module1.mg(item);
        Module1.mj(item);

        manager.Raise(Event.ResetTrackStatus);

        Assert.Equal(new byte[] { 0, 0, 0 }, new[] { *(byte*)((nint)item + 28), *(byte*)((nint)item + 40), *(byte*)((nint)item + 41) });
    }

    [Fact]
    public void StateComesFromTheRecordingAndStopCancelsIt()
    {
        // A Stop before StartRecording gives false. Afterwards, the running state and the 37.5
        // progress come from the manager, and Stop(true) both stops the recording and marks it
        // canceled.
        bool stoppedIdle = recorder.Stop(false);
        manager.StartRecording();
        manager.SetProgress(37.5);
        bool running = recorder.IsRunning();
        double progress = recorder.GetProgressInPercent();

        Assert.True(recorder.IsAvailable());
        Assert.False(stoppedIdle);
        Assert.True(running);
        Assert.Equal(37.5, progress);
        Assert.True(recorder.Stop(true));
        Assert.False(recorder.IsRunning());
        Assert.True(recorder.WasCanceled());
    }

    [Fact]
    public void ARemovedListenerHearsNothing()
    {
        recorder.RemoveListener(listener);

        manager.Raise(Event.StartRecording);
        manager.Raise(Event.BeginTrackProgress);

        Assert.Empty(listener.Heard);
    }

    [Fact]
    public void AListenerThatThrowsLeavesTheListenersFreeForOtherThreads()
    {
        // The exception must pass out through the native call into Raise. The second thread shows
        // the listeners can still be changed afterwards; as a background thread, a hung one cannot
        // hold the process open, and Join gives false after 5 seconds.
        listener.Then = l => throw new InvalidOperationException("listener failed");

        Assert.Throws<InvalidOperationException>(() => manager.Raise(Event.StartRecording));
        var other = new Thread(() => recorder.RemoveListener(listener)) { IsBackground = true };
        other.Start();
        Assert.True(other.Join(5000));
    }

    [Fact]
    public void AListenerMayRemoveItselfWhileItIsTold()
    {
        // Removing itself during FinishedRecording leaves that notification intact, and the later
        // StartRecording is not heard. With no arguments, the flags are 0 and 0, hence False
        // False.
        listener.Then = l => recorder.RemoveListener(l);

        manager.Raise(Event.FinishedRecording);
        manager.Raise(Event.StartRecording);

        Assert.Equal(new[] { "FinishedRecording False False" }, listener.Heard);
    }
}
