/*
 * Gives static access to the current request's signed-in user, backed by the Envoy stored in the
 * ASP.NET session under the key "Envoy". GetEnvoy never returns null: when there is no HTTP
 * context, no session or no stored Envoy, it hands back a new empty Envoy, so callers read zeros
 * and nulls. SetEnvoy decides whether the per-thread cached Envoy is replaced and writes the
 * result back to the session. UserID and CorpID look first at per-request HttpContext.Items values
 * before falling back to the session Envoy. Each property or role check calls GetEnvoy again.
 */
using DbEnt;
using MyCmn;
using MyOql;
using System;
using System.Linq;
using System.Web;

namespace DbEnt
{
    /// <summary>
    /// 获取当前登录人信息
    /// 就是自己
    /// </summary>
    public static class me
    {

        /// <summary>
        /// Per-thread copy of the last Envoy read from or written to the session. SetEnvoy compares
        /// new values against it, and GetEnvoy overwrites it whenever it reaches the session read.
        /// </summary>
        [ThreadStatic]
        static Envoy _Envoy;

        /// <summary>
        /// Optional hook called when the session has no Envoy; a result with no value means no
        /// single-sign-on login, and GetEnvoy then returns an empty Envoy.
        /// </summary>
        public static Func<string> SsoLogin;

        public static Envoy GetEnvoy()
        {
            // Without an HTTP context or session state there is nothing to read, so an empty Envoy
            // is returned.
            if (HttpContext.Current == null) return new Envoy();
            if (HttpContext.Current.Session == null) return new Envoy();
            if (HttpContext.Current.Session["Envoy"] == null)
            {
                if (AppRuntime.ContainsMyRuntimeScope(MyRuntimeEnum.NoSso))
                    return new Envoy();

                //非必须SSO登录，如CorpStatement中的公共生产商信息
                if (SsoLogin != null && SsoLogin().HasValue() == false)
                    return new Envoy();
            }

            // The session is read again here, so an Envoy stored during the SsoLogin call is
            // picked up. A session entry of another type also ends up as an empty Envoy.
            _Envoy = HttpContext.Current.Session["Envoy"] as Envoy;
            if (_Envoy == null)
                return new Envoy();
            return _Envoy;
		}

		public static void SetEnvoy(Envoy  value)
		{
			// The cached value is replaced when nothing is cached or when it is anonymous (UserID
			// 0). It is kept when LoginType and UserID both match value, so a changed Name or
			// Power is ignored, and replaced in every other case. For example, cached user 5 and
			// value user 5 with the same type keeps the cache, while value user 6 replaces it. The
			// comparison uses this thread's cache, not a new session read, and value must not be
			// null once a signed-in Envoy is cached.
			if (_Envoy == null)
			{
				_Envoy= value ;
			}
            else if (_Envoy.UserID == 0)
            {
                _Envoy = value;
            }
            else
            {
                //只能这两个属性，其它都是不会变的
                if (_Envoy.LoginType == value.LoginType
                    && _Envoy.UserID == value.UserID)
                {
                    //Name变了也不变，但反正同一个UserID，是就无所谓
                    //权限也不变，也无所谓，同一个UserID权限是相同的，不用更新
                }
                else
                {
                    //比如根据会话microsoft.com，自动登录了微软服务器，但其它域名是非微软，需要重新保存才对
                    //比如根据身份，J1001登录，入J1002登录，那么永远是J1002，都是错的，必须先Close会话才默认登
                    _Envoy = value;
                }
            }
            //GetEnvoy 从Session读取，所以保存到Session
            if (HttpContext.Current != null && HttpContext.Current.Session != null)
                HttpContext.Current.Session["Envoy"] = _Envoy;
		}
      

        /// <summary>
        /// 是否管理员。包括厂商、经销商
        /// </summary>
        /// <returns></returns>
        public static bool IsCorpAdmin()
        {
            var info = GetEnvoy();
            if (info == null) return false;
            return info.IsCorpAdmin;
        }

        /// <summary>
        /// 是否经销商管理员
        /// </summary>
        /// <returns></returns>
        public static bool IsAgencyAdmin()
        {
            // True when AgencyID is not 1 and the login type is Agency.
            return !IsPlatformUser() && LoginType == LoginTypeEnum.Agency;
        }

        /// <summary>
        /// 是否系统管理员
        /// </summary>
        /// <returns></returns>
        public static bool IsSysAdmin()
        {
            var info = GetEnvoy();
            if (info == null) return false;
            // Either UserID 1 or SalerID 1 counts as system administrator.
            if (info.UserID == 1)
                return true;
            if (info.SalerID == 1)
                return true;
            return false;
        }

        /// <summary>
        /// 是否平台用户
        /// </summary>
        /// <returns></returns>
        public static bool IsPlatformUser()
        {
            // AgencyID 1 marks the platform; an empty Envoy has AgencyID 0, so it is not a
            // platform user.
            return AgencyID == 1;
        }

        /// <summary>
        /// 登录的人是否经销商销售人员
        /// </summary>
        /// <returns></returns>
        public static bool IsAgencySaler()
        {
            // Anything that is neither platform nor agency admin counts here, so an empty Envoy
            // (AgencyID 0, LoginType 0) returns true.
            return !IsPlatformUser() && !IsAgencyAdmin();
        }

        /// <summary>
        /// 获取我的权限
        /// </summary>
        /// <returns></returns>
        public static PowerJson GetMyPower()
        {
            var info = GetEnvoy();
            if (info == null) return null;
            return info.Power;
        }

        /// <summary>
        /// 判断是否已登录
        /// </summary>
        /// <returns></returns>
        public static bool IsLogin()
        {
            var info = GetEnvoy();
            if (info == null) return false;
            // A new Envoy has LoginType 0, so no session or no stored Envoy means not logged in.
            return info.LoginType > 0;
        }

        /// <summary>
        /// These getters read straight from GetEnvoy, so without a session they return null, 0 or
        /// false.
        /// </summary>
        public static string LoginName
        {
            get { return GetEnvoy().LoginName; }
        }

        public static string WebName
        {
            get { return GetEnvoy().WebName; }
        }

        public static int UserID
        {
            get {
                if (HttpContext.Current != null)
                {
                    // A positive Current_Item_UserID for this request takes precedence; a value of
                    // 0 or less falls back to the session Envoy.
                    var vItemUserID = HttpContext.Current.Items["Current_Item_UserID"].AsInt();
                    if (vItemUserID > 0) return vItemUserID;
                }
                return GetEnvoy().UserID;
            }
        }

		public static bool IsRemember
		{
			get	{	 return GetEnvoy().IsRemember	;}
		}

        /// <summary>
        /// 当前登录人的公司ID,兼容SSO登录的，会更改HttpContext.Current.Items["CorpID"]
        /// </summary>
        public static int CorpID
        {
            get {
                // This uses Contains, so any CorpID item that is present wins, even one that
                // converts to 0, while UserID needs a positive item to win.
                if (HttpContext.Current != null && HttpContext.Current.Items.Contains("CorpID"))
                    return HttpContext.Current.Items["CorpID"].AsInt();
                return GetEnvoy().CorpID;
            }
        }

        public static int SalerID
        {
            get { return GetEnvoy().SalerID; }
        }

        /// <summary>
        /// 当前登录人的公司ID
        /// </summary>
        public static int AgencyID
        {
            get { return GetEnvoy().AgencyID; }
        }

        public static string Name
        {
            get { return GetEnvoy().Name; }
        }

        public static LoginTypeEnum LoginType
        {
            get { return GetEnvoy().LoginType; }
        }

    }

}
