/*
 * Program entry point: reads options, loads an init Lisp file, optionally evaluates a string given
 * by the exec option, then runs a read-eval-print loop on standard input, all against one shared
 * Environment.
 */
using System;
using com.ms.vjsharp.lang;

using java.lang;
using java.io;
using java.util;

namespace com.lorrorel.lang.dormelor
{
	public partial class MyLisp {
	  public static System.String	INITLSP;
	  public GetOpt opt;
	  public Sreader sr;
	  public Environment env;

	  /* main ___________________________________________________ */
	  [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/Exception;")]
	  public static void  Main(System.String[]s)
	  {
		MyLisp l = new MyLisp(s);
		l.run();
		com.ms.vjsharp.util.Utilities.cleanupAfterMainReturns();
	  }

	  /* Constructor __________________________________________ */
	  public MyLisp (System.String[] s)
	  {
		opt = new GetOpt("-",s);
		sr = new Sreader (java.lang.System.@in);
		env = new Environment();
	  }

	  /* Toplevel！ __________________________________________ */
	  [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/Exception;")]
	  public virtual void  run()
	  {
		/* This Lisp Interpriter */
		init();
		System.String cmd = opt.getarg("exec");
		if (cmd != null)
		{
		  Evalutil.Evalstring (cmd, env);
		}
		if (!opt.isDefine("notoplevel"))
		{
		  toplevel();
		}
	  }

	  /* Initialize *_______________________________________ */
	  [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/Exception;")]
	  public virtual void  init()
	  {
		/* Search init file */
		INITLSP = opt.getarg("init");
		// Without an init option the file init.lsp is loaded.
		if (INITLSP == null)
		  INITLSP = "init.lsp";
		/* Binding */
		GetNative.bindimport (); /* Set Import Class *_____ */
		
		// Only a missing init file is reported and skipped; any other exception from loading
		// propagates out of run.
		try
		{
		  /* Load Init file */
		  Sloader.load (env, INITLSP);
		}
		catch (java.io.FileNotFoundException)
		{
		  java.lang.System.@out.println(INITLSP + " Not Found.");
		}
	  }

	  /* Read-Eval-Print loop until the end of input *____ */
	  public virtual void  toplevel()
	  {
		while (sr.st.nextToken() != StreamTokenizer.TT_EOF)
		{
		  // The peeked token is pushed back so sr.read starts from it; the peek only detects end
		  // of input.
		  sr.st.pushBack();
		  try
		  {
			java.lang.System.@out.println(Sexpr.toStr(Eval.eval(sr.read(), env)));
		  }
		  catch (System.Exception e)
		  {
			// An error in reading or evaluating one form is printed and the loop goes on to the
			// next.
			java.lang.System.@out.println(e.Message);
		  }
		}
	  }
	}
}
