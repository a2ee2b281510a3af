/*
 * Holds the constant "Zalveria.Stats" and a static constructor that makes sure the class
 * constructors of the listed math, statistics, regression, string and probability units run before
 * this class is used. After that, the constructor calls InitializeStatTools, which has an empty
 * body.
 */
using System;using System.IO;using System.Text;using System.Collections;using System.Reflection;using System.Runtime.InteropServices;using System.Runtime.CompilerServices;using System.Collections.Specialized;using Borland.Delphi;using Borland.Delphi.Units;using Zalveria;using Zalveria.Math;using Zalveria.Math.Single;using Zalveria.Math.Single.Units;namespace Zalveria.Stats.Single.Units {
    public sealed class StatTools {
        public const string ZalveriaResStatsToolName = "Zalveria.Stats";
        /// <summary>
        /// The listed units are started in this order, and then InitializeStatTools is called.
        /// </summary>
        static StatTools() {
            RuntimeHelpers.RunClassConstructor(typeof(StatTools).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.Math387).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.MtxVec).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.Optimization).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Statistics).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Regress).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.MtxBaseComp).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.MtxStrings).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.Probabilities).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.AbstractMtxVec).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.MtxVecBase).TypeHandle);
            InitializeStatTools();
        }
        /// <summary>
        /// Has no body, so calling it has no effect beyond the static constructor having run.
        /// </summary>
        public static void InitializeStatTools() {
        }
    }
}
