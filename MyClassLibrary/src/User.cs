/*
 * Holds a full name string in a readonly field that only the constructor sets.
 */
namespace MyClassLibrary {
    public class User {
        public readonly string FullName;

        public User(string fullName) {
            FullName = fullName;
        }
    }
}
