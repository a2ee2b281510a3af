/*
 * Runs the static initialisers of the runtime unit and four math units, in a fixed order, the
 * first time AdaptiveFiltering is used, then calls InitializeUnits. The class keeps no instance
 * data; all shared state sits in those units' static initialisers.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using System;
using System.Runtime.CompilerServices;

namespace Zalveria.Signal.Single.Units
{
    /// <summary>Class <c>zalveria.signal.single.units.adaptivefiltering</c></summary>
    public sealed class AdaptiveFiltering
    {
        /// <summary>
        /// Runs once, before any static member is first used, so an outside call to InitializeUnits
        /// always comes after the dependency setup.
        /// </summary>
        static AdaptiveFiltering()
        {
            // Asking for this class's own initialiser while it is already running on this thread
            // returns without running it again.
            RuntimeHelpers.RunClassConstructor(typeof(AdaptiveFiltering).TypeHandle);
            // The dependency units are initialised in this order before InitializeUnits runs.
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.Math387).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.MtxVec).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.MtxVecBase).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.AbstractMtxVec).TypeHandle);
            InitializeUnits();
        }
        /// <summary>
        /// InitializeUnits has an empty body, so calling it has no effect of its own.
        /// </summary>
        public static void InitializeUnits()
        {
        }
        sealed class TypeReferences
        {
            TBaseKalmanFilter TBaseKalmanFilter;
            TKalmanFilter TKalmanFilter;
            TKalmanMeasurementEvent TKalmanMeasurementEvent;
            TKalmanProcessEvent TKalmanProcessEvent;
            TExtendedKalmanFilter TExtendedKalmanFilter;
        }
    }
}
