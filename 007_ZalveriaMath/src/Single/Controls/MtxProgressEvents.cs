using System;

namespace Zalveria.Math.Single.Controls
{
	/// <summary>Specifies constants defining which events occured in a AuMtxIO loop.</summary>
	public enum MtxProgressEvent
	{
		/// <summary>The loop is initialized.</summary>
		peInit,
		/// <summary>A value is written to a AuMtxIO stream.</summary>
		peCycle,
		/// <summary>Memory clean up.</summary>
		peCleanUp
	}


	/// <summary>Specifies constants defining how AuMtxIO read and write.</summary>
	public enum ReadWriteMode 
	{ 
		/// <summary>Read or write in records mode.</summary>
		wmRecord, 
		/// <summary>Read or write in column mode.</summary>
		wmColumn
	}

	/// <summary>This event is raised if a event occured in a AuMtxIO loop.</summary>
	public delegate void UpdateEventHandler(System.Object sender, MtxProgressEvent e);
}
