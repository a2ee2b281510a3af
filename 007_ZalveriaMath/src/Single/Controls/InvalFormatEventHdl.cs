using System;

namespace Zalveria.Math.Single.Controls
{
	/// <summary>This event is raised if the text has not a valid math expression format.</summary>
	public delegate void InvalidFormatEventHandler(object Sender, Exception e);
}
