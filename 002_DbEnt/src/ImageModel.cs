/*
 * A model that adds a Url property to the Id and Name pair.
 */
using System.Web;
using MyCmn;
using MyOql;

namespace DbEnt
{
    /// <summary>
    /// 通用的图片基类
    /// </summary>
    public class ImageModel : IdNameModel
    {
        public string Url { get; set; }
    }
}
