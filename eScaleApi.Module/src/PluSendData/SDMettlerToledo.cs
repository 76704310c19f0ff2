/*
 * Sends goods records to network scales through a native task library that reads XML files from a
 * per-task Input folder, then polls that library until the task ends and copies its per-device
 * results onto ScaleDevices. WriteGoods must run before WriteDevice: it writes a goods data file
 * and a command file that names it, and WriteDevice throws unless ComdInputPath is set.
 * WriteDevice then writes DevicesList.xml, which names the command file. ExecuteTask writes
 * Task.xml, which names DevicesList.xml, starts the task through ExecuteTaskInFile and then calls
 * QueryStatus, which reports through OnProgress while polling and once more at the end. Every file
 * for one run shares the folder derived from _taskId.
 */
using eScaleApi.Module.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace eScaleApi.Module.PluSendData
{
    /// <summary>
    /// Two registrations map these names and codes onto this one class, both with ExecutionSequence
    /// 2; nothing in the class varies by which one matched.
    /// </summary>
    [ScaleType("托利多", new[] { "托利多", "0001", "0002", "0003", "0004", "0005", "0006", "0007", "0008", "0009" }, ExecutionSequence = 2)]
    [ScaleType("佰伦斯", new[] { "佰伦斯", "0022" }, ExecutionSequence = 2)]
    public class SDMettlerToledo : BaseScale
    {
        #region 初始化
        const string LibraryName = "ScaleModule\\SDMettlerToledo\\MTScaleAPI.dll";
        // Full path of the GUID-named goods data file, set by WriteGoods.
        protected string GoodsInputPath;
        // Full path of the command file; WriteGoods sets it and WriteDevice refuses to run while
        // it is null or empty.
        protected string ComdInputPath;
        // Only QueryStatus reads this: when it equals Description, a finished device gets a
        // preparing message instead of a final status. It starts as Goods and nothing here changes
        // it.
        protected SendType SendType = SendType.Goods;

        public SDMettlerToledo(DevParConfig devParConfig, List<SendGoods> sendGoods, List<ScaleDevice> scaleDevices)
            : base(devParConfig, sendGoods, scaleDevices)
        {

        }
        #endregion

        #region Cs直接调用C document
        // ExecuteTask passes the task id, the Task.xml path, the Output folder and true for
        // bSynch.
        [System.Runtime.InteropServices.DllImportAttribute(LibraryName, EntryPoint = "ExecuteTaskInFile", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern bool ExecuteTaskInFile(string szTaskID, string szInputFile, string szOutputFile, bool bSynch);

        // Returns a pointer to an ANSI XML string; the caller copies it with
        // Marshal.PtrToStringAnsi before passing the pointer to Free.
        [System.Runtime.InteropServices.DllImportAttribute(LibraryName, EntryPoint = "QueryTask", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern IntPtr QueryTask(string szInput);

        [System.Runtime.InteropServices.DllImportAttribute(LibraryName, EntryPoint = "Free", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void Free(IntPtr p);
        #endregion

        /// <summary>
        /// 存放待发送文件的文件夹,application\ScaleModule\SDMettlerToledo\Data\任务ID\Input
        /// </summary>
        protected string InputPath
        {
            // Each read rebuilds the path from _taskId and creates the folder if needed, so the
            // first access already yields an existing folder, and a different _taskId sends later
            // files to a new folder.
            get
            {
                var inputPath = Application.StartupPath + "\\ScaleModule\\SDMettlerToledo\\Data";
                // For task id 42 under C:\App this gives
                // C:\App\ScaleModule\SDMettlerToledo\Data\42\Input.
                var taskInputPath = $"{inputPath}\\{_taskId}\\Input";
                if (!Directory.Exists(taskInputPath))
                {
                    Directory.CreateDirectory(taskInputPath);
                }
                return taskInputPath;
            }
        }

        #region 执行任务


        public override void ExecuteTask()
        {
            base.ExecuteTask();
            var inputPath = Application.StartupPath + "\\ScaleModule\\SDMettlerToledo\\Data";
            // The Output folder sits beside Input under the same task folder and is created before
            // the library is given it.
            var outPath = $"{inputPath}\\{_taskId}\\Output";
            if (!Directory.Exists(outPath))
            {
                Directory.CreateDirectory(outPath);
            }
            // TaskID ties this task to the later QueryTask polls; DataFile names the
            // DevicesList.xml that WriteDevice writes into the same Input folder, and OutputFile
            // points at the folder made above.
            var tskStr = $@"<?xml version=""1.0"" encoding=""UTF-8""?>
                <MTTask>
                    <TaskID>{_taskId}</TaskID>
                    <TaskType>0</TaskType>
                    <TaskAction>123</TaskAction>
                    <DataFile>DevicesList.xml</DataFile>
                    <OutputFile>{outPath}</OutputFile>
                </MTTask>";
            // Reading InputPath also creates the Input folder if it does not exist yet.
            var tskPath = $"{InputPath}\\Task.xml";
            File.WriteAllText(tskPath, tskStr);
            var b = ExecuteTaskInFile(_taskId, tskPath, outPath, true);
            // QueryStatus blocks until the library reports Complete or Error, so the completion
            // flag below is set only after the device statuses are final.
            QueryStatus();
            IsExecutionCompleted = true;
        }

        #endregion

        #region 查询任务状态


        // Folders relative to the startup folder; the Data entry is the root under which InputPath
        // and ExecuteTask create per-task folders.
        public static string[] CleaningPluSendFolder = {
            "\\ScaleModule\\SDMettlerToledo\\Data",
            "\\ScaleModule\\SDMettlerToledo\\Log"
        };

        public override void QueryStatus()
        {
            // TaskType 98 with the same TaskID asks the library for the current state of the task
            // that ExecuteTask started.
            var queryStr = $"<MTTask><TaskID>{_taskId}</TaskID><TaskType>98</TaskType></MTTask>";
            TaskResult taskResult = null;
            // Polls with no pause between calls and leaves only on a TaskStatus of Complete or
            // Error.
            while (true)
            {
                var queryTask = QueryTask(queryStr);
                var resultXml = Marshal.PtrToStringAnsi(queryTask);
                taskResult = XmlHelper.Deserializer<TaskResult>(resultXml);
                // The pointer is freed only after PtrToStringAnsi has copied the text into a
                // managed string, so the deserialized result stays valid.
                Free(queryTask);
                // Together the two branches break on every Error, whatever the ReturnCode, as well
                // as on Complete.
                if (taskResult.TaskStatus == "Complete" || (taskResult.TaskStatus == "Error" && taskResult.ReturnCode != "UnexpectedStopError"))
                {
                    break;
                }
                else if (taskResult.TaskStatus == "Error" && taskResult.ReturnCode == "UnexpectedStopError")
                {
                    break;
                }
                else
                {
                    // While the task runs, each scale result is matched to a device by DeviceID,
                    // which WriteDevice filled from device.Id; results with unknown ids are
                    // skipped.
                    if (taskResult.ScaleResults != null)
                    {
                        foreach (var item in taskResult.ScaleResults.ScaleResult)
                        {
                            var dev = ScaleDevices.FirstOrDefault(d => d.Id == item.DeviceID);
                            if (dev == null) continue;
                            if (item.CommandResults != null)
                            {
                                if (item.CommandResults.ScaleResult.Length > 0)
                                {
                                    // Progress takes the Succeeded count of the first command, not
                                    // ProcessPercent: a Succeeded of "120" sets Progress to 120,
                                    // and a null value converts to 0.
                                    dev.Status.Progress = Convert.ToDecimal(item.CommandResults.ScaleResult[0].Succeeded);
                                    dev.Status.Message = "下发中";
                                }
                            }

                        }
                        // Reports once per poll with the class name and an array of all devices,
                        // whether they changed or not.
                        OnProgress?.Invoke(this.GetType().Name, ScaleDevices.ToArray());
                    }
                }
            }
            // After the loop, the last polled result decides each device's final status.
            if (taskResult.ScaleResults != null)
            {
                foreach (var item in taskResult.ScaleResults.ScaleResult)
                {
                    var dev = ScaleDevices.FirstOrDefault(d => d.Id == item.DeviceID);
                    if (dev == null) continue;
                    // Enum.TryParse accepts a name such as ConnectError or a number such as 9;
                    // when it succeeds the message is that member's Description, otherwise the raw
                    // ReturnCode text.
                    var parsed = Enum.TryParse(item.ReturnCode, out ReturnCodeType type);
                    if (item.CommandResults != null)
                    {
                        // A device whose CommandResults is present but empty keeps its in-progress
                        // values.
                        if (item.CommandResults.ScaleResult.Length > 0)
                        {
                            // With SendType Description, a completed device only gets a preparing
                            // message, and break then leaves the whole foreach, so later scale
                            // results are not applied in this call.
                            if (item.TaskStatus.Equals("Complete") && SendType == SendType.Description)
                            {
                                dev.Status.Message = $"准备下发商品中...";
                                break;
                            }
                            dev.Status.Progress = Convert.ToDecimal(item.CommandResults.ScaleResult[0].Succeeded);
                            // Any TaskStatus other than Complete marks the device as failed.
                            dev.Status.Status = item.TaskStatus.Equals("Complete") ? ScaleDevice.SendStatus.Success : ScaleDevice.SendStatus.Fail;
                            dev.Status.Message = parsed ? EnumHelper.GetEnumDescription(type) : item.ReturnCode;
                        }
                    }
                    else
                    {
                        // Without command results the device fails and its progress is left
                        // unchanged.
                        dev.Status.Status = ScaleDevice.SendStatus.Fail;
                        dev.Status.Message = parsed ? EnumHelper.GetEnumDescription(type) : item.ReturnCode;
                    }
                }
            }
            // This final report also runs when ScaleResults is null and no device changed.
            OnProgress?.Invoke(this.GetType().Name, ScaleDevices.ToArray());
        }


        // XML shape of the QueryTask reply as read by XmlHelper.Deserializer; every value stays a
        // string and is converted where it is used.
        [Serializable]
        [XmlRoot("MTTaskResult")]
        [XmlType(AnonymousType = true)]
        public class TaskResult
        {
            [XmlElement(ElementName = "TaskID")]
            public string TaskID { get; set; }
            [XmlElement(ElementName = "TaskType")]
            public string TaskType { get; set; }
            [XmlElement(ElementName = "StartTime")]
            public string StartTime { get; set; }
            [XmlElement(ElementName = "EndTime")]
            public string EndTime { get; set; }
            [XmlElement(ElementName = "TaskStatus")]
            public string TaskStatus { get; set; }
            [XmlElement(ElementName = "ProcessPercent")]
            public string ProcessPercent { get; set; }
            [XmlElement(ElementName = "ReturnCode")]
            public string ReturnCode { get; set; }
            [XmlElement(ElementName = "OutputFile")]
            public string OutputFile { get; set; }
            [XmlElement(ElementName = "ScaleResults")]
            public ScaleResultss ScaleResults { get; set; }
        }

        public class ScaleResultss
        {
            [XmlElement(ElementName = "ScaleResult")]
            public Scale[] ScaleResult { get; set; }
        }

        public class Scale
        {
            [XmlElement(ElementName = "DeviceID")]
            public string DeviceID { get; set; }
            [XmlElement(ElementName = "ScaleNo")]
            public string ScaleNo { get; set; }
            [XmlElement(ElementName = "TaskStatus")]
            public string TaskStatus { get; set; }
            [XmlElement(ElementName = "StartTime")]
            public string StartTime { get; set; }
            [XmlElement(ElementName = "EndTime")]
            public string EndTime { get; set; }
            [XmlElement(ElementName = "ProcessPercent")]
            public string ProcessPercent { get; set; }
            [XmlElement(ElementName = "ReturnCode")]
            public string ReturnCode { get; set; }
            [XmlElement(ElementName = "ScaleType")]
            public string ScaleType { get; set; }
            [XmlElement(ElementName = "LocalStoreID")]
            public string LocalStoreID { get; set; }
            [XmlElement(ElementName = "CommandResults")]
            public CommandResultss CommandResults { get; set; }
        }

        // Wraps the repeated CommandResult elements; the property is named ScaleResult but holds
        // Command entries.
        public class CommandResultss
        {
            [XmlElement(ElementName = "CommandResult")]
            public Command[] ScaleResult { get; set; }
        }

        // Counters such as Succeeded, Failed and Total arrive as text; QueryStatus reads only
        // Succeeded, and only from the first entry.
        public class Command
        {
            [XmlElement(ElementName = "CommandID")]
            public string CommandID { get; set; }
            [XmlElement(ElementName = "CommandText")]
            public string CommandText { get; set; }
            [XmlElement(ElementName = "Control")]
            public string Control { get; set; }
            [XmlElement(ElementName = "TaskStatus")]
            public string TaskStatus { get; set; }
            [XmlElement(ElementName = "StartTime")]
            public string StartTime { get; set; }
            [XmlElement(ElementName = "EndTime")]
            public string EndTime { get; set; }
            [XmlElement(ElementName = "ProcessPercent")]
            public string ProcessPercent { get; set; }
            [XmlElement(ElementName = "Succeeded")]
            public string Succeeded { get; set; }
            [XmlElement(ElementName = "Failed")]
            public string Failed { get; set; }
            [XmlElement(ElementName = "Total")]
            public string Total { get; set; }
            [XmlElement(ElementName = "ReturnCode")]
            public string ReturnCode { get; set; }
            [XmlElement(ElementName = "DataFile")]
            public string DataFile { get; set; }
        }

        // QueryStatus parses the ReturnCode text into this enum by name or number, and each
        // Description becomes the device's status message.
        public enum ReturnCodeType
        {
            [Description("成功")]
            OK = 0,
            [Description("程序错误")]
            ProgramError = 1,
            [Description("数据文件错误")]
            DataFileError = 2,
            [Description("任务类型错误")]
            TaskTypeError = 3,
            [Description("任务重复")]
            TaskRepeatError = 4,
            [Description("任务不存在")]
            TaskNotExistedError = 5,
            [Description("传输错误")]
            TransferError = 6,
            [Description("电子秤数据错误")]
            ScaleDataError = 7,
            [Description("数据不存在错误")]
            DataNotFoundError = 8,
            [Description("电子秤连接错误")]
            ConnectError = 9,
            [Description("服务连接不上错误")]
            ServiceError = 10,
            [Description("未知的中断错误")]
            UnexpectedStopError = 11,
            [Description("不支持传入的数据操作")]
            DataNotSupportedError = 12,
            [Description("任务被取消")]
            Cancelled = 13,
            [Description("读文件错误")]
            ReadFileError = 14,
            [Description("需要重启 MTScaleKey")]
            NeedRestart = 15,
            [Description("电子秤不支持 MTScaleKey 接口开发文档")]
            ScaleNotSupportedDataError = 16,
            [Description("密码错误")]
            PasswordError = 17,
            [Description("电子秤空间不足")]
            ScaleSpaceFullError = 18,
            [Description("秤类型错误")]
            ScaleTypeError = 19,
            [Description("数据重复错误")]
            DataRepeatedError = 20,
            [Description("电子秤保存文件错误")]
            SaveFileError = 21
        }
        #endregion

        #region 下发电子秤列表

        // Every scale listed here points at the single command file from WriteGoods, so all
        // devices receive the same goods.
        protected override void WriteDevice()
        {
            if (string.IsNullOrEmpty(ComdInputPath))
            {
                throw new Exception("命令文件未生成");
            }
            var str = $@"<?xml version=""1.0"" encoding=""utf-8""?><Devices>";
            foreach (var device in ScaleDevices)
            {
                // DeviceID is device.Id so that QueryStatus can match results back; ScaleNo is
                // fixed at 1, and a device whose Port is null gets Port="3001".
                str += $"  <Scale>" +
                    $"    <DeviceID>{device.Id}</DeviceID>" +
                    "    <ScaleNo>1</ScaleNo>" +
                    $"    <ScaleType>{device.Model}</ScaleType>" +
                    "    <ConnectType>Network</ConnectType>" +
                    "    <ConnectParams>" +
                    $"      <NetworkParams Address=\"{device.Address}\" Port=\"{(device.Port == null ? "3001" : device.Port.ToString())}\" />" +
                    "    </ConnectParams>" +
                    "    <DecimalDigits>2</DecimalDigits>" +
                    "    <Enabled>true</Enabled>" +
                    $"    <DataFile>{Path.GetFileName(ComdInputPath)}</DataFile>" +
                    "  </Scale>";
            }
            str += "</Devices>";
            // The fixed name DevicesList.xml is what Task.xml refers to; a second call within the
            // same task overwrites it.
            File.WriteAllText($"{InputPath}\\DevicesList.xml", str);
        }
        #endregion

        #region 下发商品
        // Builds one Item element per SendGoods entry and writes them to a GUID-named data file,
        // then writes a GUID-named command file that requests an Item Update of that file without
        // clearing existing data.
        protected override void WriteGoods()
        {
            var str = $@"<?xml version=""1.0"" encoding=""utf-8""?><Data>";
            foreach (var item in SendGoods)
            {
                // The plu fills both PLU and the alternative item id; spmc becomes the item name
                // and describe_goods the extra text, each inside CDATA, with spbm as the extra
                // text's ID. Weighing items are priced in KGM and all others in PCS. The sell-by
                // offset is bzqts days, or 0 when bzqts is null, and the packed-date offset is 0.
                str += $"<Item>" +
                    $"    <PLU>{item.plu}</PLU>" +
                    "    <DepartmentID>0</DepartmentID>" +
                    "    <AlternativeItemIDs>" +
                    $"      <AlternativeItemID>{item.plu}</AlternativeItemID>" +
                    "    </AlternativeItemIDs>" +
                    "    <Descriptions>" +
                    $"      <Description ID=\"0\" Language=\"zho\" Type=\"ItemName\" Index=\"0\"><![CDATA[{item.spmc}]]></Description>" +
                    $"      <Description ID=\"{item.spbm}\" Language=\"zho\" Type=\"ExtraText\" Index=\"1\"><![CDATA[{item.describe_goods}]]></Description>" +
                    "    </Descriptions>" +
                    "    <CategoryIDs>" +
                    "      <CategoryID>0</CategoryID>" +
                    "    </CategoryIDs>" +
                    "    <ItemGroupID>1</ItemGroupID>" +
                    "    <Tares />" +
                    "    <ItemPrices>" +
                    string.Format("      <ItemPrice Index=\"0\" UnitOfMeasureCode=\"{0}\" PriceOverrideFlag=\"false\" DiscountFlag=\"false\" Quantity=\"0\" Currency=\"CNY\">{1}</ItemPrice>", item.sxjjfs == PricingMethodType.Weighing ? "KGM" : "PCS", item.PushPrice) +
                    "    </ItemPrices>" +
                    "    <Taxes>" +
                    "      <TaxRuleID>1</TaxRuleID>" +
                    "    </Taxes>" +
                    "    <Dates>" +
                    string.Format("      <DateOffset Type=\"SellBy\" UnitOfOffset=\"day\" PrintFormat=\"YYMMDD\" PrintEnabled=\"true\">{0}</DateOffset>", item.bzqts.GetValueOrDefault()) +
                    "      <DateOffset Type=\"PackedDate\" UnitOfOffset=\"day\" PrintFormat=\"YYMMDD\" PrintEnabled=\"true\">0</DateOffset>" +
                    "    </Dates>" +
                    "    <TraceabilityFlag>false</TraceabilityFlag>" +
                    "    <LabelFormats>";
                // For the one merchant id compared here no label format is written and
                // LabelFormats stays empty; for every other merchant the format depends on the
                // description.
                if (Config.mer_id != "A000100200")
                {
                    // A null or empty describe_goods selects format 1, and any description selects
                    // format 2.
                    if (string.IsNullOrEmpty(item.describe_goods))
                    {
                        str += "      <LabelFormatID index=\"0\">1</LabelFormatID>";//原料产地		克重			保质期			价格		600-2标签
                    }
                    else
                    {
                        str += "      <LabelFormatID index=\"0\">2</LabelFormatID>";//营养成分	原料产地     保质期		克重			价格		600-2标签
                    }
                }
                str += "    </LabelFormats>";
                str += "    <Barcodes />" +
                    "    <FixedQuantity>0</FixedQuantity>" +
                    "  </Item>";
            }
            str += "</Data>";
            // A new GUID name on each call keeps repeated calls from overwriting an earlier data
            // file in the same task folder.
            GoodsInputPath = $"{InputPath}\\{System.Guid.NewGuid()}.xml";
            File.WriteAllText(GoodsInputPath, str);
            // DataFile holds only the file name; the command file is written into the same Input
            // folder as the data file.
            var comdStr = $@"<?xml version=""1.0"" encoding=""utf-8""?>
                        <Commands>
                            <Command>
                                <CommandID>TestCommandID</CommandID>
                                <CommandText>Item</CommandText>
                                <Control>Update</Control>
                                <DataFile>{Path.GetFileName(GoodsInputPath)}</DataFile>
                                <ClearData>false</ClearData>
                            </Command>
                        </Commands>";
            // ComdInputPath is what WriteDevice checks and names in DevicesList.xml, so it is set
            // only after the data file has been written.
            ComdInputPath = $"{InputPath}\\{System.Guid.NewGuid()}.xml";
            File.WriteAllText(ComdInputPath, comdStr);
        }

        #endregion
    }
}
