/*
 * Finds command-line options written as leadchar plus the lower-cased name, either as flags or
 * followed by a value.
 */
namespace com.lorrorel.lang.dormelor
{
public class GetOpt
{
	public string leadchar;
	public string[] args;
	public GetOpt(string l,string[] s){
		leadchar=l;
		args=s;
	}

	public virtual string getarg(string opt){
			// Stops before the last word, so an option given last has no value and yields null.
			for(int j=0;j<args.Length-1;j++){
				if( args[j].Equals(leadchar+opt.ToLower()) ){
					return args[++j];
				}
			}
		return null;
	}

	public virtual bool isDefine(string opt){
		for(int j=0;j<args.Length;j++){
			if( args[j].Equals(leadchar+opt.ToLower()) ){
				return true;
			}
		}
		return false;
	}
}
}
