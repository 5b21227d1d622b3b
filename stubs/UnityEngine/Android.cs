// Stand-in for Unity's Java bridge. The Android activity that hosts the games (ads, billing,
// vibration, the hub's menus) is not here: each Call is recorded in `calls` as the method name and
// its arguments, and nothing answers, so no purchase or reward is paid unless a callback is called
// by hand.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static List<string> calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            calls.Add(args.Length == 0 ? methodName : methodName + " " + string.Join(" ", args));
        }

        // The only static read is currentActivity.
        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
