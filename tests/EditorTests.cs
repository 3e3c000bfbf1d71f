using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using DesignHost;
using ImageGallery;
using ImageGallery.Design;
using Xunit;

/// <summary>
/// The ImageFolder editor through the real folder dialog (under Xvfb), sited as in the
/// designer's property window.
/// </summary>
public class EditorTests
{
    readonly ISite _site = new DesignSite(new Gallery(), new WebApplication(SiteFixture.ExampleFolder()));

    // edits the value, pressing the dialog's OK or Cancel as soon as it is open
    static object Edit(object value, IServiceProvider provider, bool accept)
    {
        using (Timer timer = new Timer())
        {
            timer.Interval = 500;
            timer.Tick += delegate
            {
                timer.Stop();
                Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
                (accept ? dialog.AcceptButton : dialog.CancelButton).PerformClick();
            };
            timer.Start();
            return new ImageFolderEditor().EditValue(null, provider, value);
        }
    }

    [Fact]
    public void ChosenFolderIsWrittenFromTheRoot()
    {
        Assert.Equal("~/pics", Edit("~\\pics", _site, true));
    }

    [Fact]
    public void CancelOutsideTheRootOrNoApplicationKeepTheValue()
    {
        Assert.Equal("~\\pics", Edit("~\\pics", _site, false));
        Assert.Equal("../src", Edit("../src", _site, true));
        Assert.Equal("~\\pics", Edit("~\\pics", new ServiceContainer(), true));
    }
}
