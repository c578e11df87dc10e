/*
 * Hands back its integer argument unchanged through one overridable method.
 */
namespace MyClassLibrary
{
    public class Class1
    {
        public virtual int Method1(int value)
        {
            return value;
        }
    }
}
