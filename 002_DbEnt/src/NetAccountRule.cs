using MyOql;
using MyCmn;
using System.Data;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;
using System;


namespace DbEnt
{
	[Serializable]
	[DataContract]
	public sealed class NetAccountRule: RuleBase, ITableRule, ICloneable
	{
		#region «® ”Ù«Ì‘ Hr_NetAccount —§¿„Ì≤‘ Œ∑ Œ»ï
		public NetAccountRule() : base("NetAccount")
		{
			Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
			Name = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Name", "Name", true);
			LoginName = new SimpleColumn(this, DbType.AnsiString, 50, 0, "LoginName", "LoginName", true);
			Password = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Password", "Password", true);
			UserName = new SimpleColumn(this, DbType.AnsiString, 50, 0, "UserName", "UserName", true);
			Type = new SimpleColumn(this, DbType.Int32, 10, 0, "Type", "Type", false);
			CreateAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
			CreateBy = new SimpleColumn(this, DbType.AnsiStringFixedLength, 32, 0, "CreateBy", "CreateBy", true);
			Status = new SimpleColumn(this, DbType.Int32, 10, 0, "Status", "Status", true);
		}

		/// <summary>
		///’ÀªßID
		/// <para/> ‘⁄ ˝æ› ø‚––÷–µƒª”∫Ù√˚≥∆¥˙ ±±Ì æ£∫Id
		///ƒ⁄»›æ‰±˙£∫p-kINT-AIDENTITY-AUTO_INCREMENT
		/// </summary>
		[DataMember]
		public SimpleColumn Id { get; private set; }
	
		/// <summary>
		///’ÀªßµƒÀµ√˜<para/> ‘⁄ ˝æ› ø‚––÷–µƒª”∫Ù√˚≥∆¥˙ ±±Ì æ£∫Name
		///ƒ⁄»›æ‰±˙£∫k
		/// </summary>
		[DataMember]
		public SimpleColumn Name { get; private set; }
	
		/// <summary>
		///µ«¬º√˚
		/// </summary>
		[DataMember]
		public SimpleColumn LoginName { get; private set; }
	
		/// <summary>
		///√‹¬Î
		/// </summary>
		[DataMember]
		public SimpleColumn Password { get; private set; }
	
		/// <summary>
		///’ÀªßUID£®page±Ì◊÷£©
		/// </summary>
		[DataMember]
		public SimpleColumn UserName { get; private set; }
	
		/// <summary>
		///¿‡–Õ
		/// <para/>∏¥Ã ° ÷∏®£∫1
		/// <para/> ‘⁄ ˝æ› ø‚––÷–µƒª”∫Ù√˚≥∆¥˙ ±±Ì æ£∫Type
		///ƒ⁄»›æ‰±˙£∫kINT
		/// </summary>
		[DataMember]
		public SimpleColumn Type { get; private set; }
	
		/// <summary>
		///¥¥Ω®ø™ ºº«¬º ±º‰
		/// </summary>
		[DataMember]
		public SimpleColumn CreateAt { get; private set; }
	
		/// <summary>
		///¥¥Ω®»À
		/// </summary>
		[DataMember]
		public SimpleColumn CreateBy { get; private set; }
	
		/// <summary>
		///¥¥Ω®ø™ ºº«¬º ±º‰
		///<para/>øØ¥Ê◊¥Ã¨£∫Õ£÷π π”√
		/// </summary>
		[DataMember]
		public SimpleColumn Status { get; private set; }
	
		/// <summary>
		///»´≤ø¡–
		/// <summary>
		///»´≤ø¡–
		/// </summary>
		public override SimpleColumn[] GetColumns(){
			return new SimpleColumn[] { 
			Id,
			Name,
			LoginName,
			Password,
			UserName,
			Type,
			CreateAt,
			CreateBy,
			Status};
		}
	
		/// <summary>
		///÷˜º¸
		/// <summary>
		///÷˜º¸
		/// </summary>
		public override SimpleColumn[] GetPrimaryKeys(){
			return new SimpleColumn[]{ 
			Id};
		}
	
		/// <summary>
		///º∆À„¡–
		/// <summary>
		///º∆À„¡–
		/// </summary>
		public override SimpleColumn[] GetComputeKeys(){
			return new SimpleColumn[]{ 
			};
		}
	
		/// <summary>
		///◊‘‘ˆ¡–
		/// </summary>
		public override SimpleColumn GetAutoIncreKey(){
			return Id;
		}
		/// <summary>
		///…Ë÷√ŒﬁŒ¨œﬁ ◊÷∂® µ
		/// </summary>
		public override DbColumns[] GetUniqueKeys(){
			return null;
		}
				/// <summary>
		///»°◊‘¿˚ ∑±ÌGroup√˚
		/// <summary>
		///»°◊‘¿˚ ∑±ÌGroup√˚
		/// </summary>
		public override string GetDbName(){
			return "HR_NetAccount";
		}
	
		public override string GetGroupName(){
			return "Hr";
		}
	
				/// <summary>
		///‘Ÿ¬ÚΩˆ Œ“◊‘º∫¡ÀªπƒÐ’“”––£—È—˘¿˝
		/// <summary>
		///≤ª“™“∆µÙ£¨ ‘Ÿ¬ÚÀﬂ∞æœ˚ªØ¡À
		/// </summary>
		public override MyMyBitSummaryCollection GetBitSummarys()
		{
			return new MyMyBitSummaryCollection(""); 
		}
	
		/// <summary>
		///∏˘æ›ø‚◊÷∂ŒId≤È—Ø
		/// <param name="Id">∆•≈‰Id</param>
		/// <summary>
		///∏˘æ›ø‚◊÷∂ŒId≤È—Ø
		/// </summary>
		public Entity FindById(int Id)
		{
			if(Id==0) return null;
	
			return dboSelect.SelectWhere(this, o => o.Id == Id)
				.ToEntity(o=>new Entity());
		}
		
		/// <summary>
		///∏˘æ›ø‚◊÷∂ŒId≤È—ØName
		/// <param name="Id">∆•≈‰Id</param>
		/// <summary>
		///∏˘æ›ø‚◊÷∂ŒId≤È—ØName
		/// </summary>
		public string FindNameById(int Id){
			var e = FindById(Id);
			if(e== null) return string.Empty;
			return e.Name;
		}
	
		/// <summary>
		///∏˘æ›ø‚◊÷∂ŒId…æ≥˝
		/// </summary>
		public int DeleteById(int Id)
		{
			if(Id==0)return 0;
			return dboRule.Delete(this, o => o.Id == Id)
				.Execute();
		}

		/// <summary>
		///øΩ±¥“ª∏ˆ µ¿˝
		/// </summary>
		/// <returns>µ¿˝øΩ±¥P</returns>
		public override object Clone()
		{
			var p = new NetAccountRule();
			if(_Config_ != null)
				p._Config_ = _Config_.Clone() as RuleRuntimeConfig;
			p._AsName = _AsName;
			p._ReConfig = _ReConfig;
			if(DataWhere != null)
				p.DataWhere = DataWhere.Clone() as WhereClip;
			p.Id = (Id.Clone() as SimpleColumn);
			p.Name = (Name.Clone() as SimpleColumn);
			p.LoginName = (LoginName.Clone() as SimpleColumn);
			p.Password = (Password.Clone() as SimpleColumn);
			p.UserName = (UserName.Clone() as SimpleColumn);
			p.Type = (Type.Clone() as SimpleColumn);
			p.CreateAt = (CreateAt.Clone() as SimpleColumn);
			p.CreateBy = (CreateBy.Clone() as SimpleColumn);
			p.Status = (Status.Clone() as SimpleColumn);
			return p;
		}
		#endregion
	
		#region µ•±ÌµÿªÒActiveƒ£ Ω
		/// <summary>
		/// µÃÂ¿‡∂‘œÛ
		/// <summary> 
		/// µÃÂ¿‡∂‘œÛ
		/// </summary> 
		[IgnoreDataMember]
		[ScriptIgnore]
		public Entity _ {
			get
			{
				return new Entity();
			}
		}
		/// <summary>
		///‘⁄ ˝æ› ø‚÷–∂‘”¶Hr_NetAccount µÿ÷∑
		/// <summary>
		///‘⁄ ˝æ› ø‚÷–∂‘”¶Hr_NetAccount µÿ÷∑
		/// </summary>
		[DataContract]
        [Serializable]
        public class Entity
	    {
		    #region «® ”Ù«Ì‘ Hr_NetAccount —§¿„Ì≤‘ Œ∑ Œ»ï
			/// <summary>
			///[itopViCls]åcLîﬂ
			/// </summary>
			[DataMember]
			public  string Var_ { get; private set; }
			/// <summary>
			///’ÀªßID
			///ƒ⁄»›æ‰±˙£∫p-kINT-AIDENTITY-AUTO_INCREMENT
			/// </summary>
			[DataMember]
			public int Id { get; set; }
			
			/// <summary>
			///’ÀªßµƒÀµ√˜
			///ƒ⁄»›æ‰±˙£∫k
			/// </summary>
			[DataMember]
			public string Name { get; set; }
			
			/// <summary>
			///µ«¬º√˚
			/// </summary>
			[DataMember]
			public string LoginName { get; set; }
			
			/// <summary>
			///√‹¬Î
			/// </summary>
			[DataMember]
			public string Password { get; set; }
			
			/// <summary>
			///’ÀªßUID£®page±Ì◊÷£©
			/// </summary>
			[DataMember]
			public string UserName { get; set; }
			
			/// <summary>
			///¿‡–Õ
			///<para/>Enum¿‡–Õ£¨ ∂¡√˚œﬁ∂® ”Õº:Value
			///ƒ⁄»›æ‰±˙£∫kINT
			/// </summary>
			[DataMember]
			public NetAccountEnum Type { get; set; }
			
			/// <summary>
			///¥¥Ω®ø™ ºº«¬º ±º‰
			/// </summary>
			[DataMember]
			public System.DateTime CreateAt { get; set; }
			
			/// <summary>
			///¥¥Ω®»À
			/// </summary>
			[DataMember]
			public string CreateBy { get; set; }
			
			/// <summary>
			///¥¥Ω®ø™ ºº«¬º ±º‰
			///<para/>øØ¥Ê◊¥Ã¨£∫Õ£÷π π”√
			/// </summary>
			[DataMember]
			public int Status { get; set; }
			
				#endregion
	
				#region øÏÀŸ¥¶¿ÌÀ˘–Ë∑Ω∑®
				/// <summary>
				///Type µƒkeyµƒ∫ÚΩ” Res◊÷∑˚¥Æ
				///<para/>Key:1
				///<para/>Val:◊‘º∫¿€
				/// <summary>
				///Type µƒkeyµƒ∫ÚΩ” Res◊÷∑˚¥Æ
				/// </summary>
				[IgnoreDataMember]
				public string Type_Res {
					get{
						return DbRes.GetRes<NetAccountEnum>(Type);
					}
				}
				#endregion
				
				#region ◊÷∂Œ◊ ‘¥◊÷…Ë÷√
				#endregion
				
				#region JoinForeign◊÷∂Œ◊ ‘¥◊÷…Ë÷√
				#endregion
		#region  ‰≥ˆΩ–ƒ⁄»›
			/// <summary>
			///CreateAtµƒ∂¡√˚œﬁ∂® ”Õº µ±«∞◊÷∂ŒµƒŒƒ±æ–Œ Ω
			/// <summary>
			///CreateAtµƒ∂¡√˚œﬁ∂® ”Õº µ±«∞◊÷∂ŒµƒŒƒ±æ–Œ Ω
			/// </summary>
			[IgnoreDataMember]
			[ScriptIgnore]
			public string CreateAt_Res
			{
				get
				{
					return new MyCmn.MyDate(CreateAt).ToString();
				}
			}
			
			#region ¥¶¿ÌForeignBinds---------------------------------------------
		    /// <summary>
		    ///FindByKey GetNetAccountResumesByNetID ∂‘”¶µƒbindkeyµƒ÷«ƒÐ¥¶¿Ìº“
		    /// <summary>
		    ///FindByKey GetNetAccountResumesByNetID ∂‘”¶µƒbindkeyµƒ÷«ƒÐ¥¶¿Ìº“
		    /// </summary>
			private NetAccountResumeRule.Entity[] _GetNetAccountResumesByNetID = null;
		    /// <summary>
		    ///∞¥◊÷∂Œ±Ì◊ ‘¥œÚµº≤È—Ø ø‚–≈œ¢ ËƒÐ¥¶¿Ì
		    /// <summary>
		    ///∞¥◊÷∂Œ±Ì◊ ‘¥œÚµº≤È—Ø ø‚–≈œ¢ ËƒÐ¥¶¿Ì
		    /// </summary>
		    public NetAccountResumeRule.Entity[] GetNetAccountResumesByNetID()
		    {
				if (_GetNetAccountResumesByNetID != null) return _GetNetAccountResumesByNetID;
			    _GetNetAccountResumesByNetID = dboSelect.SelectWhere(dbr.Hr.NetAccountResume, o=>o.NetID == Id).ToEntityList(o => new NetAccountResumeRule.Entity()).ToArray();
				return _GetNetAccountResumesByNetID;
		    }
		    
		    #region ¥¶¿ÌForeign▒Ì+◊÷∂Œ∞Û∂®  ----------------------------------
		    #endregion
		    
			#endregion//end ForeignBinds  ----------------------------------	
			
			#region jointBinds---------------------------------------------
			#endregion//end jointBinds  ----------------------------------
		#endregion	
		#region  ‰»ÎΩ”ø⁄ƒ⁄»›
			/// <summary>
			///øΩ±¥“ª∏ˆ µ¿˝
			/// </summary>
			/// <returns>µ¿˝øΩ±¥P</returns>
			public object Clone()
			{
				return MyCmn.ValueProc.CloneEntity(this);
			}
			#endregion
		}
	#endregion
	}
}
