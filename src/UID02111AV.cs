/*
 * Builds, fills and renders one data-entry window with a paged grid for UOMTBLM records. OnInit
 * must run first: it creates the shared StreamContext from DbName, reads request state from the
 * status bag, loads captions, and builds the lookup options, the form fields, the CDF fields, the
 * permission-gated audit captions, the dependencies and the grid panel, all hung on one Window.
 * setValue copies posted text into the entity and getValue copies the entity back into the
 * controls and panels. Render then adds toolbars, writes view status and stage back to the status
 * bag, applies any lookup filter to the grid and renders the window.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
public class UID02111AV
{
	private const string ZFILE_NAME = "UID02111AV";
	private const string IXLELIN_EDITION = "MIN";
	private XForm oXForm;
	/// <summary>
	/// Created in OnInit and passed to the converter, permissions, tab, window, lookup,
	/// dependencies, CDF, toolbars and grid, so every database-backed part shares one context.
	/// </summary>
	private StreamContext Trans;

	/// <summary>
	/// OnInit replaces this default instance with the panels built by dbTab, and the window holds
	/// that instance.
	/// </summary>
	private WebPanels objWebPanels = new WebPanels();
	private XEventArgs objXEventArgs = new XEventArgs();
	private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
	/// <summary>
	/// Request-scoped state bag, initialised from the HttpContext in OnInit; Render writes view
	/// status and stage back into it and hands it to the window.
	/// </summary>
	private XStatus _STATUS_DATA = new XStatus();
	private WebLookup _WebLookup = new WebLookup();
	private WebOption _WebOption = new WebOption();
	private Window oWindow = new Window();
	private WebBTNS objWebBTNS = new WebBTNS();
	private WebCellsPanel _WebCellsPanel = new WebCellsPanel();

	/// <summary>
	/// These captions reach the form only when the security access check in OnInit passes, but
	/// getValue fills their Text either way.
	/// </summary>
	private WebCaption objUOMTBLM_USECURITY_CODE1 = new WebCaption();
	private WebCaption objUOMTBLM_USECURITY_CODE2 = new WebCaption();
	private WebCaption objUOMTBLM_USECURITY_CODE3 = new WebCaption();
	private WebCaption objUOMTBLM_USECURITY_CODE4 = new WebCaption();
	private WebCaption objUOMTBLM_USECURITY_CODE5 = new WebCaption();
	private WebCaption objUOMTBLM_USECURITY_CODE6 = new WebCaption();
	private WebCaption objUOMTBLM_UZADD_DATE = new WebCaption();
	private WebCaption objUOMTBLM_UZADD_USER = new WebCaption();
	private WebCaption objUOMTBLM_UZCHG_DATE = new WebCaption();
	private WebCaption objUOMTBLM_UZCHG_USER = new WebCaption();
	private WebCaption objUOMTBLM_USECURITY_RIGHT = new WebCaption();
	private WebCaption objUOMTBLM_USTAGE_CODE = new WebCaption();
	/// <summary>
	/// Its Index of 102002 places it between the code field (102000) and the name field (103000).
	/// </summary>
	private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
	private WebCaption objUOMTBLM_XUID_CODE = new WebCaption();

/// <summary>
/// Collects every component created from a CDF row, in the order the rows arrive.
/// </summary>
private List<AComponent> _ZZCDFElect = new List<AComponent>();
public List<LogisticException> Exceptions = new List<LogisticException>();

	private string _ATVT_CODE = "";
private string UID_CODE = "UID02111A";
	private string _DbName = "";

	private string _DATA_STATUS_CODE = "NONE";
	private string _LOGON_LANG = "";
	private string _ZZLiveBlock = "";
	private string _ZZEventOpts = "";
	private string _ZZVIEW_STATUS_CODE = "";
	private string _ZZVIEW_STAGEU_CODE = "";
	private string _ZZEventStatus = "";
	private string _ZZEventStage = "";
	private string _ZZEventArgs = "";
	private string _ZZLOGON_ID = "";

	private XConvert _Convert = new XConvert();
	private ZZCaptions _Captions = new ZZCaptions();

	private UID02111AE _UID02111AEntity = new UID02111AE();
	private WebTextBox objUOMTBLM_UOM_CODE = new WebTextBox();
	private WebTextBox objUOMTBLM_UOM_NAME01 = new WebTextBox();

/// <summary>
/// On a postback the code comes from the text box; on the first request (IsPostBack empty), a
/// non-empty lnk_UOMTBLM_UOM_CODE request value replaces it, so a link can open the window on a
/// given code.
/// </summary>
public void setValue()
{
	// The text box value is assigned first so that the link value, when present, wins.
	_UID02111AEntity.UOM_CODE = _Convert.ToString(objUOMTBLM_UOM_CODE.Text);
		if(_STATUS_DATA["IsPostBack"] == "")
		{
		if(ZZGeneral.XRequest("lnk_UOMTBLM_UOM_CODE") != "")
		{
			_UID02111AEntity.UOM_CODE = ZZGeneral.XRequest("lnk_UOMTBLM_UOM_CODE");
		}
		}
	_UID02111AEntity.UOM_NAME01 = _Convert.ToString(objUOMTBLM_UOM_NAME01.Text);
}
/// <summary>
/// Pushes the entity into the controls and also stores the code under XUOM_CODE in the UID02111A
/// panel, so the panel carries the current code.
/// </summary>
public void getValue()
{
	 objWebPanels["UID02111A", "XUOM_CODE"]  = this._Convert.ToString(_UID02111AEntity.UOM_CODE);
	objUOMTBLM_UOM_CODE.Text = _Convert.ToString(_UID02111AEntity.UOM_CODE);
	objUOMTBLM_UOM_NAME01.Text = _Convert.ToString(_UID02111AEntity.UOM_NAME01);
	objUOMTBLM_USECURITY_CODE1.Text = _UID02111AEntity.USECURITY_CODE1;
	objUOMTBLM_USECURITY_CODE2.Text = _UID02111AEntity.USECURITY_CODE2;
	objUOMTBLM_USECURITY_CODE3.Text = _UID02111AEntity.USECURITY_CODE3;
	objUOMTBLM_USECURITY_CODE4.Text = _UID02111AEntity.USECURITY_CODE4;
	objUOMTBLM_USECURITY_CODE5.Text = _UID02111AEntity.USECURITY_CODE5;
	objUOMTBLM_USECURITY_CODE6.Text = _UID02111AEntity.USECURITY_CODE6;
	objUOMTBLM_USECURITY_RIGHT.Text = _UID02111AEntity.USECURITY_RIGHT.ToString();
	objUOMTBLM_UZADD_DATE.Text = _UID02111AEntity.UZADD_DATE;
	objUOMTBLM_UZADD_USER.Text = _UID02111AEntity.UZADD_USER;
	objUOMTBLM_UZCHG_DATE.Text = _UID02111AEntity.UZCHG_DATE;
	objUOMTBLM_UZCHG_USER.Text = _UID02111AEntity.UZCHG_USER;
}
/// <summary>
/// The order of steps matters: DbName before the StreamContext, the context before any component
/// that reads from the database, captions before any Caption call, and every part added before the
/// window's own OnInit at the end.
/// </summary>
public void OnInit(HttpContext objHttpContext)
	{
		UID_CODE  = "UID02111A";
		// This overwrites any DbName set from outside; the StreamContext below is built from this
		// value.
		DbName = ZZGeneral.DbName();
		_STATUS_DATA.OnInit(objHttpContext);
		_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
		_STATUS_DATA["ZZUSQL_CODE"] = "QID02111A";

		// Overwrites the matching public properties with values from the status bag, so values
		// assigned before OnInit do not survive it.
		ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
		ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
		LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
		ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
		ZZEventStage = _STATUS_DATA["ZZEventStage"];
		ZZEventArgs = _STATUS_DATA["ZZEventArgs"];

		ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
		ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];

		Trans = new StreamContext(DbName);
		ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
		XLiveManagement objLiveManagement = XLiveManagement.getInstance();
		objLiveManagement.DbName = DbName;
		// The logon id comes from the live block named in the status bag and is used later in the
		// security access check.
		ZZLOGON_ID = objLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
		// The language from the status bag wins; the live block's language is only a fallback when
		// the bag has none.
		if(LOGON_LANG == "")
		{
			LOGON_LANG = objLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
		}
		_Convert.ZZLiveBlock = ZZLiveBlock;
		_Convert.Trans = this.Trans;
		_Captions = new ZZCaptions();
		_Captions.DbName = DbName;
		_DocsPermission.Trans = this.Trans;

		// dbTab builds the panels from UID_CODE, and they replace objWebPanels before the window
		// takes them.
		dbTab objdbTab = new dbTab();
			objdbTab.UID_CODE = UID_CODE;
			objdbTab.Trans = Trans;
			objdbTab.Create();
			objWebPanels = objdbTab.Panels;
		oWindow.AddPanels(objWebPanels);
		oWindow.Trans = Trans;
		oWindow.ZZLiveBlock = ZZLiveBlock;
		oWindow.LOGON_LANG = LOGON_LANG;
		ZZSetting objSetting = new ZZSetting();
		objSetting.Trans = this.Trans;
		_Captions.LoadCaption();

		// Quick-search options start visible in VIEW status. If the ZZLOOKUP_ANY_COLUMN setting is
		// true (default "YES"), an any-column choice is added first and the option control is
		// hidden. The two column choices follow in both cases.
		_WebOption.Name = "Txt_Quick_Field";
		_WebOption.STATUS_CODE = "VIEW";
		_WebOption.VIEW_STATUS_CODE = "VIEW";
		bool ZZLOOKUP_ANY_COLUMN = objSetting.getBoolean("ZZLOOKUP_ANY_COLUMN","YES");
		if(ZZLOOKUP_ANY_COLUMN)
		{
			_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE,"lbl_ZZLOOKUP_ANY_COLUMN"));
			_WebOption.STATUS_CODE = "HIDDEN";
			_WebOption.VIEW_STATUS_CODE = "HIDDEN";
		}
		_WebOption.Add("UOMTBLM.UOM_CODE", _Captions.Caption(UID_CODE,"lbl_UOM_CODE"));
		_WebOption.Add("UOMTBLM.UOM_NAME01", _Captions.Caption(UID_CODE,"lbl_UOM_NAME01"));
		// The lookup uses its own query code, separate from the grid's QID02111A, and is bound to
		// the option list above.
		_WebLookup.UGET_CODE = "QDD02111A";
		_WebLookup.Trans = Trans;
		_WebLookup.DbName = DbName;
		_WebLookup.XWebOption = _WebOption;
		oWindow.AddLookUp(_WebLookup);

	// Dependencies and CDF are only configured here; they are processed after the fixed fields are
	// added.
	XDepend objDepend = new XDepend();
	objDepend.UID_CODE = UID_CODE;
	objDepend.Trans = this.Trans;

	ZZCDF objCDF = new ZZCDF();
	objCDF.UID_CODE = UID_CODE;
	objCDF.Trans = Trans;
		oXForm = new XForm();
		oXForm.UID_CODE = UID_CODE;
		oXForm.DbName = DbName;
			// The code field is six long, compulsory, and editable only in ADDNEW status, so an
			// existing record's key cannot be changed through it.
			objUOMTBLM_UOM_CODE.Name = "Txt_" + "UOMTBLM_UOM_CODE";
			objUOMTBLM_UOM_CODE.OnBlurEvents = "";
			objUOMTBLM_UOM_CODE.Length = 6;
			objUOMTBLM_UOM_CODE.Height = 1;
			objUOMTBLM_UOM_CODE.Decimal_Point = 0;
			objUOMTBLM_UOM_CODE.STATUS_CODE = "ADDNEW";
			objUOMTBLM_UOM_CODE.Compulsory = true;
			objUOMTBLM_UOM_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_UOM_CODE");
			objUOMTBLM_UOM_CODE.COLSPAN = 1;
			objUOMTBLM_UOM_CODE.ROWSPAN = 1;
			objUOMTBLM_UOM_CODE.Index = 102000;
			objUOMTBLM_UOM_CODE.NEW_LINE = true;
			objUOMTBLM_UOM_CODE.NEW_CELL = true;
			objUOMTBLM_UOM_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objUOMTBLM_UOM_CODE);
			// The name field is compulsory and editable in both ADDNEW and UPDATE.
			objUOMTBLM_UOM_NAME01.Name = "Txt_" + "UOMTBLM_UOM_NAME01";
			objUOMTBLM_UOM_NAME01.OnBlurEvents = "";
			objUOMTBLM_UOM_NAME01.Length = 40;
			objUOMTBLM_UOM_NAME01.Height = 0;
			objUOMTBLM_UOM_NAME01.Decimal_Point = 0;
			objUOMTBLM_UOM_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
			objUOMTBLM_UOM_NAME01.Compulsory = true;
			objUOMTBLM_UOM_NAME01.Caption = _Captions.Caption(UID_CODE,"lbl_UOM_NAME01");
			objUOMTBLM_UOM_NAME01.COLSPAN = 1;
			objUOMTBLM_UOM_NAME01.ROWSPAN = 1;
			objUOMTBLM_UOM_NAME01.Index = 103000;
			objUOMTBLM_UOM_NAME01.NEW_LINE = true;
			objUOMTBLM_UOM_NAME01.NEW_CELL = true;
			objUOMTBLM_UOM_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objUOMTBLM_UOM_NAME01);

		// Each CDF row yields one component chosen by CDF_TP_CODE: D a date box, L a check box, N
		// a float box, anything else a text box. A row with CDF_CODE X1 becomes control
		// Txt_CDF_X1, placed by its ORDINAL.
		objCDF.Process();
		foreach(Dot.StreamObject.VContexts row in objCDF.ZZCDFS)
		{
			AComponent objComponent;
			if(row.getValue("CDF_TP_CODE") == "D")
			{
				objComponent = new WebDateBox();
			}
			else if(row.getValue("CDF_TP_CODE") == "L")
			{
				objComponent = new WebCheckBox();
			}
			else if(row.getValue("CDF_TP_CODE") == "N")
			{
				objComponent = new WebFloatBox();
			}
			else
			{
				objComponent = new WebTextBox();
			}
			objComponent.Name = "Txt_CDF_" + row.getValue("CDF_CODE");
			objComponent.Length = row.getInteger("CDF_LENGTH");
			objComponent.Height = 1;
			objComponent.Decimal_Point = row.getInteger("DECIMAL_POINT");
			objComponent.STATUS_CODE = row.getValue("STATUS_CODE");
			// A non-nullable column makes the field compulsory, and a nullable one leaves it
			// optional.
			objComponent.Compulsory = !row.getBoolean("COLUMN_NULLABLE");
			// A label id is translated through the captions, and without one the raw CDF_NAME01
			// text is shown.
			if(row.getValue("LABEL_ID") != "")
			{
				objComponent.Caption = _Captions.Caption(UID_CODE, row.getValue("LABEL_ID"));
			}
			else
			{
				objComponent.Caption = row.getValue("CDF_NAME01");
			}
			objComponent.COLSPAN = 1;
			objComponent.ROWSPAN = 1;
			objComponent.Index = row.getInteger("ORDINAL");
			objComponent.NEW_LINE = true;
			objComponent.NEW_CELL = true;
			objComponent.LINE_REVEAL = false;
			this._ZZCDFElect.Add(objComponent);
			oXForm.AddObject(objComponent);
		}
	// Only users with the SECURITY_CODE right get the security and audit captions; they are added
	// with AuthObject rather than AddObject.
	if(_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
	{
		// NEW_LINE is set on the first of each pair, so CODE1 and CODE2, CODE3 and CODE4, and
		// CODE5 and CODE6 share lines; USTAGE_CODE sets it false to stay beside USECURITY_RIGHT.
		objUOMTBLM_USECURITY_CODE1.NEW_LINE = true;
		objUOMTBLM_USECURITY_CODE1.Name = "Txt_UOMTBLM_USECURITY_CODE1";
		objUOMTBLM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE1");
		oXForm.AuthObject(objUOMTBLM_USECURITY_CODE1);
		objUOMTBLM_USECURITY_CODE2.Name = "Txt_UOMTBLM_USECURITY_CODE2";
		objUOMTBLM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE2");
		oXForm.AuthObject(objUOMTBLM_USECURITY_CODE2);
		objUOMTBLM_USECURITY_CODE3.NEW_LINE = true;
		objUOMTBLM_USECURITY_CODE3.Name = "Txt_UOMTBLM_USECURITY_CODE3";
		objUOMTBLM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE3");
		oXForm.AuthObject(objUOMTBLM_USECURITY_CODE3);
		objUOMTBLM_USECURITY_CODE4.Name = "Txt_UOMTBLM_USECURITY_CODE4";
		objUOMTBLM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE4");
		oXForm.AuthObject(objUOMTBLM_USECURITY_CODE4);
		objUOMTBLM_USECURITY_CODE5.NEW_LINE = true;
		objUOMTBLM_USECURITY_CODE5.Name = "Txt_UOMTBLM_USECURITY_CODE5";
		objUOMTBLM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE5");
		oXForm.AuthObject(objUOMTBLM_USECURITY_CODE5);
		objUOMTBLM_USECURITY_CODE6.Name = "Txt_UOMTBLM_USECURITY_CODE6";
		objUOMTBLM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE6");
		oXForm.AuthObject(objUOMTBLM_USECURITY_CODE6);
		objUOMTBLM_USECURITY_RIGHT.NEW_LINE = true;
		objUOMTBLM_USECURITY_RIGHT.Name = "Txt_UOMTBLM_USECURITY_RIGHT";
		objUOMTBLM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_RIGHT");
		oXForm.AuthObject(objUOMTBLM_USECURITY_RIGHT);
		objUOMTBLM_USTAGE_CODE.NEW_LINE = false;
		objUOMTBLM_USTAGE_CODE.Name = "Txt_UOMTBLM_USTAGE_CODE";
		objUOMTBLM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_USTAGE_CODE");
		oXForm.AuthObject(objUOMTBLM_USTAGE_CODE);
		objUOMTBLM_UZADD_DATE.NEW_LINE = true;
		objUOMTBLM_UZADD_DATE.Name = "Txt_UOMTBLM_UZADD_DATE";
		objUOMTBLM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_DATE");
		oXForm.AuthObject(objUOMTBLM_UZADD_DATE);
		objUOMTBLM_UZADD_USER.Name = "Txt_UOMTBLM_UZADD_USER";
		objUOMTBLM_UZADD_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_USER");
		oXForm.AuthObject(objUOMTBLM_UZADD_USER);
		objUOMTBLM_UZCHG_DATE.NEW_LINE = true;
		objUOMTBLM_UZCHG_DATE.Name = "Txt_UOMTBLM_UZCHG_DATE";
		objUOMTBLM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_DATE");
		oXForm.AuthObject(objUOMTBLM_UZCHG_DATE);
		objUOMTBLM_UZCHG_USER.Name = "Txt_UOMTBLM_UZCHG_USER";
		objUOMTBLM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_USER");
		oXForm.AuthObject(objUOMTBLM_UZCHG_USER);
	}

			// The hidden directory box and the XUID caption are added whatever the permission
			// result.
			objDATA_VFS_UXDIR_CODE.Name = "Txt_" + "DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
			objUOMTBLM_XUID_CODE.NEW_LINE = true;
			objUOMTBLM_XUID_CODE.Name = "Txt_UOMTBLM_XUID_CODE";
			objUOMTBLM_XUID_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_XUID_CODE");
			// The caption shows the window's own code, UID02111A.
			objUOMTBLM_XUID_CODE.Text = UID_CODE;
			oXForm.AuthObject(objUOMTBLM_XUID_CODE);
		// Dependencies are processed only after all fields, CDF ones included, are on the form.
		objDepend.Process();
		oXForm.AddXDepend(objDepend.Depends);
		oWindow.AddWebForm(oXForm);
		// The grid shows 15 rows a page and starts in VIEW status; its OnInit runs before
		// WxfLook_Up is set.
		_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
		_WebCellsPanel.Name = "Wxf";
		_WebCellsPanel.UID_CODE = UID_CODE;
		_WebCellsPanel.USQL_CODE = "QID02111A";
		_WebCellsPanel.STATUS_CODE = "VIEW";
		_WebCellsPanel.IsRender = true;
		_WebCellsPanel.DbName = DbName;
		_WebCellsPanel.PageSize = 15;
		_WebCellsPanel.OnInit(objHttpContext);
		_WebCellsPanel.WxfLook_Up = true;
		// The grid joins the window only when it has a query code; Render applies the same check
		// before adding a filter.
		if(_WebCellsPanel.USQL_CODE != "")
		{
			oWindow.AddWxfPanel(_WebCellsPanel);
		}
		oWindow.DbName = DbName;
		// The window initialises last, once the panels, lookup, form and grid are all attached.
		oWindow.OnInit(objHttpContext);
	}

	/// <summary>
	/// Needs OnInit to have run, since the window, grid, lookup and Trans are created there.
	/// </summary>
	public void Render( HtmlTextWriter objTextWriter)
	{
		// Copies the grid's view status and the current stage into the UID02111A panel before
		// rendering.
		objWebPanels.setValue("UID02111A", "view_status", _WebCellsPanel.VIEW_STATUS);
		objWebPanels["UID02111A", "stage"] = _ZZVIEW_STAGEU_CODE;
		// Each button set is processed against the entity's DATA_STATUS_CODE, not this class's
		// DATA_STATUS_CODE property.
		dbToolbar objToolbar = new dbToolbar();
		objToolbar.BTNS_CODE = "BASIC;";
		objToolbar.UID_CODE = UID_CODE;
		objToolbar.Trans = Trans;
		objToolbar.DATA_STATUS_CODE = _UID02111AEntity.DATA_STATUS_CODE;
		objToolbar.Process();
		objWebBTNS = objToolbar.XWebBTNS;
		ZZBTNS objFUNS = new ZZBTNS();
		objFUNS.BTNS_CODE = "UID02111A_FUNS;Basic_VFS";
		objFUNS.UID_CODE = UID_CODE;
		objFUNS.BTN_CLASS_CODE = "FUNS";
		objFUNS.Trans = Trans;
		objFUNS.DATA_STATUS_CODE = _UID02111AEntity.DATA_STATUS_CODE;
		objFUNS.Process();
		if(objFUNS.BTNS != null)
	{

	}
		ZZBTNS objPRINT_BTN = new ZZBTNS();
		objPRINT_BTN.BTNS_CODE = "ADVANCE;" + "UID02111A";
		objPRINT_BTN.UID_CODE = UID_CODE;
		objPRINT_BTN.BTN_CLASS_CODE = "PRINT";
		objPRINT_BTN.VIEW_STAGEU_CODE = _ZZVIEW_STAGEU_CODE;
		objPRINT_BTN.Trans = Trans;
		objPRINT_BTN.DATA_STATUS_CODE = _UID02111AEntity.DATA_STATUS_CODE;
		objPRINT_BTN.Process();
		if(objPRINT_BTN.BTNS != null)
		{

		}
		oWindow.AddToolBar(objWebBTNS);
		// Writing view status and stage back to the status bag lets the next request read them
		// again in OnInit.
		objUOMTBLM_USTAGE_CODE.Text = _ZZVIEW_STAGEU_CODE;
		_STATUS_DATA["ZZVIEW_STATUS_CODE"] = _ZZVIEW_STATUS_CODE;
		_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = _ZZVIEW_STAGEU_CODE;
		oWindow.VIEW_STATUS_CODE = _ZZVIEW_STATUS_CODE;
		oWindow.VIEW_STAGEU_CODE = _ZZVIEW_STAGEU_CODE;
		_WebCellsPanel.Trans = Trans;
		_WebCellsPanel.VIEW_STATUS_CODE = _ZZVIEW_STATUS_CODE;
		_WebCellsPanel.VIEW_STAGEU_CODE = _ZZVIEW_STAGEU_CODE;
		_WebCellsPanel.ZZEventArgs = ZZEventArgs;
		// The grid receives the entity's PK_DATA as its pointer value.
		_WebCellsPanel.Pointer_Value = _UID02111AEntity.PK_DATA;
		if(_WebCellsPanel.USQL_CODE != "")
		{
			// A filter is added only when both the chosen option and the search text are
			// non-empty, and it takes one of three forms.
			if(_WebOption.Text != "" && _WebLookup.Text != "")
			{
				string ZZLOOKUP_ANY_COLUMN = "";
				// Gives ";UOMTBLM.UOM_CODE;UOMTBLM.UOM_NAME01", with a leading semicolon, for the
				// any-column search.
				ZZLOOKUP_ANY_COLUMN = ZZLOOKUP_ANY_COLUMN + ";" + "UOMTBLM.UOM_CODE";
				ZZLOOKUP_ANY_COLUMN = ZZLOOKUP_ANY_COLUMN + ";" + "UOMTBLM.UOM_NAME01";
		    	ZZTrace.Error (ZFILE_NAME,"lookup_xxxxxx" + _WebOption.Text);
				// An option text that already holds a semicolon is passed through as a column list
				// under the any-column key.
				if(_WebOption.Text.IndexOf(";") >= 0)
				{
		     		_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",_WebOption.Text,_WebLookup.Text);
				}
		    	else if(_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
		    	{
		    		_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",ZZLOOKUP_ANY_COLUMN,_WebLookup.Text);
		    	}
		    	else
		    	{
		    		// A single column uses an empty key, so option UOMTBLM.UOM_NAME01 with text KG
		    		// gives AddXWhereClause("", "UOMTBLM.UOM_NAME01", "KG").
		    		_WebCellsPanel.AddXWhereClause("",_WebOption.Text,_WebLookup.Text);
		    	}
			}
		}
		// The grid is processed only after any filter has been added.
		_WebCellsPanel.Process();
		// The window receives the status bag and the public Exceptions list just before rendering.
		oWindow.WindowsStatus = _STATUS_DATA;
		oWindow.UID_CODE = "UID02111A";
		oWindow.Template = "";
		oWindow.Trans = Trans;
		oWindow.Exceptions = Exceptions;
		oWindow.Render(objTextWriter);
	}

	/// <summary>
	/// setValue, getValue and Render all work on whichever entity is assigned here.
	/// </summary>
	public UID02111AE Entity
	{
		get
		{
			return _UID02111AEntity;
		}
		set
		{
			_UID02111AEntity = value;
		}
	}
	/// <summary>
	/// This lookup text and the option text in ZZWebOption together drive the filter in Render.
	/// </summary>
	public string ZZLookup
	{
		get
		{
			return _WebLookup.Text;
		}
		set
		{
			_WebLookup.Text = value;
		}
	}
	public string ZZWebOption
	{
		get
		{
			return _WebOption.Text;
		}
		set
		{
			_WebOption.Text = value;
		}
	}
	/// <summary>
	/// OnInit replaces this value, so a value set before OnInit is lost.
	/// </summary>
	public WebPanels ZZPanels
	{
		get
		{
			return objWebPanels;
		}
		set
		{
			objWebPanels = value;
		}
	}
	/// <summary>
	/// OnInit overwrites this from ZZGeneral.DbName().
	/// </summary>
	public string DbName
	{
		get
		{
			return _DbName;
		}
		set
		{
			_DbName = value;
		}
	}
	public string ZZLiveBlock
	{
		get
		{
			return _ZZLiveBlock;
		}
		set
		{
			_ZZLiveBlock = value;
		}
	}
	public string ZZLOGON_ID
	{
		get
		{
			return _ZZLOGON_ID;
		}
		set
		{
			_ZZLOGON_ID = value;
		}
	}
	public string ZZEventOpts
	{
		get
		{
			return _ZZEventOpts;
		}
		set
		{
			_ZZEventOpts = value;
		}
	}
	/// <summary>
	/// OnInit reads this from the status bag, and Render writes it back and passes it to the window
	/// and grid.
	/// </summary>
	public string ZZVIEW_STATUS_CODE
	{
		get
		{
			return _ZZVIEW_STATUS_CODE;
		}
		set
		{
			_ZZVIEW_STATUS_CODE = value;
		}
	}
	public string ZZVIEW_STAGEU_CODE
	{
		get
		{
			return _ZZVIEW_STAGEU_CODE;
		}
		set
		{
			_ZZVIEW_STAGEU_CODE = value;
		}
	}
	public string ZZEventStatus
	{
		get
		{
			return _ZZEventStatus;
		}
		set
		{
			_ZZEventStatus = value;
		}
	}
	public string ZZEventStage
	{
		get
		{
			return _ZZEventStage;
		}
		set
		{
			_ZZEventStage = value;
		}
	}
	public string ZZEventArgs
	{
		get
		{
			return _ZZEventArgs;
		}
		set
		{
			_ZZEventArgs = value;
		}
	}
	public string LOGON_LANG
	{
		get
		{
			return _LOGON_LANG;
		}
		set
		{
			_LOGON_LANG = value;
		}
	}
	public string ATVT_CODE
	{
		get
		{
			return _ATVT_CODE ;
		}
		set
		{
			_ATVT_CODE = value;
		}
	}
	public string DATA_STATUS_CODE
	{
		get
		{
			return _DATA_STATUS_CODE ;
		}
		set
		{
			_DATA_STATUS_CODE = value;
		}
	}
}
}
