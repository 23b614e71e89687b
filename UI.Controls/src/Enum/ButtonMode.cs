namespace UI.Controls.Enum
{
    /// <summary>
    /// 按钮类型
    /// </summary>
    public enum ButtonMode
    {
        /// <summary>
        /// 只显示图片,button Content 自动切换为Image
        /// </summary>
        Image,
        /// <summary>
        /// 只显示文本，button Content自动转换为Str
        /// </summary>
        Text,
        /// <summary>
        /// 显示内容项
        /// </summary>
        Content,
        /// <summary>
        /// 显示图片和文字
        /// button Content自动转换为Str， IImageSource 自动赋值 左右下上（看情况）
        /// </summary>
        ImageText,

        /// <summary>
        /// button Content自动转换位Image, ContentPresenter 自动赋值 右左下上（看情况）
        /// </summary>
        ImageContent
    }
}
