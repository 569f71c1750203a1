/*
 * Fills dbr's shared static lookup tables once, in the static constructor, and lets MyOql reach
 * them through the IDbr instance methods. The constructor creates the four group objects, then
 * collects foreign-key definitions, view-to-table and procedure-to-table relations, and a map from
 * database table name to rule object, and publishes them through private-set static properties.
 * GetMyOqlEntity resolves a table name through that map first and then, for variable-table names,
 * by building and caching a rule of the type registered for the name's hollow form. Every dbr
 * instance returns the same static data.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using MyOql;
using MyCmn;

namespace DbEnt
{
    /// <summary>
    /// 定义一个DBR接口
    /// 用于数据实体的访问操作对象
    /// 这些对象都由MyOql自动生成
    /// 
    /// 由于实体类型十分多，
    /// 为了一一定义实体的操作非常麻烦
    /// 为了迅速访问到正确位置
    /// 特用此组类来进行迅速查找
    /// 
    ///  <see cref="DbEnt.dbr"/>
    /// </summary>
    public partial class dbr : MyOql.IDbr
    {
        static dbr()
        {
            // The groups must exist before entityDict is filled, because entries such as
            // PlatForm.PointChange read them; assigning them later would make those reads throw a
            // NullReferenceException.
            PlatForm = new PlatFormGroupClass();
            Person = new PersonGroupClass();
            Hr = new HrGroupClass();
            View = new ViewGroupClass();

            // Five foreign-key links, none with cascading update or delete; each names the child
            // table and column and the referenced table and column.
            List<MyOql.FkColumn> fkList = new List<MyOql.FkColumn>();
            fkList.Add(new MyOql.FkColumn { Entity = "S_PowerButton", Column = "ActionID", CascadeUpdate = false, CascadeDelete = false, RefTable = "S_PowerAction", RefColumn = "Id" });
            fkList.Add(new MyOql.FkColumn { Entity = "HR_EmailRecord", Column = "EmailID", CascadeUpdate = false, CascadeDelete = false, RefTable = "HR_Email", RefColumn = "Id" });
            fkList.Add(new MyOql.FkColumn { Entity = "HR_NetAccountResume", Column = "NetID", CascadeUpdate = false, CascadeDelete = false, RefTable = "HR_NetAccount", RefColumn = "Id" });
            fkList.Add(new MyOql.FkColumn { Entity = "HR_NetDisk", Column = "CreateBy", CascadeUpdate = false, CascadeDelete = false, RefTable = "P_User", RefColumn = "ID" });
            fkList.Add(new MyOql.FkColumn { Entity = "HR_ResumeRelation", Column = "HRID", CascadeUpdate = false, CascadeDelete = false, RefTable = "P_User", RefColumn = "ID" });

            // Keys are view names, values the tables each view is built from.
            MyOql.RelateDict viewRelations = new MyOql.RelateDict();
            viewRelations.Add("VPowerAction", new string[] { "S_PowerController", "S_PowerAction", "S_PowerButton" });
            viewRelations.Add("VTxtRes", new string[] { "S_ResKey", "S_ResValue" });

            // Keys are stored procedure names, values the tables each procedure is related to.
            MyOql.RelateDict procRelations = new MyOql.RelateDict();
            procRelations.Add("P_Login", new string[] { "P_LoginUser" });
            procRelations.Add("P_ClearRes", new string[] { "S_ResKey", "S_ResValue" });

            // Each table-level property read here creates one rule object, and that single
            // instance is what the map keeps and hands out for its name; varTableDict receives no
            // entries in this constructor.
            MyCmn.Map<MyOql.RuleBase> entityDict = new MyCmn.Map<MyOql.RuleBase>();
            MyCmn.Map<Type> varTableDict = new MyCmn.Map<Type>();
            // Keys are database table names, which can differ from the property names, for example
            // P_AppLoginToken maps to SsoInfo.
            entityDict.Add("P_Corporation", Corporation);
            entityDict.Add("P_User", User);
            entityDict.Add("P_AppLoginToken", SsoInfo);
            entityDict.Add("P_LoginUser", LoginUser);
            entityDict.Add("P_UserLoginTrack", UserLoginTrack);
            entityDict.Add("P_UserImg", UserImg);
            entityDict.Add("S_ResKey", ResKey);
            entityDict.Add("S_ResValue", ResValue);
            entityDict.Add("S_Annex", Annex);
            entityDict.Add("S_SysAnnex", SysAnnex);
            entityDict.Add("S_PowerAction", PowerAction);
            entityDict.Add("S_PowerButton", PowerButton);
            entityDict.Add("S_Menu", Menu);
            entityDict.Add("S_City", City);
            entityDict.Add("S_Log", Log);
            entityDict.Add("S_System_Track", SSystemTrack);
            entityDict.Add("P_SystemRole", SystemRole);
            entityDict.Add("P_UserRole", UserRole);
            entityDict.Add("P_PointChange", PlatForm.PointChange);
            entityDict.Add("P_RegisteMobileInfo", PlatForm.RegisteMobileInfo);
            entityDict.Add("S_Industry", PlatForm.Industry);
            entityDict.Add("S_Job", PlatForm.Job);
            entityDict.Add("PS_UserResumeLink", Person.UserResumeLink);
            entityDict.Add("PS_CollectPosition", Person.CollectPosition);
            entityDict.Add("HR_NetAnnex", Hr.NetAnnex);
            entityDict.Add("HR_Annex", Hr.HrAnnex);
            entityDict.Add("HR_AnnexResume", Hr.AnnexResume);
            entityDict.Add("HR_CollectResume", Hr.CollectResume);
            entityDict.Add("HR_CorpDownloadResume", Hr.CorpDownloadResume);
            entityDict.Add("HR_Email", Hr.Email);
            entityDict.Add("HR_EmailRecord", Hr.EmailRecord);
            entityDict.Add("HR_NetAccount", Hr.NetAccount);
            entityDict.Add("HR_NetAccountResume", Hr.NetAccountResume);
            entityDict.Add("HR_NetDisk", Hr.NetDisk);
            entityDict.Add("HR_PositionInfo", Hr.PositionInfo);
            entityDict.Add("HR_PositionUserLink", Hr.PositionUserLink);
            entityDict.Add("HR_PositionUserLinkDetail", Hr.PositionUserLinkDetail);
            entityDict.Add("HR_Resume_History", Hr.ResumeHistory);
            entityDict.Add("HR_ResumeRelation", Hr.ResumeRelation);
            entityDict.Add("HR_ShareResumeLink", Hr.ShareResumeLink);
            entityDict.Add("VPowerAction", View.VPowerAction);
            entityDict.Add("VTxtRes", View.VTxtRes);

            // The private setters keep these collections assignable only from inside dbr.
            MyOql_FkDefinesList = fkList.ToArray();
            MyOql_EntityDict = entityDict;
            MyOql_ViewRelationTablesDict = viewRelations;
            MyOql_ProcRelationTablesDict = procRelations;
            MyOql_VarTableDict = varTableDict;
        }

        #region 数据库实体键值

        /// <summary>
        /// 访问PlatFormGroup类型的实体的数据库操作对象
        /// </summary>
        public static PlatFormGroupClass PlatForm { get; private set; }
        /// <summary>
        /// 访问PersonGroup类型的实体的数据库操作对象
        /// </summary>
        public static PersonGroupClass Person { get; private set; }
        /// <summary>
        /// 访问HrGroup类型的实体的数据库操作对象
        /// </summary>
        public static HrGroupClass Hr { get; private set; }
        /// <summary>
        /// 访问ViewGroup类型的实体的数据库操作对象
        /// </summary>
        public static ViewGroupClass View { get; private set; }

        /// <summary>字典技术：数据表名，数据表访问对象</summary>
        public static MyCmn.Map<MyOql.RuleBase> MyOql_EntityDict { get; private set; }
        /// <summary>返回 数据库表名，数据表访问对象</summary>
        public MyCmn.Map<MyOql.RuleBase> GetMyOqlEntitys() { return MyOql_EntityDict; }

        /// <summary>字典技术：变量表名，数据表名</summary>
        public static MyCmn.Map<Type> MyOql_VarTableDict { get; private set; }
        /// <summary>返回 变量表名，数据表名</summary>
        public MyCmn.Map<Type> GetMyOqlVarTables() { return MyOql_VarTableDict; }
        #endregion

        /// <summary>根据数据表名，获取对应的数据操作对象</summary>
        public MyOql.RuleBase GetMyOqlEntity(string DbName)
        {
            // A registered table name returns the shared instance from the static map.
            if (MyOql_EntityDict.ContainsKey(DbName)) return MyOql_EntityDict[DbName];

            // Otherwise the name is treated as a variable table: GetHollowFromVarTable gives the
            // key looked up in MyOql_VarTableDict and GetTableVar the string passed to the rule's
            // constructor; if either lookup fails, null is returned.
            string hollowDbName = MyOql.dbo.GetHollowFromVarTable(DbName);

            if (!MyOql_VarTableDict.ContainsKey(hollowDbName)) return null;
            string str = MyOql.dbo.GetTableVar(DbName);
            if (string.IsNullOrEmpty(str)) return null;

            // The cache key includes the full DbName, so each distinct variable-table name gets
            // its own rule object, created through a public constructor taking that one string;
            // the as cast yields null if the registered type is not a RuleBase.
            return MyCmn.CacheHelper.Get<MyOql.RuleBase>
                ("MyOql_VarTable_Instance_" + DbName, 3600, null
                , () => Activator.CreateInstance(MyOql_VarTableDict[hollowDbName]
                    ,System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.Instance,null,new object[] { str },System.Globalization.CultureInfo.CurrentCulture) as MyOql.RuleBase);
        }
    }
}
