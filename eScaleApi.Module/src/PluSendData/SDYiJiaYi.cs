using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace eScaleApi.Module.PluSendData
{
    /// <summary>
    /// Registers this class for the "壹佳一" scale type under both the name and the code "0013".
    /// </summary>
    [ScaleType("壹佳一", new[] { "壹佳一", "0013" })]
    public class SDYiJiaYi : BaseScale
    {
        #region 初始化
        // Relative path, so the native SDK is resolved from the process search path, usually the
        // application folder.
        const string LibraryName = @"ScaleModule\SDYiJiaYi\SyncSDK.dll";
        public SDYiJiaYi(DevParConfig devParConfig, List<SendGoods> sendGoods, List<ScaleDevice> scaleDevices) : base(devParConfig, sendGoods, scaleDevices)
        {

        }
        #endregion

        #region SDK
        /// <summary>
        /// 等待 SDKExecuteTask 启动任务中 pTask 的任务完成
        /// </summary>
        /// <param name="TaskHandle">任务ID</param>
        [System.Runtime.InteropServices.DllImport(LibraryName, EntryPoint = "SDK_WaitForTask")]
        public static extern void SDK_WaitForTask(IntPtr TaskHandle);

        /// <summary>
        ///  数据传输进度函数
        /// </summary>
        /// <param name="nErrorCode">进度状态</param>
        /// <param name="Index">当前进度值</param>
        /// <param name="Total">总进度</param>
        /// <param name="lpUserData">自定义回调参数指针</param>
        [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
        public delegate void TASSDKOnProgressEvent(uint nErrorCode, uint Index, uint Total, IntPtr lpUserData);

        /// <summary>
        /// 电子秤状态
        /// </summary>
        public struct TASSDKDeviceInfo
        {
            /// <summary>
            /// 设备IP地址
            /// </summary>
            public uint Addr;
            public uint Port;
            public uint ProtocolType;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] DeviceNo;
            public uint Version;
            public byte LanguageID;
            public byte KeyID;
            public ushort PLUStorage;
            public ushort Note1Storage;
            public ushort Note2Storage;
            public ushort Note3Storage;
            public ushort Note4Storage;
            public byte BoardType;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] PrintEnableDate;
            public double PrinterKm;
            public uint PrinterPaperCount;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 192)]
            public byte[] Reserve;
        }
        // These codes are the nErrorCode values the progress callback in WriteDevice switches on.
        // Any other code falls into its default branch and marks the scale as failed.
        public const int SDK_Err_Success = 0;   //执行成功
        public const int SDK_Err_Progress = 1;   //执行中
        public const int SDK_Err_Terminate = 2;   //已终止
        public const int SDK_Err_CannotOpenInputFile = 258;   //无法程序所在路径内，读取名为 SendPLUData.txt 的发送文件
        public const int SDK_Err_CannotConnect = 264;   //无法连接到电子秤，请检查电子秤与计算机网络
        /// <summary>
        /// 获取电子秤状态
        /// </summary>
        /// <param name="Addr">IP的值,例如: 192.168.0.1 的IP值为 (192 << 24) or (168 << 16) or (0 << 8) or 1</param>
        /// <param name="DeviceInfo">设备状态</param>
        /// <returns>true 成功， false 失败</returns>
        [System.Runtime.InteropServices.DllImport(LibraryName, EntryPoint = "SDK_GetDevicesInfo", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern bool SDK_GetDevicesInfo(uint Addr, ref TASSDKDeviceInfo DeviceInfo);
        /// <summary>
        /// 初始化SDK
        /// </summary>
        [System.Runtime.InteropServices.DllImport(LibraryName, EntryPoint = "SDK_Initialize")]
        public static extern bool SDK_Initialize(System.Reflection.Pointer Adjuct = null);

        /// <summary>
        /// 关闭SDK
        /// </summary>
        [System.Runtime.InteropServices.DllImport(LibraryName, EntryPoint = "SDK_Finalize")]
        public static extern void SDK_Finalize();

        // Values for the ProcType argument of SDK_ExecTaskA.
        public const int Sync_Action_DownLoad = 0;   //电子秤->电脑
        public const int Sync_Action_UpLoad = 1;    //电脑->电子秤
        public const int Sync_Action_Delete = 2;    //删除
        public const int Sync_DataType_PLU = 0;    //商品资料

        /// <summary>
        /// 执行任务，单机模式有效。
        ///      
        /// 使用说明
        ///  1 、 LoadPLUFromFile， 将 PLU.txt 或 PLU.csv 的资料下传至电子秤 PLU
        ///      文件格式参见样本
        ///      
        ///  2 、 LoadPLUFromETH
        /// </summary>
        /// <param name="Addr">IP的值,例如: 192.168.0.1 的IP值为 (192 << 24) or (168 << 16) or (0 << 8) or 1</param>
        /// <param name="ProcType">0 表示从电子秤下载资料，1 表示把资料上传到电子秤，2表示删除电子秤资料</param>
        /// <param name="DataType">0 表示商品资料</param>
        /// <param name="FileName">会查找当前程序路径内，名为 SendPLUData.txt 的发送文件，具体格式，参考样本</param>
        /// <param name="OnProgress">当SDKExecuteTask函数正在处理且参数的OnProgress参数回调函数不为空时， SDKExecuteTask函数会在处理过程中不断调用此回调函数来通知处理的进度。</param>
        /// <param name="lpUserData">此参数用户在回调函数中获取传入的参数。</param>
        [System.Runtime.InteropServices.DllImport(LibraryName, EntryPoint = "SDK_ExecTaskA")]
        public static extern IntPtr SDK_ExecTaskA(uint Addr, uint ProcType, uint DataType, string FileName, TASSDKOnProgressEvent OnProgress, IntPtr lpUserData);
        #endregion

        #region 下发进度

        // Set by CreateTaskFile and read by WriteDevice and QueryStatus, so WriteGoods must run
        // before either of them.
        string GoodsInputPath;

        #endregion


        #region 以下都是io操作的文件

        // Polls once a second until no scale is still InProgress. Only the progress callback moves
        // a scale out of InProgress, so the loop runs until every task has reported success or an
        // error.
        public override void QueryStatus()
        {
            while (true)
            {
                var devices = ScaleDevices.Where(item => item.Status.Status == ScaleDevice.SendStatus.InProgress).ToArray();
                if (devices.Length == 0)
                {
                    break;
                }
                System.Threading.Thread.Sleep(1000);
            }
            // The SDK reads the data file while tasks run, so it is deleted only after every scale
            // has left InProgress.
            if (File.Exists(GoodsInputPath)) File.Delete(GoodsInputPath);
        }
        // Scales are handled one after another, because SDK_WaitForTask blocks until each task
        // finishes.
        protected override void WriteDevice()
        {
            foreach (var dev in ScaleDevices)
            {
                uint SetIP = MakeHostToDWord(dev.Address);
                var DeviceInfo = new TASSDKDeviceInfo();
                // The device query doubles as a reachability check. If it fails, no task is
                // started and the scale is marked failed straight away.
                if (SDK_GetDevicesInfo(SetIP, ref DeviceInfo))
                {
                    // The callback captures this scale's dev, so each scale's progress is written
                    // to its own status object.
                    TASSDKOnProgressEvent onProgress = (nErrorCode, Index, Total, lpUserData) =>
                    {
                        switch (nErrorCode)
                        {
                            case SDK_Err_Success:   //执行成功
                                // On success, progress is set to the total so the scale shows as
                                // complete even if the last progress report was lower.
                                dev.Status.Progress = Total;
                                dev.Status.Status = ScaleDevice.SendStatus.Success;
                                dev.Status.Message = "成功";
                                break;
                            case SDK_Err_Progress:   //执行中
                                dev.Status.Progress = Index;
                                dev.Status.Message = "成功";
                                break;
                            case SDK_Err_Terminate:   //已终止
                                dev.Status.Message = "下发停止";
                                dev.Status.Status = ScaleDevice.SendStatus.Fail;
                                break;
                            case SDK_Err_CannotOpenInputFile:   //无法程序所在路径内，读取名为 SendPLUData.txt 的发送文件
                                dev.Status.Message = "文件存在问题";
                                dev.Status.Status = ScaleDevice.SendStatus.Fail;
                                break;
                            case SDK_Err_CannotConnect:   //无法连接到电子秤，请检查电子秤与计算机网络
                                dev.Status.Message = "无法连接";
                                dev.Status.Status = ScaleDevice.SendStatus.Fail;
                                break;
                            default:
                                dev.Status.Message = $"{nErrorCode}执行错误";
                                dev.Status.Status = ScaleDevice.SendStatus.Fail;
                                break;
                        }
                    };
                    // Uses the address returned by the device query rather than SetIP, and the
                    // file path written by CreateTaskFile, sent from the PC to the scale.
                    SDK_WaitForTask(SDK_ExecTaskA(DeviceInfo.Addr, Sync_Action_UpLoad, Sync_DataType_PLU, GoodsInputPath, onProgress, IntPtr.Zero));
                    // Keeps the delegate reachable until the task ends, since native code may still
                    // call it.
                    GC.KeepAlive(onProgress);
                }
                else
                {
                    dev.Status.Message = "电子秤连接错误";
                    dev.Status.Status = ScaleDevice.SendStatus.Fail;
                }
            }
        }
        protected override void WriteGoods()
        {
            #region 声明数据
            // Convert.ToInt32(g.plu) throws if a plu is not numeric. The vendor field notes limit
            // LFCode to 1-1000 and ItemCode to 6 characters.
            var list = this.SendGoods.Select(g => new MYiJiaYiSendData
            {
                LFCode = Convert.ToInt32(g.plu),
                ItemCode = g.plu,
                Department = 1,
                Name1 = g.spmc,
                Name2 = "",
                Name3 = "",
                Label1 = 1,
                Label2 = 0,
                BarcodeType1 = 100,
                BarcodeType2 = 100,
                UnitPrice = Convert.ToDecimal(g.PushPrice),
                WeightUnit = g.sxjjfs == PricingMethodType.Weighing ? 0 : 8,
                TareWeight = 0,
                ProducedDateTime = DateTime.Now.ToString("yyyy-MM-dd"),
                PackageDate = 0,
                PackageTime = 0,
                ValidDays = (int)Math.Round(g.bzqts.GetValueOrDefault()),
                FreshDays = 0,
                ValidDateCountF = 0,
                ProducedDateF = 0,
                FreshDateF = 0,
                PackageDateF = 0,
                ValidDateF = 0,
                DiscountFlag = 0,
                DiscountStartDateTime = "2020-1-1",
                DiscountEndDateTime = "2020-1-2",
                DiscountUnitPrice = Convert.ToDecimal(g.PushPrice)
            }).ToList();
            #endregion

            #region 创建Task文件
            CreateTaskFile(list);
            #endregion
        }

        // Writes a tab-separated file: a header row of property names, then one row per item.
        private void CreateTaskFile(List<MYiJiaYiSendData> list)
        {
            // The task id in the file name keeps two calls within the same second apart.
            GoodsInputPath = $"{GetInputFilePath()}\\{DateTime.Now.ToString("yyyyMMddHHmmss")}_{_taskId}.txt";
            // Reads list[0], so the list must not be empty.
            Type t = list[0].GetType();
            System.Reflection.PropertyInfo[] tPropertys = t.GetProperties();
            //获取标头
            string str = "";
            // The header and the rows both come from GetProperties on the same type, so their
            // column order always matches.
            foreach (var item in tPropertys) str += (item.Name + "\t");
            str += "\r\n";
            for (var i = 0; i < list.Count; i++)
            {
                Type type = list[i].GetType();
                foreach (var item in type.GetProperties())
                {
                    // A null property value becomes an empty cell, and the tab is still written.
                    str += (item.GetValue(list[i], null)?.ToString() + "\t");
                }
                // No line break is added after the last row.
                if (i != list.Count - 1) str += "\r\n";
            }
            // Encoded with the system ANSI code page, which the native SDK reads for the Chinese
            // names.
            byte[] bytes = Encoding.Default.GetBytes(str);
            Stream stream = new FileStream(GoodsInputPath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();
        }

        /// <summary>
        /// 将IP地址转换为数值, 格式错误时返回已累计的值
        /// </summary>
        private static uint MakeHostToDWord(string sHost)
        {
            // Returns 0 when the text does not have four parts. An octet above 255 returns only
            // the octets added so far. Convert.ToUInt32 throws on a non-numeric part.
            uint result = 0;
            var parts = sHost.Split('.');
            if (parts.Length != 4) return result;
            for (var i = 0; i < parts.Length; i++)
            {
                var part = Convert.ToUInt32(parts[i]);
                if (part > 255) return result;
                result += part << (3 - i) * 8;
            }
            return result;
        }

        // Property declaration order sets the column order of the data file, so reordering or
        // adding properties changes the file layout.
        public class MYiJiaYiSendData
        {
            /// <summary>
            /// LFCode	数字	
            /// 数值 1-1000
            /// 商品编码，需要唯一
            /// </summary>
            public int LFCode { get; set; }

            /// <summary>
            /// ItemCode	字符串 (限6个字符)	
            /// 字母，数字
            /// 商品编码，需要唯一
            /// </summary>
            public string ItemCode { get; set; }
            /// <summary>
            /// Department 数字	
            /// 数值 1-99
            /// 部门
            /// </summary>
            public int Department { get; set; }
            /// <summary>
            /// Name1	字符串 (限16个字)	
            /// 字母 数字 汉字 符号
            /// 商品名称信息1
            ///NOTE：秤显支持4行文字（原料产地、商品名称、价格、日期），
            ///SDK程序下发文件Name1、Name2、Name3为标签打印功能自定义内容打印信息，且与秤内置保质期无对应关系，
            ///需要以秤上传的GoodsList信息与秤LAN上的Plu文件进行商品唯一编码数据关联，通过PLU方式来进行保质期验证
            /// </summary>
            public string Name1 { get; set; }

            /// <summary>
            /// Name2	字符串 (限16个字)	
            /// 字母 数字 汉字 符号
            /// 商品名称信息2
            /// </summary>
            public string Name2 { get; set; }
            /// <summary>
            /// Name3	字符串 (限16个字)	
            /// 字母 数字 汉字 符号
            /// 商品名称信息3
            /// </summary>
            public string Name3 { get; set; }
            /// <summary>
            /// Label1	数字	
            /// 数值 1-20
            /// 标签格式1
            /// </summary>
            public int Label1 { get; set; }
            /// <summary>
            /// Label2	数字	
            /// 数值 1-20
            /// 标签格式2
            /// </summary>
            public int Label2 { get; set; }
            /// <summary>
            /// BarcodeType1	数字	
            /// 数值 1-100
            /// 标签2的条码格式1
            /// </summary>
            public int BarcodeType1 { get; set; }
            /// <summary>
            /// BarcodeType2	数字	
            /// 数值 1-100
            /// 标签2的条码格式2
            /// </summary>
            public int BarcodeType2 { get; set; }
            /// <summary>
            /// UnitPrice	数字	
            /// 单价
            /// NOTE: 含小数点的单位价格 “3.5” , 秤内存储展示小数点的位数跟随秤内小数点尾数设定，无法按照模块下发为0.00
            /// </summary>
            public decimal UnitPrice { get; set; }
            /// <summary>
            /// WeightUnit	数字	
            /// 0 公斤 8 件计数， 秤内置单位选项无法修改
            /// 重量单位
            /// </summary>
            public int WeightUnit { get; set; }
            /// <summary>
            /// TareWeight	数字	
            /// PLU皮重， 秤内部无对应PLU皮重功能不做下发
            /// 皮重
            /// </summary>
            public int TareWeight { get; set; }
            /// <summary>
            /// ProducedDateTime	日期(yyyy-mm-dd) 
            /// 生产日期
            /// NOTE: 打印秤端主机日期，PCSDK无法读取，建议下发“PackDate”,PackDate亦为打印日期，但下发设定打印格式统一
            /// </summary>
            public string ProducedDateTime { get; set; }
            /// <summary>
            /// PackageDate	数字	
            /// 数值 0 – 999
            /// 包装日期
            /// </summary>
            public int PackageDate { get; set; }
            /// <summary>
            /// PackageTime	数字	
            /// 时长：小时数
            /// 包装时间
            /// </summary>
            public int PackageTime { get; set; }
            /// <summary>
            /// ValidDays	数字	
            /// 数值 0 – 999
            /// 有效日期
            /// NOTE: 只有时间天数下发, 时分秒无效, 为了达到有效期的精度需要做逻辑控制， 举例：有效期下发天数5/days，秤收到后计为有效期范围23:59:59，则PCSDK需做手动进位处理
            /// </summary>
            public int ValidDays { get; set; }
            /// 废弃数据
            public int FreshDays { get; set; }
            /// 废弃数据
            public int ValidDateCountF { get; set; }
            /// 废弃数据
            public int ProducedDateF { get; set; }
            /// 废弃数据
            public int PackageDateF { get; set; }
            /// 废弃数据
            public int ValidDateF { get; set; }
            /// 废弃数据
            public int FreshDateF { get; set; }
            /// 废弃数据
            public int DiscountFlag { get; set; }
            /// <summary>
            /// DiscountUnitPrice	数字	
            /// 优惠价格
            /// NOTE: 含小数点的单位价格 “3.5” , 秤内存储展示小数点的位数跟随秤内小数点尾数设定，无法按照模块下发为0.00
            /// </summary>
            public decimal DiscountUnitPrice { get; set; }
            /// 废弃数据
            public string DiscountStartDateTime { get; set; }
            /// 废弃数据
            public string DiscountEndDateTime { get; set; }
        }
        #endregion
    }
}
