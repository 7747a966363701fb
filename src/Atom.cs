/*
 * Contract for symbol-like values: a name, an identity test, a nil test and evaluation against an
 * Environment.
 */
using com.ms.vjsharp.cor;

namespace com.lorrorel.lang.dormelor{
[JavaFlags(1544), JavaInterface]
public interface Atom
{

string getName();

bool eq(Atom x);

bool nullp();

object eval(Environment e);

}

}
