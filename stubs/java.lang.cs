// Stands in for the J# class library (java.lang, java.lang.reflect), which can't be had:
// the members that the project's files call, written on .NET. Class and reflect work on .NET reflection.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace java.lang
{
	public class System
	{
		public static readonly java.io.PrintStream @out = new java.io.PrintStream();
		public static readonly java.io.InputStream @in = new java.io.InputStream(global::System.Console.OpenStandardInput());

		public static void exit(int status)
		{
			global::System.Console.Out.Flush();
			global::System.Environment.Exit(status);
		}
	}

	public class Throwable : global::System.Exception
	{
		public Throwable(string message) : base(message) { }

		public string getMessage()
		{
			return Message;
		}
	}

	public class Exception : Throwable
	{
		public Exception(string message) : base(message) { }
	}

	public class IllegalArgumentException : Exception
	{
		public IllegalArgumentException(string message) : base(message) { }
	}

	public class ClassNotFoundException : Exception
	{
		public ClassNotFoundException(string message) : base(message) { }
	}

	public class NoSuchMethodException : Exception
	{
		public NoSuchMethodException(string message) : base(message) { }
	}

	public abstract class Number
	{
		public abstract int intValue();
	}

	public class Double : Number
	{
		readonly double value;

		public Double(double value)
		{
			this.value = value;
		}

		public override int intValue()
		{
			// For NaN or values beyond int's range the C# cast gives an unspecified result; Java
			// gives 0 for NaN and clamps the rest to Integer.MAX_VALUE or MIN_VALUE.
			return (int)value;
		}

		// As Java prints a double: a whole number keeps ".0".
		public override string ToString()
		{
			string s = value.ToString("R", CultureInfo.InvariantCulture);
			// Java writes magnitudes from 10^7 up or below 10^-3 as 1.0E7 or 1.0E-4; this keeps
			// plain digits, as 10000000.0, until .NET uses its own exponent form, as 1E+15.
			return s.IndexOfAny(new char[] { '.', 'E', 'N', 'I' }) < 0 ? s + ".0" : s;
		}
	}

	public class Integer : Number
	{
		public static readonly Class TYPE = Class.of(typeof(int));
		readonly int value;

		public Integer(int value)
		{
			this.value = value;
		}

		public override int intValue()
		{
			return value;
		}

		public override string ToString()
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
	}

	public interface Runnable
	{
		void run();
	}

	public class Thread
	{
		readonly global::System.Threading.Thread thread;

		// As in Java, an exception that ends the thread is reported and the program goes on.
		public Thread(Runnable r)
		{
			thread = new global::System.Threading.Thread(() =>
			{
				try { r.run(); }
				catch (global::System.Exception e) { global::System.Console.Error.WriteLine("Exception in thread: " + e.Message); }
			});
		}

		public void start()
		{
			thread.Start();
		}

		public static void sleep(long millis)
		{
			// A negative argument throws IllegalArgumentException in Java; here -1 sleeps forever
			// and other negatives throw ArgumentOutOfRangeException.
			global::System.Threading.Thread.Sleep((int)millis);
		}
	}

	// One Class object per type, so that Class objects compare with ==.
	public sealed class Class
	{
		static readonly Dictionary<global::System.Type, Class> classes = new Dictionary<global::System.Type, Class>();
		readonly global::System.Type type;

		Class(global::System.Type t)
		{
			type = t;
		}

		internal static Class of(global::System.Type t)
		{
			lock (classes)
			{
				Class c;
				if (!classes.TryGetValue(t, out c))
					classes[t] = c = new Class(t);
				return c;
			}
		}

		internal static Class[] of(global::System.Type[] ts)
		{
			return global::System.Array.ConvertAll(ts, of);
		}

		static global::System.Type[] types(Class[] cs)
		{
			return global::System.Array.ConvertAll(cs, c => c.type);
		}

		// Searches the loaded assemblies; Java's Object and String are .NET's object and string.
		public static Class forName(string name)
		{
			if (name == "java.lang.Object")
				return of(typeof(object));
			if (name == "java.lang.String")
				return of(typeof(string));
			foreach (Assembly a in global::System.AppDomain.CurrentDomain.GetAssemblies())
			{
				global::System.Type t = a.GetType(name);
				if (t != null)
					return of(t);
			}
			throw new ClassNotFoundException(name);
		}

		public string getName()
		{
			return type.FullName;
		}

		public Class[] getInterfaces()
		{
			return of(type.GetInterfaces());
		}

		public reflect.Method[] getMethods()
		{
			return global::System.Array.ConvertAll(type.GetMethods(), m => new reflect.Method(m));
		}

		public reflect.Method[] getDeclaredMethods()
		{
			const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			return global::System.Array.ConvertAll(type.GetMethods(all), m => new reflect.Method(m));
		}

		public reflect.Method getMethod(string name, Class[] parameterTypes)
		{
			// A null parameterTypes throws ArgumentNullException from Array.ConvertAll here and in
			// getConstructor; Java treats it as an empty array.
			MethodInfo m = type.GetMethod(name, types(parameterTypes));
			if (m == null)
				throw new NoSuchMethodException(getName() + "." + name);
			return new reflect.Method(m);
		}

		public reflect.Constructor getConstructor(Class[] parameterTypes)
		{
			ConstructorInfo c = type.GetConstructor(types(parameterTypes));
			if (c == null)
				throw new NoSuchMethodException(getName() + ".<init>");
			return new reflect.Constructor(c);
		}
	}
}

namespace java.lang.reflect
{
	public class Modifier
	{
		public const int PUBLIC = 1;
		public const int STATIC = 8;

		public static bool isPublic(int mod)
		{
			return (mod & PUBLIC) != 0;
		}

		public static bool isStatic(int mod)
		{
			return (mod & STATIC) != 0;
		}
	}

	public class InvocationTargetException : Exception
	{
		readonly Throwable target;

		public InvocationTargetException(global::System.Exception e) : base(e.Message)
		{
			target = e as Throwable ?? new Exception(e.Message);
		}

		public Throwable getTargetException()
		{
			return target;
		}

		// As Java's reflection: arguments that don't fit give IllegalArgumentException,
		// an exception of the callee comes wrapped in InvocationTargetException.
		internal static object call(global::System.Func<object> invoke)
		{
			try
			{
				return invoke();
			}
			catch (TargetInvocationException e)
			{
				throw new InvocationTargetException(e.InnerException);
			}
			catch (global::System.Exception e) when (e is global::System.ArgumentException || e is TargetParameterCountException || e is TargetException)
			{
				throw new IllegalArgumentException(e.Message);
			}
		}
	}

	public class Method
	{
		readonly MethodInfo method;

		internal Method(MethodInfo m)
		{
			method = m;
		}

		public string getName()
		{
			return method.Name;
		}

		public int getModifiers()
		{
			// Only the public and static bits are set; Java also reports private, protected,
			// final, abstract and others.
			return (method.IsPublic ? Modifier.PUBLIC : 0) | (method.IsStatic ? Modifier.STATIC : 0);
		}

		public Class[] getParameterTypes()
		{
			return Class.of(global::System.Array.ConvertAll(method.GetParameters(), p => p.ParameterType));
		}

		public object invoke(object obj, object[] args)
		{
			return InvocationTargetException.call(() => method.Invoke(obj, args));
		}
	}

	public class Constructor
	{
		readonly ConstructorInfo constructor;

		internal Constructor(ConstructorInfo c)
		{
			constructor = c;
		}

		public object newInstance(object[] args)
		{
			return InvocationTargetException.call(() => constructor.Invoke(args));
		}
	}
}
