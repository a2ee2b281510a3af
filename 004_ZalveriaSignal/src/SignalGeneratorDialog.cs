/*
 * Wraps a signal-generator editor form as a toolbox dialog component. The base dialog creates the
 * form whose type getFormType returns, and InternalExecute then connects that form's
 * parameter-update event to DoParameterUpdate and loads it with the current source, its continuous
 * flag and the live and stay-on-top options. Source and SourceList re-expose the base properties
 * with generator types, so the property grid offers only matching components.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalveria;
using Zalveria.Math.Single;
using Zalveria.Signal.Single;


namespace Zalveria.Signal
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(SignalGeneratorDialog), "TSignalGeneratorDialog.bmp")]
    public class SignalGeneratorDialog : CustomSignalDialog
    {
        /// <summary>
        /// Chains to the owner constructor with a null owner, then clears Site so an instance built
        /// in code starts with no designer site.
        /// </summary>
        public SignalGeneratorDialog()
            : this((Component)null)
        {
            Site = null;            
        }


        public SignalGeneratorDialog(Component AOwner)
            : base(AOwner)
        {
        }


        /// <summary>
        /// The parameterless constructor runs first, so Site is already cleared when the component
        /// is added to the container.
        /// </summary>
        public SignalGeneratorDialog(IContainer aContainer)
            : this()
        {
            aContainer.Add(this);
        }

        /// <summary>
        /// EditorForm must be a SignalGenForm, the type getFormType returns. CurrentSource() must
        /// also be a TSignal so that its Continuous flag can be read once the editor has been
        /// filled.
        /// </summary>
        protected internal override void InternalExecute(bool Modal)
        {
            var formRef = EditorForm as SignalGenForm;

            (EditorForm as SignalGenForm).OnParameterUpdate += DoParameterUpdate;

            formRef.UpdateEditor(CurrentSource(), true);
            formRef.ToggleContinuous((CurrentSource() as TSignal).Continuous);
            formRef.ToggleLive(ShowLive);
            formRef.ToggleStayOnTop(StayOnTop);
        }


        public bool stored_Source()
        {
            return StoredCheck();
        }

        protected override Type getFormType()
        {
            // Must match the cast in InternalExecute, since the base builds EditorForm from this
            // type.
            return typeof(SignalGenForm);
        }

        #region Properties

        [Browsable(true)]
        [Category("Data"), Description("Defines the component for which a component editor will be displayed.")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public TSignalGenerator Source
        {
            // Because of the as cast, the getter returns null whenever the base holds a source
            // that is not a TSignalGenerator.
            get { return base.Source as TSignalGenerator; }
            set
            {
                base.Source = value;
            }
        }

        [Browsable(true)]
        [Category("Data"), Description("Defines the source component list from which a component is comming for which a component editor will be displayed.")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public TSignalGeneratorList SourceList
        {
            get { return base.SourceList as TSignalGeneratorList; }
            set { base.SourceList = value; }
        }

        [Browsable(true)]
        [Category("Data"), Description("Defines the Index in component list specifying the component for which a component editor will be displayed.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public int SourceListIndex
        {
            get { return base.SourceListIndex; }
            set { base.SourceListIndex = value; }
        }


        #endregion
    }
}
