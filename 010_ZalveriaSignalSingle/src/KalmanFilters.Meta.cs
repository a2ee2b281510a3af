namespace Zalveria.Signal.Single {
    using Zalveria.Math.Single;
    using Borland.Delphi;
    using System;
    
    
    /// <summary>
    /// TBaseKalmanFilter класс.
    /// </summary>
    public partial class TBaseKalmanFilter : System.IDisposable {
        
        /// <summary>
        /// TBaseKalmanFilter.es класс.
        /// </summary>
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public partial class es : __na21253d601aa31a4612b438b {
            public static es kd;
            
            /// <summary>
            /// es конструктор.
            /// </summary>
            public es() {
                // No FClassParent is set here, so this metaclass object starts the filter chain
                // that the derived filter types link to.
                this.FInstanceTypeHandle = typeof(TBaseKalmanFilter).TypeHandle;
            }
            
            static es() {
                // The shared metaclass object kd is created once; TKalmanFilter.et and
                // TExtendedKalmanFilter.eu both use kd as their parent.
                kd = new TBaseKalmanFilter.es();
                // Forcing the TBaseKalmanFilter static constructor here keeps its static setup
                // ahead of any use of kd.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBaseKalmanFilter).TypeHandle);
            }
            
            /// <summary>
            /// __n44d8890f883820620ec58307 метод.
            /// </summary>
            /// <returns>Возвращает новый экземпляр</returns>
            public virtual object __n44d8890f883820620ec58307() {
                // The factory is virtual so each derived metaclass can override it and return its
                // own filter type.
                object result = new TBaseKalmanFilter();
                return result;
            }
        }
    }
    
    /// <summary>
    /// TKalmanFilter класс.
    /// </summary>
    public partial class TKalmanFilter : TBaseKalmanFilter {
        
        /// <summary>
        /// TKalmanFilter.et класс.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class et : TBaseKalmanFilter.es {
            public static et ke;
            
            /// <summary>
            /// et конструктор.
            /// </summary>
            public et() {
                // This handle marks the metaclass object as standing for TKalmanFilter.
                this.FInstanceTypeHandle = typeof(TKalmanFilter).TypeHandle;
                // The parent link is the shared base filter object kd, which matches the
                // TBaseKalmanFilter base class.
                this.FClassParent = TBaseKalmanFilter.es.kd;
            }
            
            static et() {
                // The shared object is stored in ke before the TKalmanFilter static constructor is
                // forced on the next line.
                ke = new TKalmanFilter.et();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TKalmanFilter).TypeHandle);
            }
            
            /// <summary>
            /// __n44d8890f883820620ec58307 метод.
            /// </summary>
            /// <returns>Возвращает новый экземпляр</returns>
            public override object __n44d8890f883820620ec58307() {
                // Overrides the base factory, so a call made through a TBaseKalmanFilter.es
                // reference creates a TKalmanFilter.
                object result = new TKalmanFilter();
                return result;
            }
        }
    }
    
    /// <summary>
    /// TExtendedKalmanFilter класс.
    /// </summary>
    public partial class TExtendedKalmanFilter : TBaseKalmanFilter {
        
        /// <summary>
        /// TExtendedKalmanFilter.eu класс.
        /// </summary>
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public partial class eu : TBaseKalmanFilter.es {
            public static eu kf;
            
            /// <summary>
            /// eu конструктор.
            /// </summary>
            public eu() {
                // This handle marks the metaclass object as standing for TExtendedKalmanFilter.
                this.FInstanceTypeHandle = typeof(TExtendedKalmanFilter).TypeHandle;
                // Like TKalmanFilter, this type links to kd as its parent, so both filters are
                // siblings under TBaseKalmanFilter.
                this.FClassParent = TBaseKalmanFilter.es.kd;
            }
            
            static eu() {
                // The shared object is stored in kf once, on first use of this type.
                kf = new TExtendedKalmanFilter.eu();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TExtendedKalmanFilter).TypeHandle);
            }
            
            /// <summary>
            /// __n44d8890f883820620ec58307 метод.
            /// </summary>
            /// <returns>Возвращает новый экземпляр</returns>
            public override object __n44d8890f883820620ec58307() {
                // Overrides the base factory to return the extended filter.
                object result = new TExtendedKalmanFilter();
                return result;
            }
        }
    }
}
