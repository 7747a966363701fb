/*
 * Parses Lisp text into Cons, SAtom, string and java.lang.Double objects on top of a
 * java.io.StreamTokenizer. read returns one complete expression. After an opening parenthesis it
 * reads the first element and hands the rest to readcdr, which builds the remaining cells
 * recursively until ')'. A ')' met by read is raised as an SreaderException with message ")",
 * which the list code catches so that () becomes nil. Reader shorthand 'x, `x, ,x and ,@x becomes
 * (quote x), (backquote x), (comma x) and (atmark x).
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.io;

namespace com.lorrorel.lang.dormelor{
public class Sreader{
[JavaFlags(24)]
public const int COMMENTCHAR = ';';
[JavaFlags(24)]
public const int DOTCHAR = '.';
[JavaFlags(24)]
public const int QUOTECHAR = '\'';
[JavaFlags(24)]
public const int ESCAPECHAR = '\\';
[JavaFlags(24)]
public const int STRTERMCHAR = '"';
[JavaFlags(24)]
public const int COMMACHAR = ',';
[JavaFlags(24)]
public const int ATCHAR = '@';
[JavaFlags(24)]
public const int BQCHAR = '`';

[JavaFlags(0)]
public Reader r;
[JavaFlags(0)]
public StreamTokenizer st;

public Sreader(InputStream i):this(new InputStreamReader(i)){
}

public Sreader(Reader re){
  r = re;
  st = new StreamTokenizer(r);
  streset();
}
[JavaThrownExceptions("1;java/io/IOException;")]
public bool ready(){
  return r.ready();
}
public void streset(){
  // ';' starts a line comment. The apostrophe, by default a string delimiter, becomes a
  // single-character token so read can expand 'x. '.' becomes a word character, so a lone dot
  // arrives as a word. The characters + * / = : & $ and 128 to 255 may appear in symbol names.
  st.commentChar(COMMENTCHAR);
  st.eolIsSignificant(false);
  st.slashStarComments(false);
  st.slashSlashComments(false);
  st.lowerCaseMode(false);
  st.quoteChar(STRTERMCHAR);
  st.ordinaryChar(QUOTECHAR);
  st.ordinaryChar(DOTCHAR);
  st.wordChars(DOTCHAR, DOTCHAR);
  st.wordChars('+','+');
  st.wordChars('*','*');
  st.wordChars('/','/');
  st.wordChars('=','=');
  st.wordChars(':',':');
  st.wordChars('&','&');
  st.wordChars('$','$');
  st.wordChars(128, 255);
}
[JavaThrownExceptions("2;java/io/IOException;com/lorrorel/lang/dormelor/SreaderException;")]
public object read(){
  Object r;
  int i;
  switch(i=st.nextToken()){
  case StreamTokenizer.TT_WORD:
    // A word that starts with a dot is only accepted as the dotted-pair marker inside a list,
    // which readcdr handles.
    if(StringImpl.charAt(st.sval,0) == DOTCHAR){
      throw new SreaderException("Badly placed dot.");
    }
    r = SAtom.getSAtom(st.sval);
    break;
  case StreamTokenizer.TT_NUMBER:
    // Each number becomes a new java.lang.Double.
    r = new java.lang.Double(st.nval);
    break;
  case '(':{
    Object car;
    try {
      car = read();
    }
    catch (SreaderException e) {
      // A ")" directly after "(" means the empty list.
      if(StringImpl.equals(e.getMessage(),")")){
	return SAtom.nil;
      }
      else {
	throw;
      }
    }
    Object cdr = readcdr();
    r = new Cons(car,cdr);
    break;
  }
  case ')':
    throw new SreaderException(")");
  case QUOTECHAR:
    r = new Cons(SAtom.quote,new Cons(read(),SAtom.nil));
    break;
  case STRTERMCHAR:
    r = st.sval;
    break;
  case COMMACHAR:
    // One token of lookahead: '@' selects the splice form, otherwise the token is pushed back and
    // read as the operand.
    if(st.nextToken() == ATCHAR){
      r = new Cons(SAtom.commaat,new Cons(read(),SAtom.nil));
    }
    else{
      st.pushBack();
      r = new Cons(SAtom.comma,new Cons(read(),SAtom.nil));
    }
    break;
  case BQCHAR:
    r = new Cons(SAtom.bquote,new Cons(read(),SAtom.nil));
    break;
  case StreamTokenizer.TT_EOF:
    throw new SreaderException("Sexpr not ended at EOF");
  default:
    throw new SreaderException("Unknown char : "+i);
  }
  return r;
}

[JavaThrownExceptions("2;java/io/IOException;com/lorrorel/lang/dormelor/SreaderException;")]
[JavaFlags(0)]
public object readcdr(){
  Object r;
  int i;
  switch(i=st.nextToken()){
  case StreamTokenizer.TT_WORD:
    // Dotted pair: the single expression after the dot becomes the cdr and ')' must follow, so (a
    // . b) yields one cons. A dot directly before ')' gives nil as the tail.
    if(StringImpl.charAt(st.sval,0) == DOTCHAR){
      try {
	r = read();
      }
      catch(SreaderException e){
	if(StringImpl.equals(e.getMessage(),")")){
	  return SAtom.nil;
	}
	else {
	  throw;
	}
      }
      i = st.nextToken();
      if(i == ')'){
	return r;
      }
      else {
	throw new SreaderException(") expected after dot pair.");
      }
    }
    r = new Cons(SAtom.getSAtom(st.sval),readcdr());
    break;
  case StreamTokenizer.TT_NUMBER:
    r = new Cons(new java.lang.Double(st.nval),readcdr());
    break;
  case '(':{
    Object car;
    try {
      car = read();
    }
    catch (SreaderException e) {
      if(StringImpl.equals(e.getMessage(),")")){
	// An empty nested () becomes a nil element of the outer list.
	return new Cons(SAtom.nil,readcdr());
      }
      else {
	throw;
      }
    }
    Object cdr = readcdr();
    // read took the nested list's first element and the first readcdr its rest; the second readcdr
    // continues the enclosing list, as in (a (b c) d).
    r = new Cons(new Cons(car,cdr),readcdr());
    break;
  }
  case ')':
    // ')' ends the list with nil, the terminator of every proper list built here.
    r = SAtom.nil;
    break;
  case QUOTECHAR:{
    Cons e = new Cons(SAtom.quote,new Cons(read(),SAtom.nil));
    r = new Cons(e,readcdr());
    break;
  }
  case STRTERMCHAR:
    r = new Cons(st.sval,readcdr());
    break;
  case COMMACHAR:
    if(st.nextToken() == ATCHAR){
      Cons e = new Cons(SAtom.commaat,new Cons(read(),SAtom.nil));
      r = new Cons(e,readcdr());
    }
    else{
      st.pushBack();
      Cons e = new Cons(SAtom.comma,new Cons(read(),SAtom.nil));
      r = new Cons(e,readcdr());
    }
    break;
  case BQCHAR:{
    Cons e = new Cons(SAtom.bquote,new Cons(read(),SAtom.nil));
    r = new Cons(e,readcdr());
    break;
  }
  case StreamTokenizer.TT_EOF:
    throw new SreaderException("Sexpr not ended at EOF");
  default:
    throw new SreaderException("Unknown char : "+i);
  }
  return r;
}
}
public class SreaderException:java.lang.Exception{
public SreaderException(string s):base(s){
}
}


}
