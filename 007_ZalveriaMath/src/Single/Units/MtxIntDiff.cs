namespace Zalveria.Math.Single.Units
{
    /// <summary>Settings of numerical differentiation.</summary>
    public static class MtxIntDiff
    {
        /// <summary>Relative step of numerical derivatives: p moves by GradStepSize * |p| (in the optimizers GradStepSize * Max(|p|, 1), as a power of 2).</summary>
        public static float GradStepSize { get; set; } = 1e-3f;
    }
}
