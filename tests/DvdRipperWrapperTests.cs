/*
 * Checks a DVD ripper wrapper opened on a folder, relative to the current directory: chapter
 * durations for title 1 match the disc, and the licence check is refused.
 */
using ManagedInterfaces;
using Xunit;

public class DvdRipperWrapperTests
{
    [Fact]
    public void ChapterDurationsComeFromTheDvd()
    {
        using (var ripper = new DvdRipperWrapper(new FeaturesValidator(), "dvd", "."))
        {
            Assert.Equal(new uint[] { 3000, 1800, 2200 }, new[] { ripper.GetChapterDuration(1, 1), ripper.GetChapterDuration(1, 2), ripper.GetChapterDuration(1, 3) });
            // A fourth chapter of title 1 and chapter 1 of title 2 both read as zero, so lookups
            // beyond the disc return zero instead of throwing.
            Assert.Equal(new uint[] { 0, 0 }, new[] { ripper.GetChapterDuration(1, 4), ripper.GetChapterDuration(2, 1) });
        }
    }

    [Fact]
    public void AFolderWithoutADvdHasNoChapters()
    {
        // A folder with no DVD still gives a usable wrapper, and its lookups return zero.
        using (var ripper = new DvdRipperWrapper(new FeaturesValidator(), "no-such-dvd", "."))
        {
            Assert.Equal(0u, ripper.GetChapterDuration(1, 1));
        }
    }

    [Fact]
    public void TheLicenceIsRefused()
    {
        using (var ripper = new DvdRipperWrapper(new FeaturesValidator(), "dvd", "."))
        {
            Assert.False(ripper.IsSupportedByLicense());
        }
    }
}
