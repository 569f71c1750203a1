namespace CVJianLi.Utils
{
    using System.Configuration;
    /// <summary>
    /// IDOL 索引
    /// </summary>
    public static class IDOLHelper
    {
        /// <summary>
        /// 简历所在的 IDOL 库名, appSettings 的 IDOLDBNAME
        /// </summary>
        public static string IDOLDBNAME { get { return ConfigurationManager.AppSettings["IDOLDBNAME"]; } }
    }
}
