/*
 * Builds class descriptors for TTraceItem and TTraceList, which derive from MarshalByRefObject and
 * implement IDisposable rather than extending a component base. Each descriptor derives from
 * __na21253d601aa31a4612b438b, creates its single Instance in a static constructor and forces the
 * described type's initializer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Borland.Delphi;

namespace Zalveria.Signal.Single
{
	public partial class TTraceItem: MarshalByRefObject, IDisposable
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTTraceItem: Borland.Delphi.__na21253d601aa31a4612b438b
		{
			public static new MetaTTraceItem Instance;
			
			// Methods
			public MetaTTraceItem(){
				// Unlike the component descriptors, this one sets no FClassParent, so the parent
				// link is whatever the base constructor leaves.
				this.FInstanceTypeHandle = typeof(TTraceItem).TypeHandle;
			}
			
			static MetaTTraceItem(){
				Instance = new TTraceItem.MetaTTraceItem();
				RuntimeHelpers.RunClassConstructor(typeof(TTraceItem).TypeHandle);
			}

			/// <summary>
			/// Only the parameterless factory is declared for the trace types.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(){
				return new TTraceItem();
			}
		}
	}

	public partial class TTraceList: MarshalByRefObject, IDisposable
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTTraceList: Borland.Delphi.__na21253d601aa31a4612b438b
		{
			public static new MetaTTraceList Instance;
			
			// Methods
			public MetaTTraceList(){
				this.FInstanceTypeHandle = typeof(TTraceList).TypeHandle;
			}
			
			static MetaTTraceList(){
				Instance = new TTraceList.MetaTTraceList();
				RuntimeHelpers.RunClassConstructor(typeof(TTraceList).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TTraceList();
			}
		}
	}
}
