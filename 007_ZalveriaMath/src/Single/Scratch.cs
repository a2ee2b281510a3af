namespace Zalveria.Math.Single.Units {
 public static partial class Optimization {}
}
namespace Zalveria.Math.Single {
 public class TStrings {}
}
namespace Zalveria.Stats.Single {
}
