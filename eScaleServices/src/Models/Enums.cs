namespace eScaleServices.Models
{
    /// <summary>
    /// 日志消息类型
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// 自动传输
        /// </summary>
        AutoTransmission = 1,
    }

    /// <summary>
    /// 下发结果
    /// </summary>
    public enum Status
    {
        Success = 1,
        Fail = 2,
        Warn = 3,
    }

    /// <summary>
    /// 查询的日期状态
    /// </summary>
    public enum QueryDateStatusType
    {
    }
}
