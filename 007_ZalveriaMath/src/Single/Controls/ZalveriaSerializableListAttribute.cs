using System;

namespace Zalveria.Math.Single.Controls
{
	/// <summary>
	/// This class allows for easy extension of the serializers for all collection types.
	/// The idea is that we will use reflection to fake out the serialization to the CodeDom.
	/// We will use this class to mark each of the properties that other Win Forms 
	/// serializers can not handle so we can handle them for them.
	/// </summary>
	public class ZalveriaSerializableListAttribute : Attribute
	{
		/// <summary>
		/// Marker only. isPropertyCollection looks for it, including inherited copies, on a public
		/// property found by name.
		/// </summary>
		public ZalveriaSerializableListAttribute() : base()
		{
		}
	}
}
