/*
 * Holds the settings of a spectrum analyzer component: integration or differentiation mode,
 * logarithmic output with its span in dB, log type, scale factor, circular rotation and spectrum
 * type. Each public property returns its backing field and writes through a setter method;
 * SetSpectrumType and SetIntegration are virtual and can be overridden. IntegrateSpectrum calls
 * Integrate or Differentiate zero, one or two times depending on Integration. Only the
 * owner-taking constructor sets defaults, and it assigns LogSpan through its property so that
 * LDbSpan is filled as well.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using System.ComponentModel;
using Zalveria.Math;
using Zalveria.Signal.Single;
namespace Zalveria.Signal.Single
{
	[
	Borland.Delphi.TUnitNameAttribute( "Zalveria.Signal.Single.SignalAnalysis" ),
	System.ComponentModel.ToolboxItem( false )
	]
	public partial class TCustomSpectrumAnalyzer : TStaticSpectrumAnalyzer
	{
		#region Fields

		/// <summary>
		/// Numeric dB span for the current LogSpan, written only by SetLogSpan; it stays zero until
		/// a span is assigned through that setter.
		/// </summary>
		internal int LDbSpan;
		internal TIntegration FIntegration;
		internal Boolean FLogarithmic;
		internal int FRotation;
		internal TLogType FLogType;
		internal float FScaleFactor;
		internal TLogSpan FLogSpan;
		internal TSpectrumType FSpectrumType;

		#endregion Fields

		#region Methods

		/// <summary>
		/// The plain setters store the value as given, with no validation or range check.
		/// </summary>
		internal void SetLogarithmic ( [In] Boolean Value )
		{
			FLogarithmic = Value;
		}
		internal void SetLogSpan ( [In] TLogSpan Value )
		{
			// Assigning the value already held is skipped, so LDbSpan is recomputed only on a
			// change; for example, going from ls120 to ls60 sets LDbSpan to 60.
			if( FLogSpan != Value )
			{
				FLogSpan = Value;
				// A value matching none of these cases still updates FLogSpan but leaves LDbSpan
				// at its previous number.
				switch( Value )
				{
					case TLogSpan.ls30:
						LDbSpan = 30;
						break;
					case TLogSpan.ls45:
						LDbSpan = 45;
						break;
					case TLogSpan.ls60:
						LDbSpan = 60;
						break;
					case TLogSpan.ls90:
						LDbSpan = 90;
						break;
					case TLogSpan.ls120:
						LDbSpan = 120;
						break;
					case TLogSpan.ls150:
						LDbSpan = 150;
						break;
					case TLogSpan.ls200:
						LDbSpan = 200;
						break;
					case TLogSpan.ls350:
						LDbSpan = 350;
						break;
				}
			}
		}
		internal void SetLogType ( [In] TLogType Value )
		{
			FLogType = Value;
		}
		/// <summary>
		/// Rotation is stored as given, including negative values; nothing here checks it against
		/// the signal length.
		/// </summary>
		internal void SetRotation ( [In] int Value )
		{
			FRotation = Value;
		}
		internal void SetScaleFactor ( [In] float Value )
		{
			FScaleFactor = Value;
		}
		protected internal virtual void SetSpectrumType ( [In] TSpectrumType Value )
		{
			FSpectrumType = Value;
		}
		protected internal void IntegrateSpectrum ()
		{
			// The twice cases apply the step twice in a row on the same data; inNone, or any
			// unlisted value, leaves the spectrum untouched.
			switch( Integration )
			{
				case TIntegration.inOnce:
					Integrate();
					break;
				case TIntegration.inTwice:
					Integrate();
					Integrate();
					break;
				case TIntegration.diffOnce:
					Differentiate();
					break;
				case TIntegration.diffTwice:
					Differentiate();
					Differentiate();
					break;
			}// case
		}
		/// <summary>
		/// Only stores the mode; the spectrum is changed when IntegrateSpectrum runs, not here.
		/// </summary>
		protected virtual void SetIntegration ( [In] TIntegration Value )
		{
			FIntegration = Value;
		}

		#endregion Methods

		#region Properties

		[
		DefaultValue( TIntegration.inNone ),
		Browsable( true ),
		Description( "Define the integration/differenation of the frequency spectrum." ),
		Category( "Behavior" )
		]
		public TIntegration Integration
		{
			get
			{
				TIntegration Result = FIntegration;
				return Result;
			}
			[param: In]
			set
			{
				SetIntegration( value );
			}
		}

		[
		DefaultValue( TLogType.ltAbsolute ),
		Category( "Behavior" ),
		Browsable( true ),
		Description( "Specify how to apply the logarithm to the spectrum." )
		]
		public TLogType LogType
		{
			get
			{
				TLogType Result = FLogType;
				return Result;
			}
			[param: In]
			set
			{
				SetLogType( value );
			}
		}

		[
		Category( "Behavior" ),
		DefaultValue( false ),
		Browsable( true ),
		Description( "Set it to True, to obtain the logarithm of the spectrum in dB." )
		]
		public Boolean Logarithmic
		{
			get
			{
				Boolean Result = FLogarithmic;
				return Result;
			}
			[param: In]
			set
			{
				SetLogarithmic( value );
			}
		}

		[
		Category( "Behavior" ),
		DefaultValue( TLogSpan.ls120 ),
		Browsable( true ),
		Description( "Defines the span of the logarithmic spectrum in dB." )
		]
		public TLogSpan LogSpan
		{
			get
			{
				TLogSpan Result = FLogSpan;
				return Result;
			}
			[param: In]
			set
			{
				SetLogSpan( value );
			}
		}

		[
		DefaultValue( 1.0 ),
		Category( "Behavior" ),
		Browsable( true ),
		Description( "Frequency spectrum will be scaled by a scale factor." )
		]
		public float ScaleFactor
		{
			get
			{
				float Result = FScaleFactor;
				return Result;
			}
			[param: In]
			set
			{
				SetScaleFactor( value );
			}
		}
		// ScaleFactor

		[
		DefaultValue( 0 ),
		Category( "Behavior" ),
		Browsable( true ),
		Description( "Before the frequency analysis, the signal can be circularly rotated by a specified number of samples." )
		]
		public int Rotation
		{
			get
			{
				int Result = FRotation;
				return Result;
			}
			[param: In]
			set
			{
				SetRotation( value );
			}
		}

		[
		DefaultValue( TSpectrumType.spAmplt ),
		Browsable( true ),
		Category( "Behavior" ),
		Description( "Specifies the spectrum type to be computed." )
		]
		public TSpectrumType SpectrumType
		{
			get
			{
				TSpectrumType Result = FSpectrumType;
				return Result;
			}
			[param: In]
			set
			{
				SetSpectrumType( value );
			}
		}

		#endregion Properties

		#region creators

		/// <summary>
		/// Forces the static initializer of the SignalAnalysis unit class to run before this type
		/// is first used.
		/// </summary>
		static TCustomSpectrumAnalyzer ()
		{
			RuntimeHelpers.RunClassConstructor( typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle );
		}

		/// <summary>
		/// This constructor and the container one set no defaults, so fields keep zero values such
		/// as ScaleFactor 0 and LDbSpan 0, not the DefaultValue attribute values.
		/// </summary>
		public TCustomSpectrumAnalyzer ()
		{
		}

		public TCustomSpectrumAnalyzer ( IContainer Container )
			: base( Container )
		{
		}

		public TCustomSpectrumAnalyzer ( Component AOwner )
			: base( AOwner )
		{
			FIntegration = TIntegration.inNone;
			FLogType = TLogType.ltAbsolute;
			FLogarithmic = false;
			FRotation = 0;
			FScaleFactor = 1.0f;
			// Going through the property runs SetLogSpan, which also sets LDbSpan to 120; writing
			// FLogSpan directly would leave LDbSpan at zero.
			LogSpan = TLogSpan.ls120; //120 dB
			// Uses the virtual setter, so an override of SetSpectrumType runs during construction.
			SpectrumType = TSpectrumType.spAmplt;
		}

		#endregion creators
	}
}
