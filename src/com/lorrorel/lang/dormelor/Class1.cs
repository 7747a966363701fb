/*
 * Empty public class with no members.
 */
namespace dormelor.net
{
public class Class1 {
}
}
