namespace BelviNia.TJIOS
{
    /// <summary>
    /// Local notification wrapper. Instance creates its own host object when none exists.
    /// </summary>
    public class LocalPush : MonoSingleton<LocalPush>
    {
        /// <summary>
        /// 注册本地推送
        /// </summary>
        /// <param name="notifyTime">间隔时间</param>
        /// <param name="message">内容</param>
        public void RegisterLocalNotification(int notifyTime, string message)
        {

        }

        /// <summary>
        /// 取消所有本地推送
        /// </summary>
        public void CancelLocalNotification()
        {

        }

    }
}
