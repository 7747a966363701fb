/*
 * Environment keeps a Vector of Hashtable scopes, with the innermost scope last. lookup and bind
 * scan these scopes from the end toward index 0 and fall back to the symbol's global slot when no
 * scope holds the name. A null value is stored as JAVANULL, so a name bound to null can be told
 * apart from a name that was never bound. getLocalVars, __getLocalVars and getNewDic build new
 * environments for lambda evaluation that share or copy these scopes. The alist helpers turn the
 * scopes into Cons lists for debug output.
 */
using System;
using java.util;
using com.ms.vjsharp.cor;
using com.lorrorel.lang.reflect;
using com.lorrorel.lang.sentence;
using com.lorrorel.lang.sentence.analyze;
using com.lorrorel.lang.env;

namespace com.lorrorel.lang.dormelor
{
	
	/// <summary> mio-lispの環境クラスです。環境とは、その時点で使用出来る関数・変数のテーブル
	/// 及び変数の値を記録したテーブルです。環境クラスには、変数や関数の値を
	/// 環境から探索する操作や、探索対象の環境を管理する操作などが含まれます。
	/// 環境はmio-lispの特質上非常に重要なクラスで、実行の度にアクセスされます。
	/// そのため、このクラスのメソッドは、高い実行効率を要求されます。
	/// 
	/// </summary>
	[JavaInterfaces("1;java/lang/Cloneable;")]
	public partial class Environment : System.ICloneable
	{
		
		public Environment()
		{
			// 新規の環境の定義は、すなわちそこに記録される
			// 変数やその他のオブジェクトの記録を配列として整理することだから。
			dics = new Vector();
		}
		
		///<summary>defcontextで指示されたdefaultの環境を含む新規環境を作成。
		///</summary>
		public Environment(Vector defaultdic)
		{
			// The given Vector is used as is, not copied, so scopes added later through addNewDic
			// are also seen by any other holder of defaultdic.
			dics = defaultdic;
		}
		
		///<summary>
		/// 環境配列に新規環境を追加するメソッドです。通常新規の環境を使用する際に用いられます。
		/// このメソッドは、
		///<br/>
		///$hensuu = 1
		///(lambda (hensuu)    // <- 新規の環境を使用する
		///   (print hensuu)
		///} 
		/// として呼ばれ、新規に紐付けられる変数や関数は、直前で使用されていた環境と
		/// 異なる領域に記録されます。
		///</summary>
		
		[JavaFlags(0)]
		public virtual void  addNewDic(Hashtable h)
		{
			// The table is appended at the end, which makes it the innermost scope that lookup and
			// bind search first.
			dics.addElement(h);
		}
		
		///<summary>getlocalvarメソッドのクローン。新しい環境を作るときに
		///Environment.MemberwiseClone()は使用しない。
		///</summary>
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(0)]
		public virtual Environment __getLocalVars()
		{
			
			Environment newEnv = null;
			// With no scopes this returns null; otherwise every scope table is cloned, so new keys
			// put into the copy do not reach the original tables.
			if (!dics.isEmpty())
			{
				newEnv = new Environment();
				for (int i = 0; i < dics.size(); i++)
				{
					newEnv.addNewDic((Hashtable)((Hashtable)dics.elementAt(i)).MemberwiseClone());
				}
			}
			return newEnv;
		}
		
		/// <summary> # 関数評価開始直前の実行環境の
		/// ローカル変数のみ詰まった環境を返す。
		/// この環境を元に、lambda評価を開始する。
		/// lambda評価中に出来たローカル変数は、
		/// すべて譲渡される。
		/// し、しかし！！
		/// 一時的に環境プールにスタックしているnewEnvは、
		/// ある瞬間のdics環境配列が記録されているだけなので、
		/// そこにあとから変数が追加された場合、その記録が反映されないんだよ、、
		/// まずいよ・・まずいたらまずいよ、、、
		/// ってことで、マメに変数定義のたびにnewEnvの中身もdics同様、
		/// 定義するようにしよう・・・。
		/// それが最もマメでいいね。
		/// </summary>
		[JavaFlags(0)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual Environment getLocalVars()
		{
			
			Environment newEnv = null;
			if (!dics.isEmpty())
			{
				// Only the Vector is cloned and the Hashtables inside it stay shared, so a put
				// into an existing scope shows in both environments, but a scope added to either
				// one later does not.
				newEnv = new Environment((Vector)dics.MemberwiseClone());
			}
			return newEnv;
		}
		
		///<summary>lambda関数で使用する環境を作成するとき、
		///現在の環境に対して、関数搭載時の環境オブジェクトを
		///重ねて新しい環境オブジェクトにして返してくれる。
		///※関数搭載時のローカル変数環境のスナップショットとして、
		///インスタンス生成時に記録されている現在の環境。
		///</summary>
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(0)]
		public virtual Environment getNewDic(Environment e)
		{
			// クロージャーのコア・・
			Environment newEnv = new Environment((Vector) dics.MemberwiseClone());
			if (e != null)
			{
				// The scopes of e are appended after this environment's scopes, so they shadow it:
				// with current [A,B] and e [C], the result is [A,B,C] and C is searched first.
				for (int i = 0; i < e.dics.size(); i++)
				{
					newEnv.addNewDic((Hashtable) e.dics.elementAt(i));
				}
			}
			return newEnv;
		}
		
		///<summary>
		///※ 配下の環境オブジェクトから、変数を探します。
		///</summary>
		[JavaFlags(0)]
		public virtual System.Object lookup(SAtom s)
		{
			System.Object ob = null;
			
			// The loop stops at the first non-null value, so inner scopes win over outer ones.
			for (int i = dics.size() - 1; ob == null && i >= 0; i--)
				ob = ((Hashtable) dics.elementAt(i)).get(s);
			
			// The global slot is read only when no scope gave a non-null value.
			if (ob == null)
				ob = s.getGlobal();			
			
			// 変数に値が格納されていない場合、null
			//(bindで新たにnullをバインドした場合はJAVANULLがバインドされる)とでは
			//lookupの結果が、違ってくるので
			//値がnullの時はnilが返されるから気を付ける事(2002/12/16)
			if (ob == (System.Object) JAVANULL)
				ob = null;
			
			// A stored JAVANULL is returned as null here, the same result as a name with no value.
			return ob;
		}
		
		/// <summary> s変数と値mを結び付けます。
		/// このメソッドは、環境にある既存の変数に紐付ける場合は、
		/// その場所のみ値の書き換えを行います。つまり、作用は
		/// 破壊的です。
		/// それに対し、このメソッドにより初めてbindされる変数は、
		/// グローバル変数として記録されます。
		/// </summary>
		[JavaFlags(0)]
		public virtual void  bind(SAtom s, System.Object m)
		{
			// The null value is replaced before storing, so the key still exists and containsKey
			// finds it below.
			if (m == null)
				m = JAVANULL;
			
			Hashtable h;
			int i;
			
			for (i = dics.size() - 1; i >= 0; i--)
			{
				h = (Hashtable) dics.elementAt(i);
				// The check uses containsKey rather than get, so a name already bound to JAVANULL
				// is still overwritten in its own scope.
				if (h.containsKey(s))
				{
					h.put(s, m);
					return ;
				}
			}
			
			// When no scope holds s, the value goes to the global slot, not to the innermost
			// scope.
			s.setGlobal(m);
		}
		
		
		///<summary>デバッグ用だぞ☆
		///</summary>
		[JavaFlags(0)]
		public virtual void  printDics()
		{
			System.Console.Out.WriteLine(Sexpr.toStr(getlist(dics.elements())));
			System.Console.Out.WriteLine("-------------------------------------");
		}
		
		///<summary>デバッグ用だぞ☆
		///</summary>
		public virtual System.Object toalist()
		{
			return getlist(dics.elements());
		}
		private System.Object getlist(Enumeration e)
		{
			if (e.hasMoreElements())
			{
				Hashtable h = (Hashtable) e.nextElement();
				// Builds one Cons per scope in Vector order, outermost first, and ends the list
				// with nil.
				return new Cons(getdicalist(h, h.keys()), getlist(e));
			}
			return SAtom.nil;
		}
		
		public static System.Object getdicalist(Hashtable h, Enumeration e)
		{
			if (e.hasMoreElements())
			{
				System.Object key = e.nextElement();
				// Each entry becomes a (key . value) pair, in the order the Hashtable enumerates
				// its keys.
				return new Cons(new Cons(key, h.get(key)), getdicalist(h, e));
			}
			return SAtom.nil;
		}
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227076)]
		public new virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
