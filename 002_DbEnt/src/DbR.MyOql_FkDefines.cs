using MyOql;
using MyCmn;

namespace DbEnt
{
    ///<summary>
    ///外键关联定义
    ///Entity = 实体名称
    ///Column = 进行定义的列
    ///RefTable = 外键引用的表
    ///RefColumn = 外键引用的列
    ///</summary>
    partial class dbr : MyOql.IDbr
    {
        ///<summary>外键关联定义</summary>
        public static MyOql.FkColumn[] MyOql_FkDefinesList { get; private set; }
        public MyOql.FkColumn[] GetFkDefines() { return MyOql_FkDefinesList; }
    }
}
