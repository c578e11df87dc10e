<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data.SqlClient" %>
<%@ Import Namespace="MyClassLibrary" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        string prgId = GetMenuMnuMode.GetMenuModeKeyVal("txtPrgId");
        DataFun.SetObjCtrlVal(lblPrgId, prgId, "0");
        SqlCommand cmd = new SqlCommand("SELECT PK_MnuNo, mnuMode FROM sysMenuBase ORDER BY PK_MnuNo");
        BindCtrl.BindListCtrlDT(ddlMenu, "mnuMode", "PK_MnuNo", SQLDB.GetDataTable(cmd, "SqlDbConnStr"), "Please select", "", 0);
        if (prgId == "")
        {
            WebMsgBox.MsgBox("No txtPrgId for this MenuID.");
        }
    }
</script>
<html>
<body>
    <form runat="server">
        <p>txtPrgId: <asp:Label ID="lblPrgId" runat="server" /></p>
        <asp:DropDownList ID="ddlMenu" runat="server" />
    </form>
</body>
</html>
