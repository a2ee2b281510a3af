using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Borland.Delphi;

using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single.Units;

namespace Zalveria.Signal.Single
{
	[TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class TBiAnalyzer : MarshalByRefObject, IDisposable
	{
		internal TSpectrumAnalyzer Spectrum;
		internal float FFrequency;
		internal bool FSingleLinesOnly;
		internal TBiAnalysis FTransform;
		internal TMtx FBispectrumB;
		internal TMtx FBispectrum;
		internal TMtx FBispectrumRatio;
		internal TVec FLines;
		internal bool FRecursive;
		internal TBicoherenceType FBicoherenceType;
		protected internal bool Disposed_;

		[Browsable(true), DefaultValue(0.0), Category("Behavior"), Description("Specifies the frequency of bispectral line from the Bispectrum matrix, that should be copied to the Onwer (TSpectrumAnalyzer).")]
		public float Frequency
		{
			get
			{
				float Result = FFrequency;
				return Result;
			}

			set
			{
				SetFrequency(value);
			}
		}

		[Browsable(true), DefaultValue(false), Category("Behavior"), Description("If True, only preselected frequencies defined with Lines property will be calculated in the bispectral matrix.")]
		public bool SingleLinesOnly
		{
			get
			{
				bool Result = FSingleLinesOnly;
				return Result;
			}

			set
			{
				SetSingleLinesOnly(value);
			}
		}

		[Browsable(true), DefaultValue(TBiAnalysis.hoBicoherence), Category("Behavior"), Description("Define which transform will be copied to the Bispectrum property when you call the Update method.")]
		public TBiAnalysis Transform
		{
			get
			{
				TBiAnalysis Result = FTransform;
				return Result;
			}

			set
			{
				SetTransform(value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public TMtx Bispectrum
		{
			get
			{
				TMtx Result = FBispectrum;
				return Result;
			}

			set
			{
				SetBispectrum(value);
			}
		}

		[Browsable(true), DefaultValue(true), Category("Behavior"), Description("If True, bicoherence or bispectrum will be calculated on every call to TBispectrumAnalyzer.Update.")]
		public bool Recursive
		{
			get
			{
				bool Result = FRecursive;
				return Result;
			}

			set
			{
				SetRecursive(value);
			}
		}

		[Browsable(true), DefaultValue(TBicoherenceType.bctModified), Category("Behavior"), Description("Defines how the bicoherence will be computed.")]
		public TBicoherenceType BicoherenceType
		{
			get
			{
				TBicoherenceType Result = FBicoherenceType;
				return Result;
			}

			set
			{
				SetBicoherenceType(value);
			}
		}

		[Browsable(true), Category("Behavior"), Description("Holds a real vector of frequencies, that should be calculated in the bispectral matrix.")]
		public TVec Lines
		{
			get
			{
				TVec Result = FLines;
				return Result;
			}

			set
			{
				SetLines(value);
			}
		}

		internal void SetFrequency(float Value)
		{
			if (FFrequency != Value && Value >= 0.0)
			{
				// Clamps the line to the Nyquist frequency, Length/2 bins times HzRes. For
				// example, with Length 1024 and HzRes 0.5 the limit is 256 Hz. Negative values and
				// unchanged values are ignored, so the field keeps its previous value.
				FFrequency = Math387.Min((float)((double)(Spectrum.Length / 2) * (double)Spectrum.HzRes), Value);
			}
		}

		internal void SetBispectrum(TMtx Value)
		{
		}

		internal void SetTransform(TBiAnalysis Value)
		{
			FTransform = Value;
		}

		internal void SetLines(TVec Value)
		{
			if (Value != null && !object.Equals(Value, FLines))
			{
				FLines.Assign(Value);
			}
		}

		internal void SetSingleLinesOnly(bool Value)
		{
			if (Value != FSingleLinesOnly)
			{
				FSingleLinesOnly = Value;
				Spectrum.Stats.Averaged = 0U;
			}
		}

		internal void SetRecursive(bool Value)
		{
			if (FRecursive != Value)
			{
				FRecursive = Value;
				Spectrum.ResetAveraging();
			}
		}

		internal void SetBicoherenceType(TBicoherenceType Value)
		{
			FBicoherenceType = Value;
		}

		/// <summary> 
		/// Fills the matrix A with the decoded bispectral or bicoherence line for every
		/// frequency of the spectrum, one row per frequency.
		/// </summary>
		/// <param name="A">Matrix receiving the decoded rows.</param>
		/// <param name="FlipVertical">If True, the rows are stored in reverse order.</param>
		public void GetFullSpectrum(TMtx A, [DefaultParameterValue(false)] bool FlipVertical)
		{
			TVec Row;

			MtxVec.CreateIt(out Row);
			try
			{
				// One row for each frequency bin up to Nyquist. Every row has the full spectrum
				// length, which is what the decode routines return.
				A.Size(Spectrum.Length / 2, Spectrum.Length);
				// The loop drives the decoding through the Frequency property, so the caller's
				// frequency is restored afterwards. The restore is skipped if a decode throws.
				float Old = Frequency;
				for (int k = 0,loopTo = A.Rows - 1; k <= loopTo; k++)
				{
					Frequency = k * Spectrum.HzRes;
					if (this.SingleLinesOnly == false)
					{
						this.DecodeBispectrumMatrix(Row);
					}
					else
					{
						this.DecodeSingleLineMatrix(Row);
					}
					if (FlipVertical)
					{
						A.SetRow(Row, A.Rows - k - 1);
					}
					else
					{
						A.SetRow(Row, k);
					}
				}
				Frequency = Old;
			}
			finally
			{
				MtxVec.FreeIt(ref Row);
			}
		}

		/// <summary> 
		/// Removes bicoherence matrix and ratio from memory.
		/// </summary>
		public void FreeUpMemory()
		{
			FBispectrumB.Size(0, 0);
			FBispectrumRatio.Size(0, 0);
		}

		/// <summary> 
		/// Returns bispectral or bicoherence interpretation of bispectrum for the current
		/// frequency. This array can be used to trace the bispectrum at specific frequency.
		/// </summary>
		/// <param name="Row">Vector of bispectrum or bicoherence values.
		/// </param>
		/// <remarks>
		/// The Frequency field/property must be set to a desired value first.
		/// The DecodeBispectrumMatrix routine returns skewed matrix that is physically often more intuitive.
		/// </remarks>
		/// <seealso cref="GetFullSpectrum" />
		public void DecodeBispectrumMatrix(TVec Row)
		{
			// The frequency is rounded to the nearest bin. For example, 10.3 Hz at 0.5 Hz
			// resolution gives bin 21.
			long Bin = (long)System.Math.Round(Frequency / this.Spectrum.HzRes);
			int Rows = Bispectrum.Rows;
			int Cols = Bispectrum.Cols;

			Row.Size(Spectrum.Length, false);

			// A bin outside the bispectrum's columns (Nyquist and above), or an empty bispectrum,
			// returns an all-zero row of spectrum length instead of indexing the matrix.
			if (Math387.CheckRange(0, (int)Bin, Cols - 1) == false || Rows * Cols == 0)
			{
				Row.SetZero();
				return;
			}

			// The row is assembled from four pieces: zeros below the bin, the column of the
			// bispectrum at the bin, a diagonal running from the first row onwards, and trailing
			// zeros. Together they give the skewed layout of the line.
			for (int k = 0,loopTo = (int)Bin - 1; k <= loopTo; k++)
			{
				Row[k] = 0.0f;
			}

			for (int k = (int)Bin,loopTo1 = Rows - 1; k <= loopTo1; k++)
			{
				Row[k] = Bispectrum[k, (int)Bin];
			}

			// Reads along a diagonal, with the column offset by Bin+1 from the row, so the second
			// half of the row continues the line past the last matrix row.
			for (int k = Rows,loopTo2 = 2 * Cols - (int)Bin - 1; k <= loopTo2; k++)
			{
				Row[k] = Bispectrum[k - Rows, k - Rows + 1 + (int)Bin];
			}

			for (int k = 2 * Cols - (int)Bin,loopTo3 = 2 * Cols - 1; k <= loopTo3; k++)
			{
				Row[k] = 0.0f;
			}
		}

		/// <summary> 
		/// Returns bispectral or bicoherence interpretation of bispectrum for the current
		/// frequency. This array can be used to trace the bispectrum at specific frequency.
		/// </summary>
		/// <param name="Row">Vector of bispectrum or bicoherence values.
		/// </param>
		/// <remarks>
		/// The Frequency field/property must be set to a desired value first.
		/// The DecodeBispectrumMatrix routine returns skewed matrix that is physically often more intuitive.
		/// </remarks>
		/// <seealso cref="GetFullSpectrum" />
		public void DecodeSingleLineMatrix(TVec Row)
		{
			int Index;
			int Sample;

			Row.Size(Bispectrum.Cols);
			// Lines must not be empty, because the nearest line is indexed directly. The matrix
			// row used is the index of that line, not the frequency bin.
			Index = SignalUtils.FindNearest(Lines, Frequency);
			Sample = (int)System.Math.Round(Lines[Index] / this.Spectrum.HzRes);

			// The decoded row is only filled when the requested frequency lies within one
			// frequency step of a stored line. Otherwise the row is all zeros.
			if (Math387.CheckRange(0.0f, (float)System.Math.Abs(Lines[Index] - Frequency), Spectrum.HzRes))
			{
				Row.SetZero(0, Sample);
				// The middle Cols-2*Sample values are copied, and Sample values at each edge are
				// zeroed. This mirrors the symmetric band that BiSpectrum fills for that line.
				Row.GetRow(Bispectrum, Index, Sample, Sample, Bispectrum.Cols - 2 * Sample);
				Row.SetZero(Bispectrum.Cols - Sample, Sample);
			}
			else
			{
				Row.SetZero();
			}
		}

		/// <summary> 
		/// Creates bispectral estimates from the computed frequency spectrum.
		/// </summary>
		/// <remarks>The bispectrum analysis must be performed by the TSpectrumAnalyzer.Update routine.
		/// This routine does not return any other value besides potential exceptions. The resulting
		/// bispectral data will be then accessible through the Bispectrum property.
		/// </remarks>
		public void Update()
		{
			switch (Transform)
			{
				case TBiAnalysis.hoBicoherence:
					TMtx D = FBispectrumRatio;
					if (BicoherenceType == TBicoherenceType.bctDefault)
					{
						TVec B, N;

						MtxVec.CreateIt(out B, out N);
						try
						{
							// For the default bicoherence, B holds the averaged power spectra
							// stored in the ratio matrix. The normalising denominator is built in
							// D, so the running average in the ratio matrix is kept.
							B.Copy(FBispectrumRatio);

							if (Recursive == false)
							{
								switch (this.Spectrum.Stats.Averaging)
								{
									case TAveraging.avLinearInf: case TAveraging.avLinear:
										{
											// With linear averaging the stored values are sums,
											// not means. Scaling by (1/Averaged)^(2/3) brings the
											// triple-product denominator to mean scale. For
											// example, 8 averages give a factor of 0.25.
											B.Scale(Math387.Power((float)(1.0 / this.Spectrum.Stats.Averaged), (float)(2.0 / 3.0)));
											break;
										}
								}
							}

							// D matches the bispectrum so that the element-wise division below
							// lines up.
							MtxVec.CreateIt(out D);
							D.Size(FBispectrumB.Rows, FBispectrumB.Cols, false, false);

							if (SingleLinesOnly)
							{
								for (int k = 0,loopTo = Lines.Length - 1; k <= loopTo; k++)
								{
									N.SetSubRange(D, k * D.Cols, D.Cols);
									// The line index is clamped to the last bin below Nyquist, so
									// a line above the band reuses the top bin.
									int Index = (int)System.Math.Round((double)Math387.Min((int)System.Math.Round(Lines[k] / this.Spectrum.HzRes), Spectrum.Length / 2 - 1));
									SignalUtils.BiSpectrum(N, B, Index, true);
								}
							}
							else
							{
								for (int k = 0,loopTo1 = Spectrum.Length / 2; k <= loopTo1; k++)
								{
									N.SetSubRange(D, k * D.Cols, D.Cols);
									SignalUtils.BiSpectrumVert(N, B, k, true);
								}
							}
						}
						finally
						{
							MtxVec.FreeIt(ref B, ref N);
						}
					}

					if (Recursive == false)
					{
						switch (this.Spectrum.Stats.Averaging)
						{
							case TAveraging.avLinearInf: case TAveraging.avLinear:
								{
									// The square root of 1/Averaged is applied because
									// PowerSpectrum squares the magnitude. The result is the
									// squared mean, matching the scaled denominator.
									FBispectrumB.Scale((float)System.Math.Sqrt(1.0 / this.Spectrum.Stats.Averaged));
									break;
								}
						}
					}

					// Bicoherence is |B|^2 divided by the normalising matrix. Both must have the
					// same shape, or the division fails.
					Bispectrum.PowerSpectrum(FBispectrumB);
					Bispectrum.Divide(D);
					if (D != FBispectrumRatio) MtxVec.FreeIt(ref D);

					break;

				case TBiAnalysis.hoBispectrum:
					if (Recursive == false)
					{
						switch (this.Spectrum.Stats.Averaging)
						{
							case TAveraging.avLinearInf: case TAveraging.avLinear:
								{
									FBispectrumB.Scale((float)(1.0 / this.Spectrum.Stats.Averaged));
									break;
								}
						}
					}

					Bispectrum.Abs(FBispectrumB);
					// The cube root brings the third-order magnitude back to the units of the
					// amplitude spectrum.
					Bispectrum.Cbrt();
					break;
			}

			// In non-recursive mode the accumulated sums are released after the single final
			// evaluation. Calling Update again without new averaging finds empty matrices.
			if (Recursive == false)
			{
				FreeUpMemory();
			}
		}

		public void DecodeBiAnalysis()
		{
			if (SingleLinesOnly)
			{
				// The decoded line overwrites the owner's amplitude spectrum, so the peaks and
				// bands that follow operate on the bispectral line.
				DecodeSingleLineMatrix(Spectrum.Amplt);
			}
			else
			{
				DecodeBispectrumMatrix(Spectrum.Amplt);
			}
		}

		public TBiAnalyzer(TSpectrumAnalyzer AOwner) : base()
		{
			Spectrum = AOwner;
			FBispectrum = new TMtx();
			FBispectrumRatio = new TMtx();
			FBispectrumB = new TMtx();
			// The accumulated bispectrum is complex, because averaging must keep the phase to
			// measure coupling. The ratio matrix stays real.
			FBispectrumB.Complex = true;
			FLines = new TVec();
			FRecursive = true;
			FBicoherenceType = TBicoherenceType.bctModified;
		}

		/// <summary> 
		/// Frees the resources, such as matrices, allocated for the TBispectrumAnalyzer.
		/// </summary>
		public virtual void Dispose()
		{
			if (Disposed_ == false)
			{
				TObjectHelper.Free(FBispectrumB);
				TObjectHelper.Free(FBispectrum);
				TObjectHelper.Free(FBispectrumRatio);
				TObjectHelper.Free(FLines);
				Disposed_ = true;
			}
		}
	}

	[TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	[Designer("Zalveria.Signal.BiSpectrumAnalyzerEditor,Zalveria")]
	[System.Drawing.ToolboxBitmap(typeof(TBiSpectrumAnalyzer), "TBiSpectrumAnalyzer.bmp")]
	[DesignerCategory("Component")]
	public partial class TBiSpectrumAnalyzer : TSpectrumAnalyzer
	{
		internal TBiAnalyzer FBiAnalyzer;
		internal TNotifyVecEvent FOnGetSpectrum;
		internal TNotifyEvent FOnUpdateSpectrum;

		/// <summary>
		/// Parameters required by the higher order spectral analysis.
		/// </summary>
		[Browsable(true), Category("Behavior"), Description("Parameters required by the higher order spectral analysis."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TBiAnalyzer BiAnalyzer
		{
			get
			{
				TBiAnalyzer Result = FBiAnalyzer;
				return Result;
			}

			set
			{
				SetHigherOrder(value);
			}
		}

		/// <summary>
		/// Assign the event returning the custom computed frequency spectrum to be used for computation of third order spectrum (bispectrum).
		/// </summary>
		[Category("Behavior"), Description("Assign the event returning the custom computed frequency spectrum to be used for computation of third order spectrum (bispectrum).")]
		public event TNotifyVecEvent OnGetSpectrum
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnGetSpectrum(value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (FOnGetSpectrum == value)
				{
					set_OnGetSpectrum(null);
				}
			}
		}

		/// <summary>
		/// Called from the UpdateSpectrum routine. The event is called after the spectrum data is updated and before the chart is updated.
		/// </summary>
		[Category("Behavior"), Description("Called from the UpdateSpectrum routine. The event is called after the spectrum data is updated and before the chart is updated.")]
		public event TNotifyEvent OnUpdateSpectrum
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnUpdateSpectrum(value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (FOnUpdateSpectrum == value)
				{
					set_OnUpdateSpectrum(null);
				}
			}
		}

		internal void SetHigherOrder(TBiAnalyzer Value)
		{
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyVecEvent get_OnGetSpectrum()
		{
			TNotifyVecEvent Result = FOnGetSpectrum;
			return Result;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetSpectrum(TNotifyVecEvent Value)
		{
			SetOnGetSpectrum(Value);
		}

		internal void SetOnGetSpectrum(TNotifyVecEvent Value)
		{
			FOnGetSpectrum = Value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnUpdateSpectrum()
		{
			TNotifyEvent Result = FOnUpdateSpectrum;
			return Result;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnUpdateSpectrum(TNotifyEvent Value)
		{
			SetOnUpdateSpectrum(Value);
		}

		internal void SetOnUpdateSpectrum(TNotifyEvent Value)
		{
			FOnUpdateSpectrum = Value;
		}

		public override string EditorClass()
		{
			string Result = "TBispectrumAnaForm";
			return Result;
		}

		/// <summary> 
		/// Computes the frequency spectrum and accumulates the bispectral estimates.
		/// </summary>
		/// <remarks>
		/// Currently, only the FFT spectral method is supported when generating a bispectrum, so the
		/// Update routine itself sets that method regardless of the current setting.
		/// </remarks>
		protected override TPipeState InternalUpdate()
		{
			TBiAnalyzer B;
			int UpperBound;
			int J;
			var Result = TPipeState.pipeOK;

			if (FInishedAveraging)
			{
				BrowseBispectrum();
			}
			else
			{
				Result = TPipeState.pipeOK;

				// When linear averaging has reached its count, no new frame is accumulated. The
				// stored result is only shown again, in recursive mode.
				if (Stats.Averaging == TAveraging.avLinear && Stats.Averaged >= Stats.Averages)
				{
					if (BiAnalyzer.Recursive)
					{
						BrowseBispectrum();
					}
				}
				else
				{
					TVec A, X, Y;

					MtxVec.CreateIt(out A, out X, out Y);
					TMtx X1, Y1;
					MtxVec.CreateIt(out X1, out Y1);

					try
					{
						// Bispectral estimates require an FFT spectrum, so the method is forced on
						// every pass whatever the user chose.
						Method = TSpectrumMethod.smFFT;

						if (FOnGetSpectrum != null)
						{
							get_OnGetSpectrum()(this, A);
						}
						else
						{
							ApplySpectrumMethod(Input.Length, A);
						}

						// Truncates to an even length so that Length/2 is exact for the half-plane
						// sizes below.
						A.Resize((A.Length / 2) * 2, false);

						Length = A.Length;
						UpperBound = Length / 2;

						FSpectrumType = TSpectrumType.spAmplt;

						if (BiAnalyzer.SingleLinesOnly == false)
						{
							if (BiAnalyzer.BicoherenceType == TBicoherenceType.bctModified)
							{
								// The full plane is stored as UpperBound+1 rows of UpperBound
								// columns, one row for each first frequency including Nyquist. For
								// example, Length 512 gives 257 by 256.
								X1.Size(UpperBound + 1, UpperBound, true, false);
								Y1.Size(UpperBound + 1, UpperBound, false, false);

								for (int k = 0,loopTo = UpperBound; k <= loopTo; k++)
								{
									X.SetSubRange(X1, k * X1.Cols, X1.Cols);
									Y.SetSubRange(Y1, k * Y1.Cols, Y1.Cols);
									SignalUtils.BiSpectrumVert(X, A, k, true);
									Y.PowerSpectrum(X);
								}
							}
							else
							{
								X1.Size(UpperBound + 1, UpperBound, true, false);
								// The standard bicoherence needs only one power spectrum for each
								// frame, not one for each row, so the ratio matrix is a single
								// row.
								Y1.Size(1, Length, false, false);

								for (int k = 0,loopTo1 = UpperBound; k <= loopTo1; k++)
								{
									X.SetSubRange(X1, k * X1.Cols, X1.Cols);
									SignalUtils.BiSpectrumVert(X, A, k, true);
								}

								Y.SetSubRange(Y1);
								Y.PowerSpectrum(A);
							}
						}
						else
						{
							if (BiAnalyzer.BicoherenceType == TBicoherenceType.bctModified)
							{
								J = BiAnalyzer.Lines.Length;
								X1.Size(J, Length, true, false);
								Y1.Size(J, Length, false, false);

								for (int k = 0,loopTo2 = J - 1; k <= loopTo2; k++)
								{
									X.SetSubRange(X1, k * X1.Cols, X1.Cols);
									Y.SetSubRange(Y1, k * Y1.Cols, Y1.Cols);
									// The same clamp to the last bin below Nyquist as in
									// TBiAnalyzer.Update, so that accumulation and normalisation
									// use identical bins.
									UpperBound = (int)System.Math.Round((double)Math387.Min((int)System.Math.Round(BiAnalyzer.Lines[k] / this.HzRes), A.Length / 2 - 1));
									SignalUtils.BiSpectrum(X, A, UpperBound, true);
									Y.PowerSpectrum(X);
								}
							}
							else
							{
								J = BiAnalyzer.Lines.Length;
								X1.Size(J, Length, true, false);
								Y1.Size(1, Length, false, false);

								for (int k = 0,loopTo3 = J - 1; k <= loopTo3; k++)
								{
									X.SetSubRange(X1, k * X1.Cols, X1.Cols);
									UpperBound = (int)System.Math.Round((double)Math387.Min((int)System.Math.Round(BiAnalyzer.Lines[k] / this.HzRes), A.Length / 2 - 1));
									SignalUtils.BiSpectrum(X, A, UpperBound, true);
								}

								Y.SetSubRange(Y1);
								Y.PowerSpectrum(A);
							}
						}

						B = BiAnalyzer;
						// A change in plane size, from a new FFT length, Lines count or mode,
						// invalidates the accumulated sums, so averaging restarts from zero.
						if (B.FBispectrumB.Cols != X1.Cols || B.FBispectrumB.Rows != X1.Rows || B.FBispectrumRatio.Cols != Y1.Cols || B.FBispectrumRatio.Rows != Y1.Rows)
						{
							Stats.Averaged = 0U;
						}

						if (Stats.Averaging == TAveraging.avLinearInf || Stats.Averaging == TAveraging.avLinear)
						{
							// Linear averaging weights the new frame as the (n+1)-th sample.
							// Exponential averaging uses the fixed decay length instead.
							J = (int)Stats.Averaged + 1;
						}
						else
						{
							J = Stats.ExpDecay;
						}

						switch (Stats.Averaging)
						{
							case TAveraging.avLinearInf: case TAveraging.avLinear: case TAveraging.avExponentInf:
								{
									if (B.Recursive)
									{
										SignalUtils.RunningAverage(B.FBispectrumB, X1, (int)Stats.Averaged, J);
										SignalUtils.RunningAverage(B.FBispectrumRatio, Y1, (int)Stats.Averaged, J);
									}
									else
									{
										// The first frame replaces the old contents instead of
										// being added to them, so stale sums from an earlier run
										// never leak in.
										if (Stats.Averaged <= 0U)
										{
											B.FBispectrumB.Copy(X1);
										}
										else
										{
											B.FBispectrumB.Add(X1);
										}

										if (Stats.Averaged <= 0U)
										{
											B.FBispectrumRatio.Copy(Y1);
										}
										else
										{
											B.FBispectrumRatio.Add(Y1);
										}
									}

									// The counter wraps to zero instead of overflowing, which
									// restarts the running average.
									if (Stats.Averaged == uint.MaxValue)
									{
										Stats.Averaged = 0U;
									}
									else
									{
										Stats.Averaged = Stats.Averaged + 1U;
									}

									break;
								}

							default:
								{
									// Any other averaging mode keeps only the latest frame.
									Stats.Averaged = 0U;
									B.FBispectrumB.Copy(X1);
									B.FBispectrumRatio.Copy(Y1);
									break;
								}
						}

						if (BiAnalyzer.Recursive)
						{
							BiAnalyzer.Update();
							BrowseBispectrum();
						}
					}
					finally
					{
						MtxVec.FreeIt(ref A, ref X, ref Y);
						MtxVec.FreeIt(ref X1, ref Y1);
					}
				}
			}
			return Result;
		}

		protected void BrowseBispectrum()
		{
			BiAnalyzer.DecodeBiAnalysis();
			FPeaks.NormalizedFreq.DefaultFS = SamplingFrequency;
			FPeaks.NormalizedFreq.DefaultHzRes = HzRes;
			FDescriptor.Assign(this);

			if (FOnPeaksUpdate != null)
			{
				get_OnPeaksUpdate()(this);
			}
			else
			{
				Peaks.Update();
			}

			if (FOnBandsUpdate != null)
			{
				get_OnBandsUpdate()(this);
			}
			else
			{
				Bands.Update();
			}
			MinMax();
		}

		/// <summary> 
		/// Finishes the averaging, decodes the current bispectral line into the spectrum,
		/// updates peaks and bands and notifies the listeners.
		/// </summary>
		/// <seealso cref="TPipeState">TPipeState for possible return values of the PipeState</seealso>
		public void UpdateSpectrum()
		{
			// Setting FInishedAveraging makes later InternalUpdate calls only re-display the
			// result without accumulating.
			FInishedAveraging = true;
			BrowseBispectrum();

			if (get_OnUpdateSpectrum() != null)
			{
				get_OnUpdateSpectrum()(this);
			}
			UpdateNotify();
		}

		/// <summary> 
		/// Performs spectral analysis.
		/// </summary>
		/// <returns>See PipeState for possible values.</returns>
		/// <remarks>See UpdateSpectrum for more information.</remarks>
		/// <seealso cref="UpdateSpectrum" />
		public override TPipeState Update()
		{
			bool Old = true;

			TPipeState Result;
			// In non-recursive mode, notifications are suspended during the update because nothing
			// is displayed until the averaging is finished. The previous suspend state is restored
			// even on exceptions.
			if (BiAnalyzer.Recursive == false)
			{
				try
				{
					Old = SuspendNotifyUpdate;
					SuspendNotifyUpdate = true;
					Result = base.Update();
				}
				finally
				{
					SuspendNotifyUpdate = Old;
				}
			}
			else
			{
				Result = base.Update();
			}
			return Result;
		}

		/// <summary> 
		/// Creates the TBiSpectrumAnalyzer that provides with the bispectral evaluation data.
		/// </summary>
		/// <remarks>
		/// Currently, only the FFT spectral method is supported when generating a bispectrum.
		/// </remarks>
		public TBiSpectrumAnalyzer(Component AOwner) : base(AOwner)
		{
			FBiAnalyzer = new TBiAnalyzer(this);
			// Bispectral averaging defaults to unbounded linear averaging.
			Stats.Averaging = TAveraging.avLinearInf;
		}

		/// <summary> 
		/// Frees the resources, such as matrices, allocated for the TBispectrumAnalyzer.
		/// </summary>
		public override void Destroy()
		{
			if (Disposed_ == false)
			{
				TObjectHelper.Free(FBiAnalyzer);
				base.Destroy();
				Disposed_ = true;
			}
		}

		public TBiSpectrumAnalyzer() : this((Component)null)
		{
			Site = null;
		}

		public TBiSpectrumAnalyzer(IContainer Container) : this()
		{
			Container.Add(this);
		}
	}

	[TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class TCrossAnalysisSet : MarshalByRefObject
	{
		internal bool FTransferFunction;
		internal bool FCoherence;

		/// <summary>
		/// If true, then the system transfer function will be evaluated.
		/// </summary>
		[Browsable(true), DefaultValue(true), Category("Behavior"), Description("If true, then the system transfer function will be evaluated.")]
		public bool TransferFunction
		{
			get
			{
				bool Result = FTransferFunction;
				return Result;
			}

			set
			{
				setTransferFunction(value);
			}
		}

		/// <summary>
		/// If true Coherence will be evaluated, otherwise not.
		/// </summary>
		[Browsable(true), DefaultValue(true), Category("Behavior"), Description("If true Coherence will be evaluated, otherwise not.")]
		public bool Coherence
		{
			get
			{
				bool Result = FCoherence;
				return Result;
			}

			set
			{
				setCoherence(value);
			}
		}

		internal void setCoherence(bool Value)
		{
			FCoherence = Value;
		}

		internal void setTransferFunction(bool Value)
		{
			FTransferFunction = Value;
		}
	}
}
