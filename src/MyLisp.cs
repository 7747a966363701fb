/*
 * Command-line entry point: it parses options marked with '-', sets up an environment, loads an
 * init file, evaluates an optional exec string, then runs the top level unless notoplevel is
 * given.
 */
using System;
using System.Windows.Forms;
using java.awt;

using java.lang;
using com.lorrorel.lang.dormelor; 

public partial class MyLisp
{
	public Form x;
	public static String INITLSP;


	
	public MyLisp (String[] s)
	{		
		x = new Form();
		opt = new GetOpt("-",s);
		sr = new Sreader(java.lang.System.@in);
		env = new com.lorrorel.lang.dormelor.Environment();
	}
	
	public GetOpt opt;
	public Sreader sr;
	


	public static void  main(String[] s) 
		{ 		MyLisp my = new MyLisp(s);
			my.run();
		}
	
	public virtual void  run() 
	{	
		init();
		
		String a=opt.getarg("exec");
		if (a!=null) {
			Evalutil.Evalstring(a,env);
		}
		
		
		if ( !opt.isDefine("notoplevel")) {
			
			toplevel();
		}
	}
	
	public virtual void  init() 
	{	
		// Uses the init option, or init.lsp when that option is absent; a missing file only prints
		// a notice, and startup continues.
		INITLSP=opt.getarg("init");
		if (INITLSP==null ) {
			INITLSP="init.lsp";
		}
		
		GetNative.bindimport();
		
		try {
			Sloader.load(env,INITLSP);
		} catch (java.io.FileNotFoundException){
			
			java.lang.System.@out.println(INITLSP+" Not Found.");
		}
	}
}
