using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>Raised where an operation is not allowed, e.g. replacing an item of a component list by index.</summary>
    public class ENoOperation : EMtxVecException
    {
        public ENoOperation() : base("Operation not allowed") { }
    }

    /// <summary>Raised by a routine for an argument outside its allowed range.</summary>
    public class EMtxVecInvalidArgument : EMtxVecException
    {
        public EMtxVecInvalidArgument(string Message) : base(Message) { }
    }
}
