// log4net reads its settings from the log4net section of the application's config file.
[assembly: log4net.Config.XmlConfigurator(Watch = false)]
namespace CVJianLi.Utils
{
    using System;

    /// <summary>
    /// 日志
    /// </summary>
    public static class LogUtil
    {
        private static readonly log4net.ILog m_Logger = log4net.LogManager.GetLogger("logAppInfo");

        /// <summary>
        /// 日志输出方式
        /// </summary>
        /// <param name="message"></param>
        public static void WriteLog(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                Console.WriteLine();
            }
            else
            {
                Console.WriteLine(DateTime.Now + " : " + message);

                m_Logger.Info(message);
            }
        }
    }
}
