// Stand-in for the game engine: the phone's Java side. Objects keep their class and what is put into
// them; startActivity on the current activity prints the intent it is given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        object Get(string key)
        {
            object v;
            return values.TryGetValue(key, out v) ? v : null;
        }

        // Setters store their value (putExtra under its key) and return the object, as an Intent's do.
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T ? (T)(object)this : default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "putExtra")
                values[(string)args[0]] = args[1];
            else if (methodName.StartsWith("set"))
                values[methodName] = args[0];
            else if (methodName == "startActivity")
            {
                AndroidJavaObject intent = (AndroidJavaObject)args[0];
                if (intent.Get("chooserOf") != null)
                    intent = (AndroidJavaObject)intent.Get("chooserOf");
                Console.WriteLine("[Share] action=" + intent.Get("setAction") + " type=" + intent.Get("setType")
                    + " text=" + intent.Get(Intent.EXTRA_TEXT) + " stream=" + intent.Get(Intent.EXTRA_STREAM));
            }
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            AndroidJavaObject o = null;
            if (methodName == "parse")
                (o = new AndroidJavaObject("android.net.Uri")).values["uri"] = args[0];
            else if (methodName == "createChooser")
            {
                o = new AndroidJavaObject("android.content.Intent");
                o.values["chooserOf"] = args[0];
                o.values["title"] = args[1];
            }
            return (T)(object)o;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            return (T)typeof(Intent).GetField(fieldName).GetValue(null);
        }

        // A Uri reads as its address.
        public override string ToString() { return Get("uri") as string ?? className; }

        // The Intent constants that callers read.
        static class Intent
        {
            public const string ACTION_SEND = "android.intent.action.SEND";
            public const string EXTRA_STREAM = "android.intent.extra.STREAM";
            public const string EXTRA_TEXT = "android.intent.extra.TEXT";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
