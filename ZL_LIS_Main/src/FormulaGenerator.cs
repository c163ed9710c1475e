using System.Data;

namespace ZL_LIS_Main
{
    /// <summary>
    /// 计算公式 (四则运算与括号) 的值
    /// </summary>
    public class FormulaGenerator
    {
        /// <summary>
        /// 返回公式的计算结果文本; 公式无法计算时抛出异常
        /// </summary>
        public static string EvaluationResult(string strFormula)
        {
            using (DataTable dt = new DataTable())
            {
                return dt.Compute(strFormula, "").ToString();
            }
        }
    }
}
