/*
 * Builds a generated signal by evaluating a template of up to 21 lines, each either a function
 * that produces a block of samples or an operator that combines them. On each update,
 * InternalUpdate runs three steps in order. Prepare copies the template lines into the records
 * array and initialises each function's state. ResetStack pushes the checked records onto the
 * evaluation stack. Compute reduces that stack in postfix order and copies the single remaining
 * vector into Data. Records keep a sample Counter and tone or triangle state between updates, so
 * continuous waveforms carry on across blocks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Controls;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single.Units;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// Component whose Data is the result of the Sounds template expression; records hold per-line
    /// parameters and generator state, and stack holds the order in which Compute combines them.
    /// </summary>
    [DesignerCategory("Component"),
    TUnitName("Zalveria.Signal.Single.SignalProcessing"),
    ToolboxBitmap(typeof(TSignalGenerator), "TSignalGenerator.bmp"),
    Designer("Zalveria.Signal.SignalGeneratorEditor,Zalveria")]
    public class TSignalGenerator : TSignal
    {
        /// <summary>
        /// Fixed pool of 21 line records. ResetStack rejects templates longer than this, and the
        /// constructor and Destroy both loop over exactly 21 entries.
        /// </summary>
        internal TFuncSignalRecord[] records = new TFuncSignalRecord[21];

        /// <summary>
        /// Filled by ResetStack with entries from records and shrunk by Compute as operators
        /// consume their operands, so it must be rebuilt before every Compute.
        /// </summary>
        internal TFuncSignalList stack;

        /// <summary>
        /// Holds a single handler: adding to OnResync replaces it, and removing clears it only when
        /// the same delegate is passed.
        /// </summary>
        internal TOnResync FOnResync;

        /// <summary>
        /// Template source read by Prepare, ResetStack and ResyncAll. It is created in the
        /// constructor and freed in Destroy.
        /// </summary>
        internal TSignalSounds FSounds;

        /// <summary>
        /// While false, the next Prepare copies the template into records again. Reset and
        /// LoadFromStream clear it, and so does Compute on a missing operator or when the pass
        /// limit is hit.
        /// </summary>
        internal bool FPrepared;

        /// <summary>
        /// Empty after a Compute that raised nothing; otherwise it holds the error text set before
        /// the exception or the generic fallback from the catch block.
        /// </summary>
        internal string FComputeMessage;

        internal void ResetStack()
        {
            this.stack.ClearPointers();
            // The limit is tested before any indexing so that the records array is never read past
            // index 20.
            if (this.Sounds.Template.Count > 21)
            {
                throw new Exception("Max stack size = 21!");
            }
            var step = 1;
            var tmp = step;
            int i = 0;
            var to = this.Sounds.Template.Count - 1;
            // An empty template gives to = -1, so the loop is skipped and the stack stays empty;
            // Compute then leaves Data as it was.
            if (to >= i)
                for (; ; i += tmp)
                {
                    if (records[i].Checked)
                    {
                        records[i].Done = false;
                        this.stack.AddPointer(records[i]);
                    }

                    if (i == to)
                        break;
                }
        }

        /// <summary>
        /// Derives the per-sample frequency Fd = P1 / SamplingFrequency and a start phase from P2
        /// in degrees. Example: P1 = 16 with the default 128 gives Fd = 0.125. Sine and triangle
        /// lines get a fresh state holder in Pointer, which FillValues reads and writes back;
        /// ResetFuncs must have released any earlier holder first.
        /// </summary>
        internal void InitFunc(TFuncSignalRecord rec)
        {
            float Fd;
            float omega;
            TToneState tps = default(TToneState);
            TTriangleState ttf = default(TTriangleState);
            // Tested before Fd is computed, which divides by this value.
            if (this.SamplingFrequency == (float) 0.0)
            {
                throw new Exception("SamplingFrequency = 0");
            }
            Fd = (float) (rec.P1/this.SamplingFrequency);
            omega = Math387.DegToRad((float) rec.P2);
            switch (rec.Func)
            {
                case TFuncSignalType.funSine:
                    // FillValues casts Pointer back with as TCToneState, so a sine record must
                    // carry this holder type.
                    rec.Pointer = new TCToneState();
                    // The amplitude is |P3|. The complex flag comes from Data.Complex, which
                    // PartialUpdate sets from Cplx before it calls this method.
                    SignalUtils.ToneInit(Fd, omega, (float) global::System.Math.Abs(rec.P3), ref tps, ((TMtxVec) rec.Data).Complex);
                    (rec.Pointer as TCToneState).State = tps;
                    break;
                case TFuncSignalType.funImpulse:
                    rec.Counter = 0;
                    break;
                case TFuncSignalType.funUnitImpulse:
                    rec.Counter = 0;
                    break;
                // The triangle takes P4 as an extra shape argument alongside the same Fd, phase
                // and |P3| used for the sine.
                case TFuncSignalType.funTriangle:
                    rec.Pointer = new TCTriangleState();
                    SignalUtils.TriangleToneInit(Fd, omega, (float) global::System.Math.Abs(rec.P3), (float) rec.P4, ref ttf,
                        ((TMtxVec) rec.Data).Complex);
                    (rec.Pointer as TCTriangleState).State = ttf;
                    break;
                case TFuncSignalType.funSquare:
                    break;
                case TFuncSignalType.funRandGauss:
                    // Non-continuous noise is filled here once at initialisation, and FillValues
                    // fills it again with the same call on every block.
                    if (!rec.Continuous)
                    {
                        ((TMtxVec) rec.Data).RandGauss(999, (float) rec.P1, (float) global::System.Math.Abs(rec.P2));
                    }
                    break;
                case TFuncSignalType.funRandUniform:
                    if (!rec.Continuous)
                    {
                        ((TMtxVec) rec.Data).RandUniform(999, (float) rec.P1, (float) rec.P2);
                    }
                    break;
                case TFuncSignalType.funChirp:
                    break;
                case TFuncSignalType.funConstant:
                    break;
                case TFuncSignalType.funNone:
                    break;
                default:
                    // Input lines are validated by comparing the enum's byte value minus 8 with
                    // Inputs.Count.
                    if ((byte) rec.Func - 8 > this.Inputs.Count)
                    {
                        throw new Exception("i > Inputs.Count-1");
                    }
                    // UsesInputs is set here as a side effect; any input line turns it on while at
                    // least one input exists.
                    this.UsesInputs = this.Inputs.Count > 0;
                    break;
            }
        }

        /// <summary>
        /// Produces one block of Length samples into rec.Data, unless Done is set. Done marks a
        /// record that Compute has already overwritten with a combined result. Non-continuous
        /// records are reset and initialised again on every block, so they restart each time.
        /// Continuous ones restart only after ResyncFunction sets ResetContinuous. After each
        /// block, Counter advances by Length, which keeps impulse, square and chirp phase running
        /// across calls.
        /// </summary>
        internal void FillValues(TFuncSignalRecord rec)
        {
            TVec Result;
            float phase;
            int t;
            int j;
            int k;
            float ts;
            float f1;
            float f2;
            float p3;
            float p4;
            float p5;
            float p6;
            float p7;
            float scale;
            float angle;
            float d;
            float t1;
            float amp;
            TToneState tps;
            TTriangleState ttf;
            // Operator records carry no samples. Reaching here with one throws, and Compute's
            // catch block turns that into zeroed output.
            if (rec.OpType != TOpType.optFunction)
            {
                throw new Exception("Formula error!");
            }
            if (!rec.Done)
            {
                // ResetFuncs must run before InitFunc, so the old tone or triangle holder is freed
                // before InitFunc allocates a new one.
                if (!rec.Continuous || rec.ResetContinuous)
                {
                    this.ResetFuncs(rec);
                    this.InitFunc(rec);
                    rec.ResetContinuous = false;
                }
                Result = rec.Data;
                ((TMtxVecBase) Result).Length = this.Length;
                // In this method, t is the block length and k is the absolute index of the block's
                // first sample, taken from Counter.
                t = this.Length;
                k = rec.Counter;
                ts = (float) (this.SamplingTime);
                f1 = (float) rec.P1;
                f2 = (float) rec.P2;
                p3 = (float) rec.P3;
                p4 = (float) rec.P4;
                p5 = (float) rec.P5;
                p6 = (float) rec.P6;
                p7 = (float) rec.P7;
                switch (rec.Func)
                {
                    case TFuncSignalType.funSine:
                        // The state is copied out, advanced by Tone through ref, and stored back,
                        // so the next block continues from where this one ended.
                        tps = (rec.Pointer as TCToneState).State;
                        SignalUtils.Tone(Result, ref tps);
                        (rec.Pointer as TCToneState).State = tps;
                        // A complex tone is conjugated when CircularFrequency of P1 /
                        // SamplingFrequency exceeds 0.5.
                        if (rec.Cplx &&
                            SignalUtils.CircularFrequency((float) (rec.P1/this.SamplingFrequency), rec.Cplx) >
                            (float) 0.5)
                        {
                            ((TMtxVec) Result).Conj();
                        }
                        break;
                    case TFuncSignalType.funImpulse:
                        // One period is split in proportion to P1..P4: rise P3, hold at amplitude
                        // P5 for P1, fall P4, then zero for P2. Example: P1 = P2 = P3 = P4 = 1
                        // gives scale 90, so the segments are 0..90 rising, 90..180 held, 180..270
                        // falling and 270..360 zero.
                        scale = (float) (360d/(f1 + f2 + p3 + p4));
                        angle = (float) f1*scale;
                        d = (float) p3*scale;
                        t1 = (float) p4*scale;
                        amp = p5;
                        // f1 is reused as 1 / (P1 + P2 + P3 + P4). The phase step per sample below
                        // is f1 * SamplingTime * 360 / Length degrees.
                        f1 = (float) (scale/360d);
                        var inv360 = (float) ((float) 1.0/(float) 360.0);
                        var Fomegad = (float) (f1*ts*360.0/t);
                        var step = 1;
                        var tmp = step;
                        j = 0;
                        var to = t - 1;
                        if (to >= j)
                            for (;;j += tmp)
                            {
                                phase = ((float) ((double) Fomegad*(j + k)));
                                // Removes whole turns by truncating phase / 360. Example: 450
                                // degrees becomes 450 - 1*360 = 90.
                                phase = ((float) (phase - (double) ((long) (phase*inv360)*360L)));
                                if ((float) 0.0 <= phase)
                                    if (phase < d)
                                    {
                                        ((TMtxVec) Result).Values.set_Items(j, (float) (phase/d*amp));
                                    }
                                    else
                                    {
                                        // From here on, ts no longer holds SamplingTime; it holds
                                        // the running end of each segment in degrees.
                                        ts = ((float) (d + angle));
                                        if (phase < ts)
                                        {
                                            ((TMtxVec) Result).Values.set_Items(j, amp);
                                        }
                                        else
                                        {
                                            ts = ((float) (ts + t1));
                                            if (phase < ts)
                                            {
                                                ((TMtxVec) Result).Values.set_Items(j, (float) ((1d - (phase - d - angle)/t1)*amp));
                                            }
                                            else
                                            {
                                                ((TMtxVec) Result).Values.set_Items(j, (float) 0.0);
                                            }
                                        }
                                    }

                                if (j == to)
                                    break;
                            }

                        break;
                    // Every sample becomes zero except index 0, which is set to half the block
                    // length. Example: Length 256 gives 128 at index 0.
                    case TFuncSignalType.funUnitImpulse:
                        ((TMtxVec) Result).SetZero();
                        ((TMtxVec) Result).Values.set_Items(0, (float) (((TMtxVecBase) Result).Length*0.5));
                        break;
                    case TFuncSignalType.funTriangle:
                        ttf = (rec.Pointer as TCTriangleState).State;
                        SignalUtils.TriangleTone(Result, ref ttf);
                        (rec.Pointer as TCTriangleState).State = ttf;
                        if (rec.Cplx &&
                            SignalUtils.CircularFrequency((float) (rec.P1/this.SamplingFrequency), rec.Cplx) >
                            (float) 0.5)
                        {
                            ((TMtxVec) Result).Conj();
                        }
                        break;
                    case TFuncSignalType.funSquare:
                        inv360 = (float) ((float) 1.0/(float) 360.0);
                        var FomegadB = (float) (f1*ts*360d/t);
                        step = 1;
                        tmp = step;
                        j = 0;
                        to = t - 1;
                        if (to >= j)
                            for (;;j += tmp)
                            {
                                // P2 is the start phase in degrees and P1 the rate. Phase in
                                // [0,180) gives P3 + P4, and the rest gives -P3 + P4. Example: P3
                                // = 2, P4 = 1 alternates between 3 and -1.
                                phase = ((float) (f2 + (double) FomegadB*(j + k)));
                                phase = ((float) (phase - (double) ((long) (phase*inv360)*360L)));
                                if ((float) 0.0 <= phase && phase < (float) 180.0)
                                {
                                    ((TMtxVec) Result).Values.set_Items(j, (float) (p3 + p4));
                                }
                                else
                                {
                                    ((TMtxVec) Result).Values.set_Items(j, (float) (-(double) p3 + p4));
                                }
                                if (j == to)
                                    break;
                            }

                        break;
                    case TFuncSignalType.funRandGauss:
                        if (!rec.Continuous)
                        {
                            ((TMtxVec) Result).RandGauss(999, (float) rec.P1, (float) global::System.Math.Abs(rec.P2));
                        }
                        else
                        {
                            ((TMtxVec) Result).RandGauss((float) rec.P1, (float) global::System.Math.Abs(rec.P2));
                        }
                        break;
                    case TFuncSignalType.funRandUniform:
                        if (!rec.Continuous)
                        {
                            ((TMtxVec) Result).RandUniform(999, (float) rec.P1, (float) rec.P2);
                        }
                        else
                        {
                            ((TMtxVec) Result).RandUniform((float) rec.P1, (float) rec.P2);
                        }
                        break;
                    case TFuncSignalType.funChirp:
                        // A non-zero P7 scales the sweep length t and the time step. Example:
                        // Length 256 with P7 = 0.5 gives t = 128, so the sweep repeats twice per
                        // block.
                        if (p7 != 0)
                        {
                            t = (int) (long) global::System.Math.Round((double) t*(double) p7);
                            ts = (float) (ts*p7);
                        }
                        // The sweep phase is angle * f2 + 0.5 * scale * f2², which is quadratic in
                        // the position f2. Its rate starts from the P1 term and changes by the P5
                        // - P1 term over one sweep.
                        scale =
                            ((float)
                                (2d*(double) Math387.PI*((p5 - f1)*ts*1d/(double) t)*1d/(double) t));
                        angle = ((float) (2d*(double) Math387.PI*f1*ts/(double) t));
                        f1 = ((float) (1d/(double) t));
                        step = 1;
                        tmp = step;
                        j = 0;
                        // The loop still covers the whole block (Length samples), because t may
                        // have been rescaled above.
                        to = this.Length - 1;
                        if (to >= j)
                            for (;;j += tmp)
                            {
                                // f2 is the position within the current sweep, so the chirp
                                // restarts every t samples counted from Counter.
                                f2 = (float) ((j + k)%t);
                                ((TMtxVec) Result).Values.set_Items(j,
                                    (float)
                                        ((p3*((double) t - (double) f2) + p6*f2)*
                                         f1*
                                         Borland.Delphi.Units.System.Sin(
                                             (double) Math387.FixAngle((float) ((scale*0.5*f2 + angle)*f2))) + p4));
                                if (j == to)
                                    break;
                            }

                        break;
                    case TFuncSignalType.funConstant:
                        // A real constant is P1; a complex one is P1 + i*P2.
                        if (!rec.Cplx)
                        {
                            ((TMtxVec) Result).SetVal(f1);
                        }
                        else
                        {
                            ((TMtxVec) Result).SetVal(Math387.Cplx((float) rec.P1, (float) rec.P2));
                        }
                        break;
                    case TFuncSignalType.funInput0:
                        ((TMtxVec) Result).Copy((TMtxVec) this.Inputs[0].Input.Data);
                        break;
                    case TFuncSignalType.funInput1:
                        ((TMtxVec) Result).Copy((TMtxVec) this.Inputs[1].Input.Data);
                        break;
                    case TFuncSignalType.funInput2:
                        ((TMtxVec) Result).Copy((TMtxVec) this.Inputs[2].Input.Data);
                        break;
                    case TFuncSignalType.funInput3:
                        ((TMtxVec) Result).Copy((TMtxVec) this.Inputs[3].Input.Data);
                        break;
                    case TFuncSignalType.funInput4:
                        ((TMtxVec) Result).Copy((TMtxVec) this.Inputs[4].Input.Data);
                        break;
                    case TFuncSignalType.funInput5:
                        ((TMtxVec) Result).Copy((TMtxVec) this.Inputs[5].Input.Data);
                        break;
                    case TFuncSignalType.funInput6:
                        ((TMtxVec) Result).Copy((TMtxVec) this.Inputs[6].Input.Data);
                        break;
                    case TFuncSignalType.funInput7:
                        ((TMtxVec) Result).Copy((TMtxVec) this.Inputs[7].Input.Data);
                        break;
                }
                // Counter goes back to 0 once it exceeds 2,100,000,000, so waveforms that use k
                // restart from index 0 after that block.
                if (rec.Counter > 2100000000)
                {
                    rec.Counter = 0;
                }
                else
                {
                    rec.Counter += this.Length;
                }
            }
        }

        /// <summary>
        /// Releases per-record generator state: tone and triangle holders are freed and Pointer is
        /// nulled, and counters are zeroed for impulse, unit impulse, square and chirp. Random,
        /// constant and input lines hold nothing here and are left unchanged. The switch uses the
        /// record's current Func, so callers must reset before changing Func.
        /// </summary>
        internal void ResetFuncs(TFuncSignalRecord rec)
        {
            switch (rec.Func)
            {
                case TFuncSignalType.funSine:
                    if (rec.Pointer != null)
                    {
                        (rec.Pointer as TCToneState).Free();
                    }
                    rec.Pointer = null;
                    break;
                case TFuncSignalType.funImpulse:
                    rec.Counter = 0;
                    break;
                case TFuncSignalType.funUnitImpulse:
                    rec.Counter = 0;
                    break;
                case TFuncSignalType.funTriangle:
                    if (rec.Pointer != null)
                    {
                        (rec.Pointer as TCTriangleState).Free();
                    }
                    rec.Pointer = null;
                    break;
                case TFuncSignalType.funSquare:
                    rec.Counter = 0;
                    break;
                case TFuncSignalType.funChirp:
                    rec.Counter = 0;
                    break;
            }
        }

        /// <summary>
        /// Reduces the stack as a postfix expression. Each pass finds the first operator, fills its
        /// operands, writes the result into the leftmost operand, marks that operand Done and
        /// deletes the consumed entries. Example: [A, B, +, C, *] becomes [A+B, C, *] after one
        /// pass and [(A+B)*C] after the next. The remaining entry is then copied into Data.
        /// </summary>
        internal void Compute()
        {
            try
            {
                {
                    this.FComputeMessage = "";
                    int i = 0;
                    int n = 0;
                    // With a single entry there is nothing to combine; it is filled here and
                    // copied to Data below.
                    if (this.stack.Count == 1)
                    {
                        this.FillValues(this.stack[0]);
                    }
                    else
                    {
                        // At most 30 passes are made, one operator per pass, before the limit
                        // check below throws.
                        while (this.stack.Count > 1 && i < 30)
                        {
                            n = 0;
                            ++i;
                            // The scan stops at the last entry even when it is a function, so a
                            // stack with no operator ends on a function and fails the test that
                            // follows.
                            while (this.stack[n].OpType == TOpType.optFunction && n < this.stack.Count - 1)
                            {
                                n++;
                            }
                            if (this.stack[n].OpType != TOpType.optOperator)
                            {
                                this.FPrepared = false;
                                this.FComputeMessage = "Invalid expression: Missing operator!";
                                // ERaise raises an exception here, which the catch below handles
                                // after FComputeMessage has already been set.
                                Math387.ERaise(this.FComputeMessage);
                            }
                            switch (this.stack[n].Oper)
                            {
                                case TOperSignalType.opAdd:
                                    // Both operands are filled before combining; an operand that
                                    // is already a combined result is skipped because its Done
                                    // flag is set.
                                    this.FillValues(this.stack[n - 2]);
                                    this.FillValues(this.stack[n - 1]);
                                    ((TDenseMtxVec) (this.stack[n - 2]).Data).Add((TMtxVec) (this.stack[n - 1]).Data);
                                    this.stack[n - 2].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n - 1);
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n - 1);
                                    break;
                                case TOperSignalType.opSub:
                                    this.FillValues(this.stack[n - 2]);
                                    this.FillValues(this.stack[n - 1]);
                                    ((TDenseMtxVec) (this.stack[n - 2]).Data).Sub((TMtxVec) (this.stack[n - 1]).Data);
                                    this.stack[n - 2].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n - 1);
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n - 1);
                                    break;
                                case TOperSignalType.opMul:
                                    this.FillValues(this.stack[n - 2]);
                                    this.FillValues(this.stack[n - 1]);
                                    ((TDenseMtxVec) (this.stack[n - 2]).Data).Mul((TMtxVec) (this.stack[n - 1]).Data);
                                    this.stack[n - 2].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n - 1);
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n - 1);
                                    break;
                                case TOperSignalType.opDiv:
                                    this.FillValues(this.stack[n - 2]);
                                    this.FillValues(this.stack[n - 1]);
                                    ((TDenseMtxVec) (this.stack[n - 2]).Data).Divide((TMtxVec) (this.stack[n - 1]).Data);
                                    this.stack[n - 2].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n - 1);
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n - 1);
                                    break;
                                case TOperSignalType.opSin:
                                    // Unary operators work in place on the entry just before them,
                                    // so only the operator itself (slot n) is deleted.
                                    this.FillValues(this.stack[n - 1]);
                                    ((TMtxVec) (this.stack[n - 1]).Data).Sin();
                                    this.stack[n - 1].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n);
                                    break;
                                case TOperSignalType.opCos:
                                    this.FillValues(this.stack[n - 1]);
                                    ((TMtxVec) (this.stack[n - 1]).Data).Cos();
                                    this.stack[n - 1].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n);
                                    break;
                                case TOperSignalType.opTan:
                                    this.FillValues(this.stack[n - 1]);
                                    ((TMtxVec) (this.stack[n - 1]).Data).Tan();
                                    this.stack[n - 1].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n);
                                    break;
                                case TOperSignalType.opExp:
                                    this.FillValues(this.stack[n - 1]);
                                    ((TMtxVec) (this.stack[n - 1]).Data).Exp();
                                    this.stack[n - 1].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n);
                                    break;
                                case TOperSignalType.opLn:
                                    this.FillValues(this.stack[n - 1]);
                                    ((TMtxVec) (this.stack[n - 1]).Data).Ln();
                                    this.stack[n - 1].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n);
                                    break;
                                case TOperSignalType.opLog:
                                    this.FillValues(this.stack[n - 1]);
                                    ((TMtxVec) (this.stack[n - 1]).Data).Log10();
                                    this.stack[n - 1].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n);
                                    break;
                                case TOperSignalType.opAbs:
                                    this.FillValues(this.stack[n - 1]);
                                    ((TMtxVec) (this.stack[n - 1]).Data).Abs();
                                    this.stack[n - 1].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n);
                                    break;
                                case TOperSignalType.opRound:
                                    this.FillValues(this.stack[n - 1]);
                                    ((TMtxVec) (this.stack[n - 1]).Data).Round();
                                    this.stack[n - 1].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n);
                                    break;
                                case TOperSignalType.opTrunc:
                                    this.FillValues(this.stack[n - 1]);
                                    ((TMtxVec) (this.stack[n - 1]).Data).Trunc();
                                    this.stack[n - 1].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n);
                                    break;
                                case TOperSignalType.opLimit:
                                    this.FillValues(this.stack[n - 1]);
                                    ((TMtxVec) (this.stack[n - 1]).Data).ThreshTop((float) this.stack[n].P1);
                                    ((TMtxVec) (this.stack[n - 1]).Data).ThreshBottom((float) this.stack[n].P2);
                                    this.stack[n - 1].Done = true;
                                    ((Zalveria.Math.Single.TList) this.stack).Delete(n);
                                    break;
                            }
                        }
                    }
                    // The limit is detected through the pass counter and reported as a stack-size
                    // error.
                    if (i == 30)
                    {
                        this.FPrepared = false;
                        this.FComputeMessage = "Expression stack size limit exceeded!";
                        throw new Exception(this.FComputeMessage);
                    }
                    // The remaining entry holds the final result. An empty stack leaves Data
                    // untouched.
                    if (this.stack.Count > 0)
                    {
                        ((TMtxVec) (this.Data)).Copy((TMtxVec) (this.stack[0]).Data);
                    }
                }
            }
            catch (Exception)
            {
                // Keeps a message set earlier in the pass and otherwise falls back to a generic
                // one. The output is zeroed and the exception is not rethrown, so InternalUpdate
                // still reports pipeOK.
                if (string.IsNullOrEmpty(this.FComputeMessage))
                {
                    this.FComputeMessage = "Invalid expression!";
                }
                ((TMtxVec) (this.Data)).SetZero();
            }
        }

        internal void SetOnResync([In] TOnResync Value)
        {
            this.FOnResync = Value;
        }

        /// <summary>
        /// Both accessors lock on the instance, as do the event's add and remove.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TOnResync get_OnResync()
        {
            TOnResync Result = this.FOnResync;
            return Result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnResync([In] TOnResync Value)
        {
            this.SetOnResync(Value);
        }

        /// <summary>
        /// Add replaces the single stored handler rather than chaining it; remove clears it only
        /// when the stored handler equals the given one.
        /// </summary>
        [Category("Behavior"),
        Description("Event triggered when the user calls the ResyncFunction method.")]
        public event TOnResync OnResync
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnResync(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (get_OnResync() == value)
                {
                    set_OnResync(null);
                }
            }
        }

        internal void SetSounds([In] TSignalSounds Value)
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Behavior"),
        Description("Signal generator sound definition object."),
        Browsable(true)]
        public TSignalSounds Sounds
        {
            get
            {
                TSignalSounds Result = this.FSounds;
                return Result;
            }
            [param: In]
            set
            {
                this.SetSounds(value);
            }
        }

        /// <summary>
        /// Exposes the inherited FDesignerInvoker so the designer can open the editor from the
        /// property grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(true),
        ParenthesizePropertyName(true)]
        public DesignerInvoker Edit
        {
            get
            {
                DesignerInvoker Result = this.FDesignerInvoker;
                return Result;
            }
        }

        internal void SetPrepared([In] bool Value)
        {
            this.FPrepared = Value;
        }

        /// <summary>
        /// Writing false here makes the next InternalUpdate copy the template again through
        /// Prepare.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public bool Prepared
        {
            get
            {
                bool Result = this.FPrepared;
                return Result;
            }
            [param: In]
            set
            {
                this.SetPrepared(value);
            }
        }

        internal void SetComputeMessage([In] string Value)
        {
            this.FComputeMessage = Value;
        }

        /// <summary>
        /// Read it after an update to learn why Data was zeroed, since Compute catches its own
        /// errors.
        /// </summary>
        [Browsable(false)]
        public string ComputeMessage
        {
            get
            {
                string Result = this.FComputeMessage;
                return Result;
            }
            [param: In]
            set
            {
                this.SetComputeMessage(value);
            }
        }

        /// <summary>
        /// Names the form class that the designer opens for this component.
        /// </summary>
        public override string EditorClass()
        {
            string Result = "TSignalGenForm";
            return Result;
        }

        /// <summary>
        /// Copies template line i into records[i]. ResetFuncs runs before Func is overwritten, so
        /// state is released according to the old function type. Function lines get their complex
        /// flag and length set before InitFunc, which reads Data.Complex. Operator lines get a
        /// zero-length vector because they carry no samples.
        /// </summary>
        public void PartialUpdate(int i)
        {
            TFuncSignalRecord aux = this.Sounds.Template[i];
            this.records[i].Checked = aux.Checked;
            this.records[i].OpType = aux.OpType;
            this.ResetFuncs(this.records[i]);
            switch (this.records[i].OpType)
            {
                case TOpType.optFunction:
                    this.records[i].Func = aux.Func;
                    this.records[i].Cplx = aux.Cplx;
                    this.records[i].Continuous = aux.Continuous;
                    this.records[i].P1 = aux.P1;
                    this.records[i].P2 = aux.P2;
                    this.records[i].P3 = aux.P3;
                    this.records[i].P4 = aux.P4;
                    this.records[i].P5 = aux.P5;
                    this.records[i].P6 = aux.P6;
                    this.records[i].P7 = aux.P7;
                    ((TMtxVec) (this.records[i].Data)).Complex = this.records[i].Cplx;
                    ((TMtxVecBase) (this.records[i].Data)).Length = this.Length;
                    this.InitFunc(this.records[i]);
                    break;
                case TOpType.optOperator:
                    this.records[i].Oper = aux.Oper;
                    this.records[i].P1 = aux.P1;
                    this.records[i].P2 = aux.P2;
                    this.records[i].P3 = aux.P3;
                    this.records[i].P4 = aux.P4;
                    this.records[i].P5 = aux.P5;
                    this.records[i].P6 = aux.P6;
                    this.records[i].P7 = aux.P7;
                    ((TMtxVecBase) (this.records[i].Data)).Length = 0;
                    break;
            }
        }

        /// <summary>
        /// Marks every template line for a restart on its next block and raises OnResync once per
        /// line.
        /// </summary>
        public void ResyncAll()
        {
            var step = 1;
            var tmp = step;
            int i = 0;
            var to = this.Sounds.Template.Count - 1;
            if (to >= i)
                for (; ; i += tmp)
                {
                    this.ResyncFunction(i);
                    if (i == to)
                        break;
                }
        }

        /// <summary>
        /// Sets ResetContinuous so the next FillValues resets and initialises this record even when
        /// it is continuous, then notifies the handler with the line index.
        /// </summary>
        public void ResyncFunction(int TemplateLineIndex)
        {
            if (TemplateLineIndex - 1 > this.Sounds.Template.Count)
            {
                throw new Exception("(TemplateLineIndex-1) > Template.Count");
            }
            this.records[TemplateLineIndex].ResetContinuous = true;
            if (this.get_OnResync() != null)
            {
                this.get_OnResync().Invoke(this, TemplateLineIndex);
            }
        }

        /// <summary>
        /// Runs only while not prepared. It copies every template line through PartialUpdate and
        /// then marks the generator prepared, so later updates reuse the stored state until Reset
        /// or a load clears the flag.
        /// </summary>
        public void Prepare()
        {
            if (!this.FPrepared)
            {
                this.UsesInputs = false;
                if (this.UsesInputs)
                {
                    this.Length = this.Inputs[0].Input.Length;
                }
                var step = 1;
                var tmp = step;
                int i = 0;
                var to = this.Sounds.Template.Count - 1;
                if (to >= i)
                    for (; ; i += tmp)
                    {
                        this.PartialUpdate(i);
                        if (i == to)
                            break;
                    }
                this.FPrepared = true;
            }
        }

        public override void Reset()
        {
            this.Prepared = false;
        }

        /// <summary>
        /// The order matters. Prepare fills the Checked flags that ResetStack reads, and ResetStack
        /// rebuilds the stack that Compute consumes. pipeOK is returned even when Compute failed;
        /// ComputeMessage holds the reason.
        /// </summary>
        protected override TPipeState InternalUpdate()
        {
            TPipeState Result = 0;
            this.Prepare();
            this.ResetStack();
            this.Compute();
            Result = TPipeState.pipeOK;
            return Result;
        }

        /// <summary>
        /// Each of the 21 records gets its own vector, no generator state, and Continuous set to
        /// true. The sampling frequency starts at 128, so InitFunc's division is defined until it
        /// is changed.
        /// </summary>
        public TSignalGenerator(Component AOwner) : base(AOwner)
        {
            this.MultiChannel = true;
            this.FSounds = new TSignalSounds(this);
            this.stack = new TFuncSignalList();
            int i = 0;
            do
            {
                this.records[i] = new TFuncSignalRecord();
                this.records[i].Data = new TVec();
                this.records[i].Pointer = null;
                this.records[i].Continuous = true;
                i++;
            } while (i != 21);
            this.FPrepared = false;
            this.FComputeMessage = "";
            this.UsesInputs = false;
            this.SamplingFrequency = 128f;
        }

        public TSignalGenerator() : this((Component) null)
        {
            base.Site = null;
        }

        /// <summary>
        /// Registers the new instance with the given container after the parameterless constructor
        /// has set it up.
        /// </summary>
        public TSignalGenerator(IContainer Container) : this()
        {
            Container.Add(this);
        }

        /// <summary>
        /// Guarded by Disposed_, so a second call does nothing. Each record's vector and generator
        /// state are freed before the record itself. The stack is emptied before it is freed, and
        /// base.Destroy runs last.
        /// </summary>
        public override void Destroy()
        {
            if (!this.Disposed_)
            {
                int i = 0;
                do
                {
                    TObjectHelper.Free(this.records[i].Data);
                    this.ResetFuncs(this.records[i]);
                    this.records[i].Free();
                    i++;
                } while (i != 21);
                TObjectHelper.Free(this.FSounds);
                this.stack.ClearPointers();
                this.stack.Free();
                base.Destroy();
                this.Disposed_ = true;
            }
        }

        protected override void InternalParamUpdate(object Sender)
        {
            base.InternalParamUpdate(Sender);
        }

        /// <summary>
        /// The template is consolidated before the inherited save writes the component state.
        /// </summary>
        public override void SaveToStream(global::System.IO.Stream Stream)
        {
            this.Sounds.Consolidate();
            base.SaveToStream(Stream);
        }

        public override void LoadFromStream(global::System.IO.Stream Stream)
        {
            // The template selection is cleared before base.LoadFromStream restores the saved
            // state; the loaded template is prepared again at the next update.
            this.Sounds.TemplateIndex = -1;
            base.LoadFromStream(Stream);
            this.Prepared = false;
        }

        /// <summary>
        /// Re-exposes the inherited input collection. Input function lines are validated against
        /// its Count and copy from its entries.
        /// </summary>
        [Category("Behavior"),
        Description("Cell collection used to add custom inputs."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TSignalCollection Inputs
        {
            get
            {
                TSignalCollection Result = base.Inputs;
                return Result;
            }
            set
            {
                base.Inputs = value;
            }
        }

        public bool stored_Inputs()
        {
            bool Result = base.stored_Inputs();
            return Result;
        }

        protected override void UpdateSetLength(object Sender)
        {
            base.UpdateSetLength(Sender);
        }

        /// <summary>
        /// Forces the SignalProcessing type's static constructor to run before this class is first
        /// used.
        /// </summary>
        static TSignalGenerator()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                typeof (SignalProcessing).TypeHandle);
        }
    }

    /// <summary>
    /// Pairs a vector with an FIR state record; its static constructor forces the same type
    /// initialiser as TSignalGenerator's.
    /// </summary>
    [TUnitName("Zalveria.Signal.Single.SignalProcessing"), StructLayout(LayoutKind.Auto)]
    public struct TTapsStages
    {
        public TVec Data;

        public TFirState State;

        static TTapsStages()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                typeof (SignalProcessing).TypeHandle);
        }
    }
}
