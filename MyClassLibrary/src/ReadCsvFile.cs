using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;

namespace MyClassLibrary
{
    public class ReadCsvFile
    {
        /// <summary>
        /// Read CSV File To DataTable
        /// </summary>
        /// <param name="FileName">all File Path</param>
        /// <param name="HasColumnName">is Have column Name</param>
        /// <returns></returns>
        public static DataTable ReadCsvToDataTable(string FileName, bool HasColumnName)
        {
            return ReadCsvToDataTable(FileName, HasColumnName, ",", true);
        }


        /// <summary>
        /// Reads the CSV to data table.
        /// </summary>
        /// <param name="FileName">Name of the file.</param>
        /// <param name="HasColumnName">if set to <c>true</c> [has column name].</param>
        /// <param name="strSeparate">切割方式</param>
        /// <param name="IsSerialNumber">欄位是否自動加上序號避免重複.</param>
        /// <returns></returns>
        public static DataTable ReadCsvToDataTable(string FileName, bool HasColumnName, string strSeparate, bool IsSerialNumber)
        {
            #region 目標：
            //指定一个指定路径的TXT文件,以','为区分符的TXT文件，
            //第一行为表字段名，接下来为字段值，
            //循环后最端返回一个DataTable。 注ADO.NET 
            #endregion
            ///使用List取出csv資料的集合
            List<string> csvList = ReadCsvToList(FileName);
            if (csvList != null)
            {

                string[] tmpStr;
                // A null separator becomes "", which does not split the line, so each row holds a
                // single field.
                string strSplit = strSeparate ?? "";//切割方式
                DataTable dataT = new DataTable();//创建无体

                int iStartRow = (HasColumnName ? 1 : 0);//判断跳不跳第1行

                // An empty file gives a table with no columns. The first line sets the columns
                // even when it is data.
                if (csvList.Count == 0) return dataT;
                tmpStr = SplitCsvLine(csvList[0], strSplit);

                #region 储存表头
                for (int x = 0; x < tmpStr.Length; x++)
                {
                    if (IsSerialNumber == true)
                    {
                        // With numbering, header "Name" in column 2 becomes "Name2", which keeps
                        // repeated header names from colliding; without headers, columns are named
                        // C0, C1 and so on.
                        dataT.Columns.Add((HasColumnName ? tmpStr[x] + x.ToString() : "C" + x.ToString()), typeof(string));
                    }
                    else
                    {
                        dataT.Columns.Add((HasColumnName ? tmpStr[x] : "C" + x.ToString()), typeof(string));
                    }

                }
                #endregion

                #region 填充数据
                for (int i = iStartRow; i < csvList.Count; i++)
                {
                    tmpStr = SplitCsvLine(csvList[i], strSplit);
                    // A row with more fields than the first line adds columns named by position; a
                    // row with fewer leaves the remaining columns null.
                    while (dataT.Columns.Count < tmpStr.Length) dataT.Columns.Add("C" + dataT.Columns.Count.ToString(), typeof(string));
                    dataT.Rows.Add(tmpStr);
                }
                #endregion

                return dataT;
            }
            else return null;
        }


        /// <summary>
        /// Splits a line at each separator outside double quotes. A field that starts with a double
        /// quote runs to its closing quote, which is dropped, and "" inside it stands for one quote.
        /// </summary>
        static string[] SplitCsvLine(string line, string separator)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool inQuotes = false;
            bool atFieldStart = true;
            for (int i = 0; i < line.Length; i++)
            {
                if (inQuotes && line[i] == '"')
                {
                    inQuotes = i + 1 < line.Length && line[i + 1] == '"';
                    if (inQuotes) field.Append(line[++i]);
                }
                else if (atFieldStart && line[i] == '"') inQuotes = true;
                else if (!inQuotes && separator.Length > 0 && string.CompareOrdinal(line, i, separator, 0, separator.Length) == 0)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                    i += separator.Length - 1;
                    atFieldStart = true;
                    continue;
                }
                else field.Append(line[i]);
                atFieldStart = false;
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }


        #region 讀取Csv檔至物件List
        /// <summary>
        /// 讀取Csv檔至物件List
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        static List<string> ReadCsvToList(string FileName)
        {
            FileInfo fi = new FileInfo(FileName);
            if ((fi.Exists))
            {
                List<string> csvList = new List<string>();
                // Reads in the system's default ANSI code page, so UTF-8 files with non-ASCII text
                // may come out garbled.
                using (StreamReader sr = new StreamReader(FileName, Encoding.Default))
                {
                    while (sr.Peek() >= 0)//去檢查是否已經讀到底了
                    {
                        csvList.Add(sr.ReadLine());
                    }
                }
                return csvList;
            }
            else return null;
        }
        #endregion
    }//end class ReadCsvFile
}
