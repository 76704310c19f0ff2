using System;

namespace eScaleServices.Models
{
    /// <summary>
    /// Log upload body: device log lines plus the goods lines they refer to; details may be empty.
    /// </summary>
    public class PluLogMainDto
    {

        /// <summary>
        /// 设备下发日志信息数据集
        /// </summary>
        public PluLogDto[] devList { get; set; }

        /// <summary>
        /// 日志下发信息数据集
        /// </summary>
        public PluLogDetailsDto[] details { get; set; }
    }


    /// <summary>
    /// 下发日志Dto
    /// </summary>
    public class PluLogDto
    {

        /// <summary>
        /// 消息ID
        /// </summary>
        public int LineNumber { get; set; }

        /// <summary>
        /// 用户信息
        /// </summary>
        public string app_id { get; set; } = Session.App_Id;

        /// <summary>
        /// 用户编号
        /// </summary>
        public string user_id { get; set; } = Session.UserInfo.user_id;

        /// <summary>
        /// 日志类型 0:下发 1:追加 2:运维
        /// </summary>
        public string log_type { get; set; } = "0";

        /// <summary>
        /// 消息类型
        /// </summary>
        public MessageType message_type { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime? mdtime { get; set; }

        /// <summary>
        /// 消息唯一标识
        /// </summary>
        public string guid { get; set; }
        /// <summary>
        /// 执行时间
        /// </summary>
        public long execution_time { get; set; }
        /// <summary>
        /// 来源
        /// </summary>
        public string oper_source { get; set; }
        /// <summary>
        /// 档口编号
        /// </summary>
        public string cwbm { get; set; }

        /// <summary>
        /// 从1开始的下发编号
        /// </summary>
        public int xh { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public Status status { get; set; }
        /// <summary>
        /// 设备唯一标识
        /// </summary>
        public int dev_id { get; set; }
        /// <summary>
        /// 设备名称
        /// </summary>
        public string dev_name { get; set; }
        /// <summary>
        /// 下发的类别
        /// </summary>
        public string lbbm { get; set; }
        /// <summary>
        /// 下发地址
        /// </summary>
        public string address { get; set; }
    }
}
