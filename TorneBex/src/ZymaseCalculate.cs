/*
 * Grades one well's optical density against the positive and weak-positive formulas configured on
 * an instrument item. GetResultValue splits each formula into a compare operator and an
 * expression. It then substitutes the NC and PC control values in GetFormulaValue, evaluates the
 * result with Parser, and compares the OD through CalPosResult or CalWeakResult. Which test runs
 * first depends on whether the positive operator contains '>'. The result is one of the
 * ZymaseSetting labels, or "error" for a formula with the wrong token count or one that cannot be
 * evaluated.
 */
using System;
using ZL_LIS_Main;
using System.Windows.Forms;

namespace TorneBex
{
    class ZymaseCalculate
    {
        /// <summary>
        /// One Parser instance serves every GetFormulaValue call on this object.
        /// </summary>
        Parser parser = new Parser();
        /// <summary>
        /// 判断结果
        /// </summary>
        /// <param name="strNC">质控值</param>
        /// <param name="strPC">阳性SD值</param>
        /// <returns></returns>
        public string GetResultValue(classInstrItem currInstrItem, string strNC, string strPC, Double dbODValue)
        {
            // Starts as negative; when anything inside the try throws, "error" is returned.
            string findResult = ZymaseSetting.NegResult;
            try
            {
                string strPositiveFormula = currInstrItem.FPositiveFormula;
                string[] strPGroup;
                string strWeakPositiveFormula = currInstrItem.FWeakPositiveFormula;
                string[] strWGroup;
                Double dbFormulaValue = 0.0;
                string strPositiveCompareMode = "";
                string strWeakPositiveCompareMode = "";
                // A null formula passes this test and throws on Split; the catch then returns
                // "error".
                if (strPositiveFormula != "")
                {
                    // A formula must be exactly three space-separated tokens, and the first token
                    // is ignored. For example, "A >= NC*2.1" gives mode ">=" and expression
                    // "NC*2.1". Any other token count, including one caused by a double space,
                    // returns "error".
                    strPGroup = strPositiveFormula.Split(' ');
                    if (strPGroup.Length != 3)
                    { return "error"; }
                    strPositiveCompareMode = strPGroup[1];
                    strPositiveFormula = strPGroup[2];
                }
                if (strWeakPositiveFormula != "")
                {
                    strWGroup = strWeakPositiveFormula.Split(' ');
                    if(strWGroup .Length !=3)
                    { return "error"; }
                    strWeakPositiveCompareMode = strWGroup[1];
                    strWeakPositiveFormula = strWGroup[2];
                }
                
                // IndexOf matches both ">" and ">=". Here positive is tested first. An empty
                // positive operator goes to the else branch.
                if (strPositiveCompareMode.IndexOf(">") > -1)//大于
                {
                    //计算出阳性结果
                    if (strPositiveFormula != "")
                    {
                        //判断阳性结果
                        dbFormulaValue = GetFormulaValue(strNC, strPC, strPositiveFormula);
                        // Example: with NC "0.05", "NC*2.1" evaluates to 0.105, so OD 0.2 under
                        // ">" is positive. OD 0.09 falls through to the weak test, where "NC*1.5"
                        // gives 0.075 and marks the well weakly positive.
                        findResult = CalPosResult(dbODValue, strPositiveCompareMode, dbFormulaValue);
                    }
                    //只有当非阳性时再检测是否弱阳性
                    if (findResult != ZymaseSetting.PosResult)
                    { 
                        if (strWeakPositiveFormula != "")
                        {
                            //计算出弱阳性结果
                            dbFormulaValue = GetFormulaValue(strNC, strPC, strWeakPositiveFormula);
                            //判断弱阳性结果
                            findResult = CalWeakResult(dbODValue, strWeakPositiveCompareMode, dbFormulaValue);
                        }
                    }
                }
                else
                {
                    // For "<"-style or empty positive operators, the weak test runs first and the
                    // positive test can only upgrade its outcome.
                    if (strWeakPositiveFormula != "")
                    {
                        //计算出弱阳性结果
                        dbFormulaValue = GetFormulaValue(strNC, strPC, strWeakPositiveFormula);
                        //判断弱阳性结果
                        findResult = CalWeakResult(dbODValue, strWeakPositiveCompareMode, dbFormulaValue);
                    }
                    // The positive test runs only when the well is already weak or no weak formula
                    // exists, and only upgrades it: a miss leaves the weak (or negative) result.
                    if (findResult == ZymaseSetting.WeakResult || strWeakPositiveFormula =="")//只有弱阳性时再判断是否阳性
                    {
                        if (strPositiveFormula != "")
                        {
                            //计算出阳性结果
                            dbFormulaValue = GetFormulaValue(strNC, strPC, strPositiveFormula);
                            if (CalPosResult(dbODValue, strPositiveCompareMode, dbFormulaValue) == ZymaseSetting.PosResult) findResult = ZymaseSetting.PosResult;
                        }
                    }
                }
            }
            catch
            { findResult = "error"; }
            return findResult;
        }
        /// <summary>
        /// 判断结果
        /// </summary>
        /// <param name="dbODValue"></param>
        /// <param name="strPositiveCompareMode"></param>
        /// <returns></returns>
        private string CalPosResult(Double dbODValue, string strPositiveCompareMode, Double dobFormulaValue)
        {
            if (Double.IsNaN(dobFormulaValue)) throw new ParserException("公式无法计算");
            string findResult = ZymaseSetting.NegResult;
            try
            {
                // Only the exact operators ">", "=", "<", ">=" and "<=" are recognized; any other
                // mode leaves the negative label. "=" compares doubles exactly: the formula value
                // is rounded to three decimals, but the OD is not.
                switch (strPositiveCompareMode)
                {
                    case ">":
                        if (dbODValue > dobFormulaValue)
                            findResult = ZymaseSetting.PosResult;
                        break;
                    case "=":
                        if (dbODValue == dobFormulaValue)
                            findResult = ZymaseSetting.PosResult;
                        break;
                    case "<":
                        if (dbODValue < dobFormulaValue)
                            findResult = ZymaseSetting.PosResult;
                        break;
                    case ">=":
                        if (dbODValue >= dobFormulaValue)
                            findResult = ZymaseSetting.PosResult;
                        break;
                    case "<=":
                        if (dbODValue <= dobFormulaValue)
                            findResult = ZymaseSetting.PosResult;
                        break;
                    default:
                        break;
                }
            }
            catch
            { }
            return findResult;
        }

        private string CalWeakResult(Double dbODValue, string strPositiveCompareMode, Double dobFormulaValue)
        {
            // Works like CalPosResult, with the same operator set, but returns the weak-positive
            // label on a match.
            if (Double.IsNaN(dobFormulaValue)) throw new ParserException("公式无法计算");
            string findResult = ZymaseSetting.NegResult;
            try
            {
                switch (strPositiveCompareMode)
                {
                    case ">":
                        if (dbODValue > dobFormulaValue)
                            findResult = ZymaseSetting.WeakResult;
                        break;
                    case "=":
                        if (dbODValue == dobFormulaValue)
                            findResult = ZymaseSetting.WeakResult;
                        break;
                    case "<":
                        if (dbODValue < dobFormulaValue)
                            findResult = ZymaseSetting.WeakResult;
                        break;
                    case ">=":
                        if (dbODValue >= dobFormulaValue)
                            findResult = ZymaseSetting.WeakResult;
                        break;
                    case "<=":
                        if (dbODValue <= dobFormulaValue)
                            findResult = ZymaseSetting.WeakResult;
                        break;
                    default:
                        break;
                }
            }
            catch
            { }
            return findResult;
        }
        /// <summary>
        /// 计算阳性结果和阳性SD
        /// </summary>
        /// <param name="strNC"></param>
        /// <param name="strPC"></param>
        /// <param name="strFormula"></param>
        /// <returns></returns>
        public Double GetFormulaValue(string strNC, string strPC, string strFormula)
        {
            Double result = 0;
            // Plain text replacement: every "NC" and then every "PC" is replaced by the control
            // strings as given, so "NC*2.1" with NC "0.05" becomes "0.05*2.1".
            strFormula = strFormula.Replace("NC", strNC);
            strFormula = strFormula.Replace("PC", strPC);
            try
            {
                // The Parser result goes to text and back to double, then is rounded to three
                // decimals, so 0.10549 becomes 0.105. Any evaluation or conversion failure returns
                // NaN, not a threshold, and the well is graded "error".
                result = System.Math.Round(System.Convert.ToDouble(parser.Evaluate(strFormula).ToString()),3);
            }
            catch
            { result = Double.NaN; }

            return result;
        }
    }
}
