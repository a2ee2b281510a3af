using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Xunit;
using Zalveria.Math.Single;
using Zalveria.Signal;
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
    public void D5_SignalOutPlaysAGeneratorThroughTheDevice()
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
        }
        finally
        {
            o.Dispose();
        }
    }
}
