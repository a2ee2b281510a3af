namespace Zalveria.Signal.Single
{
    /// <summary>A tone state held by reference (a generator template keeps it between blocks).</summary>
    public class TCToneState
    {
        public TToneState State;

        /// <summary>Releases the object; the state holds nothing native.</summary>
        public void Free() { }
    }
}
