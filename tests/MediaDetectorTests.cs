/*
 * Tests media detection in two parts: listing the ready drives of one drive type, and a detector
 * that compares a previous and a current drive list and tells its listeners of insertions and
 * removals. Tests run one at a time, and they use the root drive "/" as the medium, so they expect
 * a Unix-like host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ManagedInterfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MediaDetectorTests
{
    /// <summary>
    /// Records each notification as a line of text and then runs Then, so a test can make the
    /// listener throw or unsubscribe from inside the callback.
    /// </summary>
    internal class Listener : IMediaDetectorListener
    {
        public readonly List<string> Heard = new List<string>();
        public Action<Listener> Then = l => { };
        private void Hear(string e) { Heard.Add(e); Then(this); }
        public void onMediaInserted(string driveLetter, string volumeName) { Hear($"inserted {driveLetter} {volumeName}"); }
        public void onMediaRemoved(string driveLetter) { Hear($"removed {driveLetter}"); }
    }

    [Fact]
    public void InsertedMediaListHoldsTheReadyDrivesOfTheTypeAskedOnly()
    {
        IList<DriveInfo> fixedDrives = MediaDetector.getInsertedMediaList(DriveType.Fixed);

        // The root mount must be a fixed, ready drive, and the host is expected to have no ready
        // CD-ROM drive, so that list is empty.
        Assert.Contains(fixedDrives, d => d.Name == "/");
        Assert.All(fixedDrives, d => Assert.True(d.DriveType == DriveType.Fixed && d.IsReady));
        Assert.Empty(MediaDetector.getInsertedMediaList(DriveType.CDRom));
    }

    [Fact]
    public void ComponentStartHandsTheHostADetectorThatTellsListenersOfMediaComingAndGoing()
    {
        ITormeraComponent component = new DvdRipperComponent();
        component.initializeComponent(new TormeraSettings());
        var collector = new InterfacesCollector();
        component.getInterfaces(collector);
        var detector = (MediaDetector)collector.getMediaDetector();
        var listener = new Listener();
        var root = new DriveInfo("/");
        detector.addListener(listener);

        // The previous list comes first and the current list second: root appearing is an
        // insertion, root in both lists is no change, and root leaving is a removal.
        detector.notifyChanges(new List<DriveInfo>(), new List<DriveInfo> { root });
        detector.notifyChanges(new List<DriveInfo> { root }, new List<DriveInfo> { root });
        detector.notifyChanges(new List<DriveInfo> { root }, new List<DriveInfo>());
        detector.removeListener(listener);
        // Once the listener is removed it hears nothing more, so only two events are recorded.
        detector.notifyChanges(new List<DriveInfo>(), new List<DriveInfo> { root });
        detector.Dispose();

        // The expected label is read from the host's root drive, so the test does not depend on
        // any particular volume name.
        Assert.Equal(new[] { $"inserted / {root.VolumeLabel}", "removed /" }, listener.Heard);
    }

    [Fact]
    public void AListenerThatThrowsLeavesTheListenersFreeForOtherThreads()
    {
        var none = new List<DriveInfo>();
        var root = new List<DriveInfo> { new DriveInfo("/") };
        // Then throws after the event is recorded, so each notifyChanges call passes the
        // listener's exception on to its caller.
        var listener = new Listener { Then = l => throw new InvalidOperationException("listener failed") };
        using (var detector = new MediaDetector())
        {
            detector.addListener(listener);

            Assert.Throws<InvalidOperationException>(() => detector.notifyChanges(none, root));
            Assert.Throws<InvalidOperationException>(() => detector.notifyChanges(root, none));
            // Removal from a second thread must finish within five seconds, which shows that the
            // two failed notifications did not leave the listener list held.
            var other = new Thread(() => detector.removeListener(listener)) { IsBackground = true };
            other.Start();
            Assert.True(other.Join(5000));
        }
    }

    [Fact]
    public void AListenerMayRemoveItselfWhileItIsTold()
    {
        var listener = new Listener();
        using (var detector = new MediaDetector())
        {
            // The listener unsubscribes during its first callback, so the later removal goes
            // unheard and Heard holds one entry.
            listener.Then = l => detector.removeListener(l);
            detector.addListener(listener);

            detector.notifyChanges(new List<DriveInfo>(), new List<DriveInfo> { new DriveInfo("/") });
            detector.notifyChanges(new List<DriveInfo> { new DriveInfo("/") }, new List<DriveInfo>());

            Assert.Single(listener.Heard);
        }
    }
}
