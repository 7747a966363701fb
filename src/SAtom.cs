/*
 * Interns symbols: getSAtom folds a name to lower case and returns the single SAtom stored for it
 * in the static table h, so equal names yield the same object and eq can compare references. Each
 * symbol carries its name, a property slot and a global value slot. Evaluating a symbol goes
 * through the environment and fails when it sees the NOVALUE marker. getGlobalDic exports every
 * bound global as an association list.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.util;

namespace com.lorrorel.lang.dormelor{

[JavaInterfaces("1;com/lorrorel/lang/dormelor/Atom;")]
public sealed class SAtom:Atom{

public const string NILSTR = "nil";
public const string TSTR = "t";
public const string COMMASTR = "comma";
public const string COMMAATSTR = "atmark";
public const string QUOTESTR = "quote";
public const string BQSTR  = "backquote";
public const string NOVALUE = "*NOVALUE*";
public const int GLOBALENTRIES = 4096;

public static SAtom nil;
public static SAtom t;
public static SAtom comma;
public static SAtom commaat;
public static SAtom quote;
public static SAtom bquote;
[JavaFlags(8)]
public static Hashtable h = new Hashtable
    (GLOBALENTRIES);

static SAtom(){
  // nil is interned first. While it is being constructed SAtom.nil is still null, so nil's own
  // prop stays null, whereas every later symbol's prop starts as nil.
  nil = getSAtom(NILSTR);
  t = getSAtom(TSTR);
  comma = getSAtom(COMMASTR);
  commaat = getSAtom(COMMAATSTR);
  quote = getSAtom(QUOTESTR);
  bquote = getSAtom(BQSTR);
}

[JavaFlags(0)]
public object prop;
[JavaFlags(0)]
public object glob;
[JavaFlags(0)]
public string s;

public static SAtom getSAtom(string x){
  x = com.ms.vjsharp.lang.StringImpl.toLowerCase(x);
  SAtom r = (SAtom)h.get(x);
  if(r == null){
    r = new SAtom(x);
    h.put(x,r);
  }
  return r;
}

private SAtom(string x){
  s = x;
  prop = SAtom.nil;
  // NOVALUE marks a symbol with no global value, and eval and getgdicalist test for it by
  // reference.
  glob = NOVALUE;
}

public string getName(){
  return s;
}

public bool nullp(){
  return this == nil;
}

public bool eq(Atom x){
  return this == x;
}

public void setGlobal(object o){
  glob = o;
}

public object getGlobal(){
  return glob;
}

[JavaThrownExceptions("1;com/lorrorel/lang/dormelor/EvalException;")]
public object eval(Environment e){
  // nil and t evaluate to themselves without a lookup.
  if(this == nil || this == t){
    return this;
  }	

  object a;
  if((a = e.lookup(this)) == (object)NOVALUE){
    throw new EvalException("Symbol <"+s+"> not defined");
  }
  return a;
}

[JavaFlags(8)]
public static object getGlobalDic(){
  return getgdicalist(h.elements());
}

private static object getgdicalist(Enumeration e){
  // Recurses once per table entry and skips unbound symbols; the order follows the Hashtable
  // enumeration, not creation order.
  if(e.hasMoreElements()){
    SAtom sa = (SAtom)e.nextElement();
    if(sa.glob != (object)NOVALUE){
      return new Cons(new Cons(sa,sa.glob),getgdicalist(e));
    }
    else {
      return getgdicalist(e);
    }
  }
  else {
    return nil;
  }
}

}
}
