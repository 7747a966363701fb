/*
 * Closure: unlike its Macro base, it evaluates the arguments, then runs the body in a new
 * environment built on the local variables captured at creation.
 */
using java.util;

namespace com.lorrorel.lang.dormelor
{
public sealed class Lambda : Macro{
	public Lambda (Environment ev,object a,object b) : base(ev,a,b){
		ec=ev.getLocalVars();
	}
	public override object eval(object a,Environment e){
		object o=Evalutil.evalall(minargs,maxargs,a,e);
		Environment en= e.getNewDic(ec);
		if( arg.Length>0 ){
			Hashtable h=Macro.bindlist(arg.Length,arg,o);
			en.addNewDic(h);
		}
		return Evalutil.evprogn(body,en);
	}
}
}
