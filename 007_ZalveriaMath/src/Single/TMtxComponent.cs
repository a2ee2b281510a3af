using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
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

        /// <summary>Destroys the component, then tells the components that refer to it (ReferenceRemoved).</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Destroy();
                FReference?.NotifyRemoved();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Copies the settings of a component of the same class (the properties SaveToStream
        /// writes); other sources raise an error.
        /// </summary>
        public virtual void Assign(MarshalByRefObject Source)
        {
            if (Source == null || Source.GetType() != GetType())
                Units.Math387.ERaise("Cannot assign " + (Source == null ? "nil" : Source.GetType().Name) + " to " + GetType().Name);
            if (Source == this) return;
            using (MemoryStream m = new MemoryStream())
            {
                ((TMtxComponent)Source).SaveToStream(m);
                m.Position = 0;
                LoadFromStream(m);
            }
        }

        /// <summary>Brings the component back to its state before processing; descendants add their own state.</summary>
        public virtual void Reset() { }

        /// <summary>Class reference (meta class) of TMtxComponent: creates components of its class.</summary>
        [ComVisible(false), CLSCompliant(false)]
        public partial class __n3af8200e0d8d4563fc0ee694 : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public static __n3af8200e0d8d4563fc0ee694 __nb235c1e93c71e7796b98d39c = new __n3af8200e0d8d4563fc0ee694();

            public __n3af8200e0d8d4563fc0ee694()
            {
                FInstanceTypeHandle = typeof(TMtxComponent).TypeHandle;
            }

            /// <summary>
            /// Virtual constructor: creates a component of this meta class's class through its
            /// (Component AOwner) constructor, or the parameterless one when the class has none.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(Component AOwner)
            {
                Type t = Type.GetTypeFromHandle(FInstanceTypeHandle);
                ConstructorInfo c = t.GetConstructor(new[] { typeof(Component) });
                return c != null ? c.Invoke(new object[] { AOwner }) : Activator.CreateInstance(t);
            }

            /// <summary>Creates a component of this meta class's class, owned by AOwner.</summary>
            public virtual object CreateInstance(Component AOwner)
            {
                return __n44d8890f883820620ec58307(AOwner);
            }
        }
    }
}
