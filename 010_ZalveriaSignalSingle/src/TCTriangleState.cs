namespace Zalveria.Signal.Single
{
    /// <summary>A triangle state held by reference (a generator template keeps it between blocks).</summary>
    public class TCTriangleState
    {
        public TTriangleState State;

        /// <summary>Releases the object; the state holds nothing native.</summary>
        public void Free() { }
    }
}
