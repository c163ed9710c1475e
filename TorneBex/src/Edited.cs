namespace TorneBex
{
    #region 事件聲明

    /// <summary>
    /// 定義函數調用事件，傳入引數
    /// </summary>
    public delegate void FunctionHandler(object sender, FunctionEventArgs e);

    /// <summary>
    /// 定義錯誤發生的事件，傳入錯誤訊息的EVENTARG
    /// </summary>
    public delegate void ErrorHandler(object sender, ErrorEventArgs e);

    /// <summary>
    /// 修改事件
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="ColumnName"></param>
    public delegate void Edited(object Sender, string ColumnName);

    #endregion 事件聲明
}
