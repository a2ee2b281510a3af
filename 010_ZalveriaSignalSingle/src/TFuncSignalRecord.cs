using System.IO;
using Borland.Delphi;
using Zalveria.Math.Single;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// One line of a signal generator template: a function (OpType = optFunction, Func) or an
    /// operator (OpType = optOperator, Oper) of the generator's formula, applied when Checked.
    /// The parameters P1..P7 mean, by function: sine and triangle: frequency (Hz), phase (degrees),
    /// amplitude, and for the triangle the asymmetry (P4); impulse: the high, low, rise and fall parts
    /// of one period and the amplitude (P5); square: frequency, phase, amplitude, DC; Gauss noise:
    /// mean, standard deviation; uniform noise: low, high; chirp: start frequency, phase, amplitude,
    /// DC, stop frequency, end amplitude, and the sweep period in blocks (P7, 0 = one block);
    /// constant: value (Re, Im); limit operator: upper (P1) and lower (P2) bound. Cplx makes the
    /// function complex. A Continuous function carries its phase from block to block.
    /// The generator's runtime copy of the line also keeps the per-line state: the output Data, the
    /// tone state in Pointer (a TCToneState or TCTriangleState), the sample Counter, Done within one
    /// evaluation pass and ResetContinuous after a resync request. Only the template part is
    /// streamed (WriteTo/ReadFrom).
    /// </summary>
    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    public class TFuncSignalRecord
    {
        public bool Checked;
        public TOpType OpType;
        public TFuncSignalType Func;
        public TOperSignalType Oper;
        public bool Cplx;
        public bool Continuous;
        public float P1, P2, P3, P4, P5, P6, P7;

        public TVec Data;
        public object Pointer;
        public int Counter;
        public bool Done;
        public bool ResetContinuous;

        /// <summary>Drops the runtime references; the owner frees Data and the tone state itself.</summary>
        public void Free()
        {
            Data = null;
            Pointer = null;
        }

        /// <summary>Writes the template part: Checked, OpType, Func, Oper, Cplx, Continuous and P1..P7.</summary>
        public void WriteTo(BinaryWriter Dst)
        {
            Dst.Write(Checked);
            Dst.Write((byte)OpType);
            Dst.Write((byte)Func);
            Dst.Write((byte)Oper);
            Dst.Write(Cplx);
            Dst.Write(Continuous);
            foreach (float p in new[] { P1, P2, P3, P4, P5, P6, P7 }) Dst.Write(p);
        }

        /// <summary>Reads the template part written by WriteTo.</summary>
        public void ReadFrom(BinaryReader Src)
        {
            Checked = Src.ReadBoolean();
            OpType = (TOpType)Src.ReadByte();
            Func = (TFuncSignalType)Src.ReadByte();
            Oper = (TOperSignalType)Src.ReadByte();
            Cplx = Src.ReadBoolean();
            Continuous = Src.ReadBoolean();
            P1 = Src.ReadSingle(); P2 = Src.ReadSingle(); P3 = Src.ReadSingle(); P4 = Src.ReadSingle();
            P5 = Src.ReadSingle(); P6 = Src.ReadSingle(); P7 = Src.ReadSingle();
        }
    }
}
