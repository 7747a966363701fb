/*
 * Core evaluator: eval dispatches on the value's type, and evalcons applies a form by first
 * resolving its head and then choosing how the rest is passed. Macros get the argument list
 * unevaluated, and native Lisp functions are called reflectively with the environment and the
 * unevaluated list. Plain Java methods, constructors and JavaMethod overload sets receive
 * evaluated arguments. InvocationTargetException is unwrapped at every call, so Lisp code sees the
 * exception the called Java code threw.
 */
using java.lang.reflect;

namespace com.lorrorel.lang.dormelor
{
public class Eval {
	public static object eval(object s, Environment e) {
		if( s is Atom ){
			return ((Atom)s).eval(e);
		}else if( s is Cons ){
			return evalcons(s,e);
		}else if( s is string ){
			return s;
		}else if( s is java.lang.Number ){
			return s;
		}else{
			throw new EvalException("eval : <"+s+"> Unknown Object");
		}
	}
	public static object evalcons(object s,Environment e) {
		object car=((Cons)s).car;
		object cdr=((Cons)s).cdr;
		if( car is SAtom ){
			car=((SAtom)car).eval(e);
		}else if( car is Cons ){
			  car=eval(car,e);
		}
		if( car is Macro ){
			return ((Macro)car).eval(cdr,e);
		}
		if( car is NativeFunction ){
			Method m=((NativeFunction)car).m;
			object[] o=new object[2];
			o[0]=e;
			o[1]=cdr;
			try{
				return m.invoke(null,o);
			}catch(InvocationTargetException ex){
				throw (java.lang.Exception)ex.getTargetException();
			}
		}else if(car is Method){
			Method m=(Method)car;
			Cons c=Evalutil.mustbecons("JavaMethod :",cdr);
			try{
				object o=Evalutil.evalall(-1,-1,c.cdr,e);
				return m.invoke(eval(c.car,e),Evalutil.listtoarg(o));
			}catch(InvocationTargetException ex){
				throw (java.lang.Exception)ex.getTargetException();
			}
		}else if(car is Constructor){
			try{
				object o=Evalutil.evalall(-1,-1,cdr,e);
				return ((Constructor)car).newInstance(Evalutil.listtoarg(o));
			}catch(InvocationTargetException ex){
				throw (java.lang.Exception)ex.getTargetException();
			}
		}else if(car is JavaMethod){
			Cons c=Evalutil.mustbecons("JavaMethod :",cdr);
			return ((JavaMethod)car).eval(new Cons(eval(c.car,e),c.cdr),e);
		}else if(cdr is Cons){
			Cons c=(Cons)cdr;
			if( c.car is string )
			{
				// A head that is some other object, followed by a string, selects a method by
				// name. For example, (obj "length") on a java.lang.String looks up the symbol
				// java.lang.String.length. importjavaclass stores names in lower case, so the
				// string must be lower case.
				string cln=com.ms.vjsharp.lang.ObjectImpl.getClass(car).getName()+"."+c.car;
				object m=SAtom.getSAtom(cln).eval(e);
				if( m is JavaMethod)
				{
					Cons newcons=new Cons(car,c.cdr);
					return  ((JavaMethod)m).eval(newcons,e);
				}
			}
		}
		throw new EvalException("evalcons : <"+car+"> Unknown Object");
	}
}
}
