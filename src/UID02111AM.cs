/*
 * Business logic for the UOMTBLM unit-of-measure master, keyed by UOM_CODE: it checks and defaults
 * a screen entity, runs a paged search, moves record by record through the table, and adds,
 * updates or deletes rows. Initialize must run before any other method, because it hands the base
 * class's ZZLiveBlock, Trans and ZZLOGON_ID to the helper objects that every operation shares.
 * Each operation first asks the document-permission helper whether the logon user may perform that
 * action. Failures are reported by adding LogisticException entries to the entity's Exceptions
 * list rather than by throwing, and the entity is returned. Data-level permissions are then added
 * as extra conditions on each query.
 */
#region using...
using System;
using System.Collections.Generic;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Object;
using Ixlelin.Framework.Resources;
using Ixlelin.Framework.Util;
using Ixlelin.Entity;
#endregion
namespace Ixlelin.UserPanel
{
	/// <summary>
	/// UID02111A business logic.
	/// </summary>
	public class UID02111AM : BLogic
	{
		/// <summary>
		/// Tag passed to ZZTrace.Debug, so that the log lines written by Retrieves can be traced to
		/// this class.
		/// </summary>
		private const string ZFILE_NAME = "UID02111AM";
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Used by Update and Delete for their query. Retrieves declares a local of the same name
		/// that hides this field.
		/// </summary>
		private CriteriaRetrieve objRetrieveEntity;
		private List<EntityObject> objEntityContainer;
		/// <summary>
		/// Root condition of the current query. Retrieves, Update and Delete each replace it with a
		/// new condition before adding filters, so no filter carries over from one call to the
		/// next.
		/// </summary>
		private Condition objCondition;
		/// <summary>
		/// These helpers are created once per instance and get their transaction and logon values
		/// only in Initialize.
		/// </summary>
		private ZZDefault objDefault = new ZZDefault();
		private ZZDataPermission _DataPermission = new ZZDataPermission();
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		private ZZSetting _Setting = new ZZSetting();
		private XConvert _Convert = new XConvert();

		#region constructor
		public UID02111AM()
		{
			// Sets the screen code that the default helper works with, before Initialize gives it
			// anything else.
			objDefault.UID_CODE = "UID02111A";
		}
		#endregion

		#region Initialize
		/// <summary>
		/// Call this after the base class has its ZZLiveBlock, Trans and ZZLOGON_ID and before any
		/// other method. The helpers receive these values only here, so skipping this call leaves
		/// them without a transaction.
		/// </summary>
		public void Initialize()
		{
			objDefault.ZZLiveBlock = ZZLiveBlock;
			objDefault.Trans = Trans;
			objDefault.ZZLOGON_ID = ZZLOGON_ID;

			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;

			_DataPermission.ZZLiveBlock = ZZLiveBlock;
			_DataPermission.Trans = Trans;
			// TABLE_NAME must be set before DataAccessRight, which works out this user's rights on
			// that table. AddNew sets the table and calls DataAccessRight again before it reads
			// ACCESS_AUTH.
			_DataPermission.TABLE_NAME = "UOMTBLM";
			_DataPermission.ZZLOGON_ID = ZZLOGON_ID;
			_DataPermission.DataAccessRight();

			_DocsPermission.ZZLiveBlock = ZZLiveBlock;
			_DocsPermission.Trans = Trans;
			
			_Setting.ZZLOGON_ID = ZZLOGON_ID;
			_Setting.Trans = Trans;

		}
		#endregion  

		#region Verify
		public UID02111AE Verify(UID02111AE _Entity)
		{
			// Null becomes "" and surrounding spaces are removed, so a code of only spaces fails
			// the check below. AddNew stores the trimmed code.
			_Entity.UOM_CODE = (_Entity.UOM_CODE ?? "").Trim();

			if (Util.IsNullOrEmpty(_Entity.UOM_CODE))
			{
				_Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataMiss", ""));
				//UOM_CODE DataMiss
			}
			// Only the code is trimmed. The name is checked as it was given.
			if (Util.IsNullOrEmpty(_Entity.UOM_NAME01))
			{
				_Entity.Exceptions.Add(new LogisticException("UOM_NAME01", "DataMiss", ""));
				//UOM_NAME01 DataMiss
			}
			// Verify never stops early. It returns the same entity with zero, one or two DataMiss
			// entries, and AddNew and Update decide by Exceptions.Count.
			return _Entity;
		}
		#endregion Verify

		#region Verify_Row
		/// <summary>
		/// Returns a new list that holds the same entity objects in input order, each verified in
		/// place. An empty input gives an empty list.
		/// </summary>
		public List<UID02111AE> Verify(List<UID02111AE> _Entitys)
		{
			List<UID02111AE> objEntityList = new List<UID02111AE>();
			foreach (UID02111AE objEntity in _Entitys)
			{
				objEntityList.Add(Verify(objEntity));
			}
			return objEntityList;
		}
		#endregion

		#region Default
		public UID02111AE Default(UID02111AE _Entity)
		{
			// Each field is passed to getDefault together with its current value, and whatever the
			// helper returns replaces the field.
			_Entity.UOM_CODE = objDefault.getDefault("UOM_CODE", _Entity.UOM_CODE);
			_Entity.UOM_NAME01 = objDefault.getDefault("UOM_NAME01", _Entity.UOM_NAME01);

			return _Entity;
		}
		#endregion Default

		#region Default_Row
		/// <summary>
		/// Same pattern as the Verify list overload: a new list of the same objects, each defaulted
		/// in place.
		/// </summary>
		public List<UID02111AE> Default(List<UID02111AE> _Entitys)
		{
			List<UID02111AE> objEntityList = new List<UID02111AE>();
			foreach (UID02111AE objEntity in _Entitys)
			{
				objEntityList.Add(Default(objEntity));
			}
			return objEntityList;
		}
		#endregion

		#region Search
		/// <summary>
		/// Search data.
		/// </summary>
		/// <param name="objEventArgs"></param>
		/// <param name="_Entity"></param>
		/// <returns></returns>
		public UID02111AE Search(XEventArgs objEventArgs, UID02111AE _Entity)
		{
			// Search needs the ACCESS right on this screen. Without it, no query runs and Wxf is
			// left untouched.
			if (_DocsPermission.AccessRight("UID02111A", ZZLOGON_ID, "ACCESS") == false)
			{
				//データ照会権限がありません。
				_Entity.Exceptions.Add(new LogisticException("UID02111A", "NotAccessRight", ""));
				return _Entity;
			}

			ZZSQLStatement objQuery = new ZZSQLStatement();
			objQuery.Trans = Trans;
			objQuery.UID_CODE = "UID02111A";
			objQuery.ZZLiveBlock = ZZLiveBlock;
			// The query asks for one row more than the page. With Top = 50 it asks for 51 rows,
			// and every row read goes into Wxf, so the result can hold Top + 1 rows.
			objQuery.Restrict = objEventArgs.Top + 1;
			// Loads the statement for query QID02111A under this screen code. The where clauses
			// below are added to that statement.
			objQuery.Process("QID02111A");

			#region SearchCondition
			// Each Tn/Vn pair from the event data adds one condition, and all three pairs are
			// always passed whatever they contain.
			ZZQLite objSQL = objQuery.oZZQLite;
			//条件1
			objSQL.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
			//条件2
			objSQL.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
			//条件3
			objSQL.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
			#endregion SearchCondition

			// Make must follow every AddXWhereClause call, because SQLStatement is read from it on
			// the next lines.
			objSQL.Make();

			QueryRows objQueryRows = new QueryRows(Trans);
			objQueryRows.CommandText = objSQL.SQLStatement;
			// The reader reads as many rows as Restrict asked for, the page and the extra row.
			objQueryRows.Top = objEventArgs.Top + 1;
			objQueryRows.Open();
			#region Wxf
			Wxf objWxf = new Wxf();
			// Columns are declared from the attribute mappings between XDeclareStart and
			// XDeclareFinal, before any row is added.
			objWxf.XDeclareStart();

			foreach (AttributeMapping objAttrMapping in objSQL.AttributeMappings)
			{
				objWxf.XDeclare(objAttrMapping);
			}
			objWxf.XDeclareFinal();
			ZZCOLUMN objCOLUMN = new ZZCOLUMN();
			objCOLUMN.Trans = Trans;

			String objKeyData = String.Empty;
			Object objValue;
			int k;
			// Row values are read by position k in attribute-mapping order, so that order must
			// match the order of the selected columns.
			while (!objQueryRows.EOF)
			{
				objKeyData = String.Empty;
				objWxf.AddNew();
				k = 0;
				foreach (AttributeMapping objAttrMapping in objSQL.AttributeMappings)
				{
					objValue = objQueryRows[k];
					objWxf[objAttrMapping.Name] = objValue;
					// Loads metadata for this table column. PK_COLUMN_BIT tells whether the column
					// is part of the primary key.
					objCOLUMN.getDefault(objAttrMapping.TableName, objAttrMapping.ColumnName);
					if (objCOLUMN.PK_COLUMN_BIT)
					{
						if (objKeyData != "")
						{
							objKeyData += "|";
						}
						// Each key column adds a Base64-encoded "column=value" piece, and pieces
						// are joined with "|". A row with UOM_CODE = KG gets the encoding of
						// "UOM_CODE=KG".
						objKeyData += ZZGeneral.Base64Encoder(objAttrMapping.ColumnName + "=" + objValue);
					}
					k++;
				}
				// PK_DATA must be set before Update stores the row. objKeyData is reset for each
				// row at the top of the loop.
				objWxf.PK_DATA = objKeyData;
				objWxf.Update();
				objQueryRows.MoveNext();
			}
			// The reader is closed only after every row has been copied into Wxf.
			objQueryRows.Close();
			#endregion
			_Entity.Wxf = objWxf;

			return _Entity;
		}
		#endregion Search

		#region Retrieve
		/// <summary>
		/// UOMTBLM retrieve.
		/// 
		/// Exceptions
		/// UOM_CODE	DataEOF		DataEOF処理
		/// UOM_CODE	DataBOF		DataBOF処理
		/// UOM_CODE	DataBlank	DataBlank処理
		/// </summary>
		/// <param name="_Entity"></param>
		/// <returns></returns>
		public UID02111AE Retrieves(XEventArgs objEventArgs, UID02111AE _Entity)
		{
			// Needs the same ACCESS right as Search.
			if (_DocsPermission.AccessRight("UID02111A", ZZLOGON_ID, "ACCESS") == false)
			{
				//データ照会権限がありません。
				_Entity.Exceptions.Add(new LogisticException("UID02111A", "NotAccessRight", ""));
				return _Entity;
			}

			List<UID02111AE> objEntityList = new List<UID02111AE>();
			#region RetrieveProcess
			CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(UOMTBLMEntity));
			// Only the first entity returned is used below, so the sort order and conditions pick
			// which row becomes current.
			objRetrieveEntity.Top = objEventArgs.Top;
			objCondition = objRetrieveEntity.NewCondition();
			// objAscending sets both the sort direction and which comparison NEXT and PREV use.
			Boolean objAscending = _Setting.getBoolean("ZZOrderByAsc", "YES");
			switch (objEventArgs.UDEF_CODE)
			{
				case "FIRST":
					objRetrieveEntity.OrderBy("UOM_CODE", objAscending);
					break;
				// Sorting against the usual direction puts the last code first. With codes A, B, C
				// sorted ascending, LAST sorts descending and returns C.
				case "LAST":
					objRetrieveEntity.OrderBy("UOM_CODE", objAscending == false);
					break;
				// When P_DATA is not empty it is used as the position instead of UOM_CODE.
				// Ascending, from B: the condition is > B, sorted ascending, which gives C.
				case "NEXT":
					if (_Entity.P_DATA == "")
					{
						if (objAscending == true)
						{
							objCondition.GreaterThan("UOM_CODE", _Entity.UOM_CODE);
						}
						else
						{
							objCondition.LessThan("UOM_CODE", _Entity.UOM_CODE);
						}
					}
					else
					{
						if (objAscending == true)
						{
							objCondition.GreaterThan("UOM_CODE", _Entity.P_DATA);
						}
						else
						{
							objCondition.LessThan("UOM_CODE", _Entity.P_DATA);
						}
					}
					objRetrieveEntity.OrderBy("UOM_CODE", objAscending);
					break;
				// PREV uses UOM_CODE only and sorts the opposite way, so the nearest code comes
				// first. Ascending, from B among A, B, C: the condition is < B, sorted descending,
				// which gives A.
				case "PREV":
					if (objAscending == true)
					{
						objCondition.LessThan("UOM_CODE", _Entity.UOM_CODE);
					}
					else
					{
						objCondition.GreaterThan("UOM_CODE", _Entity.UOM_CODE);
					}
					objRetrieveEntity.OrderBy("UOM_CODE", !objAscending);
					break;
				case "CANCEL":
					objRetrieveEntity.OrderBy("UOM_CODE", objAscending);
					break;
				// LOOKUP filters on one or more ";"-separated column names, and every name is
				// matched against the same LOOKUP_DATA.
				case "LOOKUP":
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
					
					String objColumnName = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
					String objColumnData = objEventArgs.Data["LOOKUP_DATA"];

					objColumnName += ";";
					// Because of the added ";", "CODE;NAME" splits into CODE, NAME and an empty
					// last element, and each of the three is passed to Expression.
					String[] objColumnNames = objColumnName.Split(new Char[] {';'});
					for (int i = 0; i < objColumnNames.Length; i++)
					{
						objColumnName = objColumnNames[i];
						// When the event data holds more than one entry, each column goes into its
						// own sub-condition created from objCondition. Otherwise the expressions
						// are added to objCondition directly.
						if (objEventArgs.Data.Count > 1)
						{
							Condition objCondition2 = objCondition.NewCondition();
							objCondition2.Expression(objColumnName, objColumnData);
						}
						else
						{
							objCondition.Expression(objColumnName, objColumnData);
						}
					}
					objRetrieveEntity.OrderBy("UOM_CODE", objAscending);
					break;
				// With a code, this matches it exactly. With an empty code there is no filter, and
				// the first row in sort order is returned.
				case "ACTIVETAB":
					if (_Entity.UOM_CODE != "")
					{
						objCondition.Equals("UOM_CODE", _Entity.UOM_CODE);
					}
					objRetrieveEntity.OrderBy("UOM_CODE", objAscending);
					break;
				default:
					if (_Entity.UOM_CODE != "")
					{
						objCondition.Equals("UOM_CODE", _Entity.UOM_CODE);
					}
					objRetrieveEntity.OrderBy("UOM_CODE", objAscending);
					break;
			}
			#region データ参照権限
			// Data permission conditions are added after every navigation branch and before the
			// query runs, so all branches are filtered by them.
			_DataPermission.AccessCondition(objCondition);
			#endregion データ参照権限
			List<UOMTBLMEntity> objEntities = Trans.RetrieveEntitys<UOMTBLMEntity>(objRetrieveEntity);

			ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objEntities.Count);
			// With no rows, NEXT reports DataEOF, PREV reports DataBOF, and FIRST or LAST report
			// DataBlank. Each returns without changing the entity's fields.
			if (objEntities.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
		    {
				//データ無しになります。
                _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataEOF", "DataEOF"));
                return _Entity;
		    }
		    else if (objEntities.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
		    {
				//初めのデータです。
                _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataBOF", "DataBOF"));
                return _Entity;
			}
		    else if (objEntities.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
		    {
				//データ無しになります。
				_Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataBlank", "DataBlank"));
				return _Entity;
			}
			// With no rows, LOOKUP and ACTIVETAB leave the entity as it came in.
			if (objEntities.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
			{
			}
			else if (objEntities.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
			{
			}
			else if (objEntities.Count == 0)
			{
				// Among the remaining empty results, only CANCEL changes the entity, setting the
				// status to Verified with no row copied.
				if (objEventArgs.UDEF_CODE == "CANCEL")
				{
					_Entity.DATA_STATUS_CODE = "Verified";
				}
			}
			else
			{
				//entity
				UOMTBLMEntity objUOMTBLMEntity = objEntities[0];
				
				ZZTrace.IXLELIN_DEBUG_LOG = true;
				
				//UOM_CODE
				_Entity.UOM_CODE = objUOMTBLMEntity.UOM_CODE;
				//UOM_NAME01
				_Entity.UOM_NAME01 = objUOMTBLMEntity.UOM_NAME01;

				//ADD_DATE
				_Entity.UZADD_DATE = _Convert.ToDateTimeString(objUOMTBLMEntity.ZADD_DATE);
				//ADD_USER_ID
				_Entity.UZADD_USER = objUOMTBLMEntity.ZADD_USER;
				//LAST_UPD_DATE
				_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objUOMTBLMEntity.ZCHG_DATE);
				//LAST_UPD_USER_ID
				_Entity.UZCHG_USER = objUOMTBLMEntity.ZCHG_USER;

				// The row's six security codes are copied back so that the screen keeps them.
				_Entity.USECURITY_CODE1 = objUOMTBLMEntity.ZSECURITY_CODE1;
				_Entity.USECURITY_CODE2 = objUOMTBLMEntity.ZSECURITY_CODE2;
				_Entity.USECURITY_CODE3 = objUOMTBLMEntity.ZSECURITY_CODE3;
				_Entity.USECURITY_CODE4 = objUOMTBLMEntity.ZSECURITY_CODE4;
				_Entity.USECURITY_CODE5 = objUOMTBLMEntity.ZSECURITY_CODE5;
				_Entity.USECURITY_CODE6 = objUOMTBLMEntity.ZSECURITY_CODE6;

				_Entity.DATA_STATUS_CODE = "Verified";
			}
			#endregion RetrieveProcess
			return (_Entity);
        }
		#endregion Retrieve

		#region AddNew
		/// <summary>
		/// UOMTBLM add new.
		/// </summary>
		/// <param name="_Entity"></param>
		/// <returns></returns>
		public UID02111AE AddNew(UID02111AE _Entity)
		{
			// Adding needs the ADDNEW right.
			if (_DocsPermission.AccessRight("UID02111A", ZZLOGON_ID, "ADDNEW") == false)
			{
				//データ追加権限がありません。
				_Entity.Exceptions.Add(new LogisticException("UID02111A", "NotAddnewRight", ""));
				return _Entity;
			}

			// ATVT_CODE is set before Verify runs, so it is set even when Verify rejects the
			// entity.
			_Entity.ATVT_CODE = "ADDNEW";
			//Verify check
			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count > 0) return _Entity;

			//Duplicate_Primaykey check
			#region AddNewProcess
			UOMTBLMEntity objEntity = new UOMTBLMEntity();

			//UOM_CODE
			objEntity.UOM_CODE = _Entity.UOM_CODE;
			//DuplicatePrimaykeyCheck
			Trans.RetrieveEntity(objEntity);
			// RetrieveEntity fills objEntity by its key. Verified means a row with this code
			// already exists, and the exception carries the code.
			if (objEntity.Verified)
			{
                _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataExist", _Entity.UOM_CODE));
				return _Entity;
			}
			// Only the add stamps are set. The change date and user are copied back below from
			// whatever the new entity holds.
			objEntity.ZADD_DATE = DateTime.Now;
			objEntity.ZADD_USER = ZZLOGON_ID;

			#region データ編集権限
			// Runs DataAccessRight again for UOMTBLM, so ACCESS_AUTH holds the current user's
			// values before the new row's security fields are filled.
			_DataPermission.TABLE_NAME = "UOMTBLM";
			_DataPermission.DataAccessRight();
			objEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			objEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			objEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			objEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			objEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			objEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			// Unlike the six codes, the right is read as an integer.
			objEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
			#endregion データ編集権限
			
			_Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
			//ADD_USER_ID
			_Entity.UZADD_USER = objEntity.ZADD_USER;
			//LAST_UPD_DATE
			_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
			//LAST_UPD_USER_ID
			_Entity.UZCHG_USER = objEntity.ZCHG_USER;

			_Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;

			// The code and name are set last, just before SaveChanges writes the new row.
			objEntity.UOM_CODE = _Entity.UOM_CODE;
			objEntity.UOM_NAME01 = _Entity.UOM_NAME01;
			Trans.SaveChanges(objEntity);

			// Verified is set only after SaveChanges returns.
			_Entity.DATA_STATUS_CODE = "Verified";

			#endregion AddNewProcess
			return (_Entity);
        }
		#endregion AddNew

		#region Update
		/// <summary>
		/// UOMTBLM update.
		/// </summary>
		/// <param name="_Entity"></param>
		/// <returns></returns>
		public UID02111AE Update(UID02111AE _Entity)
		{
			// Updating needs the UPDATE right.
			if (_DocsPermission.AccessRight("UID02111A", ZZLOGON_ID, "UPDATE") == false)
			{
				//データ変更権限がありません。
				_Entity.Exceptions.Add(new LogisticException("UID02111A", "NotUpdateRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE = "UPDATE";
			#region Reqiured check
			//Check
			if (_Entity.UOM_CODE == "")
			{
				// This check compares the untrimmed code with "". A code of only spaces passes
				// here but is trimmed and rejected in Verify.
				_Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataMiss", ""));
			}
			#endregion Reqiured check
			//Verify check
			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count > 0) return _Entity;

			//Exist_Primarykey check
			#region UpdateProcess
			objRetrieveEntity = new CriteriaRetrieve(typeof(UOMTBLMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("UOM_CODE", _Entity.UOM_CODE);
			#region データ編集権限
			// UpdateCondition narrows the query to rows this user may change. A row outside those
			// rights is reported as DataNotFd, just like a missing row.
			_DataPermission.UpdateCondition(objCondition);
			#endregion データ編集権限
			//UOM_CODE
			EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);
			// A null result and an unverified entity both lead to DataNotFd.
			if (objEntity != null)
			{
				UOMTBLMEntity objUOMTBLMEntity = (UOMTBLMEntity)objEntity;
				//Found
				if (objUOMTBLMEntity.Verified)
				{
					//LAST_UPD_DATE
					objUOMTBLMEntity.ZCHG_DATE = DateTime.Now;
					// Only the change stamps are updated. The add date and user keep their stored
					// values and are copied back below.
					objUOMTBLMEntity.ZCHG_USER = ZZLOGON_ID;
					//UOM_CODE
					objUOMTBLMEntity.UOM_CODE = _Entity.UOM_CODE;
					//UOM_NAME01
					objUOMTBLMEntity.UOM_NAME01 = _Entity.UOM_NAME01;
					// The row is saved before the stamps are copied back, so the entity shows the
					// values just written.
					Trans.SaveChanges(objUOMTBLMEntity);

					_Entity.UZADD_DATE = _Convert.ToDateTimeString(objUOMTBLMEntity.ZADD_DATE);
					//ADD_USER_ID
					_Entity.UZADD_USER = objUOMTBLMEntity.ZADD_USER;
					//LAST_UPD_DATE
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objUOMTBLMEntity.ZCHG_DATE);
					//LAST_UPD_USER_ID
					_Entity.UZCHG_USER = objUOMTBLMEntity.ZCHG_USER;

					_Entity.USECURITY_CODE1 = objUOMTBLMEntity.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2 = objUOMTBLMEntity.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3 = objUOMTBLMEntity.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4 = objUOMTBLMEntity.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5 = objUOMTBLMEntity.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6 = objUOMTBLMEntity.ZSECURITY_CODE6;

					_Entity.DATA_STATUS_CODE = "Verified";
				}
				else
				{
					//Not found message
					_Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataNotFd", ""));
				}
			}
			else
			{
				//Not found message
                _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataNotFd", ""));
			}
			#endregion UpdateProcess
			return (_Entity);
		}
		#endregion Update

		#region Delete
		/// <summary>
		/// UOMTBLM delete.
		/// </summary>
		/// <param name="_Entity"></param>
		/// <returns></returns>
		public UID02111AE Delete(UID02111AE _Entity)
		{
			// Deleting needs the DELETE right.
			if (_DocsPermission.AccessRight("UID02111A", ZZLOGON_ID, "DELETE") == false)
			{
				//データ削除権限がありません。
				_Entity.Exceptions.Add(new LogisticException("UID02111A", "NotDeleteRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE = "DELETE";
			#region Reqiured check
			//Check
			if (_Entity.UOM_CODE == "")
			{
				// Delete does not call Verify. An empty code stops here with a single DataMiss.
				_Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataMiss", ""));
				//required check
				return _Entity;
			}
			#endregion Reqiured check

			//Exist_Primarykey check
			#region DeleteProcess
			objRetrieveEntity = new CriteriaRetrieve(typeof(UOMTBLMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("UOM_CODE", _Entity.UOM_CODE);
			#region データ編集権限
			// DeleteCondition limits the query to rows this user may delete, so a row outside
			// those rights is reported as DataNotFd.
			_DataPermission.DeleteCondition(objCondition);
			#endregion データ編集権限
			EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);
			if (objEntity != null)
			{
				//Found
				if (objEntity.Verified)
				{
					// On success no exception is added and DATA_STATUS_CODE is left as it came in.
					Trans.DeleteEntity(objEntity);
				}
				else
				{
					//Not found message
					//UOM_CODE
					_Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataNotFd", ""));
					return _Entity;
				}
			}
			else
			{
				//Not found message
				//UOM_CODE
                _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataNotFd", ""));
			}
			#endregion DeleteProcess
			return (_Entity);
		}
		#endregion Delete

		#region UserDefine
		/// <summary>
		/// Returns the entity as passed, with no change.
		/// </summary>
		public UID02111AE UserDefine(XEventArgs objEventArgs, UID02111AE _Entity)
		{
			return _Entity;
		}
		#endregion UserDefine
	}
}
