// Stand-in for UnityEngine.Animator (Unity animation): parameters kept as state, no state machine is played.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetTrigger(string name) { parameters[name] = true; }
    }
}
