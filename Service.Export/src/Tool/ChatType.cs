namespace Service.Export.Tool
{
    /// <summary>
    /// Where a chat entry is placed in the rendered window.
    /// </summary>
    public enum ChatType
    {
        /// <summary>
        /// 聊天窗口左侧
        /// </summary>
        LEFT = 0,

        /// <summary>
        /// 聊天窗口右侧
        /// </summary>
        RIGHT = 1,

        /// <summary>
        /// 聊天窗口中部
        /// </summary>
        CENTER = 2
    }
}
