/*
 * Abstract base for dialogs that open an editor form on a source component. A caller sets Source,
 * then calls Execute or ExecuteModal. Execute asks the subclass for a form type through
 * getFormType and creates the form. It then passes registry settings to FloatEdit controls,
 * applies the caption, top-most and embedding options, and raises OnBeforeUpdate. Last, it calls
 * the InternalExecute hook and shows the form. The dialog keeps a reference link with its source
 * so that ReferenceRemoved can clear Source, and it drops its form field when the form is
 * disposed.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;

namespace Zalveria.Signal
{
	public abstract class MtxDialog : TMtxComponent
	{
		internal bool FDocking;
		internal Form FEditorForm;
		internal string FFormCaption;
		internal string FRegistryPath;
		internal bool FShowLive;
		internal TMtxComponent FSource;
		internal bool FStayOnTop;
		internal bool FStoreInRegistry;

		#region << Public property definitions >>
		[Description( "If True, the user will be able to dock the component editor." )]
		[DefaultValue( (short)0 )]
		[Category( "Behavior" )]
		[Browsable( true )]
		public bool Docking
		{
			get
			{
				return FDocking;
			}
			set
			{
				SetDocking( value );
			}
		}

		protected internal Form EditorForm
		{
			get
			{
				return FEditorForm;
			}
			set
			{
				SetEditorForm( value );
			}
		}

		[Description( "Defines the Caption on the form." )]
		[Category( "Appearance" )]
		[Browsable( true )]
		public string FormCaption
		{
			get
			{
				return FFormCaption;
			}
			set
			{
				SetFormCaption( value );
			}
		}

		[Browsable( true )]
		public string RegistryPath
		{
			get
			{
				return FRegistryPath;
			}
			set
			{
				SetRegistryPath( value );
			}
		}

		[Browsable( true )]
		[Description( "Indicate that all updates made to the properties on the dialog will trigger recalculation of the component." )]
		[Category( "Behavior" )]
		public bool ShowLive
		{
			get
			{
				return FShowLive;
			}
			set
			{
				SetShowLive( value );
			}
		}
		[Bindable( true )]
		[Browsable( false )]
		[Category( "Data" )]
		[Description( "Defines the sourceList index of the component to be edited." )]
		public TMtxComponent Source
		{
			get
			{
				return GetSource();
			}
			set
			{
				SetSource( value );
			}
		}

		[Browsable( true )]
		[Description( "If True, the dialog will \"stay on top\"." )]
		[Category( "Behavior" )]
		[DefaultValue( false )]
		public bool StayOnTop
		{
			get
			{
				return FStayOnTop;
			}
			set
			{
				SetStayOnTop( value );
			}
		}
		[DefaultValue( false )]
		[Browsable( true )]
		public bool StoreInRegistry
		{
			get
			{
				return FStoreInRegistry;
			}
			set
			{
				SetStoreInRegistry( value );
			}
		}

		#endregion

		#region << Event OnBeforeUpdate >>

		/// <summary>
		/// Backing delegate for OnBeforeUpdate; the add and remove accessors are marked
		/// Synchronized, so they lock on this instance.
		/// </summary>
		EventHandler FOnBeforeUpdate;

		[Category( "Behavior" )]
		[Description( "The event is called just before the edit controls on the dialog box get updated." )]
		public event EventHandler OnBeforeUpdate
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				FOnBeforeUpdate += value;
			}
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				FOnBeforeUpdate -= value;
			}
		}

		#endregion

		public MtxDialog()
		{
		}

		public MtxDialog( Component AOwner )
			: base( AOwner )
		{
			// Default base path; Execute gives each FloatEdit the path FRegistryPath + "\" + Name,
			// so base "K" with Name "dlg1" gives "K\dlg1".
			FRegistryPath = Math387.MtxRegistryKey;
			StoreInRegistry = false;
			FStayOnTop = false;
			ShowLive = false;
			Docking = false;
		}

		/// <summary>
		/// Execute reads the source through this virtual method rather than through Source, so
		/// subclasses can redirect which component is edited.
		/// </summary>
		public virtual TMtxComponent CurrentSource()
		{
			return FSource;
		}

		~MtxDialog()
		{
			Dispose( false );
		}

		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// Only disposes the editor form when called from Dispose(), not from the finalizer, where
		/// other managed objects may already be finalized; the Disposed_ flag turns repeated calls
		/// into no-ops.
		/// </summary>
		private void Dispose( bool disposing )
		{
			if ( !Disposed_ )
			{
				if ( disposing && EditorForm != null )
				{
					EditorForm.Dispose();
				}
				Destroy();
				Disposed_ = true;
			}
		}

		public void Execute()
		{
			Execute( false, null );
		}

		public virtual void Execute( Control IParent )
		{
			Execute( false, IParent );
		}

		/// <summary>
		/// A null source goes to Math387.ERaise. If the source already has an active editor, no new
		/// form is built and the existing form, if any, is shown again. A null form type from
		/// getFormType does nothing.
		/// </summary>
		protected internal void Execute( bool Modal, Control IParent )
		{
			TMtxComponent intv = CurrentSource();

			if ( intv != null )
			{
				if ( !intv.EditorActive )
				{
					Type t = getFormType();

					if ( t != null )
					{
						EditorForm = (Form)Activator.CreateInstance( t );

						// Only direct children of the form are scanned; FloatEdit controls nested
						// inside panels or other containers do not receive the registry settings.
						for ( int i = 0; i < EditorForm.Controls.Count; i++ )
						{
							if ( EditorForm.Controls[i] is Math.Single.Controls.FloatEdit )
							{
								Math.Single.Controls.FloatEdit b = EditorForm.Controls[i] as Math.Single.Controls.FloatEdit;
								b.RegistryPath = FRegistryPath + @"\" + Name;
								b.StoreInRegistry = FStoreInRegistry;
								b.LoadFromRegistry();
							}
						}
						// A null or empty FormCaption keeps the caption that the form type sets
						// itself.
						if ( !string.IsNullOrEmpty( FFormCaption ) )
						{
							EditorForm.Text = FFormCaption;
						}
						intv.EditorActive = true;

						if ( FStayOnTop )
						{
							EditorForm.TopMost = true;
						}

						// Embedding the form in a parent fills the parent without a border and
						// forces the non-modal branch below.
						if ( IParent != null )
						{
							EditorForm.TopLevel = false;
							EditorForm.Parent = IParent;
							EditorForm.Dock = DockStyle.Fill;
							EditorForm.FormBorderStyle = FormBorderStyle.None;
							Modal = false;
						}

						// The handler receives the editor form as sender, after all options are
						// applied but before InternalExecute runs.
						if ( FOnBeforeUpdate != null )
							FOnBeforeUpdate( EditorForm, EventArgs.Empty );

						InternalExecute( Modal );

						// In design mode the form is always shown modally, whatever Modal says.
						if ( Modal || DesignMode )
						{
							EditorForm.ShowDialog();
						}
						else
						{
							EditorForm.Show();
						}
					}
				}
				else if ( EditorForm != null )
				{
					EditorForm.Show();
				}
			}
			else
			{
				Math387.ERaise( "Source = nil" );
			}
		}

		public void ExecuteModal()
		{
			Execute( true, null );
		}

		protected internal virtual TMtxComponent GetSource()
		{
			return FSource;
		}

		protected internal virtual void InternalExecute( bool Modal )
		{
		}

		/// <summary>
		/// Clears Source when the object that announces removal is the current source, so the
		/// dialog no longer holds it.
		/// </summary>
		public override void ReferenceRemoved( object Sender )
		{
			if ( Equals( Sender, Source ) )
			{
				Source = null;
			}
		}

		internal void SetDocking( bool Value )
		{
			FDocking = Value;
		}

		/// <summary>
		/// Only a different form is stored; its Disposed handler clears the field, so later Execute
		/// and Dispose calls do not reach a disposed form.
		/// </summary>
		internal void SetEditorForm( Form Value )
		{
			if ( !Equals( FEditorForm, Value ) )
			{
				FEditorForm = Value;
				FEditorForm.Disposed += FEditorForm_Disposed;
			}
		}

		void FEditorForm_Disposed( object sender, EventArgs e )
		{
			FEditorForm = null;
		}

		internal void SetFormCaption( string Value )
		{
			FFormCaption = Value;
		}

		internal void SetRegistryPath( string Value )
		{
			FRegistryPath = Value;
		}

		internal void SetShowLive( bool Value )
		{
			FShowLive = Value;
		}

		/// <summary>
		/// Assigning the same source does nothing. Otherwise the old source is removed from this
		/// dialog's Reference list without notification, and the dialog adds itself to the new
		/// source's Reference list, which is the link ReferenceRemoved relies on.
		/// </summary>
		protected internal virtual void SetSource( TMtxComponent Value )
		{
			if ( !Equals( Value, FSource ) )
			{
				if ( FSource != null )
				{
					Reference.RemoveWithoutNotify( FSource );
				}
				FSource = Value;
				if ( FSource != null )
				{
					FSource.Reference.Add( this );
				}
			}
		}

		internal void SetStayOnTop( bool Value )
		{
			FStayOnTop = Value;
		}

		internal void SetStoreInRegistry( bool Value )
		{
			FStoreInRegistry = Value;
		}

		/// <summary>
		/// The returned type is created with Activator.CreateInstance and no arguments, so it needs
		/// a public parameterless constructor and must derive from Form; returning null makes
		/// Execute do nothing.
		/// </summary>
		protected abstract Type getFormType();
	}
}
