/*
 * Lets a property grid open a component's own designer from a placeholder property value.
 * DesignerInvoker wraps the component and shows as "Edit...", and its Editor attribute sends
 * editing to DesignerInvokerEditor. The editor reads the DesignerAttribute declared directly on
 * the wrapped object's type, creates that designer, initializes it with the object and runs its
 * default action.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Security.Permissions;
using System.Drawing.Design;

namespace Zalveria.Math.Single.Controls
{
	/// <summary>
	/// Editor to invoke designer.
	/// </summary>
	public class DesignerInvokerEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal style makes the property grid offer a button that calls EditValue.
			return UITypeEditorEditStyle.Modal;
		}

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
			object parentclass = (value as DesignerInvoker).Parent;
			// Obtain designer that sits with this control (as an attribute)
			object[] designer = parentclass.GetType().GetCustomAttributes(typeof(DesignerAttribute), false);
			// Nothing happens unless the attribute is present and its type name resolves through
			// Type.GetType.
			if ((designer.Length > 0) && (designer[0] is DesignerAttribute) && 
				(Type.GetType((designer[0] as DesignerAttribute).DesignerTypeName) != null))
			{
				// Create instance of designer, and invoke it
				ComponentDesigner dsgn = Activator.CreateInstance(Type.GetType((designer[0] as DesignerAttribute).DesignerTypeName)) as ComponentDesigner;
				if (dsgn != null) { dsgn.Initialize(parentclass as IComponent); dsgn.DoDefaultAction(); }
				
			}
			// The wrapper is handed back unchanged; all effects come from the designer's default
			// action.
			return value;
		}
	}

	[Editor(typeof(DesignerInvokerEditor), typeof(UITypeEditor))]
	public class DesignerInvoker
	{
		private object parent;
		public DesignerInvoker(object parent)
		{
			this.parent = parent;
		}
		public object Parent
		{
			get { return parent; }
		}
		public override string ToString()
		{
			return "Edit...";
		}
	}
}
