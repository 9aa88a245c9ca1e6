// Stand-in for the engine's AndroidJNI bridge and the phone's activity behind it. No ad, rating
// dialog or store is here: each call is recorded as "Method(args)" and answers 0 or false.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct jvalue
	{
		public bool z;
		public int i;
	}

	public static class AndroidJNI
	{
		// [set by the host] the class path of the app's activity
		public static string activityClass;

		// [for the host] the calls made on the activity
		public static List<string> calls = new List<string>();

		// What each handle stands for; handle 0 is the empty one.
		private static List<string> handles = new List<string> { "" };

		private static IntPtr Handle(string what)
		{
			if (!handles.Contains(what))
				handles.Add(what);
			return (IntPtr)handles.IndexOf(what);
		}

		public static int AttachCurrentThread()
		{
			return 0;
		}

		public static IntPtr FindClass(string name)
		{
			return Handle("class " + name);
		}

		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
		{
			return Handle(handles[(int)clazz] + "." + name);
		}

		public static IntPtr GetStaticObjectField(IntPtr clazz, IntPtr fieldID)
		{
			return handles[(int)fieldID] == "class com/unity3d/player/UnityPlayer.currentActivity" ? Handle("activity") : IntPtr.Zero;
		}

		public static bool IsInstanceOf(IntPtr obj, IntPtr clazz)
		{
			return handles[(int)obj] == "activity" && handles[(int)clazz] == "class " + activityClass;
		}

		public static IntPtr GetMethodID(IntPtr clazz, string name, string sig)
		{
			return Handle(name + sig);
		}

		public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			Call(methodID, args);
		}

		public static int CallIntMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			Call(methodID, args);
			return 0;
		}

		public static bool CallBooleanMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			Call(methodID, args);
			return false;
		}

		// Arguments are read as the signature names them: Z a bool, I an int.
		private static void Call(IntPtr methodID, jvalue[] args)
		{
			string method = handles[(int)methodID];
			int open = method.IndexOf('(');
			string types = method.Substring(open + 1, method.IndexOf(')') - open - 1);
			calls.Add(method.Substring(0, open) + "(" + string.Join(",", types.Select((t, k) => t == 'Z' ? (args[k].z ? "true" : "false") : args[k].i.ToString())) + ")");
		}
	}
}
