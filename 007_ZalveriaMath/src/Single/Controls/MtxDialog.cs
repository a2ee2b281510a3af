/*
 * Opens an editor form for a source TMtxComponent and keeps the two linked. Execute asks the
 * source for its editor type name, creates that form by reflection, points every FloatEdit on it
 * at a registry key made from RegistryPath and this component's Name, applies title, TopMost and
 * docking settings, raises BeforeUpdate, calls the InternalExecute hook and then shows the form.
 * The source's EditorActive flag marks that an editor is open, and the form's Disposed handler
 * clears both that flag and the stored form. SetSource keeps the Reference lists in step so
 * ReferenceRemoved can drop a source that goes away.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;

using Microsoft.Win32;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single.Controls {  
  [ToolboxItem(false)]  
  public class MtxDialog : TMtxComponent {
    
    private bool showlive,docking,topmost,storeinregistry;       
    private TMtxComponent source;
    private Form editorForm;

    private EventHandler BeforeUpdateEvent;

    /// <summary>
    /// Drops the reference once the form is disposed and frees the source's editor, so a later
    /// Execute opens a new form instead of calling Show on a dead one.
    /// </summary>
    private void editorForm_Disposed(object sender, EventArgs e) {
      if (editorForm != null)
        editorForm = null;
      if (source != null) source.EditorActive = false;
    }
    
    /// <summary>
    /// The Disposed handler is attached only when a different form is assigned, so re-assigning the
    /// same form does not subscribe twice.
    /// </summary>
    protected Form EditorForm {
      get { return editorForm; }
      set { 
        if (!value.Equals(editorForm)) { 
          editorForm=value;
          editorForm.Disposed += new EventHandler(editorForm_Disposed);  
        }
      }
    }

    /// <summary>
    /// Hook run after BeforeUpdate and just before the form is shown; the base does nothing.
    /// </summary>
    protected virtual void InternalExecute(bool modal) { }
    
    protected virtual TMtxComponent GetSource() {
      return source;
    }

    /// <summary>
    /// Does nothing for the current source. Otherwise the old source is dropped from this
    /// component's Reference list without notification and this component is added to the new
    /// source's list.
    /// </summary>
    protected virtual void SetSource(TMtxComponent value) {
      if ((object)value != (object)source) {
          if (source != null)
            base.Reference.RemoveWithoutNotify(source);
          source = value;
          if (source!=null) 
            source.Reference.Add(this);
      }  
    }
    
    /// <summary>
    /// Clears Source only when the removed object is the current source.
    /// </summary>
    public override void ReferenceRemoved(object Sender) {
      if (Sender.Equals(this.Source)) {              
        this.Source=null;      
      }
    }
    
    public MtxDialog() : base() { 
    }

    public void Execute(bool modal) { 
      Execute(modal,null);
    }

    public void Execute(bool modal, Control Parent) { 
      // CurrentSource reads the field directly, so an override of GetSource does not change which
      // source is edited here.
      TMtxComponent s = CurrentSource();
      if (s != null) {
        // An open editor is not recreated; only a form still held by this dialog is shown again.
        if (!s.EditorActive) {                    
          // A type name that cannot be resolved makes Type.GetType return null, and then nothing
          // is opened.
          Type t = Type.GetType(s.EditorClass());
          if (t != null) { 
            EditorForm = Activator.CreateInstance(t) as Form;
            FloatEdit fe;
            foreach (Control c in editorForm.Controls) {
              if (c is FloatEdit) {                                  
                fe = c as FloatEdit;
                // Every FloatEdit shares the same key under RegistryPath and loads its stored
                // value before the form appears.
                fe.RegistryPath = registrypath+"\\"+Name;
                fe.StoreInRegistry = storeinregistry;
                fe.LoadFromRegistry();
              }
            }  
            // An empty FormText keeps the title the editor form sets itself.
            if (formtext != "")
              editorForm.Text=formtext;      
            s.EditorActive=true;
            editorForm.TopMost=topmost;
            editorForm.AllowDrop=docking;                       
            // With a parent the form becomes a borderless child that fills it instead of a
            // top-level window.
            if (Parent != null) { 
              editorForm.TopLevel = false;
              editorForm.Parent = Parent;
              editorForm.Dock = DockStyle.Fill;
              editorForm.ControlBox=false;
              editorForm.FormBorderStyle=FormBorderStyle.None;
            } 
            if (BeforeUpdateEvent != null)
              BeforeUpdateEvent(this,new EventArgs());
            InternalExecute(modal);
            if (modal) {
              editorForm.ShowDialog();
              // A closed modal form is hidden, not disposed: disposing it frees the source's editor.
              editorForm.Dispose();
            }
            else
              editorForm.Show();
          }          
        } else {
          if (editorForm != null)
            editorForm.Show();
        }
      }        
    }
    
    public TMtxComponent CurrentSource() { 
      return source;
    }

    private string formtext="";

    private string registrypath="";

    [Category("Behavior"),Description("If true, all updates made to the properties on the dialog will trigger recalculation of the component.")]
    public bool ShowLive {
      get { return showlive; }
      set { showlive = value;}
    }

    [Category("Behavior"),Description("If true, the user will be able to dock the component editor.")]
    public bool Docking { 
      get { return docking; }
      set { docking = value; }  
    }

    [Category("Behavior"),Description("If true, the form will always appear above all other forms.")]
    public bool TopMost {
      get { return topmost; }
      set { topmost = value; }  
    }

    public bool StoreInRegistry {
      get { return storeinregistry; }
      set { storeinregistry = value; }
    }

    public string RegistryPath {
      get { return registrypath; }
      set { registrypath = value; }
    }
    
    [Bindable(true),Category("Data")]
    public TMtxComponent Source {
      get { return GetSource(); }
      set { SetSource(value); }
    }
    
    [Category("Appearance"),Description("Defines Form Text.")]
    public string FormText { 
      get { return formtext; }
      set { formtext = value; }
    }

    [Category("Behavior"),Description("The event is called just before the edit controls on the dialog box get updated.")]
    public event EventHandler BeforeUpdate {
      add { BeforeUpdateEvent += value; }
      remove { BeforeUpdateEvent -= value; }
    }
  }
}
