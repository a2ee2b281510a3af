namespace Zalveria.Math.Single.Units {
 public static partial class Probabilities {}
 public static partial class Optimization {}
}
namespace Zalveria.Math.Single {
 public class TStrings {}
}
namespace Zalveria.Stats.Single {
 public class TANOVA1Result {}
 public class TANOVA2Result {}
 public class TRegStats {}
 public partial class TRegStatsClass { public void Dispose(){} }
 public partial class TRegResultClass { public void Dispose(){} }
}
