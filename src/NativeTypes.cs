/*
 * Declares field-less value types whose only content is a fixed byte size, set through
 * StructLayout Size and tagged with NativeCppClass, grouped by the namespaces of the native C++
 * types they are named after. Managed code cannot read any member of them, so their use is typing
 * unsafe pointers and letting sizeof report the native size. The example host relies on this
 * directly. It allocates and zeroes exactly sizeof(CUnmanagedDvdRipperJob) bytes, and it casts raw
 * handles to pointers of these types before passing them to the wrappers.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace ATL
{
    /// <summary>
    /// ATL string and module types, each 4 bytes. With no fields, they are only usable behind
    /// pointers or as sized blocks.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    public struct CStringW
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    public struct CStringT
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    public struct IAtlStringMgr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    public struct CAtlComModule
    {
    }
}

namespace std
{
    /// <summary>
    /// Standard-library container, string, list and exception shapes. Their sizes range from 1 byte
    /// (allocator) to 16 bytes (_String_val, _List_temp_nodes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct _Container_base0_
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct _Container_base12_
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    public struct _String_val
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct vector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    public struct allocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [NativeCppClass]
    public struct _List_node
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    public struct _List_temp_nodes
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct _List_val
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [NativeCppClass]
    public struct __non_rtti_object
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [NativeCppClass]
    public struct bad_alloc
    {
    }
}

namespace RSDvdRipper
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    public struct CDvdRipper
    {
    }
}

namespace IPostProcessingQueue
{
    /// <summary>
    /// Only 4 bytes. The host casts its 44-byte ripper-job block to a pointer of this type, so the
    /// declared size never limits that block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    public struct CJob
    {
    }

    /// <summary>
    /// At 272 bytes, one of the larger shapes here. Any managed copy or allocation of it moves the
    /// whole block, with no field access.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 272)]
    [NativeCppClass]
    public struct PPInputFile
    {
    }
}

namespace ConverterDefs
{
    [StructLayout(LayoutKind.Sequential, Size = 56)]
    [NativeCppClass]
    public struct ConverterFileProperties
    {
    }
}

namespace BelsaTra.BaseServices.log4NetNativeWrapper
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    public struct Log
    {
    }
}

namespace PlacementNew
{
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    public struct __clr_placement_new_t
    {
    }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
public struct RSConfig
{
}

/// <summary>
/// Size 44 is what sizeof returns in the host. It allocates 44 bytes, writes 44 zeros, and reads
/// bytes at offsets 36, 40 and 41, all of which fall inside this size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 44)]
[NativeCppClass]
public struct CUnmanagedDvdRipperJob
{
}

/// <summary>
/// Recorder shape of 24 bytes, unrelated in size to the 320-byte job and item types below.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
public struct CUnmanagedDvdRecorder
{
}

/// <summary>
/// Shares its 320-byte size with CDvdRecorderTormeraItem, so a block sized for one also fits the
/// other.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 320)]
[NativeCppClass]
public struct CUnmanagedDvdRecorderJob
{
}

[StructLayout(LayoutKind.Sequential, Size = 320)]
[NativeCppClass]
public struct CDvdRecorderTormeraItem
{
}

/// <summary>
/// Four bytes larger than the 320-byte item above, at 324.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 324)]
[NativeCppClass]
public struct CDvdRecorderAudialsItem
{
}

/// <summary>
/// The host casts its manager's Handle to a pointer of this type before handing it to
/// DvdRecorderWrapper. The 4-byte size matters only if the shape is copied by value.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct ITormeraManager
{
}

/// <summary>
/// The gcroot_ types are each 4 bytes and field-less, so the object each one refers to cannot be
/// reached from managed code through these declarations.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct gcroot_String
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct gcroot_Object
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct gcroot_TagsCollection
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct gcroot_ManagedAudialsItemState
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct gcroot_DvdRecorderWrapper
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct __std_exception_data
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct HWND__
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct HINSTANCE__
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct AFX_MAINTAIN_STATE2
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct AFX_MODULE_STATE
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
public struct _s__ThrowInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct CAudioStream
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct ParameterValueInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct PRIORITY
{
}

/// <summary>
/// Two 4-byte slots' worth of size (8 bytes), with no fields to read them individually.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct _EXCEPTION_POINTERS
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
public struct _GUID
{
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
public struct EHExceptionRecord
{
}

/// <summary>
/// 8 bytes, while its companion PostRawDllMain declares only 1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct PostDllMain
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
public struct PostRawDllMain
{
}

/// <summary>
/// Carries the nested enum EModule, which declares no members, so only its type name and its
/// default zero value exist.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
public struct _CRSModule_
{
    public enum EModule
    {
    }
}

/// <summary>
/// Its one member, uninitialized, takes the value 0, so a default instance of this enum already
/// equals it.
/// </summary>
public enum __scrt_native_startup_state
{
    uninitialized
}
