/*
 * Groups four TVec work vectors in one struct. LayoutKind.Auto lets the runtime reorder the
 * fields, so the struct is not for native interop.
 */
namespace Zalveria.Signal.Single {
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    internal struct WorkVectors {
    	public Zalveria.Math.Single.TVec Vector1;
    	public Zalveria.Math.Single.TVec Vector2;
    	public Zalveria.Math.Single.TVec Vector3;
    	public Zalveria.Math.Single.TVec Vector4;
    }
}
