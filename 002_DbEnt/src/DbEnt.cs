/*
 * Maps two database tables to typed column sets that MyOql can query, and groups the table
 * accessors of the platform, personal, HR and view areas. CorpSystemsRule is a function-style
 * rule: it takes a CorpID argument, which it reports through GetParameters and GetParameterValue.
 * NetAnnexRule is an ordinary table rule, with Id as its primary and auto-increment key. Each rule
 * describes its columns, keys, database name and connection group, can deep-copy itself, and has a
 * nested Entity class for row data. The group classes hand out a new rule instance on every
 * property access. HrGroupClass also adds filtered accessors and a helper that derives a
 * one-character hash prefix.
 */
using System;
using System.Data;
using MyOql;
using System.Text;
using MyCmn;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;

namespace DbEnt {
/// <summary>
/// 系统表，也就是系统工具栏列表
/// </summary>
[Serializable]
[DataContract]
public sealed class CorpSystemsRule: RuleBase, IFunctionRule, ICloneable {
  /// <summary>
  /// Holds the function's only argument. Only the internal constructor sets it, and Clone copies
  /// it. GetParameterValue reports it under the name "CorpID".
  /// </summary>
  [DataMember]
  int _CorpID;

  /// <summary>
  /// 函数的参数
  /// </summary>
  /// <returns></returns>
  public string[] GetParameters() {
    // The names listed here must match the string that GetParameterValue compares against.
    // Otherwise the parameter is listed but its value comes back as null.
    return new string[] { "CorpID"};
  }
  /// <summary>
  /// 取参数的值
  /// </summary>
  /// <param name="Parameter"></param>
  /// <returns></returns>
  public object GetParameterValue(string Parameter) {
    // The comparison is exact and case-sensitive, so "corpid" returns null rather than throwing.
    // The int comes back boxed as an object.
    if(Parameter=="CorpID") return _CorpID;
    else return null;
  }
  /// <summary>
  /// Only builds the two column objects and sets no alias. Clone relies on this, because it copies
  /// the alias and the parameter over itself.
  /// </summary>
  private CorpSystemsRule() : base("CorpSystems") {
    this.System = new SimpleColumn(this, DbType.String, 0, 0, "System","System", false);
    this.Id = new SimpleColumn(this, DbType.String, 0, 0, "Id","Id", false);
  }
  internal CorpSystemsRule(
    int @CorpID
  ) : this(){
    _CorpID = @CorpID;
    // Runs after this() has created the columns, so the alias applies to a fully built rule. The
    // parameter is stored before this line.
    SetAlias(GetName());
  }

  /// <summary>
  /// 系统的简称
  /// </summary>
  [DataMember]
  public SimpleColumn System {
    get; private set;
  }

  /// <summary>
  /// 菜单id
  /// </summary>
  [DataMember]
  public SimpleColumn Id {
    get; private set;
  }

  /// <summary>
  /// 获取当前表的所有字段
  /// </summary>
  /// <returns></returns>
  public override SimpleColumn[] GetColumns() {
    // Lists System then Id. Clone copies the same two columns, so a column added here must also be
    // cloned there.
    return new SimpleColumn[]{this.System,this.Id};
  }
  /// <summary>
  /// <para>返回当前表的主键字段</para>
  /// <para>若没有，则返回长度为0的数组</para>
  /// </summary>
  /// <returns></returns>
  public override SimpleColumn[] GetPrimaryKeys() {
    // The table has no primary key and reports that as an empty array. GetUniqueKeys below returns
    // null instead, so callers must handle both forms.
    return new SimpleColumn[0];
  }
  /// <summary>
  /// <para>返回当前表的计算字段</para>
  /// <para>若没有，则返回长度为0的数组</para>
  /// </summary>
  /// <returns></returns>
  public override SimpleColumn[] GetComputeKeys() {
    return new SimpleColumn[0];
  }
  /// <summary>
  /// 返回当前表的自增字段，若没有，则为null
  /// </summary>
  /// <returns></returns>
  public override SimpleColumn GetAutoIncreKey() {
    return null;
  }
  /// <summary>
  /// 获取当前表的唯一约束（并集）
  /// </summary>
  /// <returns></returns>
  public override DbColumns[] GetUniqueKeys() {
    return null;
  }
  /// <summary>
  /// 返回当前表的数据库表名称（注意不需要带出用户名）
  /// </summary>
  /// <returns></returns>
  public override string GetDbName() {
    return "F_CorpSystems";
  }
  /// <summary>
  /// 返回当前表所在的数据库连接名称
  /// </summary>
  /// <returns></returns>
  public override string GetGroupName() {
    // An empty group name, unlike the "Hr" group that NetAnnexRule returns.
    return "";
  }
  /// <summary>
  /// 返回当前表的前置字符串
  /// </summary>
  /// <returns></returns>
  public override MyMyBitSummaryCollection GetBitSummarys() {
    return new MyMyBitSummaryCollection("");
  }

  /// <summary>
  /// 返回当前对象的复制对象
  /// </summary>
  /// <returns></returns>
  public override object Clone() {
    // Built through the private constructor, so SetAlias is not called again. The alias comes
    // across through _AsName on the next lines.
    CorpSystemsRule o=new CorpSystemsRule();
    if(_Config_!=null) o._Config_=_Config_.Clone() as RuleRuntimeConfig;
    o._AsName=_AsName;
    o._ReConfig=_ReConfig;
    // The filter is cloned rather than shared, so conditions added to the copy do not change the
    // original rule.
    if(DataWhere!=null) { o.DataWhere=DataWhere.Clone() as WhereClip; }
    // Replaces the columns that the constructor just created with clones of this rule's columns,
    // so the copy keeps any per-column state.
    o.System=this.System.Clone() as SimpleColumn;
    o.Id=this.Id.Clone() as SimpleColumn;
    o._CorpID=_CorpID;
    return o;
  }

  /// <summary>
  /// 实体类
  /// </summary>
  [Serializable]
  [DataContract]
  public class Entity{
    [DataMember]
    public string Var_ { get; private set; }
    [DataMember]
    public string System { get; set; }

    [DataMember]
    public int Id { get; set; }

    /// <summary>
    /// 克隆对象
    /// </summary>
    /// <returns></returns>
    public object Clone() {
        // Copies this entity through MyCmn's CloneEntity helper and returns it typed as object.
        return MyCmn.ValueProc.CloneEntity<Entity>(this);
    }
  }
  /// <summary>
  /// 返回当前表的实体类
  /// </summary>
  /// <returns></returns>
  [ScriptIgnore,IgnoreDataMember]
public Entity _ {
    get {
      // Returns a new, empty Entity on every read. Changes made to one result are not seen through
      // later reads.
      return new Entity();
    }
  }
}
/// <summary>
///平台使用的组对像，可以通过它引用系统中的方法与对像
/// </summary>
public class PlatFormGroupClass  {

  /// <summary>
  /// 积分帐户变动记录
  /// </summary>
  /// <returns></returns>
  public PointChangeRule PointChange {
    get {
      // Every property in these group classes builds a new rule. Filters, aliases or configuration
      // set on one returned object never reach another caller.
      return new PointChangeRule();
    }
  }

  /// <summary>
  /// 注册的联系方式 暂时只有手机与邮箱
  /// </summary>
  /// <returns></returns>
  public RegisteMobileInfoRule RegisteMobileInfo {
    get {
      return new RegisteMobileInfoRule();
    }
  }

  /// <summary>
  /// 行业表
  /// </summary>
  /// <returns></returns>
  public IndustryRule Industry {
    get {
      return new IndustryRule();
    }
  }

  /// <summary>
  /// 职位来源表
  /// </summary>
  /// <returns></returns>
  public JobRule Job {
    get {
      return new JobRule();
    }
  }

}
/// <summary>
///个人库对应的组对像，可以通过它引用当前对像下的所有方法与对像
/// </summary>
public class PersonGroupClass  {

  /// <summary>
  /// 用户与简历的链接记录表
  /// </summary>
  /// <returns></returns>
  public UserResumeLinkRule UserResumeLink {
    get {
      return new UserResumeLinkRule();
    }
  }

  /// <summary>
  /// 意向职位表
  /// </summary>
  /// <returns></returns>
  public CollectPositionRule CollectPosition {
    get {
      return new CollectPositionRule();
    }
  }

}
/// <summary>
///人力资源库对应的组对像，可以通过它引用当前对像下的所有方法与对像
/// </summary>
public partial class HrGroupClass  {

  /// <summary>
  /// 职位简历关系附件表
  /// </summary>
  /// <returns></returns>
  public NetAnnexRule NetAnnex {
    get {
      return new NetAnnexRule();
    }
  }

  /// <summary>
  /// HR与附件的关系
  /// </summary>
  /// <returns></returns>
  public HrAnnexRule HrAnnex {
    get {
      return new HrAnnexRule();
    }
  }

  /// <summary>
  /// 简历与附件的关系
  /// </summary>
  /// <returns></returns>
  public AnnexResumeRule AnnexResume {
    get {
      return new AnnexResumeRule();
    }
  }

  /// <summary>
  /// 简历收藏表
  /// </summary>
  /// <returns></returns>
  public CollectResumeRule CollectResume {
    get {
      return new CollectResumeRule();
    }
  }

  /// <summary>
  /// 公司下载简历列表
  /// </summary>
  /// <returns></returns>
  public CorpDownloadResumeRule CorpDownloadResume {
    get {
      return new CorpDownloadResumeRule();
    }
  }

  /// <summary>
  /// 外部邮箱，私邮箱
  /// </summary>
  /// <returns></returns>
  public EmailRule Email {
    get {
      return new EmailRule();
    }
  }

  /// <summary>
  /// 简历库或投递设置邮箱记录
  /// </summary>
  /// <returns></returns>
  public EmailRecordRule EmailRecord {
    get {
      return new EmailRecordRule();
    }
  }

  /// <summary>
  /// 第三方网站账号表
  /// </summary>
  /// <returns></returns>
  public NetAccountRule NetAccount {
    get {
      return new NetAccountRule();
    }
  }

  /// <summary>
  /// 第三方网站账号下载的简历
  /// </summary>
  /// <returns></returns>
  public NetAccountResumeRule NetAccountResume {
    get {
      return new NetAccountResumeRule();
    }
  }

  /// <summary>
  /// 简历库NetDisk
  /// </summary>
  /// <returns></returns>
  public NetDiskRule NetDisk {
    get {
      return new NetDiskRule();
    }
  }

  /// <summary>
  /// 企业HR发布职位
  /// </summary>
  /// <returns></returns>
  public PositionInfoRule PositionInfo {
    get {
      return new PositionInfoRule();
    }
  }

  /// <summary>
  /// 职位与简历的多对多关系表
  /// </summary>
  /// <returns></returns>
  public PositionUserLinkRule PositionUserLink {
    get {
      return new PositionUserLinkRule();
    }
  }

  /// <summary>
  ///                                                            职位与简历的对应关系表，此表可使职位对多简历，
  /// </summary>
  /// <returns></returns>
  public PositionUserLinkDetailRule PositionUserLinkDetail {
    get {
      return new PositionUserLinkDetailRule();
    }
  }

  /// <summary>
  /// 简历库ResumeHistory
  /// </summary>
  /// <returns></returns>
  public ResumeHistoryRule ResumeHistory {
    get {
      return new ResumeHistoryRule();
    }
  }

  /// <summary>
  /// 简历简历之间的关系/可能为同个人的关系
  /// </summary>
  /// <returns></returns>
  public ResumeRelationRule ResumeRelation {
    // A new instance per access is what lets ResumeRelationMd5 attach its own filter without
    // affecting other users of this property.
    get {
      return new ResumeRelationRule();
    }
  }

  /// <summary>
  /// 简历分享表
  /// </summary>
  /// <returns></returns>
  public ShareResumeLinkRule ShareResumeLink {
    get {
      return new ShareResumeLinkRule();
    }
  }

}
/// <summary>
///HR相关的组对像
/// </summary>
public partial class HrGroupClass  {
  /// <summary>
  /// 传入的md5的第一个值
  /// </summary>
  /// <param name="Email"></param>
  /// <returns></returns>
  public EmailRecordRule EmailRecordMd5(string Email) {
    // A null or empty Email throws GodError before any accessor is reached.
    if(string.IsNullOrEmpty(Email)) throw new GodError("Email 不能为空");
    return dbr.Hr.EmailRecord;
  }
  /// <summary>
  /// 已经重载指定了md5，直接设置它就是代理的对像
  /// </summary>
  /// <param name="UserID"></param>
  /// <returns></returns>
  public ResumeRelationRule ResumeRelationMd5(int UserID) {
    // An unset id (zero or less) is rejected. Example: UserID 5 yields a rule
    // restricted to rows whose Hrid equals 5.
    if(UserID<=0) throw new GodError("UserID 不能为空");
    var o= dbr.Hr.ResumeRelation;
    // The condition is stored on the rule object itself, so any later select or delete through o
    // carries it.
    o.SetDataWhere(r=>r.Hrid==UserID);
    return o;
  }

  /// <summary>
  /// 获取Md5的路径的第一个字符串
  /// </summary>
  /// <param name="Value"></param>
  /// <returns></returns>
  public static char GetMd5FirstChar(string Value) {
    // Placeholder only; the hash step always overwrites it before the method returns.
    char c='\0';
    using(System.Security.Cryptography.MD5CryptoServiceProvider ms = new System.Security.Cryptography.MD5CryptoServiceProvider()) {
      // Hashes the UTF-8 bytes of Value. BitConverter prints each byte as two uppercase hex digits
      // joined by dashes, the dashes are removed, and the first digit is kept. Example: if the
      // first hash byte is 0xA3, the text starts "A3" and c is 'A'. A null Value makes GetBytes
      // throw.
      c=System.BitConverter.ToString(ms.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Value))).Replace("-","")[0];
    }
    // Lowercasing limits the result to '0'–'9' or 'a'–'f', so equal input always maps to the same
    // lowercase first character.
    return char.ToLower(c);
  }
}
/// <summary>
///视图对像的组对象，可以通过它引用当前对像下的所有方法与对像
/// </summary>
public partial class ViewGroupClass  {

  /// <summary>
  /// HR权限表
  /// </summary>
  /// <returns></returns>
  public VPowerActionRule VPowerAction {
    get {
      // Like the other group properties, this returns a new view rule each time.
      return new VPowerActionRule();
    }
  }
}
/// <summary>
///文本资源视图，可以通过 dbv.Views.VTxtRes 进入对应代理
/// </summary>
public partial class ViewGroupClass  {

  /// <summary>
  /// 文本资源视图，可以通过 dbv.Views.VTxtRes 进入对应代理
  /// </summary>
  /// <returns></returns>
  public VTxtResRule VTxtRes {
    get {
      return new VTxtResRule();
    }
  }
}
/// <summary>
/// 职位简历关系附件表
/// </summary>
[Serializable]
[DataContract]
public sealed class NetAnnexRule: RuleBase, ITableRule , ICloneable {
  /// <summary>
  /// Passes "NetAnnex" to the base and builds all three Int32 columns. Id is created with false as
  /// its final flag, while NetID and FileID are created with true.
  /// </summary>
  public NetAnnexRule() : base("NetAnnex") {
    this.Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id","Id", false);
    this.NetID = new SimpleColumn(this, DbType.Int32, 10, 0, "NetID","NetID", true);
    this.FileID = new SimpleColumn(this, DbType.Int32, 10, 0, "FileID","FileID", true);
  }

  /// <summary>
  /// 主键
  /// </summary>
  [DataMember]
  public SimpleColumn Id {
    get; private set;
  }

  /// <summary>
  /// 职位附件ID
  /// </summary>
  [DataMember]
  public SimpleColumn NetID {
    get; private set;
  }

  /// <summary>
  /// 简历附件ID
  /// </summary>
  [DataMember]
  public SimpleColumn FileID {
    get; private set;
  }

  /// <summary>
  /// 获取当前表的所有字段
  /// </summary>
  /// <returns></returns>
  public override SimpleColumn[] GetColumns() {
    return new SimpleColumn[]{this.Id,this.NetID,this.FileID};
  }
  /// <summary>
  /// <para>返回当前表的主键字段</para>
  /// <para>若没有，则返回长度为0的数组</para>
  /// </summary>
  /// <returns></returns>
  public override SimpleColumn[] GetPrimaryKeys() {
    // Id alone forms the primary key. FindById and DeleteById match on it.
    return new SimpleColumn[]{ Id};
  }
  /// <summary>
  /// <para>返回当前表的计算字段</para>
  /// <para>若没有，则返回长度为0的数组</para>
  /// </summary>
  /// <returns></returns>
  public override SimpleColumn[] GetComputeKeys() {
    return new SimpleColumn[0];
  }
  /// <summary>
  /// 返回当前表的自增字段，若没有，则为null
  /// </summary>
  /// <returns></returns>
  public override SimpleColumn GetAutoIncreKey() {
    // The same Id column is reported as the auto-increment key.
    return this.Id;
  }
  /// <summary>
  /// 获取当前表的唯一约束（并集）
  /// </summary>
  /// <returns></returns>
  public override DbColumns[] GetUniqueKeys() {
    return null;
  }
  /// <summary>
  /// 返回当前表的数据库表名称（注意不需要带出用户名）
  /// </summary>
  /// <returns></returns>
  public override string GetDbName() {
    // The physical table name, given without a user prefix, in the "Hr" connection group below.
    return "HR_NetAnnex";
  }
  /// <summary>
  /// 返回当前表所在的数据库连接名称
  /// </summary>
  /// <returns></returns>
  public override string GetGroupName() {
    return "Hr";
  }
  /// <summary>
  /// 返回当前表的前置字符串
  /// </summary>
  /// <returns></returns>
  public override MyMyBitSummaryCollection GetBitSummarys() {
    return new MyMyBitSummaryCollection("");
  }

  /// <summary>
  /// 返回当前对象的复制对象
  /// </summary>
  /// <returns></returns>
  public override object Clone() {
    // Repeats the CorpSystemsRule copy steps, but there is no parameter to carry over; the three
    // columns are cloned instead.
    NetAnnexRule o=new NetAnnexRule();
    if(_Config_!=null) o._Config_=_Config_.Clone() as RuleRuntimeConfig;
    o._AsName=_AsName;
    o._ReConfig=_ReConfig;
    if(DataWhere!=null) { o.DataWhere=DataWhere.Clone() as WhereClip; }
    o.Id=this.Id.Clone() as SimpleColumn;
    o.NetID=this.NetID.Clone() as SimpleColumn;
    o.FileID=this.FileID.Clone() as SimpleColumn;
    return o;
  }

  /// <summary>
  /// 实体类
  /// </summary>
  [Serializable]
  [DataContract]
  public class Entity{
    [DataMember]
    public string Var_ { get; private set; }
    [DataMember]
    public int Id { get; set; }

    [DataMember]
    public int NetID { get; set; }

    [DataMember]
    public int FileID { get; set; }

    /// <summary>
    /// 克隆对象
    /// </summary>
    /// <returns></returns>
    public object Clone() {
        // Same entity copy as in CorpSystemsRule, returned as object.
        return MyCmn.ValueProc.CloneEntity<Entity>(this);
    }
  }
  /// <summary>
  /// 返回当前表的实体类
  /// </summary>
  /// <returns></returns>
  [ScriptIgnore,IgnoreDataMember]
public Entity _ {
    get {
      // A new empty entity per read, excluded from JSON and data-contract output by the attributes
      // above.
      return new Entity();
    }
  }

  /// <summary>
  /// 通过主键获取实体类
  /// </summary>
  /// <param name="Id">主键</param>
  /// <returns></returns>
  public Entity FindById(int Id) {
    // Zero counts as "no id": the method returns null without querying. Negative ids still reach
    // the database.
    if(Id==0) return null;
    // Selects the row whose Id matches and maps it into an Entity, using the factory passed to
    // ToEntity.
    return MyOql.dboSelect.SelectWhere(this,o=>o.Id==Id).ToEntity<Entity>(o=>new Entity());
  }
  /// <summary>
  /// 通过主键删除当前记录
  /// </summary>
  /// <param name="Id">主键</param>
  /// <returns></returns>
  public int DeleteById(int Id) {
    // Zero returns 0 at once, so no delete statement is issued for an unset id.
    if(Id==0) return 0;
    // Builds a delete filtered on Id and runs it immediately. The int that Execute produces is
    // returned to the caller.
    return MyOql.dboRule.Delete(this,o=>o.Id==Id).Execute();
  }
}

}
