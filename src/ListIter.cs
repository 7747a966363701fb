/*
 * Walks Lisp lists made of Cons cells for the evaluator. ListIter keeps a cursor o that advances
 * one car at a time, counting the items taken and storing the latest in last. It throws
 * EvalException with the caller's msg when a list is too short, too long or improper. Macro parses
 * its parameter list once, then binds the arguments on each call. MLThread evaluates one form and
 * flags when it is done.
 */
using System;

using java.lang;
using java.util;

using com.lorrorel.lang.dormelor; 

namespace com.lorrorel.lang.dormelor
{
public sealed partial class ListIter
{
	public int count;
	public Object o;
	public Object last;

	public ListIter(Object x)
	{
		o=SAtom.nil;
		last=SAtom.nil;
		
		o=x;
		count=0;
	}
	
	/// <summary>
	/// Calls cb.repeat on each element until it returns false, the list ends in nil, or the walk
	/// returns to the first cell of a circular list; the cursor o never moves here, and a dotted
	/// tail throws.
	/// </summary>
	public Object doeach(String msg,cb cb) {
		Object first = o;
		Object c=o;
		while ( c!=SAtom.nil) {
			if (c is Cons) {
				Cons it=(Cons)c;
				if (!cb.repeat(it.car))
					break;
				c=it.cdr;
				if (c == first)
					break;
			} else {
				throw new EvalException(msg +" : Illeagal Argument list");
			}
		}
		return cb.result;
	}

	/// <summary>
	/// Unlike getNextObj, a non-Cons cursor (nil or a dotted tail) is returned as is, without
	/// advancing or counting, so repeated calls keep returning it.
	/// </summary>
	public Object getNextObjForce() {
		if ( !(o is Cons)){
			last=o;
			return last;
		}
		count++;
		last=((Cons)o).car;
		o=((Cons)o).cdr;
		return last;
	}
	public Object getNextObj(String msg) {
		if ( !(o is Cons)){
			throw new EvalException(msg +" : Too Few Arguments");
		}
		count++;
		last=((Cons)o).car;
		o=((Cons)o).cdr;
		return last;
	}
	/// <summary>
	/// Takes one item and then requires the list to be exhausted: for (a) it returns a, and for (a
	/// b) it throws.
	/// </summary>
	public Object getFinalObj(String msg) {
		last=getNextObj(msg);
		if ( o!=SAtom.nil){
			throw new EvalException(msg +" : Too Much Arguments");
		}
		return last;
	}
	public Object getNextObjEval(String msg,Environment e) {
		last=Eval.eval(getNextObj(msg),e);
		return last;
	}
	public Cons getNextConsEval(String msg,Environment e) {
		last=Evalutil.mustbecons(msg +" :",Eval.eval(getNextObj(msg),e));
		return (Cons)last;
	}
	public SAtom getNextSAtom(String msg) {
		last=getNextObj(msg);
		if ( !(last is SAtom)){
			throw new EvalException(msg +" : Arg "+count +" must be SAtom");
		}
		return (SAtom)last;
	}
	public Object getFinalObjEval(String msg,Environment e) {
		last=Eval.eval(getFinalObj(msg),e);
		return last;
	}
	public Object getRest() {
		return o;
	}
	/// <summary>
	/// Evaluates each remaining item in e into a fresh list in the same order, consuming the
	/// cursor; the local last is the tail cell used for appending, while the field gets the whole
	/// new list.
	/// </summary>
	public Object getRestEval(String msg,Environment e) {
		Object first= o;
		Object newlist=SAtom.nil;
		Cons last=null;
		
		while ( o!=SAtom.nil) {

			if (o is Cons){
				Object c=((Cons)o).car;
				Object n=((Cons)o).cdr;
				Cons z=new Cons(Eval.eval(c,e),SAtom.nil);
						if (last!=null) {
							last.cdr=z;
						} else {
							newlist=z;
						}
				
				last=z;
				o=n;
				if (o == first)
					break;
			
			} else {
				throw new EvalException(msg +" : Invalid list");
			}
		
		}
		this.last=newlist;
		return newlist;
	}

	public abstract partial class cb
	{
		public Environment env;
		public Object arg;
		public Object result;

		public abstract bool repeat(Object o);

		public cb(Environment x)
		{
			arg=SAtom.nil;
			result=SAtom.nil;
			env=x;
		}

		public cb(Environment x,Object a)
		{
			arg=SAtom.nil;
			result=SAtom.nil;
			env=x;
			arg=a;
		}
	}
}

public class LambdaArg
{
	public const String AUXSTR="&aux";
	public const String RESTSTR="&rest";
	public static SAtom aux=SAtom.getSAtom(AUXSTR);
	public static SAtom rest=SAtom.getSAtom(RESTSTR);
}

public partial class Macro
{


	public Object[] arg;
	public int minargs;
	public int maxargs;
	public Object body;
	public Environment ec; // closure's variables (Lambda)
	/// <summary>
	/// Counts parameters before &amp;aux or &amp;rest: for (a b) maxargs ends at 2, and for (a b
	/// &amp;rest c) the loop stops with minargs 2 and maxargs -1.
	/// </summary>
	public Macro(Environment ev,Object a,Object b)
	{ ec=null;

		
		body=b;
		arg=Evalutil.listtoarg(a);
		int i;
		for ( i=0;i<arg.Length; i++){
			Evalutil.mustbesatom("lambda.arglist :",arg[i]);
			if(arg[i] == LambdaArg.aux) {
				break;
			} else if (arg[i] == LambdaArg.rest) {
				minargs=i;
				maxargs=-1;
				break;
			} else {
				maxargs=i+1;
			}
			maxargs=i+1;
		}
	}
	
	/// <summary>
	/// Pairs each parameter with the next argument from o; &amp;rest binds the following name to
	/// whatever is left, names after &amp;aux get nil, and a null argument is stored as
	/// Environment.JAVANULL because a Java Hashtable rejects null values.
	/// </summary>
	public static Hashtable bindlist(int size, Object[] ol,Object o)  {
	/* ret value = new Hashtable  */
	
		const int HASHFACTOR=3;
		bool aux=false;
		Hashtable newarg=new Hashtable(size *HASHFACTOR);
		Cons c;
		for ( int i=0;i<ol.Length; i++){
			if(ol[i] == LambdaArg.aux) {
				aux=true;
				continue;
			} else if (ol[i] == LambdaArg.rest) {
				newarg.put(ol[i+1],o);
				i +=1;
				continue;
			} else {
				Object v;
				if ( !aux) {
					c=Evalutil.mustbecons("lambda :",o);
					v=c.car;
					o=c.cdr;
				} else {
					v=SAtom.nil;
				}
				newarg.put(ol[i], v!=null?v:Environment.JAVANULL);
			}
		}
		return newarg;
	}

	/// <summary>
	/// The body runs in an environment built from the closure ec plus the bindings, and its result
	/// is an expansion that is evaluated again in the caller's e.
	/// </summary>
	public virtual Object eval(Object a, Environment e)  {
		Evalutil.argchk(minargs,maxargs,a);

		Environment e2 = e.getNewDic(this.ec); 
		if (arg.Length >0) {
			Hashtable h=bindlist(arg.Length,arg,a);
			e2.addNewDic(h);
		}
		Object body=Evalutil.evprogn(this.body,e2);
		return Eval.eval(body,e);
	}
}

public partial class MLThread : Runnable
{
	public Object o; // Lisp object eval'd
	public Object result; // this may be null
	public bool finished=false;
	public Environment e;
	
	public MLThread(Environment e0, Object o0) {
		e=e0;
		o=o0;
	}



	/// <summary>
	/// finished is set even when eval throws, so isFinished can turn true while result stays null.
	/// </summary>
	public virtual void run() {
		try {
			result=Eval.eval(o,e);
		} finally {
			finished=true;
		}
	}

	public virtual bool isFinished() {
		return finished;
	}
	
	public virtual Object getResult() {
		return result;
	}
}
}
