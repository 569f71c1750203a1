/*
 * Adds dbr helpers tied to the signed-in company and to city records. CurrentCorpId returns the
 * current company id as a string and, when HasValue reports none, sets the status of the current
 * HTTP response and throws GodError, so My_SystemRole, which filters system roles by that id,
 * works only in a request made under a company login. The city helpers turn a City record's
 * comma-delimited Wbs path into integer ids and compare them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using MyOql;
using MyCmn;
using System.Web;

namespace DbEnt
{
    partial class dbr
    {
        /// <summary>
        /// 返回当前企业ID
        /// </summary>
        public static string CurrentCorpId
        {
            get
            {
                int corpId = me.CorpID;
                if (corpId.HasValue())
                {
                    return corpId.ToString();
                }
                else
                {
                    HttpContext.Current.Response.StatusCode = 290;
                    throw new GodError(string.Format("请以企业身份登录{0}平台", dbConst.GetSystemName()));
                }
            }
        }

        /// <summary>
        /// 系统角色管理
        /// </summary>
        public static SystemRoleRule My_SystemRole
        {
            get
            {
                return MyOql.dboRule.SetDataWhere(new SystemRoleRule(), o => o.CorpID == CurrentCorpId);
            }
        }

        /// <summary>
        /// 获取附件URL
        /// </summary>
        public static string GetUrlFull(AnnexRule.Entity Entity)
        {
            // A null entity gives an empty string rather than a call on null.
            if (Entity == null) return "";

            return Entity.GetUrlFull();
        }
        /// <summary>
        /// 分割Wbs字符串
        /// (,2,3,5,89,)
        /// 获取2,3,5,89
        /// </summary>
        public static int[] GetIdsFromWbs(string Wbs)
        {
            if (string.IsNullOrEmpty(Wbs)) return new int[] { };

            // TrimEnd drops the trailing comma and Skip(1) discards the first split piece, which
            // for input shaped like the example above is the empty part before the leading comma.
            IEnumerable<string> strs = MyString.MySplit(Wbs.TrimEnd(','), ',').Skip(1);

            int[] ints = strs.Select(o => o.AsInt()).ToArray();
            return ints;
        }
        /// <summary>
        /// 判断指定的两个城市，是否是同一区域
        /// </summary>
        public static bool CityIsSameArea(int CityID1, int CityID2)
        {
            int[] c1 = GetIdsFromWbs(City.FindById(CityID1).Wbs);
            int[] c2 = GetIdsFromWbs(City.FindById(CityID2).Wbs);

            // Only the first id of each path is compared; an empty first path gives false, and an
            // empty second path yields 0 from FirstOrDefault.
            return c1.Length > 0 && c1.FirstOrDefault() == c2.FirstOrDefault();
        }
        /// <summary>
        /// 判断指定的城市ID是否是首都
        /// </summary>
        public static bool CityIsCapital(int CityID)
        {
            return CityID.IsIn(CityCapital);
        }
        /// <summary>
        /// 编制者，各个分站省会城市，5个直辖市ID
        /// </summary>
        public static int[] CityCapital
        {
            get
            {
                // A new array is built on each read, so a caller that changes the result does not
                // affect later reads.
                return new int[] {1, 2, 9, 22, 35, 36, 37, 38, 109, 110, 272, 273,   32,33,34, };
            }
        }

    }
}
