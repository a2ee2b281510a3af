/*
 * Runs the single-precision statistics and signal routines on generated data and prints each
 * result with invariant formatting. The statistics part fills one vector and passes it to each
 * routine in turn. The signal part links the generator, filter and analyzer through Input, so Pull
 * is called only on the last component.
 */
using System;
using System.Globalization;
using Zalveria.Math.Single;
using Zalveria.Signal.Single;
using Zalveria.Stats.Single.Units;

// Descriptive statistics and a histogram of 200 values made from a slow sine wave on a ramp; then a
// signal chain: two tones from a generator, a low-pass filter, and the spectrum of what passes.
static class Program
{
    static void Main()
    {
        // Fixes '.' as the decimal separator for all numeric output.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        TVec data = new TVec();
        data.Size(200);
        for (int i = 0; i < data.Length; i++)
            data.Values[i] = (float)(10 + 3 * Math.Sin(0.37 * i) + 0.01 * i);

        Console.WriteLine("n = {0}", data.Length);
        Console.WriteLine("mean            {0,9:F4}", data.Mean());
        Console.WriteLine("geometric mean  {0,9:F4}", Statistics.MeanG(data));
        Console.WriteLine("harmonic mean   {0,9:F4}", Statistics.MeanH(data));
        Console.WriteLine("trimmed mean    {0,9:F4}  (10 %)", Statistics.MeanT(data, 0.1f));
        Console.WriteLine("std. deviation  {0,9:F4}", data.StdDev());
        Console.WriteLine("median          {0,9:F4}", Statistics.Percentile(data, 0.5f));
        Console.WriteLine("interquartile   {0,9:F4}", Statistics.InterQuartile(data));
        Console.WriteLine("3rd moment      {0,9:F4}", Statistics.Moment(data, data.Mean(), 3));

        TVec counts = new TVec(), centres = new TVec();
        Statistics.Histogram(data, 8, counts, centres, true);
        Console.WriteLine("histogram (bin centre: count)");
        for (int i = 0; i < counts.Length; i++)
            Console.WriteLine("  {0,7:F3}: {1,3} {2}", centres.Values[i], counts.Values[i], new string('#', (int)counts.Values[i] / 2));

        // 1024 samples at 1024 Hz make one second, so spectrum lines are expected 1 Hz apart, with
        // indexes 50 and 200 on the two tones. HzRes prints the actual spacing.
        TSignalGenerator gen = new TSignalGenerator { Length = 1024, SamplingFrequency = 1024 };
        gen.Sounds.Template.AddPointer(Tone(50, 1));
        gen.Sounds.Template.AddPointer(Tone(200, 0.5f));
        gen.Sounds.Template.AddPointer(new TFuncSignalRecord { Checked = true, OpType = TOpType.optOperator, Oper = TOperSignalType.opAdd });
        TSignalFilter lowPass = new TSignalFilter { Response = TResponseType.rstFIR, UseNormalizedFrequency = false, Input = gen };
        lowPass.Filters.Template.Add(new TBandFilterRecord(0, 80, 1, 0.1f));
        // Band edges are in Hz because UseNormalizedFrequency is false; 512 Hz is half the
        // sampling rate.
        lowPass.Filters.Template.Add(new TBandFilterRecord(150, 512, 0, 60));
        TSpectrumAnalyzer spectrum = new TSpectrumAnalyzer { Input = lowPass };
        spectrum.Pull();
        spectrum.Pull();
        Console.WriteLine("tones 50 Hz (1.0) + 200 Hz (0.5), FIR low-pass 80/150 Hz, spectrum lines of {0} Hz:", spectrum.HzRes);
        Console.WriteLine("  50 Hz: {0:F4}   200 Hz: {1:F6}", spectrum.Amplt.Values[50], spectrum.Amplt.Values[200]);
    }

    static TFuncSignalRecord Tone(float hz, float amplitude)
    {
        return new TFuncSignalRecord { Checked = true, OpType = TOpType.optFunction, Func = TFuncSignalType.funSine, P1 = hz, P3 = amplitude, Continuous = true };
    }
}
