/*
 * Reads settings for the current menu entry. GetMenuModeKeyVal takes the MenuID request value and
 * loads that entry's mnuMode string from sysMenuBase through SQLDB, using the "SqlDbConnStr"
 * connection. It splits the string into key/value pairs and returns the value for one key. mnuMode
 * has the form of a query string, such as "txtPrgId=acp2010&mnuId=9", and no MenuID, no matching
 * row or no such key each yield "".
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Web;

namespace MyClassLibrary
{
    public class GetMenuMnuMode
    {
        private static Dictionary<string, string> SplitMenuMode(string mnuMode, char sepParentChars,
            char sepChildChars, bool wordTransform)
        {
            char[] c = { sepParentChars };
            string[] strArray = mnuMode.Split(c);
            Dictionary<string, string> dicMnuParm = new Dictionary<string, string>();
            foreach (string sLoop in strArray)
            {
                char[] sepTmpArray = { sepChildChars };
                // Splitting with a limit of 2 keeps any later '=' inside the value, so
                // "url=a.aspx?x=1" gives key "url" and value "a.aspx?x=1"; parts without '=' are
                // skipped.
                string[] itemTmpArray = sLoop.Split(sepTmpArray, 2);
                if (itemTmpArray.Length == 2)
                {
                    if (wordTransform)
                    {
                        // With wordTransform the keys are lowercased, so
                        // "txtPrgId=acp2010&mnuId=9" gives "txtprgid" → "acp2010" and "mnuid" →
                        // "9"; Dictionary.Add throws if a key occurs twice, including keys that
                        // differ only in case before lowercasing.
                        dicMnuParm.Add(itemTmpArray[0].ToLower(), itemTmpArray[1]);
                    }
                    else
                    {
                        dicMnuParm.Add(itemTmpArray[0], itemTmpArray[1]);
                    }
                }

            }
            return dicMnuParm;
        }




        /// <summary>
        /// 切割mnuMode
        /// </summary>
        /// <param name="mnuMode">  txtPrgId=acp2010&mnuId=9</param>
        /// <param name="wordTransform"></param>
        /// <returns>Dictionary.key.Value</returns>
        public static Dictionary<string, string> SplitMenuMode(string mnuMode, bool wordTransform)
        {
            return SplitMenuMode(mnuMode, '&', '=', wordTransform);
        }



        /// <summary>
        /// 依據mnuModeKeyName取出其值
        /// </summary>
        /// <param name="mnuModeKeyName"></param>
        ///        <remarks>
        /// "<p>為了取得mnuMode裡的'key=value',value值</p>"
        ///    protected String TargetURL = "" ;
        ///    protected void Page_Load(object sender, System.EventArgs e)
        ///    {
        ///        "<p>為了取得mnuMode裡的'targetURL=...',value值</p>"
        ///        TargetURL = GetMenuMnuMode.GetMenuModeKeyVal("targetURL");
        ///    }
        /// </remarks>
        /// <returns></returns>
        public static String GetMenuModeKeyVal(string mnuModeKeyName)
        {
            String rtnVal = "";
            string _mnuMode = GetMnuMode();
            Dictionary<string, string> dicMnuParm = SplitMenuMode(_mnuMode, '&', '=', true);
            if (dicMnuParm.Count>0)
            {
                // The requested name is lowercased as well, matching the lowercased keys, so the
                // lookup ignores case.
                if (dicMnuParm.ContainsKey(mnuModeKeyName.ToLower()))
                {
                    rtnVal = dicMnuParm[mnuModeKeyName.ToLower()];
                }
            }
            return rtnVal;
        }


        /// <summary>
        /// 取得MenuID值
        /// </summary>
        /// <remarks>  
        /// '  [] -- 'Required while 'asking' to insert record
        /// string MenuID = Request.QueryString["MenuID"] + "";
        /// </remarks>
        /// <returns></returns>
        private static String GetMenuID()
        {
            // HttpRequest's indexer looks in the query string, form fields, cookies and server
            // variables in turn, and returns null when MenuID is in none of them.
            string MenuID = HttpContext.Current.Request["MenuID"];
            return MenuID;
        }


        #region 取得Database mnuMode..........
        private static String GetMnuMode()
        {
            String rtnVal = "";
            string _MenuID=GetMenuID();
            DataTable dataT;
            SqlCommand SC = new SqlCommand();
            SC.CommandText = @"SELECT *
                                FROM sysMenuBase
                                WHERE PK_MnuNo=@PK_MnuNo ";

            // Without a MenuID no query runs and "" is returned.
            if (!string.IsNullOrEmpty(_MenuID))
            {
                SC.Parameters.AddWithValue("@PK_MnuNo", _MenuID);
                dataT = SQLDB.GetDataTable(SC,"SqlDbConnStr");
                if (dataT.Rows.Count > 0)
                {
                    // Only the first matching row is used.
                    rtnVal = dataT.Rows[0]["mnuMode"].ToString();
                }

            }
            return rtnVal;
        }

        #endregion //end.....取得Database mnuMode..........


    }//end class
}
