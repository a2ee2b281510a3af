/*
 * Implements a linear and an extended Kalman filter on single-precision TMtx matrices. The base
 * class owns the state, covariance, operator and scratch matrices, and clears two initialization
 * flags whenever a watched matrix is resized. Update runs one prediction and correction cycle as
 * TimeUpdate then MeasurementUpdate. TKalmanFilter predicts x and P from A, an optional B and a
 * driving vector filled by a callback, then corrects with z through a gain K found by a
 * least-squares solve. TExtendedKalmanFilter takes the predicted state and predicted measurement
 * from two required events, uses A and H only for covariance and gain, and maps noise through W
 * and V.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Borland.Delphi;

namespace Zalveria.Signal.Single
{
    [TUnitName("Zalveria.Signal.Single.AdaptiveFiltering")]
    public partial class TBaseKalmanFilter : IDisposable
    {
        /// <summary>
        /// Forces the static constructor of the AdaptiveFiltering unit type to run before this
        /// class is first used.
        /// </summary>
        static TBaseKalmanFilter()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.AdaptiveFiltering).TypeHandle);
        }

        /// <summary>
        /// Cached shape checks that choose the scalar shortcuts; they are computed on the first
        /// TimeUpdate or MeasurementUpdate after construction or after a watched matrix is resized.
        /// </summary>
        internal bool Z_IsScalar;
        internal bool X_IsScalar;
        internal bool R_IsScalar;
        internal bool Q_IsScalar;
        internal bool H_IsScalar;
        /// <summary>
        /// Cleared by OnSize; TimeUpdate sets TimeInitialized and MeasurementUpdate sets
        /// MeasurementInitialized once they have recomputed their flags.
        /// </summary>
        internal bool TimeInitialized;
        internal bool MeasurementInitialized;
        /// <summary>
        /// Scratch matrices that the update methods overwrite freely, so they carry no meaning from
        /// one call to the next.
        /// </summary>
        internal TMtx tmpV;
        internal TMtx tmpS;
        internal TMtx tmpM;
        internal TMtx tmpA;
        public int Iter;
        public TMtx x; // System state: x(k) = A(k)x(k-1) + D(k)u(k) + W(k)
        public TMtx z; // Measurement: z(k) = H(k)x(k) + V(k)
        public TMtx A; // Process evoluation
        public TMtx H; // Measurement operator
        /// <summary>
        /// Gain recomputed by every MeasurementUpdate; unlike x, z, A, H, P, Q and R it has no
        /// OnSetSize handler, so resizing it does not reset the flags.
        /// </summary>
        public TMtx K; 
        /// <summary>
        /// Error covariance; TimeUpdate grows it through A and the noise term, and
        /// MeasurementUpdate shrinks it by (I - K H).
        /// </summary>
        public TMtx P;
        public TMtx Q; // Process Noise covariance
        public TMtx R; // Measurement Noise covariance
        protected internal bool Disposed_;

        /// <summary>
        /// Attached as the OnSetSize handler of the watched matrices, so a size change makes the
        /// next updates re-derive the scalar flags rather than use shortcuts chosen for old shapes.
        /// </summary>
        internal void OnSize(object Sender)
        {
            TimeInitialized = false;
            MeasurementInitialized = false;
        }

        /// <summary>
        /// Does nothing in the base class; the derived filters override both update steps.
        /// </summary>
        public virtual void TimeUpdate()
        {
            // Stub
        }

        public virtual void MeasurementUpdate()
        {
            // Stub
        }

        /// <summary>
        /// Prediction must come before correction; the measurement step uses the P and x that
        /// TimeUpdate just propagated.
        /// </summary>
        public void Update()
        {
            TimeUpdate();
            MeasurementUpdate();
        }

        #region '' Base class TBaseKalmanFilter methods ''
        public TBaseKalmanFilter()
        {
            this.x = new TMtx();
            this.z = new TMtx();
            this.A = new TMtx();
            this.H = new TMtx();
            this.P = new TMtx();
            this.Q = new TMtx();
            this.R = new TMtx();
            this.K = new TMtx();
            this.tmpM = new TMtx();
            this.tmpA = new TMtx();
            this.tmpV = new TMtx();
            this.tmpS = new TMtx();
            // The handlers are attached before H, Q and R are sized below.
            this.x.OnSetSize = OnSize;
            this.z.OnSetSize = OnSize;
            this.A.OnSetSize = OnSize;
            this.H.OnSetSize = OnSize;
            this.P.OnSetSize = OnSize;
            this.Q.OnSetSize = OnSize;
            this.R.OnSetSize = OnSize;
            // Identity H := [1.0]
            this.H.Size(1, 1);
            // With a real 1x1 H, TKalmanFilter takes its scalar measurement path unless the caller
            // replaces H.
            this.H.DefArray[0, 0] = (float)(1);
            // Scalar Q and R
            this.Q.Size(1, 1);
            this.R.Size(1, 1);
        }

        public virtual void Dispose()
        {
            // The Disposed_ guard makes a second Dispose call do nothing.
            if (!this.Disposed_)
            {
                TObjectHelper.Free(this.x);
                TObjectHelper.Free(this.z);
                TObjectHelper.Free(this.A);
                TObjectHelper.Free(this.H);
                TObjectHelper.Free(this.P);
                TObjectHelper.Free(this.Q);
                TObjectHelper.Free(this.R);
                TObjectHelper.Free(this.K);
                TObjectHelper.Free(this.tmpM);
                TObjectHelper.Free(this.tmpA);
                TObjectHelper.Free(this.tmpV);
                TObjectHelper.Free(this.tmpS);
                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// Delegates to TObjectHelper.Free with this object.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        #endregion '' Base class TBaseKalmanFilter methods ''
    }

    [TUnitName("Zalveria.Signal.Single.AdaptiveFiltering")]
    public partial class TKalmanFilter : TBaseKalmanFilter
    {
        static TKalmanFilter()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.AdaptiveFiltering).TypeHandle);
        }

        /// <summary>
        /// Callback that fills u on each time step; when it is null the driving term is skipped
        /// entirely.
        /// </summary>
        internal TMtxNotifyEvent FOnDrivingFunction;
        /// <summary>
        /// Written by OnDrivingFunction; TimeUpdate raises an error unless it ends with exactly the
        /// rows and columns of x.
        /// </summary>
        internal TMtx u;
        internal bool B_IsScalar;
        /// <summary>
        /// Input gain; a 1x1 B is applied as a plain scale factor on u, any other B by matrix
        /// multiplication.
        /// </summary>
        public TMtx B;

        #region '' Class TKalmanFilter property accessory methods ''
        internal void SetOnDrivingFunction(TMtxNotifyEvent Value)
        {
            this.FOnDrivingFunction = Value;
        }
        #endregion '' Class TKalmanFilter property accessory methods ''

        public override void TimeUpdate()
        {
            if (!this.TimeInitialized)
            {
                // Analyze operator size for scalar operation
                this.Q_IsScalar = (this.Q.Length == 1);
                // B_IsScalar is computed even when no driving function is assigned.
                this.B_IsScalar = (this.B.Length == 1);
                this.TimeInitialized = true;
            }

            // Do time update:
            // - x(k) = A(k)x(k-1) + B(k)u(k)
            // - P(k) = A(k)P(k-1)A(k)^T + Q
            if (this.OnDrivingFunction != null)
            {
                // Include driving vector u(k)
                this.tmpM.Mul(this.A, this.x);
                // The callback writes into u after A x is already in tmpM, so it can read the
                // current x before x is overwritten.
                this.OnDrivingFunction(this.u);
                if ((this.u.Rows != this.x.Rows) || (this.u.Cols != this.x.Cols))
                {
                    Math387.ERaise("Driving vector u size does not match size of x.");
                }
                if (this.B_IsScalar)
                {
                    // Scalar B: tmpA = b u, for example b = 2 and u = [1; 3] gives [2; 6].
                    this.tmpA.Mul(this.u, (float)(this.B.DefArray[0, 0]));
                    // x = A x + B u, with A x taken from tmpM.
                    this.x.Add(this.tmpM, this.tmpA);
                }
                else
                {
                    this.tmpA.Mul(this.B, this.u);
                    this.x.Add(this.tmpM, this.tmpA);
                }
            }
            else
            {
                // Ignore driving vector u(k)
                this.tmpM.Mul(this.A, this.x);
                // The product goes to tmpM first so that x is not both read and written by one
                // Mul.
                this.x.Copy(this.tmpM);
            }
            this.tmpM.Mul(this.A, this.P);
            // Multiplies tmpM = A P by A transposed, giving A P A^T as the new P.
            this.P.Mul(this.tmpM, this.A, TMtxType.mtGeneral, TMtxType.mtGeneral, TMtxOperation.opNone, TMtxOperation.opTran);
            // Adds the process noise Q to finish the predicted covariance.
            this.P.Add(this.Q);
        }

        public override void MeasurementUpdate()
        {
            if (!this.MeasurementInitialized)
            {
                // Analyze operator size for scalar operation
                this.Z_IsScalar = (this.z.Length == 1);
                // The scalar shortcut needs a real 1x1 H; a complex 1x1 H takes the general path.
                this.H_IsScalar = ((this.H.Length == 1) && (!this.H.Complex));
                this.MeasurementInitialized = true;
            }

            // Do Measurement update:
            if (this.H_IsScalar)
            {
                // Compute K = ( P H^T ) / ( H P H^T + R )
                this.tmpA.Mul(this.P, (float)(this.H.DefArray[0, 0] * this.H.DefArray[0, 0]));
                // With scalar h, H P H^T + R becomes h^2 P + R and P H^T becomes h P; for example,
                // h = 2 and P = [3] give 12 + R and 6.
                this.tmpA.Add(this.R); this.tmpM.Mul(this.P, (float)(this.H.DefArray[0, 0]));
                // The right-hand side is transposed so that the solve below produces K^T.
                this.tmpM.Transp();
                // tmpA holds S = H P H^T + R; a least-squares solve with S applied transposed
                // yields K^T without forming an inverse, and the next Transp turns it into K.
                this.tmpA.LQRSolve(this.tmpM, this.K, null, TMtxOperation.opTran);
                this.K.Transp();
                // Compute x = x + K( z - H x )
                this.tmpM.Mul(this.x, (float)(this.H.DefArray[0, 0]));
                this.tmpA.Sub(this.z, this.tmpM);
                // With Beta at 1, the following Mul adds K (z - H x) onto the existing x instead
                // of overwriting it.
                this.x.Beta.Re = 1;
                this.x.Mul(this.K, this.tmpA);
                // Compute P = ( 1 - K H ) P
                this.tmpA.Eye(this.K.Rows, this.K.Cols, false);
                // tmpM becomes I - h K.
                this.tmpM.Mul(this.K, (float)(this.H.DefArray[0, 0])); this.tmpM.Sub(this.tmpA, this.tmpM);
                this.tmpA.Mul(this.tmpM, this.P);
                // The product is formed in tmpA and then copied, so P is not read and written by
                // one Mul.
                this.P.Copy(this.tmpA);
            }
            else
            {
                // Compute K = ( P H^T ) / ( H P H^T + R )
                this.tmpM.Mul(this.P, this.H, TMtxType.mtGeneral, TMtxType.mtGeneral, TMtxOperation.opNone, TMtxOperation.opTran);
                // tmpA = H P H^T, to which R is added to form S.
                this.tmpA.Mul(this.H, this.tmpM);
                this.tmpA.Add(this.R);
                this.tmpM.Transp();
                this.tmpA.LQRSolve(this.tmpM, this.K, null, TMtxOperation.opTran);
                this.K.Transp();
                // Compute x = x + K( z - H x )
                this.tmpM.Mul(this.H, this.x);
                this.tmpA.Sub(this.z, this.tmpM);
                this.x.Beta.Re = 1;
                this.x.Mul(this.K, this.tmpA);
                // Compute P = ( 1 - K H ) P
                this.tmpM.Mul(this.K, this.H);
                this.tmpA.Eye(this.tmpM.Rows, this.tmpM.Cols, false);
                this.tmpA.Sub(this.tmpM);
                this.tmpM.Mul(this.tmpA, this.P);
                this.P.Copy(this.tmpM);
            }
        }

        #region '' Class TKalmanFilter methods ''
        public TKalmanFilter()
        {
            this.u = new TMtx();
            this.B = new TMtx();
            // u and B also reset the initialization flags when resized, so a new B shape
            // re-derives B_IsScalar.
            this.u.OnSetSize = OnSize;
            this.B.OnSetSize = OnSize;
        }

        public override void Dispose()
        {
            if (!this.Disposed_)
            {
                // Frees u and B, then lets the base free the shared matrices.
                TObjectHelper.Free(this.u);
                TObjectHelper.Free(this.B);
                base.Dispose();
                this.Disposed_ = true;
            }
        }
        #endregion '' Class TKalmanFilter methods ''

        #region '' Class TKalmanFilter properties ''
        [Browsable(false)]
        public TMtxNotifyEvent OnDrivingFunction
        {
            // Synchronized accessors lock on the instance while reading or replacing the callback
            // reference.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                TMtxNotifyEvent result = this.FOnDrivingFunction;
                return result;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                SetOnDrivingFunction(value);
            }
        }
        #endregion '' Class TKalmanFilter properties ''
    }

    [TUnitName("Zalveria.Signal.Single.AdaptiveFiltering")]
    public partial class TExtendedKalmanFilter : TBaseKalmanFilter
    {
        static TExtendedKalmanFilter()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.AdaptiveFiltering).TypeHandle);
        }

        /// <summary>
        /// True only when V is 1x1 and exactly 1, so V R V^T reduces to R and the extra products
        /// are skipped.
        /// </summary>
        internal bool V_IsOne;
        /// <summary>
        /// Scratch space for V R V^T and its intermediate V R.
        /// </summary>
        internal TMtx tmpR;
        internal TMtx tmpB;
        /// <summary>
        /// Required events; the measurement event fills the predicted measurement h[x], the process
        /// event overwrites x with the predicted state.
        /// </summary>
        internal TKalmanMeasurementEvent FOnGenerateMeasurement;
        internal TKalmanProcessEvent FOnGenerateProcess;
        /// <summary>
        /// Maps process noise into state space; it defaults to a 1x1 one.
        /// </summary>
        public TMtx W;
        /// <summary>
        /// Maps measurement noise; it defaults to a 1x1 one, which makes V_IsOne true.
        /// </summary>
        public TMtx V;

        #region '' Class TExtendedKalmanFilter property accessory methods ''
        internal void SetOnGenerateMeasurement(TKalmanMeasurementEvent Value)
        {
            this.FOnGenerateMeasurement = Value;
        }

        internal void SetOnGenerateProcess(TKalmanProcessEvent Value)
        {
            this.FOnGenerateProcess = Value;
        }
        #endregion '' Class TExtendedKalmanFilter property accessory methods ''

        public override void TimeUpdate()
        {
            if (!this.TimeInitialized)
            {
                // Analyze operator size for scalar operation
                this.Q_IsScalar = (this.Q.Length == 1);
                this.TimeInitialized = true;
            }

            // Do time update:
            // - x(k) = a[x(k-1),u(k),k], with a = A(k)x(k-1) + D(k)u(k) + W(k)
            // - P(k) = A(k)P(k-1)A(k)^T + W(k)Q(k-1)W(k)^T
            int err = 0;
            // err records the step reached, so the catch can re-raise with a message naming the
            // failing step.
            try
            {
                if (this.OnGenerateProcess != null)
                {
                    // x is not multiplied by A here; the event alone produces the new state, and A
                    // only propagates P.
                    this.OnGenerateProcess(this.x);
                }
                else
                {
                    Math387.ERaise("Extended Kalman filter requires OnGenerateProcess event to be assigned!");
                }
                err = 1;
                this.tmpM.Mul(this.A, this.P);
                // P becomes A P A^T, using tmpM = A P from the previous line.
                this.P.Mul(this.tmpM, this.A, TMtxType.mtGeneral, TMtxType.mtGeneral, TMtxOperation.opNone, TMtxOperation.opTran);
                err = 2;
                if (this.Q_IsScalar)
                {
                    // Setting Alfa to the scalar q scales the product, so tmpA = q W W^T without
                    // forming W Q; for example, q = 0.1 and W = [1; 2] give [[0.1, 0.2], [0.2,
                    // 0.4]].
                    this.tmpA.Alfa.Re = (float)(this.Q.DefArray[0, 0]);
                    this.tmpA.Mul(this.W, this.W, TMtxType.mtGeneral, TMtxType.mtGeneral, TMtxOperation.opNone, TMtxOperation.opTran);
                }
                else
                {
                    // A general Q takes two products, W Q and then (W Q) W^T.
                    this.tmpM.Mul(this.W, this.Q);
                    this.tmpA.Mul(this.tmpM, this.W, TMtxType.mtGeneral, TMtxType.mtGeneral, TMtxOperation.opNone, TMtxOperation.opTran);
                }
                err = 3;
                this.P.Add(this.tmpA);
            }
            catch (Exception e)
            {
                // Each case names the step that failed and appends the original exception message.
                switch (err)
                {
                    case 0:
                        Math387.ERaise("TExtendedKalmanFilter.TimeUpdate computing OnGenerateProcess " + e.Message);
                        break;
                    case 1:
                        Math387.ERaise("TExtendedKalmanFilter.TimeUpdate computing A(k)P(k-1)*A(k)^T gives error: " + e.Message);
                        break;
                    case 2:
                        Math387.ERaise("TExtendedKalmanFilter.TimeUpdate computing W(k)*Q(k-1)*W(k)^T gives error: " + e.Message);
                        break;
                    case 3:
                        Math387.ERaise("TExtendedKalmanFilter.TimeUpdate computing A(k)P(k-1)*A(k)^T   +   W(k)*Q(k-1)*W(k)^T gives error: " + e.Message);
                        break;
                }
            }
        }

        public override void MeasurementUpdate()
        {
            if (!this.MeasurementInitialized)
            {
                // Analyze operator size for scalar operation
                this.V_IsOne = ((this.V.Length == 1) && (this.V.DefArray[0, 0] == (float)(1)));
                this.Z_IsScalar = ((this.z.Length == 1) && (!this.z.Complex));
                this.X_IsScalar = ((this.x.Length == 1) && (!this.x.Complex));
                this.R_IsScalar = (this.R.Length == 1);
                this.MeasurementInitialized = true;
            }

            // Do Measurement update:
            // - K = ( P H^T ) / (  H P H^T + V R V^T )
            // - x = x + K( z - h[x(k)] ) --> Note, uses OnGenerateMeasurement event
            // - P = ( 1 - K*H ) P
            int err = 0;
            try
            {
                // tmpM = P H^T and tmpA = H P H^T; a failure here is reported as case 0.
                this.tmpM.Mul(this.P, this.H, TMtxType.mtGeneral, TMtxType.mtGeneral, TMtxOperation.opNone, TMtxOperation.opTran);
                this.tmpA.Mul(this.H, this.tmpM);
                if (!this.V_IsOne)
                {
                    err = 1;
                    if (this.R_IsScalar)
                    {
                        // Scalar R: tmpR = r V V^T, using Alfa as in TimeUpdate.
                        this.tmpR.Alfa.Re = (float)(this.R.DefArray[0, 0]);
                        this.tmpR.Mul(this.V, this.V, TMtxType.mtGeneral, TMtxType.mtGeneral, TMtxOperation.opNone, TMtxOperation.opTran);
                    }
                    else
                    {
                        this.tmpB.Mul(this.V, this.R);
                        this.tmpR.Mul(this.tmpB, this.V, TMtxType.mtGeneral, TMtxType.mtGeneral, TMtxOperation.opNone, TMtxOperation.opTran);
                    }
                    err = 2;
                    this.tmpA.Add(this.tmpR);
                }
                else
                {
                    err = 2;
                    // V is one, so R is added directly.
                    this.tmpA.Add(this.R);
                }
                err = 3;
                this.tmpM.Transp();
                // Solves for K^T exactly as in TKalmanFilter, then transposes it into K.
                this.tmpA.LQRSolve(this.tmpM, this.K, null, TMtxOperation.opTran);
                this.K.Transp();
                err = 4;
                // tmpM takes the shape of z so that the event can fill the predicted measurement
                // h[x] to match.
                this.tmpM.Size(this.z);
                if (this.OnGenerateMeasurement != null)
                {
                    this.OnGenerateMeasurement(this.tmpM);
                }
                else
                {
                    Math387.ERaise("Extended Kalman filter requires OnGenerateMeasurement event to be assigned!");
                }
                err = 5;
                if (this.Z_IsScalar)
                {
                    if (this.X_IsScalar)
                    {
                        // Both z and x are real scalars: x += k (z - h); for example, x = 1, k =
                        // 0.5, z = 3 and h = 2 give 1.5.
                        this.x.DefArray[0, 0] = (float)(this.x.DefArray[0, 0] + this.K.DefArray[0, 0] * (this.z.DefArray[0, 0] - this.tmpM.DefArray[0, 0]));
                    }
                    else
                    {
                        // For scalar z, K is a column, and x moves along it by the scalar
                        // innovation.
                        this.x.AddScaled(this.K, (float)(this.z.DefArray[0, 0] - this.tmpM.DefArray[0, 0]));
                    }
                }
                else
                {
                    // For vector z, the innovation goes into tmpA and K times it into tmpM.
                    this.tmpA.Sub(this.z, this.tmpM);
                    this.tmpM.Mul(this.K, this.tmpA);
                    if (this.X_IsScalar)
                    {
                        // With x scalar, K (z - h) is 1x1 and only its single element is added.
                        this.x.DefArray[0, 0] = (float)(this.x.DefArray[0, 0] + this.tmpM.DefArray[0, 0]);
                    }
                    else
                    {
                    this.x.Add(this.tmpM);
                    }
                }
                err = 6;
                // P = (I - K H) P, computed through tmpA and tmpM and copied back as in
                // TKalmanFilter.
                this.tmpM.Mul(this.K, this.H);
                this.tmpA.Eye(this.tmpM.Rows, this.tmpM.Cols, false);
                this.tmpA.Sub(this.tmpM);
                this.tmpM.Mul(this.tmpA, this.P);
                this.P.Copy(this.tmpM);
            }
            catch (Exception e)
            {
                // Maps the recorded step to a message that names the failing operation.
                switch (err)
                {
                    case 0:
                        Math387.ERaise("TExtendedKalmanFilter.MeasurementUpdate computing H(k)*P(k)*H(k)^T gives error: " + e.Message);
                        break;
                    case 1:
                        Math387.ERaise("TExtendedKalmanFilter.MeasurementUpdate computing V(k)*R(k)*V(k)^T gives error: " + e.Message);
                        break;
                    case 2:
                        Math387.ERaise("TExtendedKalmanFilter.MeasurementUpdate computing H(k)*P(k)*H(k)^T   +   V(k)*R(k)*V(k)^T gives error: " + e.Message);
                        break;
                    case 3:
                        Math387.ERaise("TExtendedKalmanFilter.MeasurementUpdate computing least square fit for K: " + e.Message);
                        break;
                    case 4:
                        Math387.ERaise("TExtendedKalmanFilter.MeasurementUpdate calling OnGenerateMeasurement: " + e.Message);
                        break;
                    case 5:
                        Math387.ERaise("TExtendedKalmanFilter.MeasurementUpdate computing: " + e.Message);
                        break;
                }
            }
        }

        #region '' Class TExtendedKalmanFilter methods ''
        public TExtendedKalmanFilter()
        {
            this.W = new TMtx();
            this.V = new TMtx();
            // W and V get OnSize handlers, but tmpR and tmpB do not, since they are only scratch.
            this.W.OnSetSize = OnSize;
            this.V.OnSetSize = OnSize;
            this.tmpR = new TMtx();
            this.tmpB = new TMtx();
            // Identity W
            this.W.Size(1, 1);
            this.W.DefArray[0, 0] = (float)(1);
            // Identity V
            this.V.Size(1, 1);
            // With unit defaults, W W^T is 1 and V_IsOne holds until the caller changes V.
            this.V.DefArray[0, 0] = (float)(1);
        }

        public override void Dispose()
        {
            if (!this.Disposed_)
            {
                // Frees this class's own matrices before the base frees the shared ones.
                TObjectHelper.Free(this.tmpR);
                TObjectHelper.Free(this.tmpB);
                TObjectHelper.Free(this.W);
                TObjectHelper.Free(this.V);
                base.Dispose();
                this.Disposed_ = true;
            }
        }
        #endregion '' Class TExtendedKalmanFilter methods ''

        #region '' Class TExtendedKalmanFilter properties ''
        [Browsable(false)]
        public TKalmanProcessEvent OnGenerateProcess
        {
            // Synchronized accessors lock on the instance for each read or replacement of an
            // event.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                TKalmanProcessEvent result = this.FOnGenerateProcess;
                return result;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                SetOnGenerateProcess(value);
            }
        }

        [Browsable(false)]
        public TKalmanMeasurementEvent OnGenerateMeasurement
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                TKalmanMeasurementEvent result = this.FOnGenerateMeasurement;
                return result;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                SetOnGenerateMeasurement(value);
            }
        }
        #endregion '' Class TExtendedKalmanFilter properties ''
    }
}
