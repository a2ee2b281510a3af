// Stand-in for the debugger-visualizer API of Visual Studio (Microsoft.VisualStudio.DebuggerVisualizers):
// the visualizer base class, the two services its Show receives, and the development host that
// runs a visualizer outside the debugger. This host hands the visualizer the object itself (the
// debugger would send a serialized copy); only the members the project calls are here.
using System;

namespace Microsoft.VisualStudio.DebuggerVisualizers
{
    /// <summary>The debugger's window service (the project's visualizers open their own windows).</summary>
    public interface IDialogVisualizerService
    {
    }

    /// <summary>Gives the visualizer the object being visualized.</summary>
    public interface IVisualizerObjectProvider
    {
        object GetObject();
    }

    /// <summary>Base of visualizers that show a dialog.</summary>
    public abstract class DialogDebuggerVisualizer
    {
        protected abstract void Show(IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider);

        internal void Run(IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider)
        {
            Show(windowService, objectProvider);
        }
    }

    /// <summary>Runs a visualizer on an object outside the debugger.</summary>
    public class VisualizerDevelopmentHost
    {
        private sealed class Provider : IVisualizerObjectProvider, IDialogVisualizerService
        {
            private readonly object target;

            public Provider(object target) { this.target = target; }

            public object GetObject() { return target; }
        }

        private readonly object target;
        private readonly Type visualizer;

        public VisualizerDevelopmentHost(object objectToVisualize, Type visualizer)
        {
            target = objectToVisualize;
            this.visualizer = visualizer;
        }

        /// <summary>Creates the visualizer and calls its Show with a provider of the object.</summary>
        public void ShowVisualizer()
        {
            Provider p = new Provider(target);
            ((DialogDebuggerVisualizer)Activator.CreateInstance(visualizer)).Run(p, p);
        }
    }
}
