/*
 * Renders an object as Lisp text: symbols by name, conses as lists, strings in double quotes,
 * numbers by their own text, and other objects as #<javaobject : ...>.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.lorrorel.lang.dormelor{

public class Sexpr{
public static string toStr(object x){
  return toStr2(x,false);
}
[JavaFlags(8)]
public static string toStr2(object x,bool iscdr){
  // iscdr marks a value found in cdr position. There nil closes the list, another cons continues
  // it after a space, and any other value prints as a dotted tail, so (a b) gives "(" + "a" + " b"
  // + ")".
  if(x is Atom){
    Atom a = (Atom)x;
    string name = a.getName();
    if(iscdr){
      return (!a.nullp()) ? " . "+name+")" : ")";
    }
    else {
      return name;
    }
  }
  else if(x is Cons){
    Cons cons = (Cons)x;
    return (!iscdr ? "(" : " ")+
      toStr2(cons.car,false)+toStr2(cons.cdr,true);
  }
  else if(x is string){
    return (!iscdr ? "" : " . ")+"\""+x+"\""+(!iscdr ? "" : ")");
  }
  else if(x is java.lang.Number){
    return (!iscdr ? "" : " . ")+x+(!iscdr ? "" : ")");
  }
  else{
    return (!iscdr ? "" : " . ")+"#<javaobject : "+x+">"+(!iscdr ? "" : ")");
  }
}

}
}
