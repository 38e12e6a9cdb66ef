// Stand-in for Unity's AndroidJavaObject / AndroidJavaClass (JNI bridge): there is no JVM here, so every handle is inert:
// calls do nothing, typed results are default (null/0), and Java objects asked for are inert handles too;
// but for the game's own plugin that restarts the app (com.dratavio.reset.ResetGame.ResetGameApp), whose part the engine's restart plays.
namespace UnityEngine
{
    public partial class AndroidJavaObject
    {
        protected string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        internal AndroidJavaObject() { }

        static T Result<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return Result<T>(); }
        public void CallStatic(string methodName, params object[] args)
        {
            if (className == "com.dratavio.reset.ResetGame" && methodName == "ResetGameApp") EngineLoop.restartRequested = true;
        }
        public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(); }
        public T GetStatic<T>(string fieldName) { return Result<T>(); }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { this.className = className; }
    }
}
