// Stand-in for the Android device's Java side, reached through Unity's AndroidJNI. Class, method
// and field ids are handed out once per name; every static call is recorded (Player.JavaCalls)
// with its arguments decoded by the signature; a call that returns a value answers from
// Player.JavaAnswers ("class.method"), else false, 0 or null. Nothing happens by itself: the Java
// side calls the game back only through Player.UnitySendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct jvalue
	{
		public IntPtr l;
		public int i;
		public long j;
		public bool z;
		public float f;
	}

	/// <summary>One call to the Java side.</summary>
	public class JavaCall
	{
		public string Class, Method, Signature;
		public object[] Args;
		public override string ToString()
		{
			return Class + "." + Method + "(" + string.Join(", ", Args.Select(a => a is byte[] ? "byte[" + ((byte[])a).Length + "]" : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))) + ")";
		}
	}

	public static class AndroidJNI
	{
		// Ids live for the whole run, as the plugin's classes look them up once.
		static readonly List<string> classes = new List<string> { null };
		static readonly List<string[]> members = new List<string[]> { null };
		static readonly Dictionary<IntPtr, object> javaObjects = new Dictionary<IntPtr, object>();
		static long nextObject = 1 << 20;

		internal static void ClearObjects() { javaObjects.Clear(); }

		public static IntPtr FindClass(string name)
		{
			int index = classes.IndexOf(name);
			if (index < 0) { classes.Add(name); index = classes.Count - 1; }
			return new IntPtr(index);
		}

		static IntPtr Member(IntPtr clazz, string name, string sig)
		{
			string cls = classes[(int)clazz];
			int index = members.FindIndex(m => m != null && m[0] == cls && m[1] == name && m[2] == sig);
			if (index < 0) { members.Add(new[] { cls, name, sig }); index = members.Count - 1; }
			return new IntPtr(index);
		}

		public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig) { return Member(clazz, name, sig); }
		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) { return Member(clazz, name, sig); }
		public static IntPtr GetStaticObjectField(IntPtr clazz, IntPtr fieldID) { return NewObject(members[(int)fieldID][1]); }

		static IntPtr NewObject(object value)
		{
			IntPtr handle = new IntPtr(nextObject++);
			javaObjects[handle] = value;
			return handle;
		}

		public static IntPtr NewStringUTF(string bytes) { return NewObject(bytes); }
		public static IntPtr ToByteArray(byte[] array) { return NewObject(array == null ? null : (byte[])array.Clone()); }
		public static void DeleteLocalRef(IntPtr obj) { javaObjects.Remove(obj); }

		static object Call(IntPtr clazz, IntPtr methodID, jvalue[] args)
		{
			if ((int)methodID <= 0 || (int)methodID >= members.Count) throw new UnityException("JNI: invalid method id " + methodID);
			string[] m = members[(int)methodID];
			JavaCall call = new JavaCall { Class = m[0], Method = m[1], Signature = m[2], Args = Decode(m[2], args) };
			Player.JavaCalls.Add(call);
			object answer;
			Player.JavaAnswers.TryGetValue(m[0] + "." + m[1], out answer);
			return answer;
		}

		/// <summary>The arguments read from the jvalues by the signature's parameter types.</summary>
		static object[] Decode(string sig, jvalue[] args)
		{
			List<object> values = new List<object>();
			int p = 1, n = 0;
			while (sig[p] != ')')
			{
				int start = p;
				while (sig[p] == '[') p++;
				if (sig[p] == 'L') p = sig.IndexOf(';', p);
				string type = sig.Substring(start, p - start + 1);
				p++;
				jvalue v = args[n++];
				switch (type)
				{
					case "I": values.Add(v.i); break;
					case "J": values.Add(v.j); break;
					case "Z": values.Add(v.z); break;
					case "F": values.Add(v.f); break;
					default: object o; javaObjects.TryGetValue(v.l, out o); values.Add(o); break;
				}
			}
			if (n != args.Length) throw new UnityException("JNI: " + args.Length + " arguments for " + sig);
			return values.ToArray();
		}

		public static void CallStaticVoidMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { Call(clazz, methodID, args); }
		public static bool CallStaticBooleanMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { return Convert.ToBoolean(Call(clazz, methodID, args) ?? false); }
		public static int CallStaticIntMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { return Convert.ToInt32(Call(clazz, methodID, args) ?? 0); }
		public static string CallStaticStringMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { object a = Call(clazz, methodID, args); return a == null ? null : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture); }
	}
}
