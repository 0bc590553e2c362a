using System;
using System.Collections.Generic;

using SAPbobsCOM;

namespace BxPPSDALModules
{
	/// <summary>
	/// SAP B1 DI BO Documents General Interface
	/// </summary>
	public abstract class SBODIBODocuments :
		BxPPSDALModules.SBODIBOBase<SAPbobsCOM.Documents>
	{
		/// <summary>
		/// 배치번호 참조 카운터
		/// </summary>
		protected int myDocLineBatchIdxTmp;

		/// <summary>
		/// 시리얼번호 참조 카운터
		/// </summary>
		protected int myDocLineSerialIdxTmp;

		/// <summary>
		/// BIN 번호 참조 카운터
		/// </summary>
		protected int myDocLineBinLocationIdxTmp;

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="company">DI COM 회사 객체 참조</param>
		/// <param name="boType">DI BO 객체 유형</param>
		protected SBODIBODocuments(SAPbobsCOM.Company company, SAPbobsCOM.BoObjectTypes boType)
			: base(company, boType)
		{
			// 라인 아이템 서브객체 카운터 초기화
			InitDocLineInternal();
		}

		///************************************************************/
		/// <summary>
		/// Documents 참조 반환. DI-COM API 객체, 일반적인 용도로 사용할 수는 없음.
		/// </summary>
		protected SAPbobsCOM.Documents Documents
		{
			get
			{
				// Returns the live COM object, which is null after Dispose.
				return myDIBO;
			}
		}

		///************************************************************/
		/// <summary>
		/// Documents 객체의 UserFields.Fields 참조 반환
		/// 일반적으로 쓰이는 용도는 아님.
		/// </summary>
		protected override SAPbobsCOM.Fields UserFields
		{
			get
			{
				// Header user fields; SetFieldValuesFromDataTableRow writes through this.
				return myDIBO.UserFields.Fields;
			}
		}

		///************************************************************/
		/// <summary>
		/// Documents 객체를 Primary Key로 검색
		/// </summary>
		/// <param name="absEntry">문서번호</param>
		/// <returns>찾았으면 true</returns>
		public bool GetByKey(int absEntry)
		{
			bool result = myDIBO.GetByKey(absEntry);
			// The lookup result is only logged, never thrown, and the field trace is not included.
			Log(GetType().Name + (result ? "" : " not") + " found for GetByKey(" + absEntry + ")", false);

			return result;
		}

		/// <summary>
		/// 추가/수정/삭제 처리 및 로그 기록. Base 클래스 재정의
		/// </summary>
		/// <param name="errorCode">리턴값</param>
		/// <param name="command">추가/수정/삭제 여부</param>
		/// <param name="throwExceptionOnError">예외 발생 여부</param>
		/// <returns>발생한 예외의 Stack Trace.</returns>
		protected string AddRemoveUpdateInner(int errorCode, AddRemoveUpdateEnum command, bool throwExceptionOnError)
		{
			// DocNum is read only after a successful call; on failure -1 is logged instead.
			// GetType().Name gives the concrete subclass, e.g. "SBODIBOPurchaseOrders document".
			return AddRemoveUpdate(errorCode, command, GetType().Name + " document",
				errorCode == 0 ? myDIBO.DocNum : -1, "DocNum", throwExceptionOnError);
		}

		/// <summary>
		/// 도큐먼트 삭제
		/// </summary>
		/// <param name="throwExceptionOnError">예외 발생 여부</param>
		/// <returns>발생한 예외의 Stack Trace.</returns>
		public string Remove(bool throwExceptionOnError)
		{
			// The DI return code is passed straight through; zero means success, and any other
			// value triggers the error path.
			return AddRemoveUpdateInner(myDIBO.Remove(), AddRemoveUpdateEnum.Remove, throwExceptionOnError);
		}

		/// <summary>
		/// 도큐먼트 추가
		/// </summary>
		/// <param name="throwExceptionOnError">예외 발생 여부</param>
		/// <returns>발생한 예외의 Stack Trace.</returns>
		public string Add(bool throwExceptionOnError)
		{
			return AddRemoveUpdateInner(myDIBO.Add(), AddRemoveUpdateEnum.Add, throwExceptionOnError);
		}

		/// <summary>
		/// 도큐먼트 업데이트
		/// </summary>
		/// <param name="throwExceptionOnError">예외 발생 여부</param>
		/// <returns>발생한 예외의 Stack Trace.</returns>
		public string Update(bool throwExceptionOnError)
		{
			return AddRemoveUpdateInner(myDIBO.Update(), AddRemoveUpdateEnum.Update, throwExceptionOnError);
		}

		/// <summary>
		/// 손수작성여부
		/// </summary>
		public bool HandWritten
		{
			get
			{
				// Any value other than tYES reads as false.
				return myDIBO.HandWritten == BoYesNoEnum.tYES ? true : false;
			}
			set
			{
				myDIBO.HandWritten = value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
			}
		}
		/// <summary>
		/// 전표날짜
		/// </summary>
		public DateTime DocDate
		{
			get
			{
				return myDIBO.DocDate;
			}
			set
			{
				myDIBO.DocDate = value;

				SetUpdatedField("DocDate", value);
			}
		}
		/// <summary>
		/// 적용일
		/// </summary>
		public DateTime TaxDate
		{
			get
			{
				return myDIBO.TaxDate;
			}
			set
			{
				myDIBO.TaxDate = value;

				SetUpdatedField("TaxDate", value);
			}
		}
		/// <summary>
		/// 필요일
		/// </summary>
		public DateTime DocDueDate
		{
			get
			{
				return myDIBO.DocDueDate;
			}
			set
			{
				myDIBO.DocDueDate = value;

				SetUpdatedField("DocDueDate", value);
			}
		}
		/// <summary>
		/// 레퍼런스2
		/// </summary>
		public string Reference2
		{
			get
			{
				return myDIBO.Reference2;
			}
			set
			{
				myDIBO.Reference2 = value;

				SetUpdatedField("Reference2", value);
			}
		}
		/// <summary>
		/// 참고사항
		/// </summary>
		public string Comments
		{
			get
			{
				return myDIBO.Comments;
			}
			set
			{
				myDIBO.Comments = value;

				SetUpdatedField("Comments", value);
			}
		}
		/// <summary>
		/// 고객코드/공급업체코드
		/// </summary>
		public string CardCode
		{
			get
			{
				return myDIBO.CardCode;
			}
			set
			{
				myDIBO.CardCode = value;

				SetUpdatedField("CardCode", value);
			}
		}
		/// <summary>
		/// 프로젝트 코드
		/// </summary>
		public string Project
		{
			get
			{
				return myDIBO.Project;
			}
			set
			{
				myDIBO.Project = value;

				SetUpdatedField("Project", value);
			}
		}
		public string JournalMemo
		{
			get
			{
				return myDIBO.JournalMemo;
			}
			set
			{
				myDIBO.JournalMemo = value;

				SetUpdatedField("JournalMemo", value);
			}
		}
		public string NumAtCard
		{
			get
			{
				return myDIBO.NumAtCard;
			}
			set
			{
				myDIBO.NumAtCard = value;

				SetUpdatedField("NumAtCard", value);
			}
		}
		/// <summary>
		/// 시리즈
		/// </summary>
		public int Series
		{
			get
			{
				return myDIBO.Series;
			}
			set
			{
				myDIBO.Series = value;

				SetUpdatedField("Series", value);
			}
		}

		///************************************************************/
		/// <summary>
		/// Document_Lines에 Row 추가
		/// </summary>
		public void Document_Lines_Add()
		{
			myDIBO.Lines.Add();
			// The counters are per line, so a new line starts batch, serial and bin counts from
			// zero again.
			InitDocLineInternal();
		}

		/// <summary>
		/// 품목코드
		/// </summary>
		public string Document_Lines_ItemCode
		{
			get
			{
				return myDIBO.Lines.ItemCode;
			}
			set
			{
				myDIBO.Lines.ItemCode = value;

				// The key uses the LineNum of the row the Lines cursor is on when the setter runs.
				// Set values after Document_Lines_Add or Document_Lines_SetCurrentLine, not
				// before.
				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].ItemCode", value);
			}
		}

		/// <summary>
		/// 행별 기반유형 읽을 때, 입력할 때 유효한 enum으로 변환 후 읽음.
		/// </summary>
		public enum Document_Lines_BaseTypeEnum
		{
			Undefined = -1,
			oProductionOrders = 202,
			bodt_PurchaseDeliveryNote = 20,
			bodt_PurchaseOrder = 22,
		}

		/// <summary>
		/// 말그대로 행 기반 ItemType이 반환됨. Documents.Lines.ItemType 이게 아님
		/// </summary>
		public Document_Lines_BaseTypeEnum Document_Lines_BaseType
		{
			get
			{
				// The cast does no validation. A base type outside the enum comes back as an
				// unnamed numeric value, and Undefined writes -1.
				return (Document_Lines_BaseTypeEnum)myDIBO.Lines.BaseType;
			}
			set
			{
				myDIBO.Lines.BaseType = (int)value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].BaseType", value);
			}
		}

		/// <summary> TransactionType을 행별로 지원함 </summary>
		public SBODIVVBoTransactionTypeEnum Document_Lines_TransactionType
		{
			get
			{
				return myDIBO.Lines.TransactionType;
			}
			set
			{
				myDIBO.Lines.TransactionType = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].TransactionType", value);
			}
		}

		/// <summary>
		/// 기반문서번호
		/// </summary>
		public int Document_Lines_BaseEntry
		{
			get
			{
				return myDIBO.Lines.BaseEntry;
			}
			set
			{
				myDIBO.Lines.BaseEntry = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].BaseEntry", value);
			}
		}
		public int Document_Lines_BaseLine
		{
			get
			{
				return myDIBO.Lines.BaseLine;
			}
			set
			{
				myDIBO.Lines.BaseLine = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].BaseLine", value);
			}
		}
		public string Document_Lines_AccountCode
		{
			get
			{
				return myDIBO.Lines.AccountCode;
			}
			set
			{
				myDIBO.Lines.AccountCode = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].AccountCode", value);
			}
		}
		/// <summary>
		/// Reads and writes the same CostingCode as Document_Lines_CostingCode, and logs under that
		/// name.
		/// </summary>
		public string Document_Lines_DistibutionRule
		{
			get
			{
				return myDIBO.Lines.CostingCode;
			}
			set
			{
				myDIBO.Lines.CostingCode = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].CostingCode", value);
			}
		}
		public string Document_Lines_CostingCode
		{
			get
			{
				return myDIBO.Lines.CostingCode;
			}
			set
			{
				myDIBO.Lines.CostingCode = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].CostingCode", value);
			}
		}

		/// <summary>
		/// 단가
		/// </summary>
		public double Document_Lines_UnitPrice
		{
			get
			{
				return myDIBO.Lines.UnitPrice;
			}
			set
			{
				myDIBO.Lines.UnitPrice = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].UnitPrice", value);
			}
		}
		/// <summary>
		/// 수량
		/// </summary>
		public double Document_Lines_Quantity
		{
			get
			{
				return myDIBO.Lines.Quantity;
			}
			set
			{
				myDIBO.Lines.Quantity = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].Quantity", value);
			}
		}
		/// <summary>
		/// 창고코드
		/// </summary>
		public string Document_Lines_WarehouseCode
		{
			get
			{
				return myDIBO.Lines.WarehouseCode;
			}
			set
			{
				myDIBO.Lines.WarehouseCode = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].WarehouseCode", value);
			}
		}
		/// <summary>
		/// 프로젝트코드
		/// </summary>
		public string Document_Lines_ProjectCode
		{
			get
			{
				return myDIBO.Lines.ProjectCode;
			}
			set
			{
				myDIBO.Lines.ProjectCode = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].ProjectCode", value);
			}
		}
		/// <summary>
		/// 계수1
		/// </summary>
		public double Document_Lines_Factor1
		{
			get
			{
				return myDIBO.Lines.Factor1;
			}
			set
			{
				myDIBO.Lines.Factor1 = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].Factor1", value);
			}
		}
		/// <summary>
		/// 계수2
		/// </summary>
		public double Document_Lines_Factor2
		{
			get
			{
				return myDIBO.Lines.Factor2;
			}
			set
			{
				myDIBO.Lines.Factor2 = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].Factor2", value);
			}
		}

		/// <summary>
		/// 라인에서 UDF 읽기.
		/// DI API 오동작에 대한 부수효과를 예방하기 위해서가 목적이지만, 
		/// 그렇다고 항상 이걸 써야하고, 지역변수에 연결하면 안됨.
		/// 무조건 연결 끊고 사용하세요.
		/// </summary>
		/// <param name="name">UDF 필드명. U_ 없어도 됨</param>
		/// <returns>UDF 값</returns>
		public object Document_Lines_GetUserFieldValue(string name)
		{
			// Goes through the current line's user fields on every call instead of holding a Field
			// object.
			return myDIBO.Lines.UserFields.Fields.Item(name).Value;
		}

		/// <summary>
		/// 수량[재고단위]
		/// </summary>
		public double Document_Lines_InventoryQuantity
		{
			get
			{
				return myDIBO.Lines.InventoryQuantity;
			}
			set
			{
				myDIBO.Lines.InventoryQuantity = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].InventoryQuantity", value);
			}
		}

		/// <summary>
		/// 라인에서 UDF 설정.
		/// </summary>
		/// <param name="name">UDF 필드명. U_ 없어도 됨</param>
		/// <param name="value">설정할 UDF 값</param>
		public void Document_Lines_SetUserFieldValue(string name, object value)
		{
			// Writes to whichever line the Lines cursor is on.
			myDIBO.Lines.UserFields.Fields.Item(name).Value = value;

			SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "]." + name, value);
		}

		/// <summary>
		/// 헤더에서 UDF 읽기
		/// </summary>
		/// <param name="name">UDF 필드명. U_ 없어도 됨</param>
		/// <returns>UDF 값</returns>
		public object Document_GetUserFieldValue(string name)
		{
			return myDIBO.UserFields.Fields.Item(name).Value;
		}

		/// <summary>
		/// 헤더에 UDF 설정
		/// </summary>
		/// <param name="name">UDF 필드명. U_ 없어도 됨</param>
		/// <param name="value">설정할 UDF 값</param>
		public void Document_SetUserFieldValue(string name, object value)
		{
			myDIBO.UserFields.Fields.Item(name).Value = value;

			// Header UDF entries are logged as "UserFields.Value name", unlike the indexed line
			// keys.
			SetUpdatedField("UserFields.Value " + name, value);
		}


		///************************************************************/

		/// <summary>
		/// 라인 아이템 서브객체 카운터 초기화
		/// </summary>
		protected void InitDocLineInternal()
		{
			myDocLineBatchIdxTmp = 0;
			myDocLineSerialIdxTmp = 0;
			myDocLineBinLocationIdxTmp = 0;
		}

		/// <summary>
		/// 라인에 배치번호 행 추가
		/// </summary>
		public void Document_Lines_BatchNumbers_Add()
		{
			myDIBO.Lines.BatchNumbers.Add();

			// Counts Add calls on the current line. It is 0 before the first Add and equals the
			// number of added rows afterwards. Example: after two Adds on a line, batch values are
			// logged as BatchNumbers[2].
			myDocLineBatchIdxTmp++;
		}

		/// <summary>
		/// 배치번호
		/// </summary>
		public string Document_Lines_BatchNumbers_BatchNumber
		{
			get
			{
				return myDIBO.Lines.BatchNumbers.BatchNumber;
			}
			set
			{
				myDIBO.Lines.BatchNumbers.BatchNumber = value;

				// The logged index is this class's counter, not the position of the BatchNumbers
				// cursor.
				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].BatchNumbers[" + myDocLineBatchIdxTmp + "].BatchNumber", value);
			}
		}
		/// <summary>
		/// 수량
		/// </summary>
		public decimal Document_Lines_BatchNumbers_Quantity
		{
			get
			{
				// Converted back to decimal, so callers never see the DI double directly.
				return BxLibCore.BxCoreUtility.DoubleToDecimal(myDIBO.Lines.BatchNumbers.Quantity);
			}
			set
			{
				// The quantity is kept as decimal on this side and converted to double for the DI
				// API.
				myDIBO.Lines.BatchNumbers.Quantity = BxLibCore.BxCoreUtility.DecimalToDouble(value);

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].BatchNumbers[" + myDocLineBatchIdxTmp + "].Quantity", value);
			}
		}
		public DateTime Document_Lines_BatchNumbers_ManufacturingDate
		{
			get
			{
				return myDIBO.Lines.BatchNumbers.ManufacturingDate;
			}
			set
			{
				myDIBO.Lines.BatchNumbers.ManufacturingDate = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].BatchNumbers[" + myDocLineBatchIdxTmp + "].ManufacturingDate", value);
			}
		}

		/// <summary>
		/// 행레벨 배치번호 행들 갯수
		/// </summary>
		public int Document_Lines_BatchNumbers_Count
		{
			get
			{
				return myDIBO.Lines.BatchNumbers.Count;
			}
		}

		/// <summary>
		/// 해당하는 LineNum의 라인아이템 레벨 배치번호행으로 커서 이동
		/// </summary>
		/// <param name="lineNum"></param>
		public void Document_Lines_BatchNumbers_SetCurrentLine(int lineNum)
		{
			// Moves only the DI cursor. myDocLineBatchIdxTmp keeps its value, so later log keys
			// still use the count of added rows.
			myDIBO.Lines.BatchNumbers.SetCurrentLine(lineNum);
		}

		/// <summary>
		/// 라인에 시리얼 번호 행 추가
		/// </summary>
		public void Document_Lines_SerialNumbers_Add()
		{
			myDIBO.Lines.SerialNumbers.Add();

			// Same per-line counting as batch rows: 0 before the first Add, reset by
			// Document_Lines_Add.
			myDocLineSerialIdxTmp++;
		}

		/// <summary>
		/// 시리얼 코드
		/// </summary>
		public int Document_Lines_SerialNumbers_SystemSerialNumber
		{
			get
			{
				return myDIBO.Lines.SerialNumbers.SystemSerialNumber;
			}
			set
			{
				myDIBO.Lines.SerialNumbers.SystemSerialNumber = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].SerialNumbers[" + myDocLineSerialIdxTmp + "].SystemSerialNumber", value);
			}
		}
		/// <summary>
		/// 내부 시리얼 코드
		/// </summary>
		public string Document_Lines_SerialNumbers_InternalSerialNumber
		{
			get
			{
				return myDIBO.Lines.SerialNumbers.InternalSerialNumber;
			}
			set
			{
				myDIBO.Lines.SerialNumbers.InternalSerialNumber = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].SerialNumbers[" + myDocLineSerialIdxTmp + "].InternalSerialNumber", value);
			}
		}
		/// <summary>
		/// 시리얼넘버 생산일자
		/// </summary>
		public DateTime Document_Lines_SerialNumbers_ManufactureDate
		{
			get
			{
				return myDIBO.Lines.SerialNumbers.ManufactureDate;
			}
			set
			{
				myDIBO.Lines.SerialNumbers.ManufactureDate = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].SerialNumbers[" + myDocLineSerialIdxTmp + "].ManufactureDate", value);
			}
		}
		/// <summary>
		/// 라인레벨 시리얼번호 행들 갯수
		/// </summary>
		public int Document_Lines_SerialNumbers_Count
		{
			get
			{
				return myDIBO.Lines.SerialNumbers.Count;
			}
		}

		/// <summary>
		/// 해당하는 LineNum의 라인아이템 시리얼 번호 행들로 커서 이동
		/// </summary>
		/// <param name="lineNum"></param>
		public void Document_Lines_SerialNumbers_SetCurrentLine(int lineNum)
		{
			myDIBO.Lines.SerialNumbers.SetCurrentLine(lineNum);
		}

		/// <summary>
		/// 라인레벨 행들 갯수
		/// </summary>
		public int Document_Lines_Count
		{
			get
			{
				return myDIBO.Lines.Count;
			}
		}
		/// <summary>
		/// Does not reset the sub-row counters; they keep the values from the line added last.
		/// </summary>
		public void Document_Lines_SetCurrentLine(int lineNum)
		{
			myDIBO.Lines.SetCurrentLine(lineNum);
		}

		/// <summary>
		/// 라인레벨 BIN 행들 갯수
		/// </summary>
		public int Document_Lines_BinLocations_Count
		{
			get
			{
				return myDIBO.Lines.BinAllocations.Count;
			}
		}

		/// <summary>
		/// 해당하는 LineNum의 라인아이템 BIN 번호 행들로 커서 이동
		/// </summary>
		/// <param name="lineNum"></param>
		public void Document_Lines_BinLocations_SetCurrentLine(int lineNum)
		{
			myDIBO.Lines.BinAllocations.SetCurrentLine(lineNum);
		}

		/// <summary>
		/// 라인에  BIN 행 추가
		/// </summary>
		public void Document_Lines_BinLocations_Add()
		{
			myDIBO.Lines.BinAllocations.Add();

			// Same per-line counting as batch rows: 0 before the first Add, reset by
			// Document_Lines_Add.
			myDocLineBinLocationIdxTmp++;
		}

		/// <summary>
		/// BIN 코드
		/// </summary>
		public int Document_Lines_BinLocations_BinAbsEntry
		{
			get
			{
				return myDIBO.Lines.BinAllocations.BinAbsEntry;
			}
			set
			{
				myDIBO.Lines.BinAllocations.BinAbsEntry = value;

				// The logged index is the bin counter, not the BinAllocations cursor position.
				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].BinLocations[" + myDocLineBinLocationIdxTmp + "].BinAbsEntry", value);
			}
		}
		/// <summary>
		/// 수량
		/// </summary>
		public decimal Document_Lines_BinLocations_Quantity
		{
			get
			{
				return BxLibCore.BxCoreUtility.DoubleToDecimal(myDIBO.Lines.BinAllocations.Quantity);
			}
			set
			{
				myDIBO.Lines.BinAllocations.Quantity = BxLibCore.BxCoreUtility.DecimalToDouble(value);

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].BinLocations[" + myDocLineBinLocationIdxTmp + "].Quantity", value);
			}
		}
		/// <summary>
		/// 라인 [BaseLine]
		/// </summary>
		public int Document_Lines_BinLocations_SerialAndBatchNumbersBaseLine
		{
			get
			{
				return myDIBO.Lines.BinAllocations.SerialAndBatchNumbersBaseLine;
			}
			set
			{
				myDIBO.Lines.BinAllocations.SerialAndBatchNumbersBaseLine = value;

				SetUpdatedField("Document_Lines[" + myDIBO.Lines.LineNum + "].BinLocations[" + myDocLineBinLocationIdxTmp + "].SerialAndBatchNumbersBaseLine", value);
			}
		}

		/// <summary>
		/// 현재 레벨의 배치번호 행
		/// </summary>
		public int DocLineBatchIndex { get { return myDocLineBatchIdxTmp; } }
		/// <summary>
		/// 현재 레벨의 시리얼 행
		/// </summary>
		public int DocLineSerialIndex { get { return myDocLineSerialIdxTmp; } }
		/// <summary>
		/// 현재 레벨의 BIN 행
		/// </summary>
		public int DocLineBinLocationIndex { get { return myDocLineBinLocationIdxTmp; } }
	}

	#region 재고쪽

	/// <summary>
	/// SAP B1 DI API OInventoryGenExit BO 참조
	/// </summary>
	public class SBODIBOInventoryGenExit : SBODIBODocuments
	{
		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="company">DI API COM 회사 객체</param>
		public SBODIBOInventoryGenExit(SAPbobsCOM.Company company) :
			base(company, SAPbobsCOM.BoObjectTypes.oInventoryGenExit)
		{
		}
	}

	/// <summary>
	/// SAP B1 DI API OInventoryGenEntry BO 참조
	/// </summary>
	public class SBODIBOInventoryGenEntry : SBODIBODocuments
	{
		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="company">DI API COM 회사 객체</param>
		public SBODIBOInventoryGenEntry(SAPbobsCOM.Company company) :
			base(company, SAPbobsCOM.BoObjectTypes.oInventoryGenEntry)
		{
		}
	}

	#endregion

	#region 구매쪽

	/// <summary>
	/// SAP B1 DI API OPurchaseDeliveryNotes BO 참조
	/// </summary>
	public class SBODIBOPurchaseDeliveryNotes : SBODIBODocuments
	{
		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="company">DI API COM 회사 객체</param>
		public SBODIBOPurchaseDeliveryNotes(SAPbobsCOM.Company company) :
			base(company, SAPbobsCOM.BoObjectTypes.oPurchaseDeliveryNotes)
		{
		}
	}

	/// <summary>
	/// SAP B1 DI API OPurchaseOrders BO 참조
	/// </summary>
	public class SBODIBOPurchaseOrders : SBODIBODocuments
	{
		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="company">DI API COM 회사 객체</param>
		public SBODIBOPurchaseOrders(SAPbobsCOM.Company company) :
			base(company, SAPbobsCOM.BoObjectTypes.oPurchaseOrders)
		{
		}
	}

	/// <summary>
	/// SAP B1 DI API OQuotations BO 참조
	/// </summary>
	public class SBODIBOPurchaseQuotation : SBODIBODocuments
	{
		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="company">DI API COM 회사 객체</param>
		public SBODIBOPurchaseQuotation(SAPbobsCOM.Company company) :
			base(company, SAPbobsCOM.BoObjectTypes.oPurchaseQuotation)
		{
		}

		///************************************************************/
		/// <summary>
		/// Documents 참조 반환. DI-COM API 객체, 일반적인 용도로 사용할 수는 없음.
		/// </summary>
		protected SAPbobsCOM.Documents PurchaseQuotation
		{
			get
			{
				// The same object as Documents, exposed under this class's name.
				return myDIBO;
			}
		}

		///************************************************************/
		public DateTime RequiredDate
		{
			get
			{
				return PurchaseQuotation.RequriedDate;
			}
			set
			{
				PurchaseQuotation.RequriedDate = value;

				// Logged as RequiredDate.
				SetUpdatedField("RequiredDate", value);
			}
		}
	}

	#endregion
}
