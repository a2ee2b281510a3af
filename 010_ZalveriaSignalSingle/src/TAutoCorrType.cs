/*
 * Enumerates the autocorrelation kinds ctNormal, ctBiased and ctUnbiased, stored in one byte.
 */
namespace Zalveria.Signal.Single {
    [Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
    public enum TAutoCorrType : byte {
    	ctNormal = 0,
    	ctBiased = 1,
    	ctUnbiased = 2,
    }
}
