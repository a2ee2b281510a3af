/*
 * Normalizes a spectrum's amplitudes so that a chosen reference amplitude reads as 1. Switching
 * Active on divides every mark's amplitude by NormAmplitude, and scales the spectrum's amplitude
 * data and, for a TSpectrumAnalyzer, its spectrum scale by the reciprocal. Switching it off
 * multiplies everything back by the same stored factor. AppliedAmplitude records the factor
 * currently in effect. ApplyNormalization uses it to recover raw mark amplitudes and then picks a
 * new NormAmplitude according to Tracing. The NormAmplitude setter re-applies the factor by
 * switching Active off and on.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Zalveria;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Controls;
using Zalveria.Math.Single.Units;

namespace Zalveria.Signal.Single
{
    [TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class TNormalizedAmplt : MarshalByRefObject
    {
        /// <summary>
        /// The owning spectrum; activation changes its Marks list and Amplt data in place.
        /// </summary>
        internal TSpectrum Spectrum;

        internal bool Applied;

        /// <summary>
        /// Factor currently divided into the spectrum and its marks, and 1 whenever normalization
        /// is off, so multiplying a shown value by it gives the raw value.
        /// </summary>
        internal float AppliedAmplitude;

        internal int FPeakNumber;

        internal TNormTracing FNormTracing;

        internal float FNormAmplitude;

        internal bool FActive;

        static TNormalizedAmplt()
        {
            // Forces the SignalAnalysis unit's class constructor to run before this type is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }

        internal void SetActive([In] bool Value)
        {
            // Only a real change of state does any work, so setting the same state twice never
            // divides or multiplies twice.
            if (Value != FActive)
            {
                FActive = Value;
                if (!Value)
                {
                    // Undo step: each mark is multiplied back by the factor it was divided by,
                    // e.g. a mark shown as 2 with AppliedAmplitude 4 returns to 8.
                    int count = List.Count;
                    for (int i = 0; i < count; i++)
                    {
                        List[i].Amplt = List[i].Amplt * AppliedAmplitude;
                    }

                    // Uses AppliedAmplitude, the reciprocal of the activation factor, so the
                    // amplitude data returns to its raw scale.
                    Spectrum.Amplt.Scale(AppliedAmplitude);
                    if (Spectrum is TSpectrumAnalyzer)
                    {
                        ((TSpectrumAnalyzer)Spectrum).FSpectrumScale = ((TSpectrumAnalyzer)Spectrum).SpectrumScale * AppliedAmplitude;
                    }

                    Applied = false;
                    // Both factors reset to 1 here, so a NormAmplitude chosen before switching off
                    // is lost; SetNormAmplitude therefore stores its new value only after this
                    // reset.
                    FNormAmplitude = 1f;
                    AppliedAmplitude = 1f;
                }
                else
                {
                    // The factor is fixed at activation; later changes to FNormAmplitude take
                    // effect only through the off-on cycle in SetNormAmplitude.
                    AppliedAmplitude = FNormAmplitude;
                    int count = List.Count;
                    for (int i = 0; i < count; i++)
                    {
                        List[i].Amplt = List[i].Amplt / AppliedAmplitude;
                    }

                    Spectrum.Amplt.Scale((float)(1.0 / AppliedAmplitude));
                    if (Spectrum is TSpectrumAnalyzer)
                    {
                        ((TSpectrumAnalyzer)Spectrum).FSpectrumScale = ((TSpectrumAnalyzer)Spectrum).SpectrumScale / AppliedAmplitude;
                    }

                    Applied = true;
                }
            }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        [Description("When normAmplitude will be applied to the frequency spectrum, the amplitude equal to normAmplitude will have a value of 1 on the amplitude axis.")]
        [Category("Behavior")]
        public bool Active
        {
            get
            {
                return FActive;
            }
            [param: In]
            set
            {
                SetActive(value);
            }
        }

        internal void SetNormAmplitude([In] float Value)
        {
            // Values at or below zero, and values equal to the current one, are ignored.
            if (!(Value <= 0f) && FNormAmplitude != Value)
            {
                // While active, switching off first restores the raw values; the new factor is
                // then stored and switching on again divides it into raw values rather than into
                // already normalized ones.
                if (Active)
                {
                    Active = false;
                    FNormAmplitude = Value;
                    if (FNormAmplitude == 0.0f)
                    {
                        FNormAmplitude = 1f;
                    }

                    Active = true;
                    return;
                }

                FNormAmplitude = Value;
                if (FNormAmplitude == 0.0f)
                {
                    FNormAmplitude = 1f;
                }
            }
        }

        [Browsable(false)]
        public float NormAmplitude
        {
            get
            {
                return FNormAmplitude;
            }
            [param: In]
            set
            {
                SetNormAmplitude(value);
            }
        }

        internal void SetNormTracing([In] TNormTracing Value)
        {
            FNormTracing = Value;
        }

        [Browsable(true)]
        [DefaultValue(TNormTracing.otNone)]
        [Description("Order tracing determines, how will the normAmplitude be estimated.")]
        [Category("Behavior")]
        public TNormTracing Tracing
        {
            get
            {
                return FNormTracing;
            }
            [param: In]
            set
            {
                SetNormTracing(value);
            }
        }

        internal void SetPeakNumber([In] int Value)
        {
            // The stored value is Math387.Max(1, Value). ApplyNormalization reads it as a
            // one-based mark index for otNthPeak.
            FPeakNumber = Math387.Max(1, Value);
        }

        [DefaultValue(1)]
        [Description("Used when Tracing = otNthPeak.")]
        [Category("Behavior")]
        [Browsable(true)]
        public int PeakNumber
        {
            get
            {
                return FPeakNumber;
            }
            [param: In]
            set
            {
                SetPeakNumber(value);
            }
        }

        /// <summary>
        /// Read on every access, so List always reflects the spectrum's current Marks object.
        /// </summary>
        internal TMarkList GetList()
        {
            TMarkList list = Spectrum.Marks;
            return list;
        }

        [Browsable(false)]
        public TMarkList List
        {
            get
            {
                return GetList();
            }
        }

        public TNormalizedAmplt(TSpectrum Aowner)
        {
            Spectrum = Aowner;
            FPeakNumber = 1;
            FNormAmplitude = 1f;
            AppliedAmplitude = 1f;
            FNormAmplitude = 1f;
        }

        /// <summary>
        /// Chooses NormAmplitude from the marks according to Tracing; with otNone nothing changes.
        /// Each mark amplitude is first multiplied by AppliedAmplitude to get its raw value, and
        /// assigning NormAmplitude re-applies normalization at once if Active.
        /// </summary>
        public void ApplyNormalization()
        {
            switch (Tracing)
            {
                case TNormTracing.otFirstPeak:
                    {
                        // The first-peak mode acts whenever there is at least one mark.
                        if (List.Count >= 1)
                        {
                            NormAmplitude = List[0].Amplt * AppliedAmplitude;
                        }

                        break;
                    }
                case TNormTracing.otNthPeak:
                    {
                        // PeakNumber is one-based, e.g. PeakNumber 3 with two marks gives index 2,
                        // which is out of range, so the factor falls back to 1.
                        if (PeakNumber - 1 < List.Count)
                        {
                            NormAmplitude = List[PeakNumber - 1].Amplt * AppliedAmplitude;
                        }
                        else
                        {
                            NormAmplitude = 1f;
                        }

                        break;
                    }
                case TNormTracing.otLargest:
                    {
                        if (List.Count > 0)
                        {
                            // The mark taken is the last entry after SortAmplt; the SortFreq call
                            // afterwards leaves the list sorted by frequency.
                            List.SortAmplt();
                            NormAmplitude = List[List.Count - 1].Amplt * AppliedAmplitude;
                            List.SortFreq();
                        }
                        else
                        {
                            NormAmplitude = 1f;
                        }

                        break;
                    }
            }
        }
    }
}
