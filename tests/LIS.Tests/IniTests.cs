/*
 * Checks the INI reader and writer against a fresh temporary file per test. Written values must
 * read back from the same and a new instance, and missing sections or keys read as empty. Windows
 * profile rules must hold for case, surrounding text, Chinese names and value length.
 */
using System;
using System.IO;
using GetAndSettIniValue;
using Xunit;

namespace LIS.Tests
{
    public class IniTests
    {
        private static string NewIniPath()
        {
            // A GUID in N format (32 hex digits, no hyphens) keeps each test's file unique in the
            // shared temp directory.
            return Path.Combine(Path.GetTempPath(), "lis_ini_" + Guid.NewGuid().ToString("N") + ".ini");
        }

        // 写入后从同一实例和新实例读回; 缺少的键为空; 不存在的文件被创建
        [Fact]
        public void WriteIni_ThenGetIni_ReadsBackFromNewInstance()
        {
            string path = NewIniPath();
            var ini = new GetAndSettIniValueClass(path);
            // Constructing the class must create the missing file.
            Assert.True(File.Exists(path));
            Assert.Equal(1, ini.WriteIni("Db_Link", "server", "127.0.0.1,14330"));
            Assert.Equal("127.0.0.1,14330", ini.GetIni("Db_Link", "server"));
            Assert.Equal("127.0.0.1,14330", new GetAndSettIniValueClass(path).GetIni("Db_Link", "server"));
            Assert.Equal("", ini.GetIni("Db_Link", "nokey"));
            Assert.Equal("", ini.GetIni("NoSection", "server"));
        }

        // Windows 配置文件规则: 不分大小写, 保留其余内容, 中文小节与键, 超长值截断
        [Fact]
        public void ProfileStandIn_FollowsWindowsRules()
        {
            string path = NewIniPath();
            // The leading comment, the spaces around "old" and the second section check that
            // writes keep unrelated text and that reads trim values.
            File.WriteAllText(path, "; 注释\r\n[Db_Link]\r\nServer = old \r\nuser=sa\r\n\r\n[other]\r\nk=v\r\n");
            var ini = new GetAndSettIniValueClass(path);
            Assert.Equal("old", ini.GetIni("DB_LINK", "SERVER"));
            ini.WriteIni("db_link", "server", "new");
            ini.WriteIni("db_link", "database", "LIS");
            ini.WriteIni("支持仪器", "Instr", "1|2");
            Assert.Equal("new", ini.GetIni("Db_Link", "server"));
            Assert.Equal("LIS", ini.GetIni("Db_Link", "database"));
            Assert.Equal("sa", ini.GetIni("Db_Link", "user"));
            Assert.Equal("v", ini.GetIni("other", "k"));
            Assert.Equal("1|2", ini.GetIni("支持仪器", "Instr"));
            string text = File.ReadAllText(path);
            Assert.StartsWith("; 注释", text);
            // A new key must be added inside its existing section, ahead of the next section
            // header.
            Assert.True(text.IndexOf("database=LIS") < text.IndexOf("[other]"));
            ini.WriteIni("other", "long", new string('x', 300));
            // Reads are capped, so a 300-character value comes back as its first 254 characters.
            Assert.Equal(new string('x', 254), ini.GetIni("other", "long"));
        }
    }
}
