/*
 * Overload set for one Java method name: holds candidate Methods in a growing array and, when
 * called, tries each in order until one accepts the evaluated arguments.
 */
using java.lang.reflect;

namespace com.lorrorel.lang.dormelor
{
public class JavaMethod
{
	public const int INITSIZE=2;
	public const int ADDSIZE=10;
	public int nmethods;
	public Method[] m;
	public JavaMethod(){
		nmethods=0;
		m=new Method[INITSIZE];
	}
	public JavaMethod(Method x) : this(){
		m[0]=x;
		nmethods++;
	}
	public virtual void addMethod(Method x){
		for(int i=0;i<m.Length;i++){
			// Methods already present are ignored; the array grows by ADDSIZE when full.
			if( m[i]==x ){
				return;
			}
		}
		if( nmethods>=m.Length ){
			Method[] tmp;
			tmp=new Method[m.Length+ADDSIZE];
			for(int i=0;i<m.Length;i++){
				tmp[i]=m[i];
			}
			m=tmp;
		}
		m[nmethods++]=x;
	}
	//a = (target . args): call the first method that takes the evaluated args
	public virtual object eval(object a,Environment e){
		Cons c=Evalutil.mustbecons("JavaMethod :",a);
		object[] args=Evalutil.listtoarg(Evalutil.evalall(-1,-1,c.cdr,e));
		for(int i=0;i<nmethods;i++){
			try{
				// IllegalArgumentException means the arguments don't fit this overload, so the
				// next is tried; the target c.car is used as given, not evaluated.
				object r=m[i].invoke(c.car,args);
				pull1st(i);
				return r;
			}catch(java.lang.IllegalArgumentException){
			}catch(InvocationTargetException ex){
				throw (java.lang.Exception)ex.getTargetException();
			}
		}
		throw new EvalException("JavaMethod : no method takes these arguments");
	}
	public virtual void pull1st(int index){
		if(index>=nmethods){return;}
		Method tmp;
		// Swaps the winner to the front, e.g. [a,b,c] becomes [b,a,c] after b succeeds, so repeat
		// calls try it first.
		tmp=m[0];
		m[0]=m[index];
		m[index]=tmp;
		return;
	}
}
}
