using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zalveria.Signal;
using Zalveria.Signal.Single;
using Zalveria.Math.Single;
using static MathUITests;

public class SignalDialogTests
{
    class Resolver : ITypeResolutionService
    {
        public System.Reflection.Assembly GetAssembly(System.Reflection.AssemblyName name) => null;
        public System.Reflection.Assembly GetAssembly(System.Reflection.AssemblyName name, bool throwOnError) => null;
        public Type GetType(string name) { Console.WriteLine("resolve " + name); return typeof(SignalFilterEditor).Assembly.GetType(name.Split(',')[0].Trim()); }
        public Type GetType(string name, bool throwOnError) => GetType(name);
        public Type GetType(string name, bool throwOnError, bool ignoreCase) => GetType(name);
        public void ReferenceAssembly(System.Reflection.AssemblyName name) { }
        public string GetPathOfAssembly(System.Reflection.AssemblyName name) => null;
    }
    [Fact]
    public void Scratch()
    {
        var f = new TSignalFilter((Component)null);
        var host = new Form();
        var panel = new Panel { Dock = DockStyle.Fill };
        host.Controls.Add(panel);
        host.Show();
        var d = new SignalFilterDialog { Source = f };
        try { d.Execute(panel); Console.WriteLine("parent ok " + (Application.OpenForms.OfType<FIRDesignForm>().FirstOrDefault()?.Parent == panel)); }
        catch (Exception e) { Console.WriteLine("EXC " + e.GetType() + e.Message); }
        host.Close();
        try {
        var sc = new ServiceContainer(); sc.AddService(typeof(ITypeResolutionService), new Resolver());
        var surface = new DesignSurface(sc);
        surface.BeginLoad(typeof(Form));
        var h = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
        var c = (TSignalFilter)h.CreateComponent(typeof(TSignalFilter));
        var des = h.GetDesigner(c);
        Console.WriteLine("designer " + des?.GetType());
        Modal(() => ((ComponentDesigner)des).DoDefaultAction(), On<FIRDesignForm>(null, x => { Console.WriteLine("opened " + x.Text); Press(x, "OK"); }));
        } catch (Exception e) { Console.WriteLine("EXC " + e); }
    }
}
