namespace Zalveria.Signal.Single {
    using Borland.Delphi;
    using System;
    using Zalveria.Math.Single;
    
    
    /// <summary>
    /// TSignalBrowse класс.
    /// </summary>
    public partial class TSignalBrowse : TAnalysis {
        
        /// <summary>
        /// TSignalBrowse.MetaTSignalBrowse класс.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class MetaTSignalBrowse : TAnalysis.MetaTAnalysis {
            public static new MetaTSignalBrowse Instance;
            
            /// <summary>
            /// MetaTSignalBrowse конструктор.
            /// </summary>
            public MetaTSignalBrowse() {
                // Each instance records the handle of the component type it creates, so this
                // metaclass object stands for TSignalBrowse.
                this.FInstanceTypeHandle = typeof(TSignalBrowse).TypeHandle;
                // Linking to TAnalysis.MetaTAnalysis.Instance makes the parent's metaclass object the ancestor in
                // the class chain, matching the TAnalysis base class.
                this.FClassParent = TAnalysis.MetaTAnalysis.Instance;
            }
            
            static MetaTSignalBrowse() {
                // The static constructor builds the single shared metaclass object and stores it
                // in Instance before anything reads that field.
                Instance = new TSignalBrowse.MetaTSignalBrowse();
                // Forcing the TSignalBrowse static constructor here means its static state is set
                // up by the time this metaclass object is used.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSignalBrowse).TypeHandle);
            }
            
            /// <summary>
            /// __n44d8890f883820620ec58307 метод.
            /// </summary>
            /// <param name="AOwner">System.ComponentModel.Component тип</param>
            /// <returns>Возвращает новый экземпляр</returns>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                // This overload overrides the inherited Component factory, so a call through the
                // base metaclass still yields a TSignalBrowse.
                return new TSignalBrowse(AOwner);
            }
            
            /// <summary>
            /// __n44d8890f883820620ec58307 метод.
            /// </summary>
            /// <returns>Возвращает новый экземпляр</returns>
            public virtual object __n44d8890f883820620ec58307() {
                // The parameterless overload builds a component with no owner or container.
                return new TSignalBrowse();
            }
            
            /// <summary>
            /// __n44d8890f883820620ec58307 метод.
            /// </summary>
            /// <param name="Container">System.ComponentModel.IContainer тип</param>
            /// <returns>Возвращает новый экземпляр</returns>
            public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container) {
                // The container overload passes Container to the constructor, which sets up the
                // new component with that container.
                return new TSignalBrowse(Container);
            }
        }
    }
    
    /// <summary>
    /// TSignalBrowseList класс.
    /// </summary>
    [TUnitNameAttribute("Zalveria.Signal.Single.FileSignal")]
    [System.Drawing.ToolboxBitmapAttribute(typeof(TSignalBrowseList), "TSignalBrowseList.bmp")]
    [System.ComponentModel.ToolboxItem(true)]
    public partial class TSignalBrowseList : TSignalList {
        
        /// <summary>
        /// TSignalBrowseList.MetaTSignalBrowseList класс.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class MetaTSignalBrowseList : TSignalList.MetaTSignalList {
            public static new MetaTSignalBrowseList Instance;
            
            /// <summary>
            /// MetaTSignalBrowseList конструктор.
            /// </summary>
            public MetaTSignalBrowseList() {
                // The handle ties this metaclass object to TSignalBrowseList rather than its
                // TSignalList base.
                this.FInstanceTypeHandle = typeof(TSignalBrowseList).TypeHandle;
                // The ancestor in the class chain is the shared TSignalList.MetaTSignalList.Instance object,
                // following the TSignalList base class.
                this.FClassParent = TSignalList.MetaTSignalList.Instance;
            }
            
            static MetaTSignalBrowseList() {
                // The shared metaclass object is stored in Instance once, when this type is first
                // touched.
                Instance = new TSignalBrowseList.MetaTSignalBrowseList();
                // Running the TSignalBrowseList static constructor now keeps its static setup
                // ahead of any use of Instance.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSignalBrowseList).TypeHandle);
            }
            
            /// <summary>
            /// __n44d8890f883820620ec58307 метод.
            /// </summary>
            /// <returns>Возвращает новый экземпляр</returns>
            public virtual object __n44d8890f883820620ec58307() {
                // Returns a new list component with no owner or container.
                return new TSignalBrowseList();
            }
            
            /// <summary>
            /// __n44d8890f883820620ec58307 метод.
            /// </summary>
            /// <param name="Container">System.ComponentModel.IContainer тип</param>
            /// <returns>Возвращает новый экземпляр</returns>
            public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container) {
                return new TSignalBrowseList(Container);
            }
            
            /// <summary>
            /// __n44d8890f883820620ec58307 метод.
            /// </summary>
            /// <param name="AOwner">System.ComponentModel.Component тип</param>
            /// <returns>Возвращает новый экземпляр</returns>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                // Overriding the Component overload lets factory calls made through the base
                // metaclass return a TSignalBrowseList.
                return new TSignalBrowseList(AOwner);
            }
        }
    }
}
