// Stand-in for MiniJSON and JsonFx.Json: src only names their namespaces in `using`, so each needs just a type.
namespace MiniJSON { public static partial class Json { } }
namespace JsonFx.Json { public partial class JsonReader { } }
