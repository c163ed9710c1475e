/*
 * Pairs a sample sort label with a current sequence number, which is kept as text and can be
 * advanced by one.
 */
using System;

namespace TorneBex
{
    class ClassSampleSort
    {
        private string _SampleSort;

        public string SampleSort
        {
            get { return _SampleSort; }
            set { _SampleSort = value; }
        }
        private string _CurrNo;

        public string CurrNo
        {
            get { return _CurrNo; }
            set {
                    try
                    {
                        // The setter keeps only text that Convert.ToInt16 accepts, meaning
                        // integers from -32768 to 32767; anything else is silently dropped and the
                        // old value stays. The constructor writes the field directly and skips
                        // this check.
                        Int16 strTmp = System.Convert.ToInt16(value);
                       _CurrNo = value;
                    }
                    catch
                    { }
                }
        }
        public ClassSampleSort(string SampleSort,string CurrNo)
        {
            this._SampleSort =SampleSort;
            this._CurrNo = CurrNo;
        }
        public ClassSampleSort()
        { }
        /// <summary>
        /// 序号增加1
        /// </summary>
        public void StepAddCurrNo()
        {
            try
            {
                // Example: "41" becomes "42". At "32767" the sum 32768 is outside Int16 range, so
                // the setter rejects it and the number stops there. A non-numeric CurrNo throws,
                // and the value is left unchanged.
                int strCurrNo = System.Convert.ToInt16(this._CurrNo) + 1;
                this.CurrNo = strCurrNo.ToString();
            }
            catch
            { }
        }
    }
}
