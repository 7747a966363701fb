/*
 * Lisp pair cell with mutable car and cdr; the no-argument form makes (nil . nil).
 */
namespace com.lorrorel.lang.dormelor
{
public class Cons {
    public object car;
    public object cdr;

    public Cons(object ca, object cd) {
        car = ca;
        cdr = cd;
    }

    public Cons() {
        car = SAtom.nil;
        cdr = SAtom.nil;
    }
}
}
