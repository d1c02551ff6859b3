/*
 * Turns the host's unmanaged config handle into a pointer for three setup calls, and registers a
 * new media detector when asked for interfaces.
 */
using ManagedInterfaces;

public class DvdRipperComponent : ITormeraComponent
{
    public DvdRipperComponent()
    {
    }

    public override unsafe void initializeComponent(ManagedInterfaces.ITormeraSettings tormeraSettings)
    {
        RSConfig* cfg;
        // Needs the unsafe context; the same raw pointer is passed to each of the three calls
        // below.
        cfg = (RSConfig*)tormeraSettings.getUnmanagedRSConfig().ToPointer();
        Module1.ut(cfg);
        Module1.us(cfg);
        Module1.ur(cfg);
    }

    public override void getInterfaces(InterfacesCollector collector)
    {
        collector.setMediaDetector(new MediaDetector());
    }
}
