namespace eScaleServices.DataBase
{
    /// <summary>
    /// 商品的多条码（表 BMZX_DTMB）
    /// </summary>
    public class BMZX_DTMB
    {
        public string SPBM { get; set; }
        public string TM { get; set; }
    }
}
