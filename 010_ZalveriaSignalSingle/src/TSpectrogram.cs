/*
 * Builds the class descriptor for TSpectrogram, a TStaticSpectrumAnalyzer subclass. The static
 * constructor creates Instance and forces the component's type initializer, the instance
 * constructor chains to MetaTStaticSpectrumAnalyzer, and three __n44d8890f883820620ec58307
 * overloads return a new spectrogram built with nothing, an IContainer or a Component owner.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Borland.Delphi;
using Zalveria.Math.Single.Controls;
using Zalveria.Math.Single;

namespace Zalveria.Signal.Single
{
	public partial class TSpectrogram: TStaticSpectrumAnalyzer
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSpectrogram: TStaticSpectrumAnalyzer.MetaTStaticSpectrumAnalyzer
		{
			public static new MetaTSpectrogram Instance;
			
			// Methods
			public MetaTSpectrogram(){
				this.FInstanceTypeHandle = typeof(TSpectrogram).TypeHandle;
				// The parent follows the component's base, TStaticSpectrumAnalyzer, not
				// TSpectrumAnalyzer.
				this.FClassParent = TStaticSpectrumAnalyzer.MetaTStaticSpectrumAnalyzer.Instance;
			}
			
			static MetaTSpectrogram(){
				Instance = new TSpectrogram.MetaTSpectrogram();
				RuntimeHelpers.RunClassConstructor(typeof(TSpectrogram).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TSpectrogram();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TSpectrogram(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSpectrogram(AOwner);
			}
		}
	}
}
