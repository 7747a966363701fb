/*
 * Binds Java code into the Lisp world by reflection. Classes that directly implement LispFunction
 * have their public static (Environment, Object) methods bound in an environment as NativeFunction
 * values under lower-case names. Any other class has all its public methods gathered into
 * JavaMethod overload sets under global symbols named class.method. bindimport must run first: it
 * fills LispFuncMarg, which islispfuncmethod reads, and makes the Import primitive reachable so
 * Lisp code can pull in the rest.
 */
using java.lang.reflect;

namespace com.lorrorel.lang.dormelor
{
public class GetNative
{
	public const string LISPFUNCINTERF="com.lorrorel.lang.dormelor.LispFunction";
	public const string IMPORTSTR="Import";
	public static readonly string[] LISPFUNCMARG={"com.lorrorel.lang.dormelor.Environment","java.lang.Object",};
	public static java.lang.Class LispFuncInterface=null;
	public static java.lang.Class[] LispFuncMarg=null;
	public const string CONSTRUCTOR="new";

	//bind symbol import to Import
	public static void
	bindimport(){
		LispFuncMarg=new java.lang.Class[LISPFUNCMARG.Length];
		for(int i=0;i<LISPFUNCMARG.Length;i++){
			LispFuncMarg[i]=java.lang.Class.forName(LISPFUNCMARG[i]);
		}
		// Finds Import(Environment, Object) on this class and stores it as the global value of the
		// symbol Import.
		Method m=java.lang.Class.forName("com.lorrorel.lang.dormelor.GetNative").getMethod(IMPORTSTR,LispFuncMarg);
		SAtom.getSAtom(IMPORTSTR).setGlobal(new NativeFunction(m));
	}
/* ---- $WCMethod.m ------ */
	//[syntax]
	/**
	(import classname)
	*/
	public static object
	Import(Environment e, object o)
	{
		o=Eval.eval(Evalutil.getarg1("import :",o),e);
		if( !(o is string) ){
			throw new EvalException("import : filename must be String");
		}
		// Non-verbose: nothing is printed, and the count of bound names is returned.
		return importlispclass(o,e,false);
	}
/* ---- $WCMethod.M ------ */

	public static bool
	islispfuncmethod(Method m){
		int mod=m.getModifiers();
		if( java.lang.reflect.Modifier.isPublic(mod) &&
		    java.lang.reflect.Modifier.isStatic(mod)){
			java.lang.Class[] cls=m.getParameterTypes();
			// Only the leading parameters are compared, by class identity, so a longer parameter
			// list still qualifies.
			if( cls.Length<LispFuncMarg.Length ){
				return false;
			}
			for(int i=0;i<LispFuncMarg.Length;i++){
				if( cls[i]!=LispFuncMarg[i] ){
					return false;
				}
			}
			return true;
		}
		return false;
	}

	public static bool
	islispfuncclass(java.lang.Class c){
		// getInterfaces lists only interfaces declared directly on c, not those inherited from a
		// superclass.
		java.lang.Class[] cs=c.getInterfaces();
		if(LispFuncInterface==null){
			LispFuncInterface=java.lang.Class.forName(LISPFUNCINTERF);
		}
		for(int i=0;i<cs.Length;i++){
			if(cs[i]==LispFuncInterface){
				return true;
			}
		}
		return false;
	}

/* ---- $WCMethod.m ------ */
	/**
	(getmethod classname methodname argclassnames ...)
	*/
	public static object
	 getmethod(object c, object m,object argcs) {
		if( !(c is string) ){
			throw new EvalException("classname not string");
		}
		if( !(m is string) ){
			throw new EvalException("classname not string");
		}
		string sc=(string)c;
		string ms=(string)m;
		object[] o=Evalutil.listtoarg(argcs);
		java.lang.Class[] cs=new java.lang.Class[o.Length];
		java.lang.Class nativecls=java.lang.Class.forName(sc);
		for(int i=0;i<o.Length;i++){
			if( !(o[i] is string) ){
				throw new EvalException("Getmethod Args-Classes must be string");
			}
			// "int" is the only primitive name mapped; other names go through Class.forName and
			// must be fully qualified.
			if( ((string)o[i]).Equals("int") ){
				cs[i]=java.lang.Integer.TYPE;
			}else{
				cs[i]=java.lang.Class.forName((string)o[i]);
			}
		}
		// The method name "new" selects the public constructor with exactly these parameter types.
		if( ms.Equals(CONSTRUCTOR) ){
			return nativecls.getConstructor(cs);
		}else{
			return nativecls.getMethod(ms,cs);
		}
	}
/* ---- $WCMethod.M ------ */

	//search lisp function class and bind symbol to java method
	public static object
	importlispclass(object o, Environment e, bool v) {
		int count=0;
		if( !(o is string) ){
			throw new EvalException("classname not string");
		}
		string s=(string)o;
		java.lang.Class c= java.lang.Class.forName(s);
		if( ! islispfuncclass(c) ){
			return importjavaclass(s,c,e);
		}
		Method[] ms=c.getDeclaredMethods();
		for(int i=0;i<ms.Length;i++){
			if( islispfuncmethod(ms[i]) ){
				// Binds in e rather than globally; for example, isInstanceOf becomes the symbol
				// isinstanceof.
				e.bind(SAtom.getSAtom(ms[i].getName().ToLower()),
				   new NativeFunction(ms[i]));
				count++;
				if(v){
					java.lang.System.@out.print(ms[i].getName().ToLower()+". ");
				}
			}
		}
		if(v){
			java.lang.System.@out.println();
			java.lang.System.@out.println("Total "+count+" primitives imported.");
		}
		return new java.lang.Integer(count);
	}

	public static object
	importjavaclass(string s, java.lang.Class cls, Environment e) {
		int count=0;
		Method[] ms=cls.getMethods();
		for(int i=0;i<ms.Length;i++){
			// Symbols are global and use the class name as passed in; for example,
			// java.lang.String.indexof collects every indexOf overload in one JavaMethod.
			SAtom sa=SAtom.getSAtom(s+"."+ms[i].getName().ToLower());
			object past=sa.getGlobal();
			if( !(past is JavaMethod) ){
				sa.setGlobal(new JavaMethod(ms[i]));
			}else{
				((JavaMethod)past).addMethod(ms[i]);
			}
			// Counts every public method seen, including overloads merged into an existing set.
			count++;
		}
		return new java.lang.Integer(count);
	}
}
}
