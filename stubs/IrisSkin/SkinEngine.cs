// 替身: Sunisoft.IrisSkin 皮肤引擎 (商业组件). 只保留窗体设计器调用的成员, 不做换肤, 窗体保持原样.
using System.ComponentModel;

namespace Sunisoft.IrisSkin
{
    public class SkinEngine : Component
    {
        public SkinEngine()
        {
        }

        public SkinEngine(Component component)
        {
        }

        public string SerialNumber { get; set; }

        public string SkinFile { get; set; }
    }
}
