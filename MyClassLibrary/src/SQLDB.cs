/*
 * Wraps ADO.NET calls against SQL Server. GetDataTable fills a DataTable from a SqlCommand, and
 * SQLExecuteNonQuery runs a command that returns no rows; each uses a new connection that is
 * disposed when done. Connection strings come from the web configuration, either the site's first
 * entry or a named entry, with a fallback to appSettings. DropTableSql only builds a statement and
 * runs nothing.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Configuration;

namespace MyClassLibrary
{
    public class SQLDB
    {
        public static DataTable GetDataTable(SqlCommand cmd)
        {
            DataTable dt = new DataTable();
            string ConnString = GetDBConnStr();
            using (SqlConnection CN = new SqlConnection(ConnString))
            {
                SqlDataAdapter DAPT = new SqlDataAdapter();
                cmd.Connection = CN;
                DAPT.SelectCommand = cmd;
                // Fill opens the closed connection itself and closes it again, so no Open call is
                // needed here.
                DAPT.Fill(dt);
                return dt;
            }
        }


        public static DataTable GetDataTable(SqlCommand cmd, String ConnStrName)
        {
            DataTable dt = new DataTable();
            string ConnString = GetDBConnStr(ConnStrName);
            using (SqlConnection CN = new SqlConnection(ConnString))
            {
                SqlDataAdapter DAPT = new SqlDataAdapter();
                cmd.Connection = CN;
                DAPT.SelectCommand = cmd;
                DAPT.Fill(dt);
                return dt;
            }
        }

        //service for sqlcommand
        public static void SQLExecuteNonQuery(SqlCommand cmd)
        {
            string ConnString = GetDBConnStr();
            using (SqlConnection Cn = new SqlConnection(ConnString))
            {
                cmd.Connection = Cn;
                // ExecuteNonQuery needs an open connection, unlike Fill; the using block closes it
                // even when the command throws.
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public static void SQLExecuteNonQuery(SqlCommand cmd, string ConnStrName)
        {
            string ConnString = GetDBConnStr(ConnStrName);
            using (SqlConnection Cn = new SqlConnection(ConnString))
            {
                cmd.Connection = Cn;
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public static string GetDBConnStr()
        {
            // Uses the first connection string entry of the site's own config, passing over those
            // inherited from machine.config; with none of its own, the first entry.
            foreach (ConnectionStringSettings _setting in WebConfigurationManager.ConnectionStrings)
            {
                if (_setting.ElementInformation.IsPresent)
                {
                    return _setting.ConnectionString;
                }
            }
            string _config = WebConfigurationManager.ConnectionStrings[0].ConnectionString;
            return _config;
        }

        public static string GetDBConnStr(string ConnStrName)
        {
            string _config = "";
            try
            {
                // A missing name makes the indexer return null and the property access throw; the
                // empty catch turns that into "" so the appSettings lookup runs.
                _config = WebConfigurationManager.ConnectionStrings[ConnStrName].ConnectionString;
            }
            catch
            {

            }

            if (string.IsNullOrEmpty(_config))
            {
                _config = GetDBConnStr_appSettings(ConnStrName);
            }

            return _config;
        }

        public static string GetDBConnStr_appSettings(string keyName)
        {
            // Throws NullReferenceException when appSettings has no such key either.
            string _config = WebConfigurationManager.AppSettings[keyName].ToString();
            return _config;
        }

        public static string DropTableSql(string dropTableName)
        {
            // Doubling "]" keeps the name inside the bracketed identifier, and doubling "'" keeps
            // it inside the N'...' literal, so "a]b" becomes "[dbo].[a]]b]".
            string safeName = (dropTableName ?? "").Replace("]", "]]");
            string sql = "if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[" + safeName.Replace("'", "''") + "]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) drop table [dbo].[" + safeName + "];";
            return sql;
        }
    }//end class SQLDB


}
