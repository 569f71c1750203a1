/*
 * Small serializable models for id/name and id/code pairs and their lowercase JSON form. There is
 * also a generic result list whose reported total is at least the number of items it holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MyOql;
using MyCmn;

namespace DbEnt
{
    #region 读取一个范围行集功能， 独立
    /// <summary>
    /// ID Name 基石, JSON兼容
    /// </summary>
    [Serializable]
    public class IdNameModel
    {
        int _Id;
        public int Id { get { return _Id; } set { _Id = value; } }
        string _Name;
        public string Name { get { return _Name; } set { _Name = value; } }
    }
    /// <summary>
    /// Id， Code 表
    /// </summary>
    [Serializable]
    public class IdCodeModel
    {
        int _Id;
        public int Id { get { return _Id; } set { _Id = value; } }
        string _Code;
        public string Code { get { return _Code; } set { _Code = value; } }

    }
    /// <summary>
    /// 泛型结果集
    /// </summary>
    public class QueryResultModel<T> : List<T>
    {
        /// <summary>
        /// 结果集的总数
        /// </summary>
        public int DbTotal
        {
            get
            {
                // Never reports fewer than the rows held: with 20 rows, a set value of 0 reads as
                // 20, while 150 reads as 150.
                return Math.Max(_DbTotal, this.Count);
            }
            set
            {
                _DbTotal = value;
            }
        }

        private int _DbTotal;
    }
    #endregion

    /// <summary>
    /// json字符串模型
    /// </summary>
    [Serializable]
    public class IdNameJsModel
    {
        /// <summary>
        /// Lowercase member names mirror the JSON keys.
        /// </summary>
        int _id;
        public int id { get { return _id; } set { _id = value; } }
        string _name;
        public string name { get { return _name; } set { _name = value; } }
    }
}
