namespace Service.Export.Model.SocailModel
{
    /// <summary>
    /// 聊天附件记录模型
    /// </summary>
    public class SocialAttachModel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public SocialAttachModel()
        {
        }
    }
}
