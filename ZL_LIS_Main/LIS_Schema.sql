-- LIS 数据库结构 (T-SQL), 以及程序启动所需的最少数据: 一个科室, 一个管理员, 本系统插件的功能登记
create table ZL_SYS_Dept (ZDeptID int IDENTITY(1,1) PRIMARY KEY, ZDeptCode1 varchar(20), ZDeptCode2 varchar(20), ZDeptName varchar(50))
create table ZL_SYS_Person (ZPersonID int IDENTITY(1,1) PRIMARY KEY, ZPersonName varchar(50), ZPersnLogin varchar(50), ZPassword varchar(50),
  ZPersonDept varchar(50), ZPersonDeptID varchar(20), ZPopedom varchar(20))
create table ZL_FUNC (ZL_ID int IDENTITY(1,1) PRIMARY KEY, ZL_FUNC_Name varchar(50), ZL_FUNC_Parent varchar(20), ZL_FUNC_Number int,
  ZL_FUNC_DLLName varchar(100), ZL_FUNC_Parameter varchar(200), ZL_FUNC_Status int, ZL_Remark varchar(100))
create table ZL_Base_Data (ZID int IDENTITY(1,1) PRIMARY KEY, ZName varchar(100), ZCode varchar(50), ZParentID varchar(20), ZStatus int)
create table ZL_InstrInfo (ZInstrID int IDENTITY(1,1) PRIMARY KEY, ZName varchar(100), ZCode varchar(50), ZGraph bit, ZDeptID varchar(20),
  ZDefSample varchar(20), ZStatus int, ZCheckSort varchar(20), ZOpenD int, ZOpenP int)
create table ZL_ItemInfo (ZItemID int IDENTITY(1,1) PRIMARY KEY, ZItemName varchar(100), ZItemCode varchar(50), ZItemNumber int, ZItemInstr varchar(20),
  ZCheckMethod varchar(20), ZUnit varchar(20), ZValidity int, ZHEndanger varchar(20), ZLEndange varchar(20), ZDataType varchar(20),
  ZItemDigits varchar(10), ZConRate varchar(20), ZSecondCount varchar(50), ZInterface varchar(50))
create table ZL_ItemReference (ZID int IDENTITY(1,1) PRIMARY KEY, ZItemID varchar(20), ZSex varchar(10), ZUAge int, ZLAge int,
  ZReference varchar(100), ZUReference varchar(20), ZLReference varchar(20))
create table ZL_CalItem (ZID int IDENTITY(1,1) PRIMARY KEY, ZItemInstr varchar(20), ZItem varchar(20), ZItemA varchar(20), ZItemB varchar(20), ZFormula varchar(200))
create table ZL_CommonResult (ZID int IDENTITY(1,1) PRIMARY KEY, ZItemID varchar(20), ZCode varchar(20), ZName varchar(200), ZDefault varchar(10))
-- 按位置读取 (RePrintSampelCodeFrm): 1 姓名, 4 性别
create table ZL_Patient (ZPatientID varchar(50) PRIMARY KEY, ZName varchar(50), ZAge varchar(10), ZAgeUnit varchar(10), ZSex varchar(10),
  ZBirthday datetime, ZInterfaceID varchar(50), ZInCode varchar(50), ZInDept varchar(20), ZBedNo varchar(20), ZPatientSort varchar(20))
create table ZL_Report (ZReportID int IDENTITY(1,1) PRIMARY KEY, ZCheckSort varchar(20), ZReportType varchar(20), ZPatientID varchar(50),
  ZPatientName varchar(50), ZSex varchar(10), ZAge varchar(10), ZAgeUnit varchar(10), ZPatientSort varchar(20), ZBooldType varchar(20),
  ZDeptID varchar(20), ZPatientInNum varchar(50), ZBedNo varchar(20), ZDoctorID varchar(20), ZApplyTime datetime, ZReportStatus int,
  ZSampleSort varchar(20), ZSampelAccept varchar(20), ZSampelAcceptTime datetime, ZCheckNumber varchar(20), ZCheckLab varchar(20),
  ZCheckInsID varchar(20), ZCheckInsName varchar(100), ZCheckDoctor varchar(20), ZCheckTime datetime, ZExamineDoctor varchar(20),
  ZExamineTime datetime, ZIsDangerStatus varchar(10), ZDiagnose varchar(200), ZReportRemark varchar(200), ZCheckState varchar(20),
  ZIsPrint varchar(10), ZPrintTime datetime, ZExt1 varchar(10))
create table ZL_Report_Result (ZID int IDENTITY(1,1) PRIMARY KEY, ZReportID varchar(20), ZitemID varchar(20), ZItemName varchar(100),
  ZItemCode varchar(50), ZItemNumber int, ZMethodName varchar(50), ZResult varchar(100), ZOriginal varchar(100), ZItemUnitName varchar(20),
  ZReference varchar(100), ZRefHigh varchar(20), ZRefLow varchar(20), ZItemIsEndanger varchar(10), ZUEndangerHigh varchar(20),
  ZUEndangerLow varchar(20), ZResultStatus int, ZOverRef varchar(10))
create table ZL_Report_Img (ZImgID int IDENTITY(1,1) PRIMARY KEY, ZReportID varchar(20), ZImgName varchar(100), ZImgNumber varchar(10), ZImg image)
create table ZL_InsResult (ZInsResultID int IDENTITY(1,1) PRIMARY KEY, ZInsID varchar(20), ZResultID varchar(50), ZDateTime datetime,
  ZValidity int, ZType varchar(20), ZFlag int, ZCdate datetime)
create table ZL_InsResult_Detailed (ZID int IDENTITY(1,1) PRIMARY KEY, ZInsResultID varchar(20), ZItemCode varchar(50), ZNumber varchar(20),
  ZValue varchar(100), ZStatus int, ZOD varchar(20), ZCuttof varchar(20))
create table ZL_InsResult_Img (ZImgID int IDENTITY(1,1) PRIMARY KEY, ZInsResultID varchar(20), ZImgName varchar(100), ZImgType varchar(20),
  ZImgNumber varchar(10), ZImg image)
-- 按位置读取 (RePrintSampelCodeFrm): 0 条码号, 2 组合名称, 3 病人, 4 标本类型, 10 检验类别
create table ZL_AppGroup (ZAppGroupID int IDENTITY(1,1) PRIMARY KEY, ZGroupID varchar(20), ZAppGroupName varchar(100), ZAppPatientID varchar(50),
  ZSampleID varchar(20), ZCreate varchar(50), ZCreateTime datetime, ZApplyTime datetime, ZStatus varchar(10), ZRemark varchar(200), ZCheckSort varchar(20))
create table ZL_AppItem (ZAppItemID int IDENTITY(1,1) PRIMARY KEY, ZApplyGroupID varchar(20), ZItemID varchar(20), ZItemName varchar(100),
  ZGroupID varchar(20), ZSampleID varchar(20), ZCreat varchar(50), ZCreatTime datetime)
-- 项目组合目录 (检验报告的添加组合, 样品条码的申请)
create table ZL_ItemGroup (ZGroupID int IDENTITY(1,1) PRIMARY KEY, ZGroupName varchar(100), ZCheckSort varchar(20), ZSampleID varchar(20))
create table ZL_ItemGroupDetail (ZID int IDENTITY(1,1) PRIMARY KEY, ZGroupID varchar(20), ZItemID varchar(20))
-- 酶标仪 (ZALNOREN): 项目判定参数, 板模板及其孔, 测试任务及其孔结果
create table ZL_ZALNORENItemParameter (ZID int IDENTITY(1,1) PRIMARY KEY, ZItemID varchar(20), ZPosFormula varchar(200), ZWeakPosFormula varchar(200),
  ZCuttofFormula varchar(200), ZPosLow varchar(20), ZPosHigh varchar(20), ZNegLow varchar(20), ZNegHigh varchar(20))
create table ZL_ZALNORENTemplate (ZID varchar(50) PRIMARY KEY, ZTemplateName varchar(100), ZStatus bit)
create table ZL_ZALNORENTemplate_Detail (ZID varchar(50), ZTemplateID varchar(50), ZSampleCode varchar(20), FItemID varchar(20), ZHole varchar(10), ZRow varchar(10), ZColumn varchar(10))
create table ZL_ZALNORENResult (ZMBYResultID int IDENTITY(1,1) PRIMARY KEY, ZInstrID varchar(20), ZItemID varchar(20), ZBC varchar(20), ZNC varchar(20),
  ZPC varchar(20), ZCuttof varchar(20), ZDateTime datetime)
create table ZL_MBYresult_detail (ZID int IDENTITY(1,1) PRIMARY KEY, ZResultID varchar(20), ZHoleID varchar(10), ZRow varchar(10), ZColumn varchar(10),
  ZResult varchar(20), ZOD varchar(20), ZCuttof varchar(20), ZSampleCode varchar(20), ZType varchar(10))
create table Lis_Ins_Result (FTaskID varchar(50) PRIMARY KEY, FInstrID varchar(20), FResultID varchar(50), FDate varchar(20), FTransFlag int)
create table Lis_Ins_Result_Detail (FID varchar(50) PRIMARY KEY, FTaskID varchar(50), FItemCode varchar(50), FValue varchar(100))
GO
insert into ZL_SYS_Dept (ZDeptCode1, ZDeptCode2, ZDeptName) values ('01', 'JYK', '检验科')
insert into ZL_SYS_Person (ZPersonName, ZPersnLogin, ZPassword, ZPersonDept, ZPersonDeptID, ZPopedom) values ('管理员', 'admin', 'admin', '检验科', '1', '管理员')
-- 检验报告 (按用户科室第一台仪器打开)
insert into ZL_FUNC (ZL_FUNC_Name, ZL_FUNC_Parent, ZL_FUNC_Number, ZL_FUNC_DLLName, ZL_FUNC_Parameter, ZL_FUNC_Status, ZL_Remark)
  values ('136', '1', 136, 'ZL_CheckReport.dll', 'ZL_CheckReport.CheckReportBaseFrm', 1, '检验报告')
-- 检验申请 (主选项卡 检验申请 按名称打开)
insert into ZL_FUNC (ZL_FUNC_Name, ZL_FUNC_Parent, ZL_FUNC_Number, ZL_FUNC_DLLName, ZL_FUNC_Parameter, ZL_FUNC_Status, ZL_Remark)
  values ('检验申请', '1', 1, 'ZL_SampleCode.dll', 'ZL_SampleCode.SampleApplyFrm', 1, '检验申请')
