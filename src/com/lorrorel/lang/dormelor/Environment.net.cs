/*
 * Keeps a stack of Hashtable scopes, with the innermost scope last, and resolves symbols by
 * searching from the top down, falling back to the symbol's global value. bind writes to the
 * innermost scope that already holds the key, or else to the global. A bound null is stored as
 * JAVANULL, so an empty table slot can be told apart from a variable set to null. The copy methods
 * differ in how much of the stack and its tables they share with this environment.
 */
using System;
using java.util;
using System.Windows.Forms;

namespace com.lorrorel.lang.dormelor
{
	/// <summary>
	/// 環境を表すクラスです。
	/// </summary>
	public partial class Environment : ICloneable
	{

	/// <summary>
	/// コンストラクターです。
	/// </summary>
	public Environment()
	{
	  dics = new Vector();
	}

    public Environment(Vector defaultdic)
    {
      dics = defaultdic;
    }

	/// <summary>
    /// スタックにハッシュテーブル h を積みます。
    /// </summary>
    /// <param name="h">ハッシュテーブル</param>
	public virtual void addNewDic(Hashtable h)
	{
      dics.addElement(h);
	}

	/// <summary>
    /// ローカルな環境を示すクローンを生成します。
	/// </summary>
	/// <returns>クローン</returns>
	public virtual Environment __getLocalVars()
	{
	  Environment ev = null;
	  // With no scopes this returns null rather than an empty environment; each table is
	  // shallow-copied, so later puts do not reach the original.
	  if(!dics.isEmpty())
	  {
		ev = new Environment();
		for(int i=0;i<dics.size();i++)
		  ev.addNewDic((Hashtable)((Hashtable)(dics.elementAt(i))).MemberwiseClone());
	  }
	  return ev;
	}

	/// <summary>
    /// ローカルな環境を示すクローンを生成します。
    /// クローン上で行われた、テーブルの追加は、元の環境に反映されません。
	/// </summary>
	/// <returns>クローン</returns>
	public virtual Environment getLocalVars()
	{
	  Environment ev = null;
	  if(!dics.isEmpty())
		ev = new Environment((Vector)dics.MemberwiseClone());
	  return ev;
	}

	/// <summary>
    /// 新しい環境を示すクローンを生成します。
    /// 基になるこの環境に、引数で与えられた環境 e からスタックをコピーして、スタックに追加します。
	/// </summary>
	/// <param name="e">環境</param>
	/// <returns>クローン</returns>
	public virtual Environment getNewDic(Environment e)
	{
	  // The tables from e are pushed above this stack's own tables, so lookups find e's bindings
	  // first.
	  Environment ne = new Environment((Vector)dics.MemberwiseClone());
	  if(e != null)
		for(int i=0;i<e.dics.size();i++)
		  ne.addNewDic((Hashtable)e.dics.elementAt(i));
	  return ne;
	}

	/// <summary>
    /// キー s に結び付けられた内容を返します。
    /// </summary>
    /// <param name="s">キー</param>
    /// <returns>キー s に結び付けられた内容</returns>
	public virtual Object lookup(SAtom s)
	{
	  Object ret = null;
	  // The loop stops at the first non-null hit, which is why bind stores JAVANULL instead of
	  // null.
	  for(int i=dics.size()-1; ret == null && i>=0;i--)
		ret = ((Hashtable)dics.elementAt(i)).get(s);
	  if(ret == null)
		ret = s.getGlobal();
	  if(ret == (Object)JAVANULL)
		ret = null;
	  return ret;
	}

	/// <summary>
    /// キー s に与えられた内容を結び付けます。
	/// </summary>
    /// <param name="s">キー</param>
    /// <param name="m">バインドされる内容</param>
	public virtual void bind(SAtom s,Object m)
	{
	  if(m == null)
		m = JAVANULL;
	  for(int i=dics.size()-1;i>=0;i--)
	  {
		Hashtable h = (Hashtable)dics.elementAt(i);
		if(h.containsKey(s))
		{
		  h.put(s, m);
		  return;
		}
	  }
	  // A key that is in no scope is written as a global, not added to the top table.
	  s.setGlobal(m);
	}

    public virtual void printDics()
    {
      System.Console.WriteLine(Sexpr.toStr(getlist(dics.elements())));
      System.Console.WriteLine("-------------------------------------");
    }

    public virtual Object toalist()
    {
      return getlist(dics.elements());
    }

    private Object getlist(Enumeration e)
    {
      if(e.hasMoreElements())
      {
		Hashtable hs = (Hashtable)e.nextElement();
		// This yields one association list per scope, ending in nil, with the outermost scope
		// first.
		return new Cons(getdicalist(hs,hs.keys()),getlist(e));
      }
      else
		return SAtom.nil;
    }

    public static Object getdicalist(Hashtable h,Enumeration e)
    {
      if(e.hasMoreElements())
      {
		Object ret = e.nextElement();
		return new Cons(new Cons(ret,h.get(ret)),getdicalist(h,e));
      }
      else
		return SAtom.nil;
    }

	/// <summary>
	/// このインスタンスのクローンを生成して返します。
	/// </summary>
	/// <returns>クローン</returns>
	public virtual Object Clone()
	{
      // This is a shallow copy, so the clone shares the same dics vector.
      return MemberwiseClone();
	}
  }
}
