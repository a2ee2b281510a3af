namespace Zalveria.Stats.Tee
{
	/// <summary>
	/// Shape choices for drawing a box plot.
	/// </summary>
	public enum BoxPlotStyle
	{
		bpBox,bpDiamond
	}


	/// <summary>
	///  	Control dot plot style.
	///		
	/// </summary>
	public enum DotPlotStyle
	{
		/// <summary>
		/// Drawing variants for a dot plot.
		/// </summary>
		dpStandard,dpTextured,dpLines
	}



	


}
