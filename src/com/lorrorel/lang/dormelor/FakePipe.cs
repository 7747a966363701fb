/*
 * Holds one public data slot, null at start, plus two private flags set only by the constructor.
 */
namespace com.lorrorel.lang.dormelor
{
public class FakePipe{
	private bool empty;
	private bool avail;
	public object data;
	public FakePipe(){
		empty=true;
		avail=false;
		data=null;
	}
}
}
