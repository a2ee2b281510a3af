namespace Zalveria.Signal.Single.Units
{
	/// <summary>
	/// SignalProcessing: the unit of the processing components (generator, filters, multirate,
	/// buffers); its helpers and the names of the generator's functions and operators.
	/// </summary>
	public sealed class SignalProcessing
	{
		/// <summary>Number of items in A; 0 for null.</summary>
		public static int aGetLength(object[] A)
		{
			return A == null ? 0 : A.Length;
		}

		/// <summary>Name of a generator function, as the generator editor lists it.</summary>
		public static string FuncToString(TFuncSignalType Func)
		{
			switch (Func)
			{
				case TFuncSignalType.funSine: return "Sine";
				case TFuncSignalType.funUnitImpulse: return "Unit impulse";
				case TFuncSignalType.funImpulse: return "Impulse";
				case TFuncSignalType.funTriangle: return "Triangle";
				case TFuncSignalType.funSquare: return "Square";
				case TFuncSignalType.funRandGauss: return "RandGauss";
				case TFuncSignalType.funRandUniform: return "RandUniform";
				case TFuncSignalType.funChirp: return "Chirp";
				case TFuncSignalType.funConstant: return "Constant";
				case TFuncSignalType.funNone: return "";
				default: return "Input " + ((int)Func - (int)TFuncSignalType.funInput0);
			}
		}

		/// <summary>Name of a generator operator, as the generator editor lists it.</summary>
		public static string OpToString(TOperSignalType Oper)
		{
			switch (Oper)
			{
				case TOperSignalType.opAdd: return "+";
				case TOperSignalType.opSub: return "-";
				case TOperSignalType.opMul: return "*";
				case TOperSignalType.opDiv: return "/";
				case TOperSignalType.opSin: return "Sin";
				case TOperSignalType.opCos: return "Cos";
				case TOperSignalType.opTan: return "Tan";
				case TOperSignalType.opExp: return "Exp";
				case TOperSignalType.opLn: return "Ln";
				case TOperSignalType.opLog: return "Log";
				case TOperSignalType.opAbs: return "Abs";
				case TOperSignalType.opRound: return "Round";
				case TOperSignalType.opTrunc: return "Trunc";
				case TOperSignalType.opLimit: return "Limit";
				default: return "";
			}
		}
	}
}
