// Stand-in for the Tormera/Audials host's Tormera manager and recording engine, which can't be had:
// the host's side of the manager in the native stand-in library, and the job results it hands in.
using System;
using System.Runtime.InteropServices;

namespace ManagedInterfaces
{
    public sealed class TormeraManager : IDisposable
    {
        // The engine's events, in the order of the module's recorder vtable.
        public enum RecorderEvent
        {
            BeginSession, EndSession, StartConfiguration, StopConfiguration, StartRecording, FinishedRecording,
            StartPostProcessing, FinishedPostProcessing, BeginTrackProgress, EndTrackProgress, ResetTrackStatus, SetJobResult
        }

        private const string Native = "DvdRipperNative";

        [DllImport(Native)] private static extern IntPtr TormeraManager_New();
        [DllImport(Native)] private static extern void TormeraManager_Delete(IntPtr manager);
        [DllImport(Native)] private static extern IntPtr TormeraManager_RecordingItem(IntPtr manager);
        [DllImport(Native)] private static extern void TormeraManager_SetProgress(IntPtr manager, double percent);
        [DllImport(Native)] private static extern void TormeraManager_StartRecording(IntPtr manager);
        [DllImport(Native)] private static extern void TormeraManager_RaiseEvent(IntPtr manager, RecorderEvent e, int a, int b, IntPtr p);
        [DllImport(Native)] private static extern IntPtr uh(IntPtr cstring, [MarshalAs(UnmanagedType.LPWStr)] string chars);
        [DllImport(Native)] private static extern IntPtr uq(IntPtr cstring);

        public IntPtr Handle { get; } = TormeraManager_New();

        // The module's recording item that the recorder registered: a native post-processing job.
        public IntPtr RecordingItem => TormeraManager_RecordingItem(Handle);

        public void StartRecording() { TormeraManager_StartRecording(Handle); }

        public void SetProgress(double percent) { TormeraManager_SetProgress(Handle, percent); }

        public void Raise(RecorderEvent e, int a = 0, int b = 0, IntPtr p = default(IntPtr))
        {
            TormeraManager_RaiseEvent(Handle, e, a, b, p);
        }

        public void Dispose() { TormeraManager_Delete(Handle); }

        // A job result, as the engine hands it in: a native PPInputFile (272 bytes) with its file path.
        public static IntPtr NewJobResult(string path)
        {
            IntPtr file = Marshal.AllocHGlobal(272);
            for (int i = 0; i < 272; i += 4) Marshal.WriteInt32(file, i, 0);
            uh(file, path);
            foreach (int gcroot in new[] { 52, 204, 208 }) Marshal.WriteInt32(file, gcroot, (int)GCHandle.ToIntPtr(GCHandle.Alloc(null)));
            return file;
        }

        public static string JobResultPath(IntPtr file) { return Marshal.PtrToStringUni(uq(file)); }
    }
}
