/*
 * Exposes the platform tables as static properties of dbr, each of which builds a new rule object
 * on every read, so callers never share an instance through these getters. Split and CorpSystems
 * follow the same pattern but pass their argument into the new rule's constructor. The static
 * constructor of dbr reads most of these properties once and keeps those instances in
 * MyOql_EntityDict under their table names, so an object taken from that map is shared, while one
 * read from a property here is not.
 */
namespace DbEnt
{
    ///<summary>平台数据库访问</summary>
    public partial class dbr : MyOql.IDbr
    {
        ///<summary>企业表</summary>
        public static CorporationRule Corporation
        {
            // A new CorporationRule on every read; every property below does the same, so changes
            // made to one rule object do not carry over to the next read.
            get { return new CorporationRule(); }
        }

        ///<summary>用户表</summary>
        public static UserRule User
        {
            get { return new UserRule(); }
        }

        ///<summary>登录身份认证表</summary>
        public static SsoInfoRule SsoInfo
        {
            get { return new SsoInfoRule(); }
        }

        ///<summary>用户管理员账号表</summary>
        public static LoginUserRule LoginUser
        {
            get { return new LoginUserRule(); }
        }

        ///<summary>登录轨迹表</summary>
        public static UserLoginTrackRule UserLoginTrack
        {
            get { return new UserLoginTrackRule(); }
        }

        ///<summary>上传图片表</summary>
        public static UserImgRule UserImg
        {
            get { return new UserImgRule(); }
        }

        ///<summary>资源key</summary>
        public static ResKeyRule ResKey
        {
            get { return new ResKeyRule(); }
        }

        ///<summary>资源value</summary>
        public static ResValueRule ResValue
        {
            get { return new ResValueRule(); }
        }

        ///<summary>附件表</summary>
        public static AnnexRule Annex
        {
            get { return new AnnexRule(); }
        }

        /// <summary>
        /// Registered in MyOql_EntityDict under the table name S_SysAnnex.
        /// </summary>
        public static SysAnnexRule SysAnnex
        {
            get { return new SysAnnexRule(); }
        }

        ///<summary>操作权限表</summary>
        public static PowerActionRule PowerAction
        {
            get { return new PowerActionRule(); }
        }

        ///<summary>操作权限按钮表</summary>
        public static PowerButtonRule PowerButton
        {
            get { return new PowerButtonRule(); }
        }

        ///<summary>菜单表</summary>
        public static MenuRule Menu
        {
            get { return new MenuRule(); }
        }

        ///<summary>城市表</summary>
        public static CityRule City
        {
            get { return new CityRule(); }
        }

        ///<summary>日志表</summary>
        public static LogRule Log
        {
            get { return new LogRule(); }
        }

        /// <summary>
        /// Registered in MyOql_EntityDict as S_System_Track.
        /// </summary>
        public static SSystemTrackRule SSystemTrack
        {
            get { return new SSystemTrackRule(); }
        }

        ///<summary>系统角色</summary>
        public static SystemRoleRule SystemRole
        {
            get { return new SystemRoleRule(); }
        }

        ///<summary>用户角色</summary>
        public static UserRoleRule UserRole
        {
            get { return new UserRoleRule(); }
        }

        /// <summary>
        /// Val goes straight into the SplitRule constructor without any check here.
        /// </summary>
        public static SplitRule Split(string Val)
        {
            return new SplitRule(Val);
        }

        /// <summary>
        /// Each call builds a separate CorpSystemsRule for the given CorpID.
        /// </summary>
        public static CorpSystemsRule CorpSystems(int CorpID)
        {
            return new CorpSystemsRule(CorpID);
        }
    }
}
