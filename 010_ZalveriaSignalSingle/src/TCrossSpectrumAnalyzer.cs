/*
 * Builds the class descriptor for TCrossSpectrumAnalyzer, a TSpectrumAnalyzer subclass. A static
 * constructor creates the single Instance and forces the component's type initializer, and the
 * instance constructor links to the MetaTSpectrumAnalyzer descriptor as parent. Three
 * __n44d8890f883820620ec58307 overloads build a new analyzer from no argument, an IContainer or an
 * owning Component.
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
	public partial class TCrossSpectrumAnalyzer: TSpectrumAnalyzer
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTCrossSpectrumAnalyzer: TSpectrumAnalyzer.MetaTSpectrumAnalyzer
		{
			public static new MetaTCrossSpectrumAnalyzer Instance;
			
			// Methods
			public MetaTCrossSpectrumAnalyzer(){
				this.FInstanceTypeHandle = typeof(TCrossSpectrumAnalyzer).TypeHandle;
				// The parent is the analyzer descriptor, not the spectrum-list descriptor used by
				// TCrossSpectrumAnalyzerList.
				this.FClassParent = TSpectrumAnalyzer.MetaTSpectrumAnalyzer.Instance;
			}
			
			static MetaTCrossSpectrumAnalyzer(){
				Instance = new TCrossSpectrumAnalyzer.MetaTCrossSpectrumAnalyzer();
				RuntimeHelpers.RunClassConstructor(typeof(TCrossSpectrumAnalyzer).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TCrossSpectrumAnalyzer(AOwner);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TCrossSpectrumAnalyzer();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TCrossSpectrumAnalyzer(Container);
			}
		}
	}
}
