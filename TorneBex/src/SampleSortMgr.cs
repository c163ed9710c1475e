/*
 * Tracks running sample numbers for each sample type (S, NC, QC, BC, PC and CO) and which type is
 * currently selected. Callers select a type with SetCurrSampleSort before stepping or setting its
 * number, because both act on the current type. The current type is null until then, and also when
 * the given code is not in the list.
 */
using System.Collections.Generic;

namespace TorneBex
{
    class SampleSortMgr
    {
        /// <summary>
        /// 保存样本号管理类
        /// </summary>
        private  List<ClassSampleSort> _listSamplesort = new List<ClassSampleSort>();

        private ClassSampleSort _CurrSampleSort;

        public List<ClassSampleSort> listSamplesort
        {
            get { return _listSamplesort; }
            set { _listSamplesort = value; }
        }

        public ClassSampleSort CurrSampleSort
        {
            get { return _CurrSampleSort; }
            set { _CurrSampleSort = value; }
        }

        public SampleSortMgr()
        {
            LoadSampleSorts();
        }

        /// <summary>
        /// 从0开始重新累加样本号
        /// </summary>
        public void ReLoadSampleNo()
        {
            foreach (ClassSampleSort s in _listSamplesort)
            {
                // Only types holding a number are reset to "0". Types that are still empty, as NC,
                // BC, PC and CO are after loading, stay empty.
                if (s.CurrNo != "")
                {
                    s.CurrNo = "0";
                }
            }
        }

        private void LoadSampleSorts()
        {
            //S号、QC号从0开始 其它均从"" 开始
            _listSamplesort.Add(new ClassSampleSort("S", "0"));
            _listSamplesort.Add(new ClassSampleSort("NC", ""));
            _listSamplesort.Add(new ClassSampleSort("QC", "0"));
            _listSamplesort.Add(new ClassSampleSort("BC", ""));
            _listSamplesort.Add(new ClassSampleSort("PC", ""));
            _listSamplesort.Add(new ClassSampleSort("CO", ""));
        }

        /// <summary>
        /// 设置当前样本选中的样本号类型，主要用于累加样本号处理
        /// </summary>
        /// <param name="strSampleSort"></param>
        public void SetCurrSampleSort(string strSampleSort)
        {
            // Matches the code exactly. An unknown code gives null, and the two methods below then
            // throw NullReferenceException.
            _CurrSampleSort = _listSamplesort.Find(delegate(ClassSampleSort s) { return s.SampleSort == strSampleSort; });
        }

        /// <summary>
        /// 当前样本种类号加1
        /// </summary>
        public void StepAddCurrNo()
        {
            _CurrSampleSort.StepAddCurrNo();
        }

        /// <summary>
        /// 从数据库加载当前样本号（在仪器软件启动时调用）
        /// </summary>
        /// <param name="strCurrNo"></param>
        public void SetCurrSampleNo(string strCurrNo)
        {
            // Replaces the current type's number with the given text as it is.
            _CurrSampleSort.CurrNo = strCurrNo;
        }
    }
}
