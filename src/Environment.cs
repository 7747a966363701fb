/*
 * Keeps the chain of local-variable dictionaries used by the interpreter: lookup and bind scan the
 * Hashtables from last added to first and fall back to the symbol's global slot. Java null is
 * stored as the JAVANULL marker so a found binding differs from an absent one. Other methods copy
 * the chain for closures and calls, or turn it into nested Cons lists for printing.
 */
using System;
using com.ms.vjsharp.lang;

using java.util;

namespace com.lorrorel.lang.dormelor
{
	/* ＥＮＶＩＲＯＮＭＥＮＴ ____________________________ */
	/* To manage lexical environment */
	/* This class uses recordless methot to bind variable 
	   
	   To make closure, this class make clone */
	[com.ms.vjsharp.cor.JavaInterfaces("1;java/lang/Cloneable;")]
	[com.ms.vjsharp.cor.JavaFlags(32)]
	public partial class Environment:ICloneable
	{
	  /* Dictionaries (Hashtable) of local variables, innermost last */
	  public Vector dics;
	  /* Stands for Java's null bound to a symbol (Macro.bindlist stores it too) */
	  public const System.String JAVANULL = "*JAVANULL*";

	  /* Default Constructor */
	  [com.ms.vjsharp.cor.JavaFlags(0)]
	  public Environment()
	  {
		dics = new Vector ();
	  }
	  /* Set Default Dictionaries */
	  [com.ms.vjsharp.cor.JavaFlags(0)]
	  public Environment(Vector defaultdic)
	  {
		dics = defaultdic;
	  }

	  /* Add New Dictionary ___________________ */
	  [com.ms.vjsharp.cor.JavaFlags(0)]
	  public virtual void  addNewDic(Hashtable h)
	  {
		dics.addElement(h);
	  }
	  
	  /* Is not copyed Atom references  *_______________ */
	  [com.ms.vjsharp.cor.JavaFlags(0)]
	  [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
	  public virtual Environment __getLocalVars()
	  {
		Environment e = null;
		
		// An environment with no dictionaries yields null rather than an empty copy; getLocalVars
		// does the same.
		if (!dics.isEmpty())
		{
		  e = new Environment();
		  
		  for (int i = 0; i < dics.size(); i++)
		  {
			e.addNewDic((Hashtable) ((Hashtable) (dics.elementAt(i))).MemberwiseClone());
		  }
		}
		
		return e;
	  }
	  
	  /* local vars  *___________________________________ */
	  [com.ms.vjsharp.cor.JavaFlags(0)]
	  [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
	  public virtual Environment getLocalVars()
	  {
		Environment e = null;
		
		if (!dics.isEmpty())
		  e = new Environment((Vector) dics.MemberwiseClone());
		
		return e;
	  }
	  
	  /* getNewDic *_____________________________________ */
	  [com.ms.vjsharp.cor.JavaFlags(0)]
	  [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
	  public virtual Environment getNewDic(Environment e)
	  {
		// The dictionaries of e are appended after this environment's, so lookup searches e's
		// first; a null e gives just the clone.
		Environment t = new Environment((Vector) dics.MemberwiseClone());
		
		if (e != null)
		{
		  for (int i = 0; i < e.dics.size(); i++)
		  {
			t.addNewDic((Hashtable) (e.dics.elementAt(i)));
		  }
		}
		
		return t;
	  }
	  
	  /* lookup *_________________________________________ */
	  [com.ms.vjsharp.cor.JavaFlags(0)]
	  public virtual System.Object lookup(SAtom s)
	  {
		System.Object m = null;
		
		// Stops at the innermost dictionary whose get returns non-null; a JAVANULL entry is
		// non-null, so it ends the search and shadows outer and global values.
		for (int i = dics.size() - 1; m == null && i >= 0; i--)
		  m = ((Hashtable) dics.elementAt(i)).get(s);
		if (m == null)
		  m = s.getGlobal();
		// The marker is turned back into null here, for both local and global bindings.
		if (m == (System.Object) JAVANULL)
		  m = null;
		return m;
	  }

	  /* bind ____________________________________________ */
	  /* この Environment で参照されるＳｙｍｂｏｌを
		 設定された時はこのメソッドを呼ぶべき。*/
	  [com.ms.vjsharp.cor.JavaFlags(0)]
	  public virtual void  bind(SAtom s, System.Object m)
	  {
		if (m == null)
		  m = JAVANULL;
		{
		  Hashtable h;
		  
		  // bind never adds a key: only a dictionary already holding s is updated, otherwise the
		  // value goes to setGlobal.
		  int i = dics.size() - 1;
		  for (; i >= 0; i--)
		  {
			h = (Hashtable) (dics.elementAt(i));
			if (h.containsKey(s))
			{
			  h.put(s, m);
			  return ;
			}
		  }
		}
		s.setGlobal(m);
	  }
	  
	  /* Prints *_________________________________________ */
	  /* To debug */
	  [com.ms.vjsharp.cor.JavaFlags(0)]
	  public virtual void  printDics()
	  {
		java.lang.System.@out.println(Sexpr.toStr(getlist(dics.elements())));
		
		java.lang.System.@out.println("-------------------------------------");
	  }
	  
	  /* alist *__________________________________________ */
	  /* Alist 形式で返す */
	  public virtual System.Object toalist()
	  {
		return this.getlist(dics.elements());
	  }

	  private System.Object getlist(Enumeration e)
	  {
		if (e.hasMoreElements())
		{
		  Hashtable h = (Hashtable) e.nextElement();
		  return new Cons(getdicalist(h, h.keys()), getlist(e));
		}
		else
		  return SAtom.nil;
	  }
	  
	  public static System.Object getdicalist(Hashtable h, Enumeration e)
	  {
		if (e.hasMoreElements())
		{
		  System.Object s = e.nextElement();
		  // Each pair is (key . value) in the Hashtable's key order; a JAVANULL value appears as
		  // the marker string, not nil.
		  return new Cons(new Cons(s, h.get(s)), getdicalist(h, e));
		}
		else
		  return SAtom.nil;
	  }

	  public virtual System.Object Clone()
	  {
		return MemberwiseClone();
	  }
	}
}
