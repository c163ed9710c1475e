#!/usr/bin/env bash
# 构建全部工程, 启动测试所需的 SQL Server 替身, 在 Mono 和 Xvfb 下运行测试, 打印 "N passed, N failed"
set -u
cd "$(dirname "$0")/.."
dotnet build LIS.slnx -nologo -v q -nodeReuse:false -p:UseSharedCompilation=false || exit 1
export MONO_IOMAP=all
# SQL Server 替身: 新的数据目录, 由结构脚本建库, 在 127.0.0.1,1433 上启动
data=$(mktemp -d)
mono bin/stubs/SqlServer/SqlServerStub.exe --data "$data" --run ZL_LIS ZL_LIS_Main/LIS_Schema.sql >/dev/null || exit 1
mono bin/stubs/SqlServer/SqlServerStub.exe --port 1433 --data "$data" >"$data/server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 0.2; done
# 打印机: Mono 的 PrinterSettings 只认 CUPS 中存在的打印机; 测试用的队列输出到 /dev/null
grep -q "^FileDevice Yes" /etc/cups/cups-files.conf || echo "FileDevice Yes" >> /etc/cups/cups-files.conf
pgrep -x cupsd >/dev/null || { cupsd; sleep 1; }
for p in BarcodePrinter ReceiptPrinter ReportPrinter; do lpadmin -p $p -E -v file:///dev/null; done
rm -rf bin/printed
xml=$(mktemp --suffix=.xml)
# 酶标仪替身在伪终端上: libptyserial.so 让 Mono 的 SerialPort 能打开它 (见 README)
(cd bin && xvfb-run -a -s "-screen 0 1280x1024x24" env LD_PRELOAD="$PWD/stubs/ZymaseReader/libptyserial.so" mono xunit.console.exe LIS.Tests.dll -noshadow -noappdomain -xml "$xml")
rc=$?
python3 - "$xml" <<'PY' || rc=1
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed")
PY
exit $rc
