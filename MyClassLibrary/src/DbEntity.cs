/*
 * Declares an abstract base that makes each subclass supply a HeldName string.
 */
namespace MyClassLibrary {
    public abstract class DbEntity {

        public abstract string HeldName { get; }
    }
}
