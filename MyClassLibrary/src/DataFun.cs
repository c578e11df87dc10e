/*
 * Reads ASP.NET Web Forms control values as strings, writes them back, and toggles Enabled,
 * through static methods that take either a control object or a Page plus a control ID. Most
 * methods pick their action by switching on the control's exact runtime type name and casting, so
 * only the listed WebControl types are handled and any other type is left alone or yields "". The
 * ID overloads take the Page from the argument or, when it is null, from the current request's
 * handler, then look the control up with FindControl. Check states travel as the strings "1" and
 * "0" both ways, so a value read by CTypeObject can be written back by SetObjCtrlVal. No state is
 * kept between calls.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace MyClassLibrary
{
    /// <summary>
    /// 資料的function
    /// </summary>
    public class DataFun
    {
        /// <summary>
        /// Reads a control's value as a string; unsupported or null controls give "".
        /// </summary>
        public static string CTypeObject(Object objCtrl, Boolean IsToolTip)
        {
            // Stays "" when objCtrl is null or its type matches none of the cases below, so
            // callers cannot tell an empty value from an unsupported control.
            string DefVal = "";

            if (objCtrl != null)
            {
                // Matching is by exact type name, so a subclass of TextBox or DropDownList falls
                // to the default and returns "".
                switch (objCtrl.GetType().Name)
                {
                    case "DropDownList":
                        // With no item selected, SelectedValue gives "", the same as the default
                        // for unsupported controls.
                        DefVal = ((DropDownList)objCtrl).SelectedValue;
                        break;
                    case "Label":
                        // IsToolTip switches each case that has a ToolTip branch from the
                        // displayed value to the ToolTip text; DropDownList and RadioButtonList
                        // ignore it.
                        if (IsToolTip)
                        {
                            DefVal = ((Label)objCtrl).ToolTip;
                        }
                        else
                        {
                            DefVal = ((Label)objCtrl).Text;
                        }
                        break;
                    case "TextBox":
                        if (IsToolTip)
                        {
                            DefVal = ((TextBox)objCtrl).ToolTip;
                        }
                        else
                        {
                            DefVal = ((TextBox)objCtrl).Text;
                        }
                        break;
                    case "CheckBox":
                        if (IsToolTip)
                        {
                            DefVal = ((CheckBox)objCtrl).ToolTip;
                        }
                        else
                        {
                            // Check state is always returned as "1" or "0", never "", so callers
                            // can compare against those two values only.
                            if (((CheckBox)objCtrl).Checked)
                            {
                                DefVal = "1";
                            }
                            else
                            {
                                DefVal = "0";
                            }
                            //判斷用DefVal = "0",
                            //會有DefVal = "" ||"0" ||"1",這種判斷BUG,故統一改為"0"||"1"
                        }
                        break;
                    // RadioButton uses the same "1"/"0" encoding as CheckBox, so a single radio
                    // button reads like a check box.
                    case "RadioButton":
                        if (IsToolTip)
                        {
                            DefVal = ((RadioButton)objCtrl).ToolTip;
                        }
                        else
                        {
                            if (((RadioButton)objCtrl).Checked)
                            {
                                DefVal = "1";
                            }
                            else
                            {
                                DefVal = "0";
                            }
                        }
                        break;
                    // RadioButtonList has no ToolTip branch; it always returns the selected value.
                    case "RadioButtonList":
                        DefVal = ((RadioButtonList)objCtrl).SelectedValue;
                        break;
                    default:
                        break;
                }
            }

            return DefVal;
        }

        /// <summary>
        /// 
        /// </summary>
        ///  _DataFun = new DataFun();強型別的寫法
       /// myctrlType , myctrlLabel這兩個object 是強型別的*
       ///
       /// VB轉C#
       /// Call Into.MyDataFun.SetObjCtrlVal(myctrlType, R.OutItmArray(intCnt).OutVal)
       ///myctrlType 也可以是強型別object
        /// <param name="objParent"></param>
        /// <param name="objCtrlID"></param>
        /// <returns></returns>
        public static string CTypeObject(Object objParent, string objCtrlID)
        {
            // Unlike the other overloads, this one reads no ToolTip and returns only the displayed
            // value or check state.
            string DefVal = "";
            Page _objParent;
            Object objCtrl;
            if (objParent == null)
            {
                // Throws an InvalidCastException when the current handler is not a Page.
                _objParent = (Page)HttpContext.Current.Handler;
            }
            else
            {
                // A non-Page objParent, such as a UserControl or Panel, makes this cast throw an
                // InvalidCastException instead of searching inside that control.
                _objParent = (Page)objParent;
            }
            // FindControl only searches the page's own naming container, so controls inside a
            // master page content area or a repeater are not found and "" is returned.
            objCtrl = _objParent.FindControl(objCtrlID);


            if (objCtrl != null)
            {
                // There is no RadioButtonList case here, so a RadioButtonList found by ID gives
                // "", while the object-based overload returns its selected value.
                switch (objCtrl.GetType().Name)
                {
                    case "DropDownList":
                        DefVal = ((DropDownList)objCtrl).SelectedValue;
                        break;
                    case "Label":
                        DefVal = ((Label)objCtrl).Text;
                        break;
                    case "TextBox":
                        DefVal = ((TextBox)objCtrl).Text;
                        break;
                    case "CheckBox":
                        // Same "1"/"0" encoding as CTypeObject(Object, Boolean), so results of the
                        // two overloads compare alike.
                        DefVal = ((CheckBox)objCtrl).Checked ? "1" : "0";
                        break;
                    case "RadioButton":
                        DefVal = ((RadioButton)objCtrl).Checked ? "1" : "0";
                        break;
                    default:
                        break;
                }
            }

            return DefVal;
        }

        //物件來源;物件ID;是否讀取ToolTip
        public static string CTypeObject(Object objParent, string objCtrlID, Boolean IsToolTip)
        {
            // Combines the ID lookup of the previous overload with the ToolTip choice of the first
            // one, though only Label and TextBox honour IsToolTip.
            string DefVal = "";
            System.Web.UI.Page _objParent;
            Object objCtrl;
            if (objParent == null)
            {
                // Same page resolution as above: with objParent null, the current handler must be
                // a Page or the cast throws.
                _objParent = (System.Web.UI.Page)HttpContext.Current.Handler;
            }
            else
            {
                _objParent = ((System.Web.UI.Page)objParent);
            }
            objCtrl = _objParent.FindControl(objCtrlID);



            if (objCtrl != null)
            {
                // No RadioButtonList case here either, so such a control gives "".
                switch (objCtrl.GetType().Name)
                {
                    case "DropDownList":
                        DefVal = ((DropDownList)objCtrl).SelectedValue;
                        break;
                    case "Label":
                        if (IsToolTip)
                        {
                            DefVal = ((Label)objCtrl).ToolTip;
                        }
                        else
                        {
                            DefVal = ((Label)objCtrl).Text;
                        }
                        break;
                    case "TextBox":
                        if (IsToolTip)
                        {
                            DefVal = ((TextBox)objCtrl).ToolTip;
                        }
                        else
                        {
                            DefVal = ((TextBox)objCtrl).Text;
                        }
                        break;
                    case "CheckBox":
                        // For CheckBox and RadioButton, IsToolTip is ignored and the checked state
                        // is returned.
                        if (((CheckBox)objCtrl).Checked)
                        {
                            DefVal = "1";
                        }
                        else
                        {
                            DefVal = "0";
                        }
                        break;
                    case "RadioButton":
                        if (((RadioButton)objCtrl).Checked)
                        {
                            DefVal = "1";
                        }
                        else
                        {
                            DefVal = "0";
                        }
                        break;
                    default:
                        break;
                }
            }

            return DefVal;
        }





        ///<summary>
        /// Sets the object CTRL val.
        ///</summary>
        ///<param name="objCtrl">The obj CTRL.</param>
        ///<param name="DefVal">The def val.</param>
        ///<param name="IsToolTip">The is tool tip.</param>
        ///<remarks>
        ///DataFun _DataFun =new DataFun();
        /// VB*Crystal* 寫法 Call Into.MyDataFun.SetObjectCTypeVal(myctrlType,R.OutItmArray(intCnt).OutVal)
        /// C# 的作法
        /// 引用這類別 using;
        /// _DataFun.SetObjCtrlVal(myctrlType, R.OutItmArray(intCnt).OutVal,"0");
        /// _DataFun.SetObjCtrlVal(myctrlLabel, R.OutItmArray(intCnt).ItmTitle, 1);
        ///</remarks>
        public static void SetObjCtrlVal(Object objCtrl, string DefVal, string IsToolTip)
        {
            // A null objCtrl or an unlisted control type makes the call do nothing, with no error.
            if (objCtrl != null)
            {
                // IsToolTip is a string here, and only the exact value "1" writes the ToolTip;
                // "0", "", null or "true" all write the value. For example, ("x", "1") on a
                // TextBox sets ToolTip to "x" and leaves Text unchanged.
                switch (objCtrl.GetType().Name)
                {
                    case "DropDownList":
                        // An unknown value clears the selection instead of throwing.
                        try
                        {
                            ((DropDownList)objCtrl).SelectedValue = DefVal;
                        }
                        catch
                        {
                            ((DropDownList)objCtrl).SelectedIndex = -1;
                        }

                        // After the catch, a missing value leaves the list with nothing selected,
                        // so a later CTypeObject read returns "".
                        break;
                    case "Label":
                        if (IsToolTip == "1")
                        {
                            ((Label)objCtrl).ToolTip = DefVal;
                        }
                        else
                        {
                            ((Label)objCtrl).Text = DefVal;
                        }
                        break;
                    case "TextBox":
                        if (IsToolTip == "1")
                        {
                            ((TextBox)objCtrl).ToolTip = DefVal;
                        }
                        else
                        {
                            ((TextBox)objCtrl).Text = DefVal;
                        }
                        break;
                    case "CheckBox":
                        if (IsToolTip == "1")
                        {
                            ((CheckBox)objCtrl).ToolTip = DefVal;
                        }
                        else
                        {
                            // Any DefVal other than "1", including null or "", unchecks the box.
                            if (DefVal == "1")
                            {
                                ((CheckBox)objCtrl).Checked = true;
                            }
                            else
                            {
                                ((CheckBox)objCtrl).Checked = false;
                            }
                        }
                        break;
                    // RadioButton ignores IsToolTip and only sets its checked state.
                    case "RadioButton":
                        if (DefVal == "1")
                        {
                            ((RadioButton)objCtrl).Checked = true;
                        }
                        else
                        {
                            ((RadioButton)objCtrl).Checked = false;
                        }
                        break;
                    // IsToolTip is ignored and DefVal always goes to SelectedValue; unlike the
                    // DropDownList case there is no try/catch, so a value that is not among the
                    // items throws.
                    case "RadioButtonList":
                        ((RadioButtonList)objCtrl).SelectedValue = DefVal;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Sets both the value and the ToolTip on a control found by ID; objParent null means the
        /// current page.
        /// </summary>
        public static void SetObjCtrlVal(Object objParent, string objCtrlID, string DefVal, string ToolTipVal)
        {
            System.Web.UI.Page _objParent;
            Object objCtrl;
            // With objParent null, the control is looked up on the current request's handler,
            // which must be a Page or the cast throws.
            if (objParent == null)
            {
                _objParent = (System.Web.UI.Page)HttpContext.Current.Handler;
            }
            else
            {
                _objParent = ((System.Web.UI.Page)objParent);
            }
            objCtrl = _objParent.FindControl(objCtrlID);
            // A control ID that FindControl does not find leaves the page unchanged, without an
            // error.
            if (objCtrl != null)
            {
                switch (objCtrl.GetType().Name)
                {
                    // Value and ToolTip are written together; ToolTipVal replaces the existing
                    // ToolTip on every listed type except RadioButtonList, so passing "" clears
                    // it.
                    case "DropDownList":
                        DropDownList _objDDL = (DropDownList)objCtrl;
                        // No fallback here, so a value missing from the list throws.
                        _objDDL.SelectedValue = DefVal;
                        // Runs only after SelectedValue was accepted; if that throws, the ToolTip
                        // keeps its old value.
                        _objDDL.ToolTip = ToolTipVal;
                        break;
                    case "Label":
                        Label _objL = (Label)objCtrl;
                        _objL.Text = DefVal;
                        _objL.ToolTip = ToolTipVal;
                        break;
                    case "TextBox":
                        TextBox _objT = (TextBox)objCtrl;
                        _objT.Text = DefVal;
                        _objT.ToolTip = ToolTipVal;
                        break;
                    case "CheckBox":
                        CheckBox _objCb = (CheckBox)objCtrl;
                        // Same rule as the object overload: only DefVal "1" checks the box, and
                        // anything else, null included, unchecks it.
                        if (DefVal == "1")
                        {
                            _objCb.Checked = true;
                        }
                        else
                        {
                            _objCb.Checked = false;
                        }
                        _objCb.ToolTip = ToolTipVal;
                        break;
                    case "RadioButton":
                        RadioButton _objR = (RadioButton)objCtrl;
                        if (DefVal == "1")
                        {
                            _objR.Checked = true;
                        }
                        else
                        {
                            _objR.Checked = false;
                        }
                        _objR.ToolTip = ToolTipVal;
                        break;
                    // ToolTipVal is not used for RadioButtonList, and as in the DropDownList case
                    // a value missing from the items throws.
                    case "RadioButtonList":
                        ((RadioButtonList)objCtrl).SelectedValue = DefVal;
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Enables or disables a control found by ID; Label and Button are covered in addition to
        /// the input controls.
        /// </summary>
        public static void SetObjCtrlEnabled(Object objParent, string objCtrlID, Boolean DefVal)
        {
            // Resolves the page the same way as the other ID overloads, so a null objParent needs
            // a Page handler.
            System.Web.UI.Page _objParent;
            Object objCtrl;
            if (objParent == null)
            {
                _objParent = (System.Web.UI.Page)HttpContext.Current.Handler;
            }
            else
            {
                _objParent = ((System.Web.UI.Page)objParent);
            }
            objCtrl = _objParent.FindControl(objCtrlID);
            if (objCtrl != null)
            {
                // Only these eight type names are handled; others, such as a LinkButton or any
                // HtmlControl, keep their Enabled value without an error.
                switch (objCtrl.GetType().Name)
                {
                    case "DropDownList":
                        ((DropDownList)objCtrl).Enabled = DefVal;
                        break;
                    case "Label":
                        ((Label)objCtrl).Enabled = DefVal;
                        break;
                    case "TextBox":
                        ((TextBox)objCtrl).Enabled = DefVal;
                        break;
                    case "CheckBox":
                        ((CheckBox)objCtrl).Enabled = DefVal;

                        break;
                    case "RadioButton":
                        ((RadioButton)objCtrl).Enabled = DefVal;
                        break;
                    case "Button":
                        ((Button)objCtrl).Enabled = DefVal;
                        break;
                    case "RadioButtonList":
                        ((RadioButtonList)objCtrl).Enabled = DefVal;
                        break;
                    case "CheckBoxList":
                        ((CheckBoxList)objCtrl).Enabled = DefVal;
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Same as the ID overload but takes the control itself.
        /// </summary>
        public static void SetObjCtrlEnabled(Object ctrl, Boolean DefVal)
        {

            // A null ctrl is ignored, unlike SetContainerCtrlEnabled, which throws on null.
            if (ctrl != null)
            {
                switch (ctrl.GetType().Name)
                {
                    case "DropDownList":
                        ((DropDownList)ctrl).Enabled = DefVal;
                        break;
                    case "Label":
                        ((Label)ctrl).Enabled = DefVal;
                        break;
                    case "TextBox":
                        ((TextBox)ctrl).Enabled = DefVal;
                        break;
                    case "CheckBox":
                        ((CheckBox)ctrl).Enabled = DefVal;

                        break;
                    case "RadioButton":
                        ((RadioButton)ctrl).Enabled = DefVal;
                        break;
                    case "Button":
                        ((Button)ctrl).Enabled = DefVal;
                        break;
                    case "RadioButtonList":
                        ((RadioButtonList)ctrl).Enabled = DefVal;
                        break;
                    case "CheckBoxList":
                        ((CheckBoxList)ctrl).Enabled = DefVal;
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Recurses into child WebControls and sets Enabled only on leaf controls, so a container
        /// that has children keeps its own Enabled value.
        /// </summary>
        public static void SetContainerCtrlEnabled(WebControl ContainerCtrl, Boolean DefVal)
        {
            // Recursion stops at controls without children. For a Panel holding a Panel that holds
            // a TextBox and a Label, only the TextBox and Label change, and both panels keep their
            // own Enabled. A container whose children are all literals or HtmlControls changes
            // nothing at all, since it has children but none of them is visited.
            if ((ContainerCtrl != null) && ContainerCtrl.HasControls())
            {
                foreach (Control cLoop in ContainerCtrl.Controls)
                {
                    // Literal text and HtmlControls among the children are skipped.
                    if (cLoop is WebControl)
                    {
                        WebControl wcLoop = (WebControl)cLoop;
                        // Depth-first: each WebControl child is handled fully, with its own
                        // descendants, before the next sibling.
                        SetContainerCtrlEnabled(wcLoop, DefVal);
                    }
                }
            }
            else
            {
                // Also reached when ContainerCtrl is null, which then throws a
                // NullReferenceException.
                ContainerCtrl.Enabled = DefVal;
            }
        }

        ///<summary>
        /// Ctypes the HTML object.
        ///</summary>
        ///<param name="objCtrl">The obj CTRL.</param>
        ///<param name="IsToolTip">The is tool tip.</param>
        ///<returns>string </returns>
        ///<remarks>
        ///自訂方法
        /// 一般物件作法__DataFun.CTypeObject(
        /// html物件作法
        /// _DataFun.CTypeHtmlObject(this.txtOutputPath, false);
        ///</remarks>
        public static string CTypeHtmlObject(Object objCtrl, Boolean IsToolTip)
        {
            // Stays "" for null or unlisted HTML controls.
            string DefVal = "";

            if (objCtrl != null)
            {
                // Exact type-name match, so HtmlInputPassword, a subclass of HtmlInputText, and
                // HtmlTextArea both give "".
                switch (objCtrl.GetType().Name)
                {

                    // HtmlSelect ignores IsToolTip and returns Value, the value of the selected
                    // option.
                    case "HtmlSelect":
                        DefVal = ((HtmlSelect)objCtrl).Value;
                        break;
                    case "HtmlInputText":
                        if (IsToolTip)
                        {
                            // An input with no title attribute gives "".
                            DefVal = ((HtmlInputText)objCtrl).Attributes["title"] ?? "";
                        }
                        else
                        {
                            // Value gives the input's current text rather than any attribute such
                            // as title.
                            DefVal = ((HtmlInputText)objCtrl).Value;
                        }
                        break;
                    default:
                        break;
                }
            }

            return DefVal;
        }


    }//end class DataFun
}
