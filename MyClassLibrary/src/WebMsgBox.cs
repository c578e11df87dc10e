using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MyClassLibrary
{
    /// <summary>
    /// Web Msg Box
    /// </summary>
    public class WebMsgBox
    {
        // Each page that uses this class will have a
        // queue stored in the hash table member, which concurrent requests share.
        private static Hashtable m_executingPages
                      = Hashtable.Synchronized(new Hashtable());


        /// <summary>
        /// Messages are queued per page handler and written out together when that page unloads, in
        /// the order they were added.
        /// </summary>
        public static void MsgBox(string sMessage)
        {
            // We haven't seen this page before so create a queue,
            // store the message, and add it to the list of pages.
            if (!m_executingPages.Contains(HttpContext.Current.Handler))
            {
                // A handler that is not a Page gets no queue, so the message is dropped.
                Page currentPage = HttpContext.Current.Handler as Page;
                if (currentPage != null)
                {
                    Queue messageQ = new Queue();
                    messageQ.Enqueue(sMessage);
                    m_executingPages.Add(HttpContext.Current.Handler, messageQ);
                    // The Unload handler is attached only once, when the page is first seen, so
                    // one script block is written per request.
                    currentPage.Unload += new EventHandler(ExecutingPage_Unload);
                }
            }
            else
            {
                // We have already seen this page.  Pull the queue
                // and insert the new messsage.
                Queue messageQ = (Queue)m_executingPages[HttpContext.Current.Handler];
                messageQ.Enqueue(sMessage);
            }
        }

        // The Unload event handler for the page.  It pulls the queue
        // of saved client script and writes the script back
        // to the page before the page renders.
        private static void ExecutingPage_Unload(object sender, EventArgs e)
        {
            // Looks the queue up by the current handler, which is the page whose Unload event is
            // firing.
            Queue messageQ = (Queue)m_executingPages[HttpContext.Current.Handler];

            if (messageQ != null)
            {
                StringBuilder sMessageBuilder = new StringBuilder();
                // The count is taken before dequeuing so the loop runs exactly once per queued
                // message.
                int iMessageCount = messageQ.Count;

                sMessageBuilder.Append("<script language='javascript'>");

                // Build the javascript
                while (iMessageCount-- > 0)
                {
                    string sMessage = (string)messageQ.Dequeue();
                    // Newlines, backslashes and quotes would end or break the JavaScript string
                    // literal, so they are escaped.
                    sMessage = HttpUtility.JavaScriptStringEncode(sMessage);
                    // Double quotes, escaped above, are turned into single quotes.
                    sMessage = sMessage.Replace("\"", "'");
                    sMessageBuilder.Append("alert( \"" + sMessage + "\" );");
                }

                // Close the script
                sMessageBuilder.Append("</script>");

                // Register the javascript with the page and remove this
                // page from the list of pages.
                m_executingPages.Remove(HttpContext.Current.Handler);

                HttpContext.Current.Response.Write(sMessageBuilder.ToString());
            }
        }

        ///訊息中如果有換行碼,就要經過此函式
        public static void jQueryMsgBox(string sMessage, System.Web.UI.Page p)
        {
            // Newlines, backslashes and quotes are escaped for the JavaScript string literal.
            string sMB = HttpUtility.JavaScriptStringEncode(sMessage);//防止有換行字元造成轉譯錯誤
            sMB = "$(function(){alert(\"" + sMB + "\"); });";
            // The fixed key "block" means only the first registration per page type is kept, so
            // later calls on the same page add no second alert.
            p.ClientScript.RegisterStartupScript(p.GetType(), "block", sMB, true);
        }
    }//end class WebMsgBox

}
