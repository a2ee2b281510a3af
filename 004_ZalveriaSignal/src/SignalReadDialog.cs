/*
 * Wraps a file-read editor form as a toolbox dialog component. It follows the same pattern as the
 * generator dialog: getFormType picks FileReadDialogForm, and InternalExecute hooks the form's
 * parameter updates to DoParameterUpdate and then pushes the current source and display options
 * into it. The typed Source and SourceList properties narrow the base properties to signal-read
 * components.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalveria;
using Zalveria.Signal.Single;
using Zalveria.Math.Single;

namespace Zalveria.Signal
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(SignalReadDialog), "TSignalReadDialog.bmp")]
    public class SignalReadDialog : CustomSignalDialog
    {
        public SignalReadDialog()
            : this((Component)null)
        {
            // Clears any designer site left after chaining to the owner constructor with a null
            // owner.
            Site = null;            
        }


        public SignalReadDialog(Component AOwner)
            : base(AOwner)
        {
        }


        /// <summary>
        /// Calls the parameterless constructor before registering with the container, so Site is
        /// cleared first.
        /// </summary>
        public SignalReadDialog(IContainer aContainer)
            : this()
        {
            aContainer.Add(this);
        }


        /// <summary>
        /// The form is filled from CurrentSource() before the toggles run. In this dialog the
        /// continuous flag is applied last, after the live and stay-on-top settings.
        /// CurrentSource() must be a TSignal for Continuous to be read.
        /// </summary>
        protected internal override void InternalExecute(bool Modal)
        {
            var formRef = EditorForm as FileReadDialogForm;

            (EditorForm as FileReadDialogForm).OnParameterUpdate += DoParameterUpdate;
            formRef.UpdateEditor(CurrentSource(), true);
            formRef.ToggleLive(ShowLive);
            formRef.ToggleStayOnTop(StayOnTop);
            formRef.ToggleContinuous((CurrentSource() as TSignal).Continuous);
        }


        public bool stored_Source()
        {
            return StoredCheck();
        }

        protected override Type getFormType()
        {
            // InternalExecute casts EditorForm to this same type, so the two must stay in step.
            return typeof(FileReadDialogForm);
        }

        #region Properties

        [Browsable(true)]
        [Category("Data"), Description("Defines the component for which a component editor will be displayed.")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public TSignalRead Source
        {
            // The as cast yields null when the stored base source is not a TSignalRead.
            get { return base.Source as TSignalRead; }
            set 
            { 
                base.Source = value; 
            }
        }

        [Browsable(true)]
        [Category("Data"), Description("Defines the source component list from which a component is comming for which a component editor will be displayed.")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public TSignalReadList SourceList
        {
            get { return base.SourceList as TSignalReadList; }
            set { base.SourceList = value; }
        }

        [Browsable(true)]
        [Category("Data"), Description("Defines the Index in component list specifying the component for which a component editor will be displayed.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public int SourceListIndex
        {
            // Stored by the base and not narrowed by type, so it is forwarded unchanged.
            get { return base.SourceListIndex; }
            set { base.SourceListIndex = value; }
        }





        #endregion
    }
}
