/*
 * Types that Module1 uses: a one-value Progress enum, a four-byte native LanguageSupport block
 * that qt takes, and ThisModule.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace CrtImplementationDetails
{
    internal enum Progress
    {
        NotStarted
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct LanguageSupport
    {
    }

    internal class ThisModule
    {
    }
}
