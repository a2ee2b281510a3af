using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Zalveria.Signal
{
    /// <summary>
    /// The winmm calls of the sound components that take a wave header by its address (the headers
    /// live in one unmanaged block, see AudioSignal) and the extensible wave format, with the
    /// constants the components use.
    /// </summary>
    internal sealed class AudioSignalFunctions
    {
        public const ushort WAVE_FORMAT_PCM = 1;
        public const int WAVE_FORMAT_EXTENSIBLE = 0xFFFE;
        public const uint SPEAKER_FRONT_LEFT = 0x1;
        public const uint SPEAKER_FRONT_RIGHT = 0x2;
        public const uint MMSYSERR_NOERROR = 0;
        public static readonly Guid KSDATAFORMAT_SUBTYPE_PCM = new Guid("00000001-0000-0010-8000-00aa00389b71");

        /// <summary>The device messages a wave callback gets (as window messages they are MM_WOM_* and MM_WIM_*).</summary>
        public const uint WOM_OPEN = 0x3BB, WOM_CLOSE = 0x3BC, WOM_DONE = 0x3BD, WIM_OPEN = 0x3BE, WIM_CLOSE = 0x3BF, WIM_DATA = 0x3C0;

        /// <summary>A CALLBACK_FUNCTION wave callback; the device may call it on its own thread.</summary>
        public delegate void WaveCallback(IntPtr hDevice, uint uMsg, IntPtr dwInstance, IntPtr dwParam1, IntPtr dwParam2);

        [DllImport("winmm.dll")]
        public static extern uint waveOutOpen(ref IntPtr phwo, uint uDeviceID, ref TWAVEFORMATEXTENSIBLE pwfx, WaveCallback dwCallback, IntPtr dwInstance, uint fdwOpen);

        [DllImport("winmm.dll")]
        public static extern uint waveOutPrepareHeader(IntPtr hwo, IntPtr pwh, uint cbwh);

        [DllImport("winmm.dll")]
        public static extern uint waveOutWrite(IntPtr hwo, IntPtr pwh, uint cbwh);

        [DllImport("winmm.dll")]
        public static extern uint waveOutUnprepareHeader(IntPtr hwo, IntPtr pwh, uint cbwh);

        [DllImport("winmm.dll")]
        public static extern uint waveInOpen(ref IntPtr phwi, uint uDeviceID, ref TWAVEFORMATEXTENSIBLE pwfx, WaveCallback dwCallback, IntPtr dwInstance, uint fdwOpen);

        [DllImport("winmm.dll")]
        public static extern uint waveInPrepareHeader(IntPtr hwi, IntPtr pwh, uint cbwh);

        [DllImport("winmm.dll")]
        public static extern uint waveInAddBuffer(IntPtr hwi, IntPtr pwh, uint cbwh);

        [DllImport("winmm.dll")]
        public static extern uint waveInUnprepareHeader(IntPtr hwi, IntPtr pwh, uint cbwh);

        [DllImport("winmm.dll")]
        public static extern uint waveInStop(IntPtr hwi);

        /// <summary>The device's text for an output error number.</summary>
        public static string AWaveOutGetErrorText(int Error)
        {
            StringBuilder s = new StringBuilder(256);
            if (MMSystem.waveOutGetErrorText((uint)Error, s, (uint)s.Capacity) != MMSYSERR_NOERROR)
                return "Wave output error " + Error.ToString();
            return s.ToString();
        }

        /// <summary>The device's text for an input error number.</summary>
        public static string AWaveInGetErrorText(int Error)
        {
            StringBuilder s = new StringBuilder(256);
            if (MMSystem.waveInGetErrorText((uint)Error, s, (uint)s.Capacity) != MMSYSERR_NOERROR)
                return "Wave input error " + Error.ToString();
            return s.ToString();
        }
    }

    /// <summary>Time formats of mmtime_tag.wType.</summary>
    internal enum TimerConstants : uint
    {
        TIME_SAMPLES = 2
    }
}
