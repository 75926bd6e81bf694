// Stand-in for the native ad, billing and analytics SDK on the Android activity (not rebuilt).
// It records and logs each call by its Java name and arguments; its queries answer from a table that
// the host or a test sets (false or 0 where nothing is set); Pay always answers unpaid through
// UnitySendMessage("Global", "PayCallBack", "fail_<productid>") unless a test's own call sets Paid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace StandIn
{
	public static class NativeSdk
	{
		public static readonly List<string> Calls = new List<string>();

		/// <summary>Answers by "Method arg" (as "CanShowSwich kefu"), else by the method's name alone.</summary>
		public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

		/// <summary>Only a test sets this; the stand-in answers unpaid otherwise.</summary>
		public static bool Paid;

		internal static void Reset()
		{
			Calls.Clear();
			Answers.Clear();
			Paid = false;
		}

		internal static object Call(string method, object[] args, Type result = null)
		{
			string call = method + "(" + string.Join(", ", args.Select(Text)) + ")";
			Calls.Add(call);
			Debug.Log("Java " + call);
			if (method == "Pay")
				UnitySendMessage("Global", "PayCallBack", (Paid ? "succ_" : "fail_") + args[0]);
			if (result == null)
				return null;
			string key = args.Length > 0 ? method + " " + Text(args[0]) : method;
			if (Answers.TryGetValue(key, out object answer) || Answers.TryGetValue(method, out answer))
				return Convert.ChangeType(answer, result, CultureInfo.InvariantCulture);
			return result.IsValueType ? Activator.CreateInstance(result) : null;
		}

		/// <summary>What the Java side sends to a GameObject by name.</summary>
		public static void UnitySendMessage(string objectName, string method, string message)
		{
			GameObject target = GameObject.Find(objectName);
			if (target)
				target.SendMessage(method, message);
			else
				Debug.LogError("UnitySendMessage: object " + objectName + " not found");
		}

		static string Text(object arg)
		{
			return arg is bool b ? (b ? "true" : "false") : Convert.ToString(arg, CultureInfo.InvariantCulture);
		}
	}
}
