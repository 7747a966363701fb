/*
 * Exception the evaluator and primitives throw, with a message, for Lisp-level errors.
 */
namespace com.lorrorel.lang.dormelor
{
public class EvalException : java.lang.Exception
{
	public EvalException(string s) : base(s)
	{
	}
}
}
