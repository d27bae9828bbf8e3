/*
 * Drives a web page that looks up, picks, adds, updates, deletes and defaults records of the
 * UOMTBLM table, whose code and name columns are mapped onto the UID02111AE entity. OnInit first
 * fills the view object from the HTTP context and copies its database name, event arguments and
 * view status onto this action. Process then opens a writable StreamContext, hands it to the model
 * and runs base.Process between setup and the finally block that closes it. Each handler passes
 * the view's entity to one model operation, and the write handlers commit only when that call
 * returns no exceptions. Each handler then copies the returned entity and exceptions back to the
 * view, which Render draws.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using System.Web;
using System.Web.SessionState;

namespace Ixlelin.UserPanel
{
    //============================================================
    // 模块名称: Main UI
    //============================================================

    public class UID02111AUI : BaseAction
    {

        //------------------------------------------------------------
        // 变量宣告
        //------------------------------------------------------------

        private const string ZFILE_NAME = "UID02111AC";  //Z+PGM-ID

        private const string IXLELIN_EDITION = "MIN";


        /// <summary>
        /// One argument object serves OnRetrieve and OnUserDef alike, so Data entries written by a
        /// LOOKUP stay on it for any later call made through this instance.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();     //X-System block: parsing and passing control arguments
        /// <summary>
        /// The model only gets its transaction and live block in Process, and that happens before
        /// Initialize is called.
        /// </summary>
        private UID02111AM _UID02111AM = new UID02111AM();     //Session multiple entities

        private WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();

        /// <summary>
        /// Its VIEW_STATUS is only set in the ACTIVETAB branch of OnRetrieve, from the panel store.
        /// </summary>
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
        private ZZCaptions _Captions = new ZZCaptions();

        /// <summary>
        /// The view is where every handler reads its entity from, and where it writes the result,
        /// status codes and exceptions back.
        /// </summary>
        private UID02111AV _UID02111AV = new UID02111AV();

        public UID02111AUI()
        {
        }


        //Implement business event handler 
        public override void OnRetrieve(string cDefined_Code)
        {
            // Storing the mode on the event arguments lets the model's Retrieves tell a LOOKUP,
            // PICKUP, ACTIVETAB or NEXT call apart.
            _XEventArgs.UDEF_CODE = cDefined_Code;

            // This is the view's own entity object, not a copy, so the PICKUP and ACTIVETAB
            // branches write UOM_CODE straight into the view's entity.
            UID02111AE _UID02111AE = _UID02111AV.Entity;
            // LOOKUP chooses the search column from ZZWebOption in one of three ways. When it is
            // empty, UOM_CODE is used. When it is ZZLOOKUP_ANY_COLUMN, a list of qualified columns
            // is used. Any other value is used itself as the column name. The lookup text and the
            // column are also stored in ZZPanels under "UID02111A", so that ACTIVETAB can restore
            // them later.
            if (cDefined_Code == "LOOKUP")
            {
                if (_UID02111AV.ZZWebOption != "")
                {
                    if (_UID02111AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02111AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02111AV.ZZWebOption;
                        _UID02111AV.ZZPanels["UID02111A", "lookup"] = _UID02111AV.ZZLookup;
                        _UID02111AV.ZZPanels["UID02111A", "column"] = _UID02111AV.ZZWebOption;
                    }
                    else
                    {
                        // Each entry is prefixed with a semicolon, which yields
                        // ";UOMTBLM.UOM_CODE;UOMTBLM.UOM_NAME01". The panel keeps the marker, not
                        // this list, so restoring it rebuilds the list on the next lookup.
                        string lookupColumn = "";
                        lookupColumn += ";UOMTBLM.UOM_CODE";
                        lookupColumn += ";UOMTBLM.UOM_NAME01";                        
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02111AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = lookupColumn;
                        _UID02111AV.ZZPanels["UID02111A", "lookup"] = _UID02111AV.ZZLookup;
                        _UID02111AV.ZZPanels["UID02111A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02111AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "UOM_CODE";
                    _UID02111AV.ZZPanels["UID02111A", "lookup"] = _UID02111AV.ZZLookup;
                    _UID02111AV.ZZPanels["UID02111A", "column"] = "UOM_CODE";
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
                // PICKUP parses ZZEventOpts into key/value pairs, with '|' between pairs, '='
                // between key and value, and Base64 decoding turned on. Only UOM_CODE is read from
                // the result, using the same "UOM_CODE=" key form that PK_DATA encodes.
                Spliter _spliterPickup = new Spliter(_UID02111AV.ZZEventOpts);
                _spliterPickup.Separator = '|';
                _spliterPickup.Separatorb = '=';
                _spliterPickup.DecodeBase64 = true;
                _spliterPickup.Split();
                _UID02111AE.UOM_CODE = _spliterPickup["UOM_CODE"];
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // ACTIVETAB puts back the lookup text, column, stage, view status and UOM_CODE
                // that were saved in the panel store under "UID02111A".
                _UID02111AV.ZZLookup = _UID02111AV.ZZPanels["UID02111A", "lookup"];
                _UID02111AV.ZZWebOption = _UID02111AV.ZZPanels["UID02111A", "column"];
                _UID02111AV.ZZEventStage = _UID02111AV.ZZPanels["UID02111A", "stage"];
                oWebWxfPanel.VIEW_STATUS = _UID02111AV.ZZPanels.getVContexts("UID02111A", "view_status");
                _UID02111AE.UOM_CODE = _UID02111AV.ZZPanels["UID02111A", "XUOM_CODE"];
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
            // The model gets the event arguments and the entity, which may already carry a
            // UOM_CODE from PICKUP or ACTIVETAB. The entity it returns is traced along with its
            // status and each exception.
            UID02111AE _UID02111AE_TMP = _UID02111AM.Retrieves(_XEventArgs, _UID02111AE);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID02111AE_TMP.DATA_STATUS_CODE);
            foreach (LogisticException ex in _UID02111AE_TMP.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID02111AE_TMP.Exceptions.Count);
            ZZTrace.Debug(ZFILE_NAME, _UID02111AE_TMP.UOM_CODE);
            // In both branches the view's entity and status codes are replaced only when the model
            // marks the result "Verified". A fresh entity starts as "Unproven".
            if (cDefined_Code == "LOOKUP")
            {
                // if data found
                if (_UID02111AE_TMP.DATA_STATUS_CODE == "Verified")
                {
                    _UID02111AV.Entity = _UID02111AE_TMP;
                    _UID02111AV.ZZVIEW_STATUS_CODE = _UID02111AV.ZZEventStatus;
                    _UID02111AV.ZZVIEW_STAGEU_CODE = _UID02111AV.ZZEventStage;
                }
            }
            else
            {
                if (_UID02111AE_TMP.DATA_STATUS_CODE == "Verified")
                {
                    _UID02111AV.Entity = _UID02111AE_TMP;
                    _UID02111AV.ZZVIEW_STATUS_CODE = _UID02111AV.ZZEventStatus;
                    _UID02111AV.ZZVIEW_STAGEU_CODE = _UID02111AV.ZZEventStage;
                }
            }
            // Exceptions are copied whether or not the result was verified, so the view can show
            // why a retrieve did not take.
            _UID02111AV.Exceptions = _UID02111AE_TMP.Exceptions;
        }

        //Implement business event handler 
        public override void OnDefault()
        {
            // Nothing is committed if the model reports exceptions, and in that case the view
            // keeps its old entity. Rollback happens only when an exception is thrown, in Process.
            UID02111AE _UID02111AE = _UID02111AM.Default(_UID02111AV.Entity);
            if (_UID02111AE.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02111AV.Entity = _UID02111AE;
                _UID02111AV.ZZVIEW_STATUS_CODE = _UID02111AV.ZZEventStatus;
                _UID02111AV.ZZVIEW_STAGEU_CODE = _UID02111AV.ZZEventStage;
            }
            _UID02111AV.Exceptions = _UID02111AE.Exceptions;
        }


        public override void OnUpdate()
        {

            // Update follows the same commit-on-no-exceptions pattern as OnDefault, and also
            // traces the status and every exception.
            UID02111AE _UID02111AE = _UID02111AM.Update(_UID02111AV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID02111AE.DATA_STATUS_CODE);
            foreach (LogisticException ex in _UID02111AE.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID02111AE.Exceptions.Count);
            if (_UID02111AE.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02111AV.Entity = _UID02111AE;
                _UID02111AV.ZZVIEW_STATUS_CODE = _UID02111AV.ZZEventStatus;
                _UID02111AV.ZZVIEW_STAGEU_CODE = _UID02111AV.ZZEventStage;
            }
            _UID02111AV.Exceptions = _UID02111AE.Exceptions;
        }

        public override void OnAddNew()
        {
            // AddNew uses the same pattern as Update: it traces, commits and copies back only when
            // the exception list is empty.
            UID02111AE _UID02111AE = _UID02111AM.AddNew(_UID02111AV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID02111AE.DATA_STATUS_CODE);
            foreach (LogisticException ex in _UID02111AE.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID02111AE.Exceptions.Count);
            if (_UID02111AE.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02111AV.Entity = _UID02111AE;
                _UID02111AV.ZZVIEW_STATUS_CODE = _UID02111AV.ZZEventStatus;
                _UID02111AV.ZZVIEW_STAGEU_CODE = _UID02111AV.ZZEventStage;
            }
            _UID02111AV.Exceptions = _UID02111AE.Exceptions;
        }

        public override void OnDelete()
        {
            // After a delete commits, OnRetrieve("NEXT") runs. None of its LOOKUP, PICKUP or
            // ACTIVETAB branches match "NEXT", so the current entity goes to Retrieves as it is.
            // The line after that handler replaces the retrieve's exceptions with the delete's.
            UID02111AE _UID02111AE = _UID02111AM.Delete(_UID02111AV.Entity);
            if (_UID02111AE.Exceptions.Count == 0)
            {
                Trans.Commit();
                OnRetrieve("NEXT");
                _UID02111AV.ZZVIEW_STATUS_CODE = _UID02111AV.ZZEventStatus;
                _UID02111AV.ZZVIEW_STAGEU_CODE = _UID02111AV.ZZEventStage;
            }
            _UID02111AV.Exceptions = _UID02111AE.Exceptions;
        }


        // Implement user custom event handler 
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {
            // The model is given the action, the defined code, the current view status and a fixed
            // sender name. Unlike the write handlers, this one never commits.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02111AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02111A";
            UID02111AE _UID02111AE = _UID02111AM.UserDefine(_XEventArgs, _UID02111AV.Entity);
            if (_UID02111AE.Exceptions.Count == 0)
            {
                _UID02111AV.Entity = _UID02111AE;
                _UID02111AV.ZZVIEW_STATUS_CODE = _UID02111AV.ZZEventStatus;
                _UID02111AV.ZZVIEW_STAGEU_CODE = _UID02111AV.ZZEventStage;
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }
            _UID02111AV.Exceptions = _UID02111AE.Exceptions;
        }

        // Interface operation  
        public override void Process()
        {
            try
            {
                // A new transaction is opened on every Process call, using the DbName copied in
                // OnInit. It must be set on the model before Initialize and base.Process run.
                Trans = new StreamContext(DbName);
                Trans.Writeable = true;

                _UID02111AM.Trans = Trans;
                _UID02111AM.ZZLiveBlock = _UID02111AV.ZZLiveBlock;
                _UID02111AM.Initialize();
                base.Process();

                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException ex)
            {
                // A LogisticException is shown on the view as it is. If the rollback itself fails,
                // that failure is logged and not rethrown.
                _UID02111AV.Exceptions.Add(ex);
                ZZTrace.Error(ZFILE_NAME, ex);
                try { Trans.RollBack(); }
                catch (Exception exr) { ZZTrace.Error(ZFILE_NAME, exr); }
            }
            catch (Exception ex)
            {
                ZZTrace.Error(ZFILE_NAME, ex);
                // Any other exception is logged and shown on the view. Rollback failures here
                // are swallowed.
                _UID02111AV.Exceptions.Add(new LogisticException("UID02111A", ex.Message, ""));
                try { Trans.RollBack(); }
                catch (Exception) { }
            }
            finally
            {
                // Close runs on every path, including after a commit, a rollback or a rollback
                // failure.
                Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }


        // Initialization 
        public override void OnInit(HttpContext objHttpContext)
        {
            // The view must be initialized first, because the database name, event arguments, view
            // status and logon id copied next all come from it. setValue runs last.
            _UID02111AV.OnInit(objHttpContext);

            // Transfer parameters to variables 
            this.DbName = _UID02111AV.DbName;
            this.ZZEventArgs = _UID02111AV.ZZEventArgs;
            this.ZZVIEW_STATUS_CODE = _UID02111AV.ZZVIEW_STATUS_CODE;
            _UID02111AM.ZZLOGON_ID = _UID02111AV.ZZLOGON_ID;

            // Set the value of UI components 
            _UID02111AV.setValue();
        }


        // User interface Render 
        public override void Render(HtmlTextWriter objTextWriter)
        {
            // Values are gathered from the view before it writes its HTML.
            _UID02111AV.getValue();
            _UID02111AV.Render(objTextWriter);
        }
    }

    //============================================================
    // 模块名称: Main Data Entity
    //============================================================
    public class UID02111AE : EntityObject
    {
        /// <summary>
        /// Both code and name default to the empty string, and are mapped to UOMTBLM columns
        /// through AttributeMapping.
        /// </summary>
        private string _UOM_CODE = "";
        [AttributeMapping(TableName="UOMTBLM",ColumnName="UOM_CODE")]
        public  string UOM_CODE {get{return _UOM_CODE;} set{_UOM_CODE =value;} }
        private string _UOM_NAME01 = "";
        [AttributeMapping(TableName="UOMTBLM",ColumnName="UOM_NAME01")]
        public  string UOM_NAME01 {get{return _UOM_NAME01;} set{_UOM_NAME01 =value;} }
        
        
        //- 宣告Exception物件
        public List<LogisticException> Exceptions = new List<LogisticException>();


        //audit
        private string _DATA_ATVT_CODE = "";
        /// <summary>
        /// Starts as "Unproven". OnRetrieve copies an entity into the view only once the model sets
        /// this to "Verified".
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        public string DATA_STATUS_CODE { get { return _DATA_STATUS_CODE; } set { _DATA_STATUS_CODE = value; } }
        public string DATA_ATVT_CODE { get { return _DATA_ATVT_CODE; } set { _DATA_ATVT_CODE = value; } }
        private string _ATVT_CODE = "";
        public string ATVT_CODE { get { return _ATVT_CODE; } set { _ATVT_CODE = value; } }

        private string _P_DATA = "";
        public string P_DATA { get { return _P_DATA; } set { _P_DATA = value; } }
        private Wxf _Wxf = new Wxf();
        public Wxf Wxf { get { return _Wxf; } set { _Wxf = value; } }
        
        //secur
        public string PK_DATA { get { return ZZGeneral.Base64Encoder("UOM_CODE=" + UOM_CODE); } }

        private string _USECURITY_CODE1 = "";
        public string USECURITY_CODE1 { get { return _USECURITY_CODE1; } set { _USECURITY_CODE1 = value; } }
        private string _USECURITY_CODE2 = "";
        public string USECURITY_CODE2 { get { return _USECURITY_CODE2; } set { _USECURITY_CODE2 = value; } }
        private string _USECURITY_CODE3 = "";
        public string USECURITY_CODE3 { get { return _USECURITY_CODE3; } set { _USECURITY_CODE3 = value; } }
        private string _USECURITY_CODE4 = "";
        public string USECURITY_CODE4 { get { return _USECURITY_CODE4; } set { _USECURITY_CODE4 = value; } }
        private string _USECURITY_CODE5 = "";
        public string USECURITY_CODE5 { get { return _USECURITY_CODE5; } set { _USECURITY_CODE5 = value; } }
        private string _USECURITY_CODE6 = "";
        public string USECURITY_CODE6 { get { return _USECURITY_CODE6; } set { _USECURITY_CODE6 = value; } }
        private int _USECURITY_RIGHT = 50;
        public int USECURITY_RIGHT { get { return _USECURITY_RIGHT; } set { _USECURITY_RIGHT = value; } }

        //history
        private string _UZADD_DATE = "";
        public string UZADD_DATE { get { return _UZADD_DATE; } set { _UZADD_DATE = value; } }
        private string _UZADD_USER = "";
        public string UZADD_USER { get { return _UZADD_USER; } set { _UZADD_USER = value; } }
        private string _UZCHG_DATE = "";
        public string UZCHG_DATE { get { return _UZCHG_DATE; } set { _UZCHG_DATE = value; } }
        private string _UZCHG_USER = "";
        public string UZCHG_USER { get { return _UZCHG_USER; } set { _UZCHG_USER = value; } }
    }
}
