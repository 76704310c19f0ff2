namespace eScaleServices.Models
{
    /// <summary>
    /// 类别模型
    /// </summary>
    public class ClaInfoDto
    {
        ///<summary>
        ///归属类别
        ///</summary>
        public string parentLbbm { get; set; } = string.Empty;


        ///<summary>
        ///类别编码
        ///</summary>
        public string lbbm { get; set; } = string.Empty;


        ///<summary>
        ///类别
        ///</summary>
        public string lbmc { get; set; } = string.Empty;


        /// <summary>
        /// 子级数量 1：拥有子级 0：没有子级
        /// </summary>
        public int subsetNumber { get; set; }

    }
}
