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
	public sealed class EmailRecordRule: RuleBase, ITableRule, ICloneable
	{
		#region «® ”Ù«Ì‘ Hr_EmailRecord —§¿„Ì≤‘ Œ∑ Œ»ï
		public EmailRecordRule() : base("EmailRecord")
		{
			Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
			EmailID = new SimpleColumn(this, DbType.Int32, 10, 0, "EmailID", "EmailID", true);
			From = new SimpleColumn(this, DbType.AnsiString, 50, 0, "From", "From", true);
			FromName = new SimpleColumn(this, DbType.AnsiString, 50, 0, "FromName", "FromName", true);
			SendAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "SendAt", "SendAt", true);
			Subject = new SimpleColumn(this, DbType.AnsiString, 100, 0, "Subject", "Subject", true);
			CreateAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
			OriID = new SimpleColumn(this, DbType.AnsiString, 50, 0, "OriID", "OriID", true);
			Url = new SimpleColumn(this, DbType.AnsiString, 250, 0, "Url", "Url", true);
			Size = new SimpleColumn(this, DbType.Int32, 10, 0, "Size", "Size", true);
		}

		/// <summary>
		///‰“∫À∫ùø˚∑˛ E-Mail <para/> ‘⁄ ˝æ› ø‚––÷–µƒª”∫Ù√˚≥∆¥˙ ±±Ì æ£∫Id
		///ƒ⁄»›æ‰±˙£∫p-kINT-AIDENTITY-AUTO_INCREMENT
		/// </summary>
		[DataMember]
		public SimpleColumn Id { get; private set; }
	
		/// <summary>
		///E-mail±‡∫≈ <para/> ‘⁄ ˝æ› ø‚––÷–µƒª”∫Ù√˚≥∆¥˙ ±±Ì æ£∫EmailID
		///ƒ⁄»›æ‰±˙£∫kINT
		/// </summary>
		[DataMember]
		public SimpleColumn EmailID { get; private set; }
	
		/// <summary>
		///∑¢º˛»À
		/// </summary>
		[DataMember]
		public SimpleColumn From { get; private set; }
	
		/// <summary>
		///∑¢º˛»À√˚≥∆
		/// </summary>
		[DataMember]
		public SimpleColumn FromName { get; private set; }
	
		/// <summary>
		///∑¢ÀÕ ±º‰
		/// </summary>
		[DataMember]
		public SimpleColumn SendAt { get; private set; }
	
		/// <summary>
		///“¿¥Œø™µ•¥¥Ω®µƒ“ª—˘∏Ê ×¥¥Ω®
		///≤Œø∞£∫ 1£¨ FirstCreate£ª2£¨ LastCreateAt£ª
		/// </summary>
		[DataMember]
		public SimpleColumn Subject { get; private set; }
	
		/// <summary>
		///ºÏ≤È’˚ªÓE-Mail ±º‰
		/// </summary>
		[DataMember]
		public SimpleColumn CreateAt { get; private set; }
	
		/// <summary>
		///‘¥«ı∂¡ Ò–‘¥˙¬Î
		/// </summary>
		[DataMember]
		public SimpleColumn OriID { get; private set; }
	
		/// <summary>
		///µ•“›Œƒµµ‘⁄”¶”√∑˛ŒÒ∆˜…œµƒŒƒº˛¬∑æ∂ µœ÷¿ÌºŸ¿®Ω”
		/// </summary>
		[DataMember]
		public SimpleColumn Url { get; private set; }
	
		/// <summary>
		///ª·“È¥Û–°
		/// </summary>
		[DataMember]
		public SimpleColumn Size { get; private set; }
	
		/// <summary>
		///»´≤ø¡–
		/// <summary>
		///»´≤ø¡–
		/// </summary>
		public override SimpleColumn[] GetColumns(){
			return new SimpleColumn[] { 
			Id,
			EmailID,
			From,
			FromName,
			SendAt,
			Subject,
			CreateAt,
			OriID,
			Url,
			Size};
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
			return "HR_EmailRecord";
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
		///∏˘æ›ø‚◊÷∂ŒId≤È—ØFromName
		/// <param name="Id">∆•≈‰Id</param>
		/// <summary>
		///∏˘æ›ø‚◊÷∂ŒId≤È—ØFromName
		/// </summary>
		public string FindFromNameById(int Id){
			var e = FindById(Id);
			if(e== null) return string.Empty;
			return e.FromName;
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
			var p = new EmailRecordRule();
			if(_Config_ != null)
				p._Config_ = _Config_.Clone() as RuleRuntimeConfig;
			p._AsName = _AsName;
			p._ReConfig = _ReConfig;
			if(DataWhere != null)
				p.DataWhere = DataWhere.Clone() as WhereClip;
			p.Id = (Id.Clone() as SimpleColumn);
			p.EmailID = (EmailID.Clone() as SimpleColumn);
			p.From = (From.Clone() as SimpleColumn);
			p.FromName = (FromName.Clone() as SimpleColumn);
			p.SendAt = (SendAt.Clone() as SimpleColumn);
			p.Subject = (Subject.Clone() as SimpleColumn);
			p.CreateAt = (CreateAt.Clone() as SimpleColumn);
			p.OriID = (OriID.Clone() as SimpleColumn);
			p.Url = (Url.Clone() as SimpleColumn);
			p.Size = (Size.Clone() as SimpleColumn);
			return p;
		}
		#endregion
	
		#region µ•±ÌµÿªÒActiveƒ£ Ω
		/// <summary>
		/// µÃÂ¿‡∂‘œÛ
		/// <summary> 
		/// µÃÂ¿‡∂‘œÛ
		/// </summary> 
		[ScriptIgnore]
		[IgnoreDataMember]
		public Entity _ {
			get
			{
				return new Entity();
			}
		}
		/// <summary>
		///‘⁄ ˝æ› ø‚÷–∂‘”¶Hr_EmailRecord µÿ÷∑
		/// <summary>
		///‘⁄ ˝æ› ø‚÷–∂‘”¶Hr_EmailRecord µÿ÷∑
		/// </summary>
		[DataContract]
        [Serializable]
        public class Entity
	    {
		    #region «® ”Ù«Ì‘ Hr_EmailRecord —§¿„Ì≤‘ Œ∑ Œ»ï
			/// <summary>
			///[itopViCls]åcLîﬂ
			/// </summary>
			[DataMember]
			public  string Var_ { get; private set; }
			/// <summary>
			///‰“∫À∫ùø˚∑˛ E-Mail
			///ƒ⁄»›æ‰±˙£∫p-kINT-AIDENTITY-AUTO_INCREMENT
			/// </summary>
			[DataMember]
			public int Id { get; set; }
			
			/// <summary>
			///E-mail±‡∫≈
			///ƒ⁄»›æ‰±˙£∫kINT
			/// </summary>
			[DataMember]
			public int EmailID { get; set; }
			
			/// <summary>
			///∑¢º˛»À
			/// </summary>
			[DataMember]
			public string From { get; set; }
			
			/// <summary>
			///∑¢º˛»À√˚≥∆
			/// </summary>
			[DataMember]
			public string FromName { get; set; }
			
			/// <summary>
			///∑¢ÀÕ ±º‰
			/// </summary>
			[DataMember]
			public System.DateTime SendAt { get; set; }
			
			/// <summary>
			///“¿¥Œø™µ•¥¥Ω®µƒ“ª—˘∏Ê ×¥¥Ω®
			///≤Œø∞£∫ 1£¨ FirstCreate£ª2£¨ LastCreateAt£ª
			/// </summary>
			[DataMember]
			public string Subject { get; set; }
			
			/// <summary>
			///ºÏ≤È’˚ªÓE-Mail ±º‰
			/// </summary>
			[DataMember]
			public System.DateTime CreateAt { get; set; }
			
			/// <summary>
			///‘¥«ı∂¡ Ò–‘¥˙¬Î
			/// </summary>
			[DataMember]
			public string OriID { get; set; }
			
			/// <summary>
			///µ•“›Œƒµµ‘⁄”¶”√∑˛ŒÒ∆˜…œµƒŒƒº˛¬∑æ∂ µœ÷¿ÌºŸ¿®Ω”
			/// </summary>
			[DataMember]
			public string Url { get; set; }
			
			/// <summary>
			///ª·“È¥Û–°
			/// </summary>
			[DataMember]
			public int Size { get; set; }
			
				#endregion
	
				#region øÏÀŸ¥¶¿ÌÀ˘–Ë∑Ω∑®
				#endregion
				
				#region ◊÷∂Œ◊ ‘¥◊÷…Ë÷√
				#endregion
				
				#region JoinForeign◊÷∂Œ◊ ‘¥◊÷…Ë÷√
				#endregion
		#region  ‰≥ˆΩ–ƒ⁄»›
			/// <summary>
			///SendAtµƒ∂¡√˚œﬁ∂® ”Õº µ±«∞◊÷∂ŒµƒŒƒ±æ–Œ Ω
			/// <summary>
			///SendAtµƒ∂¡√˚œﬁ∂® ”Õº µ±«∞◊÷∂ŒµƒŒƒ±æ–Œ Ω
			/// </summary>
			[IgnoreDataMember]
			[ScriptIgnore]
			public string SendAt_Res
			{
				get
				{
					return new MyCmn.MyDate(SendAt).ToString();
				}
			}
			/// <summary>
			///CreateAtµƒ∂¡√˚œﬁ∂® ”Õº µ±«∞◊÷∂ŒµƒŒƒ±æ–Œ Ω
			/// <summary>
			///CreateAtµƒ∂¡√˚œﬁ∂® ”Õº µ±«∞◊÷∂ŒµƒŒƒ±æ–Œ Ω
			/// </summary>
			[ScriptIgnore]
			[IgnoreDataMember]
			public string CreateAt_Res
			{
				get
				{
					return new MyCmn.MyDate(CreateAt).ToString();
				}
			}
			
			#region ¥¶¿ÌForeignBinds---------------------------------------------
		    /// <summary>
		    ///FindByKey GetEmailByEmailID ∂‘”¶µƒbindkeyµƒ÷«ƒÐ¥¶¿Ìº“
		    /// <summary>
		    ///FindByKey GetEmailByEmailID ∂‘”¶µƒbindkeyµƒ÷«ƒÐ¥¶¿Ìº“
		    /// </summary>
			private EmailRule.Entity _GetEmailByEmailID = null;
		    /// <summary>
		    ///∞¥◊÷∂Œ±Ì◊ ‘¥œÚµº≤È—Ø ø‚–≈œ¢ ËƒÐ¥¶¿Ì
		    /// <summary>
		    ///∞¥◊÷∂Œ±Ì◊ ‘¥œÚµº≤È—Ø ø‚–≈œ¢ ËƒÐ¥¶¿Ì
		    /// </summary>
		    public EmailRule.Entity GetEmailByEmailID()
		    {
				if (_GetEmailByEmailID != null) return _GetEmailByEmailID;
			    _GetEmailByEmailID = dbr.Hr.Email.FindById(EmailID);
				return _GetEmailByEmailID;
		    }
		    
		    /// <summary>
		    ///∞¥◊÷∂Œ±Ì◊ ‘¥œÚµº≤È—Ø ø‚–≈œ¢ ËƒÐ¥¶¿Ì
		    /// <summary>
		    ///∞¥◊÷∂Œ±Ì◊ ‘¥œÚµº≤È—Ø ø‚–≈œ¢ ËƒÐ¥¶¿Ì
		    /// </summary>
		    public string GetEmailNameByEmailID()
		    {
				var o =  GetEmailByEmailID();
				if(o == null) return string.Empty;
				return o.Name;
		    }
		    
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
