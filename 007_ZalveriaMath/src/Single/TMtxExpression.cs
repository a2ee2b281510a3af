/*
 * Stores expression text with named variables and evaluates real-valued expressions over them.
 * TExprContext carries the text and a TNamedVariables list whose entries each hold a TValueRec
 * value, and TMtxFunctionEvaluator keeps one such context for the designer. TMtxExpression copies
 * a context in with LoadContext, which splits the text into statements and parses each once
 * without evaluating. That pass raises syntax errors early and adds every variable name read or
 * assigned to its own list. EvaluateDouble reparses the same statements with evaluation on, and
 * RetriveContext copies statements and variables back out; the parser methods share the src, pos
 * and eval fields, so one statement is parsed at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>Kind of value a variable holds.</summary>
    public enum TValueType
    {
        VT_UNDEFINED,
        VT_DOUBLE,
        VT_COMPLEX,
        VT_VECTOR,
        VT_MATRIX,
    }

    /// <summary>The value of a variable: undefined, a real or complex number, a vector or a matrix.</summary>
    public class TValueRec
    {
        /// <summary>
        /// FVector and FMatrix are created on the first DefineVector or DefineMatrix and kept
        /// afterwards; switching to another type or calling Undefine only changes FValueType, so a
        /// later DefineVector finds the earlier vector again.
        /// </summary>
        private TValueType FValueType;
        private TVec FVector;
        private TMtx FMatrix;

        public TValueType ValueType { get { return FValueType; } }

        /// <summary>
        /// DoubleValue and ComplexValue can be set in any state; setting them does not change the
        /// type, so callers also call DefineDouble or DefineComplex, as TMtxExpression.Statement
        /// does.
        /// </summary>
        public double DoubleValue { get; set; }

        public TCplx ComplexValue { get; set; }

        /// <summary>The vector; created by DefineVector, null before.</summary>
        public TVec VectorValue { get { return FVector; } }

        /// <summary>The matrix; created by DefineMatrix, null before.</summary>
        public TMtx MatrixValue { get { return FMatrix; } }

        public void DefineDouble() { FValueType = TValueType.VT_DOUBLE; }

        public void DefineComplex() { FValueType = TValueType.VT_COMPLEX; }

        public void DefineVector()
        {
            if (FVector == null) FVector = new TVec();
            FValueType = TValueType.VT_VECTOR;
        }

        public void DefineMatrix()
        {
            if (FMatrix == null) FMatrix = new TMtx();
            FValueType = TValueType.VT_MATRIX;
        }

        public void Undefine() { FValueType = TValueType.VT_UNDEFINED; }

        /// <summary>Copies the type and the values of Src.</summary>
        public void Assign(TValueRec Src)
        {
            if (ReferenceEquals(Src, this)) return;
            FValueType = Src.FValueType;
            DoubleValue = Src.DoubleValue;
            ComplexValue = Src.ComplexValue;
            // Vector and matrix are copied into this record's own objects, created here if
            // missing; when Src has none, this record's existing one is left as it is and only
            // FValueType decides which part is read.
            if (Src.FVector != null) { if (FVector == null) FVector = new TVec(); FVector.Copy(Src.FVector); }
            if (Src.FMatrix != null) { if (FMatrix == null) FMatrix = new TMtx(); FMatrix.Copy(Src.FMatrix); }
        }

        /// <summary>Short text of the value, e.g. "1.5", "1+2i", "Vector[3]", "Matrix[2x3]".</summary>
        public string AsString
        {
            get
            {
                switch (FValueType)
                {
                    // "R" with the invariant culture gives round-trip text with '.' as decimal
                    // separator whatever the current culture, so 1.5 shows as "1.5".
                    case TValueType.VT_DOUBLE: return DoubleValue.ToString("R", CultureInfo.InvariantCulture);
                    case TValueType.VT_COMPLEX: return Math387.FormatCplx(ComplexValue, "", "");
                    // Vectors and matrices show only their size, plus ", complex" for complex
                    // data, e.g. a complex vector of 3 elements gives "Vector[3, complex]".
                    case TValueType.VT_VECTOR: return "Vector[" + FVector.Length + (FVector.Complex ? ", complex]" : "]");
                    case TValueType.VT_MATRIX: return "Matrix[" + FMatrix.Rows + "x" + FMatrix.Cols + (FMatrix.Complex ? ", complex]" : "]");
                }
                return "Undefined";
            }
        }
    }

    /// <summary>A variable of an expression context: its name and value.</summary>
    public class TNamedVariable
    {
        public TNamedVariable(string VarName)
        {
            this.VarName = VarName;
            // Value is created here and its setter is private, so it is never null; a new variable
            // starts as VT_UNDEFINED.
            Value = new TValueRec();
        }

        public string VarName { get; set; }

        public TValueRec Value { get; private set; }

        public void Free() { }
    }

    /// <summary>The variables of an expression context, in the order they were added.</summary>
    public class TNamedVariables
    {
        private readonly List<TNamedVariable> items = new List<TNamedVariable>();

        public int Count { get { return items.Count; } }

        public TNamedVariable this[int index] { get { return items[index]; } }

        /// <summary>Adds an undefined variable named VarName.</summary>
        public TNamedVariable Add(string VarName)
        {
            // Add does not look for an existing name, so duplicates can be added here;
            // TMtxExpression.Variable calls Find first and only adds when nothing matches.
            TNamedVariable v = new TNamedVariable(VarName);
            items.Add(v);
            return v;
        }

        public void Remove(TNamedVariable Item) { items.Remove(Item); }

        public void Clear() { items.Clear(); }

        /// <summary>The variable named VarName (names ignore case), or null.</summary>
        internal TNamedVariable Find(string VarName)
        {
            // Case is ignored, so "X" finds a variable named "x"; with duplicate names the first
            // one added is returned.
            return items.Find(v => string.Equals(v.VarName, VarName, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>Expression text with its variables, as edited by ExprContextEditor and used by TMtxExpression.</summary>
    public class TExprContext
    {
        public TExprContext()
        {
            Expression = "";
            Variables = new TNamedVariables();
        }

        /// <summary>One or more expressions, separated by ';' or line breaks; "name = expr" assigns a variable.</summary>
        public string Expression { get; set; }

        public TNamedVariables Variables { get; private set; }

        /// <summary>Copies the expression and the variables (with their values) of Src.</summary>
        public void Assign(TExprContext Src)
        {
            if (ReferenceEquals(Src, this)) return;
            Expression = Src.Expression;
            // The variables are rebuilt as new TNamedVariable objects whose values are assigned
            // from Src's, in Src's order.
            Variables.Clear();
            for (int i = 0; i < Src.Variables.Count; i++) Variables.Add(Src.Variables[i].VarName).Value.Assign(Src.Variables[i].Value);
        }
    }

    /// <summary>
    /// Evaluates real expressions over named variables. LoadContext takes the expressions and the
    /// variables of a context; names that are neither constants nor functions become variables
    /// (undefined until assigned). EvaluateDouble runs the expressions in order, "name = expr"
    /// assigning a real variable, and returns the value of the last one. RetriveContext writes the
    /// expressions and all variables, with their current values, back to a context.
    /// Grammar: numbers, names, name(args), ( ), unary + -, ^ (right associative, above unary
    /// minus), * /, + -. Names ignore case.
    /// </summary>
    public class TMtxExpression
    {
        /// <summary>
        /// Primary matches constant names before variables, so reading pi or e always gives the
        /// constant, even after a statement assigns a variable of that name.
        /// </summary>
        private static readonly string[] constNames = { "pi", "e" };
        private static readonly double[] constValues = { System.Math.PI, System.Math.E };
        private static readonly string[] constHelp = { "pi: ratio of a circle's circumference to its diameter", "e: base of the natural logarithm" };

        private delegate double Fn(double[] a);

        private sealed class Func
        {
            public string Name; public int Args; public Fn F; public string Help;
            public Func(string n, int a, Fn f, string h) { Name = n; Args = a; F = f; Help = h; }
        }

        /// <summary>
        /// Args is the exact number of comma-separated arguments Primary parses before it demands
        /// ')'.
        /// </summary>
        private static readonly Func[] functions =
        {
            new Func("abs", 1, a => System.Math.Abs(a[0]), "abs(x): absolute value"),
            new Func("sqrt", 1, a => System.Math.Sqrt(a[0]), "sqrt(x): square root"),
            new Func("exp", 1, a => System.Math.Exp(a[0]), "exp(x): e to the power x"),
            new Func("ln", 1, a => System.Math.Log(a[0]), "ln(x): natural logarithm"),
            new Func("log10", 1, a => System.Math.Log10(a[0]), "log10(x): base 10 logarithm"),
            new Func("sin", 1, a => System.Math.Sin(a[0]), "sin(x): sine (radians)"),
            new Func("cos", 1, a => System.Math.Cos(a[0]), "cos(x): cosine (radians)"),
            new Func("tan", 1, a => System.Math.Tan(a[0]), "tan(x): tangent (radians)"),
            new Func("arcsin", 1, a => System.Math.Asin(a[0]), "arcsin(x): inverse sine"),
            new Func("arccos", 1, a => System.Math.Acos(a[0]), "arccos(x): inverse cosine"),
            new Func("arctan", 1, a => System.Math.Atan(a[0]), "arctan(x): inverse tangent"),
            new Func("sinh", 1, a => System.Math.Sinh(a[0]), "sinh(x): hyperbolic sine"),
            new Func("cosh", 1, a => System.Math.Cosh(a[0]), "cosh(x): hyperbolic cosine"),
            new Func("tanh", 1, a => System.Math.Tanh(a[0]), "tanh(x): hyperbolic tangent"),
            new Func("floor", 1, a => System.Math.Floor(a[0]), "floor(x): largest integer not above x"),
            new Func("ceil", 1, a => System.Math.Ceiling(a[0]), "ceil(x): smallest integer not below x"),
            new Func("round", 1, a => System.Math.Round(a[0], MidpointRounding.AwayFromZero), "round(x): nearest integer, halves away from zero"),
            new Func("min", 2, a => System.Math.Min(a[0], a[1]), "min(x, y): the smaller value"),
            new Func("max", 2, a => System.Math.Max(a[0], a[1]), "max(x, y): the larger value"),
            new Func("arctan2", 2, a => System.Math.Atan2(a[0], a[1]), "arctan2(y, x): angle of the point (x, y)"),
        };

        private static readonly string[,] operators =
        {
            { "+", "x + y: addition" }, { "-", "x - y: subtraction" }, { "*", "x * y: multiplication" },
            { "/", "x / y: division" }, { "^", "x ^ y: x to the power y" }, { "=", "name = x: assigns x to a variable" },
            { "-@", "-x: negation" },
        };

        /// <summary>
        /// text keeps the whole expression for RetriveContext, while exprs holds only the non-blank
        /// statements.
        /// </summary>
        private string text = "";
        private readonly List<string> exprs = new List<string>();
        private readonly TNamedVariables vars = new TNamedVariables();

        // parser state
        private string src;
        /// <summary>
        /// src is the statement being parsed, pos the index of the next unread character, eval
        /// whether values are computed; with eval off, function calls and variables yield 0, so
        /// only syntax and names are checked.
        /// </summary>
        private int pos;
        private bool eval;

        /// <summary>Number of expressions loaded.</summary>
        public int ExprCount { get { return exprs.Count; } }

        /// <summary>Takes the expressions and variables of Context and detects the variables the expressions use.</summary>
        public void LoadContext(TExprContext Context)
        {
            // A null Expression is treated as empty, which leaves no statements.
            text = Context.Expression ?? "";
            vars.Clear();
            // Variables are copied into new records, so evaluating changes Context only through
            // RetriveContext.
            for (int i = 0; i < Context.Variables.Count; i++) vars.Add(Context.Variables[i].VarName).Value.Assign(Context.Variables[i].Value);
            exprs.Clear();
            // Splitting on '\r' and '\n' separately turns a "\r\n" line break into an empty piece,
            // which the blank test drops; pieces keep their surrounding spaces, which the parser
            // skips.
            foreach (string s in text.Split(new char[] { ';', '\n', '\r' }))
                if (s.Trim().Length > 0) exprs.Add(s);
            // Dry parse: syntax errors are raised here, and each variable read or assigned enters
            // vars in the order first met, e.g. "y = x + 1" adds x, then y.
            eval = false;
            foreach (string s in exprs) Statement(s);
        }

        /// <summary>Writes the expressions and the variables with their current values to Context.</summary>
        public void RetriveContext(TExprContext Context)
        {
            Context.Expression = text;
            Context.Variables.Clear();
            for (int i = 0; i < vars.Count; i++) Context.Variables.Add(vars[i].VarName).Value.Assign(vars[i].Value);
        }

        /// <summary>Evaluates the expressions in order and returns the value of the last one.</summary>
        public double EvaluateDouble()
        {
            if (exprs.Count == 0) Math387.ERaise("EvaluateDouble: no expression");
            // eval stays set after the call and assignments remain in vars, so a second call
            // starts from the values the first one left; within a call each statement sees the
            // assignments made before it.
            eval = true;
            double r = 0;
            foreach (string s in exprs) r = Statement(s);
            return r;
        }

        /// <summary>Names of the constants, their help texts in Help (both lists are cleared first).</summary>
        public void GetConstList(TStringList Names, TStringList Help)
        {
            Names.Clear(); Help.Clear();
            for (int i = 0; i < constNames.Length; i++) { Names.Add(constNames[i]); Help.Add(constHelp[i]); }
        }

        /// <summary>Names of the functions, written "name()" when Brackets is set; help texts in Help.</summary>
        public void GetFuncList(TStringList Names, TStringList Help, bool Brackets)
        {
            Names.Clear(); Help.Clear();
            foreach (Func f in functions) { Names.Add(Brackets ? f.Name + "()" : f.Name); Help.Add(f.Help); }
        }

        /// <summary>The operators; the unary minus is listed as "-@".</summary>
        public void GetOperList(TStringList Names, TStringList Help)
        {
            Names.Clear(); Help.Clear();
            // GetLength(0) is the number of rows, one per operator.
            for (int i = 0; i < operators.GetLength(0); i++) { Names.Add(operators[i, 0]); Help.Add(operators[i, 1]); }
        }

        // ---- parser: evaluates when eval is set, else only records the variable names ----

        private double Statement(string s)
        {
            src = s;
            pos = 0;
            // A leading name followed by '=' makes an assignment; otherwise pos goes back to the
            // start, so "sin(x)" or "x + 1" is reparsed whole as an expression.
            int save = pos;
            string name = Name();
            Skip();
            double r;
            if (name != null && pos < src.Length && src[pos] == '=')
            {
                pos++;
                // The right side is parsed before the target is looked up, which is why x enters
                // vars before y in "y = x + 1"; in "a = b = 1" the second '=' is left over and
                // raises at the end check.
                r = Expr();
                TNamedVariable v = Variable(name);
                // DefineDouble turns the variable into a real even if it held a vector or matrix
                // before.
                if (eval) { v.Value.DefineDouble(); v.Value.DoubleValue = r; }
            }
            else
            {
                pos = save;
                r = Expr();
            }
            Skip();
            // Anything left after the expression is an error, e.g. "2 3" stops after 2 and raises
            // at '3'.
            if (pos < src.Length) Math387.ERaise("Expression: unexpected '" + src[pos] + "' in \"" + src.Trim() + "\"");
            return r;
        }

        private TNamedVariable Variable(string name)
        {
            // Find before Add keeps one variable per name, regardless of case.
            return vars.Find(name) ?? vars.Add(name);
        }

        private void Skip()
        {
            while (pos < src.Length && char.IsWhiteSpace(src[pos])) pos++;
        }

        private bool Take(char c)
        {
            // Take skips whitespace first, so operators and brackets may be surrounded by spaces.
            Skip();
            if (pos < src.Length && src[pos] == c) { pos++; return true; }
            return false;
        }

        private string Name()
        {
            Skip();
            int p = pos;
            // A name starts with a letter or '_' and goes on with letters, digits or '_'; null
            // means no name here, with pos moved only past skipped whitespace.
            if (pos < src.Length && (char.IsLetter(src[pos]) || src[pos] == '_'))
                while (pos < src.Length && (char.IsLetterOrDigit(src[pos]) || src[pos] == '_')) pos++;
            return pos > p ? src.Substring(p, pos - p) : null;
        }

        private double Expr()
        {
            // Left-associative: 8 - 3 - 2 loops as (8 - 3) - 2 = 3.
            double r = Term();
            while (true)
            {
                if (Take('+')) r += Term();
                else if (Take('-')) r -= Term();
                else return r;
            }
        }

        private double Term()
        {
            double r = Unary();
            while (true)
            {
                if (Take('*')) r *= Unary();
                else if (Take('/')) r /= Unary();
                else return r;
            }
        }

        private double Unary()
        {
            // The operand after '-' goes through Unary again, which parses the power first: -2^2 =
            // -(2^2) = -4.
            if (Take('-')) return -Unary();
            if (Take('+')) return Unary();
            double b = Primary();
            // The exponent is parsed by Unary, which makes '^' right-associative and allows a
            // sign: 2^3^2 = 2^(3^2) = 512, and 2^-1 = 0.5.
            return Take('^') ? System.Math.Pow(b, Unary()) : b;
        }

        private double Primary()
        {
            Skip();
            if (pos >= src.Length) Math387.ERaise("Expression: unexpected end of \"" + src.Trim() + "\"");
            char c = src[pos];
            // A number starts with a digit or '.', so ".5" is accepted; digits and dots are
            // collected together and double.Parse with the invariant culture decides whether they
            // form a number.
            if (char.IsDigit(c) || c == '.')
            {
                int p = pos;
                while (pos < src.Length && (char.IsDigit(src[pos]) || src[pos] == '.')) pos++;
                // An exponent is taken only when 'e' is followed by digits, with an optional sign:
                // "2e-3" reads 0.002, while in "2e" the 'e' stays unread and Statement raises at
                // it.
                if (pos < src.Length && (src[pos] == 'e' || src[pos] == 'E'))
                {
                    int q = pos + 1;
                    if (q < src.Length && (src[q] == '+' || src[q] == '-')) q++;
                    if (q < src.Length && char.IsDigit(src[q])) { pos = q; while (pos < src.Length && char.IsDigit(src[pos])) pos++; }
                }
                return double.Parse(src.Substring(p, pos - p), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            if (Take('('))
            {
                double r = Expr();
                if (!Take(')')) Math387.ERaise("Expression: ')' expected in \"" + src.Trim() + "\"");
                return r;
            }
            string name = Name();
            if (name == null) Math387.ERaise("Expression: unexpected '" + c + "' in \"" + src.Trim() + "\"");
            // A name followed by '(' is always a function call; its arguments are parsed even with
            // eval off, so variables inside them are recorded.
            if (Take('('))
            {
                Func f = Array.Find(functions, x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                if (f == null) Math387.ERaise("Expression: unknown function " + name);
                double[] a = new double[f.Args];
                for (int i = 0; i < f.Args; i++)
                {
                    // Too few arguments fail on the missing ','; too many fail at the ')' check
                    // below, e.g. min(1, 2, 3) stops at the second comma.
                    if (i > 0 && !Take(',')) Math387.ERaise("Expression: " + name + " takes " + f.Args + " arguments");
                    a[i] = Expr();
                }
                if (!Take(')')) Math387.ERaise("Expression: ')' expected after the arguments of " + name);
                return eval ? f.F(a) : 0;
            }
            for (int i = 0; i < constNames.Length; i++)
                if (string.Equals(constNames[i], name, StringComparison.OrdinalIgnoreCase)) return constValues[i];
            TNamedVariable v = Variable(name);
            // During the dry parse the variable is only recorded, whatever its type.
            if (!eval) return 0;
            switch (v.Value.ValueType)
            {
                case TValueType.VT_DOUBLE: return v.Value.DoubleValue;
                case TValueType.VT_COMPLEX:
                    // A complex value with zero imaginary part is read as its real part; a nonzero
                    // imaginary part, a vector or a matrix ends at the "not a real number" error.
                    if (v.Value.ComplexValue.Im == 0) return v.Value.ComplexValue.Re;
                    break;
                case TValueType.VT_UNDEFINED:
                    Math387.ERaise("Expression: variable " + name + " is undefined");
                    break;
            }
            Math387.ERaise("Expression: variable " + name + " is not a real number");
            return 0;
        }
    }

    /// <summary>Component that holds an expression context (edited at design time with ExprContextEditor).</summary>
    [Designer(typeof(Controls.MtxFunctionEvaluatorEditor))]
    public class TMtxFunctionEvaluator : TMtxComponent
    {
        /// <summary>
        /// The field is readonly and Context has no setter, so the designer's Content serialization
        /// fills this one object rather than replacing it.
        /// </summary>
        private readonly TExprContext context = new TExprContext();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TExprContext Context
        {
            get { return context; }
        }
    }
}
