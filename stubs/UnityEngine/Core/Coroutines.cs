// Stand-in for Unity's coroutines and yield instructions (Unity engine), and the reflection that calls the message methods and the calls a scene wires.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class YieldInstruction { }
    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public sealed partial class WaitForFixedUpdate : YieldInstruction { }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public partial class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal float progressValue;
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : progressValue; } }
        public event Action<AsyncOperation> completed;
        internal void Complete() { done = true; progressValue = 1f; completed?.Invoke(this); }
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal enum Phase { Update, Fixed, EndOfFrame }
        readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float resumeAt;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; stack.Push(routine); }

        internal void Stop() { finished = true; owner.coroutines.Remove(this); }

        internal bool Ready(Phase phase)
        {
            if (finished) return false;
            if (waitFor is WaitForFixedUpdate) return phase == Phase.Fixed;
            if (waitFor is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (phase != Phase.Update) return false;
            if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
            if (waitFor is Coroutine c) return c.finished;
            if (waitFor is AsyncOperation op) return op.isDone;
            return true;
        }

        internal void Resume()
        {
            waitFor = null;
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, owner); Stop(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitFor = y;
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }

        internal static void RunAll(Phase phase)
        {
            foreach (GameObject go in GameObject.live.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.coroutines.Count > 0)
                        foreach (Coroutine co in mb.coroutines.ToArray())
                            if (co.Ready(phase)) co.Resume();
        }
    }

    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; if (m.GetParameters().Length == 0) break; }
            cache[(type, name)] = found;
            return found;
        }

        internal static object Invoke(MonoBehaviour target, string name, object arg, out bool found)
        {
            MethodInfo m = Find(target.GetType(), name);
            found = m != null;
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, target); }
            catch (ArgumentException e) { Debug.LogException(e, target); }
            return null;
        }

        // A call a scene wires (NGUI's EventDelegate, Unity UI's persistent calls): the method of that name on the target, or else (a scene names
        // objects, not components) on the first component beside it that has it, its parameters left at their defaults; its exception is its own.
        internal static void CallWired(MonoBehaviour target, string name)
        {
            var targets = new List<MonoBehaviour> { target };
            targets.AddRange(target.GetComponents<MonoBehaviour>());
            foreach (MonoBehaviour t in targets)
            {
                MethodInfo m = t.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(x => x.Name == name && x.GetParameters().All(p => p.IsOptional)).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m == null) continue;
                try { m.Invoke(t, m.GetParameters().Select(p => p.DefaultValue).ToArray()); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return;
            }
        }

        internal static bool Send(MonoBehaviour target, string name, object arg = null)
        {
            object result = Invoke(target, name, arg, out bool found);
            if (result is IEnumerator routine && target && target.gameObject.activeInHierarchy) target.StartCoroutine(routine);
            return found;
        }
    }
}
