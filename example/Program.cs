using System;
using System.Globalization;
using Zalveria.Math.Single;
using Zalveria.Stats.Single.Units;

// Descriptive statistics and a histogram of 200 values made from a slow sine wave on a ramp.
static class Program
{
    static void Main()
    {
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
    }
}
