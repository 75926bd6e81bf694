// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNIHelper, AndroidJNI).
// The current activity is the native SDK stand-in (NativeSdk); java.util.HashMap and java.lang.String
// objects and their raw JNI handles live in a small table, so a HashMap filled through raw JNI holds its entries.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;
		internal readonly object value;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			if (className == "java.util.HashMap")
				value = new Dictionary<string, string>();
			else if (className == "java.lang.String")
				value = args[0];
		}

		/// <summary>Calls reach the native side (the activity), which records them.</summary>
		public void Call(string methodName, params object[] args)
		{
			NativeSdk.Call(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)NativeSdk.Call(methodName, args, typeof(T));
		}

		public IntPtr GetRawClass()
		{
			return AndroidJNI.Handle("class " + className);
		}

		public IntPtr GetRawObject()
		{
			return AndroidJNI.Handle(this);
		}

		public void Dispose()
		{
		}

		public override string ToString()
		{
			Dictionary<string, string> map = value as Dictionary<string, string>;
			return map == null ? value + "" : "{" + string.Join(", ", map.Select(e => e.Key + "=" + e.Value)) + "}";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		/// <summary>UnityPlayer.currentActivity: the activity that hosts the native SDK.</summary>
		public T GetStatic<T>(string fieldName)
		{
			return className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (T)(object)new AndroidJavaObject("activity") : default(T);
		}
	}

	public struct jvalue
	{
		public IntPtr l;
	}

	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature)
		{
			return AndroidJNI.Handle("method " + methodName);
		}

		public static jvalue[] CreateJNIArgArray(object[] args)
		{
			return args.Select(a => new jvalue { l = AndroidJNI.Handle(a) }).ToArray();
		}
	}

	public static class AndroidJNI
	{
		internal static readonly List<object> handles = new List<object>();

		internal static IntPtr Handle(object target)
		{
			int index = handles.IndexOf(target);
			if (index < 0)
			{
				handles.Add(target);
				index = handles.Count - 1;
			}
			return new IntPtr(index + 1);
		}

		static object Target(IntPtr handle)
		{
			return handles[(int)handle - 1];
		}

		/// <summary>Runs HashMap.put(key, value) with java.lang.String arguments; returns no object.</summary>
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			Dictionary<string, string> map = ((AndroidJavaObject)Target(obj)).value as Dictionary<string, string>;
			if (map != null && (string)Target(methodID) == "method put")
				map[((AndroidJavaObject)Target(args[0].l)).value + ""] = ((AndroidJavaObject)Target(args[1].l)).value + "";
			return IntPtr.Zero;
		}
	}
}
