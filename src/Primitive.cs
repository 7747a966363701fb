/*
 * Implements the built-in Lisp forms as static methods that take the current Environment and the
 * unevaluated argument list of the call. Each primitive decides for itself which arguments to
 * evaluate, through ListIter's Eval getters or Evalutil.getarg1 followed by Eval.eval, which is
 * how quote, if, lambda, setq and spawn keep some arguments raw. The primitives for print, cond,
 * reverse and mapcar hand a ListIter.cb subclass to doeach. Its repeat method receives one element
 * at a time and builds up the inherited result field. SAtom.nil serves as false and SAtom.t as
 * true throughout.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.io;

namespace com.lorrorel.lang.dormelor{

[JavaInterfaces("1;com/lorrorel/lang/dormelor/LispFunction;")]
public sealed class Primitive:LispFunction
{

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Cons(Environment e,Object o){
  ListIter i = new ListIter(o);
  Object a = i.getNextObjEval("cons",e);
  Object d = i.getFinalObjEval("cons",e);
  return new Cons(a, d);
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object List(Environment e,Object o){
  ListIter i = new ListIter(o);
  return i.getRestEval("list",e);
}

[JavaThrownExceptions("1;com/lorrorel/lang/dormelor/EvalException;")]
private static Object _append(Object a,Object d){
  if(a == SAtom.nil){
    return d;
  }
  Cons p = Evalutil.mustbecons("append :",a);
  return new Cons(p.car, _append(p.cdr, d));
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Append(Environment e,Object o){
  ListIter i = new ListIter(o);
  Object a = i.getNextObjEval("append",e);
  Object d = i.getFinalObjEval("append",e);
  return _append(a,d);
}

[JavaThrownExceptions("1;com/lorrorel/lang/dormelor/EvalException;")]
public static Object Quote(Environment e,Object o){
  return Evalutil.getarg1("quote :",o);
}

[JavaThrownExceptions("1;java/lang/Exception;")]
private static Object _backquote(Environment e,Object o){
  if(o is Cons){
    Object a = ((Cons)o).car;
    Object d = ((Cons)o).cdr;
    if(d is Cons){
      Object d1 = ((Cons)d).car;
      // Splicing is detected one element ahead: when the next element is (atmark x), x is
      // evaluated and its list is appended before the processed rest, so `(a ,@xs b) with xs = (1
      // 2) gives (a 1 2 b).
      if(d1 is Cons && ((Cons)d1).car == SAtom.commaat){
        Cons d2 = Evalutil.mustbecons("backquote-atmark :",((Cons)d1).cdr);
        return new Cons(_backquote(e,a),_append(com.lorrorel.lang.dormelor.Eval.eval(d2.car,e),_backquote(e,((Cons)d).cdr)));
      }
    }
    // The form itself is (comma x): x is evaluated and its value replaces the whole form.
    if(a == SAtom.comma){
      Cons p = Evalutil.mustbecons("backquote-comma :",d);
      return com.lorrorel.lang.dormelor.Eval.eval(p.car,e);
    }
    else {
      return new Cons(_backquote(e,a),_backquote(e,d));
    }
  }
  else {
    // Atoms, strings and numbers inside the template come back unchanged.
    return o;
  }
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Backquote(Environment e,Object o){
  Object a = Evalutil.getarg1("backquote :",o);
  return _backquote(e,a);
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Lambda(Environment e,Object o){
  // Keeps the defining environment e, the parameter list (first element) and the body forms (the
  // rest), none of them evaluated.
  Cons o1 = Evalutil.mustbecons("lambda :",o);
  return new Lambda(e,o1.car,o1.cdr);
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Macro(Environment e,Object o){
  Cons o1 = Evalutil.mustbecons("macro :",o);
  return new Macro(e,o1.car,o1.cdr);
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Car(Environment e,Object o){
  // Car and cdr of nil are nil; any other non-cons value raises an error through mustbecons.
  o = com.lorrorel.lang.dormelor.Eval.eval(Evalutil.getarg1("car :",o),e);
  if(o == SAtom.nil){
    return SAtom.nil;
  }
  else {
    return Evalutil.mustbecons("car :",o).car;
  }
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Cdr(Environment e,Object o){
  o = com.lorrorel.lang.dormelor.Eval.eval(Evalutil.getarg1("cdr :",o),e);
  if(o == SAtom.nil){
    return SAtom.nil;
  }
  else {
    return Evalutil.mustbecons("cdr :",o).cdr;
  }
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Null(Environment e,Object o){
  o = com.lorrorel.lang.dormelor.Eval.eval(Evalutil.getarg1("null :", o), e);
  // Gives t only for nil.
  return o != SAtom.nil ? SAtom.nil : SAtom.t;
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Atom(Environment e,Object o){
  o = com.lorrorel.lang.dormelor.Eval.eval(Evalutil.getarg1("atom :",o),e);
  // Any Atom implementation, nil and t included, gives t; strings, numbers and conses give nil
  // because they are not Atom instances.
  return !(o is Atom) ? SAtom.nil : SAtom.t;
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Setq(Environment e,Object o){
  ListIter i = new ListIter(o);
  // The symbol is taken unevaluated and only the value is evaluated; setq returns the value, while
  // define below returns the symbol.
  SAtom a = i.getNextSAtom("setq");
  Object v = i.getFinalObjEval("setq",e);
  e.bind(a, v);
  return v;
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Define(Environment e,Object o){
  ListIter i = new ListIter(o);
  SAtom a = i.getNextSAtom("define");
  Object v = i.getFinalObjEval("define",e);
  // Sets the symbol's global slot directly, not a binding in e.
  a.setGlobal(v);
  return a;
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Envaslist(Environment e,Object o){
  // Returns a two-element list: e as an association list, then every globally bound symbol as
  // (symbol . value) pairs.
  return new Cons(e.toalist(),new Cons(SAtom.getGlobalDic(),SAtom.nil));
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Env(Environment e,Object o){
  return e;
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object If(Environment e,Object o){
  ListIter i = new ListIter(o);
  // Only the test is evaluated up front. The then-branch is a single form, and all forms after it
  // make an implicit progn else-branch, so (if c a b1 b2) runs b1 and then b2 when c is nil.
  Object p = i.getNextObjEval("if",e);
  Object t = i.getNextObj("if");
  if(p != SAtom.nil){
    return com.lorrorel.lang.dormelor.Eval.eval(t,e);
  }
  else {
    return Evalutil.evprogn(i.getRest(),e);
  }
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Eq(Environment e,Object o){
  ListIter i = new ListIter(o);
  Object a = i.getNextObjEval("eq",e);
  Object d = i.getFinalObjEval("eq",e);
  // Compares references; symbols are interned, so the same name is always eq.
  return a != d ? SAtom.nil : SAtom.t;
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Load(Environment e,Object o){
  // The argument must evaluate to a string path, and the file's forms run in the caller's
  // environment e.
  o = com.lorrorel.lang.dormelor.Eval.eval(Evalutil.getarg1("car :",o),e);
  if(!(o is String)){
    throw new EvalException("load : filename must be String");
  }
  return Sloader.load(e,(String)o);
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Print(Environment e,Object o){
  ListIter i = new ListIter(o);
  // Each argument is evaluated and printed with a trailing space, then a single newline ends the
  // line.
  i.doeach("print",new PrimitivePrint(e));
  java.lang.System.@out.println();
  return SAtom.t;
}

[JavaFlags(32), Inner]
  public class PrimitivePrint:ListIter.cb{
    [JavaThrownExceptions("1;java/lang/Exception;")]
    public override bool repeat(Object r){
      java.lang.System.@out.print(Sexpr.toStr(com.lorrorel.lang.dormelor.Eval.eval(r,env))+" ");
      return true;
    }
    public PrimitivePrint(Environment e):base(e){
    }
  }

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Cond(Environment e,Object o){
  ListIter i = new ListIter(o);
  // Each clause has the shape (test form...), and the first clause whose test is non-nil supplies
  // the result.
  return i.doeach("cond", new PrimitiveCond(e));
}

[JavaFlags(32), Inner]
  public class PrimitiveCond:ListIter.cb{
    [JavaThrownExceptions("1;java/lang/Exception;")]
    public override bool repeat(Object r){
      // Returning false signals that a clause fired, and returning true asks for the next one. A
      // clause with no forms, such as (x), yields the test value itself.
      Cons o = Evalutil.mustbecons("cond :",r);
      Object test = com.lorrorel.lang.dormelor.Eval.eval(o.car,env);
      if(test != SAtom.nil){
	if(o.cdr != SAtom.nil){
	  result = Evalutil.evprogn(o.cdr,env);
	}
	else{
	  result = test;
	}
	return false;
      }
      else{
	return true;
      }
    }
    public PrimitiveCond(Environment e):base(e){
    }
  }

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Reverse(Environment e,Object o){
  // nil is returned directly. Otherwise each element is prepended to result, so (1 2 3) becomes (3
  // 2 1) built from fresh conses.
  o = com.lorrorel.lang.dormelor.Eval.eval(Evalutil.getarg1("reverse :",o),e);
  if(o == SAtom.nil){
    return o;
  }
  ListIter i = new ListIter(Evalutil.mustbecons("reverse :",o));
  return i.doeach("reverse",new PrimitiveReverse(e));
}

[JavaFlags(32), Inner]
  public class PrimitiveReverse:ListIter.cb{
    [JavaThrownExceptions("1;java/lang/Exception;")]
    public override bool repeat(Object r){
      result = new Cons(r,result);
      return true;
    }
    public PrimitiveReverse(Environment e):base(e){
    }
  }

private static bool _equal(Object x,Object y){
  // Structural equality holds for identical references, eq atoms, strings with the same
  // characters, or conses whose cars and then cdrs are equal recursively. A car mismatch skips the
  // cdr, and every other pair of values is unequal.
  if(x == y){
    return true;
  }
  else if(x is Atom){
    if(y is Atom){
      return ((Atom)x).eq((Atom)y);
    }
  }
  else if(x is Cons){
    if(y is Cons && 
       _equal(((Cons)x).car,((Cons)y).car)){
      return _equal(((Cons)x).cdr,((Cons)y).cdr);
    }
  }
  else if(x is String && y is String){
    return com.ms.vjsharp.lang.StringImpl.equals((String)x,y);
  }
  return false;
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Equal(Environment e,Object o){
  ListIter i = new ListIter(o);
  Object a = i.getNextObjEval("equal",e);
  Object d = i.getFinalObjEval("equal",e);
  return !_equal(a,d) ? SAtom.nil : SAtom.t;
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Rplaca(Environment e,Object o){
  ListIter i = new ListIter(o);
  // Replaces the car of an existing cons in place and returns that cons, so every structure
  // sharing it sees the change.
  Cons c = i.getNextConsEval("rplaca",e);
  Object a = i.getFinalObjEval("rplaca",e);
  c.car = a;
  return c;
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Rplacd(Environment e,Object o){
  ListIter i = new ListIter(o);
  Cons c = i.getNextConsEval("rplacd",e);
  Object d = i.getFinalObjEval("rplacd",e);
  c.cdr = d;
  return c;
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Progn(Environment e,Object o){
  return Evalutil.evprogn(o,e);
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Prog1(Environment e,Object o){
  ListIter i = new ListIter(o);
  // Evaluates the first form, then the rest for effect, and returns the first value.
  Object r = i.getNextObjEval("prog1",e);
  Evalutil.evprogn(i.getRest(),e);
  return r;
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Mapcar(Environment e,Object o){
  ListIter i = new ListIter(o);
  Object f = i.getNextObjEval("mapcar",e);
  Object l = i.getFinalObjEval("mapcar",e);
  ListIter l1 = new ListIter(l);
  // Builds one reusable call form (f (quote _)) with f already evaluated. For each element,
  // PrimitiveMapcar overwrites the placeholder and evaluates the form. The quote keeps elements
  // from being evaluated again, so (mapcar f '((a))) passes (a) itself to f.
  Cons form = new Cons(f,new Cons(new Cons(SAtom.quote,new Cons()),SAtom.nil));
  return l1.doeach("mapcar",new PrimitiveMapcar(e,form));
}

[JavaFlags(32), Inner]
  public class PrimitiveMapcar : ListIter.cb{
    [JavaFlags(0)]
    public Cons last = null;
    [JavaFlags(0)]
    public Cons place = null;
    [JavaThrownExceptions("1;java/lang/Exception;")]
    public override bool repeat(Object r){
      if(place == null){
	// place is the cell holding the placeholder inside (quote _) in the form kept in arg; it is
	// located once, on the first element.
	place = (Cons)((Cons)((Cons)((Cons)arg).cdr).car).cdr;
      }
      place.car = r;
      // Each result is linked after last, so the output keeps the input order without a final
      // reverse.
      Cons a = new Cons(com.lorrorel.lang.dormelor.Eval.eval(arg,env),SAtom.nil);
      if(last == null){
	result = a;
      }
      else {
	last.cdr = a;
      }
      last = a;
      return true;
    }
    public PrimitiveMapcar(Environment e,Object form):base(e,form){
    }
  }

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Quit(Environment e,Object o){
  if(o != SAtom.nil){
    // The optional argument is evaluated, and a number becomes the exit status through intValue.
    // Any other value, or no argument, exits with 0.
    o = com.lorrorel.lang.dormelor.Eval.eval(Evalutil.getarg1("car :", o), e);
    if(o is java.lang.Number){
      java.lang.System.exit(((java.lang.Number)o).intValue());
    }
  }
  java.lang.System.exit(0);
  return null;
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object funcbody(Environment e,Object o){
  o = com.lorrorel.lang.dormelor.Eval.eval(Evalutil.getarg1("funcdef :",o),e);
  // Only Macro instances are accepted; the body stored when the macro was built is returned.
  if(!(o is Macro)){
    throw new EvalException
      ("funcdef : argument must be Macro or Lambda");
  }
  return ((Macro)o).body;
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Eval(Environment e,Object o){
  // Evaluates twice: first the argument to get a form, then that form. For example, (eval '(car
  // x)) first yields (car x) and then the car of x.
  o = com.lorrorel.lang.dormelor.Eval.eval(Evalutil.getarg1("(Primitive)eval :",o),e);
  return com.lorrorel.lang.dormelor.Eval.eval(o,e);
}

[JavaThrownExceptions("1;java/lang/Exception;")]
public static Object Spawn(Environment e,Object o){
  // The argument stays unevaluated and goes, with e, to an MLThread run on a new Java thread. The
  // MLThread is returned at once, and the thread works with the same e as the caller.
  Object p = Evalutil.getarg1("spawn :",o);
  MLThread mlt = new MLThread(e,p);
  java.lang.Thread th = new java.lang.Thread(mlt);
  th.start();
  return mlt;
}

}

}
