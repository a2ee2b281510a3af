/*
 * Declares the enumerations and delegate signatures shared by the signal units, each enum tagged
 * with TUnitNameAttribute and a unit-name string, plus nested Meta classes for the component,
 * collection, item and list types. Each Meta class keeps a static Instance: its static constructor
 * builds that instance, then forces the outer type's static constructor through
 * RuntimeHelpers.RunClassConstructor. Its instance constructor stores the outer type's handle in
 * FInstanceTypeHandle and, in all but two, links FClassParent to a parent meta, giving chains such
 * as TSignalItem to TSignalConnectItem to TMtxConnectItem that match those classes' declared
 * bases. The __n44d8890f883820620ec58307 overloads build a new outer object from no argument, an
 * owner Component, an IContainer or a collection.
 */
namespace Zalveria.Signal.Single {
using Borland.Delphi;
using Zalveria.Math.Single;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
    
    
    /// <summary>
    /// Stored in one byte. Members run 0 to 9 with no gaps, so (TAveraging)n names a member only
    /// for n from 0 to 9; values 10 to 255 still cast without error but match no member.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TAveraging : byte {
        
        /// <summary>
        /// avNone is 0, which is also default(TAveraging), so an unassigned field of this type
        /// reads as avNone.
        /// </summary>
        avNone = 0,
        
        /// <summary>
        /// The Inf-suffixed avLinearInf and avExponentInf sit at 1 and 2, ahead of avLinear at 3,
        /// so ordinal order does not group members by name.
        /// </summary>
        avLinearInf = 1,
        
        avExponentInf = 2,
        
        avLinear = 3,
        
        avPeakHold = 4,
        
        avPeakHoldInf = 5,
        
        avPeakAndDecay = 6,
        
        /// <summary>
        /// The three complex members fill 7 to 9 at the end, so a test such as value &gt;=
        /// avCplxLinear picks out exactly them while no member follows avCplxExponentInf.
        /// </summary>
        avCplxLinear = 7,
        
        avCplxLinearInf = 8,
        
        avCplxExponentInf = 9,
    }
    
    /// <summary>
    /// Ordinals 0 to 3; fnSamplingFrequency is 0 and therefore the value of a zero-initialised
    /// field.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TBandReference : byte {
        
        fnSamplingFrequency = 0,
        
        fnNyquist = 1,
        
        fnOrder = 2,
        
        fnNthPeak = 3,
    }
    
    /// <summary>
    /// hoBicoherence is 0 and thus the default; any byte other than 0 or 1 cast to this type names
    /// no member.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TBiAnalysis : byte {
        
        hoBicoherence = 0,
        
        hoBispectrum = 1,
    }
    
    /// <summary>
    /// bctDefault is 0, so default(TBicoherenceType) is bctDefault.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TBicoherenceType : byte {
        
        bctDefault = 0,
        
        bctModified = 1,
    }
    
    /// <summary>
    /// Tagged with the SignalProcessing unit string rather than SignalAnalysis; bftStreaming is 0
    /// and so the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalProcessing")]
public enum TBufferType : byte {
        
        bftStreaming = 0,
        
        bftScrolling = 1,
        
        bftStoring = 2,
    }
    
    /// <summary>
    /// Each ordinal equals a zero-based channel position: chLeft is 0, chRight 1, up to chSixth at
    /// 5, so (TChannel)i is named for i from 0 to 5.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalUtils")]
public enum TChannel : byte {
        
        chLeft = 0,
        
        chRight = 1,
        
        chThird = 2,
        
        chFourth = 3,
        
        chFifth = 4,
        
        chSixth = 5,
    }
    
    /// <summary>
    /// caCoherence is 0 and caTransferFunction 1, while the matching names in TCrossTransform are 3
    /// and 4, so casting a value straight between the two enums changes its meaning: caCoherence
    /// (0) becomes ctInputSpectrum.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TCrossSpectrumAnalysis : byte {
        
        caCoherence = 0,
        
        caTransferFunction = 1,
    }
    
    /// <summary>
    /// Ordinals 0 to 4 with ctInputSpectrum as the zero default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TCrossTransform : byte {
        
        ctInputSpectrum = 0,
        
        ctOutputSpectrum = 1,
        
        ctCrossSpectrum = 2,
        
        /// <summary>
        /// ctCoherence is 3 here, not 0 as in TCrossSpectrumAnalysis.
        /// </summary>
        ctCoherence = 3,
        
        ctTransferFunction = 4,
    }
    
    /// <summary>
    /// The four handle arguments are nint, so their width follows the process: 4 bytes in a 32-bit
    /// process, 8 in a 64-bit one; msg stays a 32-bit uint and the result a 32-bit int.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.ZalveriaMMSystem")]
public delegate int TFNDriverProc([THandle] nint dwDriverId, [THandle] nint hdrvr, uint msg, [THandle] nint lparam1, [THandle] nint lparam2);
    
    /// <summary>
    /// Returns void; uMsg is the one fixed 32-bit argument, the other four are pointer-sized nint.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.ZalveriaMMSystem")]
public delegate void TFNDrvCallBack([THandle] nint hdrvr, uint uMsg, [THandle] nint dwUser, [THandle] nint dw1, [THandle] nint dw2);
    
    /// <summary>
    /// lpmmioinfo is passed by ref, so the callee works on the caller's own _MMIOINFO variable and
    /// any assignment to it is seen by the caller after the call.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.ZalveriaMMSystem")]
public delegate int TFNMMIOProc(ref _MMIOINFO lpmmioinfo, uint uMessage, [THandle] nint lParam1, [THandle] nint lParam2);
    
    /// <summary>
    /// uTimerID and uMessage are fixed 32-bit uint; dwUser, dw1 and dw2 are nint and scale with
    /// pointer size.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.ZalveriaMMSystem")]
public delegate void TFNTimeCallBack(uint uTimerID, uint uMessage, [THandle] nint dwUser, [THandle] nint dw1, [THandle] nint dw2);
    
    /// <summary>
    /// Every argument and the result are 32-bit uint; no pointer-sized value appears in this
    /// signature.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.ZalveriaMMSystem")]
public delegate uint TFNYieldProc(uint mciId, uint dwYieldData);
    
    /// <summary>
    /// Eleven members, 0 to 10; ffDat is 0 and so the default for an unassigned format.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.FileSignal")]
public enum TFileFormat : byte {
        
        ffDat = 0,
        
        ffSgl = 1,
        
        ffBin = 2,
        
        ffWav = 3,
        
        ffSfs = 4,
        
        ffAsc = 5,
        
        ffDbn = 6,
        
        ffDbl = 7,
        
        ffRaw = 8,
        
        ffPCM = 9,
        
        ffTxt = 10,
    }
    
    /// <summary>
    /// ferNone is 0, so a zero-initialised error field reports no error; the listed errors are the
    /// distinct values 1 to 6, so value != ferNone detects any of them.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalProcessing")]
public enum TFilterError : byte {
        
        ferNone = 0,
        
        ferNeedTwoBands = 1,
        
        ferConsecutiveStopBands = 2,
        
        ferInvalidBand = 3,
        
        ferOverlappingBands = 4,
        
        ferRangeError = 5,
        
        ferGainRipple = 6,
    }
    
    /// <summary>
    /// Two members; fsmPositive is the zero default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.OptimalFir")]
public enum TFilterSymmetry : byte {
        
        fsmPositive = 0,
        
        fsmNegative = 1,
    }
    
    /// <summary>
    /// Fourteen members, 0 to 13. From ftHilbertIII on, members come in III/IV pairs at consecutive
    /// ordinals with each III at an even value: ftHilbertIII 4, ftHilbertIV 5, up to
    /// ftDoubleIntegratorIII 12 and ftDoubleIntegratorIV 13.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalUtils")]
public enum TFilterType : byte {
        
        /// <summary>
        /// ftLowPass to ftBandStop occupy 0 to 3, so value &lt;= ftBandStop selects exactly these
        /// four.
        /// </summary>
        ftLowPass = 0,
        
        ftHighPass = 1,
        
        ftBandPass = 2,
        
        ftBandStop = 3,
        
        ftHilbertIII = 4,
        
        ftHilbertIV = 5,
        
        ftDifferentiatorIII = 6,
        
        ftDifferentiatorIV = 7,
        
        ftDoubleDifferentiatorIII = 8,
        
        ftDoubleDifferentiatorIV = 9,
        
        ftIntegratorIII = 10,
        
        ftIntegratorIV = 11,
        
        ftDoubleIntegratorIII = 12,
        
        ftDoubleIntegratorIV = 13,
    }
    
    /// <summary>
    /// fimWindow shares value 0 with fimButter of TIirFilterMethod; the two are separate types, so
    /// C# needs an explicit cast to move a value between them.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalProcessing")]
public enum TFirFilterMethod : byte {
        
        fimWindow = 0,
        
        fimParksMcClellan = 1,
    }
    
    /// <summary>
    /// The stored value is the ordinal, not the number in the name: falp_160dB is 0 and falp_50dB2
    /// is 6. Two pairs share the number in their names (140dB and 50dB) and differ only by the 2
    /// suffix and their ordinals.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalUtils")]
public enum TFractionalImpulse : byte {
        
        falp_160dB = 0,
        
        falp_140dB = 1,
        
        falp_140dB2 = 2,
        
        falp_100dB = 3,
        
        falp_60dB = 4,
        
        falp_50dB = 5,
        
        falp_50dB2 = 6,
    }
    
    /// <summary>
    /// frSingleRecord is 0 and therefore the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.FileSignal")]
public enum TFraming : byte {
        
        frSingleRecord = 0,
        
        frAcrossAllRecords = 1,
    }
    
    /// <summary>
    /// Eighteen members, 0 to 17, with funNone last rather than at 0, so a zero-initialised field
    /// reads as funSine, not funNone.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalProcessing")]
public enum TFuncSignalType : byte {
        
        funSine = 0,
        
        funUnitImpulse = 1,
        
        funImpulse = 2,
        
        funTriangle = 3,
        
        funSquare = 4,
        
        funRandGauss = 5,
        
        funRandUniform = 6,
        
        funChirp = 7,
        
        funConstant = 8,
        
        /// <summary>
        /// funInput0 to funInput7 are consecutive from 9, so input k maps to (TFuncSignalType)(9 +
        /// k) for k from 0 to 7; k = 3 gives 12, funInput3.
        /// </summary>
        funInput0 = 9,
        
        funInput1 = 10,
        
        funInput2 = 11,
        
        funInput3 = 12,
        
        funInput4 = 13,
        
        funInput5 = 14,
        
        funInput6 = 15,
        
        funInput7 = 16,
        
        funNone = 17,
    }
    
    /// <summary>
    /// Seven members, 0 to 6; fimButter is the zero default and fimBessel is last at 6.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.IIRFilters")]
public enum TIirFilterMethod : byte {
        
        fimButter = 0,
        
        fimChebyshevI = 1,
        
        fimChebyshevII = 2,
        
        fimElliptic = 3,
        
        fimDC = 4,
        
        fimNotch = 5,
        
        fimBessel = 6,
    }
    
    /// <summary>
    /// C# always qualifies enum members by their type, so sharing the ft prefix with TFilterType
    /// causes no clash; ftStateSpaceAnalog is 0.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.IIRFilters")]
public enum TIirFrequencyTransform : byte {
        
        ftStateSpaceAnalog = 0,
        
        ftZeroPoleAnalog = 1,
        
        ftZeroPoleDiscrete = 2,
    }
    
    /// <summary>
    /// irtNumDen is 0 and so the default result form.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalProcessing")]
public enum TIirResultType : byte {
        
        irtNumDen = 0,
        
        irtZeroPole = 1,
        
        irtStateSpace = 2,
    }
    
    /// <summary>
    /// inNone is 0; the two diff members follow at 3 and 4, so value &gt;= diffOnce picks them and
    /// inOnce to inTwice (1 to 2) picks the integration members.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TIntegration : byte {
        
        inNone = 0,
        
        inOnce = 1,
        
        inTwice = 2,
        
        diffOnce = 3,
        
        diffTwice = 4,
    }
    
    /// <summary>
    /// imNone at 0 is the default; seven members run up to imJain at 6.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TInterpolationMethod : byte {
        
        imNone = 0,
        
        imNumeric = 1,
        
        imQuadratic = 2,
        
        imBarycentric = 3,
        
        imQuinnFirst = 4,
        
        imQuinnSecond = 5,
        
        imJain = 6,
    }
    
    /// <summary>
    /// The stored byte is the ordinal: ip2 is 0, ip4 1, ip6 2, ip8 3, so the number in the name
    /// equals 2 × (ordinal + 1) and is not what a cast yields.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TInterpolationPrecision : byte {
        
        ip2 = 0,
        
        ip4 = 1,
        
        ip6 = 2,
        
        ip8 = 3,
    }
    
    /// <summary>
    /// Returns void and takes a single TMtx, so with several handlers attached each is called in
    /// turn with the same z.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.AdaptiveFiltering")]
public delegate void TKalmanMeasurementEvent(Zalveria.Math.Single.TMtx z);
    
    /// <summary>
    /// Same shape as TKalmanMeasurementEvent but with the parameter named x; C# still treats the
    /// two delegate types as incompatible without an explicit conversion.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.AdaptiveFiltering")]
public delegate void TKalmanProcessEvent(Zalveria.Math.Single.TMtx x);
    
    /// <summary>
    /// lfcZeroPadded is 0 and so the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.FileSignal")]
public enum TLastFrameCheck : byte {
        
        lfcZeroPadded = 0,
        
        lfcLastFullBlock = 1,
        
        lfcAdjustLength = 2,
    }
    
    /// <summary>
    /// The stored value is the ordinal, not the number in the name: ls30 is 0, ls120 is 4, ls350 is
    /// 7. The named numbers step unevenly, so no simple formula recovers them from the ordinal.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TLogSpan : byte {
        
        ls30 = 0,
        
        ls45 = 1,
        
        ls60 = 2,
        
        ls90 = 3,
        
        ls120 = 4,
        
        ls150 = 5,
        
        ls200 = 6,
        
        ls350 = 7,
    }
    
    /// <summary>
    /// ltAbsolute is 0, the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TLogType : byte {
        
        ltAbsolute = 0,
        
        ltRelative = 1,
    }
    
    /// <summary>
    /// mmFromStart is 0, the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalUtils")]
public enum TMonitorMode : byte {
        
        mmFromStart = 0,
        
        mmFromEnd = 1,
    }
    
    /// <summary>
    /// Unlike the byte enums around it, this one is uint-based and 4 bytes wide, with values
    /// written as 0U to 2U.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.Ndspl")]
public enum TNSPAutoCorrType : uint {
        
        NSP_Normal = 0U,
        
        NSP_Biased = 1U,
        
        NSP_UnBiased = 2U,
    }
    
    /// <summary>
    /// Declared unsafe because FuncName, Context and FileName are char pointers; in C# char is a
    /// 16-bit UTF-16 unit, so each pointer addresses 2-byte elements. Status, Line and the result
    /// are 32-bit int.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.Ndspl")]
public unsafe delegate int TNSPErrorCallBack(int Status, char* FuncName, char* Context, char* FileName, int Line);
    
    /// <summary>
    /// uint-based, 0 to 3; bit 0 is set on the X members and bit 1 on the Bq members, so
    /// NSP_IirXInitBq = 3 has both and NSP_IirInit = 0 has neither.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.Ndspl")]
public enum TNSPIirInit : uint {
        
        NSP_IirInit = 0U,
        
        NSP_IirXInit = 1U,
        
        NSP_IirInitBq = 2U,
        
        NSP_IirXInitBq = 3U,
    }
    
    /// <summary>
    /// uint-based; NSP_IirNull is 0 and the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.Ndspl")]
public enum TNSPIirType : uint {
        
        NSP_IirNull = 0U,
        
        NSP_IirDefault = 1U,
        
        NSP_IirUseTapsAsPtr = 2U,
    }
    
    /// <summary>
    /// Two uint members; NSP_LmsNull at 0 is the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.Ndspl")]
public enum TNSPLmsType : uint {
        
        NSP_LmsNull = 0U,
        
        NSP_LmsDefault = 1U,
    }
    
    /// <summary>
    /// otNone is 0 and so the default; the other choices run 1 to 3.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TNormTracing : byte {
        
        otNone = 0,
        
        otFirstPeak = 1,
        
        otNthPeak = 2,
        
        otLargest = 3,
    }
    
    /// <summary>
    /// Sender is typed object, so a handler must cast it to reach the raising component's members.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public delegate void TNotifyMtxEvent(object Sender, Zalveria.Math.Single.TMtx Mtx);
    
    /// <summary>
    /// Same shape as TNotifyMtxEvent with a TVec in place of a TMtx.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public delegate void TNotifyVecEvent(object Sender, Zalveria.Math.Single.TVec Vec);
    
    /// <summary>
    /// Result is passed by ref, so a handler can read the value it receives and overwrite it. With
    /// several handlers attached each is called with the same variable, so each sees the previous
    /// handler's write and the last write is what the caller reads.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public delegate void TOnComputeStats(object Sender, ref float Result);
    
    /// <summary>
    /// Carries an int LineIndex with the sender; the delegate itself places no range on it.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalProcessing")]
public delegate void TOnResync(object Sender, int LineIndex);
    
    /// <summary>
    /// optFunction is 0 and so the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalProcessing")]
public enum TOpType : byte {
        
        optFunction = 0,
        
        optOperator = 1,
    }
    
    /// <summary>
    /// opAdd to opDiv occupy 0 to 3, so value &lt;= opDiv selects exactly those four; opNon is last
    /// at 14, so the zero default is opAdd, not opNon.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalProcessing")]
public enum TOperSignalType : byte {
        
        opAdd = 0,
        
        opSub = 1,
        
        opMul = 2,
        
        opDiv = 3,
        
        opSin = 4,
        
        opCos = 5,
        
        opTan = 6,
        
        opExp = 7,
        
        opLn = 8,
        
        opLog = 9,
        
        opAbs = 10,
        
        opRound = 11,
        
        opTrunc = 12,
        
        opLimit = 13,
        
        opNon = 14,
    }
    
    /// <summary>
    /// ptNone is 0 and therefore the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TPeakTraceMethod : byte {
        
        ptNone = 0,
        
        ptCurrent = 1,
        
        ptLargest = 2,
        
        ptAmpltHarmonics = 3,
        
        ptFreqHarmonics = 4,
    }
    
    /// <summary>
    /// pmIgnore is 0 and therefore the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
public enum TPhaseMode : byte {
        
        pmIgnore = 0,
        
        pm360 = 1,
        
        pmPhaseDelay = 2,
        
        pmGroupDelay = 3,
    }
    
    /// <summary>
    /// Two members; prPiPi at 0 is the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
public enum TPhaseRange : byte {
        
        prPiPi = 0,
        
        prZeroTwoPi = 1,
    }
    
    /// <summary>
    /// puRad is 0 and therefore the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
public enum TPhaseUnits : byte {
        
        puRad = 0,
        
        puDeg = 1,
    }
    
    /// <summary>
    /// ppParallel is 0 and so the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
public enum TPipeProcessing : byte {
        
        ppParallel = 0,
        
        ppSerial = 1,
    }
    
    /// <summary>
    /// pipeOK is 0, so a zero-initialised state reads as pipeOK.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
public enum TPipeState : byte {
        
        pipeOK = 0,
        
        pipeEnd = 1,
        
        pipeStream = 2,
        
        pipeBuffer = 3,
    }
    
    /// <summary>
    /// rmtBandPass is the zero default. Names overlap with TFilterType and TResponseType but values
    /// do not: rmtHilbert is 2, ftHilbertIII is 4 and rstHilbert is 6.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.OptimalFir")]
public enum TRemezType : byte {
        
        rmtBandPass = 0,
        
        rmtDifferentiator = 1,
        
        rmtHilbert = 2,
        
        rmtIntegrator = 3,
        
        rmtDoubleDifferentiator = 4,
        
        rmtDoubleIntegrator = 5,
    }
    
    /// <summary>
    /// Fourteen members, 0 to 13; rstUnit is 0 and the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalProcessing")]
public enum TResponseType : byte {
        
        rstUnit = 0,
        
        rstFIR = 1,
        
        rstDifferentiator = 2,
        
        rstDoubleDifferentiator = 3,
        
        rstIntegrator = 4,
        
        rstDoubleIntegrator = 5,
        
        rstHilbert = 6,
        
        rstIIR = 7,
        
        rstSavGolay = 8,
        
        rstMovingAverage = 9,
        
        rstMedian = 10,
        
        rstEnvelope = 11,
        
        rstWavelet = 12,
        
        rstIntegerDelay = 13,
    }
    
    /// <summary>
    /// rpDefault is 0, matching default(TRunningPhase).
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalUtils")]
public enum TRunningPhase : byte {
        
        rpDefault = 0,
        
        rpConstPhase = 1,
        
        rpIntegerLag = 2,
        
        rpPartial = 3,
    }
    
    /// <summary>
    /// Ten members, 0 to 9, with ssSignalCustom last. TSpectrumStatistics uses the same ss prefix
    /// with different values: ssRMS is 0 here and ssPeakAmplt is 0 there.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TSignalStatistics : byte {
        
        ssRMS = 0,
        
        ssPeak = 1,
        
        ssStdDev = 2,
        
        ssCrest = 3,
        
        ssMean = 4,
        
        ssKurtosis = 5,
        
        ssSkewness = 6,
        
        ssMax = 7,
        
        ssMin = 8,
        
        ssSignalCustom = 9,
    }
    
    /// <summary>
    /// wmSymmetric is 0 and so the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalUtils")]
public enum TSignalWindowMode : byte {
        
        wmSymmetric = 0,
        
        wmPeriodic = 1,
    }
    
    /// <summary>
    /// Twelve members, 0 to 11; wtRectangular is the default. TWaveletType and TWaveletDecomp use
    /// the same wt prefix under the same unit string, so wtHaar and wtRectangular both equal 0.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalUtils")]
public enum TSignalWindowType : byte {
        
        wtRectangular = 0,
        
        wtHanning = 1,
        
        wtHamming = 2,
        
        wtFlatTop = 3,
        
        wtBartlett = 4,
        
        wtBlackman = 5,
        
        wtBlackmanHarris = 6,
        
        wtBlackmanExact = 7,
        
        wtCosineTappered = 8,
        
        wtKaiser = 9,
        
        wtChebyshev = 10,
        
        wtExponent = 11,
    }
    
    /// <summary>
    /// srtFreq is 0 and so the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
public enum TSortType : byte {
        
        srtFreq = 0,
        
        srtAmplt = 1,
        
        srtPhase = 2,
        
        srtTime = 3,
    }
    
    /// <summary>
    /// Each member carries the value its name spells: splZero 0, splOne 1, splTwo 2.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.FileSignal")]
public enum TSpanLevel : byte {
        
        splZero = 0,
        
        splOne = 1,
        
        splTwo = 2,
    }
    
    /// <summary>
    /// smFFT is 0 and so the default; six members run up to smCZT at 5.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TSpectrumMethod : byte {
        
        smFFT = 0,
        
        smYuleWalker = 1,
        
        smBurg = 2,
        
        smCov = 3,
        
        smMCov = 4,
        
        smCZT = 5,
    }
    
    /// <summary>
    /// Twelve members, 0 to 11, with ssSpectrumCustom last.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TSpectrumStatistics : byte {
        
        ssPeakAmplt = 0,
        
        ssPeakPhase = 1,
        
        ssPeakFreq = 2,
        
        ssTHD = 3,
        
        ssTHDNoise = 4,
        
        ssSNR = 5,
        
        ssSINAD = 6,
        
        ssSFDR = 7,
        
        ssNF = 8,
        
        ssBandRMS = 9,
        
        ssMaxAmplt = 10,
        
        ssSpectrumCustom = 11,
    }
    
    /// <summary>
    /// spAmplt is 0, the default; eight members run up to spPhase at 7.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalUtils")]
public enum TSpectrumType : byte {
        
        spAmplt = 0,
        
        spRMS = 1,
        
        spPower = 2,
        
        spPeakPeak = 3,
        
        spRealCepstrum = 4,
        
        spComplex = 5,
        
        spComplexMagn = 6,
        
        spPhase = 7,
    }
    
    /// <summary>
    /// saLeft is 0 and so the default.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalUtils")]
public enum TStringAlign : byte {
        
        saLeft = 0,
        
        saRight = 1,
        
        saJustify = 2,
    }
    
    /// <summary>
    /// ttWindow is 0, the default; seven members run up to ttCplxCepstrum at 6.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
public enum TTimeTransform : byte {
        
        ttWindow = 0,
        
        ttAutoCorr = 1,
        
        ttCrossCorr = 2,
        
        ttDct = 3,
        
        ttInverseDct = 4,
        
        ttRealCepstrum = 5,
        
        ttCplxCepstrum = 6,
    }
    
    /// <summary>
    /// Two members: wtApproximation 0 and wtDetail 1.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalUtils")]
public enum TWaveletDecomp : byte {
        
        wtApproximation = 0,
        
        wtDetail = 1,
    }
    
    /// <summary>
    /// Ten members, 0 to 9; wtByFilter is last at 9.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalUtils")]
public enum TWaveletType : byte {
        
        wtHaar = 0,
        
        wtDaublet = 1,
        
        wtSymmlet = 2,
        
        wtCoiflet = 3,
        
        wtVaidyanathan = 4,
        
        wtBSpline = 5,
        
        wtBSplineDual = 6,
        
        wtLinSpline = 7,
        
        wtQuadSpline = 8,
        
        wtByFilter = 9,
    }
    
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
public partial class TMarkRecord {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTMarkRecord : Borland.Delphi.__na21253d601aa31a4612b438b {
            /// <summary>
            /// Declared with new, so MetaTMarkRecord.Instance is a separate field from any base
            /// Instance; which one a caller reads depends on the type it names.
            /// </summary>
            public static new MetaTMarkRecord Instance;
            
            /// <summary>
            /// The static constructor below calls this to build Instance.
            /// </summary>
            public MetaTMarkRecord() {
                // Stores the outer TMarkRecord type handle in the inherited FInstanceTypeHandle
                // field; this constructor sets no FClassParent.
                this.FInstanceTypeHandle = typeof(TMarkRecord).TypeHandle;
            }
            
            /// <summary>
            /// Runs before the first access to a static member or the first instance of
            /// MetaTMarkRecord.
            /// </summary>
            static MetaTMarkRecord() {
                // Instance is assigned before the next step, so the outer type's static
                // initialisation, when it runs, already finds Instance set.
                Zalveria.Signal.Single.TMarkRecord.MetaTMarkRecord.Instance = new Zalveria.Signal.Single.TMarkRecord.MetaTMarkRecord();
                // Forces TMarkRecord's static constructor to run now; the runtime runs a type's
                // static constructor at most once, so a later trigger has no further effect.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMarkRecord).TypeHandle);
            }
            
            /// <summary>
            /// Builds a new TMarkRecord through its parameterless constructor; each call returns a
            /// distinct object.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() {
                return new TMarkRecord();
            }
        }
    }
    
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
public partial class TMarkList : Zalveria.Math.Single.TList {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTMarkList : Zalveria.Math.Single.TList.__n0e4d4525bb9617f3d90c531d {
            /// <summary>
            /// Hides the base meta's Instance with new, giving TMarkList its own singleton field.
            /// </summary>
            public static new MetaTMarkList Instance;
            
            public MetaTMarkList() {
                // FInstanceTypeHandle is pointed at TMarkList.
                this.FInstanceTypeHandle = typeof(TMarkList).TypeHandle;
                // The parent meta is read from the static member __nb235c1e93c71e7796b98d39c of
                // TList's nested meta type; reading it first runs that type's static
                // initialisation if it has not run yet.
                this.FClassParent = Zalveria.Math.Single.TList.__n0e4d4525bb9617f3d90c531d.__nb235c1e93c71e7796b98d39c;
            }
            
            static MetaTMarkList() {
                // Assigned ahead of the class-constructor call so TMarkList's static
                // initialisation can already see it.
                Zalveria.Signal.Single.TMarkList.MetaTMarkList.Instance = new Zalveria.Signal.Single.TMarkList.MetaTMarkList();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMarkList).TypeHandle);
            }
            
            /// <summary>
            /// Returns a new TMarkList built with no arguments.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() {
                return new TMarkList();
            }
        }
    }
    
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
public partial class TMtxConnectItem : Zalveria.Math.Single.TMtxCollectionItem, System.IDisposable {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTMtxConnectItem : Zalveria.Math.Single.TMtxCollectionItem.__na6f6efc51780e4caa75430c7 {
            /// <summary>
            /// Singleton for TMtxConnectItem, hiding the base meta's Instance.
            /// </summary>
            public static new MetaTMtxConnectItem Instance;
            
            public MetaTMtxConnectItem() {
                this.FInstanceTypeHandle = typeof(TMtxConnectItem).TypeHandle;
                // Parent comes from the __nb235c1e93c71e7796b98d39c member of TMtxCollectionItem's
                // nested meta, the base of TMtxConnectItem.
                this.FClassParent = Zalveria.Math.Single.TMtxCollectionItem.__na6f6efc51780e4caa75430c7.__nb235c1e93c71e7796b98d39c;
            }
            
            static MetaTMtxConnectItem() {
                // Set before TMtxConnectItem's static constructor is forced on the next line.
                Zalveria.Signal.Single.TMtxConnectItem.MetaTMtxConnectItem.Instance = new Zalveria.Signal.Single.TMtxConnectItem.MetaTMtxConnectItem();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMtxConnectItem).TypeHandle);
            }
            
            /// <summary>
            /// Overrides the one-argument factory: the Collection object is handed unchanged to the
            /// TMtxConnectItem constructor.
            /// </summary>
            public override object __n44d8890f883820620ec58307(object Collection) {
                return new TMtxConnectItem(Collection);
            }
            
            /// <summary>
            /// Overrides the parameterless factory, giving a TMtxConnectItem with no collection
            /// argument.
            /// </summary>
            public override object __n44d8890f883820620ec58307() {
                return new TMtxConnectItem();
            }
        }
    }
    
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
public partial class TSignalConnectItem : TMtxConnectItem {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTSignalConnectItem : TMtxConnectItem.MetaTMtxConnectItem {
            /// <summary>
            /// Separate singleton from MetaTMtxConnectItem.Instance, though this class derives from
            /// that meta.
            /// </summary>
            public static new MetaTSignalConnectItem Instance;
            
            public MetaTSignalConnectItem() {
                this.FInstanceTypeHandle = typeof(TSignalConnectItem).TypeHandle;
                // Reading MetaTMtxConnectItem.Instance runs that meta's static constructor first
                // if needed, so the link is to a built object; the chain then runs
                // TSignalConnectItem, TMtxConnectItem, then TMtxCollectionItem's meta.
                this.FClassParent = Zalveria.Signal.Single.TMtxConnectItem.MetaTMtxConnectItem.Instance;
            }
            
            static MetaTSignalConnectItem() {
                // Instance is in place before TSignalConnectItem's static constructor is forced
                // below.
                Zalveria.Signal.Single.TSignalConnectItem.MetaTSignalConnectItem.Instance = new Zalveria.Signal.Single.TSignalConnectItem.MetaTSignalConnectItem();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSignalConnectItem).TypeHandle);
            }
            
            /// <summary>
            /// Overridden, so a call through a MetaTMtxConnectItem reference builds a
            /// TSignalConnectItem instead of a TMtxConnectItem.
            /// </summary>
            public override object __n44d8890f883820620ec58307(object Collection) {
                return new TSignalConnectItem(Collection);
            }
            
            /// <summary>
            /// Parameterless variant, also dispatched here from a MetaTMtxConnectItem reference.
            /// </summary>
            public override object __n44d8890f883820620ec58307() {
                return new TSignalConnectItem();
            }
        }
    }
    
public partial class TAnalysis : Zalveria.Math.Single.TMtxComponent {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTAnalysis : Zalveria.Math.Single.TMtxComponent.__n3af8200e0d8d4563fc0ee694 {
            /// <summary>
            /// Singleton meta for TAnalysis, which both TSignal's and TSpectrum's metas take as
            /// parent.
            /// </summary>
            public static new MetaTAnalysis Instance;
            
            public MetaTAnalysis() {
                this.FInstanceTypeHandle = typeof(TAnalysis).TypeHandle;
                // Parent is TMtxComponent's nested meta member __nb235c1e93c71e7796b98d39c,
                // matching TAnalysis's base TMtxComponent.
                this.FClassParent = Zalveria.Math.Single.TMtxComponent.__n3af8200e0d8d4563fc0ee694.__nb235c1e93c71e7796b98d39c;
            }
            
            static MetaTAnalysis() {
                // Created before TAnalysis's static constructor is forced, so that constructor
                // sees a set Instance.
                Zalveria.Signal.Single.TAnalysis.MetaTAnalysis.Instance = new Zalveria.Signal.Single.TAnalysis.MetaTAnalysis();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TAnalysis).TypeHandle);
            }
            
            /// <summary>
            /// Override of the owner-taking factory: AOwner, a Component, is passed on to the
            /// TAnalysis constructor.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                return new TAnalysis(AOwner);
            }
            
            /// <summary>
            /// Builds a TAnalysis with no owner argument.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() {
                return new TAnalysis();
            }
        }
    }
    
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
public partial class TAnalysisConnectorsCollection : TConnectorsCollection {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTAnalysisConnectorsCollection : TConnectorsCollection.MetaTConnectorsCollection {
            /// <summary>
            /// Singleton for TAnalysisConnectorsCollection, hiding the parent meta's Instance.
            /// </summary>
            public static new MetaTAnalysisConnectorsCollection Instance;
            
            public MetaTAnalysisConnectorsCollection() {
                this.FInstanceTypeHandle = typeof(TAnalysisConnectorsCollection).TypeHandle;
                // Parent is MetaTConnectorsCollection.Instance, matching the declared base
                // TConnectorsCollection; reading it triggers that meta's static constructor if it
                // has not run.
                this.FClassParent = Zalveria.Signal.Single.TConnectorsCollection.MetaTConnectorsCollection.Instance;
            }
            
            static MetaTAnalysisConnectorsCollection() {
                // Set before the outer type's static constructor is forced.
                Zalveria.Signal.Single.TAnalysisConnectorsCollection.MetaTAnalysisConnectorsCollection.Instance = new Zalveria.Signal.Single.TAnalysisConnectorsCollection.MetaTAnalysisConnectorsCollection();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TAnalysisConnectorsCollection).TypeHandle);
            }
            
            /// <summary>
            /// Returns a new TAnalysisConnectorsCollection built with no arguments.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() {
                return new TAnalysisConnectorsCollection();
            }
        }
    }
    
public partial class TConnectorsCollection : Zalveria.Math.Single.TMtxCollection {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTConnectorsCollection : Zalveria.Math.Single.TMtxCollection.__nff44f4760d77d29115d22a9e {
            /// <summary>
            /// Singleton meta for TConnectorsCollection, the parent meta of
            /// MetaTAnalysisConnectorsCollection.
            /// </summary>
            public static new MetaTConnectorsCollection Instance;
            
            public MetaTConnectorsCollection() {
                this.FInstanceTypeHandle = typeof(TConnectorsCollection).TypeHandle;
                // Parent is read from TMtxCollection's nested meta member, matching the base
                // TMtxCollection.
                this.FClassParent = Zalveria.Math.Single.TMtxCollection.__nff44f4760d77d29115d22a9e.__nb235c1e93c71e7796b98d39c;
            }
            
            static MetaTConnectorsCollection() {
                // Assigned first so TConnectorsCollection's static constructor, forced next,
                // already finds it.
                Zalveria.Signal.Single.TConnectorsCollection.MetaTConnectorsCollection.Instance = new Zalveria.Signal.Single.TConnectorsCollection.MetaTConnectorsCollection();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TConnectorsCollection).TypeHandle);
            }
            
            /// <summary>
            /// Returns a new TConnectorsCollection built with no arguments.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() {
                return new TConnectorsCollection();
            }
        }
    }
    
public partial class TSignalCollection : TAnalysisConnectorsCollection {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTSignalCollection : TAnalysisConnectorsCollection.MetaTAnalysisConnectorsCollection {
            /// <summary>
            /// Singleton meta for TSignalCollection.
            /// </summary>
            public static new MetaTSignalCollection Instance;
            
            public MetaTSignalCollection() {
                this.FInstanceTypeHandle = typeof(TSignalCollection).TypeHandle;
                // Parent is MetaTAnalysisConnectorsCollection.Instance, so the chain runs
                // TSignalCollection, TAnalysisConnectorsCollection, TConnectorsCollection, then
                // TMtxCollection's meta.
                this.FClassParent = Zalveria.Signal.Single.TAnalysisConnectorsCollection.MetaTAnalysisConnectorsCollection.Instance;
            }
            
            static MetaTSignalCollection() {
                // Set before TSignalCollection's static constructor is forced.
                Zalveria.Signal.Single.TSignalCollection.MetaTSignalCollection.Instance = new Zalveria.Signal.Single.TSignalCollection.MetaTSignalCollection();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSignalCollection).TypeHandle);
            }
            
            /// <summary>
            /// Takes an owning Component and passes it to the TSignalCollection constructor; this
            /// meta declares no parameterless factory of its own.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                return new TSignalCollection(AOwner);
            }
        }
    }
    
public partial class TSignalItem : TSignalConnectItem {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTSignalItem : TSignalConnectItem.MetaTSignalConnectItem {
            /// <summary>
            /// Singleton meta for TSignalItem.
            /// </summary>
            public static new MetaTSignalItem Instance;
            
            public MetaTSignalItem() {
                this.FInstanceTypeHandle = typeof(TSignalItem).TypeHandle;
                // Links to MetaTSignalConnectItem.Instance, giving the chain TSignalItem,
                // TSignalConnectItem, TMtxConnectItem, each link read from the parent meta's
                // Instance.
                this.FClassParent = Zalveria.Signal.Single.TSignalConnectItem.MetaTSignalConnectItem.Instance;
            }
            
            static MetaTSignalItem() {
                // Assigned before TSignalItem's static constructor is forced on the next line.
                Zalveria.Signal.Single.TSignalItem.MetaTSignalItem.Instance = new Zalveria.Signal.Single.TSignalItem.MetaTSignalItem();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSignalItem).TypeHandle);
            }
            
            /// <summary>
            /// Override, so a call through any ancestor meta reference with a Collection argument
            /// yields a TSignalItem.
            /// </summary>
            public override object __n44d8890f883820620ec58307(object Collection) {
                return new TSignalItem(Collection);
            }
            
            /// <summary>
            /// Parameterless override, building a TSignalItem with no collection.
            /// </summary>
            public override object __n44d8890f883820620ec58307() {
                return new TSignalItem();
            }
        }
    }
    
public partial class TSignal : TAnalysis {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTSignal : TAnalysis.MetaTAnalysis {
            /// <summary>
            /// Singleton meta for TSignal.
            /// </summary>
            public static new MetaTSignal Instance;
            
            public MetaTSignal() {
                this.FInstanceTypeHandle = typeof(TSignal).TypeHandle;
                // Parent is MetaTAnalysis.Instance, matching TSignal's base TAnalysis.
                this.FClassParent = Zalveria.Signal.Single.TAnalysis.MetaTAnalysis.Instance;
            }
            
            static MetaTSignal() {
                // Set before TSignal's static constructor is forced.
                Zalveria.Signal.Single.TSignal.MetaTSignal.Instance = new Zalveria.Signal.Single.TSignal.MetaTSignal();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSignal).TypeHandle);
            }
            
            /// <summary>
            /// Builds a TSignal with no arguments.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() {
                return new TSignal();
            }
            
            /// <summary>
            /// Extra overload for an IContainer, passed straight to the TSignal constructor that
            /// accepts one.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container) {
                return new TSignal(Container);
            }
            
            /// <summary>
            /// Override of the Component-owner factory; a call through a MetaTAnalysis reference
            /// reaches this and yields a TSignal.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                return new TSignal(AOwner);
            }
        }
    }
    
public partial class TSpectrumItem : TSignalConnectItem {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTSpectrumItem : TSignalConnectItem.MetaTSignalConnectItem {
            /// <summary>
            /// Singleton meta for TSpectrumItem, a sibling of TSignalItem under TSignalConnectItem.
            /// </summary>
            public static new MetaTSpectrumItem Instance;
            
            public MetaTSpectrumItem() {
                this.FInstanceTypeHandle = typeof(TSpectrumItem).TypeHandle;
                // Same parent as MetaTSignalItem: MetaTSignalConnectItem.Instance.
                this.FClassParent = Zalveria.Signal.Single.TSignalConnectItem.MetaTSignalConnectItem.Instance;
            }
            
            static MetaTSpectrumItem() {
                // Assigned before TSpectrumItem's static constructor is forced.
                Zalveria.Signal.Single.TSpectrumItem.MetaTSpectrumItem.Instance = new Zalveria.Signal.Single.TSpectrumItem.MetaTSpectrumItem();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSpectrumItem).TypeHandle);
            }
            
            /// <summary>
            /// Override taking the Collection object and passing it to the TSpectrumItem
            /// constructor.
            /// </summary>
            public override object __n44d8890f883820620ec58307(object Collection) {
                return new TSpectrumItem(Collection);
            }
            
            /// <summary>
            /// Parameterless override, building a TSpectrumItem.
            /// </summary>
            public override object __n44d8890f883820620ec58307() {
                return new TSpectrumItem();
            }
        }
    }
    
public partial class TSpectrum : TAnalysis {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTSpectrum : TAnalysis.MetaTAnalysis {
            /// <summary>
            /// Singleton meta for TSpectrum, a sibling of TSignal under TAnalysis.
            /// </summary>
            public static new MetaTSpectrum Instance;
            
            public MetaTSpectrum() {
                this.FInstanceTypeHandle = typeof(TSpectrum).TypeHandle;
                // Parent is MetaTAnalysis.Instance, as for MetaTSignal.
                this.FClassParent = Zalveria.Signal.Single.TAnalysis.MetaTAnalysis.Instance;
            }
            
            static MetaTSpectrum() {
                // Set before TSpectrum's static constructor is forced.
                Zalveria.Signal.Single.TSpectrum.MetaTSpectrum.Instance = new Zalveria.Signal.Single.TSpectrum.MetaTSpectrum();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSpectrum).TypeHandle);
            }
            
            /// <summary>
            /// Builds a TSpectrum with no arguments.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() {
                return new TSpectrum();
            }
            
            /// <summary>
            /// IContainer overload, passed to the matching TSpectrum constructor.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container) {
                return new TSpectrum(Container);
            }
            
            /// <summary>
            /// Override of the Component-owner factory; through a MetaTAnalysis reference it yields
            /// a TSpectrum.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                return new TSpectrum(AOwner);
            }
        }
    }
    
    [Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
public partial class TSpectrumCollection : TAnalysisConnectorsCollection {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTSpectrumCollection : TAnalysisConnectorsCollection.MetaTAnalysisConnectorsCollection {
            /// <summary>
            /// Singleton meta for TSpectrumCollection, a sibling of TSignalCollection.
            /// </summary>
            public static new MetaTSpectrumCollection Instance;
            
            public MetaTSpectrumCollection() {
                this.FInstanceTypeHandle = typeof(TSpectrumCollection).TypeHandle;
                // Parent is MetaTAnalysisConnectorsCollection.Instance, matching the declared
                // base.
                this.FClassParent = Zalveria.Signal.Single.TAnalysisConnectorsCollection.MetaTAnalysisConnectorsCollection.Instance;
            }
            
            static MetaTSpectrumCollection() {
                // Assigned before TSpectrumCollection's static constructor is forced.
                Zalveria.Signal.Single.TSpectrumCollection.MetaTSpectrumCollection.Instance = new Zalveria.Signal.Single.TSpectrumCollection.MetaTSpectrumCollection();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSpectrumCollection).TypeHandle);
            }
            
            /// <summary>
            /// Takes an owning Component and passes it to the TSpectrumCollection constructor.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                return new TSpectrumCollection(AOwner);
            }
        }
    }
    
public partial class TAnalysisList {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTAnalysisList : Zalveria.Math.Single.TMtxComponent.__n3af8200e0d8d4563fc0ee694 {
            /// <summary>
            /// Singleton meta for TAnalysisList, parent meta of both MetaTSignalList and
            /// MetaTSpectrumList.
            /// </summary>
            public static new MetaTAnalysisList Instance;
            
            public MetaTAnalysisList() {
                this.FInstanceTypeHandle = typeof(TAnalysisList).TypeHandle;
                // Parent is the same TMtxComponent meta member that MetaTAnalysis uses.
                this.FClassParent = Zalveria.Math.Single.TMtxComponent.__n3af8200e0d8d4563fc0ee694.__nb235c1e93c71e7796b98d39c;
            }
            
            static MetaTAnalysisList() {
                // Set before TAnalysisList's static constructor is forced.
                Zalveria.Signal.Single.TAnalysisList.MetaTAnalysisList.Instance = new Zalveria.Signal.Single.TAnalysisList.MetaTAnalysisList();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TAnalysisList).TypeHandle);
            }
            
            /// <summary>
            /// Builds a TAnalysisList with no arguments.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() {
                return new TAnalysisList();
            }
            
            /// <summary>
            /// Override of the Component-owner factory inherited from TMtxComponent's meta,
            /// building a TAnalysisList.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                return new TAnalysisList(AOwner);
            }
        }
    }
    
public partial class TSignalList {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTSignalList : TAnalysisList.MetaTAnalysisList {
            /// <summary>
            /// Singleton meta for TSignalList.
            /// </summary>
            public static new MetaTSignalList Instance;
            
            public MetaTSignalList() {
                this.FInstanceTypeHandle = typeof(TSignalList).TypeHandle;
                // Parent is MetaTAnalysisList.Instance; reading it runs that meta's static
                // constructor first if needed.
                this.FClassParent = Zalveria.Signal.Single.TAnalysisList.MetaTAnalysisList.Instance;
            }
            
            static MetaTSignalList() {
                // Assigned before TSignalList's static constructor is forced.
                Zalveria.Signal.Single.TSignalList.MetaTSignalList.Instance = new Zalveria.Signal.Single.TSignalList.MetaTSignalList();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSignalList).TypeHandle);
            }
            
            /// <summary>
            /// Builds a TSignalList with no arguments.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() {
                return new TSignalList();
            }
            
            /// <summary>
            /// IContainer overload, passed to the TSignalList constructor.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container) {
                return new TSignalList(Container);
            }
            
            /// <summary>
            /// Override; a call through a MetaTAnalysisList reference with a Component yields a
            /// TSignalList.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                return new TSignalList(AOwner);
            }
        }
    }
    
public partial class TSpectrumList {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTSpectrumList : TAnalysisList.MetaTAnalysisList {
            /// <summary>
            /// Singleton meta for TSpectrumList.
            /// </summary>
            public static new MetaTSpectrumList Instance;
            
            public MetaTSpectrumList() {
                this.FInstanceTypeHandle = typeof(TSpectrumList).TypeHandle;
                // Parent is MetaTAnalysisList.Instance, as for MetaTSignalList.
                this.FClassParent = Zalveria.Signal.Single.TAnalysisList.MetaTAnalysisList.Instance;
            }
            
            static MetaTSpectrumList() {
                // Assigned before TSpectrumList's static constructor is forced.
                Zalveria.Signal.Single.TSpectrumList.MetaTSpectrumList.Instance = new Zalveria.Signal.Single.TSpectrumList.MetaTSpectrumList();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSpectrumList).TypeHandle);
            }
            
            /// <summary>
            /// Builds a TSpectrumList with no arguments.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() {
                return new TSpectrumList();
            }
            
            /// <summary>
            /// IContainer overload, passed to the TSpectrumList constructor.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container) {
                return new TSpectrumList(Container);
            }
            
            /// <summary>
            /// Override; through a MetaTAnalysisList reference with a Component it yields a
            /// TSpectrumList.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                return new TSpectrumList(AOwner);
            }
        }
    }
    
public partial class TStreamedList {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTStreamedList : Zalveria.Math.Single.TList.__n0e4d4525bb9617f3d90c531d {
            /// <summary>
            /// Singleton meta for TStreamedList.
            /// </summary>
            public static new MetaTStreamedList Instance;
            
            public MetaTStreamedList() {
                this.FInstanceTypeHandle = typeof(TStreamedList).TypeHandle;
                // Parent is TList's nested meta member, the same source MetaTMarkList uses.
                this.FClassParent = Zalveria.Math.Single.TList.__n0e4d4525bb9617f3d90c531d.__nb235c1e93c71e7796b98d39c;
            }
            
            static MetaTStreamedList() {
                // Set before TStreamedList's static constructor is forced.
                Zalveria.Signal.Single.TStreamedList.MetaTStreamedList.Instance = new Zalveria.Signal.Single.TStreamedList.MetaTStreamedList();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TStreamedList).TypeHandle);
            }
            
            /// <summary>
            /// Returns a new TStreamedList built with no arguments.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() {
                return new TStreamedList();
            }
        }
    }
    
public partial class TStreamTemplates {
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(false)]
public partial class MetaTStreamTemplates : Borland.Delphi.__na21253d601aa31a4612b438b {
            /// <summary>
            /// Singleton meta for TStreamTemplates.
            /// </summary>
            public static new MetaTStreamTemplates Instance;
            
            public MetaTStreamTemplates() {
                // Like MetaTMarkRecord, this meta derives straight from the Borland.Delphi base
                // and its constructor sets no FClassParent.
                this.FInstanceTypeHandle = typeof(TStreamTemplates).TypeHandle;
            }
            
            static MetaTStreamTemplates() {
                // Assigned before TStreamTemplates' static constructor is forced.
                Zalveria.Signal.Single.TStreamTemplates.MetaTStreamTemplates.Instance = new Zalveria.Signal.Single.TStreamTemplates.MetaTStreamTemplates();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TStreamTemplates).TypeHandle);
            }
            
            /// <summary>
            /// Takes an owning Component and passes it to the TStreamTemplates constructor; no
            /// parameterless factory is declared here.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                return new TStreamTemplates(AOwner);
            }
        }
    }
}
