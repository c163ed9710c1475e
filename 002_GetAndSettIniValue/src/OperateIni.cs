namespace OperateInI
{
    /// <summary>
    /// 主程序与检验报告使用的名称: 即 GetAndSettIniValueClass
    /// </summary>
    public class OperateIni : GetAndSettIniValue.GetAndSettIniValueClass
    {
        public OperateIni(string IniFileName) : base(IniFileName)
        {
        }
    }
}
