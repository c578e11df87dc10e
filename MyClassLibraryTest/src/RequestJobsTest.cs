/*
 * Tests helpers that need a live HttpContext, so each body runs inside AspNetHost.Run for a
 * request to page.aspx at the site root. The assertions read what was written to the response.
 * Bodies return an empty string when only the helper's own output matters.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace MyClassLibrary.Test
{
    [TestClass]
    public class RequestJobsTest
    {
        [TestMethod]
        public void BuildGVWritesTheTableToTheResponse()
        {
            string html = AspNetHost.Run(() =>
            {
                DataTable table = new DataTable();
                table.Columns.Add("DEPT_ID");
                table.Rows.Add("L3001");
                // The table is expected to be written to the response rather than returned; the
                // checks look for its header and cell text.
                GetHTML.BuildGV(table);
                return "";
            });
            StringAssert.Contains(html, "<table");
            StringAssert.Contains(html, "DEPT_ID");
            StringAssert.Contains(html, "L3001");
        }

        [TestMethod]
        public void WriteTxtFileAppendsToSqlTxtInTheRequestsFolder()
        {
            string text = AspNetHost.Run(() =>
            {
                // MapPath("./SQL.txt") resolves against the page's folder, which is the site root.
                // Deleting first keeps lines from an earlier run out, and File.Delete does not
                // throw for a missing file. The two calls are expected to append one line each.
                File.Delete(HttpContext.Current.Server.MapPath("./SQL.txt"));
                RWSQLTxt.WriteTxtFile("select 1");
                RWSQLTxt.WriteTxtFile("select 2");
                return File.ReadAllText(HttpContext.Current.Server.MapPath("./SQL.txt"));
            });
            Assert.AreEqual("select 1" + Environment.NewLine + "select 2" + Environment.NewLine, text);
            Assert.IsTrue(File.Exists(Path.Combine(AspNetHost.SiteDir, "SQL.txt")));
        }

        private class MsgBoxPage : Page
        {
            protected override void OnInit(EventArgs e)
            {
                // ASP.NET renders scripts registered through ClientScript inside the page's server
                // form, so the page gets an HtmlForm during init.
                Controls.Add(new HtmlForm());
                base.OnInit(e);
            }

            protected override void OnLoad(EventArgs e)
            {
                // Expected escaping, per the assertion below: a newline becomes \n, a double quote
                // becomes \', and a backslash is doubled. The jQuery form keeps double quotes as
                // \".
                WebMsgBox.MsgBox("first\nline");
                WebMsgBox.MsgBox("say \"hi\"");
                WebMsgBox.MsgBox("C:\\temp\r\n");
                WebMsgBox.jQueryMsgBox("say \"hi\"\nC:\\temp", this);
                base.OnLoad(e);
            }
        }

        [TestMethod]
        public void MsgBoxWritesItsQueueWhenThePageUnloads()
        {
            string html = AspNetHost.Run(() =>
            {
                Page page = new MsgBoxPage();
                // Setting Handler lets the helpers find the current page. ProcessRequest runs the
                // whole page lifecycle, and all three alerts are expected in one script tag.
                HttpContext.Current.Handler = page;
                ((IHttpHandler)page).ProcessRequest(HttpContext.Current);
                return "";
            });
            StringAssert.Contains(html, "<script language='javascript'>alert( \"first\\nline\" );alert( \"say \\'hi\\'\" );alert( \"C:\\\\temp\\r\\n\" );</script>");
            StringAssert.Contains(html, "$(function(){alert(\"say \\\"hi\\\"\\nC:\\\\temp\"); });");
        }

        [TestMethod]
        public void DataFunUsesTheCurrentPageWhenNoParentIsGiven()
        {
            string result = AspNetHost.Run(() =>
            {
                Page page = new Page();
                TextBox text = new TextBox { ID = "txt" };
                page.Controls.Add(text);
                HttpContext.Current.Handler = page;
                // A null parent is expected to fall back to the Page held in
                // HttpContext.Current.Handler.
                DataFun.SetObjCtrlVal(null, "txt", "value", "tip");
                DataFun.SetObjCtrlEnabled(null, "txt", false);
                return DataFun.CTypeObject(null, "txt") + "," + DataFun.CTypeObject(null, "txt", true) + "," + text.Enabled;
            });
            Assert.AreEqual("value,tip,False", result);
        }

        [TestMethod]
        public void GetDBConnStrReadsTheSitesConfiguration()
        {
            // SettingsConnStr exists only under appSettings, yet GetDBConnStr is expected to
            // return it too. The port comes from DbPort because the server took a free one.
            string result = AspNetHost.Run(() => SQLDB.GetDBConnStr() + "|" + SQLDB.GetDBConnStr("SqlDbConnStr") + "|"
                + SQLDB.GetDBConnStr("SettingsConnStr") + "|" + SQLDB.GetDBConnStr_appSettings("SettingsConnStr"));
            string site = "Data Source=127.0.0.1," + AspNetHost.DbPort;
            Assert.AreEqual(site + "|" + site + "|Data Source=settings|Data Source=settings", result);
        }
    }
}
