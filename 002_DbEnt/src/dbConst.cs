/*
 * Holds shared constants and helpers: fixed administrator and agency numbers, the system's display
 * name and address resolved from the SystemEnum read from configuration, and a builder of
 * progress-percentage choices.
 */
using MyOql;
using MyCmn;


namespace DbEnt
{
    public class dbConst
    {
        public const int Sys_Admin = 1;
        public const int Sys_AgencyID = 1;
        public static string GetSystemName() { return System.DbRes.GetRes<SystemEnum>(MyEnt.Get<SystemEnum>(ConfigKey.System)); }
        public static string GetSystemUrl() { return System.DbRes.GetSystemUrl(MyEnt.Get<SystemEnum>(ConfigKey.System)); }

        public class FinanceAccount
        {
            public class Asset
            {

            }
            public class Owes
            {

            }
            public class Cost
            {

            }
            public class Income
            {

            }
        }

        /// <summary>
        /// Keys and labels carry the same number. For example, SplitPart 3 gives each = 33 and
        /// entries 0, 33, 66 and 100. SplitPart 1 or less gives only 0 and 100, and integer
        /// division can leave the last step before 100 uneven.
        /// </summary>
        public static StringDict GetProgress(int SplitPart)
        {
            var dict = new StringDict();
            dict.Add("0", "0%");
            if (SplitPart > 1)
            {
                int each = 100 / SplitPart;
                for (int i = 1; i < SplitPart; i++)
                {
                    int progress = each * i;
                    dict.Add(progress.ToString(), progress.ToString() + "%");
                }
            }
            dict.Add("100", "100%");
            return dict;
        }
    }
}
