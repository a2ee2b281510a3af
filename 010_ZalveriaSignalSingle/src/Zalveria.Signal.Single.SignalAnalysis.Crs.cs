/*
 * Keeps cross-spectral data (cross spectrum, input and output spectra, coherence) for an owning
 * TSpectrumAnalyzer and turns the one selected by Transform into the owner's Amplt and Phase
 * vectors. ApplySpectrumType reads CrossSpectrum, InputSpectrum and OutputSpectrum, so these must
 * hold data before it runs. It reshapes the data to the owner's SpectrumType and applies the
 * owner's Integration. When Recursive is false, accumulated sums stay unscaled until Update
 * divides them by the owner's averaging count. The analyzer creates and frees its own vectors, but
 * never frees the owner.
 */
using System;
using System.ComponentModel;
using System.Runtime;
using System.Security.Permissions;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Controls;
namespace Zalveria.Signal.Single
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
    public partial class TCrossAnalyzer : System.MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Complex cross spectrum; the spAmplt, spRMS, spPeakPeak and spPower branches read it
        /// through the owner's AmpltSpectrum, and the spComplex branches split it with CplxToReal.
        /// </summary>
        internal TVec FCrossSpectrum;
        internal TVec FCoherence;
        /// <summary>
        /// Input and output spectra are used as squared magnitudes: ApplySpectrumType takes their
        /// square root to get amplitudes and copies them unchanged for power.
        /// </summary>
        internal TVec FInputSpectrum;
        internal TVec FOutputSpectrum;
        internal TVec FTempSpectrum;
        /// <summary>
        /// Owning analyzer, whose Amplt, Phase, SpectrumType, Integration and Stats this class
        /// reads and writes.
        /// </summary>
        internal TSpectrumAnalyzer Spectrum;
        internal TCrossAnalysisSet FCrossAnalysis;
        internal TCrossTransform FCrossTransform;
        internal bool FRecursive;
        protected internal bool Disposed_;

        /// <summary>
        /// Hidden from the property browser and not written by the designer serializer; the same
        /// holds for the other spectrum vectors.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public TVec CrossSpectrum
        {
            get
            {
                TVec result = FCrossSpectrum;
                return result;
            }
            set
            {
                SetCrossSpectrum(value);
            }
        }

        [Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public TVec Coherence
        {
            get
            {
                TVec result = FCoherence;
                return result;
            }
            set
            {
                SetCoherence(value);
            }
        }

        [Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public TVec InputSpectrum
        {
            get
            {
                TVec result = FInputSpectrum;
                return result;
            }
            set
            {
                SetInputSpectrum(value);
            }
        }

        [Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public TVec OutputSpectrum
        {
            get
            {
                TVec result = FOutputSpectrum;
                return result;
            }
            set
            {
                SetOutputSpectrum(value);
            }
        }

        [Browsable(true), DefaultValue(true), Category("Behavior"), Description("Set Recursive to false, to disable average calculation on each iteration and call the Update method yourself, after the averaging has finished..")]
        public bool Recursive
        {
            get
            {
                bool result = FRecursive;
                return result;
            }
            set
            {
                SetRecursive(value);
            }
        }

        /// <summary>
        /// Content visibility makes the designer serialize the members of the set instead of
        /// assigning a new set object.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content), Category("Behavior"), Description("Defines which transforms will be computed.")]
        public TCrossAnalysisSet Analysis
        {
            get
            {
                TCrossAnalysisSet result = FCrossAnalysis;
                return result;
            }
            set
            {
                SetCrossAnalysis(value);
            }
        }

        public TCrossTransform Transform
        {
            get
            {
                TCrossTransform result = FCrossTransform;
                return result;
            }
            set
            {
                SetCrossTransform(value);
            }
        }

        public bool stored_Transform()
        {
            bool result = false;
            return result;
        }

        internal void SetCoherence(TVec Value)
        {
        }

        internal void SetCrossSpectrum(TVec Value)
        {
        }

        internal void SetInputSpectrum(TVec Value)
        {
        }

        internal void SetOutputSpectrum(TVec Value)
        {
        }

        internal void SetCrossAnalysis(TCrossAnalysisSet Value)
        {
            // Assigning an equal set does nothing; otherwise the new set is stored and the enabled
            // computations run, coherence before transfer function. Whatever set is held at
            // Dispose is freed there.
            if (!object.Equals(Value, FCrossAnalysis))
            {
                FCrossAnalysis = Value;
                if (Analysis.Coherence)
                    DoCoherence();
                if (Analysis.TransferFunction)
                    DoTransferFunction();
            }
        }

        internal void SetCrossTransform(TCrossTransform Value)
        {
            FCrossTransform = Value;
        }

        internal void SetRecursive(bool Value)
        {
            // Only an actual change resets the owner's averaging; assigning the current value
            // keeps the data accumulated so far.
            if (Value != FRecursive)
            {
                FRecursive = Value;
                Spectrum.ResetAveraging();
            }
        }

        protected internal void ApplySpectrumType()
        {
            TSpectrumAnalyzer spec = Spectrum;
            // With no matching Transform case, the owner's vectors are left untouched.
            switch (Transform)
            {
                case TCrossTransform.ctCrossSpectrum:
                    switch (spec.SpectrumType)
                    {
                        // Amplitude is the square root of the cross-spectrum magnitude, and
                        // IntegrateSpectrum then works on that amplitude.
                        case TSpectrumType.spAmplt:
                            spec.AmpltSpectrum(CrossSpectrum);
                            spec.Amplt.Sqrt();
                            spec.IntegrateSpectrum();
                            break;
                        case TSpectrumType.spRMS:
                            spec.AmpltSpectrum(CrossSpectrum);
                            spec.Amplt.Sqrt();
                            // SQRT2DIV2 is about 0.7071, so an amplitude of 2 becomes an RMS value
                            // of about 1.414; the peak-to-peak branch doubles it to 4 instead.
                            spec.Amplt.Scale(Zalveria.Math.Single.Units.Math387.SQRT2DIV2);
                            spec.IntegrateSpectrum();
                            break;
                        case TSpectrumType.spPeakPeak:
                            spec.AmpltSpectrum(CrossSpectrum);
                            spec.Amplt.Sqrt();
                            spec.Amplt.Scale(2);
                            spec.IntegrateSpectrum();
                            break;
                        case TSpectrumType.spPower:
                            spec.AmpltSpectrum(CrossSpectrum);
                            // Integration acts on amplitudes, so a power value is rooted,
                            // integrated and squared again; a power of 9 becomes 3, is integrated,
                            // then squared back. With no integration the power is left as it is.
                            if (spec.Integration != TIntegration.inNone)
                            {
                                spec.Amplt.Sqrt();
                                spec.IntegrateSpectrum();
                                spec.Amplt.Sqr();
                            }
                            break;
                        case TSpectrumType.spComplex:
                            // Complex output skips integration and splits the cross spectrum
                            // straight into the owner's Amplt and Phase vectors.
                            CrossSpectrum.CplxToReal(spec.Amplt, spec.Phase);
                            break;
                    }
                    break;
                case TCrossTransform.ctInputSpectrum:
                    // Input spectra carry no phase, so the owner's Phase vector is emptied before
                    // the magnitude is written.
                    spec.Phase.Length = 0;
                    switch (spec.SpectrumType)
                    {
                        case TSpectrumType.spAmplt:
                            spec.Amplt.Sqrt(InputSpectrum);
                            spec.IntegrateSpectrum();
                            break;
                        case TSpectrumType.spRMS:
                            spec.Amplt.Sqrt(InputSpectrum);
                            spec.Amplt.Scale(Zalveria.Math.Single.Units.Math387.SQRT2DIV2);
                            spec.IntegrateSpectrum();
                            break;
                        case TSpectrumType.spPeakPeak:
                            spec.Amplt.Sqrt(InputSpectrum);
                            spec.Amplt.Scale(2);
                            spec.IntegrateSpectrum();
                            break;
                        case TSpectrumType.spPower:
                        // Power and complex share one branch because both output the squared
                        // magnitude as it stands; complex produces no phase here.
                        case TSpectrumType.spComplex:
                            spec.Amplt.Copy(InputSpectrum);
                            if (spec.Integration != TIntegration.inNone)
                            {
                                spec.Amplt.Sqrt();
                                spec.IntegrateSpectrum();
                                spec.Amplt.Sqr();
                            }
                            break;
                    }
                    break;
                case TCrossTransform.ctOutputSpectrum:
                    switch (spec.SpectrumType)
                    {
                        case TSpectrumType.spAmplt:
                            spec.Amplt.Sqrt(OutputSpectrum);
                            spec.IntegrateSpectrum();
                            break;
                        case TSpectrumType.spRMS:
                            spec.Amplt.Sqrt(OutputSpectrum);
                            spec.Amplt.Scale(Zalveria.Math.Single.Units.Math387.SQRT2DIV2);
                            spec.IntegrateSpectrum();
                            break;
                        case TSpectrumType.spPeakPeak:
                            spec.Amplt.Sqrt(OutputSpectrum);
                            spec.Amplt.Scale(2);
                            spec.IntegrateSpectrum();
                            break;
                        case TSpectrumType.spPower:
                        case TSpectrumType.spComplex:
                            spec.Amplt.Copy(OutputSpectrum);
                            if (spec.Integration != TIntegration.inNone)
                            {
                                spec.Amplt.Sqrt();
                                spec.IntegrateSpectrum();
                                spec.Amplt.Sqr();
                            }
                            break;
                    }
                    // The output branch clears Phase after writing Amplt, while the input branch
                    // clears it before; either way Phase ends up empty.
                    spec.Phase.Length = 0;
                    break;
                case TCrossTransform.ctCoherence:
                    // Coherence is the PowerSpectrum of the cross spectrum divided element by
                    // element by the input and then the output spectrum. The result goes to Amplt
                    // with no integration and no SpectrumType handling.
                    Coherence.PowerSpectrum(CrossSpectrum);
                    Coherence.Divide(InputSpectrum);
                    Coherence.Divide(OutputSpectrum);
                    spec.Amplt.Copy(Coherence);
                    spec.Phase.Length = 0;
                    break;
                case TCrossTransform.ctTransferFunction:
                    switch (spec.SpectrumType)
                    {
                        case TSpectrumType.spAmplt:
                            // Transfer-function magnitude is the cross-spectrum amplitude divided
                            // by the input spectrum; RMS and peak-to-peak apply the same 0.7071
                            // and 2 factors as above.
                            spec.AmpltSpectrum(CrossSpectrum);
                            spec.Amplt.Divide(InputSpectrum);
                            break;
                        case TSpectrumType.spRMS:
                            spec.AmpltSpectrum(CrossSpectrum);
                            spec.Amplt.Divide(InputSpectrum);
                            spec.Amplt.Scale(Zalveria.Math.Single.Units.Math387.SQRT2DIV2);
                            break;
                        case TSpectrumType.spPeakPeak:
                            spec.AmpltSpectrum(CrossSpectrum);
                            spec.Amplt.Divide(InputSpectrum);
                            spec.Amplt.Scale(2);
                            break;
                        case TSpectrumType.spPower:
                            spec.AmpltSpectrum(CrossSpectrum);
                            spec.Amplt.Divide(InputSpectrum);
                            // Power squares the quotient, so a magnitude ratio of 0.5 becomes
                            // 0.25.
                            spec.Amplt.Sqr();
                            break;
                        case TSpectrumType.spComplex:
                            // Both parts from CplxToReal are divided by the real input spectrum,
                            // so each part is scaled by the same factor at a given frequency.
                            CrossSpectrum.CplxToReal(spec.Amplt, spec.Phase);
                            spec.Amplt.Divide(InputSpectrum);
                            spec.Phase.Divide(InputSpectrum);
                            break;
                        // Unlike the other Transform cases, no branch here calls
                        // IntegrateSpectrum.
                        default:
                            break;
                    }
                    break;
            }
        }

        protected void DoCoherence()
        {
        }

        protected void DoTransferFunction()
        {
        }

        public void Update()
        {
            // In recursive mode the sums are assumed to be averaged already, so Update changes
            // nothing.
            if (!Recursive)
            {
                // Each sum is multiplied by the reciprocal of the averaging count; with 4 averages
                // every element is scaled by 0.25. Calling Update twice divides twice.
                CrossSpectrum.Scale((float)(1.0 / (double)Spectrum.Stats.Averaged));
                InputSpectrum.Scale((float)(1.0 / (double)Spectrum.Stats.Averaged));
                OutputSpectrum.Scale((float)(1.0 / (double)Spectrum.Stats.Averaged));
            }
        }

        /// <summary>
        /// The caller passes the analyzer that owns this object; it is stored and used but never
        /// created or freed here.
        /// </summary>
        public TCrossAnalyzer(TSpectrumAnalyzer AOwner)
        {
            Spectrum = AOwner;
            FCrossSpectrum = new TVec();
            FCoherence = new TVec();
            FInputSpectrum = new TVec();
            FOutputSpectrum = new TVec();
            FTempSpectrum = new TVec();
            FCrossAnalysis = new TCrossAnalysisSet();
            // By default both computations are enabled and Recursive is true, which matches the
            // DefaultValue attribute on Recursive. Transform keeps the default value of its enum.
            FCrossAnalysis.Coherence = true;
            FCrossAnalysis.TransferFunction = true;
            FRecursive = true;
        }

        public virtual void Dispose()
        {
            // Disposed_ turns repeated calls into no-ops, so each owned vector is freed at most
            // once.
            if (!Disposed_)
            {
                if (FOutputSpectrum != null)
                {
                    Borland.Delphi.TObjectHelper.Free(FOutputSpectrum);
                }
                if (FInputSpectrum != null)
                {
                    Borland.Delphi.TObjectHelper.Free(FInputSpectrum);
                }
                if (FCrossSpectrum != null)
                {
                    Borland.Delphi.TObjectHelper.Free(FCrossSpectrum);
                }
                if (FCoherence != null)
                {
                    Borland.Delphi.TObjectHelper.Free(FCoherence);
                }
                if (FTempSpectrum != null)
                {
                    Borland.Delphi.TObjectHelper.Free(FTempSpectrum);
                }
                // The analysis set is freed whether it was created in the constructor or assigned
                // through Analysis.
                Borland.Delphi.TObjectHelper.Free(FCrossAnalysis);
                Disposed_ = true;
            }
        }
    }
}
