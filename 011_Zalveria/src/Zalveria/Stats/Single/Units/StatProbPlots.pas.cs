namespace Zalveria.Stats.Single.Units {
	public sealed class StatProbPlots {
		/// <summary>
		/// Forces the type initializers of the units this code calls to run before
		/// InitializeStatics, so their statics are ready before any plot routine runs.
		/// </summary>
		static StatProbPlots() {
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StatProbPlots).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.MtxVec).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.Math387).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Statistics).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.Probabilities).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.MtxVecBase).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.AbstractMtxVec).TypeHandle);
			InitializeStatics();
		}
		/// <summary>
		/// Writes sqrt(p*(1-p)/n) for each probability p into stderrs, with n = p.Length. For n = 4
		/// and p = 0.125: 0.125*0.875/4 = 0.02734, and its square root is 0.1654. stderrs is sized
		/// by the Sign call and p is left unchanged.
		/// </summary>
		internal static void BaseStdErr(Zalveria.Math.Single.TVec p, Zalveria.Math.Single.TVec stderrs) {
			int len;
			len = ((Zalveria.Math.Single.TMtxVecBase)p).Length;
			((Zalveria.Math.Single.TMtxVec)stderrs).Sign((Zalveria.Math.Single.TMtxVec)p);
			((Zalveria.Math.Single.TDenseMtxVec)stderrs).Add(1f);
			((Zalveria.Math.Single.TDenseMtxVec)stderrs).Mul((Zalveria.Math.Single.TMtxVec)p);
			((Zalveria.Math.Single.TMtxVec)stderrs).Mul((float)(1.0 / len));
			((Zalveria.Math.Single.TMtxVec)stderrs).Sqrt();
		}
		/// <summary>
		/// Compute a QQ-plot of the specified data against a normal distribution.
		/// The QQ-plot is a graph of the ordered date XDrawVec against the quantile points of the 
		/// standard normal distribution YDrawVec. Each point (v(i), q(i)) of the QQ-plot is the 
		/// location of the ith order statistic v(i) and the ith quantile point q(i).
		/// The QQ-plot tends to be a straight line with slope sigma and intercpet mu if the data is 
		/// distributed normally.	
		/// </summary><param name="Data">
		/// input data
		///	 </param><param name="XDrawVec">
		/// QQ-plot abscissa
		///	 </param><param name="YDrawVec">
		/// QQ-plot ordinate
		///	 </param><param name="MinX">
		/// QQ-plot minimun abscissa
		///	 </param><param name="MaxX">
		/// QQ-plot maximun abscissa
		///	 </param><param name="MinY">
		/// QQ-plot minimun ordinate
		///	 </param><param name="MaxY">
		/// QQ-plot maximun ordinate
		///	 </param><param name="StdErrs">
		/// normal differemce approx. of abscissa
		///	 </param><param name="DataSorted">
		/// if true Data is expected to be sorted in ascending order
		/// </param>
		/// <seealso cref="Unit_StatQQPlot.pas.htm"/>
		public static void StatNormalPlot(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec XDrawVec, Zalveria.Math.Single.TVec YDrawVec, out float MinX, out float MaxX, out float MinY, out float MaxY, [System.Runtime.InteropServices.DefaultParameterValue(null)] Zalveria.Math.Single.TVec StdErrs, [System.Runtime.InteropServices.DefaultParameterValue(true)] bool DataSorted) {
			// These checks run before the try block, so their messages do not get the
			// "StatNormalPlot : " prefix added by the catch.
			if (((Zalveria.Math.Single.TMtxVec)Data).Complex) {
				Zalveria.Math.Single.Units.Math387.ERaise("StatNormalPlot: (Data.Complex)");
			}
			if (((Zalveria.Math.Single.TMtxVecBase)Data).Length < 1) {
				Zalveria.Math.Single.Units.Math387.ERaise("StatNormalPlot: Data.Length < 1");
			}
			// Out parameters must be assigned before the try block. If a later step throws, the
			// caller sees zeros.
			MinX = 0f;
			MaxX = 0f;
			MinY = 0f;
			MaxY = 0f;
			try {
				var slope = default(float);
				var len = default(int);
				var xQ1 = default(float);
				var xQ3 = default(float);
				Zalveria.Math.Single.TVec probs;
				var yQ1 = default(float);
				var yQ3 = default(float);
				var step = default(float);
				var xMid = default(float);
				var yMid = default(float);
				Zalveria.Math.Single.Units.MtxVec.CreateIt(out probs);
				try {
					len = ((Zalveria.Math.Single.TMtxVecBase)Data).Length;
					// The step is 1/n. For n = 4 it is 0.25.
					step = (float)(1.0 / len);
					((Zalveria.Math.Single.TMtxVec)XDrawVec).Copy((Zalveria.Math.Single.TMtxVec)Data);
					((Zalveria.Math.Single.TMtxVec)YDrawVec).Size((Zalveria.Math.Single.TMtxVecBase)XDrawVec);
					// When DataSorted is true, the caller must pass ascending data. MinX, MaxX and
					// the quartiles below rely on that order.
					if (!DataSorted) {
						XDrawVec.SortAscend();
					}
					// After the sort, the first and last elements are the extremes. Data.Length >=
					// 1 keeps index len-1 valid.
					MinX = ((Zalveria.Math.Single.TMtxVec)XDrawVec).Values[0];
					MaxX = ((Zalveria.Math.Single.TMtxVec)XDrawVec).Values[len - 1];
					xQ1 = Statistics.Percentile(XDrawVec, 0.25f, TPercentileMethod.pctMethodNMinus);
					xQ3 = Statistics.Percentile(XDrawVec, 0.75f, TPercentileMethod.pctMethodNMinus);
					((Zalveria.Math.Single.TMtxVec)probs).Size((Zalveria.Math.Single.TMtxVecBase)XDrawVec);
					// Plotting positions are (i+0.5)/n. For n = 4 they are 0.125, 0.375, 0.625 and
					// 0.875. This keeps 0 and 1 out, where the inverse normal CDF is infinite.
					probs.Ramp((float)(0.5 * step), step);
					// The base errors must be taken from the plotting positions now, because probs
					// is overwritten as scratch below.
					if (StdErrs != null) {
						BaseStdErr(probs, StdErrs);
					}
					// YDrawVec receives the standard normal quantiles of the ascending positions,
					// so it is also ascending and lines up with the sorted data.
					Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((Zalveria.Math.Single.TDenseMtxVec)probs, 0.0f, 1.0f, (Zalveria.Math.Single.TDenseMtxVec)YDrawVec);
					yQ1 = Statistics.Percentile(YDrawVec, 0.25f, TPercentileMethod.pctMethodNMinus);
					yQ3 = Statistics.Percentile(YDrawVec, 0.75f, TPercentileMethod.pctMethodNMinus);
					// The reference line passes through the quartile points of both axes. Equal x
					// quartiles, such as many tied values, make the divisor zero.
					slope = (float)((yQ3 - yQ1) / (xQ3 - xQ1));
					xMid = (float)((xQ1 + xQ3) * 0.5f);
					yMid = (float)((yQ1 + yQ3) * 0.5f);
					// The line ends are evaluated at the smallest and largest data values, so the
					// line spans the whole plot.
					MinY = (float)(yMid + slope * (MinX - xMid));
					MaxY = (float)(yMid + slope * (MaxX - xMid));
					// probs is reused here as scratch to build a factor per point from YDrawVec.
					// The base errors are then divided by the line slope and scaled by that factor.
					if (StdErrs != null) {
						((Zalveria.Math.Single.TMtxVec)probs).Sqr((Zalveria.Math.Single.TMtxVec)YDrawVec);
						((Zalveria.Math.Single.TMtxVec)probs).Mul(-0.5f);
						((Zalveria.Math.Single.TMtxVec)probs).Exp();
						((Zalveria.Math.Single.TMtxVec)probs).Inv();
						((Zalveria.Math.Single.TMtxVec)probs).Mul(Zalveria.Math.Single.Units.Math387.SQRT2PI);
						((Zalveria.Math.Single.TMtxVec)StdErrs).Mul(1 / slope);
						((Zalveria.Math.Single.TDenseMtxVec)StdErrs).Mul((Zalveria.Math.Single.TMtxVec)probs);
					}
				} finally {
					// The pooled vector is returned even when a step throws.
					Zalveria.Math.Single.Units.MtxVec.FreeIt(ref probs);
				}
			} catch (System.Exception E) {
				// Any failure inside is raised again with the function name prefixed to the
				// message.
				Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = E;
				Zalveria.Math.Single.Units.Math387.ERaise("StatNormalPlot : " + (E).Message);
				Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = null;
			}
		}
		/// <summary>
		/// Compute a QQ-plot of random variable from specified data.
		/// XData and YData are used to define the quantile	locations of the distribution of the 
		/// random variable.  XData and YData should have the same length. If XData and YData are 
		/// ordered, they should be equal to the date respectively.  Example: quantiles of two sample 
		/// datasets
		///	 </summary><param name="XData">
		/// input points corresponding to abscissa of QQ-plot
		///	 </param><param name="YData">
		/// input points corresponding to ordinate of QQ-plot
		///	 </param><param name="XDrawVec">
		/// QQ-plot abscissa
		///	 </param><param name="YDrawVec">
		/// QQ-plot ordinate
		///	 </param><param name="MinX">
		/// QQ-plot minimun abscissa
		///	 </param><param name="MaxX">
		/// QQ-plot maximun abscissa
		///	 </param><param name="MinY">
		/// QQ-plot minimun ordinate
		///	 </param><param name="MaxY">
		/// QQ-plot maximun ordinate
		///	 </param><param name="XDataSorted">
		/// if true XData is expected to be sorted in ascending order
		///	 </param><param name="YDataSorted">
		/// if true YData is expected to be sorted in ascending order
		/// </param>
		/// <seealso cref="Unit_StatQQPlot.pas.htm"/>
		public static void StatQQPlot(Zalveria.Math.Single.TVec XData, Zalveria.Math.Single.TVec YData, Zalveria.Math.Single.TVec XDrawVec, Zalveria.Math.Single.TVec YDrawVec, out float MinX, out float MaxX, out float MinY, out float MaxY, [System.Runtime.InteropServices.DefaultParameterValue(true)] bool XDataSorted, [System.Runtime.InteropServices.DefaultParameterValue(true)] bool YDataSorted) {
			// Complex input is rejected before any copy is made, so the output vectors stay
			// untouched on this error.
			if (((Zalveria.Math.Single.TMtxVec)XData).Complex|| ((Zalveria.Math.Single.TMtxVec)YData).Complex) {
				Zalveria.Math.Single.Units.Math387.ERaise("StatQQPlot: (XData.Complex) or YData.Complex");
			}
			// Points are paired by rank after sorting, so both samples must have the same length.
			if (((Zalveria.Math.Single.TMtxVecBase)XData).Length != ((Zalveria.Math.Single.TMtxVecBase)YData).Length) {
				Zalveria.Math.Single.Units.Math387.ERaise("StatQQPlot: (XData.Length <> YData.Length");
			}
			if (((Zalveria.Math.Single.TMtxVecBase)XData).Length < 1) {
				Zalveria.Math.Single.Units.Math387.ERaise("StatQQPlot: XData.Length < 1");
			}
			var xQ1 = default(float);
			var xQ3 = default(float);
			var yQ1 = default(float);
			var yQ3 = default(float);
			int len;
			len = ((Zalveria.Math.Single.TMtxVecBase)XData).Length;
			((Zalveria.Math.Single.TMtxVec)XDrawVec).Copy((Zalveria.Math.Single.TMtxVec)XData);
			((Zalveria.Math.Single.TMtxVec)YDrawVec).Copy((Zalveria.Math.Single.TMtxVec)YData);
			// Each axis is sorted on its own. This pairs the ith smallest X with the ith smallest
			// Y.
			if (!XDataSorted) {
				XDrawVec.SortAscend();
			}
			if (!YDataSorted) {
				YDrawVec.SortAscend();
			}
			MinX = 0f;
			MaxX = 0f;
			MinY = 0f;
			MaxY = 0f;
			try {
				// MinX and MaxX come from the sorted X copy. MinY and MaxY are points on the
				// fitted line, not the extremes of Y.
				MinX = ((Zalveria.Math.Single.TMtxVec)XDrawVec).Values[0];
				MaxX = ((Zalveria.Math.Single.TMtxVec)XDrawVec).Values[len - 1];
				xQ1 = Statistics.Percentile(XDrawVec, 0.25f, TPercentileMethod.pctMethodNMinus);
				xQ3 = Statistics.Percentile(XDrawVec, 0.75f, TPercentileMethod.pctMethodNMinus);
				yQ1 = Statistics.Percentile(YDrawVec, 0.25f, TPercentileMethod.pctMethodNMinus);
				yQ3 = Statistics.Percentile(YDrawVec, 0.75f, TPercentileMethod.pctMethodNMinus);
				// The slope is the ratio of the Y interquartile range to the X interquartile
				// range. Equal X quartiles make the divisor zero.
				var slope = (float)((yQ3 - yQ1) / (xQ3 - xQ1));
				var xMid = (float)((xQ1 + xQ3) * 0.5f);
				var yMid = (float)((yQ1 + yQ3) * 0.5f);
				MinY = (float)(yMid + slope * (MinX - xMid));
				MaxY = (float)(yMid + slope * (MaxX - xMid));
			} catch (System.Exception E) {
				Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = E;
				Zalveria.Math.Single.Units.Math387.ERaise("StatQQPlot : " + (E).Message);
				Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = null;
			}
		}
		/// <summary>
		/// Compute a QQ-plot of specified data against a normal distribution.
		/// The QQ-plot is a graph of the ordered date XDrawVec vs the quantile points of the 
		/// standard normal distribution YDrawVec. Each point (v(i), q(i)) of the QQ-plot is the 
		/// location of the ith order statistic v(i) and the ith quantile point q(i).
		/// The QQ-plot tends to be a straight line with slope sigma and intercpet mu if the data is 
		/// distributed normally.	
		/// </summary><param name="Data">
		/// input data points
		///	 </param><param name="XDrawVec">
		/// QQ-plot abscissa
		///	 </param><param name="YDrawVec">
		/// QQ-plot ordinate
		///	 </param><param name="MinX">
		/// QQ-plot minimun abscissa
		///	 </param><param name="MaxX">
		/// QQ-plot maximun abscissa
		///	 </param><param name="MinY">
		/// QQ-plot minimun ordinate
		///	 </param><param name="MaxY">
		/// QQ-plot maximun ordinate
		///	 </param><param name="DataSorted">
		/// if true Data is expected to be sorted in ascending order
		/// </param>
		/// <seealso cref="Unit_StatQQPlot.pas.htm"/>
		public static void StatQQPlot(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec XDrawVec, Zalveria.Math.Single.TVec YDrawVec, out float MinX, out float MaxX, out float MinY, out float MaxY, [System.Runtime.InteropServices.DefaultParameterValue(true)] bool DataSorted) {
			// Builds normal quantiles as the Y sample and hands them to the two-sample overload.
			var step = default(float);
			Zalveria.Math.Single.TVec quantiles;
			Zalveria.Math.Single.TVec probs;
			Zalveria.Math.Single.Units.MtxVec.CreateIt(out quantiles, out probs);
			try {
				((Zalveria.Math.Single.TMtxVec)probs).Size((Zalveria.Math.Single.TMtxVecBase)Data);
				step = (float)(1.0 / ((Zalveria.Math.Single.TMtxVecBase)Data).Length);
				// The positions descend: 1-0.5/n down to 0.5/n. For n = 4 they are 0.875, 0.625,
				// 0.375 and 0.125. The quantiles therefore come out descending.
				probs.Ramp((float)(1.0 - 0.5 * step), -step);
				Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((Zalveria.Math.Single.TDenseMtxVec)probs, 0f, 1f, (Zalveria.Math.Single.TDenseMtxVec)quantiles);
				// YDataSorted is passed as false because the quantiles are in descending order.
				// The overload sorts them into ascending order.
				StatQQPlot(Data, quantiles, XDrawVec, YDrawVec, out MinX, out MaxX, out MinY, out MaxY, DataSorted, false);
			} finally {
				// Both pooled vectors are released even if the inner call raises.
				Zalveria.Math.Single.Units.MtxVec.FreeIt(ref quantiles, ref probs);
			}
		}
		/// <summary>
		/// Compute a QQ-plot of specified data against a weibull distribution.
		/// The QQ-plot is a graph of the ordered date XDrawVec vs the quantile points q(i)
		/// 1 - exp(-(v(i)/alhpa)^beta) of the weibull distribution where v(i) is the ith order 
		/// statistic.  Each point v(i), q(i) of the QQ-plot is the location of v(i) and the ith 
		/// quantile point q(i). This plot tends to be linear with slope 1/beta and intercpet 
		/// -Ln(alhpa)/beta if the data is distributed Weibull(alpha,beta).
		/// </summary><param name="Data">
		/// input data points
		///	 </param><param name="XDrawVec">
		/// QQ-plot abscissa
		///	 </param><param name="YDrawVec">
		/// QQ-plot ordinate
		///	 </param><param name="MinX">
		/// QQ-plot minimun abscissa
		///	 </param><param name="MaxX">
		/// QQ-plot maximun abscissa
		///	 </param><param name="MinY">
		/// QQ-plot minimun ordinate
		///	 </param><param name="MaxY">
		/// QQ-plot maximun ordinate
		///	 </param><param name="DataSorted">
		/// if true Data is expected to be sorted in ascending order
		/// </param>
		/// <seealso cref="Unit_StatQQPlot.pas.htm"/>
		public static void StatWeibullPlot(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec XDrawVec, Zalveria.Math.Single.TVec YDrawVec, out float MinX, out float MaxX, out float MinY, out float MaxY, [System.Runtime.InteropServices.DefaultParameterValue(true)] bool DataSorted) {
			// The Weibull line uses Ln of the data values, so Data must be strictly positive for
			// MinY and MaxY to be finite.
			if (((Zalveria.Math.Single.TMtxVec)Data).Complex) {
				Zalveria.Math.Single.Units.Math387.ERaise("StatWeibullPlot: (Data.Complex)");
			}
			if (((Zalveria.Math.Single.TMtxVecBase)Data).Length < 1) {
				Zalveria.Math.Single.Units.Math387.ERaise("StatWeibullPlot: Data.Length < 1");
			}
			var xQ1 = default(float);
			var yQ1 = default(float);
			int len;
			var step = default(float);
			len = ((Zalveria.Math.Single.TMtxVecBase)Data).Length;
			// The step is 1/n, the same plotting step as in the normal plot.
			step = (float)(1.0 / len);
			((Zalveria.Math.Single.TMtxVec)XDrawVec).Copy((Zalveria.Math.Single.TMtxVec)Data);
			((Zalveria.Math.Single.TMtxVec)YDrawVec).Size((Zalveria.Math.Single.TMtxVecBase)XDrawVec);
			if (!DataSorted) {
				XDrawVec.SortAscend();
			}
			MinX = 0f;
			MaxX = 0f;
			MinY = 0f;
			MaxY = 0f;
			try {
				MinX = ((Zalveria.Math.Single.TMtxVec)XDrawVec).Values[0];
				MaxX = ((Zalveria.Math.Single.TMtxVec)XDrawVec).Values[len - 1];
				xQ1 = Statistics.Percentile(XDrawVec, 0.25f, TPercentileMethod.pctMethodNMinus);
				var xQ3 = Statistics.Percentile(XDrawVec, 0.75f, TPercentileMethod.pctMethodNMinus);
				// Descending values 1-0.5/n … 0.5/n equal 1-p for ascending positions p =
				// (i+0.5)/n.
				YDrawVec.Ramp((float)(1.0 - 0.5 * step), -step);
				((Zalveria.Math.Single.TMtxVec)YDrawVec).Inv();
				((Zalveria.Math.Single.TMtxVec)YDrawVec).Ln();
				((Zalveria.Math.Single.TMtxVec)YDrawVec).Ln();
				yQ1 = Statistics.Percentile(YDrawVec, 0.25f, TPercentileMethod.pctMethodNMinus);
				var yQ3 = Statistics.Percentile(YDrawVec, 0.75f, TPercentileMethod.pctMethodNMinus);
				// The line is fitted in log x against the transformed y, through the lower
				// quartile point (ln xQ1, yQ1). Equal quartiles make the divisor zero.
				var slope = (float)((yQ3 - yQ1) / (Borland.Delphi.Units.System.Ln(xQ3) - Borland.Delphi.Units.System.Ln(xQ1)));
				// The line is anchored at (ln xQ1, yQ1). The quartile midpoint used by the other
				// plots is not used here.
				MinY = (float)(slope * (Borland.Delphi.Units.System.Ln(MinX) - Borland.Delphi.Units.System.Ln(xQ1)) + yQ1);
				MaxY = (float)(slope * (Borland.Delphi.Units.System.Ln(MaxX) - Borland.Delphi.Units.System.Ln(xQ1)) + yQ1);
			} catch (System.Exception E) {
				Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = E;
				Zalveria.Math.Single.Units.Math387.ERaise("StatWeibullPlot : " + (E).Message);
				Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = null;
			}
		}
		/// <summary>
		/// Compute a QQ plot of specified data against a exponential distribution.
		/// The QQ-plot is a graph of the ordered date XDrawVec vs the quantile points q(i)
		/// 1 - exp(-v(i)/theta) of the exponential distribution where v(i) is the ith order 
		/// statistic.  Each point v(i), q(i) of the QQ-plot is the location of v(i) and the ith 
		/// quantile point q(i). This plot tends to be linear with slope theta and intercpet 
		/// zero if the data is distributed exponential.
		/// </summary><param name="Data">
		/// input data points
		///	 </param><param name="XDrawVec">
		/// QQ-plot abscissa
		///	 </param><param name="YDrawVec">
		/// QQ-plot ordinate
		///	 </param><param name="MinX">
		/// QQ-plot minimun abscissa
		///	 </param><param name="MaxX">
		/// QQ-plot maximun abscissa
		///	 </param><param name="MinY">
		/// QQ-plot minimun ordinate
		///	 </param><param name="MaxY">
		/// QQ-plot maximun ordinate
		///	 </param><param name="DataSorted">
		/// if true Data is expected to be sorted in ascending order
		/// </param>
		/// <seealso cref="Unit_StatQQPlot.pas.htm"/>
		public static void StatExpPlot(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec XDrawVec, Zalveria.Math.Single.TVec YDrawVec, out float MinX, out float MaxX, out float MinY, out float MaxY, [System.Runtime.InteropServices.DefaultParameterValue(true)] bool DataSorted) {
			if (((Zalveria.Math.Single.TMtxVec)Data).Complex) {
				Zalveria.Math.Single.Units.Math387.ERaise("StatExpPlot: (Data.Complex)");
			}
			if (((Zalveria.Math.Single.TMtxVecBase)Data).Length < 1) {
				Zalveria.Math.Single.Units.Math387.ERaise("StatExpPlot: Data.Length < 1");
			}
			int len;
			len = ((Zalveria.Math.Single.TMtxVecBase)Data).Length;
			var xQ1 = default(float);
			var xQ3 = default(float);
			var yQ1 = default(float);
			var yQ3 = default(float);
			// The step is 1/n.
			var step = (float)(1.0 / len);
			((Zalveria.Math.Single.TMtxVec)XDrawVec).Copy((Zalveria.Math.Single.TMtxVec)Data);
			((Zalveria.Math.Single.TMtxVec)YDrawVec).Size((Zalveria.Math.Single.TMtxVecBase)XDrawVec);
			if (!DataSorted) {
				XDrawVec.SortAscend();
			}
			MinX = 0f;
			MaxX = 0f;
			MinY = 0f;
			MaxY = 0f;
			try {
				MinX = ((Zalveria.Math.Single.TMtxVec)XDrawVec).Values[0];
				MaxX = ((Zalveria.Math.Single.TMtxVec)XDrawVec).Values[len - 1];
				xQ1 = Statistics.Percentile(XDrawVec, 0.25f, TPercentileMethod.pctMethodNMinus);
				xQ3 = Statistics.Percentile(XDrawVec, 0.75f, TPercentileMethod.pctMethodNMinus);
				// Descending 1-p values are produced for ascending positions p = (i+0.5)/n.
				YDrawVec.Ramp((float)(1.0 - 0.5 * step), -step);
				((Zalveria.Math.Single.TMtxVec)YDrawVec).Ln();
				((Zalveria.Math.Single.TMtxVec)YDrawVec).Sign();
				yQ1 = Statistics.Percentile(YDrawVec, 0.25f, TPercentileMethod.pctMethodNMinus);
				yQ3 = Statistics.Percentile(YDrawVec, 0.75f, TPercentileMethod.pctMethodNMinus);
				var xMid = (float)((xQ1 + xQ3) * 0.5f);
				var yMid = (float)((yQ1 + yQ3) * 0.5f);
				// The exponential line uses linear x, through the quartile midpoint, just like the
				// normal plot.
				var slope = (float)((yQ3 - yQ1) / (xQ3 - xQ1));
				MinY = (float)(yMid + slope * (MinX - xMid));
				MaxY = (float)(yMid + slope * (MaxX - xMid));
			} catch (System.Exception E) {
				Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = E;
				Zalveria.Math.Single.Units.Math387.ERaise("StatExpPlot : " + (E).Message);
				Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = null;
			}
		}
		public static void InitializeStatics() {
		}
	}
}
