/*
 * Pairs a user id with a login type and converts it to and from a short code, one letter for the
 * type followed by the number.
 */
using System.ComponentModel;

namespace DbEnt
{
    /// <summary>
    /// The attribute names SystemUserTypeConverter as the converter for this type.
    /// </summary>
    [TypeConverter(typeof(SystemUserTypeConverter))]
    public class SystemUser
    {
        public SystemUser()
        {
        }

        public SystemUser(string Value)
        {
            // Null or empty input leaves Id at 0 and System at its default value.
            if (string.IsNullOrEmpty(Value)) return;
            var SystemMask = Value[0];
            var Id = Value.Substring(1);
            int IdValue;
            // A non-numeric rest, as in "Cx", keeps Id at 0 but still sets the type.
            if (int.TryParse(Id, out IdValue))
                this.Id = IdValue;
            // Any letter other than C or L, lower case included, maps to User; "L7" gives Saler
            // with Id 7, and ToString turns that back into "L7".
            if (SystemMask == 'C')
                this.System = LoginTypeEnum.Corp;
            else if (SystemMask == 'L')
                this.System = LoginTypeEnum.Saler;
            else
                this.System = LoginTypeEnum.User;
        }

        private int _Id;

        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private LoginTypeEnum _System;

        public LoginTypeEnum System
        {
            get { return _System; }
            set { _System = value; }
        }

        public override string ToString()
        {
            if (this.System == LoginTypeEnum.Corp)
                return "C" + Id;
            else if (this.System == LoginTypeEnum.Saler)
                return "L" + Id;
            else
                return "U" + Id;
        }

    }
}
