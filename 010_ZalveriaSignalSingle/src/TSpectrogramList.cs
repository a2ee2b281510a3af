/*
 * Builds the class descriptor for TSpectrogramList, a TSpectrumList subclass with its own toolbox
 * bitmap and ZalveriaControlSerializer for CodeDom output. A static constructor stores the single
 * Instance and forces the list's type initializer, the instance constructor links to
 * MetaTSpectrumList, and each __n44d8890f883820620ec58307 overload returns a new list.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using Borland.Delphi;
using Zalveria.Math.Single.Controls;
using Zalveria.Math.Single;

namespace Zalveria.Signal.Single
{
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	[ToolboxBitmap(typeof(TSpectrogramList), "TSpectrogramList.bmp")]
	[DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	public partial class TSpectrogramList: TSpectrumList
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSpectrogramList: TSpectrumList.MetaTSpectrumList
		{
			public static new MetaTSpectrogramList Instance;
			
			// Methods
			public MetaTSpectrogramList(){
				this.FInstanceTypeHandle = typeof(TSpectrogramList).TypeHandle;
				// Shares its parent with the bi-spectrum, cross-spectrum and spectrum analyzer
				// lists, which also derive from TSpectrumList.
				this.FClassParent = TSpectrumList.MetaTSpectrumList.Instance;
			}
			
			static MetaTSpectrogramList(){
				Instance = new TSpectrogramList.MetaTSpectrogramList();
				RuntimeHelpers.RunClassConstructor(typeof(TSpectrogramList).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TSpectrogramList();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TSpectrogramList(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSpectrogramList(AOwner);
			}
		}
	}
}
