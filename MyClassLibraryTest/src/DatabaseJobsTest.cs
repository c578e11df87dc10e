using System.Data;
using System.Data.SqlClient;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace MyClassLibrary.Test
{
    [TestClass]
    public class DatabaseJobsTest
    {
        [TestMethod]
        public void SQLExecuteNonQueryAndGetDataTableWriteAndReadRows()
        {
            string result = AspNetHost.Run(() =>
            {
                // The overload without a name and the one given "SqlDbConnStr" are expected to
                // reach the same database, since both rows come back below.
                SQLDB.SQLExecuteNonQuery(new SqlCommand("CREATE TABLE Dept (DEPT_ID nvarchar(10), DEPT_NAME nvarchar(50))"));
                SqlCommand insert = new SqlCommand("INSERT INTO Dept (DEPT_ID, DEPT_NAME) VALUES (@id, @name)");
                insert.Parameters.AddWithValue("@id", "L3001");
                insert.Parameters.AddWithValue("@name", "Taipei");
                SQLDB.SQLExecuteNonQuery(insert);
                insert.Parameters["@id"].Value = "L3002";
                insert.Parameters["@name"].Value = "Kaohsiung";
                SQLDB.SQLExecuteNonQuery(insert, "SqlDbConnStr");

                SqlCommand select = new SqlCommand("SELECT DEPT_NAME FROM Dept WHERE DEPT_ID = @id");
                select.Parameters.AddWithValue("@id", "L3002");
                DataTable one = SQLDB.GetDataTable(select, "SqlDbConnStr");
                // ORDER BY DEPT_ID puts L3001 (Taipei) first, so the result is
                // "Kaohsiung,2,Taipei".
                DataTable all = SQLDB.GetDataTable(new SqlCommand("SELECT * FROM Dept ORDER BY DEPT_ID"));
                return one.Rows[0]["DEPT_NAME"] + "," + all.Rows.Count + "," + all.Rows[0]["DEPT_NAME"];
            });
            Assert.AreEqual("Kaohsiung,2,Taipei", result);
        }

        [TestMethod]
        public void GetDataTableThrowsWhenTheStatementFails()
        {
            string result = AspNetHost.Run(() =>
            {
                try
                {
                    SQLDB.GetDataTable(new SqlCommand("SELECT * FROM NoSuchTable"));
                    return "no error";
                }
                catch (SqlException e)
                {
                    return e.Message;
                }
            });
            StringAssert.Contains(result, "NoSuchTable");
        }

        [TestMethod]
        public void GetMenuModeKeyValReadsTheRequestsMenu()
        {
            // Each Run is a new request. The sysMenuBase table already exists from
            // sysMenuBase.sql, which ran when the host started.
            AspNetHost.Run(() =>
            {
                SqlCommand insert = new SqlCommand("INSERT INTO sysMenuBase (PK_MnuNo, mnuMode) VALUES (@no, @mode)");
                insert.Parameters.AddWithValue("@no", 5);
                insert.Parameters.AddWithValue("@mode", "txtPrgId=acp2010&mnuId=9");
                SQLDB.SQLExecuteNonQuery(insert, "SqlDbConnStr");
                return "";
            });
            // The key match is expected to ignore case ("TXTPRGID" finds txtPrgId). A MenuID with
            // no row, or no MenuID in the query string at all, gives an empty string.
            Assert.AreEqual("acp2010", AspNetHost.Run(() => GetMenuMnuMode.GetMenuModeKeyVal("TXTPRGID"), "MenuID=5"));
            Assert.AreEqual("", AspNetHost.Run(() => GetMenuMnuMode.GetMenuModeKeyVal("txtPrgId"), "MenuID=6"));
            Assert.AreEqual("", AspNetHost.Run(() => GetMenuMnuMode.GetMenuModeKeyVal("txtPrgId")));
        }
    }
}
