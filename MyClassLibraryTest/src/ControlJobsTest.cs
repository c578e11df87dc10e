/*
 * Checks the control helpers against Web Forms controls built in memory, with no request running.
 * The list binders are expected to add at the end, insert at a given index, and fill from a
 * DataTable behind a prompt item. DataFun is expected to read a control's text or tooltip, write
 * values, and turn Enabled off, either on a control directly or by ID under a Page. Controls go
 * into a Page so that the ID lookups can find them.
 */
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace MyClassLibrary.Test
{
    [TestClass]
    public class ControlJobsTest
    {
        [TestMethod]
        public void BindCtrlAddsInsertsAndBindsItems()
        {
            DropDownList list = new DropDownList();
            BindCtrl.SetListItem(list, "a", "1");
            // Index 0 puts "b" ahead of the "a" added first, so the values read "2,1".
            BindCtrl.SetListItem(list, "b", "2", 0);
            Assert.AreEqual("2,1", list.Items[0].Value + "," + list.Items[1].Value);

            HtmlSelect select = new HtmlSelect();
            BindCtrl.SetHtmlSelectItem(select, "a", "1");
            BindCtrl.SetHtmlSelectItem(select, "b", "2", 0);
            Assert.AreEqual("2,1", select.Items[0].Value + "," + select.Items[1].Value);

            DataTable table = new DataTable();
            table.Columns.Add("DEPT_NAME");
            table.Columns.Add("DEPT_ID");
            table.Rows.Add("Taipei", "L3001");
            // The list still holds "2" and "1" at this point. The expected count of 2 (prompt plus
            // the one row) means binding clears the old items first, and index 0 puts the prompt
            // at the top.
            BindCtrl.BindListCtrlDT(list, "DEPT_NAME", "DEPT_ID", table, "Please select", "", 0);
            Assert.AreEqual(2, list.Items.Count);
            Assert.AreEqual("Please select", list.Items[0].Text);
            Assert.AreEqual("L3001", list.Items[1].Value);

            BindCtrl.BindHtmlSelectDT(select, "DEPT_NAME", "DEPT_ID", table, "Please select", "", 0);
            Assert.AreEqual(2, select.Items.Count);
            Assert.AreEqual("Taipei", select.Items[1].Text);
        }

        [TestMethod]
        public void DataFunReadsControls()
        {
            TextBox text = new TextBox { ID = "txt", Text = "hello", ToolTip = "tip" };
            CheckBox check = new CheckBox { ID = "chk", Checked = true };
            Page page = new Page();
            page.Controls.Add(text);
            page.Controls.Add(check);

            Assert.AreEqual("hello", DataFun.CTypeObject(text, false));
            Assert.AreEqual("tip", DataFun.CTypeObject(text, true));
            // A checked box is expected to read as "1"; for a text box the flag picks ToolTip over
            // Text.
            Assert.AreEqual("1", DataFun.CTypeObject(check, false));
            Assert.AreEqual("hello", DataFun.CTypeObject(page, "txt"));
            Assert.AreEqual("tip", DataFun.CTypeObject(page, "txt", true));
            Assert.AreEqual("1", DataFun.CTypeObject(page, "chk"));
            Assert.AreEqual("1", DataFun.CTypeObject(page, "chk", false));
            // An ID with no control under the page is expected to give an empty string.
            Assert.AreEqual("", DataFun.CTypeObject(page, "missing"));

            HtmlInputText input = new HtmlInputText { Value = "v" };
            input.Attributes["title"] = "t";
            Assert.AreEqual("v", DataFun.CTypeHtmlObject(input, false));
            Assert.AreEqual("t", DataFun.CTypeHtmlObject(input, true));
            // With no title attribute, the tooltip form still gives an empty string.
            Assert.AreEqual("", DataFun.CTypeHtmlObject(new HtmlInputText(), true));
        }

        [TestMethod]
        public void DataFunSetsControls()
        {
            TextBox text = new TextBox { ID = "txt" };
            DropDownList list = new DropDownList();
            list.Items.Add("a");
            list.Items.Add("b");
            Page page = new Page();
            page.Controls.Add(text);

            // The last argument chooses the target. With "1" the text box's ToolTip takes the
            // value; with "0" the list selects the item whose value is "b". Items added by text
            // alone take that text as their value.
            DataFun.SetObjCtrlVal(text, "tip", "1");
            DataFun.SetObjCtrlVal(list, "b", "0");
            Assert.AreEqual("tip", text.ToolTip);
            Assert.AreEqual("b", list.SelectedValue);

            DataFun.SetObjCtrlVal(page, "txt", "value", "help");
            Assert.AreEqual("value", text.Text);
            Assert.AreEqual("help", text.ToolTip);
        }

        [TestMethod]
        public void DataFunEnablesControls()
        {
            TextBox text = new TextBox { ID = "txt" };
            Label label = new Label();
            Page page = new Page();
            page.Controls.Add(text);

            DataFun.SetObjCtrlEnabled(page, "txt", false);
            DataFun.SetObjCtrlEnabled(label, false);
            Assert.IsFalse(text.Enabled);
            Assert.IsFalse(label.Enabled);

            Panel panel = new Panel();
            TextBox inner = new TextBox();
            panel.Controls.Add(inner);
            panel.Controls.Add(new LiteralControl("text"));
            // Only the children are disabled, while the panel stays enabled. The LiteralControl
            // has no Enabled property and is expected to be passed over without error.
            DataFun.SetContainerCtrlEnabled(panel, false);
            Assert.IsFalse(inner.Enabled);
            Assert.IsTrue(panel.Enabled);
        }
    }
}
