using System;
using Borland.Delphi;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Zalveria.Math.Single.Units;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// The counterpart of TSignalIncBuffer: it decreases the data block by Factor. Each input block
    /// is split into Factor consecutive blocks of Input.Length / Factor samples (a remainder is
    /// dropped), and every update gives the next one. As TSignalBuffer does, a block is reported as
    /// pipeBuffer while further blocks of the held input remain (a consumer that needs more data
    /// keeps pulling them) and the last one as pipeOK; while blocks of the current input remain a
    /// pull does not fetch a new input block.
    /// </summary>
    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    public partial class TSignalDecBuffer : TSignal
    {
        internal int FFactor;
        internal int FBlockIndex;

        public TSignalDecBuffer(Component AOwner) : base(AOwner)
        {
            UsesInputs = true;
            Factor = 1;
            Length = 0;
        }

        public TSignalDecBuffer() : this((Component)null)
        {
            Site = null;
        }

        public TSignalDecBuffer(IContainer Container) : this()
        {
            Container.Add(this);
        }

        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(1)]
        [Description("Defines the factor by which to decrease the data block.")]
        public int Factor
        {
            get { return FFactor; }
            [param: In] set { FFactor = Math387.Max(value, 1); FBlockIndex = 0; }
        }

        protected override TPipeState InternalUpdate()
        {
            if (FBlockIndex >= FFactor) FBlockIndex = 0;
            int len = Input.Length / FFactor;
            Data.Size(len, Input.Complex);
            if (len > 0) Data.Copy(Input.Data, FBlockIndex * len, 0, len);
            TPipeState result = FBlockIndex < FFactor - 1 ? TPipeState.pipeBuffer : TPipeState.pipeOK;
            FBlockIndex++;
            if (FBlockIndex >= FFactor) FBlockIndex = 0;
            return result;
        }

        /// <summary>
        /// While blocks of the held input remain, the input is marked dirty for the pull so it is
        /// not pulled again; its own flag is restored afterwards (as TSignalBuffer does).
        /// </summary>
        public override TPipeState InternalPull()
        {
            bool hold = false;
            bool serve = FBlockIndex > 0 && Inputs.Count > 0;
            if (serve)
            {
                hold = Inputs[0].Dirty;
                Inputs[0].Dirty = true;
            }
            TPipeState result = base.InternalPull();
            if (serve) Inputs[0].Dirty = hold;
            return result;
        }

        public override void Reset()
        {
            base.Reset();
            FBlockIndex = 0;
        }

        static TSignalDecBuffer()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
        }
    }
}
