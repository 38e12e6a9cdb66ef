// Stand-in for MiniJSON and JsonFx.Json: src only names their namespaces in `using`, so each is declared, empty.
namespace MiniJSON { }
namespace JsonFx.Json { }
