/*
 * Central static settings: publishing and membership prices, FTP connection details read from
 * application settings, and the task status labels.
 */
using System.Configuration;
using Dorvara.Net.Ftp;

namespace CloudPublish
{
    /// <summary>
    /// Constants 的摘要说明
    /// </summary>
    public class Constants
    {
        public Constants()
        {
        }

        public static decimal InfoCost = 0.5M;  //发布信息成本
        public static decimal InfoPrice = 1; //发布信息价格
        public static decimal InfoSale = 0.25M; //代理发布信息价格
        public static decimal EnterpriseMemberPrice = 10000; //企业会员价格
        public static decimal YearMemberPrice = 3680; //年费会员价格
        public static decimal MonthMemberPrice = 680; //月费会员价格

        /// <summary>
        /// Each FTP value comes from appSettings and falls back to a built-in default when the key
        /// is missing.
        /// </summary>
        public static string FtpHost = ConfigurationManager.AppSettings["FtpHost"] ?? "203.0.113.10";
        public static string FtpUser = ConfigurationManager.AppSettings["FtpUser"] ?? "ftpuser";
        public static string FtpPass = ConfigurationManager.AppSettings["FtpPass"] ?? "YOUR_FTP_PASSWORD";
        /// <summary>
        /// Created during type initialization from the three values above, which are declared first
        /// so they are already set; every caller shares this one instance.
        /// </summary>
        public static SimpleFtp ftpServer = new SimpleFtp(FtpHost, FtpUser, FtpPass);    

        /// <summary>
        /// Returns a new SimpleFtp on each call, giving the caller its own instance instead of the
        /// shared ftpServer.
        /// </summary>
        public static SimpleFtp createNewFtpConnection()
        {
            return new SimpleFtp(FtpHost, FtpUser, FtpPass);
        }
    }
    /// <summary>
    /// Status labels as strings whose values equal their field names.
    /// </summary>
    public class TaskStatusEnum
    {
        public static string 未开始 = "未开始";
        public static string 提交发布 = "提交发布";
        public static string 发布完成 = "发布完成";
        public static string 发布失败 = "发布失败";
        public static string 审核不通过 = "审核不通过";
    }
}
