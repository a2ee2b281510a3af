/*
 * Supplies design-time editors: on initialization the base designer replaces its verb list with
 * two label verbs that have no handler, plus an Edit verb. Both Edit and the default action call
 * the virtual DisplayDialog, which the derived designer overrides to open an expression-context
 * editor.
 */
using System;

namespace Zalveria.Math.Single.Controls {
public class MtxComponentEditor : System.ComponentModel.Design.ComponentDesigner
{
	void OnVerb3(object Sender, EventArgs e){ DisplayDialog(); }
	void AddVerbs()
	{
		// Clearing first means repeated calls leave exactly three verbs.
		Verbs.Clear();
		Verbs.Add(new System.ComponentModel.Design.DesignerVerb("MtxVec 5.0", null));
		Verbs.Add(new System.ComponentModel.Design.DesignerVerb(Zalveria.Math.Single.Units.Math387.MtxVecCopyright, null));
		Verbs.Add(new System.ComponentModel.Design.DesignerVerb("&Edit", OnVerb3));
	}
	public override void DoDefaultAction()
	{
		DisplayDialog();
	}
	public override void Initialize(System.ComponentModel.IComponent component)
	{
		AddVerbs();
		base.Initialize(component);
	}
	public virtual void DisplayDialog() {}
}//MtxComponentEditor
public class MtxFunctionEvaluatorEditor : MtxComponentEditor {
	public override void DisplayDialog() {
		Zalveria.Math.Single.Editors.ExprContextEditor Dialog = new Zalveria.Math.Single.Editors.ExprContextEditor();
		// The designed component must be a TMtxFunctionEvaluator; the dialog receives its Context
		// object directly.
		TExprContext Context = (Component as TMtxFunctionEvaluator).Context;
		Dialog.Context = Context;
		Dialog.ShowDialog();
	}//DisplayDialog
}//MtxFunctionEvaluatorEditor
}
