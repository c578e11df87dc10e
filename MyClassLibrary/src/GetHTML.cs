/*
 * Produces HTML for server controls outside the normal page render. A control is rendered through
 * an HtmlTextWriter into a StringWriter, and the markup is returned as a string. BuildGV creates a
 * GridView, binds a DataTable to it and writes the rendered table straight into the current HTTP
 * response at whatever point it is called.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace MyClassLibrary
{
    public class GetHTML
    {
        /// <summary>
        /// 透過RenderControl指定的物件產生html
        /// </summary>
        /// <param name="objWebControl">WebControl物件"</param>
        /// <returns>回HTML String"</returns>
        /// <remarks></remarks>
        private static string MyGetHTML(WebControl objWebControl)
        {
            try
            {
                System.IO.StringWriter tmpStringWriter = new System.IO.StringWriter();
                System.Web.UI.HtmlTextWriter tmpHtmlTextWriter = new System.Web.UI.HtmlTextWriter(tmpStringWriter);
                // The control renders on its own without being added to a page, so only its own
                // markup and that of its children is produced.
                objWebControl.RenderControl(tmpHtmlTextWriter);
                return tmpStringWriter.ToString();
            }
            catch (Exception e)
            {
                // Callers receive a plain Exception carrying only the original message; the
                // original exception type is not passed on.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 透過RenderControl指定的物件產生html
        /// </summary>
        /// <param name="objHtmlControl">HtmlControl物件"</param>
        /// <returns>回HTML String"</returns>
        /// <remarks></remarks>
        private static string MyGetHTML(HtmlControl objHtmlControl)
        {
            try
            {
                System.IO.StringWriter tmpStringWriter = new System.IO.StringWriter();
                System.Web.UI.HtmlTextWriter tmpHtmlTextWriter = new System.Web.UI.HtmlTextWriter(tmpStringWriter);
                objHtmlControl.RenderControl(tmpHtmlTextWriter);
                return tmpStringWriter.ToString();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 透過RenderControl指定的物件Method產生html
        /// DataTable的格式
        /// 
        /// </summary>
        /// <param name="dt">System.Data.DataTable. </param>
        /// <returns>void</returns>
        /// <remarks></remarks>
        public static void BuildGV(System.Data.DataTable dt)
        {
            GridView GV = new GridView();

            BindGVData(GV, dt);
            HttpContext.Current.Response.Write(MyGetHTML(GV));
        }

        /// <summary>
        /// GridView Data綁定動作
        /// "dt格式
        /// "value        text
        /// "DEPT_ID      DEPT_NAME
        /// "L3001        台北分行
        /// </summary>
        /// <param name="GV">GridView</param>
        /// <param name="dt">System.Data.DataTable. </param>
        /// <returns>沒有回傳任何東西</returns>
        /// <remarks></remarks>
        static void BindGVData(GridView GV, System.Data.DataTable dt)
        {
            GV.DataSource = dt;
            // With no column definitions set, the GridView generates one column per DataTable
            // column, headed by the column name, and one row per table row.
            GV.DataBind();
        }

    }//end class GetHTML

}
