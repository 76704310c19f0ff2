#!/usr/bin/env bash
# 编译全部程序到安装目录 build/，并把 stubs/ 下的替身装到程序读取它们的位置
set -euo pipefail
cd "$(dirname "$0")"
dotnet build eScale.sln -nologo -v q -clp:ErrorsOnly
sdk=build/ScaleModule
mkdir -p $sdk/SDAclas $sdk/SDYiJiaYi $sdk/SDMettlerToledo $sdk/SDDaHua $sdk/SDHuiHong $sdk/SDDigicon build/stubs
cc="gcc -shared -fPIC -O1 -Istubs/ScaleSDK"
$cc -o $sdk/SDAclas/AclasSDK.dll stubs/ScaleSDK/AclasSDK.c -ldl
$cc -o $sdk/SDYiJiaYi/SyncSDK.dll stubs/ScaleSDK/SyncSDK.c -ldl
$cc -o $sdk/SDMettlerToledo/MTScaleAPI.dll stubs/ScaleSDK/MTScaleAPI.c -ldl
$cc -o $sdk/SDDaHua/DhScalePluNet.dll stubs/ScaleSDK/DhScalePluNet.c -ldl
$cc -o $sdk/SDHuiHong/TransferScale.dll stubs/ScaleSDK/TransferScale.c -ldl
# 大华驱动随带的参数文件与动态库：替身只需存在，由 DhScalePluNet.dll 替身完成发送
for f in dhbz5obj.txt dhbz6obj.txt DHDATASEND.dll dhplunet.dll dhtma07obj.txt; do
  echo "stand-in for the DaHua vendor file $f" > $sdk/SDDaHua/$f
done
cp stubs/Digicon/digicon.exe stubs/Digicon/plu_template.json $sdk/SDDigicon/
# Windows 命令行 cmd.exe 的替身：启动命令把 build/stubs 放进 PATH
cp stubs/Digicon/cmd.exe build/stubs/
