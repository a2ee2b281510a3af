using System;

namespace Zalveria.Math.Tee 
{
	/// <summary>
	/// base color of the TeeGridSeries to which the value of a range is been mapped
	/// </summary>
	public enum BaseColor 
	{ 
		/// <summary>Red</summary>
		bcRed=0, 
		/// <summary>Green</summary>
		bcGreen=1, 
		/// <summary>Blue</summary>
		bcBlue=2
	};  
	/// <summary>How to display a colorscale for a <c>PeakGridSeries</c></summary> 
	public enum ColorScaleLegend   
	{ 
		/// <summary>Vertical colorscale</summary> 
		cslVertical, 
		/// <summary>Horizontal colorscale</summary> 
		cslHorizontal
	}; 
	/// <summary>The part of an complex signal to display</summary>
	public enum ComplexSignalPart : byte
	{ 
		/// <summary>Real</summary> 
		cspReal, 
		/// <summary>Imaginary</summary> 
		cspImaginary, 
		/// <summary>Magnitude</summary> 
		cspMagnitude
	};  
	/// <summary>The type of palette to use</summary>
	public enum GridPaletteStyle   
	{ 
		/// <summary>Continues palette</summary>
		palRange, 
		/// <summary>Discrete palette</summary>
		palRangeDiscrete, 
		/// <summary>User defined palette</summary>
		palCustom 
	}; 
	/// <summary>How to scale the palette</summary> 
	public enum PaletteScale   
	{ 
		/// <summary>Automaticly scale the palette to the signal</summary> 
		ppsAuto, 
		/// <summary>Scale using peak hold</summary> 
		ppsPeakHold, 
		/// <summary>Do not scale the palette</summary> 
		ppsNone
	};                                                        
}
