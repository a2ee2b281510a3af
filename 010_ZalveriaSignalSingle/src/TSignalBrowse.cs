/*
 * Lets a large signal file be browsed at any span by reading either raw samples or one of two peak
 * files that hold high/low pairs at 1:Increment and 1:Increment² scale. CreateBrowseFile builds
 * the peak files. It reads SR block by block, turns each block into peaks with
 * DownSampleMultiChannel and writes them through SW and SW2. The build runs as peInit, compute,
 * then peCleanUp, on ProgressThread or inline, and FUpdateInProgress is raised for its duration.
 * Cleanup reopens all three readers and fills ChannelMax and ChannelMin. SpanLevel compares
 * SpanLength with SpanLimit times Increment, and SetRecordPosition or SpanUpdate use it to pick
 * which reader fills Data.
 */
namespace Zalveria.Signal.Single 
{
  using Borland.Delphi;
  using Zalveria.Math.Single;
  using Zalveria.Math.Single.Units;
  using Zalveria.Math.Single.Controls;
  using Zalveria.Signal.Single.Units;
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [
    TUnitName("Zalveria.Signal.Single.FileSignal"), 
    ToolboxBitmap(typeof(TSignalBrowse), "TSignalBrowse.bmp"), 
    ToolboxItem(true)
  ]
  public partial class TSignalBrowse : TAnalysis 
  {
    /// <summary>
    /// Position as last passed to SetRecordPosition; GetRecordPosition reports it through TruncDiv
    /// with the signal file's ChannelCount, the same value handed to SignalFile.RecordPosition at
    /// level zero.
    /// </summary>
    internal long FRecordPosition;
    /// <summary>
    /// Downsampling factor: level one keeps one high/low pair per Increment samples, level two one
    /// pair per Increment squared samples.
    /// </summary>
    internal int FIncrement = 20;
    internal TSignalRead FSignalFile;
    internal float FSpanTime;
    internal TSignalRead FPeakFile = new TSignalRead();
    internal TSignalRead FPeakFile2 = new TSignalRead();
    /// <summary>
    /// 1024 * 20 shifted left once is 40960, matching the DefaultValue of SpanLimit; with Increment
    /// 20 raw samples are shown for spans below 819200.
    /// </summary>
    internal int FSpanLimit = ((1024 * 20) << 1);
    /// <summary>
    /// Samples per channel in the visible span, 16384 by default.
    /// </summary>
    internal int FSpanLength = 0x4000;
    internal ProgressDialog FProgressThread = new ProgressDialog();
    /// <summary>
    /// SW and SW2 write the level one and level two peak files; they exist only between peInit and
    /// peCleanUp of a build.
    /// </summary>
    internal TSignalWrite SW;
    internal TSignalWrite SW2;
    /// <summary>
    /// Same object as FSignalFile (see the constructor), so building peaks reads through the
    /// browsed file's own reader.
    /// </summary>
    internal TSignalRead SR;
    /// <summary>
    /// Scratch vectors for DownSampleMultiChannel, created at peInit and reused for every channel
    /// of every block.
    /// </summary>
    internal TVec W1;
    internal TVec W2;
    internal TVec HighW;
    internal TVec LowW;
    internal UpdateEventHandler FOnProgressUpdate;
    internal bool FThreaded = true;
    internal TVec FData = new TVec();
    internal TVec FChannelMax = new TVec();
    internal TVec FChannelMin = new TVec();
    /// <summary>
    /// Raised at peInit and lowered at peCleanUp; SetIncrement refuses changes and OpenBrowseFile
    /// waits while it is set.
    /// </summary>
    internal bool FUpdateInProgress;
    /// <summary>
    /// Empty keeps peak files beside the signal file; otherwise the path is joined to the bare file
    /// name with no separator added.
    /// </summary>
    internal string FOverviewRepositoryPath = "";

    internal void SetIncrement([In] int Value) 
    {
      // Block size and peak sampling rates are derived from Increment during a build, so changing
      // it midway would mix two scales in one file.
      if (this.UpdateInProgress) 
      {
        Math387.ERaise("Can not change Increment: SignalBrowse peak file update is in progress!");
      }
      // Values below 1 become 1, so the divisions by Increment and Increment squared never divide
      // by zero.
      this.FIncrement = Math387.Max(Value, 1);
    }

    internal void SetSpanTime([In] float Value) 
    {
      if (this.SignalFile != null) 
      {
        // Rounds to whole samples and then recomputes SpanTime from that count, so both stay
        // consistent. Example: 0.10001 s at 1000 Hz gives 100 samples and SpanTime 0.1.
        this.FSpanLength = (int) System.Math.Round((double) (Value * this.SignalFile.SamplingFrequency));
        this.FSpanTime = (float) (((double) this.FSpanLength) / ((double) this.SignalFile.SamplingFrequency));
      } else {
        // With no signal file only SpanTime is kept; SpanLength is left as it was.
        this.FSpanTime = Value;
      }
    }

    /// <summary>
    /// Builds both peak levels from one block of Src, one channel at a time. W1 and W2 are scratch
    /// vectors and are overwritten for every channel. Level one keeps the largest and smallest
    /// sample of every Increment samples; level two is taken from level one, not from Src.
    /// </summary>
    internal void DownSampleMultiChannel(TSignal Src, TSignal Dest1, TSignal Dest2, TVec HighW, TVec LowW, TVec W1, TVec W2) 
    {
      int lastChannel = Src.ChannelCount - 1;
      for (int channel = 0; channel <= lastChannel; channel++) 
      {
        // W1 receives one channel's samples, taken out of the interleaved block.
        SignalUtils.Demultiplex(Src.Data, W1, Src.ChannelCount, channel);
        // Keeps the largest and the smallest sample (a high/low pair) of each group of Increment.
        // Example: 8000 samples per channel and Increment 20 give 400 pairs, 800 values in W2.
        W2.PixelDownSample(W1.Length / this.FIncrement, W1, null, null, TEquidistantSample.csUseFirst);
        SignalUtils.Multiplex(W2, Dest1.Data, Src.ChannelCount, channel);
        // The count is divided by Increment*2 because W2 holds pairs: Increment pairs give one high
        // and one low. Example: 800 values with Increment 20 give 20 highs and 20 lows, 40 values
        // in all, one pair per Increment squared samples of the source.
        HighW.PixelDownSampleHigh(W2.Length / (this.FIncrement << 1), W2, null, null);
        LowW.PixelDownSampleLow(W2.Length / (this.FIncrement << 1), W2, null, null);
        // W1's channel samples are no longer needed, so it is reused to interleave highs and lows
        // as high, low, high, low, the same pair layout as level one.
        SignalUtils.Multiplex(HighW, W1, 2, 0);
        SignalUtils.Multiplex(LowW, W1, 2, 1);
        SignalUtils.Multiplex(W1, Dest2.Data, Src.ChannelCount, channel);
      }
    }

    internal void SetSpanLimit([In] int Value) 
    {
      // No check is made; SpanLevel reads this on every access, so the new limit applies at the
      // next SetRecordPosition or SpanUpdate.
      this.FSpanLimit = Value;
    }

    internal void SetRecordPosition([In] int Value) 
    {
      this.FRecordPosition = Value;
      // SpanLevel is computed once here, and the chosen reader alone loads the window into Data.
      switch (this.SpanLevel) 
      {
        case TSpanLevel.splZero:
          // Level zero reads SpanLength frames, each of ChannelCount interleaved values.
          this.SignalFile.Length = this.SpanLength * this.SignalFile.ChannelCount;
          this.SignalFile.RecordPosition = Math387.TruncDiv((float) Value, this.SignalFile.ChannelCount);
          this.Data.Copy(this.SignalFile.Data);
          break;

        case TSpanLevel.splOne:
          // Peak files store two values per pair, hence the factor 2. Example: SpanLength 1000000,
          // Increment 20 and 2 channels give 50000 pairs, so 200000 values.
          this.PeakFile.Length = (int) (((System.Math.Round((double) (((double) this.SpanLength) / ((double) this.FIncrement))) * this.PeakFile.ChannelCount) * 2L));
          // The sample position is scaled down to peak samples, and the result is shifted left to
          // count both values of each pair.
          this.PeakFile.RecordPosition = Math387.TruncDiv((float) (((double) Value) / ((double) this.FIncrement)), this.PeakFile.ChannelCount) << 1;
          this.Data.Copy(this.PeakFile.Data);
          break;

        case TSpanLevel.splTwo:
          // Same as level one but scaled by Increment squared: 1000000 samples with Increment 20
          // give 2500 pairs per channel.
          this.PeakFile2.Length = (int) ((System.Math.Round(((double) this.SpanLength) / ((double) (this.FIncrement * this.FIncrement))) * this.PeakFile2.ChannelCount) * 2L);
          this.PeakFile2.RecordPosition = Math387.TruncDiv((float) (((double) Value) / ((double) (this.FIncrement * this.FIncrement))), this.PeakFile2.ChannelCount) << 1;
          this.Data.Copy(this.PeakFile2.Data);
          break;
      }
      // After Data.Copy has taken the window, all three readers are shrunk to two values so the
      // large span buffer is not kept.
      this.SignalFile.Length = 2;
      this.PeakFile.Length = 2;
      this.PeakFile2.Length = 2;
    }

    internal int GetRecordPosition() 
    {
      int position = Math387.TruncDiv((float) this.FRecordPosition, this.SignalFile.ChannelCount);
      return position;
    }

    internal float GetRecordTimePosition() 
    {
      float result = 0;
      switch (this.SpanLevel) 
      {
        case TSpanLevel.splZero:
          result = this.SignalFile.RecordTimePosition;
          break;

        case TSpanLevel.splOne:
          // Peak positions count two values per pair, so the reported time is halved to match the
          // source timeline.
          result = (float) (this.PeakFile.RecordTimePosition / 2.0);
          break;

        case TSpanLevel.splTwo:
          result = (float) (this.PeakFile2.RecordTimePosition / 2.0);
          break;
      }
      return result;
    }

    internal void SetSpanLength([In] int Value) 
    {
      if (this.SignalFile != null) 
      {
        this.FSpanLength = Value;
        // Example: 16384 samples at 8192 Hz give a SpanTime of 2.0 s.
        this.FSpanTime = (float) (((double) this.FSpanLength) / ((double) this.SignalFile.SamplingFrequency));
      } else {
        this.FSpanLength = Value;
      }
    }

    internal void SetRecordTimePosition([In] float Value) 
    {
      if (this.SignalFile != null) 
      {
        // Seconds become a sample position by rounding, e.g. 1.5 s at 1000 Hz gives 1500. The
        // RecordPosition setter then reloads Data at once.
        this.RecordPosition = (int) System.Math.Round((double) (Value * this.SignalFile.SamplingFrequency));
      }
    }

    /// <summary>
    /// Like the other span-level getters, it answers from whichever reader the current SpanLevel
    /// would read.
    /// </summary>
    internal int GetRecordNumber() 
    {
      int result = 0;
      switch (this.SpanLevel) 
      {
        case TSpanLevel.splZero:
          result = this.SignalFile.RecordNumber;
          break;

        case TSpanLevel.splOne:
          result = this.PeakFile.RecordNumber;
          break;

        case TSpanLevel.splTwo:
          result = this.PeakFile2.RecordNumber;
          break;
      }
      return result;
    }

    internal float GetRecordTime() 
    {
      float result = 0;
      switch (this.SpanLevel) 
      {
        case TSpanLevel.splZero:
          result = this.SignalFile.RecordTime;
          break;

        case TSpanLevel.splOne:
          result = this.PeakFile.RecordTime;
          break;

        case TSpanLevel.splTwo:
          result = this.PeakFile2.RecordTime;
          break;
      }
      return result;
    }

    internal void SetRecordNumber([In] int Value) 
    {
      // CreateFileOnCompute writes one peak record per source record, so setting the same number
      // on all three keeps them aligned.
      this.SignalFile.RecordNumber = Value;
      this.PeakFile.RecordNumber = Value;
      this.PeakFile2.RecordNumber = Value;
    }

    internal void SetRecordTime([In] float Value) 
    {
    }

    internal void SetOnProgressUpdate([In] UpdateEventHandler Value) 
    {
      this.FOnProgressUpdate = Value;
    }

    internal void OpenBrowseFiles() 
    {
      // ComputeMaxMin, called last, needs all three readers open because it picks its source by
      // RecordLength.
      this.SignalFile.OpenFile();
      string str = this.GetOverviewFileName(this.SignalFile.FileName);
      // Format detection is turned off and ffDat forced, matching the format the peak files were
      // written in.
      this.PeakFile.AutoFileFormat = false;
      this.PeakFile.FileName = FileSignal.ChangeFileExt(str, FileSignal.PeakFileExtension);
      this.PeakFile.FileFormat = TFileFormat.ffDat;
      this.PeakFile.OpenFile();
      this.PeakFile2.AutoFileFormat = false;
      this.PeakFile2.FileName = FileSignal.ChangeFileExt(str, FileSignal.PeakFileExtension2);
      this.PeakFile2.FileFormat = TFileFormat.ffDat;
      this.PeakFile2.OpenFile();
      this.ComputeMaxMin();
    }

    internal void SetThreaded([In] bool Value) 
    {
      this.FThreaded = Value;
    }

    internal void SetData([In] TVec Value) 
    {
    }

    internal int GetChannelCount() 
    {
      int result = 0;
      switch (this.SpanLevel) 
      {
        case TSpanLevel.splZero:
          result = this.SignalFile.ChannelCount;
          break;

        case TSpanLevel.splOne:
          result = this.PeakFile.ChannelCount;
          break;

        case TSpanLevel.splTwo:
          result = this.PeakFile2.ChannelCount;
          break;
      }
      return result;
    }

    internal float GetDt() 
    {
      float result = 0;
      switch (this.SpanLevel) 
      {
        case TSpanLevel.splZero:
          result = this.SignalFile.Dt;
          break;

        case TSpanLevel.splOne:
          // At level one Dt comes from the peak file, whose sampling frequency is the source's
          // divided by Increment: 1000 Hz with Increment 20 gives 50 Hz.
          result = this.PeakFile.Dt;
          break;

        case TSpanLevel.splTwo:
          result = this.PeakFile2.Dt;
          break;
      }
      return result;
    }

    internal float GetSamplingFrequency() 
    {
      float result = 0;
      switch (this.SpanLevel) 
      {
        case TSpanLevel.splZero:
          result = this.SignalFile.SamplingFrequency;
          break;

        case TSpanLevel.splOne:
          result = this.PeakFile.SamplingFrequency;
          break;

        case TSpanLevel.splTwo:
          result = this.PeakFile2.SamplingFrequency;
          break;
      }
      return result;
    }

    internal float GetSamplingTime() 
    {
      float result = 0;
      switch (this.SpanLevel) 
      {
        case TSpanLevel.splZero:
          result = this.SignalFile.SamplingTime;
          break;

        case TSpanLevel.splOne:
          result = this.PeakFile.SamplingTime;
          break;

        case TSpanLevel.splTwo:
          result = this.PeakFile2.SamplingTime;
          break;
      }
      return result;
    }

    internal bool BrowseFileExists([In] string Str) 
    {
      // True only when both peak files exist. If just one exists it is deleted here, so a later
      // build starts from neither file.
      string overviewName = this.GetOverviewFileName(Str);
      string peakName = FileSignal.ChangeFileExt(overviewName, FileSignal.PeakFileExtension);
      string peakName2 = FileSignal.ChangeFileExt(overviewName, FileSignal.PeakFileExtension2);
      bool peakExists = FileSignal.FileExists(peakName);
      bool peak2Exists = FileSignal.FileExists(peakName2);
      bool bothExist = peakExists & peak2Exists;
      if (!bothExist) 
      {
        if (peakExists) 
        {
          File.Delete(peakName);
        }
        if (peak2Exists) 
        {
          File.Delete(peakName2);
        }
      }
      return bothExist;
    }

    internal void DeleteBrowseFiles([In] string Str) 
    {
      // Deletes whichever peak files exist; OpenBrowseFile calls this before rebuilding when the
      // signal file is newer.
      string overviewName = this.GetOverviewFileName(Str);
      string peakName = FileSignal.ChangeFileExt(overviewName, FileSignal.PeakFileExtension);
      string peakName2 = FileSignal.ChangeFileExt(overviewName, FileSignal.PeakFileExtension2);
      bool peakExists = FileSignal.FileExists(peakName);
      bool peak2Exists = FileSignal.FileExists(peakName2);
      if (peakExists) 
      {
        File.Delete(peakName);
      }
      if (peak2Exists) 
      {
        File.Delete(peakName2);
      }
    }

    internal TSpanLevel GetSpanLevel() 
    {
      TSpanLevel level;
      // With defaults (SpanLimit 40960, Increment 20) spans below 819200 use raw samples. Spans
      // from 819200 to 16384000, as CheckRange bounds them, use level one, and longer spans use
      // level two. The thresholds are int products, so SpanLimit times Increment squared must fit
      // in an int.
      if (this.SpanLength < (this.SpanLimit * this.Increment)) 
      {
        level = TSpanLevel.splZero;
      } else if (Math387.CheckRange((this.SpanLimit * this.Increment), this.SpanLength, this.SpanLimit * (this.Increment * this.Increment))) 
      {
        level = TSpanLevel.splOne;
      } else {
        level = TSpanLevel.splTwo;
      }
      return level;
    }

    internal void ComputeMaxMin() 
    {
      TSignalRead source;
      // The coarsest level that has data is chosen first. Peak files keep every block's highest
      // and lowest values, so their extremes equal the source's while being far shorter to read.
      if (this.PeakFile2.RecordLength > 0L) 
      {
        source = this.PeakFile2;
      } else if (this.PeakFile.RecordLength > 0L) 
      {
        source = this.PeakFile;
      } else {
        source = this.SignalFile;
      }
      // The whole record is loaded from position 0 in one read; Length is set to 0 at the end to
      // drop that buffer.
      source.Length = (int) (source.RecordLength * source.ChannelCount);
      source.RecordPosition = 0L;
      this.ChannelMin.Size(source.ChannelCount, source.Complex);
      this.ChannelMax.Size(source.ChannelCount, source.Complex);
      TVec channelData;
      TVec realPart;
      TVec imagPart;
      MtxVec.CreateIt(out channelData, out realPart, out imagPart);
      try 
      {
        int lastChannel = source.ChannelCount - 1;
        for (int channel = 0; channel <= lastChannel; channel++) 
        {
          float max;
          float min;
          SignalUtils.Demultiplex(source.Data, channelData, source.ChannelCount, channel);
          // For complex data the real and imaginary extremes are found separately, so ChannelMin
          // and ChannelMax may pair parts from different samples.
          if (channelData.Complex) 
          {
            float imagMax;
            float imagMin;
            channelData.CplxToReal(realPart, imagPart);
            realPart.MaxMin(out max, out min);
            imagPart.MaxMin(out imagMax, out imagMin);
            this.ChannelMin.CValues[channel] = Math387.Cplx(min, imagMin);
            this.ChannelMax.CValues[channel] = Math387.Cplx(max, imagMax);
          } else {
            channelData.MaxMin(out max, out min);
            this.ChannelMin[channel] = min;
            this.ChannelMax[channel] = max;
          }
        }
      }
      finally 
      {
        MtxVec.FreeIt(ref channelData, ref realPart, ref imagPart);
      }
      source.Length = 0;
    }

    internal void SetUpdateInProgress([In] bool Value) 
    {
    }

    internal void SetOverviewRepositoryPath([In] string Value) 
    {
      this.FOverviewRepositoryPath = Value;
    }

    internal string GetOverviewFileName(string SignalFileName) 
    {
      string result;
      // Example: path "D:\peaks\" and "C:\data\a.sig" give "D:\peaks\a.sig"; the caller then swaps
      // the extension for a peak one.
      if (System.String.Compare(this.FOverviewRepositoryPath, "") == 0) 
      {
        result = SignalFileName;
      } else {
        result = this.FOverviewRepositoryPath + FileSignal.ExtractFileName(SignalFileName);
      }
      return result;
    }

    protected TSignalRead PeakFile2 
    {
      get 
      {
        TSignalRead peakFile;
        peakFile = this.FPeakFile2;
        return peakFile;
      }
    }

    protected TSignalRead PeakFile 
    {
      get 
      {
        TSignalRead peakFile;
        peakFile = this.FPeakFile;
        return peakFile;
      }
    }

    protected TSpanLevel SpanLevel 
    {
      get 
      {
        // Recomputed on every read from SpanLength, SpanLimit and Increment; nothing is cached.
        TSpanLevel spanLevel = this.GetSpanLevel();
        return spanLevel;
      }
    }

    protected override TPipeState InternalUpdate() 
    {
      // Reports success without reading anything; Data is filled by SetRecordPosition and
      // SpanUpdate instead.
      TPipeState pipeOK;
      pipeOK = TPipeState.pipeOK;
      return pipeOK;
    }

    protected void CreateFileOnCompute(object Sender, EventArgs e) 
    {
      int lastRecord = this.SR.NumberOfRecords - 1;
      for (int record = 0; record <= lastRecord; record++) 
      {
        this.SR.RecordNumber = record;
        /// <summary>
        /// Progress is measured in frames of the current record, and Counter is advanced once per
        /// block pulled.
        /// </summary>
        this.ProgressThread.DefineLoop(0, (int) this.SR.MaxFrames);
        /// <summary>
        /// A block holds Increment² frames times 16, so each block divides evenly into both peak
        /// levels; the last block is read as long as the samples left, not zero padded.
        /// </summary>
        this.SR.Length = this.SR.ChannelCount * 0x10 * (this.FIncrement * this.FIncrement);
        this.SR.LastFrameCheck = TLastFrameCheck.lfcAdjustLength;
        /// <summary>
        /// Example: with 2 channels and Increment 20 a block is 12800 values, i.e. 6400 samples per
        /// channel. That gives 320 pairs per channel for level one and 16 pairs for level two.
        /// </summary>
        this.SR.FirstFrame();
        this.SW.Precision = this.SR.Precision;
        this.SW.ChannelCount = this.SR.ChannelCount;
        this.SW.Complex = this.SR.Complex;
        /// <summary>
        /// The peak files record their own time scale: 1000 Hz with Increment 20 gives 50 Hz for SW
        /// and 2.5 Hz for SW2.
        /// </summary>
        this.SW.SamplingFrequency = (float) (((double) this.SR.SamplingFrequency) / ((double) this.FIncrement));
        this.SW2.Precision = this.SR.Precision;
        this.SW2.ChannelCount = this.SR.ChannelCount;
        this.SW2.Complex = this.SR.Complex;
        this.SW2.SamplingFrequency = (float) (((double) this.SR.SamplingFrequency) / ((double) (this.FIncrement * this.FIncrement)));
        /// <summary>
        /// The first block is written with SaveRecord and later ones with SaveBlock, so the first
        /// block opens a new record in each peak file.
        /// </summary>
        this.DownSampleMultiChannel(this.SR, this.SW, this.SW2, this.HighW, this.LowW, this.W1, this.W2);
        this.SW.SaveRecord();
        this.SW2.SaveRecord();
        while (this.SR.Pull() != TPipeState.pipeEnd) 
        {
          this.DownSampleMultiChannel(this.SR, this.SW, this.SW2, this.HighW, this.LowW, this.W1, this.W2);
          this.SW.SaveBlock();
          this.SW2.SaveBlock();
          this.ProgressThread.Counter++;
          // Cancel is checked only in threaded mode. It ends the block loop, the record is still
          // closed, and the outer check then stops further records.
          if (this.FThreaded && this.ProgressThread.Cancel) 
          {
            break;
          }
        }
        this.SW.CloseRecord();
        this.SW2.CloseRecord();
        if (this.FThreaded && this.ProgressThread.Cancel) 
        {
          break;
        }
      }
    }

    protected void CreateFileProgressUpdate(object Sender, MtxProgressEvent Event) 
    {
      string overviewName;
      switch (Event) 
      {
        case MtxProgressEvent.peInit:
          this.FUpdateInProgress = true;
          // PeakFile is closed so its file can be rewritten by SW; CreateBrowseFile has already
          // closed both peak readers.
          this.PeakFile.CloseFile();
          this.SW = new TSignalWrite((Component) null);
          this.SW2 = new TSignalWrite((Component) null);
          this.W1 = new TVec();
          this.W2 = new TVec();
          this.HighW = new TVec();
          this.LowW = new TVec();
          // Output names come from SR's file name and the overview path, matching the names
          // OpenBrowseFiles and BrowseFileExists look for.
          overviewName = this.GetOverviewFileName(this.SR.FileName);
          this.SW.AutoFileFormat = false;
          this.SW.FileName = FileSignal.ChangeFileExt(overviewName, FileSignal.PeakFileExtension);
          this.SW.FileFormat = TFileFormat.ffDat;
          this.SW.Input = this.SW;
          this.SW.SaveFile();
          this.SW2.AutoFileFormat = false;
          this.SW2.FileName = FileSignal.ChangeFileExt(overviewName, FileSignal.PeakFileExtension2);
          this.SW2.FileFormat = TFileFormat.ffDat;
          this.SW2.Input = this.SW2;
          this.SW2.SaveFile();
          // SR is opened only after both writers are ready, since CreateFileOnCompute reads and
          // writes from the first record on.
          this.SR.OpenFile();
          this.DoProgressUpdate(MtxProgressEvent.peInit);
          break;

        case MtxProgressEvent.peCycle:
          this.DoProgressUpdate(MtxProgressEvent.peCycle);
          break;

        case MtxProgressEvent.peCleanUp:
          try 
          {
            // The null checks let OpenBrowseFile reuse this step when no build ran and SW and SW2
            // were never created.
            if (this.SW != null) 
            {
              this.SW.Free();
              this.SW = null;
            }
            if (this.SW2 != null) 
            {
              this.SW2.Free();
              this.SW2 = null;
            }
          }
          finally 
          {
            // Lowered in finally, so a failure while freeing writers still releases waiters in
            // OpenBrowseFile and unlocks SetIncrement.
            this.FUpdateInProgress = false;
          }
          // Reopens the signal and peak files and recomputes channel extremes before the caller is
          // told cleanup is done.
          this.OpenBrowseFiles();
          this.DoProgressUpdate(MtxProgressEvent.peCleanUp);
          break;
      }
    }

    protected void DoProgressUpdate(MtxProgressEvent Event) 
    {
      if (this.FOnProgressUpdate != null) 
      {
        // Goes through the synchronized getter, so the handler is read under the same lock used to
        // set it.
        this.get_OnProgressUpdate()(this, Event);
      }
    }

    [
      Browsable(false)
    ]
    public bool UpdateInProgress 
    {
      get 
      {
        bool fUpdateInProgress;
        fUpdateInProgress = this.FUpdateInProgress;
        return fUpdateInProgress;
      }

      set 
      {
        bool value2 = value;
        this.SetUpdateInProgress(value2);
      }
    }

    [
      Browsable(false)
    ]
    public TVec ChannelMax 
    {
      get 
      {
        TVec fChannelMax;
        fChannelMax = this.FChannelMax;
        return fChannelMax;
      }
    }

    [
      Browsable(false)
    ]
    public TVec ChannelMin 
    {
      get 
      {
        TVec fChannelMin;
        fChannelMin = this.FChannelMin;
        return fChannelMin;
      }
    }

    [
      Browsable(false)
    ]
    public TSignalRead SignalFile 
    {
      get 
      {
        TSignalRead fSignalFile;
        fSignalFile = this.FSignalFile;
        return fSignalFile;
      }
    }

    [
      Browsable(false)
    ]
    public float RecordTimePosition 
    {
      get 
      {
        float recordTimePosition = this.GetRecordTimePosition();
        return recordTimePosition;
      }

      set 
      {
        float value2 = value;
        this.SetRecordTimePosition(value2);
      }
    }

    [
      Browsable(false)
    ]
    public int RecordPosition 
    {
      get 
      {
        int recordPosition = this.GetRecordPosition();
        return recordPosition;
      }

      set 
      {
        int value2 = value;
        this.SetRecordPosition(value2);
      }
    }

    [
      Browsable(false)
    ]
    public ProgressDialog ProgressThread 
    {
      get 
      {
        ProgressDialog fProgressThread;
        fProgressThread = this.FProgressThread;
        return fProgressThread;
      }
    }

    [
      Browsable(false)
    ]
    public TVec Data 
    {
      get 
      {
        TVec fData;
        fData = this.FData;
        return fData;
      }

      set 
      {
        TVec value2 = value;
        this.SetData(value2);
      }
    }

    [
      Browsable(false)
    ]
    public float Dt 
    {
      get 
      {
        float dt = this.GetDt();
        return dt;
      }
    }

    [
      Browsable(false)
    ]
    public float SamplingTime 
    {
      get 
      {
        float samplingTime = this.GetSamplingTime();
        return samplingTime;
      }
    }

    [
      Browsable(false)
    ]
    public int ChannelCount 
    {
      get 
      {
        int channelCount = this.GetChannelCount();
        return channelCount;
      }
    }

    [
      Browsable(false)
    ]
    public float SamplingFrequency 
    {
      get 
      {
        float samplingFrequency = this.GetSamplingFrequency();
        return samplingFrequency;
      }
    }

    /// <summary>
    /// Hooks the build handlers and closes both peak readers so that their files can be rewritten.
    /// The handlers are taken off first, so each call leaves them hooked once.
    /// </summary>
    public void CreateBrowseFile(string AFileName) 
    {
      // Cleared first so the flag starts lowered; peInit raises it again when the build actually
      // starts.
      this.FUpdateInProgress = false;
      this.ProgressThread.InternalLoop = false;
      this.ProgressThread.Compute -= new System.EventHandler(this.CreateFileOnCompute);
      this.ProgressThread.ProgressUpdate -= new UpdateEventHandler(this.CreateFileProgressUpdate);
      this.ProgressThread.Compute += new System.EventHandler(this.CreateFileOnCompute);
      this.ProgressThread.ProgressUpdate += new UpdateEventHandler(this.CreateFileProgressUpdate);
      // SR is SignalFile itself, so this also sets the browsed file's name.
      this.SR.FileName = AFileName;
      this.PeakFile.CloseFile();
      this.PeakFile2.CloseFile();
      if (this.FThreaded) 
      {
        this.ProgressThread.Start();
      } else {
        // Inline mode runs the same three steps in order. Compute needs the writers and the open
        // reader that peInit provides, and cleanup reopens the files that compute wrote.
        this.CreateFileProgressUpdate(this, MtxProgressEvent.peInit);
        this.CreateFileOnCompute(this, null);
        this.CreateFileProgressUpdate(this, MtxProgressEvent.peCleanUp);
      }
    }

    public void OpenBrowseFile(string AFileName) 
    {
      int attempts = 0;
      // Waits for a running build to finish, polling every 20 ms. After about 10 s (500 tries) it
      // returns without opening anything.
      while (this.UpdateInProgress) 
      {
        attempts++;
        System.Threading.Thread.Sleep(20);
        if (attempts > 500) 
        {
          return;
        }
      }
      this.SignalFile.FileName = AFileName;
      string peakFileName = FileSignal.ChangeFileExt(this.GetOverviewFileName(AFileName), FileSignal.PeakFileExtension);
      // BrowseFileExists also deletes a lone peak file, so a half-built pair is always rebuilt.
      if (!this.BrowseFileExists(AFileName)) 
      {
        this.CreateBrowseFile(AFileName);
      } else {
        TDateTime signalTime = (TDateTime) File.GetLastWriteTime(AFileName);
        TDateTime peakTime = (TDateTime) File.GetLastWriteTime(peakFileName);
        // A signal file written after the level one peak file means the peaks are stale, so both
        // peak files are removed and rebuilt.
        if (signalTime - peakTime > 0) 
        {
          this.DeleteBrowseFiles(AFileName);
          this.CreateBrowseFile(AFileName);
        } else {
          // Peak files are current: only the cleanup step runs, which reopens the files and
          // computes extremes without a build.
          this.CreateFileProgressUpdate(this, MtxProgressEvent.peCleanUp);
        }
      }
    }

    public void LoadFullRecord() 
    {
      // The span becomes the whole record. Setting RecordPosition then loads it, at whatever level
      // the record length selects.
      this.SpanLength = (int) this.SignalFile.RecordLength;
      this.RecordPosition = 0;
    }

    public bool IsOverview() 
    {
      // True when Data holds high/low pairs from a peak file rather than raw samples.
      return (this.SpanLevel != TSpanLevel.splZero);
    }

    public void SpanUpdate() 
    {
      // Reloads Data at the stored position, e.g. after SpanLength or Increment change. Nothing is
      // read when the signal file is closed.
      if (this.SignalFile.FileIsOpen()) 
      {
        switch (this.SpanLevel) 
        {
          case TSpanLevel.splZero:
            this.SignalFile.Length = this.SpanLength * this.SignalFile.ChannelCount;
            this.SignalFile.RecordPosition = Math387.TruncDiv((float) this.FRecordPosition, this.SignalFile.ChannelCount);
            this.Data.Copy(this.SignalFile.Data);
            break;

          case TSpanLevel.splOne:
            this.PeakFile.Length = (int) (((System.Math.Round((double) (((double) this.SpanLength) / ((double) this.FIncrement))) * this.PeakFile.ChannelCount) * 2L));
            this.PeakFile.RecordPosition = Math387.TruncDiv((float) (((double) this.FRecordPosition) / ((double) this.FIncrement)), this.PeakFile.ChannelCount) << 1;
            this.Data.Copy(this.PeakFile.Data);
            break;

          case TSpanLevel.splTwo:
            this.PeakFile2.Length = (int) ((System.Math.Round(((double) this.SpanLength) / ((double) (this.FIncrement * this.FIncrement))) * this.PeakFile2.ChannelCount) * 2L);
            this.PeakFile2.RecordPosition = Math387.TruncDiv((float) (((double) this.FRecordPosition) / ((double) (this.FIncrement * this.FIncrement))), this.PeakFile2.ChannelCount) << 1;
            this.Data.Copy(this.PeakFile2.Data);
            break;
        }
        this.SignalFile.Length = 2;
        this.PeakFile.Length = 2;
        this.PeakFile2.Length = 2;
      }
    }

    public void CloseFile() 
    {
      this.PeakFile.CloseFile();
      this.PeakFile2.CloseFile();
      this.SignalFile.CloseFile();
    }

    public TSignalBrowse(System.ComponentModel.Component AOwner) : base(AOwner) 
    {
      this.FSignalFile = new TSignalRead();
      this.SR = this.FSignalFile;
    }

    public override void Destroy() 
    {
      // Disposed_ guards against freeing the readers and vectors twice when Destroy is called
      // again.
      if (!this.Disposed_) 
      {
        this.FProgressThread.Free();
        this.FPeakFile.Free();
        this.FPeakFile2.Free();
        this.FSignalFile.Free();
        TObjectHelper.Free(this.FData);
        TObjectHelper.Free(this.FChannelMax);
        TObjectHelper.Free(this.FChannelMin);
        base.Destroy();
        this.Disposed_ = true;
      }
    }

    public TSignalBrowse() : this((System.ComponentModel.Component) null) 
    {
      // Used by the designer; chains to the owner constructor, so SignalFile and SR are set up.
      this.Site = null;
    }

    public TSignalBrowse(System.ComponentModel.IContainer Container) : this() 
    {
      Container.Add(this);
    }

    [
      Category("Behaviour"), 
      Browsable(true), 
      Description("Defines the pixel downsampling factor for the peak file."), 
      DefaultValue(20)
    ]
    public int Increment 
    {
      get 
      {
        int fIncrement;
        fIncrement = this.FIncrement;
        return fIncrement;
      }

      set 
      {
        int value2 = value;
        this.SetIncrement(value2);
      }
    }

    [
      Description("Defines the target number of vertical pixel lines to be displayed on the screen."), 
      Category("Behaviour"), 
      Browsable(true), 
      RefreshProperties(RefreshProperties.Repaint), 
      DefaultValue(40960)
    ]
    public int SpanLimit 
    {
      get 
      {
        int fSpanLimit;
        fSpanLimit = this.FSpanLimit;
        return fSpanLimit;
      }

      set 
      {
        int value2 = value;
        this.SetSpanLimit(value2);
      }
    }

    [
      Category("Behaviour"), 
      Browsable(true), 
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
      Description("Defines the length in seconds of samples to be obtained from the file."), 
      RefreshProperties(RefreshProperties.Repaint)
    ]
    public float SpanTime 
    {
      get 
      {
        float fSpanTime;
        fSpanTime = this.FSpanTime;
        return fSpanTime;
      }

      set 
      {
        float value2 = value;
        this.SetSpanTime(value2);
      }
    }

    [
      Description("Defines the count of samples to be streamed from the signal file. If the data is streamed from the signal file, the value of this             property is equal to the Length property."), 
      Category("Behaviour"), 
      Browsable(true), 
      RefreshProperties(RefreshProperties.Repaint), 
      DefaultValue(0x4000)
    ]
    public int SpanLength 
    {
      get 
      {
        int fSpanLength;
        fSpanLength = this.FSpanLength;
        return fSpanLength;
      }

      set 
      {
        int value2 = value;
        this.SetSpanLength(value2);
      }
    }

    [
      Category("Description"), 
      Browsable(true), 
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
      Description("Length of the current record in seconds."), 
      RefreshProperties(RefreshProperties.Repaint), 
      DefaultValue((double) 0)
    ]
    public float RecordTime 
    {
      get 
      {
        float recordTime = this.GetRecordTime();
        return recordTime;
      }

      set 
      {
        float value2 = value;
        this.SetRecordTime(value2);
      }
    }

    [
      Description("Number of the current record within the signal file in seconds."), 
      Category("Behaviour"), 
      Browsable(true), 
      RefreshProperties(RefreshProperties.Repaint), 
      DefaultValue(0)
    ]
    public int RecordNumber 
    {
      get 
      {
        int recordNumber = this.GetRecordNumber();
        return recordNumber;
      }

      set 
      {
        int value2 = value;
        this.SetRecordNumber(value2);
      }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public UpdateEventHandler get_OnProgressUpdate() 
    {
      UpdateEventHandler fOnProgressUpdate;
      fOnProgressUpdate = this.FOnProgressUpdate;
      return fOnProgressUpdate;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnProgressUpdate([In] UpdateEventHandler Value) 
    {
      this.SetOnProgressUpdate(Value);
    }

    [
      Description("Thread event triggered when starting, running and stopping the thread."), 
      Category("Behaviour")
    ]
    public event UpdateEventHandler OnProgressUpdate 
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add 
      {
        // Assigning replaces any earlier handler, so only one handler is held at a time.
        this.set_OnProgressUpdate(value);
      }

      [MethodImpl(MethodImplOptions.Synchronized)]
      remove 
      {
        // Only the currently held handler can be removed; removing another leaves it in place.
        if (this.FOnProgressUpdate == value) 
        {
          this.set_OnProgressUpdate(null);
        }
      }
    }

    [
      Category("Behaviour"), 
      Browsable(true), 
      Description("Set it to True, if you want the processing to run within a separate thread."), 
      DefaultValue((short) -1)
    ]
    public bool Threaded 
    {
      get 
      {
        bool fThreaded;
        fThreaded = this.FThreaded;
        return fThreaded;
      }

      set 
      {
        bool value2 = value;
        this.SetThreaded(value2);
      }
    }

    [
      Category("Behaviour"), 
      Browsable(true), 
      Description("Thread event triggered when starting, running and stopping the thread."), 
      DefaultValue("")
    ]
    public string OverviewRepositoryPath 
    {
      get 
      {
        string fOverviewRepositoryPath;
        fOverviewRepositoryPath = this.FOverviewRepositoryPath;
        return fOverviewRepositoryPath;
      }

      // The value is joined directly to file names, so a directory path must end with a separator.
      set 
      {
        string value2 = value;
        this.SetOverviewRepositoryPath(value2);
      }
    }
  }
}
