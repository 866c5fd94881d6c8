// Stand-in for Unity's Java bridge (UnityEngine.AndroidJavaClass / AndroidJavaObject): the Java side is played by
// PhoneSdk (UnityPlayer.currentActivity) and by the few Android classes GameRate reaches (Intent, Uri, String).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string _className;
        private readonly object[] _args;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
            _args = args;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Invoke(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            if (_className == "android.net.Uri" && methodName == "parse")
            {
                return (ReturnType)(object)new AndroidJavaObject("android.net.Uri", args);
            }
            throw NoSuch("static method", methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (FieldType)(object)PhoneSdk.Activity;
            }
            if (_className == "android.content.Intent" && fieldName == "ACTION_VIEW")
            {
                return (FieldType)(object)new AndroidJavaObject("java.lang.String", "android.intent.action.VIEW");
            }
            throw NoSuch("static field", fieldName);
        }

        // A Java object of another class than the activity has no method the code calls.
        internal virtual object Invoke(string methodName, object[] args)
        {
            throw NoSuch("method", methodName);
        }

        internal Exception NoSuch(string what, string name)
        {
            return new Exception("java.lang.NoSuchMethodError: no " + what + " " + name + " in " + _className);
        }

        // "java.lang.String market://..." style, for the SDK's log.
        public override string ToString()
        {
            return _className + (_args == null || _args.Length == 0 ? "" : "(" + string.Join(", ", _args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}
