/*
 * Sends goods description and extra text to the scales listed in the ScaleType attributes, reusing
 * the sending steps of SDMettlerToledo. ExecuteTask skips the send and marks the task complete
 * when no goods carry a description or bctj text. Otherwise it updates each device's message and
 * runs the base task. WriteGoods writes an ExtraText data XML and a command XML into InputPath,
 * and stores their paths in GoodsInputPath and ComdInputPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;
using eScaleApi.Module.PluSendData;

namespace eScaleApi.Module.otherSendData
{
    /// <summary>
    ///  托利多天平 直接 电子秤 PLU下发
    /// </summary>
    [ScaleType("托利多-描述", "托利多", "0001", "0002", "0003", "0004", "0005", "0006", "0007", "0008", "0009", ExecutionSequence = 1)]
    [ScaleType("佰伦斯-描述", "佰伦斯", "0022", ExecutionSequence = 1)]
    public class SDMettlerToledoDescription : SDMettlerToledo
    {
        public SDMettlerToledoDescription(DevParConfig devParConfig, List<SendGoods> sendGoods,
            List<ScaleDevice> scaleDevices)
            : base(devParConfig, sendGoods, scaleDevices)
        {
            this.SendType = SendType.Description;
        }

        public override void ExecuteTask()
        {
            // Only goods with bctj or describe_goods count for this check, but WriteGoods still
            // writes every item in SendGoods, with empty texts for the others.
            var descriptionGoods = SendGoods.Where(goods => !string.IsNullOrEmpty(goods.bctj) || !string.IsNullOrEmpty(goods.describe_goods)).ToList();
            if (!descriptionGoods.Any())
            {
                // There is nothing to send; the task is marked complete and device statuses are
                // left unchanged.
                IsExecutionCompleted = true;
                return;
            }
            foreach (var scaleDevice in ScaleDevices)
            {
                scaleDevice.Status.Message = "下发描述中";
            }

            Thread.Sleep(1);
            // The base task performs the send itself.
            base.ExecuteTask();
        }

        /// <summary>
        /// 发送商品信息
        /// </summary>
        protected override void WriteGoods()
        {
            // The text fields are XML-escaped, so an ampersand or angle bracket stays text.
            string txt = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + "<Data>";
            foreach (SendGoods optionGoods in SendGoods)
            {
                // Each goods item becomes one ExtraText record keyed by spbm with department 0. It
                // holds describe_goods at index 0 and bctj at index 1, and a null text gives an
                // empty element.
                txt += "<ExtraText>   " +
                         $"<ID>{optionGoods.spbm}</ID>    <DepartmentID>0</DepartmentID>    <Language>zho</Language>    " +
                         $"<ETTexts>        " +
                        $"<ETText Index=\"0\" FontSize=\"14\">{SecurityElement.Escape(optionGoods.describe_goods)}</ETText>        " +
                         $"<ETText Index=\"1\" FontSize=\"14\">{SecurityElement.Escape(optionGoods.bctj)}</ETText>    " +
                         "</ETTexts>  " +
                         "</ExtraText>";
            }

            txt += "</Data>";

            // A fresh GUID file name keeps repeated sends from overwriting each other's files in
            // InputPath.
            GoodsInputPath = $"{InputPath}\\{Guid.NewGuid()}.xml";
            File.WriteAllText(GoodsInputPath, txt);
            // The command names the data file by file name only, so both files must stay in the
            // same InputPath folder.
            var command = $@"
                        <Commands>
                            <Command>
                                <CommandID>TestCommandID</CommandID>
                                <CommandText>ExtraText</CommandText>
                                <Control>Update</Control>
                                <DataFile>{Path.GetFileName(GoodsInputPath)}</DataFile>
                                <ClearData>false</ClearData>
                            </Command>
                        </Commands>";
            ComdInputPath = $"{InputPath}\\{Guid.NewGuid()}.xml";
            File.WriteAllText(ComdInputPath, command);
        }
    }
}
