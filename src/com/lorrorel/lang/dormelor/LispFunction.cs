namespace com.lorrorel.lang.dormelor
{
/* Marks a class whose public static (Environment, object) methods
   (import "class") binds as Lisp functions */
public interface LispFunction
{
}
}
