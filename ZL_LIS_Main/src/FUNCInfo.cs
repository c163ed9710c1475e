/*
 * The two-argument constructor loads three DataSets at once: active instruments of the user's
 * department, active ZL_FUNC rows, and ZID/ZName pairs under parent 11. Each loader shows its own
 * error and leaves its field null, so callers must check them.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ZL_LIS_Main
{
	/// <summary>
	/// FUNCInfo 的摘要说明。
	/// 为系统常规模块检验方法等信息加载。
	/// </summary>
	public class FUNCInfo
	{
		public ConnSQL connSQL;
		public DataSet dsPerson;
        public DataSet dsInstr;
		public DataSet dsFunc;
		public DataSet dsFuncCommon;

		public FUNCInfo()
		{
		}

		public FUNCInfo(ConnSQL csql, DataSet DSPerson)
		{
			this.connSQL = csql;
			this.dsPerson = DSPerson;
			LoadInstr();
			LoadFunc();
			LoadFuncCommon();
		}
		//设置用户所在科室的仪器信息
		private void LoadInstr()
		{
			try
			{
				// The department comes from the first person row, so an empty dsPerson is reported
				// as an error; doubled quotes keep the ID inside its literal.
				string sql = "select * from ZL_InstrInfo where ZDeptID='"+this.dsPerson.Tables[0].Rows[0]["ZPersonDeptID"].ToString().Replace("'", "''")+"' and ZStatus=1";
                this.dsInstr = this.connSQL.query(sql);
			}
			catch(Exception err)
			{
				CommMessageBoxShow.ShowErrorMessage(err.ToString(),"错误");
			}
		}
		//设置检验类型方法
		private void LoadFunc()
		{
			try
			{
				string sqlFunc="select * from ZL_FUNC where ZL_FUNC_Status=1";
				this.dsFunc = this.connSQL.query(sqlFunc);
			}
			catch(Exception err)
			{
				CommMessageBoxShow.ShowErrorMessage(err.ToString(),"错误");
			}
		}
		//常规检验方法
		private void LoadFuncCommon()
		{
			try
			{
				string sqlFuncCommon="select ZID,ZName from ZL_Base_Data where  ZParentID='11' And ZStatus=1";
				this.dsFuncCommon = this.connSQL.query(sqlFuncCommon);
			}
			catch(Exception err)
			{
				CommMessageBoxShow.ShowErrorMessage(err.ToString(),"错误");
			}
		}
	}
}
