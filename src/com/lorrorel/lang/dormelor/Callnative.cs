/*
 * Lisp primitives that reach into Java: each public static method takes the environment and the
 * unevaluated argument list, evaluates what it needs and returns a Lisp value, so
 * GetNative.importlispclass can bind them under their lower-case names. They look up reflective
 * methods and constructors, test class names and null, sleep, and build AWT listeners. The two
 * listener classes keep a handler and the environment it was made in. On each event they call that
 * handler through callutil with the event object quoted, so Lisp code runs inside the AWT event
 * callbacks.
 */
using java.awt.@event;

namespace com.lorrorel.lang.dormelor
{
public sealed partial class Callnative : LispFunction
{

/* ---- $WCMethod.m ------ */
	//[syntax]
	/**
	(native classname methodname argclassname*)
	*/
	public static object
	Native(Environment e, object o)
	{
		ListIter li=new ListIter(o);
		object objorclass = li.getNextObjEval("native",e) ;
		object methodname = li.getNextObjEval("native",e) ;
		object argc = li.getRestEval("native",e);
		// getmethod requires the class and method names to be strings; the method name "new"
		// yields a Constructor instead of a Method, and either result can then head a form, where
		// Eval.evalcons invokes it.
		return GetNative.getmethod(objorclass,methodname,argc);
	}
/* ---- $WCMethod.M ------ */


/* ---- $WCMethod.m ------ */
	//[syntax]
	/**
	(classname obj)
	*/
	public static object
	Classname(Environment e, object o)
	{
		o=Eval.eval(Evalutil.getarg1("classname :",o),e);
		// Returns the runtime class name, e.g. "java.lang.String" when the argument evaluates to a
		// string.
		return (com.ms.vjsharp.lang.ObjectImpl.getClass(o).getName());
	}
/* ---- $WCMethod.M ------ */



/* ---- $WCMethod.m ------ */
	//[syntax]
	/**
	(isinstanceof obj classname)
	*/
	public static object
	isInstanceOf(Environment e, object o)
	{
		ListIter li=new ListIter(o);
		object oj= li.getNextObjEval("isinstanceof",e);
		object nm= li.getFinalObjEval("isinstanceof",e);
		// Compares the exact runtime class name with nm, so an instance of a subclass gives nil.
		return ((com.ms.vjsharp.lang.ObjectImpl.getClass(oj).getName().Equals(nm))?SAtom.t:SAtom.nil);
	}
/* ---- $WCMethod.M ------ */


/* ---- $WCMethod.m ------ */
	//[syntax]
	/**
	(Javanull)
	*/
	public static object
	Javanull(Environment e, object o)
	{
		return null;
	}
/* ---- $WCMethod.M ------ */


/* ---- $WCMethod.m ------ */
	//[syntax]
	/**
	(Javanull? obj)
	*/
	public static object
	JavanullP(Environment e, object o)
	{
		o=Eval.eval(Evalutil.getarg1("classname :",o),e);
		return ((o==null)?SAtom.t:SAtom.nil);
	}
/* ---- $WCMethod.M ------ */


/* ---- $WCMethod.m ------ */
	//[syntax]
	/**
	(getkeylistner utilstr)
	*/
	public static object
	getKeyListener(Environment e, object o)
	{
		object util;
		util=Eval.eval(Evalutil.getarg1("getkeylistener :",o),e);
		// The handler value is stored as evaluated here; a string names a symbol that callutil
		// resolves again at each event.
		return new myKeyListener(util,e);
	}
/* ---- $WCMethod.M ------ */


/* ---- $WCMethod.m ------ */
	//[syntax]
	/**
	(getactionlistner utilstr)
	*/
	public static object
	getActionListener(Environment e, object o)
	{
		object util;
		util=Eval.eval(Evalutil.getarg1("getactionlistener :",o),e);
		return new myActionListener(util,e);
	}
/* ---- $WCMethod.M ------ */


/* ---- $WCMethod.m ------ */
	//[syntax]
	/**
	(sleep number)
	*/
	public static object
	sleep(Environment e, object o)
	{
		o=Eval.eval(Evalutil.getarg1("sleep :",o),e);
		if( o is java.lang.Number){
			// intValue truncates, so 2.7 sleeps 2 milliseconds.
			java.lang.Thread.sleep(((java.lang.Number)o).intValue());
			return SAtom.t;
		}else{
			throw new EvalException("sleep : not a Number");
		}
	}
/* ---- $WCMethod.M ------ */

	/* (util args...) in env: util is a function or a symbol, a string names it */
	private static void
	callutil(object util, Environment env, object args)
	{
		// Exceptions from the handler are printed and dropped, so they don't propagate into the
		// code that called the listener method.
		object f=(util is string)?SAtom.getSAtom((string)util):util;
		try{
			Eval.eval(new Cons(f,args),env);
		}catch(System.Exception ex){
			java.lang.System.@out.println(ex.Message);
		}
	}

	/* Java objects don't evaluate: quote them */
	private static Cons
	quoted(object o)
	{
		// Builds the one-element argument list ((quote o)); without the quote, Eval.eval would
		// reject the event object as an unknown object.
		return new Cons(new Cons(SAtom.quote,new Cons(o,SAtom.nil)),SAtom.nil);
	}

	public partial class myActionListener : ActionListener
	{
		public readonly object util;
		public Environment env;
		public virtual void actionPerformed(ActionEvent ae)
		{
			callutil(util,env,quoted(ae));
		}
		public myActionListener(object util, Environment env)
		{
			this.util=util;
			this.env=env;
		}
	}

	public partial class myKeyListener : KeyListener
	{
		public readonly object util;
		public Environment env;
		public virtual void keyaction(int kind, KeyEvent ke)
		{
			// The handler is called as (util kind 'ke), with kind 1 for pressed, 2 for released
			// and 3 for typed, wrapped as a Double so it evaluates as a Number.
			callutil(util,env,new Cons(new java.lang.Double(kind),quoted(ke)));
		}
		public virtual void keyPressed(KeyEvent ke)
		{
			keyaction(1,ke);
		}
		public virtual void keyReleased(KeyEvent ke)
		{
			keyaction(2,ke);
		}
		public virtual void keyTyped(KeyEvent ke)
		{
			keyaction(3,ke);
		}
		public myKeyListener(object util, Environment env)
		{
			this.util=util;
			this.env=env;
		}
	}
}
}
