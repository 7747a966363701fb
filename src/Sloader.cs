/*
 * Reads forms in turn from the named file, or from standard input when name is null, evaluates
 * each in env and returns the last value, or nil if there are none.
 */
using com.ms.vjsharp.cor;
using java.io;

namespace com.lorrorel.lang.dormelor{

public class Sloader{

public static object load(Environment env,string name){
  Sreader sr;

  if(name != null){
    sr = new Sreader(new FileReader(name));
  }
  else{
    sr = new Sreader(java.lang.System.@in);
  }

  object result = SAtom.nil;
  while(sr.st.nextToken() != StreamTokenizer.TT_EOF){
    sr.st.pushBack();
    object o = sr.read();
    result = Eval.eval(o,env);
  }
  return result;
}

}
}
