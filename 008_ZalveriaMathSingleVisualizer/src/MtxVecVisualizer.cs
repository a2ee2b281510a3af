/*
 * Debugger visualizers for three numeric types: each Show pulls the inspected object from the
 * object provider, casts it to the type its class handles, and hands it to
 * Editors.MtxVecEdit.ViewValues with the same fixed arguments. The static TestShowVisualizer
 * methods run a visualizer through VisualizerDevelopmentHost, so it can be shown without attaching
 * a debugger.
 */
using System;

using Microsoft.VisualStudio.DebuggerVisualizers;

namespace Zalveria.Math.Single.Visualizer
{
    public class MtxVecVisualizer : DialogDebuggerVisualizer
    {
        protected override void Show(IDialogVisualizerService windowService,
            IVisualizerObjectProvider objectProvider)
        {

            // The cast throws InvalidCastException when the provider returns anything that is not
            // a TDenseMtxVec, so this visualizer works only for that type or types derived from
            // it.
            TDenseMtxVec Mtx = (TDenseMtxVec) objectProvider.GetObject();

            Editors.MtxVecEdit.ViewValues(Mtx, "", true, false, false);
        }

        public static void TestShowVisualizer(object objectToVisualize)
        {
            // Create a visualizer host and load the application. 
            var visualizerHost = new VisualizerDevelopmentHost(objectToVisualize,
                typeof(MtxVecVisualizer));
            visualizerHost.ShowVisualizer();
        }
    }

    public class VectorVisualizer : DialogDebuggerVisualizer
    {
        protected override void Show(IDialogVisualizerService windowService,
            IVisualizerObjectProvider objectProvider)
        {
            object OBJ = objectProvider.GetObject();
            // Any object that is not a Vector fails at this cast, before ViewValues is reached.
            Vector Mtx = (Vector)OBJ;
            Editors.MtxVecEdit.ViewValues(Mtx, "", true, false, false);
        }

        public static void TestShowVisualizer(object objectToVisualize)
        {
            // Create a visualizer host and load the application. 
            var visualizerHost = new VisualizerDevelopmentHost(objectToVisualize,
                typeof(VectorVisualizer));
            visualizerHost.ShowVisualizer();
        }
    }

    public class MatrixVisualizer : DialogDebuggerVisualizer
    {
        protected override void Show(IDialogVisualizerService windowService,
            IVisualizerObjectProvider objectProvider)
        {
            object OBJ = objectProvider.GetObject();
            Matrix Mtx = (Matrix)OBJ;
            Editors.MtxVecEdit.ViewValues(Mtx, "", true, false, false);
        }

        public static void TestShowVisualizer(object objectToVisualize)
        {
            // Create a visualizer host and load the application. 
            var visualizerHost = new VisualizerDevelopmentHost(objectToVisualize,
                typeof(MatrixVisualizer));
            visualizerHost.ShowVisualizer();
        }
    }
}
