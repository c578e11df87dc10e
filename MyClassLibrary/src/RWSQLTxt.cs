/*
 * Appends a line of text to SQL.txt in the directory of the current request's path, creating the
 * file empty if it is missing.
 */
using System;
using System.IO;
using System.Web;

namespace MyClassLibrary
{
    public class RWSQLTxt    //Read&Write SQL.txt
    {

        public static void WriteTxtFile(String WriteString)
        {
            string txtFileName = "SQL.txt";
            string filePath = HttpContext.Current.Server.MapPath("./" + txtFileName);
            if (!File.Exists(filePath))
            {
                //Create a file to write to.
                FileStream fsFile = new FileStream(filePath, FileMode.CreateNew);
                fsFile.Close();
            }
            // The whole file is read first and then written back with the new line at the end,
            // because the StreamWriter overwrites the file.
            string[] s = File.ReadAllLines(filePath);
            //Write string to SQL.txt
            using (StreamWriter sw = new StreamWriter(filePath))
            {
                for (int i = 0; i <= s.Length - 1; i++)
                {
                    sw.WriteLine(s[i]);
                }
                sw.WriteLine(WriteString);
                sw.Close();
            }
        }

    }
}
