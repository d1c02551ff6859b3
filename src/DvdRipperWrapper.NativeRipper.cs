using System;
using ManagedInterfaces;

// DvdRipperWrapper and its native half: what makes and frees its native CDvdRipper.
public partial class DvdRipperWrapper
{
    public unsafe DvdRipperWrapper( IFeaturesValidator validator, string dvdPath, string tempPath )
    {
        ATL.CStringW @as, by;
        RSDvdRipper.CDvdRipper* @do;

        featuresValidator = validator;

        fixed ( char* @if = dvdPath )
        {
            Module1.uh( &@as, @if );
        }

        fixed ( char* @in = tempPath )
        {
            Module1.uh( &by, @in );
        }

        @do = ( RSDvdRipper.CDvdRipper* ) Module1.@new( 4u );

        if ( @do != null )
        {
            m_pDvdRipper = Module1.ve( @do, &@as, &by );
        ; }

        Module1.um( &by );
        Module1.um( &@as );
    }

    private unsafe void Destructor()
    {
        RSDvdRipper.CDvdRipper* t = m_pDvdRipper;

        if ( t != null )
        {
            Module1.vg( t );
            Module1.free( t );
            m_pDvdRipper = null;
        ; }
    }
}
