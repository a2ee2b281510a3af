namespace Zalveria.Math.Single
{
    /// <summary>Operation applied to a matrix operand before it is used.</summary>
    public enum TMtxOperation : byte
    {
        opNone,
        opTran,
        opHerm,
    }

    /// <summary>Structure of a matrix, used to pick the algorithm.</summary>
    public enum TMtxType : byte
    {
        mtGeneral,
        mtSymmetric,
        mtTriangle,
    }

    /// <summary>Which triangle of a matrix a triangular operation uses.</summary>
    public enum TTriangleForm : byte
    {
        tfUpper,
        tfLower,
    }

    /// <summary>Storage precision of an integer vector.</summary>
    public enum TIntPrecision : byte
    {
        prInt32,
    }

    /// <summary>Probability distributions.</summary>
    public enum TDistribution : byte
    {
        dsBeta,
        dsCauchy,
        dsChi2,
        dsErlang,
        dsExp,
        dsF,
        dsGamma,
        dsLaplace,
        dsLogNormal,
        dsMaxwell,
        dsNormal,
        dsRayleigh,
        dsStudent,
        dsTriangular,
        dsUniform,
        dsWeibull,
    }

    /// <summary>Optimization methods.</summary>
    public enum TOptMethod : byte
    {
        optSimplex,
        optMarquardt,
        optBFGS,
        optDFP,
        optConjFR,
        optConjPR,
    }

    /// <summary>Why an optimization stopped.</summary>
    public enum TOptStopReason : byte
    {
        orNone,
        orTolerance,
        orSmallGradient,
        orTooManyIterations,
    }

    /// <summary>Objective function: returns the value at Pars; Consts and OConsts carry the caller's data.</summary>
    public delegate float TRealFunction(TVec Pars, float[] Consts, params object[] OConsts);

    /// <summary>Fills Grad with the gradient of Fun at Pars.</summary>
    public delegate void TGrad(TRealFunction Fun, TVec Pars, float[] Consts, object[] OConsts, TVec Grad);

    /// <summary>Fills Grad with the gradient and Hess with the Hessian of Fun at Pars.</summary>
    public delegate void TGradHess(TRealFunction Fun, TVec Pars, float[] Consts, object[] OConsts, TVec Grad, TMtx Hess);
}
