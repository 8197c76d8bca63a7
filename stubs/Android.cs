// Stand-in for Unity's Java bridge and for the phone's activity with its ad SDK, not their code.
// On Android, the UnityPlayer class's currentActivity is an activity that prints and records every
// call and decides nothing: Call<bool> answers false, "UChannel" the channel the host sets. The
// SDK's replies are messages that the host sends to the "SDKManager" object. Off Android,
// GetStatic gives null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static string channel = "";
        public static readonly List<string> calls = new List<string>();

        internal AndroidJavaObject()
        {
        }

        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject ? "activity" : a is string[] s ? string.Join("|", s) : a)) + ")";
            calls.Add(call);
            Debug.Log("[activity] " + call);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return methodName == "UChannel" ? (T)(object)channel : default;
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject();
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            bool current = className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity";
            return Application.platform == RuntimePlatform.Android && current ? (T)(object)activity : default;
        }
    }
}
