using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;
using Zalveria.Math.Single;
using Zalveria.Signal;
using Zalveria.Signal.ASIO.Managed;
using Zalveria.Signal.Single;
using static StatisticsTests;

// The sound components of 009 on the winmm stand-in (libwinmm.so): a device without a sound card
// that plays a written buffer at once and records silence. The components hear of finished buffers
// on their window's thread, so the tests pump the message loop while they wait.
public class AudioTests
{
    /// <summary>Pumps the message loop until done() holds (fails after 10 s).</summary>
    private static void Pump(Func<bool> done)
    {
        Stopwatch w = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(w.ElapsedMilliseconds < 10000, "timed out");
            Application.DoEvents();
            System.Threading.Thread.Sleep(2);
        }
    }

    /// <summary>A generator of Length samples at Fs: a sine of frequency F (Hz) and amplitude A.</summary>
    private static TSignalGenerator Sine(float F, float A, int Length, float Fs)
    {
        TSignalGenerator g = new TSignalGenerator { Length = Length, SamplingFrequency = Fs };
        g.Sounds.Template.AddPointer(new TFuncSignalRecord { Checked = true, OpType = TOpType.optFunction, Func = TFuncSignalType.funSine, P1 = F, P3 = A, Continuous = true });
        return g;
    }

    [Fact]
    public void SignalOutPlaysAGeneratorThroughTheDevice()
    {
        // 512 Hz at 8192 Hz: 16 samples a period, whole periods in each block of 1024.
        SignalOut o = new SignalOut { Input = Sine(512, 10000, 1024, 8192), MonitorAggressiveness = 0 };
        int starts = 0, stops = 0;
        o.OnStart += delegate { starts++; };
        o.OnStop += delegate { stops++; };
        try
        {
            Assert.True(o.Start());
            Assert.Equal(1, starts);
            Assert.True(o.Active);
            Assert.Equal(8192f, o.SamplingFrequency);
            Assert.Equal(2048, o.BufferSize);
            Pump(() => o.ProcessedBuffers >= 8);
            // every written buffer counts as played: the position is at the end of the last one
            Assert.Equal(o.FilledBuffers * 1024, o.ElapsedSamples());
            Near(o.FilledBuffers * 1024 / 8192.0, o.ElapsedTime());

            TSignal m = new TSignal((Component)null) { Length = 64 };
            o.MonitorData(m);
            Assert.Equal(8192f, m.SamplingFrequency);
            for (int i = 0; i < 64; i++)
                Assert.InRange(m.Data.Values[i] - 10000 * Math.Sin(2 * Math.PI * i / 16), -1.01, 1.01);  // written as 16-bit integers

            o.StopGracefully();
            Pump(() => stops == 1);
            Assert.False(o.Active);
            Assert.Equal(o.FilledBuffers, o.ProcessedBuffers);

            // StopAtOnce: the buffers the reset hands back come back, and the last one reports the stop
            Assert.True(o.Start());
            o.StopAtOnce();
            Assert.False(o.Active);
            Pump(() => stops == 2);
            Assert.Equal(o.FilledBuffers, o.ProcessedBuffers);
        }
        finally
        {
            o.Dispose();
        }
    }

    [Fact]
    public void SignalInRecordsBlocksAndFeedsADownstreamPull()
    {
        SignalIn r = new SignalIn { ChannelCount = 2, SamplingFrequency = 11025, Length = 2048, AutoPull = false, MonitorAggressiveness = 0 };
        TSignalDemux right = new TSignalDemux { Channel = 1, Input = r };
        int starts = 0, stops = 0;
        r.OnStart += delegate { starts++; };
        r.OnStop += delegate { stops++; };
        try
        {
            Assert.True(r.Start());
            Assert.Equal(1, starts);
            Assert.Equal(TPipeState.pipeStream, right.Pull());  // nothing recorded yet
            Pump(() => r.ProcessedBuffers == 4);  // the stand-in records all four buffers at once
            Assert.Equal(0, r.QueuedBuffers);

            Assert.Equal(TPipeState.pipeOK, right.Pull());
            Assert.Equal(2048, r.Length);
            Assert.Equal(2, r.ChannelCount);
            Assert.Equal(11025f, r.SamplingFrequency);
            Assert.Equal(0f, r.Data.Max());  // silence
            Assert.Equal(0f, r.Data.Min());
            Assert.Equal(1024, right.Length);
            Assert.Equal(11025f, right.SamplingFrequency);

            // the block taken went back to the device, which recorded it again
            Assert.Equal(5, r.FilledBuffers);
            Pump(() => r.ProcessedBuffers == 5);
            Assert.Equal(5 * 1024, r.ElapsedSamples());

            r.StopGracefully();  // nothing is left at the device: it closes at once
            Assert.Equal(1, stops);
            Assert.False(r.Active);
            Assert.Equal(TPipeState.pipeOK, r.Pull());  // an inactive component does no work

            Assert.True(r.Start());
            r.StopAtOnce();  // reports the stop at once, and only once
            r.StopAtOnce();
            Assert.Equal(2, stops);
            Assert.False(r.Active);
        }
        finally
        {
            r.Dispose();
        }
    }

    [Fact]
    public void SignalInWithAutoPullUpdatesOnEachBufferUntilItsHandlerStopsIt()
    {
        SignalIn r = new SignalIn { SamplingFrequency = 8000, Length = 512 };
        int updates = 0, ready = 0, stops = 0;
        r.OnAfterUpdate += delegate { updates++; };
        r.OnBufferReady += delegate { return ++ready < 10; };
        r.OnStop += delegate { stops++; };
        try
        {
            r.Start();
            Pump(() => stops == 1);
            Assert.Equal(13, ready);  // the three buffers still at the device come back first
            Assert.Equal(13, updates);
            Assert.False(r.Active);
            TSignal m = new TSignal((Component)null) { Length = 256 };
            r.MonitorData(m);  // the newest samples taken
            Near(8000, m.SamplingFrequency);
            Assert.Equal(0f, m.Data.Max());

            r.OnAfterUpdate += delegate { throw new InvalidOperationException("update failed"); };
            r.Start();
            Pump(() => stops == 2);  // a failing update stops the device and reports it once
            Assert.False(r.Active);
        }
        finally
        {
            r.Dispose();
        }
    }

    /// <summary>A SignalIn whose recordings hold a sine of Period frames (phase half a frame on).</summary>
    private class ToneIn : SignalIn
    {
        private long n;
        protected override void DecodeBuffer(IntPtr BufferPointer, TVec Dst, int SrcIndex, int Index, int Len)
        {
            for (int i = 0; i < Len; i++, n++)
                Dst.Values[Index + i] = (float)(1000 * Math.Sin(2 * Math.PI * (n + 0.5) / 100));
        }
    }

    private static double Tone(int n) { return 1000 * Math.Sin(2 * Math.PI * (n + 0.5) / 100); }

    [Fact]
    public void SignalInTriggerPlacesTheBlockAroundTheEvent()
    {
        // Blocks of 1024 frames; the history is the block before (silence at first) and the newest.
        ToneIn r = new ToneIn { SamplingFrequency = 8000, Length = 1024, AutoPull = false };
        try
        {
            r.Trigger = TriggerType.trSingle;  // rising through 0, the block starting there
            r.TriggerPosition = TriggerPosition.tpBefore;
            r.Start();
            Pump(() => r.ProcessedBuffers == 4);
            Assert.Equal(TPipeState.pipeStream, r.Pull());  // the range searched is still silence
            Assert.Equal(TPipeState.pipeOK, r.Pull());
            for (int i = 0; i < 1024; i += 97) Near(Tone(100 + i), r.Data.Values[i], 1e-3);
            Assert.Equal(TPipeState.pipeStream, r.Pull());  // fired once
            r.Trigger = TriggerType.trSingle;  // armed again
            Assert.Equal(TPipeState.pipeOK, r.Pull());
            Near(Tone(2100), r.Data.Values[0], 1e-3);  // the next rising crossing after frame 2048
            r.StopAtOnce();

            r.TriggerPosition = TriggerPosition.tpAfter;  // the trigger point is the last frame
            r.Start();
            Pump(() => r.ProcessedBuffers == 4);
            Assert.Equal(TPipeState.pipeOK, r.Pull());
            Assert.True(r.Data.Values[1022] < 0 && r.Data.Values[1023] > 0);
            Assert.Equal(0f, r.Data.Values[0]);  // silence before the first block
            r.StopAtOnce();

            r.Trigger = TriggerType.trAuto;  // a level never reached: the block as recorded
            r.TriggerLevel = 2000;
            r.TriggerMode = TriggerMode.trAboveBelow;
            r.Start();
            Pump(() => r.ProcessedBuffers == 4);
            Assert.Equal(TPipeState.pipeOK, r.Pull());
            Near(Tone(5 * 1024), r.Data.Values[0], 1e-3);  // the tone runs on: five blocks were taken before
            r.StopAtOnce();

            r.TriggerLevel = 500;  // the largest magnitude placed in the centre
            r.TriggerMode = TriggerMode.trPeak;
            r.TriggerPosition = TriggerPosition.tpCenter;
            r.Start();
            Pump(() => r.ProcessedBuffers == 4);
            Assert.Equal(TPipeState.pipeOK, r.Pull());
            Near(1000 * Math.Sin(2 * Math.PI * 24.5 / 100), Math.Abs(r.Data.Values[512]), 1e-3);
            r.StopAtOnce();
        }
        finally
        {
            r.Dispose();
        }
    }

    [Fact]
    public void SoundComponentsReportADeviceTheyCannotOpen()
    {
        SignalOut o = new SignalOut { Input = Sine(512, 1, 1024, 8192), WaveDevice = 3 };
        SignalIn r = new SignalIn { WaveDevice = 3 };
        try
        {
            Assert.Equal("The device identifier is out of range.", Assert.ThrowsAny<Exception>(() => o.Start()).Message);
            Assert.False(o.Active);
            Assert.Equal("The device identifier is out of range.", Assert.ThrowsAny<Exception>(() => r.Start()).Message);
            Assert.False(r.Active);
            o.WaveDevice = -1;  // the mapper
            Assert.True(o.Start());
            o.StopAtOnce();
            Assert.False(o.Active);
        }
        finally
        {
            o.Dispose();
            r.Dispose();
        }
    }

    [Fact]
    public void SignalOutStopsWhenItsInputFailsOrOutgrowsTheBuffers()
    {
        TSignalGenerator g = Sine(512, 1000, 1024, 8192);
        int pulls = 0, stops = 0;
        g.OnBeforeUpdate += delegate { if (++pulls == 7) throw new InvalidOperationException("input failed"); };
        SignalOut o = new SignalOut { Input = g };
        o.OnStop += delegate { stops++; };
        try
        {
            o.Start();
            Pump(() => stops == 1);  // the failure closes the device instead of reaching the message loop
            Assert.False(o.Active);
            Assert.Equal(7, pulls);

            Assert.True(o.Start());  // the device opens again
            g.Length = 2048;  // blocks longer than the buffers sized at the start
            Pump(() => stops == 2);
            Assert.False(o.Active);
        }
        finally
        {
            o.Dispose();
        }
    }

    [Fact]
    public void SignalOutClosesThePausedDeviceWhenItsInputFails()
    {
        TSignalGenerator g = Sine(512, 1000, 1024, 8192);
        int pulls = 0, stops = 0;
        g.OnBeforeUpdate += delegate { if (++pulls == 7) throw new InvalidOperationException("input failed"); };
        SignalOut o = new SignalOut { Input = g };
        o.OnStop += delegate { stops++; };
        try
        {
            o.Start();
            o.Paused = true;  // the refilled buffers stay queued on the device
            Pump(() => stops == 1);
            Assert.False(o.Active);
            // 5 = MMSYSERR_INVALHANDLE: the device is closed, not left open with buffers queued
            Assert.Equal(5u, Zalveria.Signal.Single.Units.ZalveriaMMSystem.waveOutClose(o.WaveHandle));
        }
        finally
        {
            o.Dispose();
        }
    }

    [Fact]
    public void AsioTimeHasTheLayoutOfTheSdk()
    {
        // asio.h packs to 4 bytes under MSVC: reserved[4] (16 bytes), AsioTimeInfo (48), ASIOTimeCode (84).
        Assert.Equal(48, Marshal.SizeOf(typeof(ASIOTimeInfo)));
        Assert.Equal(64, (int)Marshal.OffsetOf(typeof(ASIOTime), "timeCode"));
        Assert.Equal(148, Marshal.SizeOf(typeof(ASIOTime)));
    }

    [Fact]
    public void SoundDialogsOpenTheirFormsAndClose()
    {
        SignalIn r = new SignalIn();
        SignalOut o = new SignalOut();
        SignalOutList list = new SignalOutList { Count = 2 };
        Form shown = null;  // a form shown modally is only hidden by closing it: the test disposes it
        try
        {
            // modal, from the designers' default action: Cancel restores a changed setting, OK keeps it
            SignalInEditor ei = new SignalInEditor();
            ei.Initialize(r);
            MathUITests.Modal(() => ei.DoDefaultAction(), MathUITests.On<SignalInDialogForm>(null, f => { shown = f; r.NumBuffers = 6; Assert.Equal(r.Length, SignalDialogTests.Row(f, "Length").Value); MathUITests.Press(f, "Cancel"); }));
            shown.Dispose();
            Assert.Equal(4, r.NumBuffers);
            Assert.False(r.EditorActive);
            MathUITests.Modal(() => SignalToolsDialogs.ShowDialog(o), MathUITests.On<SignalOutDialogForm>(null, f => { shown = f; o.NumBuffers = 6; SignalDialogTests.Row(f, "Length").PropertyDescriptor.SetValue(o, 2048); MathUITests.Press(f, "OK"); }));
            shown.Dispose();
            Assert.Equal(6, o.NumBuffers);
            Assert.Equal(2048, o.Length);  // the block length is a row of the grid
            SignalOutListEditor el = new SignalOutListEditor { ItemIndex = 1 };
            el.Initialize(list);
            MathUITests.Modal(() => el.DoDefaultAction(), MathUITests.On<SignalOutDialogForm>(null, f => { shown = f; list[1].ScaleFactor = 2; MathUITests.Press(f, "OK"); }));
            shown.Dispose();
            Assert.Equal(2, list[1].ScaleFactor);

            // modeless: an item of a list, on top; a docked input editor at the right of the screen
            SignalOutDialog d = new SignalOutDialog { SourceList = list, SourceListIndex = 1, StayOnTop = true };
            d.Execute();
            SignalOutDialogForm fo = Application.OpenForms.OfType<SignalOutDialogForm>().Single();
            Assert.True(fo.TopMost);
            Assert.True(list[1].EditorActive);
            fo.Close();
            Assert.False(list[1].EditorActive);
            SignalInDialog di = new SignalInDialog { Source = r, Docking = true };
            di.Execute();
            SignalInDialogForm fi = Application.OpenForms.OfType<SignalInDialogForm>().Single();
            Assert.Equal(Screen.FromControl(fi).WorkingArea.Right, fi.Right);
            fi.Close();
        }
        finally
        {
            r.Dispose();
            o.Dispose();
        }
    }
}
