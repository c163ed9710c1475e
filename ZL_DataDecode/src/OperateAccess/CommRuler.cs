using System;

namespace OperateAccess
{
    /// <summary>
    /// 通用规则
    /// </summary>
    public class CommRuler
    {
        /// <summary>
        /// 新的 GUID 文本
        /// </summary>
        public string SysGetGUID()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
