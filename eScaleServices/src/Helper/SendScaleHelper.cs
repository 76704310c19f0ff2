/*
 * Pushes goods data to electronic scales for one or more stores and records each push as log
 * entries. SendScale starts one background thread per cwbm. Each thread fetches that store's
 * scales and calls AutoSendScale, which loads the store config, converts the goods, groups scales
 * that filter to identical goods, sends each group through DeviceFactory, and builds PluLogMainDto
 * records from the scales' Status objects. SendScaleAsync starts a send without waiting and logs
 * to the server when completion is reported. The two description hooks share the SQLite table
 * S_SP_DESC: one records what successful scales received, the other drops goods whose stored
 * description is unchanged.
 */
using eScaleApi.Module;
using eScaleServices.Configs;
using eScaleServices.Models;
using eScaleServices.Models.ViewModels;
using System;
using System.Diagnostics;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using DALRIRIA.Utils.Utils;

namespace eScaleServices.Helper
{
    /// <summary>
    /// The extension methods below (ToScaleDevice, GetDevClassGoods) can only exist because this
    /// class is static, non-generic and top-level.
    /// </summary>
    static class SendScaleHelper
    {


        #region 推送数据

        /// <summary>
        /// 推送数据
        /// </summary>
        /// <param name="cwbList"></param>
        /// <param name="goodsInfoDtos"></param>
        /// <param name="source"></param>
        internal static void SendScale(string[] cwbList, GoodsInfoDto[] goodsInfoDtos, string source)
        {

            //根据门店获取设备
            List<Thread> threadTask = new List<Thread>();
            // Each cwbm gets its own thread, so stores are pushed in parallel. A duplicate cwbm
            // pushes twice to the same scales at the same time, and an empty list returns at once.
            foreach (var cwbm in cwbList)
            {
                Thread thread = new Thread(new ParameterizedThreadStart((obCwbm) =>
                {
                    // obCwbm is the same string handed to Start below. A store with no active
                    // scales ends its thread without fetching config or goods.
                    var devs = GetElectronicScale(obCwbm.ToString());

                    //无设备,忽略
                    if (devs.Count <= 0) return;

                    // The flags ask for both local and server logging and keep failed scales in
                    // the logs, since only-successful filtering is off.
                    AutoSendScale(cwbm, devs, goodsInfoDtos, source, true, true, false);
                }));
                // Background threads do not keep the process alive, but the Join below still makes
                // this method wait for them.
                thread.IsBackground = true;
                thread.Start(cwbm);
                threadTask.Add(thread);
            }
            // Blocks until every store's thread has finished, so total time is about that of the
            // slowest store, not the sum.
            threadTask.ForEach(row => row.Join());
        }

        /// <summary>
        /// 自动下发
        /// </summary>
        /// <param name="cwbm"></param>
        /// <param name="devs"></param>
        /// <param name="goodsInfoDtos"></param>
        /// <param name="source"></param>
        /// <param name="isSynchcLocal">是否上传到本地</param>
        /// <param name="isSynchcServer">是否上传到服务器</param>
        /// <param name="successfulSynch">上传成功的记录</param>
        internal static void AutoSendScale(string cwbm, List<ScaleDevice> devs, GoodsInfoDto[] goodsInfoDtos, string source, bool isSynchcLocal, bool isSynchcServer, bool successfulSynch)
        {

            // With no goods it returns before touching any scale Status and before any HTTP call.
            if (goodsInfoDtos.Length == 0) return;

            //获取门店配置信息，用于连接蓝牙
            DevParConfig devParConfig = GetStoreConfig(cwbm);

            //下发的数据
            var plu_goods = DataConvertHelper.ToScaleGoods(goodsInfoDtos, null, cwbm);

            // When the store gets no convertible goods, every scale is marked Fail and nothing is
            // sent or logged.
            if (plu_goods.Count == 0)
            {
                foreach (var dev in devs)
                {
                    dev.Status.Status = ScaleDevice.SendStatus.Fail;
                    dev.Status.Message = "分店信息无商品";
                }
            }
            else
            {

                // Scales whose class filter leaves no goods are marked Fail inside
                // ScreeningDevGoods and are absent from the result. They are then neither sent to
                // nor logged here.
                var dictSourceData = ScreeningDevGoods(devs, plu_goods.ToArray());

                #region 下发自动控制设备
                // Each entry is one send: the key holds the goods, and the value holds every scale
                // that should receive exactly those goods.
                foreach (var item in dictSourceData)
                {
                    // The timer covers only this group's send, and the same elapsed milliseconds
                    // is logged as execution_time for every scale in the group.
                    var stopWatch = new Stopwatch();
                    stopWatch.Start();
                    var sendGoods = item.Key.ToList();
                    // The page callback ignores its argument and returns the full list each time
                    // it is asked.
                    DeviceFactory deviceFactory = new DeviceFactory(devParConfig, item.Value, (page) => sendGoods);
                    // Subscribing here makes successful description sends get written to
                    // S_SP_DESC.
                    deviceFactory.OnSendDescriptionAfter += SendDescriptionAfter;
                    // Wait blocks until this group is done, so groups within one store go out one
                    // after another, and task failures surface as an AggregateException.
                    deviceFactory.SendPluDataAsync().Wait();
                    stopWatch.Stop();

                    //获取新guid
                    var guid_text = Guid.NewGuid().ToString();
                    // ConvertToDevResult is lazy. ToArray reads each scale's Status now, after the
                    // send, so the log shows the outcome of this send.
                    var sendStatus_b = ConvertToDevResult(guid_text, stopWatch.ElapsedMilliseconds, item.Value, source).ToArray();
                    // Details list every goods item of the group, whatever each scale's result
                    // was.
                    var sendDetails = ConvertToDetails(guid_text, item.Key.ToList()).ToArray();

                    // With both flags false, the send still happens but nothing is logged.
                    if (isSynchcLocal || isSynchcServer)
                    {
                        //上传成功的记录
                        if (successfulSynch)
                        {
                            // Only scales that ended with Success stay in the log.
                            sendStatus_b = sendStatus_b.Where(row => row.status == Status.Success).ToArray();
                            //下发数据没有成功的记录，不需要上传任何信息
                            if (sendStatus_b.Length == 0)
                            {
                                // Skips logging for this group only. Remaining groups are still
                                // sent and logged.
                                continue;
                            }
                        }

                        // The same object is passed to both the local and the server log when both
                        // are enabled.
                        var data = new PluLogMainDto()
                        {
                            details = sendDetails,
                            devList = sendStatus_b,
                        };
                        if (isSynchcLocal)
                        {
                            ServerLogHelper.AddLocalLog(data);
                        }
                        if (isSynchcServer)
                        {
                            ServerLogHelper.AddServer(data);
                        }
                    }
                }
                #endregion
            }

        }

        /// <summary>
        /// Starts a send for all given scales and returns the running factory so the caller can
        /// follow it. It returns null for empty goods, so callers must check. Only the server log
        /// is written, and only from the completion event.
        /// </summary>
        internal static DeviceFactory SendScaleAsync(string cwbm, List<ScaleDevice> devs, GoodsInfoDto[] goodsInfoDtos, string source)
        {
            if (goodsInfoDtos.Length == 0) return null;
            DevParConfig devParConfig = GetStoreConfig(cwbm);
            // The timer starts before the factory is built and stops in the completion handler.
            // The logged time therefore spans from here until OnExecutionComplete fires.
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            // No class screening happens here: every scale receives what ToScaleGoods yields for
            // each page request.
            var deviceFactory = new DeviceFactory(devParConfig, devs, (pageAction) => DataConvertHelper.ToScaleGoods(goodsInfoDtos, pageAction, cwbm));
            deviceFactory.OnSendDescriptionAfter += SendDescriptionAfter;
            // The goods reported by the factory become the detail rows, and the scales' Status
            // values are read at that moment.
            deviceFactory.OnExecutionComplete += (goods) =>
            {
                stopWatch.Stop();
                var guid_text = Guid.NewGuid().ToString();
                var sendStatus_b = ConvertToDevResult(guid_text, stopWatch.ElapsedMilliseconds, devs, source).ToArray();
                var sendDetails = ConvertToDetails(guid_text, goods).ToArray();
                PluLogMainDto set_log = new PluLogMainDto()
                {
                    details = sendDetails,
                    devList = sendStatus_b
                };
                ServerLogHelper.AddServer(set_log);
            };
            // The returned task is not awaited, so this method returns while sending continues,
            // and errors from it never reach this method.
            deviceFactory.SendPluDataAsync();

            return deviceFactory;

        }
        #endregion

        #region 设备操作

        /// <summary>
        /// 根据设备类别筛选商品
        /// </summary>
        /// <param name="devs"></param>
        /// <param name="goodsInfoDtos"></param>
        /// <returns></returns>
        public static Dictionary<SendGoods[], List<ScaleDevice>> ScreeningDevGoods(List<ScaleDevice> devs, SendGoods[] goodsInfoDtos)
        {
            // Array keys compare by reference, so matching groups is done by a linear
            // SequenceEqual scan rather than a key lookup. For example, scales with ClassCode
            // "01", "01|02" and "" against goods with lbbm "01a" and "02b" give two entries:
            // ["01a"] with the first scale, and ["01a","02b"] with the other two.
            Dictionary<SendGoods[], List<ScaleDevice>> result = new Dictionary<SendGoods[], List<ScaleDevice>>();

            foreach (var dev in devs)
            {
                var dev_goods = dev.GetDevClassGoods(goodsInfoDtos);
                if (dev_goods.Length == 0)
                {
                    dev.Status.Status = ScaleDevice.SendStatus.Fail;
                    dev.Status.Message = "根据类别筛选无商品下发";
                    continue;
                }

                // When nothing matches, FirstOrDefault returns a default pair whose Key is null,
                // which is what the next check detects.
                var row = result.FirstOrDefault(r => r.Key.SequenceEqual(dev_goods));

                if (row.Key == null)
                {
                    result.Add(dev_goods, new List<ScaleDevice>() { dev });
                }
                else
                {
                    row.Value.Add(dev);
                }
            }

            return result;
        }

        /// <summary>
        /// 根据设备类别筛选商品
        /// </summary>
        /// <param name="devs"></param>
        /// <param name="goodsInfoDtos"></param>
        /// <returns></returns>
        public static Dictionary<GoodsInfoDto[], List<ScaleDevice>> ScreeningDevGoods(List<ScaleDevice> devs, GoodsInfoDto[] goodsInfoDtos)
        {
            // Same grouping as the SendGoods overload, applied to raw goods before conversion.
            Dictionary<GoodsInfoDto[], List<ScaleDevice>> result = new Dictionary<GoodsInfoDto[], List<ScaleDevice>>();

            foreach (var dev in devs)
            {
                var dev_goods = dev.GetDevClassGoods(goodsInfoDtos);
                if (dev_goods.Length == 0)
                {
                    dev.Status.Status = ScaleDevice.SendStatus.Fail;
                    dev.Status.Message = "根据类别筛选无商品下发";
                    continue;
                }

                var row = result.FirstOrDefault(r => r.Key.SequenceEqual(dev_goods));

                if (row.Key == null)
                {
                    result.Add(dev_goods, new List<ScaleDevice>() { dev });
                }
                else
                {
                    row.Value.Add(dev);
                }
            }

            return result;
        }

        /// <summary>
        /// Lazy iterator: each enumeration creates new ScaleDevice objects. LineNumber is the
        /// 1-based position in the array, and every scale starts in DownData with a goods count of
        /// "0".
        /// </summary>
        public static IEnumerable<ScaleDevice> ToScaleDevice(this TreeNode[] treeNodes)
        {
            int treeNodesIndex = 0;
            foreach (var item in treeNodes)
            {
                // Reads by index, which is the same element as item. The separate counter supplies
                // LineNumber.
                var node = treeNodes[treeNodesIndex];
                ScaleDevice scaleDevice = new ScaleDevice()
                {
                    LineNumber = treeNodesIndex + 1,
                    Address = node.ElectronicScale.address,
                    Brand = node.ElectronicScale.brand,
                    ClassCode = node.ElectronicScale.lbbm,
                    CWBM = node.CWBM,
                    Id = node.ElectronicScale.id,
                    Model = node.ElectronicScale.model,
                    Name = node.Name,
                    Port = node.ElectronicScale.port,
                    Status = new ScaleDevice.DeviceStatus()
                    {
                        Status = ScaleDevice.SendStatus.DownData,
                        Message = "获取数据中...",
                        GoodsCount = "0"
                    },

                };

                yield return scaleDevice;
                // Runs only when the consumer asks for the next scale, after the current one has
                // been yielded.
                treeNodesIndex++;
            }
        }

        #endregion

        #region 获商品数据

        /// <summary>
        /// 获取商品列表
        /// </summary>
        /// <param name="spbmList"></param>
        /// <param name="isPlu">PLU过滤,null全部</param>
        /// <returns></returns>
        internal static GoodsInfoDto[] GetGoodsList(string[] spbmList, bool? isPlu = null)
        {
            // Only page 1 with at most 1000 rows is requested, with no lbbm filter. A null isPlu
            // passes no PLU filter.
            var qrData = new QrCommodityPageDto()
            {
                currentPage = 1,
                lbbm = "",
                pageSize = 1000,
                spbmList = spbmList,
                isPlu = isPlu
            };

            var result = HttpClientUtil.PostJson<ResultApiData<PageDataDto<GoodsInfoDto>>>(WebApiConfig.SERVER_HOST + "/Commodity/List", Session.UserInfo.GetHeaderAuthorization(), qrData);
            if (result.IsSuccess(false))
            {
                return result.data.rows.ToArray();
            }
            // A failed result is turned into an exception carrying the server's msg, never an
            // empty array.
            throw new Exception("商品数据请求异常：" + result.msg);
        }

        /// <summary>
        /// 数据结果转换
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="execution_time"></param>
        /// <param name="devs"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public static IEnumerable<PluLogDto> ConvertToDevResult(string guid, long execution_time, List<ScaleDevice> devs, string source)
        {

            // xh numbers the scales from 1 in list order. Only Success maps to Status.Success, so
            // any other state, including DownData, is logged as Fail.
            for (int xh = 0; xh < devs.Count; xh++)
            {
                var row = devs[xh];
                // mdtime is taken as each row is enumerated, so rows of one log can differ
                // slightly.
                PluLogDto model = new PluLogDto()
                {
                    xh = xh + 1,
                    execution_time = execution_time,
                    guid = guid,
                    message = row.Status.Message,
                    message_type = MessageType.AutoTransmission,
                    mdtime = DateTime.Now,
                    oper_source = source,
                    status = row.Status.Status == ScaleDevice.SendStatus.Success ? Status.Success : Status.Fail,
                    cwbm = row.CWBM,
                    dev_id = Convert.ToInt32(row.Id),
                    dev_name = row.Name,
                    lbbm = row.ClassCode,
                    address = row.Address
                };
                yield return model;
            }
        }

        /// <summary>
        /// 数据结果转换Detail
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="goods"></param>
        /// <returns></returns>
        public static IEnumerable<PluLogDetailsDto> ConvertToDetails(string guid, List<SendGoods> goods)
        {
            // xh numbers the goods from 1 in list order. guid and xh are set after mapping, so
            // they override anything the mapper set.
            for (int xh = 0; xh < goods.Count; xh++)
            {
                var row = goods[xh];
                var plu_desc_map_dto = eScaleServices.Helper.MapperHelper.MapTo<SendGoods, PluLogDetailsDto>(row);
                plu_desc_map_dto.guid = guid;
                plu_desc_map_dto.xh = xh + 1;
                yield return plu_desc_map_dto;
            }
        }

        /// <summary>
        /// 获取可使用门店中网标
        /// </summary>
        /// <returns></returns>
        internal static string[] GetStores()
        {
            // Only stores with state=1 are returned, reduced to their cwbm values.
            var result = HttpClientUtil.Get<ResultApiData<List<StoreDto>>>(WebApiConfig.SERVER_HOST + "/Store/LimitStore?state=1", Session.UserInfo.GetHeaderAuthorization());
            return result.data.Select(r => r.cwbm).ToArray();
        }

        internal static List<Store> GetStoresBylsdh(string lsdh)
        {
            var result = HttpClientUtil.Get<ResultApiData<List<StoreDto>>>(WebApiConfig.SERVER_HOST + $"/Store/LimitStore?lsdh={lsdh}", Session.UserInfo.GetHeaderAuthorization());
            // No matching stores gives null rather than an empty list, so callers must check for
            // null.
            if (result.data.Count > 0)
            {
                return DataConvertHelper.ToPriceDevs(result.data).ToList();
            }
            else return null;
        }
        #endregion

        #region 分拣称操作

        /// <summary>
        /// 获取分拣称
        /// </summary>
        /// <param name="cwbm"></param>
        /// <returns></returns>
        internal static List<ScaleDevice> GetElectronicScale(string cwbm, string dev_id = "")
        {
            // The cwbm is sent as lsdh. A page size of 99999 fetches all active (r_state "1")
            // scales in one call, and the empty dev_id default applies no scale filter.
            var result = HttpClientUtil.PostJson<ResultApiData<PageDataDto<ElectronicScaleInfoDto>>>(WebApiConfig.SERVER_HOST + "/ElectronicScale/List", Session.UserInfo.GetHeaderAuthorization(),
                new QrElectronicScaleDto()
                {
                    currentPage = 1,
                    lsdh = cwbm,
                    pageSize = 99999,
                    r_state = "1",
                    dev_id = dev_id
                });

            return DataConvertHelper.ToScaleDevs(result.data.rows).ToList();
        }

        /// <summary>
        /// 获取门店配置
        /// </summary>
        /// <param name="cwbm"></param>
        /// <returns></returns>
        internal static DevParConfig GetStoreConfig(string cwbm)
        {
            var result = HttpClientUtil.Get<ResultApiData<DevParConfig>>(WebApiConfig.SERVER_HOST + $"/ElectronicScale/store/Config?cwbm={cwbm}", Session.UserInfo.GetHeaderAuthorization());
            // Missing config data falls back to a default DevParConfig. mer_id is always
            // overwritten from the current session.
            var row = result.data ?? new DevParConfig();
            row.mer_id = Session.UserInfo.mer_id;
            return row;
        }
        #endregion

        #region 扩展
        /// <summary>
        /// 获取设备需要筛选的类型商品
        /// </summary>
        /// <returns></returns>
        internal static GoodsInfoDto[] GetDevClassGoods(this ScaleDevice dev, GoodsInfoDto[] goodsInfoDtos)
        {
            // An empty ClassCode means no filter, and the same array instance is returned.
            if (string.IsNullOrEmpty(dev.ClassCode))
            {
                return goodsInfoDtos;
            }

            // ClassCode may hold several prefixes joined by '|'.
            string[] classCodes = dev.ClassCode.Split('|');

            return goodsInfoDtos.Where(goods =>
            {

                // Prefix match: "01|03" keeps lbbm "0102" and "0301" but drops "0201". A trailing
                // '|' yields an empty prefix, which matches every item.
                return classCodes.Any(claId => goods.lbbm.StartsWith(claId));

            }).ToArray();
        }

        /// <summary>
        /// 获取设备需要筛选的类型商品
        /// </summary>
        /// <returns></returns>
        internal static SendGoods[] GetDevClassGoods(this ScaleDevice dev, SendGoods[] goodsInfoDtos)
        {
            if (string.IsNullOrEmpty(dev.ClassCode))
            {
                return goodsInfoDtos;
            }

            string[] classCodes = dev.ClassCode.Split('|');

            return goodsInfoDtos.Where(goods =>
            {

                // Same prefix filter as the GoodsInfoDto overload, applied to converted goods.
                return classCodes.Any(claId => goods.lbbm.StartsWith(claId));

            }).ToArray();
        }

        /// <summary>
        /// 获取树节点
        /// </summary>
        /// <returns></returns>
        public static TreeNode[] GetStoreNodes()
        {
            try
            {

                // The first node has an empty CWBM and stands for all stores. One node per store
                // follows in server order, labelled cwbm-cwmc.
                List<TreeNode> treeNodes = new List<TreeNode>();
                treeNodes.Add(new TreeNode()
                {
                    Name = "全部",
                    CWBM = "",
                });
                var storeResult = HttpClientUtil.Get<ResultApiData<List<StoreDto>>>(WebApiConfig.SERVER_HOST + "/Store/LimitStore", Session.UserInfo.GetHeaderAuthorization());
                foreach (var store in storeResult.data)
                {
                    TreeNode buStoreNode = new TreeNode()
                    {
                        Name = store.cwbm + "-" + store.cwmc,
                        CWBM = store.cwbm,
                    };
                    treeNodes.Add(buStoreNode);
                }

                return treeNodes.ToArray();
            }
            catch (Exception ex)
            {
                // The error is reported and then rethrown, so callers still see the failure.
                ExceptionHelper.HandleMessage(ex, "获取门店", false);
                throw ex;
            }
        }

        /// <summary>
        /// 描述数据下发之后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="sendGoods"></param>
        /// <param name="devs"></param>
        public static void SendDescriptionAfter(string sender, SendGoods[] sendGoods, params ScaleDevice[] devs)
        {
            try
            {
                foreach (var dev in devs)
                {
                    // Only scales whose send ended in Success have their descriptions recorded.
                    if (dev.Status.Status != ScaleDevice.SendStatus.Success) continue;

                    foreach (var row in sendGoods)
                    {
                        // A row is keyed by SPBM, scale ID and CWBM. Counting first picks update
                        // or insert, so each key keeps one row. For example, 2 successful scales
                        // and 3 goods give 6 counts and 6 writes.
                        var where = " WHERE SPBM=@SPBM AND ID=@ID AND CWBM=@CWBM";
                        bool isExists = Convert.ToInt32(SQLiteHelper.ExecuteScalar($"SELECT COUNT(1) FROM S_SP_DESC{where}",
                            new SQLiteParameter("@SPBM", DbType.String)
                            {
                                Value = row.spbm
                            },
                            new SQLiteParameter("@ID", DbType.String)
                            {
                                Value = dev.Id
                            },
                            new SQLiteParameter("@CWBM", DbType.String)
                            {
                                Value = row.cwbm
                            }
                            )) > 0;
                        if (isExists)
                        {
                            SQLiteHelper.ExecuteNonQuery($"UPDATE S_SP_DESC SET BCTJ=@BCTJ,DESCRIBE_GOODS=@DESCRIBE_GOODS {where}",
                                new SQLiteParameter("@BCTJ", DbType.String)
                                {
                                    Value = row.bctj
                                },
                                new SQLiteParameter("@DESCRIBE_GOODS", DbType.String)
                                {
                                    Value = row.describe_goods
                                },
                                new SQLiteParameter("@SPBM", DbType.String)
                                {
                                    Value = row.spbm
                                },
                                new SQLiteParameter("@ID", DbType.String)
                                {
                                    Value = dev.Id
                                },
                                new SQLiteParameter("@CWBM", DbType.String)
                                {
                                    Value = row.cwbm
                                }
                                );
                        }
                        else
                        {
                            SQLiteHelper.ExecuteNonQuery($"INSERT INTO S_SP_DESC(CWBM,DESCRIBE_GOODS,ID,BCTJ,SPBM) VALUES(@CWBM,@DESCRIBE_GOODS,@ID,@BCTJ,@SPBM)",
                                new SQLiteParameter("@CWBM", DbType.String)
                                {
                                    Value = row.cwbm
                                },
                                 new SQLiteParameter("@DESCRIBE_GOODS", DbType.String)
                                 {
                                     Value = row.describe_goods
                                 },
                                 new SQLiteParameter("@ID", DbType.String)
                                 {
                                     Value = dev.Id
                                 },
                                 new SQLiteParameter("@BCTJ", DbType.String)
                                 {
                                     Value = row.bctj
                                 },
                                 new SQLiteParameter("@SPBM", DbType.String)
                                 {
                                     Value = row.spbm
                                 }
                                );
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any database error ends the remaining writes and is only reported, never passed
                // to the sender.
                ExceptionHelper.HandleMessage(ex, false);
            }
        }


        static readonly ConcurrentBag<SendGoods> _SendGoods = new ConcurrentBag<SendGoods>();
        /// <summary>
        /// Trims descriptionHandle.SendGoods to the goods whose description needs sending. An item
        /// is kept when S_SP_DESC has no row for its SPBM and CWBM, or when any row has a different
        /// BCTJ or DESCRIBE_GOODS.
        /// </summary>
        public static void SendDescriptionBefore(string sender, eScaleApi.Module.BaseScale.ScaleSendDescriptionHandle descriptionHandle)
        {
            List<SendGoods> sendGoods = new List<SendGoods>();
            foreach (var item in descriptionHandle.SendGoods)
            {
                string where = " WHERE SPBM=@SPBM AND CWBM=@CWBM";

                // The lookup ignores scale ID, so rows written for every scale of the store are
                // compared. For example, if one of two scales holds an old BCTJ, the item is sent
                // again.
                var dt = SQLiteHelper.GetDataTable($"SELECT SPBM,CWBM,ID,DESCRIBE_GOODS,BCTJ FROM S_SP_DESC{where}",
                    new SQLiteParameter("@SPBM", DbType.String)
                    {
                        Value = item.spbm
                    },
                    new SQLiteParameter("@CWBM", DbType.String)
                    {
                        Value = item.cwbm
                    }
                    );
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows.Cast<DataRow>().Any(row => row.Field<string>("BCTJ") != item.bctj || row.Field<string>("DESCRIBE_GOODS") != item.describe_goods))
                    {
                        sendGoods.Add(item);
                    }
                }
                else
                {
                    sendGoods.Add(item);
                }
            }
            // Replacing the list means only the kept goods go on to the scale, and an empty list
            // sends no descriptions.
            descriptionHandle.SendGoods = sendGoods;
        }

        #endregion
    }
}
