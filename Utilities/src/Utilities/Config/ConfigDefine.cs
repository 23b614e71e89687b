namespace Utilities.Config
{

    /// <summary>
    /// 主配置文件里对应节点的Key（存放配置文件的根目录下）
    /// </summary>
    public enum SRootKey
    {
        /// <summary>
        /// Values count from 0 in declaration order. Inserting a member shifts every later value.
        /// </summary>
        SavePath,                     // 视频存放路径
        IsStartup,                    // 是否开机自启动
        IsMiniMize,                   // 脚本启动时, 是否最小化到任务栏
        VideoFormat,                  // 默认视频的保存格式
        AudioFromat,                  // 默认音频的保存格式
        Screenshot,                   // 默认截图的保存格式

        IsShowCountdown,              // 是否显示倒计时
        IsShowRecPanel,               // 是否显示录制器面板
        IsRemoveRecPanel,             // 打开视频文件后是否立即删除视频录制器面板
        IsHideTaskBar,                // 是否隐藏任务栏
        IsHideDesktop,                // 是否隐藏桌面上所有图标
        Wartermark,                   // 水印
        IsShowMousePointer,           // 是否显示鼠标指针
        Recording,
        ModuleName,                   // 模块名称
        ConfirmWindow                 // 确认窗口
    }

    /// <summary>
    /// 主配置文件里对应节点SonNode节点里的Key
    /// </summary>
    public enum SSecondNodeKey
    {
        /// <summary>
        /// Values count from 0 in declaration order. Inserting a member shifts every later value.
        /// </summary>
        V_OutputFmt,               // 输出视频格式
        V_OutputQuality,           // 视频质量
        V_FrameRate,               // 帧率
        A_OutputFmt,               // 输出音频格式
        A_SampleRate,              // 输出音频采样速率
        A_Channels,                // 音频输入通道

        IsSetWatermark,            // 是否设置水印                
        WatermarkContent,          // 水印内容

        RWindowName,               // 需要被录制的窗口名称
        CW_SpaceWarning,           // 空间不足警告
        CW_HotKey,                 // 录制快捷键提示
        CW_NoDeviceSelected        // 未选择录制设备
    }


    /// <summary>
    /// 录制的文件类型
    /// </summary>
    public enum MediaFileType
    {
        /// <summary>
        /// All is 0, so it is the value of an unset MediaFileType.
        /// </summary>
        All,
        Video, // 视频文件
        Audio, // 音频文件
        Screenshot, // 截图文件
    }

}
