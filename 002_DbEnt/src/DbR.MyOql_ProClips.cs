/*
 * Wraps stored procedures as pairs of static methods: each Clip method builds a MyOql.ProcClip for
 * one procedure name and binds its parameters, and the matching method without the suffix executes
 * that clip. Parameters come from the provider for the database type read from the current rule's
 * configuration, so the same call binds on SqlServer and MySql. The three login procedures return
 * a row read into a UserRule.Entity, while P_ClearRes, P_InitCorpInfo and S_CreateVarTable return
 * the integer from Execute. On SqlServer the login procedures also get an output parameter named
 * result, and on MySql every procedure gets a ReturnValue parameter.
 */
using System;
using System.Data;
using System.Data.Common;
using MyOql;
using MyCmn;

namespace DbEnt
{
    ///<summary>存储过程调用生成器</summary>
    public partial class dbr
    {
        ///<summary>P_CorpLogin 企业后台登录
        /// 参数和返回值说明：
        /// LoginName:登录账号
        /// PassWord:登录密码
        /// ErrCode:0=账号错误
        /// 1=成功 
        /// 2=密码错误
        /// 3=账号已禁用
        /// 0=其他 字符串在输出参数result中返回
        /// 
        ///</summary>
        public static MyOql.ProcClip PCorpLoginClip(string LoginName,string PassWord)
        {
            string prcName="P_CorpLogin";
            MyOql.ProcClip proc = new MyOql.ProcClip(prcName);
            // The database type has to be known before any parameter is added, because it picks
            // both the provider that builds parameters and which extra parameters are bound below.
            MyOql.DatabaseEnum curDBT = MyOql.dbo.GetDatabaseType(proc.CurrentRule.GetConfig().db);
            var provider = MyOql.dbo.GetDbProvider(curDBT);
{
// AnsiString binds the login name as a non-Unicode string; each parameter sits in its own block so
// the local name param can be reused.
DbParameter param = provider.GetParameterExpression(DbType.AnsiString, LoginName,"LoginName").Parameter;
param.Direction = ParameterDirection.Input;
proc.AddParameter(param);
}
{
DbParameter param = provider.GetParameterExpression(DbType.AnsiString, PassWord,"PassWord").Parameter;
param.Direction = ParameterDirection.Input;
proc.AddParameter(param);
}
if (curDBT== MyOql.DatabaseEnum.SqlServer)
{
// Only for SqlServer: an output parameter named result, given a fixed size of 4000 so the provider
// has room for the returned text.
DbParameter param = provider.GetParameterExpression((DbType)121, null,"result").Parameter;
param.Direction = ParameterDirection.Output;
param.Size=4000;proc.AddParameter(param);
}
if (curDBT== MyOql.DatabaseEnum.MySql)
{
// Only for MySql: a parameter with ReturnValue direction is added to receive the procedure's
// return value.
DbParameter param = provider.GetParameterExpression(DbType.Int32, -1,"ReturnValue").Parameter;
param.Direction = ParameterDirection.ReturnValue;
proc.AddParameter(param);
}
            return proc;
	    }

    ///<summary>通过 P_CorpLogin 查询数据</summary>
    ///<see cref='P_CorpLogin'/>
    ///<returns>用户账号</returns>
    public static UserRule.Entity PCorpLogin(string LoginName,string PassWord)
    {
        // The clip is built afresh on each call, so parameters from an earlier call are not
        // carried into this one.
        var proc = PCorpLoginClip(LoginName,PassWord);

        UserRule.Entity retVal = null;
        // The callback maps the reader's current row into a new UserRule.Entity and returns false;
        // if the callback never runs, retVal stays null and null is returned.
        proc.ExecuteReader(o =>
        {
            retVal = MyOql.dbo.ToEntity<UserRule.Entity>(o, () => new UserRule.Entity());
            return false;
        });
        return retVal;
    }

	    /// <summary>P_UserLogin 账号登录切换
        /// 参数和返回值说明：
        /// LoginUserID:后台登录账号
        /// PassWord:后台登录密码
        /// ErrCode:0=账号错误
        /// 1=成功 
        /// 2=密码错误
        /// 3=账号已禁用
        /// 0=其他 字符串在输出参数result中返回
        /// @LoginUserID 可省略
        /// 
        ///</summary>
        public static MyOql.ProcClip PUserLoginClip()
        {
            string prcName="P_UserLogin";
            MyOql.ProcClip proc = new MyOql.ProcClip(prcName);
            MyOql.DatabaseEnum curDBT = MyOql.dbo.GetDatabaseType(proc.CurrentRule.GetConfig().db);
            var provider = MyOql.dbo.GetDbProvider(curDBT);
// P_UserLogin gets no input parameters here; only the database-specific output and return
// parameters are bound, as in PCorpLoginClip.
if (curDBT== MyOql.DatabaseEnum.SqlServer)
{
DbParameter param = provider.GetParameterExpression((DbType)121, null,"result").Parameter;
param.Direction = ParameterDirection.Output;
param.Size=4000;proc.AddParameter(param);
}
if (curDBT== MyOql.DatabaseEnum.MySql)
{
DbParameter param = provider.GetParameterExpression(DbType.Int32, -1,"ReturnValue").Parameter;
param.Direction = ParameterDirection.ReturnValue;
proc.AddParameter(param);
}
            return proc;
	    }

    ///<summary>通过 P_UserLogin 查询数据</summary>
    ///<see cref='P_UserLogin'/>
    ///<returns>用户账号</returns>
    public static UserRule.Entity PUserLogin()
    {
        // Same row-to-entity pattern as PCorpLogin, returning null when no row is mapped.
        var proc = PUserLoginClip();

        UserRule.Entity retVal = null;
        proc.ExecuteReader(o =>
        {
            retVal = MyOql.dbo.ToEntity<UserRule.Entity>(o, () => new UserRule.Entity());
            return false;
        });
        return retVal;
    }

	    /// <summary>P_Login 企业账号或管理员账号登录
        /// 参数和返回值说明：
        /// LoginUserName:登录账号
        /// PassWord:登录密码
        /// ErrCode:0=账号错误
        /// 1=成功 
        /// 2=密码错误
        /// 3=账号已禁用
        /// 0=其他 字符串在输出参数result中返回
        /// 
        ///</summary>
        public static MyOql.ProcClip PLoginClip(string LoginName,string PassWord)
        {
            // Same parameter set as P_CorpLogin, bound to the procedure P_Login instead.
            string prcName="P_Login";
            MyOql.ProcClip proc = new MyOql.ProcClip(prcName);
            MyOql.DatabaseEnum curDBT = MyOql.dbo.GetDatabaseType(proc.CurrentRule.GetConfig().db);
            var provider = MyOql.dbo.GetDbProvider(curDBT);
{
DbParameter param = provider.GetParameterExpression(DbType.AnsiString, LoginName,"LoginName").Parameter;
param.Direction = ParameterDirection.Input;
proc.AddParameter(param);
}
{
DbParameter param = provider.GetParameterExpression(DbType.AnsiString, PassWord,"PassWord").Parameter;
param.Direction = ParameterDirection.Input;
proc.AddParameter(param);
}
if (curDBT== MyOql.DatabaseEnum.SqlServer)
{
DbParameter param = provider.GetParameterExpression((DbType)121, null,"result").Parameter;
param.Direction = ParameterDirection.Output;
param.Size=4000;proc.AddParameter(param);
}
if (curDBT== MyOql.DatabaseEnum.MySql)
{
DbParameter param = provider.GetParameterExpression(DbType.Int32, -1,"ReturnValue").Parameter;
param.Direction = ParameterDirection.ReturnValue;
proc.AddParameter(param);
}
            return proc;
	    }

    ///<summary>通过 P_Login 查询数据</summary>
    ///<see cref='P_Login'/>
    ///<returns>用户账号</returns>
    public static UserRule.Entity PLogin(string LoginName,string PassWord)
    {
        var proc = PLoginClip(LoginName,PassWord);

        UserRule.Entity retVal = null;
        proc.ExecuteReader(o =>
        {
            retVal = MyOql.dbo.ToEntity<UserRule.Entity>(o, () => new UserRule.Entity());
            return false;
        });
        return retVal;
    }

        public static MyOql.ProcClip PClearResClip()
        {
            string prcName="P_ClearRes";
            MyOql.ProcClip proc = new MyOql.ProcClip(prcName);
            MyOql.DatabaseEnum curDBT = MyOql.dbo.GetDatabaseType(proc.CurrentRule.GetConfig().db);
            var provider = MyOql.dbo.GetDbProvider(curDBT);
// P_ClearRes takes no inputs and, unlike the login procedures, gets no result output on SqlServer,
// so on that database it has no parameters at all.
if (curDBT== MyOql.DatabaseEnum.MySql)
{
DbParameter param = provider.GetParameterExpression(DbType.Int32, -1,"ReturnValue").Parameter;
param.Direction = ParameterDirection.ReturnValue;
proc.AddParameter(param);
}
            return proc;
	    }

    ///<summary>通过 P_ClearRes 查询数据</summary>
    public static int PClearRes()
    {
        var proc = PClearResClip();
        // The integer Execute reports for the call is passed back unchanged.
        int retVal = proc.Execute();
        return retVal;
    }

        public static MyOql.ProcClip PInitCorpInfoClip(int CorpID)
        {
            string prcName="P_InitCorpInfo";
            MyOql.ProcClip proc = new MyOql.ProcClip(prcName);
            MyOql.DatabaseEnum curDBT = MyOql.dbo.GetDatabaseType(proc.CurrentRule.GetConfig().db);
            var provider = MyOql.dbo.GetDbProvider(curDBT);
{
// CorpID is the only input, bound as Int32; MySql also gets the ReturnValue parameter.
DbParameter param = provider.GetParameterExpression(DbType.Int32, CorpID,"CorpID").Parameter;
param.Direction = ParameterDirection.Input;
proc.AddParameter(param);
}
if (curDBT== MyOql.DatabaseEnum.MySql)
{
DbParameter param = provider.GetParameterExpression(DbType.Int32, -1,"ReturnValue").Parameter;
param.Direction = ParameterDirection.ReturnValue;
proc.AddParameter(param);
}
            return proc;
	    }

    ///<summary>通过 P_InitCorpInfo 查询数据</summary>
    public static int PInitCorpInfo(int CorpID)
    {
        var proc = PInitCorpInfoClip(CorpID);
        int retVal = proc.Execute();
        return retVal;
    }

        public static MyOql.ProcClip SCreateVarTableClip(string VarTable,string VarName,string VarValue)
        {
            string prcName="S_CreateVarTable";
            MyOql.ProcClip proc = new MyOql.ProcClip(prcName);
            MyOql.DatabaseEnum curDBT = MyOql.dbo.GetDatabaseType(proc.CurrentRule.GetConfig().db);
            var provider = MyOql.dbo.GetDbProvider(curDBT);
{
// The three strings are bound as AnsiString inputs in the order VarTable, VarName, VarValue.
DbParameter param = provider.GetParameterExpression(DbType.AnsiString, VarTable,"VarTable").Parameter;
param.Direction = ParameterDirection.Input;
proc.AddParameter(param);
}
{
DbParameter param = provider.GetParameterExpression(DbType.AnsiString, VarName,"VarName").Parameter;
param.Direction = ParameterDirection.Input;
proc.AddParameter(param);
}
{
DbParameter param = provider.GetParameterExpression(DbType.AnsiString, VarValue,"VarValue").Parameter;
param.Direction = ParameterDirection.Input;
proc.AddParameter(param);
}
if (curDBT== MyOql.DatabaseEnum.MySql)
{
DbParameter param = provider.GetParameterExpression(DbType.Int32, -1,"ReturnValue").Parameter;
param.Direction = ParameterDirection.ReturnValue;
proc.AddParameter(param);
}
            return proc;
	    }

    ///<summary>通过 S_CreateVarTable 查询数据</summary>
    public static int SCreateVarTable(string VarTable,string VarName,string VarValue)
    {
        // As in PClearRes and PInitCorpInfo, the result of Execute is returned without
        // interpretation.
        var proc = SCreateVarTableClip(VarTable,VarName,VarValue);
        int retVal = proc.Execute();
        return retVal;
    }

    }

}
