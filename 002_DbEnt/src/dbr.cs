using MyOql;
using MyCmn;

namespace DbEnt
{
    /// <summary>
    /// 描述的是实体关联关系的变量
    /// 键是前端实体名称
    /// 值是该实体是被定义在那些数据库实体中
    /// </summary>
    partial class dbr : MyOql.IDbr
    {
        /// <summary>只读视图对实体间关系的定义</summary>
        public static MyOql.RelateDict MyOql_ViewRelationTablesDict { get; private set; }
        /// <summary>返回 视图关联定义</summary>
        public MyOql.RelateDict GetViewRelationTables() { return MyOql_ViewRelationTablesDict; }

        /// <summary>可读可写存储过程或表值函数的关联定义</summary>
        public static MyOql.RelateDict MyOql_ProcRelationTablesDict { get; private set; }
        /// <summary>返回 存储过程表值函数关联定义</summary>
        public MyOql.RelateDict GetProcRelationTables() { return MyOql_ProcRelationTablesDict; }
    }
}
