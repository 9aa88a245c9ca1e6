// Stand-in for the engine's AndroidJNI bridge and the phone's activity behind it. No ad, rating
// dialog or store is here: each call is recorded as "Method(args)" and answers 0 or false. As on the
// phone, a class or object reference is local to the frame that made it unless made global, and using
// one after its frame ended or after its release fails.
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

		// What each handle stands for; handle 0 is the empty one, and a dropped reference stands for null.
		private static List<string> handles = new List<string> { "" };

		// The local references made in this frame.
		private static List<int> locals = new List<int>();

		private static IntPtr Handle(string what)
		{
			if (!handles.Contains(what))
				handles.Add(what);
			return (IntPtr)handles.IndexOf(what);
		}

		private static IntPtr Reference(string what, bool local)
		{
			handles.Add(what);
			if (local)
				locals.Add(handles.Count - 1);
			return (IntPtr)(handles.Count - 1);
		}

		private static string What(IntPtr reference)
		{
			string what = handles[(int)reference];
			if (what == null)
				throw new InvalidOperationException("JNI: a reference used after its frame ended or after its release");
			return what;
		}

		// [for the host] a frame has ended: its local references are gone
		public static void DropLocalRefs()
		{
			foreach (int local in locals)
				handles[local] = null;
			locals.Clear();
		}

		public static IntPtr NewGlobalRef(IntPtr obj)
		{
			return obj == IntPtr.Zero ? obj : Reference(What(obj), false);
		}

		public static void DeleteGlobalRef(IntPtr obj)
		{
			if (obj != IntPtr.Zero && What(obj) != null)
				handles[(int)obj] = null;
		}

		public static int AttachCurrentThread()
		{
			return 0;
		}

		public static IntPtr FindClass(string name)
		{
			return Reference("class " + name, true);
		}

		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
		{
			return Handle(What(clazz) + "." + name);
		}

		public static IntPtr GetStaticObjectField(IntPtr clazz, IntPtr fieldID)
		{
			What(clazz);
			return handles[(int)fieldID] == "class com/unity3d/player/UnityPlayer.currentActivity" ? Reference("activity", true) : IntPtr.Zero;
		}

		public static bool IsInstanceOf(IntPtr obj, IntPtr clazz)
		{
			return What(obj) == "activity" && What(clazz) == "class " + activityClass;
		}

		public static IntPtr GetMethodID(IntPtr clazz, string name, string sig)
		{
			What(clazz);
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
