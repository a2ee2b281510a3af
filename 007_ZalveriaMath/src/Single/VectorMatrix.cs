namespace Zalveria.Math.Single
{
    /// <summary>The vector type of the API as the debugger visualizers show it: a TVec.</summary>
    public class Vector : TVec
    {
    }

    /// <summary>The matrix type of the API as the debugger visualizers show it: a TMtx.</summary>
    public class Matrix : TMtx
    {
    }
}
