<%@ Page Language="C#" %>
<%@ Register Assembly="ImageGallery" Namespace="ImageGallery" TagPrefix="ig" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        // the second gallery takes its pictures from a table
        DataTable table = new DataTable();
        table.Columns.Add("Url");
        table.Columns.Add("Caption");
        table.Columns.Add("Text");
        table.Rows.Add("~/pics/c.gif", "Blue", "A blue picture from a table.");
        table.Rows.Add("~/pics/a.jpg", "Red", "A red picture from a table.");
        Bound.DataSource = table;
        Bound.DataBind();
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>ImageGallery example</title>
</head>
<body>
    <form runat="server">
        <h3>From markup</h3>
        <ig:Gallery ID="Marked" runat="server" ShowTitle="true" ShowDescription="true" PreviousButtonText="Previous" NextButtonText="Next">
            <ImageStyle BorderStyle="Solid" BorderWidth="1px" />
            <TitleStyle Font-Bold="true" />
            <NavigationItemBarItemStyle BackColor="#dddddd" />
            <NavigationItemBarHoverItemStyle BackColor="#ffcc00" />
            <NavigationItemBarSelectedItemStyle BackColor="#3366cc" ForeColor="White" />
            <Images>
                <ig:Image ImageUrl="~/pics/a.jpg" Title="Red" Description="A red picture." />
                <ig:Image ImageUrl="~/pics/b.jpg" Title="Green" Description="A green <picture>." Selected="true" />
                <ig:Image ImageUrl="~/pics/c.gif" Title="Blue" Description="A blue picture." />
            </Images>
        </ig:Gallery>
        <h3>From a data source</h3>
        <ig:Gallery ID="Bound" runat="server" ShowTitle="true" ShowDescription="true" DataImageField="Url" DataTitleField="Caption" DataDescriptionField="Text" />
        <h3>From a folder, with AutoNext and no navigation bar</h3>
        <ig:Gallery ID="Folder" runat="server" ImageFolder="~/pics" AutoNext="true" AutoNextAfter="2" ShowNavigationBar="false" />
    </form>
</body>
</html>
