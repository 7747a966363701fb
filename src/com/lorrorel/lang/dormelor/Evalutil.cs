/*
 * Helpers the primitives share for walking argument lists: converting lists to Vectors and arrays,
 * checking arity, evaluating every element and running a body. Lists are chains of Cons ending in
 * SAtom.nil, and any other tail makes the walkers throw EvalException. Evalstring is the entry
 * point that reads one expression from a string and evaluates it.
 */
using java.io;
using java.util;

namespace com.lorrorel.lang.dormelor
{
public class Evalutil {
	//[CONVUTIL] list -> vector*/
	public static Vector
	listtovector(object at) {
		Vector v=new Vector();
		object p=at;
		while( at!=SAtom.nil ){
		    if( at is Cons ){
				Cons c=(Cons)at;
				v.addElement(c.car);
				at=c.cdr;
				// The loop stops when it comes back to the first cell, so a list whose last cdr
				// points at its head yields each element once; cycles that skip the head are not
				// caught.
				if( p==at ){
					break; /* circular break */
				}
			}else{
				throw new EvalException("Arg is not a valid list");
			}
		}
		return v;
	}


	//[CONVUTIL] list -> array*/
	public static object[]
	listtoarg(object at) {
		Vector v=listtovector(at);
		object[] o=new object[v.size()];
		v.copyInto(o);
		return o;
	}

	//getarg1 for ()'s arg*/
	public static object
	getarg1(string msg,object o) {
		// Exactly one argument: nil or any other non-Cons reports a missing argument, and a longer
		// list reports too many.
		if(o is Cons &&
		   ((Cons)o).cdr==SAtom.nil ){
		   		return ((Cons)o).car;
		}else if(  ! (o is Cons) ){
			throw new EvalException(msg+" Argument must be supplied");
		}else{
			throw new EvalException(msg+" needs just one argument ");
		}
	}

	//mustbecons for ()'s arg*/
	public static Cons
	mustbecons(string msg,object o) {
		if( ! (o is Cons) ){
			throw new EvalException(msg+" Argument must be Cons");
		}else{
			return ((Cons)o);
		}
	}

	//mustbesatom for ()'s arg*/
	public static SAtom
	mustbesatom(string msg,object o) {
		if( ! (o is SAtom) ){
			throw new EvalException(msg+" Argument must be SymbolAtom");
		}else{
			return ((SAtom)o);
		}
	}

	/* [EVALUTIL] Eval arg list   minargs>=-1 maxargs>=-1 -1 means infinite */
	public static object
	evalall(int minargs,int maxargs,object a,Environment e) {
		int i=0;
		object ret=SAtom.nil;
		Vector args=new Vector();
		while( a!=SAtom.nil ){
			Cons pl=Evalutil.mustbecons("evalall :",a);
			i++;
			// Arity is checked while collecting, before any argument is evaluated, so a wrong
			// count raises without side effects from the arguments; -1 turns a bound off.
			if( maxargs!=-1 && i>maxargs ){
				throw new EvalException("evalall : Too much argument (At most "+maxargs+")");}
			args.addElement(pl.car);
			a=pl.cdr;
		}
		if( minargs!=-1 && i<minargs ){
			throw new EvalException("evalall : Too few argument (At least "+minargs+" needs)");}
		if( i>0 ){
			Enumeration ev=args.elements();
			// Evaluates left to right into a fresh list, e.g. (1 "a") gives a new list (1 "a")
			// since both self-evaluate.
			ret= new Cons(Eval.eval(ev.nextElement(),e),SAtom.nil);
			Cons cns=(Cons)ret;
			while( ev.hasMoreElements() )
			{
				Cons t=new Cons(Eval.eval(ev.nextElement(),e),SAtom.nil);
				cns.cdr=t;
				cns=t;
			}
		}else{
			ret=SAtom.nil;
		}
		return ret;
    }
    
	/* [EVALUTIL] Eval progn   */
    public static object
    evprogn(object ol,Environment env) {
        // Returns the value of the last form, or nil for an empty body.
        object ret=SAtom.nil;
		object hare=ol;
        while( ol!=SAtom.nil ){
				if( ol is Cons ){
		            Cons c=(Cons)ol;
		            ret= Eval.eval(c.car,env);
					ol=c.cdr;
					if( hare==ol ){
						break; /* Circular break */
					}
				}else{
					throw new EvalException("Eval : Arg is not a valid list");
				}
        }
        return ret;
    }
    
	/* [EVALUTIL] check arg count */
    public static void
    argchk(int minargs,int maxargs,object a) {
		int i=0;
		while( a!=SAtom.nil ){
			Cons pl=Evalutil.mustbecons("argchk :",a);
			i++;
			if( maxargs!=-1 && i>maxargs ){
				throw new EvalException("evalall : Too much argument (At most "+maxargs+")");
			}
			a=pl.cdr;
		}
		if( minargs!=-1 && i<minargs ){
			throw new EvalException("argchk : Too few argument (At least "+minargs+" needs)");}
	}

	//[TOPLEVEL] for ()'s arg*/
	public static object
	Evalstring(string s,Environment e) {
        Sreader sr=new Sreader(new StringReader(s));
		// Only the first expression in s is read; later text is ignored.
		object o=sr.read();
		return Eval.eval(o,e);
	}
}
}
