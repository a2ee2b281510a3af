using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// Base of the library's components. Destroy releases what a component owns; Dispose calls it.
    /// </summary>
    [ToolboxItem(false)]
    public partial class TMtxComponent : Component
    {
        public TMtxComponent() : this((Component)null) { }

        /// <summary>Delphi-style constructor; AOwner is not kept, .NET ownership goes through IContainer.</summary>
        public TMtxComponent(Component AOwner) { }

        /// <summary>Set once Destroy has released the component's data.</summary>
        public bool Disposed_ { get; set; }

        /// <summary>True while the component's settings are being read from a stream.</summary>
        public bool IsLoading() { return FLoading; }

        internal bool FLoading;

        /// <summary>Whether the component's data is written when its settings are streamed.</summary>
        public bool AllowStreaming() { return true; }

        /// <summary>Name of the design-time editor class of the component.</summary>
        public virtual string EditorClass() { return ""; }

        public virtual void Destroy() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Destroy();
            base.Dispose(disposing);
        }

        /// <summary>Class reference (meta class) of TMtxComponent: creates components of its class.</summary>
        [ComVisible(false), CLSCompliant(false)]
        public partial class __n3af8200e0d8d4563fc0ee694 : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public static __n3af8200e0d8d4563fc0ee694 __nb235c1e93c71e7796b98d39c = new __n3af8200e0d8d4563fc0ee694();

            public __n3af8200e0d8d4563fc0ee694()
            {
                FInstanceTypeHandle = typeof(TMtxComponent).TypeHandle;
            }

            /// <summary>Creates a component of this meta class's class, owned by AOwner.</summary>
            public virtual object CreateInstance(Component AOwner)
            {
                return Activator.CreateInstance(Type.GetTypeFromHandle(FInstanceTypeHandle), AOwner);
            }
        }
    }
}
