/*
 * Holds the settings for interpolating spectrum peaks: the interpolation method, the harmonics
 * flag and the precision level. Setting Precision also stores a numeric factor, which is read
 * through IPrecision. That factor is the only derived value here; the other setters simply store
 * what they are given, and nothing in this class performs the interpolation itself.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Zalveria;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Controls;

namespace Zalveria.Signal.Single
{
    [TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class TSpectrumPeakInterpolation : MarshalByRefObject
    {
        /// <summary>
        /// Numeric counterpart of Precision, written only by SetPrecision.
        /// </summary>
        internal float FIPrecision;

        internal bool FHarmonics;

        internal TInterpolationMethod FMethod;

        internal TInterpolationPrecision FPrecision;

        static TSpectrumPeakInterpolation()
        {
            // Forces the SignalAnalysis unit's class constructor to run before this type is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }

        internal void SetHarmonics([In] bool Value)
        {
            FHarmonics = Value;
        }

        /// <summary>
        /// Stored without any check, and no other state changes.
        /// </summary>
        internal void SetMethod([In] TInterpolationMethod Value)
        {
            FMethod = Value;
        }

        /// <summary>
        /// Each listed level maps to ten raised to the number in its name, e.g. ip4 gives 10000 and
        /// ip8 gives 1e8. An enum value not listed here changes FPrecision but leaves FIPrecision
        /// at its previous value.
        /// </summary>
        internal void SetPrecision([In] TInterpolationPrecision Value)
        {
            FPrecision = Value;
            switch (Value)
            {
                case TInterpolationPrecision.ip2:
                    {
                        FIPrecision = 100.0f;
                        break;
                    }
                case TInterpolationPrecision.ip4:
                    {
                        FIPrecision = 10000.0f;
                        break;
                    }
                case TInterpolationPrecision.ip6:
                    {
                        FIPrecision = 1e6f;
                        break;
                    }
                case TInterpolationPrecision.ip8:
                    {
                        FIPrecision = 1e8f;
                        break;
                    }
            }
        }

        [Browsable(false)]
        public float IPrecision
        {
            get
            {
                return FIPrecision;
            }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [Description("Set this property to define the required interpolation precision for the numerical peak interpolator.")]
        [DefaultValue(TInterpolationPrecision.ip6)]
        public TInterpolationPrecision Precision
        {
            get
            {
                return FPrecision;
            }
            [param: In]
            set
            {
                SetPrecision(value);
            }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [Description("Set this property to True, if only the fundamental frequency should be interpolated.")]
        [DefaultValue(false)]
        public bool Harmonics
        {
            get
            {
                return FHarmonics;
            }
            [param: In]
            set
            {
                SetHarmonics(value);
            }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [Description("Defines the peak interpolation method used.")]
        [DefaultValue(TInterpolationMethod.imNumeric)]
        public TInterpolationMethod Method
        {
            get
            {
                return FMethod;
            }
            [param: In]
            set
            {
                SetMethod(value);
            }
        }
    }
}
