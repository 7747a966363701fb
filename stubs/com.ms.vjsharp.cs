// Stands in for the J# class library (com.ms.vjsharp.cor, .lang, .util), which can't be had:
// the members that the project's files call, written on .NET.
using System;

namespace com.ms.vjsharp.cor
{
	// The J# compiler's marks on converted Java code; they carry no behaviour.
	public class JavaFlagsAttribute : Attribute { public JavaFlagsAttribute(int flags) { } }
	public class JavaInterfaceAttribute : Attribute { }
	public class JavaInterfacesAttribute : Attribute { public JavaInterfacesAttribute(string interfaces) { } }
	public class JavaThrownExceptionsAttribute : Attribute { public JavaThrownExceptionsAttribute(string exceptions) { } }
	public class InnerAttribute : Attribute { }
}

namespace com.ms.vjsharp.lang
{
	public class ObjectImpl
	{
		// Java's Object.toString(): class name, '@', hash code in hex.
		public static string jloToString(object o)
		{
			return getClass(o).getName() + "@" + o.GetHashCode().ToString("x");
		}

		public static java.lang.Class getClass(object o)
		{
			return java.lang.Class.of(o.GetType());
		}
	}

	public class StringImpl
	{
		public static string toLowerCase(string s)
		{
			return s.ToLowerInvariant();
		}

		public static bool equals(string s, object o)
		{
			return s.Equals(o);
		}

		public static char charAt(string s, int i)
		{
			return s[i];
		}
	}
}

namespace com.ms.vjsharp.util
{
	public class Utilities
	{
		// What Java does as main returns: output is written out; threads still running keep the process.
		public static void cleanupAfterMainReturns()
		{
			Console.Out.Flush();
		}
	}
}
