/*
 * Wraps a reflected Java method; its printed form adds the method name in lower case after the
 * default object string.
 */
using System;

using java.lang;
using java.awt;
using java.lang.reflect;

namespace com.lorrorel.lang.dormelor
{
public class NativeFunction
{
	public java.lang.reflect.Method m;

	public NativeFunction(java.lang.reflect.Method x) {
		m=x;
	}

	public override String ToString() {
		return com.ms.vjsharp.lang.ObjectImpl.jloToString(this) +" ["+m.getName().ToLower()+"]";
	}
}
}
