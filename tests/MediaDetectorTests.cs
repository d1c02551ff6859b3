using System.Collections.Generic;
using System.IO;
using System.Linq;
using ManagedInterfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MediaDetectorTests
{
    internal class Listener : IMediaDetectorListener
    {
        public readonly List<string> Heard = new List<string>();
        public void onMediaInserted(string driveLetter, string volumeName) { Heard.Add($"inserted {driveLetter} {volumeName}"); }
        public void onMediaRemoved(string driveLetter) { Heard.Add($"removed {driveLetter}"); }
    }

    [Fact]
    public void InsertedMediaListHoldsTheReadyDrivesOfTheTypeAskedOnly()
    {
        IList<DriveInfo> fixedDrives = MediaDetector.getInsertedMediaList(DriveType.Fixed);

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

        detector.notifyChanges(new List<DriveInfo>(), new List<DriveInfo> { root });
        detector.notifyChanges(new List<DriveInfo> { root }, new List<DriveInfo> { root });
        detector.notifyChanges(new List<DriveInfo> { root }, new List<DriveInfo>());
        detector.removeListener(listener);
        detector.notifyChanges(new List<DriveInfo>(), new List<DriveInfo> { root });
        detector.Dispose();

        Assert.Equal(new[] { $"inserted / {root.VolumeLabel}", "removed /" }, listener.Heard);
    }
}
