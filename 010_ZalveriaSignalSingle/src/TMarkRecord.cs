using System.Runtime.CompilerServices;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// One mark of a signal or spectrum: a frequency, amplitude, phase and time. The values are
    /// fields, so callers can pass them by reference (for example to AmpltLogEst).
    /// </summary>
    public partial class TMarkRecord
    {
        public float Freq;
        public float Amplt;
        public float Phase;
        public float Time;

        public void Assign(TMarkRecord Source)
        {
            Freq = Source.Freq;
            Amplt = Source.Amplt;
            Phase = Source.Phase;
            Time = Source.Time;
        }

        /// <summary>Releases the record; it holds nothing but its values.</summary>
        public void Free() { }

        static TMarkRecord()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalTools).TypeHandle);
        }
    }
}
