using System;
using System.Threading;
using System.Windows.Forms;

namespace Zalveria.Signal
{
    /// <summary>
    /// Hidden window of a sound component: raises BufferDone on the window's thread once for each
    /// buffer the wave device has finished (played or recorded), in the device's order.
    /// The device reports to Callback (a CALLBACK_FUNCTION callback, which may run on the device's
    /// thread or, with a device that finishes buffers at once, inside the call that queued the
    /// buffer); the reports are counted and handed on by a timer of the window's thread, so the
    /// component refills and queues buffers only there and never from inside a device call.
    /// The window messages MM_WOM_DONE and MM_WIM_DATA (a device opened with a window callback)
    /// raise BufferDone as well. The reports still waiting when the device closes reach BufferDone
    /// (those of the buffers StopAtOnce's reset hands back, the last of which raises OnStop), unless
    /// the component closed it while handling a report (it has then reported its stop); a device
    /// opened again starts without them.
    /// </summary>
    public class AudioSignalWindow : NativeWindow
    {
        private const int MM_WOM_DONE = 0x3BD;
        private const int MM_WIM_DATA = 0x3C0;

        private int FPending;
        private bool FHanding;
        private readonly System.Windows.Forms.Timer FTimer;

        /// <summary>Kept here while the device may call it.</summary>
        internal readonly AudioSignalFunctions.WaveCallback Callback;

        public event EventHandler BufferDone;

        public AudioSignalWindow()
        {
            Callback = new AudioSignalFunctions.WaveCallback(DeviceCallback);
            FTimer = new System.Windows.Forms.Timer();
            FTimer.Interval = 10;
            FTimer.Tick += new EventHandler(TimerTick);
        }

        private void DeviceCallback(IntPtr hDevice, uint uMsg, IntPtr dwInstance, IntPtr dwParam1, IntPtr dwParam2)
        {
            if (uMsg == AudioSignalFunctions.WOM_DONE || uMsg == AudioSignalFunctions.WIM_DATA)
                Interlocked.Increment(ref FPending);
            else if (FHanding && (uMsg == AudioSignalFunctions.WOM_CLOSE || uMsg == AudioSignalFunctions.WIM_CLOSE) || uMsg == AudioSignalFunctions.WOM_OPEN || uMsg == AudioSignalFunctions.WIM_OPEN)
                Interlocked.Exchange(ref FPending, 0);
        }

        /// <summary>
        /// Hands on the reports counted so far; those that come in meanwhile (the handlers queue
        /// buffers again) wait for the next tick.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            FHanding = true;
            for (int n = FPending; n > 0 && TakeOne(); n--)
                OnBufferDone();
            FHanding = false;
        }

        private bool TakeOne()
        {
            int v;
            do
            {
                v = FPending;
                if (v <= 0) return false;
            }
            while (Interlocked.CompareExchange(ref FPending, v - 1, v) != v);
            return true;
        }

        private void OnBufferDone()
        {
            if (BufferDone != null) BufferDone(this, EventArgs.Empty);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == MM_WOM_DONE || m.Msg == MM_WIM_DATA)
                OnBufferDone();
            else
                base.WndProc(ref m);
        }

        public override void CreateHandle(CreateParams cp)
        {
            if (cp.Caption == null) cp.Caption = "";  // Mono's X11 windows take no null caption
            base.CreateHandle(cp);
            FTimer.Start();
        }

        public override void ReleaseHandle()
        {
            FTimer.Stop();
            base.ReleaseHandle();
        }
    }
}
