/*
 * Builds the next document number from the current one. AssignNumberDate joins a four-digit year,
 * a two-digit month and a padded serial read from after the old number's prefix. getNextNum
 * increments the part after a hyphen, or the whole string, keeping its width. getNexNumHasLeading
 * cuts off the last digit run with SplitStrNum, increments it through getNextNum and puts the rest
 * back in front.
 */
using System;
using System.Text.RegularExpressions;

namespace MyClassLibrary
{
    public class AssignNumber
    {
        #region 年度/月序号
        /// <summary>
        /// 年度/月序号方式生成单号
        /// </summary>
        /// <param name="YearFormat">年份格式</param>
        /// <param name="MonthFormat">年份+月份格式</param>
        /// <param name="SerialNumFormat">序号格式</param>
        /// <param name="DefYear">当前年份</param>
        /// <param name="DefMon">当前月份</param>
        /// <param name="CurrentNum">当前最大的单据号</param>
        /// <returns>单据号</returns>
        public static string AssignNumberDate(string YearFormat, string MonthFormat, string SerialNumFormat,
            int DefYear, int DefMon, string CurrentNum)
        {
            int nextNum = 1;
            if (!string.IsNullOrEmpty(CurrentNum))
            {
                // Skips the prefix by the two format lengths, so lengths 4 and 2 turn "1234560007"
                // into 7, then 8; a non-numeric tail makes Convert throw.
                nextNum = Convert.ToInt32(CurrentNum.Substring(YearFormat.Length + MonthFormat.Length)) + 1;
            }
            // Drops as many leading characters as the number is long, capped at the format length:
            // format "0000" with 12 gives "0012", with 12345 gives "12345".
            return DefYear.ToString("0000") + DefMon.ToString("00")
                + (SerialNumFormat + nextNum.ToString()).Substring(Math.Min(SerialNumFormat.Length, nextNum.ToString().Length));
        }
        #endregion

        #region 获取单据template+num格式
        public static String getNextNum(String Num)
        {
            String nextNum = "";
            Int32 LeadingLength = 0;
            var arr = Num.Split('-');
            Int32 number = 0;
            if (arr.Length > 1)
            {
                LeadingLength = arr[1].Length;
                // An unparsable part counts as 0 and so becomes 1; D sets only a minimum width:
                // "A-009" gives "A-010", "99" gives "100".
                Int32.TryParse(arr[1], out number);
                number++;
                nextNum = String.Format((arr[0] + "-" + "{0:D" + LeadingLength + "}"), number);
            }
            else
            {
                LeadingLength = arr[0].Length;
                Int32.TryParse(arr[0], out number);
                number++;
                nextNum = String.Format(("{0:D" + LeadingLength + "}"), number);
            }
            return nextNum;
        }
        #endregion

        #region 字符串中分隔非数字与数字
        /// <summary>
        /// 截取正则表达式中非数字
        /// </summary>
        private static String[] SplitStrNum(String Num)
        {
            // The last run of digits is the serial; the template is Num without it, so digits and
            // other characters before it, such as a year or an underscore, stay in the template.
            Match vMatch = Regex.Match(Num, @"[0-9]+", RegexOptions.RightToLeft);
            String vNum = vMatch.Value;
            // With no digits the match is empty at index 0, so the template is all of Num and the
            // serial is empty.
            String vTemplate = Num.Remove(vMatch.Index, vMatch.Length);
            String[] strArr = { vTemplate, vNum };
            return strArr;
        }
        #endregion

        #region 获取单据template+序号格式（带前导码）
        /// <summary>
        /// 获取单据template+序号格式（带前导码）
        /// </summary>
        /// <param name="Num">单据号</param>
        public static string getNexNumHasLeading(string Num)
        {
            string[] strNumArr = SplitStrNum(Num);
            string newNum = "";
            string numCombine = "";
            if (strNumArr.Length == 2)
            {
                // "PO12_015" becomes "PO12_016"; an empty serial yields "1", so a number without
                // digits gets "1" appended.
                newNum = getNextNum(strNumArr[1]);
                numCombine = strNumArr[0] + newNum;
            }
            else
            {
                newNum = getNextNum(Num);
                numCombine = newNum;
            }
            return numCombine;
        }
        #endregion

   }
}
