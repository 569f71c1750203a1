/*
 * Carries the data needed to log a user back in and turns it into, and back from, a
 * comma-separated string of login type, user id and a 1/0 remember flag. ClientType is set only by
 * the four-argument constructor; ToString does not write it and the string constructor does not
 * read it.
 */
using MyCmn;
namespace DbEnt
{
    /// <summary>
    /// 用户认证票据，用于用户重登录系统。
    /// </summary>
    public sealed class UserDataTicket
    {
        /// <summary>
        /// 登录类型
        /// </summary>
        public LoginTypeEnum LoginType { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 是否保持登录
        /// </summary>
        public bool Remember { get; set; }

        public LoginClientType ClientType { get; set; }

        public UserDataTicket(LoginTypeEnum LoginType, LoginClientType ClientType, int UserID, bool Remember)
        {
            this.LoginType = LoginType;
            this.UserID = UserID;
            this.Remember = Remember;
            this.ClientType = ClientType;
        }

        public UserDataTicket(string UserDataString)
        {
            // Input with no value leaves every property at its default.
            if (UserDataString.HasValue())
            {
                var val = MyString.MySplit(UserDataString, ',');
                // Input that does not split into exactly three parts, e.g. "2,15", also leaves the
                // defaults (0 and false).
                if (val.Length != 3) return;
                LoginType = (LoginTypeEnum)val[0].AsInt(0);
                UserID = val[1].AsInt(0);
                Remember = val[2].AsBool(false);
            }
        }

        public override string ToString()
        {
            // For example, login type 2, user 15 and Remember true give "2,15,1", which the string
            // constructor parses back into the same three values.
            return LoginType.AsInt() + "," + UserID + "," + (Remember ? "1" : "0");
        }
    }
}
