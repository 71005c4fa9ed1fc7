// Stand-in of Unity's Android bridge and of the Android device behind it (not Unity's code):
// the activity's display metrics come from Screen (pixels) and Screen.dpi (density = dpi / 160).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) { }

        public T Get<T>(string fieldName) => (T)fields[fieldName];

        // getWindowManager, getDefaultDisplay, ...: the device's objects.
        public T Call<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(methodName);

        public void Call(string methodName, params object[] args)
        {
            if (methodName != "getMetrics") return;
            var metrics = ((AndroidJavaObject)args[0]).fields;
            metrics["widthPixels"] = Screen.width;
            metrics["heightPixels"] = Screen.height;
            metrics["xdpi"] = metrics["ydpi"] = Screen.dpi;
            metrics["densityDpi"] = (int)Screen.dpi;
            metrics["density"] = metrics["scaledDensity"] = Screen.dpi / 160;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(fieldName);
    }
}
