// Stand-in for Unity's Java bridge (UnityEngine.AndroidJavaClass / AndroidJavaObject): the Java side is played by
// PhoneSdk (UnityPlayer.currentActivity); other Java classes and objects have nothing the game runs (GameRate, which
// builds an Intent, is never used).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string _className;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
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
            throw NoSuch("static method", methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (FieldType)(object)PhoneSdk.Activity;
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
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}
