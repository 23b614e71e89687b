/*
 * Values 0 to 6 run consecutively and Emoji is 15; casting 7 to 14 yields unnamed values.
 */
namespace Project.DB.WhatsApp.Model
{
    /// <summary>
    /// 消息类型枚举
    /// 1. 消息类型枚举一定要注释
    /// 2. 录音、文件由自己判断
    /// 3. 截图在图片
    /// </summary>
    public enum MessageTypeEnum
    {
        Text = 0,
        Image = 1,
        Video = 2,
        Recording = 3,
        Contact = 4,
        ShareLocation = 5,
        File = 6,
        Emoji = 15,
    }
}
