/*
 * Holds the signed-in user's identity as serializable properties, plus a corporation record that
 * is loaded from the database the first time GetCorpEntityInfo asks for it. The loader is kept out
 * of the serialized state, so both construction and deserialization must rebuild it before
 * GetCorpEntityInfo is used.
 */
using System;
using System.Runtime.Serialization;
using System.Web;
using DbEnt;

namespace MyCmn
{
    /// <summary>
    /// 使者：放在Session中的对象，表示用户的相关信息
    /// </summary>
    [Serializable]
    public class Envoy
    {
        #region 构造函数

        public Envoy()
        {
            InitCorpEntityInfo();
        }

        /// <summary>
        /// 从Session状态中反序列化时不执行构造函数，需重新创建延迟加载
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            InitCorpEntityInfo();
        }

        void InitCorpEntityInfo()
        {
            CorpEntityInfo = new Lazy<CorporationRule.Entity>(() =>
            {
                // Only Corp and User logins look up a corporation; any other login type gives
                // null, and the Lazy keeps that null for later calls.
                if (LoginType != LoginTypeEnum.Corp && LoginType != LoginTypeEnum.User)
                {
                    return null;
                }
                // CorpID is read when Value is first requested, not when the Lazy is built, so a
                // later change to CorpID has no effect after the first lookup.
                return dbr.Corporation.FindById(CorpID);
            });
        }

        /// <summary>
        /// Left out of serialization; OnDeserialized rebuilds it so that GetCorpEntityInfo does not
        /// read a null field after the object is reloaded from session.
        /// </summary>
        [NonSerialized]
        Lazy<CorporationRule.Entity> CorpEntityInfo;
        public CorporationRule.Entity GetCorpEntityInfo()
        {
            return CorpEntityInfo.Value;
        }

        #endregion

        public int UserID { get; set; }
        public int CorpID { get; set; }
        public int SalerID { get; set; }
        public int AgencyID { get; set; }
        public string Name { get; set; }
        public string LoginName { get; set; }
        public bool IsCorpAdmin { get; set; }
        public string WebName { get; set; }
        public MyOql.PowerJson Power { get; set; }
        public DbEnt.LoginTypeEnum LoginType { get; set; }

        /// <summary>
        /// 是否记住登录
        /// </summary>
        public bool IsRemember { get; set; }
    }
}
