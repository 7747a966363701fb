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
			if( (object)m[i]==(object)x ){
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
	public virtual void pull1st(int index){
		if(index>=nmethods){return;}
		Method tmp;
		tmp=m[0];
		m[0]=m[index];
		m[index]=tmp;
		return;
	}
}
}
