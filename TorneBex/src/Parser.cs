/*
 * Evaluates a grading formula (numbers, + - * /, parentheses) with the main program's
 * FormulaGenerator; a formula that cannot be evaluated raises ParserException.
 */
using ZL_LIS_Main;

namespace TorneBex
{
    class Parser
    {
        public object Evaluate(string strExpression)
        {
            try
            {
                return FormulaGenerator.EvaluationResult(strExpression);
            }
            catch (System.Exception ex)
            {
                throw new ParserException(ex.Message);
            }
        }
    }
}
