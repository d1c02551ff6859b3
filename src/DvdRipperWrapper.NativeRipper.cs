/*
 * Creates and frees the native CDvdRipper behind a DvdRipperWrapper. The constructor pins both
 * paths, hands each to uh with a CStringW local, and passes a newly allocated ripper with both
 * strings to ve, whose result becomes m_pDvdRipper. If the allocation gives null, no ripper is
 * set. Both locals go to um either way. Destructor hands the ripper to vg, frees it and nulls the
 * field.
 */
using ManagedInterfaces;

// DvdRipperWrapper's native half: what makes and frees its native CDvdRipper.
public partial class DvdRipperWrapper
{
    public unsafe DvdRipperWrapper( IFeaturesValidator validator, string dvdPath, string tempPath )
    {
        ATL.CStringW dvdPathString, tempPathString;
        RSDvdRipper.CDvdRipper* ripper;

        featuresValidator = validator;

        fixed ( char* dvdPathChars = dvdPath )
        {
            Module1.uh( &dvdPathString, dvdPathChars );
        }

        fixed ( char* tempPathChars = tempPath )
        {
            Module1.uh( &tempPathString, tempPathChars );
        }

        ripper = ( RSDvdRipper.CDvdRipper* ) Module1.@new( ( uint ) sizeof( RSDvdRipper.CDvdRipper ) );

        if ( ripper != null )
        {
            m_pDvdRipper = Module1.ve( ripper, &dvdPathString, &tempPathString );
        }

        Module1.um( &tempPathString );
        Module1.um( &dvdPathString );
    }

    private unsafe void Destructor()
    {
        RSDvdRipper.CDvdRipper* ripper = m_pDvdRipper;

        if ( ripper != null )
        {
            Module1.vg( ripper );
            Module1.free( ripper );
            m_pDvdRipper = null;
        }
    }
}
