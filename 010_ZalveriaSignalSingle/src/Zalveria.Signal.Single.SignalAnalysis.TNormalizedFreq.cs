/*
 * Normalizes a spectrum's frequency axis so that a chosen reference frequency reads as 1.
 * Switching Active on divides every mark's frequency by NormFrequency and sets the spectrum's
 * sampling frequency to DefaultFS / NormFrequency. Switching it off multiplies the marks back and
 * restores DefaultFS. AppliedFrequency records the divisor in effect, and ApplyNormalization uses
 * it to recover raw mark frequencies when it picks a new NormFrequency by Tracing. The caller must
 * set DefaultFS before toggling, because both directions derive the sampling frequency from it.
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
    public partial class TNormalizedFreq : MarshalByRefObject
    {
        internal TSpectrum Spectrum;

        internal bool Applied;

        /// <summary>
        /// Divisor currently applied to the mark frequencies, and 1 while inactive.
        /// </summary>
        internal float AppliedFrequency;

        internal int FPeakNumber;

        internal TNormTracing FNormTracing;

        internal float FNormFrequency;

        internal bool FActive;

        /// <summary>
        /// Unnormalized sampling frequency. The constructor does not set it, so it stays 0 until
        /// assigned.
        /// </summary>
        internal float FDefaultFS;

        internal float FDefaultHzRes;

        static TNormalizedFreq()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }

        internal void SetActive([In] bool Value)
        {
            // Only a change of state does any work, so repeated assignments never rescale the
            // marks twice.
            if (Value != FActive)
            {
                FActive = Value;
                if (!Value)
                {
                    int count = List.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Each mark is multiplied back by the divisor, e.g. a mark at 2 with
                        // AppliedFrequency 50 returns to 100.
                        List[i].Freq = List[i].Freq * AppliedFrequency;
                    }

                    Applied = false;
                    // The spectrum's rate is overwritten with DefaultFS, not with the value it
                    // held before activation.
                    Spectrum.SamplingFrequency = DefaultFS;
                    // Reset to 1, so a later activation without a new NormFrequency leaves the
                    // values unchanged.
                    FNormFrequency = 1f;
                    AppliedFrequency = 1f;
                }
                else
                {
                    AppliedFrequency = FNormFrequency;
                    int count = List.Count;
                    for (int i = 0; i < count; i++)
                    {
                        List[i].Freq = List[i].Freq / AppliedFrequency;
                    }

                    Applied = true;
                    // Dividing the rate rescales the frequency axis, e.g. DefaultFS 1000 with
                    // NormFrequency 50 gives 20, so a component at 50 Hz appears at 1, matching
                    // the marks divided above.
                    Spectrum.SamplingFrequency = DefaultFS / FNormFrequency;
                }
            }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [Description("When normFrequency will be applied to the frequency spectrum, the frequency equal to normFrequency will have a value of 1 on the frequency axis.")]
        [DefaultValue(false)]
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

        internal void SetNormFrequency([In] float Value)
        {
            // Rejects values at or below zero, and values equal to the current one.
            if (!(Value <= 0f) && FNormFrequency != Value)
            {
                // Switching off first restores raw mark frequencies and DefaultFS, so the new
                // divisor is applied to raw values when switching back on.
                if (Active)
                {
                    Active = false;
                    FNormFrequency = Value;
                    if (FNormFrequency == 0.0f)
                    {
                        FNormFrequency = 1f;
                    }

                    Active = true;
                    return;
                }

                FNormFrequency = Value;
                if (FNormFrequency == 0.0f)
                {
                    FNormFrequency = 1f;
                }
            }
        }

        [Browsable(false)]
        public float NormFrequency
        {
            get
            {
                return FNormFrequency;
            }
            [param: In]
            set
            {
                SetNormFrequency(value);
            }
        }

        internal void SetNormTracing([In] TNormTracing Value)
        {
            FNormTracing = Value;
        }

        [Category("Behavior")]
        [Description("Order tracing determines, how will the normFrequency be estimated.")]
        [DefaultValue(TNormTracing.otNone)]
        [Browsable(true)]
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
            FPeakNumber = Math387.Max(1, Value);
        }

        [Description("Used when Tracing = otNthPeak.")]
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(1)]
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
        /// Reads Spectrum.Marks anew on every access.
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

        internal void SetDefaultFS([In] float Value)
        {
            FDefaultFS = Value;
        }

        [Browsable(false)]
        public float DefaultFS
        {
            get
            {
                return FDefaultFS;
            }
            [param: In]
            set
            {
                SetDefaultFS(value);
            }
        }

        internal void SetDefaultHzRes([In] float Value)
        {
            FDefaultHzRes = Value;
        }

        [Browsable(false)]
        public float DefaultHzRes
        {
            get
            {
                return FDefaultHzRes;
            }
            [param: In]
            set
            {
                SetDefaultHzRes(value);
            }
        }

        public TNormalizedFreq(TSpectrum Aowner)
        {
            Spectrum = Aowner;
            FPeakNumber = 1;
            AppliedFrequency = 1f;
            FNormFrequency = 1f;
        }

        /// <summary>
        /// Chooses NormFrequency according to Tracing; otNone leaves it unchanged. The chosen mark
        /// frequency is multiplied by AppliedFrequency to undo any normalization in effect, and
        /// assigning NormFrequency re-applies at once while Active.
        /// </summary>
        public void ApplyNormalization()
        {
            switch (Tracing)
            {
                case TNormTracing.otFirstPeak:
                    {
                        // otFirstPeak only acts when at least one mark exists. Otherwise
                        // NormFrequency is left as it was.
                        if (List.Count > 0)
                        {
                            NormFrequency = List[0].Freq * AppliedFrequency;
                        }

                        break;
                    }
                case TNormTracing.otNthPeak:
                    {
                        // PeakNumber is one-based; a number beyond the mark count falls back to
                        // DefaultFS.
                        if (PeakNumber - 1 < List.Count)
                        {
                            NormFrequency = List[PeakNumber - 1].Freq * AppliedFrequency;
                        }
                        else
                        {
                            // If DefaultFS is still 0, the setter rejects it and NormFrequency
                            // keeps its old value.
                            NormFrequency = DefaultFS;
                        }

                        break;
                    }
                case TNormTracing.otLargest:
                    {
                        if (List.Count > 0)
                        {
                            // Takes the frequency of the last mark after SortAmplt; the SortFreq
                            // call then leaves the list sorted by frequency.
                            List.SortAmplt();
                            NormFrequency = List[List.Count - 1].Freq * AppliedFrequency;
                            List.SortFreq();
                        }
                        else
                        {
                            NormFrequency = DefaultFS;
                        }

                        break;
                    }
            }
        }
    }
}
