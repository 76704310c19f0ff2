namespace eElectronicPriceTag.Module
{
    /// <summary>
    /// Numeric values are explicit.
    /// </summary>
    public enum SendStatus
    {
        InProgress =0,//进行中
        Success =1,//成功
        Fail=2,//失败
        DownData =3//下载数据
    }
}
