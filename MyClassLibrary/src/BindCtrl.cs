/*
 * Fills ASP.NET list controls and HtmlSelect elements, either one item at a time or by binding a
 * DataTable whose named columns supply each item's text and value. The Set helpers build a
 * ListItem and either append it or insert it at a given position. The Bind helpers set the text
 * and value field names, assign the table and call DataBind. Their overloads with default
 * arguments then insert one extra item, such as a leading prompt at index 0, through the matching
 * Set helper.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace MyClassLibrary
{
    public class BindCtrl
    {

        #region 設置amControl的Item
        /// <summary>
        /// 
        /// </summary>
        /// <param name="ctrlDDL"></param>
        /// <param name="text"></param>
        /// <param name="value"></param>
        public static void SetListItem(ListControl ctrlDDL, string text, string value)
        {
            // Appends after the existing items, so repeated calls keep the items in call order.
            ListItem _obj = new ListItem();
            _obj.Text = text;
            _obj.Value = value;
            ctrlDDL.Items.Add(_obj);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="LC"></param>
        /// <param name="text"></param>
        /// <param name="value"></param>
        /// <param name="Index"></param>
        public static void SetListItem(ListControl LC, string text, string value, int Index)
        {
            // Insert shifts the item at Index and every item after it down by one; Index must lie
            // between 0 and the current item count, so 0 puts the item first and Items.Count puts
            // it last.
            ListItem _objLI = new ListItem();
            _objLI.Text = text;
            _objLI.Value = value;
            LC.Items.Insert(Index, _objLI);
        }

        #endregion


        #region DropDownList Binding DataTable

        public static void BindListCtrlDT(ListControl ctrl, string text, string value, System.Data.DataTable objDT)
        {
            ctrl.DataTextField = text;
            ctrl.DataValueField = value;
            ctrl.DataSource = objDT;
            ctrl.DataBind();
        }

        public static void BindListCtrlDT(ListControl ctrl, string text, string value, System.Data.DataTable objDT, string DefText, string DefValue, int DefIndex)
        {
            ctrl.DataTextField = text;
            ctrl.DataValueField = value;
            ctrl.DataSource = objDT;
            ctrl.DataBind();
            // The default item is inserted only after DataBind, because binding rebuilds the item
            // list and, unless AppendDataBoundItems is set, would drop an item added earlier;
            // DefIndex 0 with a three-row table gives the default first and four items in all.
            SetListItem(ctrl, DefText, DefValue, DefIndex);
        }
        #endregion


        #region <%System.Web.UI.HtmlControls.HtmlSelect%>
        #region 設置amControl的Item
        /// <summary>
        /// 
        /// </summary>
        /// <param name="ctrlDDL"></param>
        /// <param name="text"></param>
        /// <param name="value"></param>
        public static void SetHtmlSelectItem(HtmlSelect ctrlDDL, string text, string value)
        {
            ListItem _obj = new ListItem();
            _obj.Text = text;
            _obj.Value = value;
            ctrlDDL.Items.Add(_obj);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="ctrlDDL"></param>
        /// <param name="text"></param>
        /// <param name="value"></param>
        /// <param name="Index"></param>
        public static void SetHtmlSelectItem(HtmlSelect ctrlDDL, string text, string value, int Index)
        {
            ListItem _objLI = new ListItem();
            _objLI.Text = text;
            _objLI.Value = value;
            ctrlDDL.Items.Insert(Index, _objLI);
        }

        #endregion

        #region <%System.Web.UI.HtmlControls.HtmlSelect%>Binding DataTable

        public static void BindHtmlSelectDT(HtmlSelect ctrl, string text, string value, System.Data.DataTable objDT)
        {
            ctrl.DataTextField = text;
            ctrl.DataValueField = value;
            ctrl.DataSource = objDT;
            ctrl.DataBind();
        }

        public static void BindHtmlSelectDT(HtmlSelect ctrl, string text, string value, System.Data.DataTable objDT, string DefText, string DefValue, int DefIndex)
        {
            ctrl.DataTextField = text;
            ctrl.DataValueField = value;
            ctrl.DataSource = objDT;
            ctrl.DataBind();
            // Same order as the ListControl overload: the default item is inserted after DataBind
            // so the bound rows do not replace it.
            SetHtmlSelectItem(ctrl, DefText, DefValue, DefIndex);
        }
        #endregion
        #endregion

    }//end class BindCtrl


}
