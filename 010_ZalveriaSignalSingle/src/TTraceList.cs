/*
 * Keeps an ordered list of trace items, each with amplitude, phase, frequency and time series, and
 * applies shared settings across them. Setting Count shrinks the list by deleting from the end, or
 * grows it by appending new items. The sampling frequency and time offset setters write to every
 * item, and the getters read the first item or return 0 when the list is empty. ValueCount and the
 * four trace flags are only stored until EndTrace resizes each enabled series to ValueCount and
 * recomputes every item's sampling time.
 */
using Borland.Delphi;
using Zalveria.Math.Single;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Zalveria.Signal.Single
{
  [TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
  public partial class TTraceList :
    MarshalByRefObject,
    IDisposable
  {
    internal TList AList;

    internal bool FTimeTrace;

    internal bool FFreqTrace;

    internal bool FPhaseTrace;

    internal bool FAmpltTrace;

    internal int FValueCount;

    internal void SetCount([In] int Value)
    {
      if (Value != Count)
      {
        // Deleting from the highest index down keeps lower indices valid. Shrinking from 5 to 3
        // deletes 4 then 3; when Value exceeds Count this loop does nothing.
        for (int i = Count - 1; i >= Value; i--)
          Delete(i);
        // Computed after any deletions, so it is zero when shrinking and the add loop runs only
        // when growing, e.g. 2 to 4 adds two items.
        int toAdd = Value - Count;
        for (int i = 0; i < toAdd; i++)
          Add();
      }
    }

    internal void SetAmpltTrace([In] bool Value) => FAmpltTrace = Value;

    internal void SetFreqTrace([In] bool Value) => FFreqTrace = Value;

    internal void SetPhaseTrace([In] bool Value) => FPhaseTrace = Value;

    internal void SetTimeTrace([In] bool Value) => FTimeTrace = Value;

    internal TTraceItem GetItems(int i) => AList[i] as TTraceItem;

    internal void SetItems(int i, [In] TTraceItem Value)
    {
    }

    internal int GetCount() => AList.Count;

    internal void SetValueCount([In] int Value)
    {
      if (FValueCount == Value)
        return;
      FValueCount = Value;
    }

    internal float GetSpectralTimeOffset()
    {
      // Only the first item is read; it matches the others when the value was last set through the
      // setter below.
      return Count > 0 ? this[0].SpectralTimeOffset : 0.0f;
    }

    internal void SetSpectralTimeOffset([In] float Value)
    {
      int last = Count - 1;
      for (int i = 0; i <= last; i++)
        this[i].SpectralTimeOffset = Value;
    }

    internal float GetSpectralSamplingFrequency()
    {
      return Count > 0 ? this[0].SpectralSamplingFrequency : 0.0f;
    }

    internal void SetSpectralSamplingFrequency([In] float Value)
    {
      int last = Count - 1;
      for (int i = 0; i <= last; i++)
        this[i].SpectralSamplingFrequency = Value;
    }

    public void Reset()
    {
      // With ValueCount at zero, EndTrace shrinks every enabled series to length zero and sets
      // each sampling time to 0.
      ValueCount = 0;
      EndTrace();
    }

    public void EndTrace()
    {
      int last = Count - 1;
      for (int i = 0; i <= last; i++)
      {
        if (FAmpltTrace)
          this[i].Amplt.Resize(ValueCount, false);
        if (FPhaseTrace)
          this[i].Phase.Resize(ValueCount, false);
        if (FFreqTrace)
          this[i].Freq.Resize(ValueCount, false);
        if (FTimeTrace)
          this[i].Time.Resize(ValueCount, false);
        // Runs for every item whatever the flags; e.g. 256 values at a spacing of 0.01 give 2.56,
        // computed in double and then narrowed to float.
        this[i].FSpectralSamplingTime = (float) ((double) ValueCount * (double) this[i].FSpectralDt);
      }
    }

    [Browsable(false)]
    public int ValueCount
    {
      get => FValueCount;
      [param: In] set => SetValueCount(value);
    }

    [IndexerName("Items")]
    [Browsable(false)]
    public TTraceItem this[int i]
    {
      get => GetItems(i);
      [param: In] set => SetItems(i, value);
    }

    [Browsable(false)]
    public bool AmpltTrace
    {
      get => FAmpltTrace;
      [param: In] set => SetAmpltTrace(value);
    }

    [Browsable(false)]
    public bool PhaseTrace
    {
      get => FPhaseTrace;
      [param: In] set => SetPhaseTrace(value);
    }

    [Browsable(false)]
    public bool FreqTrace
    {
      get => FFreqTrace;
      [param: In] set => SetFreqTrace(value);
    }

    [Browsable(false)]
    public bool TimeTrace
    {
      get => FTimeTrace;
      [param: In] set => SetTimeTrace(value);
    }

    [Browsable(false)]
    public int Count
    {
      get => GetCount();
      [param: In] set => SetCount(value);
    }

    public int Add() => AList.Add(new TTraceItem());

    public int Add(TTraceItem Item)
    {
      // The list stores a new item filled by Assign instead of the caller's instance, so later
      // changes to either one stay separate.
      TTraceItem tTraceItem = new TTraceItem();
      tTraceItem.Assign(Item);
      return AList.Add(tTraceItem);
    }

    public void Add(TTraceList Src)
    {
      // The bound is read once before looping, so adding a list to itself copies each original
      // item once.
      int last = Src.Count - 1;
      for (int i = 0; i <= last; i++)
        Add(Src[i]);
    }

    public void Clear()
    {
      for (int i = AList.Count - 1; i >= 0; i--)
        Delete(i);
    }

    public void Delete(int Index)
    {
      // The item is freed before its slot is removed, so Clear, SetCount and Dispose all release
      // the items they drop.
      TObjectHelper.Free(AList[Index] as TTraceItem);
      AList.Delete(Index);
    }

    public TTraceList() => AList = new TList();

    protected internal bool Disposed_;

    public virtual void Dispose()
    {
      // Repeated Dispose calls do nothing after the first.
      if (Disposed_)
        return;
      Clear();
      AList.Free();
      Disposed_ = true;
    }

    [Category("Behavior")]
    [DefaultValue(1.0)]
    [Description("Sampling frequency with which the spectrums are being sampled.")]
    [Browsable(true)]
    [RefreshProperties(RefreshProperties.Repaint)]
    public float SpectralSamplingFrequency
    {
      get => GetSpectralSamplingFrequency();
      [param: In] set => SetSpectralSamplingFrequency(value);
    }

    [Browsable(true)]
    public float SpectralTimeOffset
    {
      get => GetSpectralTimeOffset();
      [param: In] set => SetSpectralTimeOffset(value);
    }

    /// <summary>
    /// Forces the static initializer of the SignalAnalysis unit class to run before this class is
    /// first used.
    /// </summary>
    static TTraceList() => RuntimeHelpers.RunClassConstructor(typeof (Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
  }
}
