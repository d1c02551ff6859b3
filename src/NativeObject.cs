/*
 * Declares a four-byte struct with native layout whose static Destroy passes its pointer to
 * Module1.um.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    public struct NativeObject
    {
        [SpecialName]
        public unsafe static void Destroy(NativeObject* A_0)
        {
            Module1.um(A_0);
        }
    }
}
