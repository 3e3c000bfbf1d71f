/*
 * Checks Gallery's property rules and DataBind on bare objects, with no page or browser.
 */
using System;
using System.Data;
using ImageGallery;
using Xunit;

/// <summary>
/// The rules of the control's properties and data binding, without a page.
/// </summary>
public class RulesTests
{
    [Fact]
    public void DataSourceRefusesNonEnumerable()
    {
        Assert.Throws<ArgumentException>(() => new Gallery().DataSource = 5);
    }

    [Fact]
    public void AutoNextAfterRefusesOne()
    {
        Gallery gallery = new Gallery();
        gallery.AutoNextAfter = 2;
        // A refused value leaves the earlier 2 in place.
        Assert.Throws<Exception>(() => gallery.AutoNextAfter = 1);
        Assert.Equal(2, gallery.AutoNextAfter);
    }

    [Fact]
    public void DataBindAppendsRecordsAndNamesAnUnknownField()
    {
        DataTable table = new DataTable();
        table.Columns.Add("Url");
        table.Rows.Add("~/pics/a.jpg");
        Gallery gallery = new Gallery();
        gallery.Images.Add(new ImageGallery.Image());
        gallery.DataSource = table;
        gallery.DataImageField = "Url";
        gallery.DataBind();
        // The bound record is appended after the picture added in code, so OnInsert numbers it 1.
        Assert.Equal(1, gallery.Images[1].Index);
        Assert.Equal("~/pics/a.jpg", gallery.Images[1].ImageUrl);
        gallery.DataTitleField = "Caption";
        // Binding a field the table lacks fails with a message naming that field.
        Assert.Contains("Caption", Assert.Throws<ArgumentException>(() => gallery.DataBind()).Message);
    }
}
