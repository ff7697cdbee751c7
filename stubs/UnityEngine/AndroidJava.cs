// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass (engine API): there is no
// phone here, so calls do nothing and return default values; not Unity's code.
namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }

        public string ClassName { get; private set; }

        public void Call(string methodName, params object[] args) { Debug.Log("AndroidJavaObject " + ClassName + "." + methodName + " (no phone here)"); }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { Debug.Log("AndroidJavaObject " + ClassName + "." + methodName + " (no phone here)"); }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public T Get<T>(string fieldName) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }

        public void Dispose() { ClassName = null; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
