/*
 * Reprints one sample's barcode label from a scanned or typed code. Enter passes the trimmed code
 * to PrintCode. GetInfo then reads the request and patient rows through the shared ConnSQL, names
 * the category and sample type from the in-memory tables, and prints through PrintSampleCode. On
 * success the form closes; on failure the box is cleared for the next scan.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ZL_LIS_Main;

namespace ZL_SampleCode
{
	/// <summary>
	/// 补打样品条形码
	/// </summary>
	public partial class RePrintSampelCodeFrm : System.Windows.Forms.Form
	{
		private ConnSQL CSQL;
		private PrintSampleCode Psc;
		private DataSet dsCheckSort,dsSampleType;
		private string PrinterCodeName;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public RePrintSampelCodeFrm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
		/// <summary>
		/// Only this constructor fills the fields that GetInfo needs.
		/// </summary>
		public RePrintSampelCodeFrm(ConnSQL csql,PrintSampleCode psc,DataSet DSCheckSort,DataSet DsSampleType,string strPN)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			CSQL=csql;
			Psc=psc;
			dsCheckSort=DSCheckSort;
			dsSampleType=DsSampleType;
			PrinterCodeName=strPN;
		}
		#region 窗体事件
		private void RePrintSampelCodeFrm_Load(object sender, System.EventArgs e)
		{

		}
		#endregion
		#region 处理事件
		/// <summary>
		/// A blank or whitespace-only entry is ignored, so an empty Enter does nothing.
		/// </summary>
		private void txtCoed_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Return)
			{
				if(this.txtCoed.Text.Trim()!="")
					PrintCode(this.txtCoed.Text.Trim());
			}
		}
		
		#endregion
		#region 处理事件
		/// <summary>
		/// 打印条码
		/// </summary>
		/// <param name="strSampleID"></param>
		private void PrintCode(string strSampleID)
		{
			try
			{
				bool bl=GetInfo(strSampleID);
				if(bl)
				{
					this.Close();
				}
				else
				{
					txtCoed.Text="";
					txtCoed.Focus();
				}
			}
			catch{}
		}


		/// <summary>
		/// 获取样品详细信息
		/// </summary>
		/// <returns></returns>
		private bool GetInfo(string strSampleID)
		{
			bool bl=false;
			try
			{
				// Doubling single quotes keeps the code inside the SQL string literal.
				string strSql="select *  FROM ZL_AppGroup where ZAppGroupID='"+strSampleID.Replace("'","''")+"'";
				DataSet Ds=CSQL.query(strSql);
				if(Ds!=null&&Ds.Tables.Count>0&&Ds.Tables[0].Rows.Count>0)
				{
					DataRow dr=Ds.Tables[0].Rows[0];
					// Column 3 of the request row is the patient key.
					strSql="SELECT * FROM ZL_Patient where ZPatientID='"+dr[3].ToString().Replace("'","''")+"'";
					DataSet Dsp=CSQL.query(strSql);
					if(Dsp!=null&&Dsp.Tables.Count>0&&Dsp.Tables[0].Rows.Count>0)
					{
						string strCheckSort=GetCheckSort(dr[10].ToString());
						string strSampleType=GetSampleType(dr[4].ToString());
						// The printed date is always today's date, not a stored one.
						Psc.PrintCode(dr[2].ToString(),dr[0].ToString(),DateTime.Now.ToString("yyyy-MM-dd"),
							Dsp.Tables[0].Rows[0][1].ToString(),
							Dsp.Tables[0].Rows[0][4].ToString(),
							"门诊",
							strCheckSort,strSampleType,"1",PrinterCodeName,1);
						// This is true only when both rows were found and printing returned
						// without throwing.
						bl=true;
					}
				}
				if(!bl)
				{
					CommMessageBoxShow.ShowErrorMessage("打印样品条码失败，请重试！","提示");
				}
			}
			catch
			{
				CommMessageBoxShow.ShowErrorMessage("打印样品条码失败，请重试！","提示");
			}
			return bl;
		}
		
		private string GetSampleType(string strSID)
		{
			try
			{
				// Returns ZName of the first row whose ZID matches. If nothing matches or an
				// exception is thrown, it returns an empty string.
				DataView dv=new DataView(dsSampleType.Tables[0],"ZID='"+strSID+"'","",DataViewRowState.CurrentRows);
				if(dv.Count>0)
				{
					return dv[0]["ZName"].ToString();
				}
			}
			catch{}
			return "";
		}

		
		private string GetCheckSort(string strCID)
		{
			try
			{
				DataView dv=new DataView(dsCheckSort.Tables[0],"ZID='"+strCID+"'","",DataViewRowState.CurrentRows);
				if(dv.Count>0)
				{
					return dv[0]["ZName"].ToString();
				}
			}
			catch{}
			return "";
		}

		
#endregion
	}
}
