/*
 * Wraps a User as a DbEntity whose HeldName is "user-info"; ToString returns the formatted name.
 */
namespace MyClassLibrary {
    public class UserInfo : DbEntity {
        public readonly User User;
        /// <summary>
        /// For a FullName of "Ann" this gives User: 'Ann'.; a null User throws when this is read.
        /// </summary>
        public string FullName => StringHelper.Format("User: '{0}'.", User.FullName);
        public override string HeldName => "user-info";

        public UserInfo(User author) {
            User = author;
        }

        public override string ToString() {
            return FullName;
        }
    }
}
