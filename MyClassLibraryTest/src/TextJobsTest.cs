/*
 * Checks the text and number helpers, which need neither a request nor the database. They cover
 * numbering, Republic of China calendar dates, parsing, menu-mode splitting, CSV reading, DROP
 * TABLE text and UserInfo. Only the CSV test touches disk, through a temp file it deletes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace MyClassLibrary.Test
{
    [TestClass]
    public class TextJobsTest
    {
        [TestMethod]
        public void AssignNumberGivesTheNextNumber()
        {
            // The pattern is yyyy, MM, 000 for May 2024. With no last number the result is
            // "202405" + "001"; after "202405007" it is "202405008".
            Assert.AreEqual("202405001", AssignNumber.AssignNumberDate("yyyy", "MM", "000", 2024, 5, ""));
            Assert.AreEqual("202405008", AssignNumber.AssignNumberDate("yyyy", "MM", "000", 2024, 5, "202405007"));
            // Width and prefix are kept: "A-09" gives "A-10", and "009" gives "010".
            Assert.AreEqual("A-10", AssignNumber.getNextNum("A-09"));
            Assert.AreEqual("010", AssignNumber.getNextNum("009"));
            Assert.AreEqual("AB0100", AssignNumber.getNexNumHasLeading("AB0099"));
            // Only the last run of digits grows: "A2024B001" gives "A2024B002" and leaves 2024 as
            // it is.
            Assert.AreEqual("A2024B002", AssignNumber.getNexNumHasLeading("A2024B001"));
            Assert.AreEqual("AB_002", AssignNumber.getNexNumHasLeading("AB_001"));
        }

        [TestMethod]
        public void DateFunConvertsBetweenRocAndWesternDates()
        {
            // ROC years count from 1911: 97 + 1911 = 2008, and 2024 - 1911 = 113.
            Assert.AreEqual("200811", DateFun.TransformYearMonToWest("97/11"));
            Assert.AreEqual("97/11", DateFun.TransformYearMonToTW("200811"));
            Assert.AreEqual("113/03/05", DateFun.TransformDateToTWDate(new DateTime(2024, 3, 5), false));
            Assert.AreEqual("1130305", DateFun.TransformDateToTWDate(new DateTime(2024, 3, 5), true));
            Assert.AreEqual(new DateTime(2024, 3, 5), DateFun.formatTWDateToDate("113/3/5"));
            Assert.AreEqual("113/03/05", DateFun.formatTWDate("113/3/5", false));
            // Years below 100 are padded to three digits ("097"), and the compact form drops the
            // slashes ("0971101").
            Assert.AreEqual("097/11/01", DateFun.TransformDateToTWDate(new DateTime(2008, 11, 1), false));
            Assert.AreEqual("0971101", DateFun.formatTWDate("97/11/1", true));
        }

        [TestMethod]
        public void ConvertToDoubleGivesZeroForTextThatDoesNotParse()
        {
            Assert.AreEqual(12.5, ObjTryParse.ConvertToDouble("12.5"));
            // Text that does not parse is expected to give 0 rather than an exception.
            Assert.AreEqual(0.0, ObjTryParse.ConvertToDouble("abc"));
        }

        [TestMethod]
        public void SplitMenuModeSkipsEntriesThatDoNotSplitInTwo()
        {
            // With true the keys are lowered, so "txtPrgId" is found as "txtprgid".
            ListDictionary lowered = SplitString.SplitMenuMode("txtPrgId=acp2010&mnuId=9&bad&a=b=c", true);
            Assert.AreEqual(3, lowered.Count);
            Assert.AreEqual("acp2010", lowered["txtprgid"]);
            Assert.AreEqual("9", SplitString.SplitMenuMode("mnuId=9", false)["mnuId"]);

            // The Dictionary version is expected to drop "bad", which has no "=", and keep only
            // txtprgid.
            Dictionary<string, string> generic = GetMenuMnuMode.SplitMenuMode("txtPrgId=acp2010&bad", true);
            CollectionAssert.AreEqual(new[] { "txtprgid" }, new List<string>(generic.Keys));
            Assert.IsTrue(GetMenuMnuMode.SplitMenuMode("txtPrgId=acp2010", false).ContainsKey("txtPrgId"));
        }

        [TestMethod]
        public void ReadCsvToDataTableNamesColumnsByHeaderOrPosition()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            File.WriteAllText(file, "Name,Age\nAnn,30\n");
            try
            {
                // With a header and the default naming, each column name gets its position
                // appended (Name0, Age1). The header line is not counted as a row.
                DataTable numbered = ReadCsvFile.ReadCsvToDataTable(file, true);
                Assert.AreEqual("Name0,Age1", numbered.Columns[0].ColumnName + "," + numbered.Columns[1].ColumnName);
                Assert.AreEqual(1, numbered.Rows.Count);
                Assert.AreEqual("30", numbered.Rows[0]["Age1"]);

                DataTable plain = ReadCsvFile.ReadCsvToDataTable(file, true, ",", false);
                Assert.AreEqual("Ann", plain.Rows[0]["Name"]);

                // Without a header the columns are named C0 and C1, and the header line becomes
                // the first of two rows.
                DataTable noHeader = ReadCsvFile.ReadCsvToDataTable(file, false);
                Assert.AreEqual(2, noHeader.Rows.Count);
                Assert.AreEqual("Name", noHeader.Rows[0]["C0"]);

                // The quoted field holds a comma and doubled quotes, giving Lee, "Bo". The row's
                // third field has no header but is expected to be kept as well.
                File.WriteAllText(file, "Name,Age\n\"Lee, \"\"Bo\"\"\",41,x\n");
                DataTable quoted = ReadCsvFile.ReadCsvToDataTable(file, true);
                Assert.AreEqual("Lee, \"Bo\"|41|x", string.Join("|", quoted.Rows[0].ItemArray));
            }
            finally
            {
                File.Delete(file);
            }
            // Once the file is gone, the reader is expected to return null rather than throw.
            Assert.IsNull(ReadCsvFile.ReadCsvToDataTable(file, true));
        }

        [TestMethod]
        public void DropTableSqlEscapesTheName()
        {
            // In the bracketed name, ] is doubled (a]]b). Inside the N'...' literal the quote is
            // doubled too (b''c), while drop table keeps the single quote.
            Assert.AreEqual("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[a]]b''c]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) drop table [dbo].[a]]b'c];",
                SQLDB.DropTableSql("a]b'c"));
        }

        [TestMethod]
        public void UserInfoShowsTheUsersName()
        {
            // FullName and ToString are expected to give the same text, and HeldName a fixed one.
            UserInfo info = new UserInfo(new User("Ann"));
            Assert.AreEqual("User: 'Ann'.", info.FullName);
            Assert.AreEqual("User: 'Ann'.", info.ToString());
            Assert.AreEqual("user-info", info.HeldName);
        }
    }
}
