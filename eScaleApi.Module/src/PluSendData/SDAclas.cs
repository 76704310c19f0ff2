/*
 * Converts the goods list into a tab-separated PLU task file and sends that file to every
 * configured scale through the native SDK at LibraryName. WriteGoods maps each SendGoods entry to
 * an MAclasSendData row, and CreateTaskFile writes all rows to a timestamped file whose path it
 * keeps in GoodsInputPath. ExecuteTask then starts one background thread per ScaleDevice running
 * SendDev. SendDev looks up the device, starts a download task and updates the device's Status
 * from the SDK's progress callback. ExecuteTask returns only after no device's status is
 * InProgress or DownData, so GoodsInputPath must be set before it runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using eScaleApi.Module.Helper;

namespace eScaleApi.Module.PluSendData
{
    /// <summary>
    /// Scale driver built on the native SDK; all scales in one run are sent the same PLU file.
    /// </summary>
    [ScaleType("顶尖", new[] { "顶尖", "0010" })]
    public class SDAclas : BaseScale
    {
        #region Api
        /*Ass4Host SDK 用于开发支持Acalas系列条码秤产品
         *对于主机端,所有包含Int64定义的地方,在VC中要定义为 __int64 类型
        */

        //对应Ass4Host中的任务类型
        //下传任务
        private const int ASSDK_ProcType_Down = 0;

        //上传任务
        private const int ASSDK_ProcType_UP = 1;


        //对应Ass4Host中的数据类型
        private const int ASSDK_DataType_PLU = 0; //A4H_DataType_PLU = 0       秤的商品数据  
        /// <summary>
        /// 定义原始协议类型
        /// </summary>
        private const int ASSDK_ProtocolType_None = 0;



        /// <summary>
        /// 设备信息结构，对应 TASSDKDeviceInfo
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TASSDKDeviceInfo
        {
            /// <summary>
            /// Pack = 1 with sequential layout means these fields must match the native device-info
            /// structure byte for byte; adding, removing or reordering a field, or changing a type
            /// or a SizeConst, shifts every field after it.
            /// </summary>
            public uint ProtocolType;                            // 主机与秤之间的协议类型
            public uint Addr;                                    // 设备的IP地址,与Snr_Addr_Initialize中的Addr是一样的
            public uint Port;                                    // 设备的端口号
            /// <summary>
            /// ByValArray places exactly SizeConst bytes inline in the structure, so this array and
            /// the other fixed arrays set the structure's size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Name;		                            // 设备名称
            public uint ID;                                      // 机器ID
            public uint Version;                                 // SDK版本
            public byte Country;
            public byte DepartmentID;
            public byte KeyType;

            public UInt64 PrinterDot;                            // 打印点数
            public Int64 PrnStartDate;                           // 打印机启用日期

            public uint LabelPage;                               // 支持标签格式的个数，现在最多 10种
            public uint PrinterNo;                               // 打印数量计数器, 

            //后面是商品结构
            public ushort PLUStorage;		                    // 可以存储的PLU个数
            public ushort HotKeyCount;	                        // 单键个数

            public ushort NutritionStorage;	                    // 可以存储的营养成份个数,默认就是PLU个数
            public ushort DiscountStorage;	                    // 可以存储的折扣个数,默认是20

            public ushort Note1Storage;		                    // 可以存储的前置1文本个数
            public ushort Note2Storage;		                    // 可以存储的前置2文本个数
            public ushort Note3Storage;		                    // 可以存储的前置3文本个数
            public ushort Note4Storage;		                    // 可以存储的前置4文本个数

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] FirmwareVersion;                      // 固件版本
            public byte DefaultProtocol;                        // 电子秤生产厂家默认的协议类型
            public byte LFCodeLen;                              // LFN的长度
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] DeviceId;                             // 机器号 , 
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] StockId;                              // 柜台号 4字节

            /// <summary>
            /// Reserved bytes at the end of the structure; the length must stay 155 for the managed
            /// size to match the native one.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 155)]
            public byte[] Adjunct;		                        // 附加字段,为了兼容以后加入其它内容而单独定义的
        }


        /// <summary>
        /// 进度回调，对应TASSDKOnProgressEvent
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
        public delegate void TASSDKOnProgressEvent(uint nErrorCode, uint Index, uint Total, IntPtr lpUserData);

        #region Dll imports

        /// <summary>
        /// 初始化SDK
        /// </summary>
        /// <param name="Adjuct"></param>
        /// <returns></returns>
        [DllImport(LibraryName)]
        public static extern bool AclasSDK_Initialize(System.Reflection.Pointer Adjuct = null);

        /// <summary>
        /// 释放资源
        /// </summary>
        [DllImport(LibraryName)]
        public static extern void AclasSDK_Finalize();

        /// <summary>
        /// 发送task文件
        /// </summary>
        /// <param name="Addr"></param>
        /// <param name="Port"></param>
        /// <param name="ProtocolType"></param>
        /// <param name="ProcType"></param>
        /// <param name="DataType"></param>
        /// <param name="FileName">task文件的地址</param>
        /// <param name="OnProgress">回调方法</param>
        /// <param name="lpUserData"></param>
        /// <returns></returns>
        [DllImport(LibraryName)]
        public static extern IntPtr AclasSDK_ExecTaskA(
            UInt32 Addr,
            UInt32 Port,
            UInt32 ProtocolType,
            UInt32 ProcType,
            UInt32 DataType,
            string FileName,
            TASSDKOnProgressEvent OnProgress,
            IntPtr lpUserData);

        /// <summary>
        /// 根据Task文件内容连接电子秤
        /// </summary>
        /// <param name="Addr">上下文传过来的IP地址</param>
        /// <param name="Port"></param>
        /// <param name="ProtocolType"></param>
        /// <param name="DeviceInfo"></param>
        /// <returns></returns>
        [DllImport(LibraryName, CharSet = CharSet.Ansi)]
        public static extern bool AclasSDK_GetDevicesInfo(
            UInt32 Addr,
            UInt32 Port,
            UInt32 ProtocolType,
            ref TASSDKDeviceInfo DeviceInfo);

        /// <summary>
        /// 等待任务结束
        /// </summary>
        /// <param name="TaskHandle"></param>
        [DllImport(LibraryName)]
        public static extern void AclasSDK_WaitForTask(
            IntPtr TaskHandle);


        #endregion

        private const string LibraryName = "ScaleModule\\SDAclas\\AclasSDK.dll";

        // Full path of the task file written by CreateTaskFile; it stays null until WriteGoods has
        // run, and every SendDev thread reads this same path.
        private String GoodsInputPath;

        public SDAclas(DevParConfig devParConfig, List<SendGoods> sendGoods, List<ScaleDevice> scaleDevices) : base(devParConfig, sendGoods, scaleDevices)
        {

        }

        // Sends the one PLU file to every scale in parallel and blocks until no scale is InProgress
        // or DownData.
        public override void ExecuteTask()
        {
            base.ExecuteTask();

            // GoodsInputPath is only assigned in CreateTaskFile, so an empty value means no PLU
            // file was produced before sending.
            if (string.IsNullOrEmpty(GoodsInputPath))
            {
                throw new Exception(@"PLU文件未生成");
            }

            //循环秤列表，发送数据，全部完成后才退出
            List<Thread> threads = new List<Thread>();
            // One thread per scale, so slow or unreachable scales don't hold up the others; each
            // lambda gets its own item because foreach declares a fresh variable per iteration.
            foreach (ScaleDevice item in ScaleDevices)
            {
                Thread thread = new Thread(() => SendDev(item));
                // Background threads don't keep the process alive if it exits while a transfer is
                // still blocked in AclasSDK_WaitForTask.
                thread.IsBackground = true;
                thread.Start();
                threads.Add(thread);
            }

            // Busy-waits on status, not on Join; if a scale's status never leaves InProgress or
            // DownData this loop never ends.
            while (true)
            {
                if (ScaleDevices.All(row => row.Status.Status != ScaleDevice.SendStatus.InProgress && row.Status.Status != ScaleDevice.SendStatus.DownData))
                    break;
                Thread.Sleep(1);
            }

            // Set only after the wait loop, so IsExecutionCompleted turns true only once no scale
            // is InProgress or DownData.
            IsExecutionCompleted = true;
        }

        // Left empty: per-scale status is written directly by SendDev and its progress callback.
        public override void QueryStatus()
        {

        }

        // Left empty: ExecuteTask uses the scale list as it is, with no device file to write.
        protected override void WriteDevice()
        {

        }

        protected override void WriteGoods()
        {
            //转换数据格式
            List<MAclasSendData> maclasSendDatas = new List<MAclasSendData>();
            // One row per SendGoods entry in list order; TraceabilityID below takes the 1-based
            // position.
            for (int i = 0; i < SendGoods.Count; i++)
            {
                int tag1 = 1;//自动速准包 0是单键速准包
                int tag2 = 0;
                int tag3 = 4;//2000不支持按数量计价
                int tag4 = 8;//单件是否计重 使用2000/4000系统
                int tag5 = 16;//保质日期
                int tag6 = 0;//重量打包
                int tag7 = 0;//数量打包
                int tag8 = 0;//独立单品
                // The tags are distinct powers of two, so their sum is a bit mask: 1 + 4 + 8 + 16
                // = 29.
                int mask = tag1 + tag2 + tag3 + tag4 + tag5 + tag6 + tag7 + tag8;
                // Flag1 carries the mask as a binary string, so 29 becomes "11101".
                string binaryValue = Convert.ToString(mask, 2);
                // Unit "4" is used for weighed goods and "10" for per-piece goods. The price is
                // formatted with two decimals, so 5.5 becomes "5.50". A null bzqts leaves both
                // date fields null, which CreateTaskFile writes as empty cells. All other fields
                // are fixed defaults apart from the PLU and name.
                MAclasSendData maclasSendData = new MAclasSendData()
                {
                    ID = SendGoods[i].plu,
                    ItemCode = SendGoods[i].plu,
                    DepartmentID = "01",
                    GroupID = "1",
                    Name1 = SendGoods[i].spmc,
                    Name2 = "",
                    Name3 = "",
                    Price = SendGoods[i].PushPrice.ToString("F2"),
                    UnitID = SendGoods[i].sxjjfs == PricingMethodType.Weighing ? "4" : "10",//10为按件
                    BarcodeType1 = "2",
                    Label1ID = "1",
                    Label2ID = "0",
                    FreshnessDate = SendGoods[i].bzqts?.ToString(),
                    ValidDate = SendGoods[i].bzqts?.ToString(),
                    PackageType = "0",
                    PackageWeight = "0",
                    PackagePrice = "0",
                    PackageRange = "0",
                    PackageDays = "0",
                    PackageHours = "0",
                    DiscountID = "0",
                    DiscountRate = "0",
                    TareID = "0",
                    TareValue = "0",
                    LimitPrice = "0",
                    Flag1 = binaryValue,
                    Flag2 = "0",
                    Flag3 = "0",
                    ProducedDateRule = "0",
                    FreshnessDateFrom = "0",
                    ValidDateFrom = "0",
                    PackageDateFrom = "0",
                    Text1ID = "0",
                    Text2ID = "0",
                    Text3ID = "0",
                    Text4ID = "0",
                    Text5ID = "0",
                    Text6ID = "0",
                    Text7ID = "0",
                    Text8ID = "0",
                    HalfDiscount = "0",
                    QuarterDiscount = "0",
                    SpeedCode = "0",
                    SalesCategory = "0",
                    Tax1 = "0",
                    Tax2 = "1",
                    Tax3 = "3",
                    Tax4 = "4",
                    IceID = "0",
                    ICEValue = "0",
                    OriginID = "0",
                    TraceabilityID = (i + 1).ToString()
                };
                maclasSendDatas.Add(maclasSendData);
            }
            // Writes the rows and sets GoodsInputPath; an empty SendGoods list fails there, when
            // the header is read from the first row.
            CreateTaskFile(maclasSendDatas);
        }


        public static uint MakeHostToDWord(string sHost)
        {
            uint value = 0;
            string[] hostArray = sHost.Split('.');
            if (hostArray.Length != 4) return value;
            for (int i = 0; i < hostArray.Length; i++)
            {
                // Convert.ToUInt32 throws on non-numeric or negative text; SendDev catches that
                // and marks the scale as failed.
                if (Convert.ToUInt32(hostArray[i]) >= 0 && Convert.ToUInt32(hostArray[i]) <= 255)
                {
                    // The shift is (3 - i) * 8 bits: 24 for the first octet, down to 0 for the
                    // last.
                    value +=
                   Convert.ToUInt32((Convert.ToUInt32(hostArray[i])) << (3 - i) * 8);
                }
                else return value;
            }
            return value;
        }

        // Runs on its own thread for one scale. It queries the device, starts a download of the
        // shared PLU file and blocks until the SDK finishes, recording results in item.Status. Any
        // exception is caught and turned into a Fail status instead of escaping the thread.
        protected void SendDev(ScaleDevice item)
        {
            try
            {
                //远程
                uint Addr = MakeHostToDWord(item.Address);
                TASSDKDeviceInfo DeviceInfo;

                DeviceInfo = new TASSDKDeviceInfo();
                // The lookup is made with port 0 and the raw protocol type; the task is then
                // started with the address, port and protocol that the SDK fills into DeviceInfo.
                if (AclasSDK_GetDevicesInfo(Addr, 0, ASSDK_ProtocolType_None, ref DeviceInfo))
                {
                    // The SDK calls this during the task: code 0 ends with Success, code 1 reports
                    // how many records are done, and code 2 or any other code ends with Fail.
                    TASSDKOnProgressEvent progressEvent = (nErrorCode, Index, Total, lpUserData) =>
                    {
                        switch (nErrorCode)
                        {
                            case 0: //代表成功
                                item.Status.Status = ScaleDevice.SendStatus.Success;
                                item.Status.Message = "成功";
                                break;
                            case 1://进度值
                                item.Status.Progress = Index;
                                // Each progress report raises OnProgress with this class name and
                                // this single device, so listeners see per-scale updates as they
                                // arrive.
                                OnProgress?.Invoke(GetType().Name, new[] { item });
                                break;
                            case 2:
                                item.Status.Status = ScaleDevice.SendStatus.Fail;
                                item.Status.Message = "执行停止";
                                break;
                            default:
                                item.Status.Status = ScaleDevice.SendStatus.Fail;
                                item.Status.Message = nErrorCode + "执行错误";
                                break;
                        }
                    };
                    IntPtr TaskHandle = AclasSDK_ExecTaskA(DeviceInfo.Addr, DeviceInfo.Port,
                        DeviceInfo.ProtocolType, ASSDK_ProcType_Down, ASSDK_DataType_PLU, GoodsInputPath, progressEvent, IntPtr.Zero);
                    // Blocks this thread until the task ends; by then the callback has set a final
                    // status if the SDK reported one.
                    AclasSDK_WaitForTask(TaskHandle);
                    // The native side holds a function pointer to the delegate; keeping the
                    // delegate reachable until after the wait stops the garbage collector from
                    // freeing it while callbacks may still arrive.
                    GC.KeepAlive(progressEvent);
                }
                else
                {
                    // The device lookup failed, so the scale is marked failed and no task is
                    // started.
                    item.Status.Status = ScaleDevice.SendStatus.Fail;
                    item.Status.Message = "电子秤连接错误";
                }
            }
            catch (Exception ex)
            {
                item.Status.Status = ScaleDevice.SendStatus.Fail;
                item.Status.Message = ex.Message;
            }
        }


        /// <summary>
        /// 生成Task文件
        /// </summary>
        /// <param name="list">转换过的数据</param>
        private void CreateTaskFile(List<MAclasSendData> list)
        {
            //创建文件，写入文件头

            //任务ID使同一秒内的多个发送（如多个门店同时下发）各用各的文件
            GoodsInputPath = GetInputFilePath() + "\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + _taskId + ".txt";

            // Header names come from the first row's properties, so an empty list throws here
            // before the file is created. The rows below read properties of the same type, so
            // their cells line up with the header.
            Type heardertype = list[0].GetType();
            PropertyInfo[] herderinfo = heardertype.GetProperties();

            string createFile = "";
            foreach (var a in herderinfo)
            {
                // Every header name, the last one included, is followed by a tab.
                createFile += a.Name + "\t";
            }
            createFile += "\r\n";

            //写入商品数据

            for (int i = 0; i < list.Count; i++)
            {
                Type type = list[i].GetType();
                foreach (var item in type.GetProperties())
                {
                    // A null property value concatenates as an empty string, so unset fields still
                    // take up their tab-separated cell.
                    createFile += item.GetValue(list[i], null) + "\t";

                }

                // Rows are separated by CRLF, with none after the last row.
                if (i != list.Count - 1)
                    createFile += "\r\n";
            }

            //写文件
            byte[] data = Encoding.Default.GetBytes(createFile);
            // Create truncates a file left under the same name.
            Stream stream = new FileStream(GoodsInputPath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            stream.Write(data, 0, data.Length);
            stream.Close();
        }



        #endregion

        #region ClassDiy

        // One task-file row. The property names form the header line and their order forms the
        // column order, so renaming or reordering a property changes the file the SDK reads.
        private class MAclasSendData
        {
            public string ID { get; set; }

            public string ItemCode { get; set; }

            public string DepartmentID { get; set; }

            public String GroupID { get; set; }

            public string Name1 { get; set; }

            public string Name2 { get; set; }

            public string Name3 { get; set; }

            public string Price { get; set; }

            public string UnitID { get; set; }

            public string BarcodeType1 { get; set; }

            public string Label1ID { get; set; }

            public string Label2ID { get; set; }

            /// <summary>
            /// Never assigned in WriteGoods, so this column is always empty.
            /// </summary>
            public string ProducedDate { get; set; }

            public string FreshnessDate { get; set; }

            public string ValidDate { get; set; }

            public string PackageType { get; set; }

            public string PackageWeight { get; set; }

            public string PackagePrice { get; set; }

            public string PackageRange { get; set; }

            public string PackageDays { get; set; }

            public string PackageHours { get; set; }

            public string Text1ID { get; set; }

            public string Text2ID { get; set; }

            public string Text3ID { get; set; }

            public string Text4ID { get; set; }

            public string Text5ID { get; set; }

            public string Text6ID { get; set; }

            public string Text7ID { get; set; }

            public string Text8ID { get; set; }

            public string DiscountID { get; set; }

            public string DiscountRate { get; set; }

            public string HalfDiscount { get; set; }

            public string QuarterDiscount { get; set; }

            public string TareID { get; set; }

            public string TareValue { get; set; }

            public string IceID { get; set; }

            public string ICEValue { get; set; }

            public string OriginID { get; set; }

            /// <summary>
            /// Filled with the row's 1-based position in SendGoods.
            /// </summary>
            public string TraceabilityID { get; set; }

            public string LimitPrice { get; set; }

            public string Tax1 { get; set; }

            public string Tax2 { get; set; }

            public string Tax3 { get; set; }

            public string Tax4 { get; set; }

            /// <summary>
            /// Holds the binary-string mask built in WriteGoods.
            /// </summary>
            public string Flag1 { get; set; }

            public string Flag2 { get; set; }

            public string Flag3 { get; set; }

            public string ProducedDateRule { get; set; }

            public string FreshnessDateFrom { get; set; }

            public string ValidDateFrom { get; set; }

            public string PackageDateFrom { get; set; }

            public string SpeedCode { get; set; }

            public string SalesCategory { get; set; }
        }
        #endregion


    }
}
