namespace Zalveria.Signal.Single {
    using Zalveria.Math.Single;
    using Borland.Delphi;
    using System;
    
    
    /// <summary>
    /// TBaseKalmanFilter класс.
    /// </summary>
    public partial class TBaseKalmanFilter : System.IDisposable {
        
        /// <summary>
        /// TBaseKalmanFilter.MetaTBaseKalmanFilter класс.
        /// </summary>
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public partial class MetaTBaseKalmanFilter : __na21253d601aa31a4612b438b {
            public static new MetaTBaseKalmanFilter Instance;
            
            /// <summary>
            /// MetaTBaseKalmanFilter конструктор.
            /// </summary>
            public MetaTBaseKalmanFilter() {
                // No FClassParent is set here, so this metaclass object starts the filter chain
                // that the derived filter types link to.
                this.FInstanceTypeHandle = typeof(TBaseKalmanFilter).TypeHandle;
            }
            
            static MetaTBaseKalmanFilter() {
                // The shared metaclass object Instance is created once; TKalmanFilter.MetaTKalmanFilter and
                // TExtendedKalmanFilter.MetaTExtendedKalmanFilter both use Instance as their parent.
                Instance = new TBaseKalmanFilter.MetaTBaseKalmanFilter();
                // Forcing the TBaseKalmanFilter static constructor here keeps its static setup
                // ahead of any use of Instance.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBaseKalmanFilter).TypeHandle);
            }
            
            /// <summary>
            /// __n44d8890f883820620ec58307 метод.
            /// </summary>
            /// <returns>Возвращает новый экземпляр</returns>
            public virtual object __n44d8890f883820620ec58307() {
                // The factory is virtual so each derived metaclass can override it and return its
                // own filter type.
                return new TBaseKalmanFilter();
            }
        }
    }
    
    /// <summary>
    /// TKalmanFilter класс.
    /// </summary>
    public partial class TKalmanFilter : TBaseKalmanFilter {
        
        /// <summary>
        /// TKalmanFilter.MetaTKalmanFilter класс.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class MetaTKalmanFilter : TBaseKalmanFilter.MetaTBaseKalmanFilter {
            public static new MetaTKalmanFilter Instance;
            
            /// <summary>
            /// MetaTKalmanFilter конструктор.
            /// </summary>
            public MetaTKalmanFilter() {
                // This handle marks the metaclass object as standing for TKalmanFilter.
                this.FInstanceTypeHandle = typeof(TKalmanFilter).TypeHandle;
                // The parent link is the shared base filter object MetaTBaseKalmanFilter.Instance, which matches the
                // TBaseKalmanFilter base class.
                this.FClassParent = TBaseKalmanFilter.MetaTBaseKalmanFilter.Instance;
            }
            
            static MetaTKalmanFilter() {
                // The shared object is stored in Instance before the TKalmanFilter static constructor is
                // forced on the next line.
                Instance = new TKalmanFilter.MetaTKalmanFilter();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TKalmanFilter).TypeHandle);
            }
            
            /// <summary>
            /// __n44d8890f883820620ec58307 метод.
            /// </summary>
            /// <returns>Возвращает новый экземпляр</returns>
            public override object __n44d8890f883820620ec58307() {
                // Overrides the base factory, so a call made through a TBaseKalmanFilter.MetaTBaseKalmanFilter
                // reference creates a TKalmanFilter.
                return new TKalmanFilter();
            }
        }
    }
    
    /// <summary>
    /// TExtendedKalmanFilter класс.
    /// </summary>
    public partial class TExtendedKalmanFilter : TBaseKalmanFilter {
        
        /// <summary>
        /// TExtendedKalmanFilter.MetaTExtendedKalmanFilter класс.
        /// </summary>
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public partial class MetaTExtendedKalmanFilter : TBaseKalmanFilter.MetaTBaseKalmanFilter {
            public static new MetaTExtendedKalmanFilter Instance;
            
            /// <summary>
            /// MetaTExtendedKalmanFilter конструктор.
            /// </summary>
            public MetaTExtendedKalmanFilter() {
                // This handle marks the metaclass object as standing for TExtendedKalmanFilter.
                this.FInstanceTypeHandle = typeof(TExtendedKalmanFilter).TypeHandle;
                // Like TKalmanFilter, this type links to MetaTBaseKalmanFilter.Instance as its parent, so both filters are
                // siblings under TBaseKalmanFilter.
                this.FClassParent = TBaseKalmanFilter.MetaTBaseKalmanFilter.Instance;
            }
            
            static MetaTExtendedKalmanFilter() {
                // The shared object is stored in Instance once, on first use of this type.
                Instance = new TExtendedKalmanFilter.MetaTExtendedKalmanFilter();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TExtendedKalmanFilter).TypeHandle);
            }
            
            /// <summary>
            /// __n44d8890f883820620ec58307 метод.
            /// </summary>
            /// <returns>Возвращает новый экземпляр</returns>
            public override object __n44d8890f883820620ec58307() {
                // Overrides the base factory to return the extended filter.
                return new TExtendedKalmanFilter();
            }
        }
    }
}
