/*
 * Declares the Windows multimedia (winmm.dll) functions used for high-resolution timing and for
 * wave audio input and output devices. Each member is a P/Invoke stub returning the native uint
 * result, where zero means success. A non-zero result from a wave call can be turned into text
 * with the matching GetErrorText call. A timer resolution set with timeBeginPeriod needs a
 * matching timeEndPeriod with the same value, and a timer started with timeSetEvent runs until
 * timeKillEvent receives its id.
 */
using System;
using System.Runtime.InteropServices;
using Zalveria.Signal.Single;
//--------------------------------------------------
namespace Zalveria.Signal
{
    // ---------------------------------------------------
    public sealed class MMSystem
    {
        /// <summary>
        /// Asks the system timer for a finer resolution in milliseconds; this affects the whole
        /// system until the matching timeEndPeriod call.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern uint timeBeginPeriod(uint uPeriod);

        /// <summary>
        /// Must receive the same period that was passed to timeBeginPeriod, once for each earlier
        /// call.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern uint timeEndPeriod(uint uPeriod);

        /// <summary>
        /// Stops a timer by the id that timeSetEvent returned; after this the callback is no longer
        /// invoked.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern uint timeKillEvent(uint uTimerID);

        /// <summary>
        /// Returns a timer id, or zero on failure. The callback delegate must stay referenced by
        /// managed code until timeKillEvent, or the garbage collector can free it while native code
        /// still calls it.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern uint timeSetEvent(uint uDelay, uint uResolution, TFNTimeCallBack lpFunction, IntPtr dwUser, uint uFlags);

        /// <summary>
        /// Closes an input handle; buffers still queued should first be returned with waveInReset.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern uint waveInClose(IntPtr hWaveIn);

        /// <summary>
        /// CharSet.Auto selects the Unicode entry point on Unicode systems, so the caps structure
        /// layout must match it; uSize is the structure size in bytes.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Auto, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern uint waveInGetDevCaps(IntPtr hwo, out tagWAVEINCAPS lpCaps, uint uSize);

        /// <summary>
        /// uSize is the buffer length in characters, so the StringBuilder needs at least that
        /// capacity.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Auto, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern uint waveInGetErrorText(uint mmrError, System.Text.StringBuilder lpText, uint uSize);

        /// <summary>
        /// Returns the count of input devices, so valid device ids run from zero to count minus
        /// one; zero means none.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern uint waveInGetNumDevs();

        /// <summary>
        /// The caller sets the requested time format in the structure first; the driver may answer
        /// in another format, so the returned type must be checked.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        internal static extern uint waveInGetPosition(IntPtr hWaveIn, ref mmtime_tag lpInfo, uint uSize);

        /// <summary>
        /// Stops input, marks every queued buffer done and resets the position to zero.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        internal static extern uint waveInReset(IntPtr hWaveIn);

        /// <summary>
        /// Recording fills only buffers already queued on the handle.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        internal static extern uint waveInStart(IntPtr hWaveIn);

        /// <summary>
        /// Closing while buffers are still playing fails, so waveOutReset usually comes first.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        internal static extern uint waveOutClose(IntPtr hWaveOut);

        /// <summary>
        /// Same size and character-set rules as waveInGetDevCaps.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("winmm.dll", CharSet = CharSet.Auto, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        internal static extern uint waveOutGetDevCaps(IntPtr uDeviceID, out tagWAVEOUTCAPS lpCaps, uint uSize);

        /// <summary>
        /// Buffer length is in characters, as for waveInGetErrorText.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("winmm.dll", CharSet = CharSet.Auto, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        internal static extern uint waveOutGetErrorText(uint mmrError, System.Text.StringBuilder lpText, uint uSize);

        /// <summary>
        /// Output device ids run from zero to this count minus one.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        internal static extern uint waveOutGetNumDevs();

        /// <summary>
        /// Same time-format rule as waveInGetPosition.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        internal static extern uint waveOutGetPosition(IntPtr hWaveOut, ref mmtime_tag lpInfo, uint uSize);

        /// <summary>
        /// Pauses playback; waveOutRestart resumes from the same point.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        internal static extern uint waveOutPause(IntPtr hWaveOut);

        /// <summary>
        /// Stops playback, returns all queued buffers and resets the position to zero.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        internal static extern uint waveOutReset(IntPtr hWaveOut);

        /// <summary>
        /// Resumes output paused by waveOutPause; on a device that is not paused it has no effect.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("winmm.dll", CharSet = CharSet.Ansi, ExactSpelling = false, SetLastError = true, PreserveSig = true, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        internal static extern uint waveOutRestart(IntPtr hWaveOut);
    }
}
