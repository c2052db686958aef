/*
 * Password recovery record that holds only a string Id.
 */
namespace CloudPublish.Model
{
    /// <summary>
    /// 找回密码记录
    /// </summary>
    public class RecoverPwdRecord
    {
        public string Id { get; set; }
    }
}
