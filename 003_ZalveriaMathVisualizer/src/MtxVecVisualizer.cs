using System;
using System.Windows.Forms;
using Zalveria;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Editors;

using Microsoft.VisualStudio.DebuggerVisualizers;

namespace Zalveria.Math.Visualizer
{
  public class MtxVecVisualizer : DialogDebuggerVisualizer
  {
    protected override void Show(IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider)
    {
      // GetObject deserializes the debuggee value into this process; the direct cast throws
      // InvalidCastException if the visualizer is registered for a type that is not a
      // TDenseMtxVec.
      var x = (TDenseMtxVec) objectProvider.GetObject();

      // windowService is never used, so the editor opens itself rather than through the debugger's
      // dialog service; the empty string and three flags are passed unchanged by all three
      // visualizers.
      MtxVecEdit.ViewValues(x, "", true, false, false);
    }

    /// <summary>
    /// Tests the visualizer by hosting it outside of the debugger.
    /// </summary>
    /// <param name="objectToVisualize">The object to display in the visualizer.</param>
    public static void TestShowVisualizer(object objectToVisualize)
    {
      // The object must be serializable, since the development host round-trips it as the debugger
      // would.
      VisualizerDevelopmentHost visualizerHost
          = new VisualizerDevelopmentHost(objectToVisualize, typeof(MtxVecVisualizer));
      visualizerHost.ShowVisualizer();
    }
  }

  public class VectorVisualizer : DialogDebuggerVisualizer
  {
    protected override void Show(IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider)
    {
      var o = objectProvider.GetObject();

      var x = (Vector) o;

      MtxVecEdit.ViewValues(x, "", true, false, false);
    }

    /// <summary>
    /// Tests the visualizer by hosting it outside of the debugger.
    /// </summary>
    /// <param name="objectToVisualize">The object to display in the visualizer.</param>
    public static void TestShowVisualizer(object objectToVisualize)
    {
      VisualizerDevelopmentHost visualizerHost
          = new VisualizerDevelopmentHost(objectToVisualize, typeof(VectorVisualizer));
      visualizerHost.ShowVisualizer();
    }
  }

  public class MatrixVisualizer : DialogDebuggerVisualizer
  {
    protected override void Show(IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider)
    {
      var o = objectProvider.GetObject();

      var x = (Matrix) o;

      // The Matrix is cast to TMtx before viewing, unlike the vector case, which passes the Vector
      // directly.
      MtxVecEdit.ViewValues((TMtx)x, "", true, false, false);
    }

    /// <summary>
    /// Tests the visualizer by hosting it outside of the debugger.
    /// </summary>
    /// <param name="objectToVisualize">The object to display in the visualizer.</param>
    public static void TestShowVisualizer(object objectToVisualize)
    {
      VisualizerDevelopmentHost visualizerHost
          = new VisualizerDevelopmentHost(objectToVisualize, typeof(MatrixVisualizer));
      visualizerHost.ShowVisualizer();
    }
  }

}
