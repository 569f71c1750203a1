/*
 * Maps the S_Menu table for the MyOql query layer. The constructor builds one SimpleColumn per
 * database column, and the metadata overrides pass those columns, the keys and the bit labels to
 * the base rule. FindById and DeleteById turn a lambda on the Id column into a where-clause and
 * run it through dboSelect and dboRule, and FindNameById builds on FindById. Clone gives a new
 * rule its own clones of the runtime config, the where-clause and each column. The nested Entity
 * is the row type that select results are mapped into.
 */
using System;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;
using MyCmn;
using MyOql;

namespace DbEnt
{
    [Serializable]
    [DataContract]
    public sealed class MenuRule:RuleBase,ITableRule,ICloneable
    {
		public MenuRule()
			: base("Menu")
		{
			// Because the columns are built here, Clone's call to new MenuRule() first creates a
			// fresh set, which Clone then overwrites with copies of this rule's columns.
			Id=new SimpleColumn(this,System.Data.DbType.Int32,10,0,"Id","Id",false);
			Pid=new SimpleColumn(this,System.Data.DbType.Int32,10,0,"Pid","PID",false);
			Css=new SimpleColumn(this,System.Data.DbType.AnsiString,50,0,"Css","Css",true);
			Url=new SimpleColumn(this,System.Data.DbType.AnsiString,250,0,"Url","Url",true);
			Wbs=new SimpleColumn(this,System.Data.DbType.AnsiString,50,0,"Wbs","Wbs",false);
			IsLeaf=new SimpleColumn(this,System.Data.DbType.Boolean,1,0,"IsLeaf","IsLeaf",false);
			Name=new SimpleColumn(this,System.Data.DbType.AnsiString,50,0,"Name","Name",false);
			SortID=new SimpleColumn(this,System.Data.DbType.Double,22,0,"SortID","SortID",false);
			Group=new SimpleColumn(this,System.Data.DbType.AnsiString,50,0,"Group","Group",true);
			IsValidate=new SimpleColumn(this,System.Data.DbType.Boolean,1,0,"IsValidate","IsValidate",false);
}

        #region 属性
		/// <summary>
		/// These backing fields are assigned only through the private setters, in the constructor
		/// and in Clone.
		/// </summary>
		private SimpleColumn _Id;
		private SimpleColumn _Pid;
		private SimpleColumn _Css;
		private SimpleColumn _Url;
		private SimpleColumn _Wbs;
		private SimpleColumn _IsLeaf;
		private SimpleColumn _Name;
		private SimpleColumn _SortID;
		private SimpleColumn _Group;
		private SimpleColumn _IsValidate;
		[DataMember]
		public SimpleColumn Id
		{
			get{ return _Id; }

			private set { _Id = value; }
		}
		[DataMember]
		public SimpleColumn Pid
		{
			get{ return _Pid; }

			private set { _Pid = value; }
		}
		[DataMember]
		public SimpleColumn Css
		{
			get{ return _Css; }

			private set { _Css = value; }
		}
		[DataMember]
		public SimpleColumn Url
		{
			get{ return _Url; }

			private set { _Url = value; }
		}
		[DataMember]
		public SimpleColumn Wbs
		{
			get{ return _Wbs; }

			private set { _Wbs = value; }
		}
		[DataMember]
		public SimpleColumn IsLeaf
		{
			get{ return _IsLeaf; }

			private set { _IsLeaf = value; }
		}
		[DataMember]
		public SimpleColumn Name
		{
			get{ return _Name; }

			private set { _Name = value; }
		}
		[DataMember]
		public SimpleColumn SortID
		{
			get{ return _SortID; }

			private set { _SortID = value; }
		}
		[DataMember]
		public SimpleColumn Group
		{
			get{ return _Group; }

			private set { _Group = value; }
		}
		[DataMember]
		public SimpleColumn IsValidate
		{
			get{ return _IsValidate; }

			private set { _IsValidate = value; }
		}
#endregion

#region 属性/集合
	/// <summary>
	/// A new array is built on each call, in constructor order, so a caller that changes the array
	/// does not change the rule.
	/// </summary>
	public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[]
            {
				Id
				,Pid
				,Css
				,Url
				,Wbs
				,IsLeaf
				,Name
				,SortID
				,Group
				,IsValidate
            };
        }
        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[]{Id};
        }

        public override SimpleColumn[] GetComputeKeys()
        {
            return new SimpleColumn[] {};
        }

        /// <summary>
        /// Id is both the only primary key and the auto-increment key.
        /// </summary>
        public override SimpleColumn GetAutoIncreKey()
        {
            return Id;
        }

        /// <summary>
        /// No unique keys are declared, and the result is null rather than the empty array that
        /// GetComputeKeys returns.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }

        public override string GetDbName()
        {
			return "S_Menu";
        }

        public override string GetGroupName()
        {
            return "";
        }

        /// <summary>
        /// Each of the two Boolean columns, IsLeaf and IsValidate, gets a pair of display labels,
        /// and the pairs are separated by a semicolon.
        /// </summary>
        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("IsLeaf=叶子,非叶子;IsValidate=合法,非法");
        }
#endregion

        #region 查询
        public Entity FindById(Int32 Id)
        {
            // An Id of 0 returns null without querying, so FindNameById(0) gives an empty string.
            if (Id == 0) return null;
            // The lambda compares the rule's Id column with the int argument to build the
            // where-clause, and ToEntity maps the result into a new Entity.
            return dboSelect.SelectWhere<MenuRule>(this, o => o.Id == Id).ToEntity(o=>new Entity());
        }

        public string FindNameById(Int32 Id)
		{
            Entity entity = FindById( Id );
            // A missing row yields string.Empty rather than null.
            if (entity == null) return string.Empty;
            return entity.Name;
		}
        #endregion
        #region 删除
        public int DeleteById(Int32 Id)
        {
            // An Id of 0 returns 0 without running a delete.
            if (Id == 0)
                return 0;
            return dboRule.Delete<MenuRule>(this, o => o.Id == Id).Execute();
        }



        #endregion

        #region ICloneable
        /// <summary>
        /// 克隆对象
        /// </summary>
        /// <returns>新克隆的对象</returns>
         public override object Clone()
        {
            MenuRule newRule = new MenuRule();
            // When no config is set, the copy keeps whatever its constructor gave it.
            if (null != this._Config_)
                newRule._Config_ = this._Config_.Clone() as RuleRuntimeConfig;
            newRule._AsName = this._AsName;
            // _ReConfig is assigned directly, unlike _Config_ and DataWhere, which are cloned.
            newRule._ReConfig = this._ReConfig;
            if (null != this.DataWhere)
            {
                newRule.DataWhere = this.DataWhere.Clone() as WhereClip;
            }
			// Clone is called on every column, which works because the constructor has already set
			// all ten.
			newRule.Id = this.Id.Clone() as SimpleColumn;
			newRule.Pid = this.Pid.Clone() as SimpleColumn;
			newRule.Css = this.Css.Clone() as SimpleColumn;
			newRule.Url = this.Url.Clone() as SimpleColumn;
			newRule.Wbs = this.Wbs.Clone() as SimpleColumn;
			newRule.IsLeaf = this.IsLeaf.Clone() as SimpleColumn;
			newRule.Name = this.Name.Clone() as SimpleColumn;
			newRule.SortID = this.SortID.Clone() as SimpleColumn;
			newRule.Group = this.Group.Clone() as SimpleColumn;
			newRule.IsValidate = this.IsValidate.Clone() as SimpleColumn;
			return newRule;
        }
	#endregion
        #region 实体类
        [ScriptIgnore]
        [IgnoreDataMember]
        public Entity _
        {
            // Each read returns a fresh Entity, and both attributes keep this property out of JSON
            // and data-contract serialization.
            get { return new Entity(); }
        }

        [Serializable]
        [DataContract]
        public class Entity
        {
            /// <summary>
            /// Nothing in this file sets Var_, and its setter is private.
            /// </summary>
            [DataMember]
            public string Var_ { get; private set; }
            public Entity()
            {
            }
			#region 公共属性
			[DataMember]
			public Int32 Id { get; set; }
			[DataMember]
			public Int32 Pid { get; set; }
			[DataMember]
			public string Css { get; set; }
			[DataMember]
			public string Url { get; set; }
			[DataMember]
			public string Wbs { get; set; }
			[DataMember]
			public Boolean IsLeaf { get; set; }
			[DataMember]
			public string Name { get; set; }
			[DataMember]
			public Double SortID { get; set; }
			[DataMember]
			public string Group { get; set; }
			[DataMember]
			public Boolean IsValidate { get; set; }
            #endregion
            /// <summary>
            /// Copying is handed to ValueProc.CloneEntity, and Entity does not declare ICloneable.
            /// </summary>
            public object Clone()
            {
				return ValueProc.CloneEntity(this);
            }
        }
        #endregion
    }
}
