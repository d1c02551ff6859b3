using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace ModuleSupport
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
