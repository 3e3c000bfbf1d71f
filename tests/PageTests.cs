/*
 * Checks the example page served by SiteFixture through its shared headless Chromium, covering the
 * Marked (markup), Bound (data source) and Folder (folder files) galleries. The constructor
 * reloads the page for every test, so clicks and the AutoNext timer of one test never carry into
 * the next. The helpers read which picture is visible, a cell's class attribute and its computed
 * background colour.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using OpenQA.Selenium;
using OpenQA.Selenium.Interactions;
using OpenQA.Selenium.Support.UI;
using Xunit;

/// <summary>
/// The jobs of the control on the example page, in headless Chromium.
/// </summary>
public class PageTests : IClassFixture<SiteFixture>
{
    readonly SiteFixture _site;
    readonly IWebDriver _driver;

    public PageTests(SiteFixture site)
    {
        _site = site;
        _driver = site.Driver;
        // xUnit builds a new instance per test while sharing the fixture, so this navigation
        // resets the page each time.
        _driver.Navigate().GoToUrl(site.Url);
    }

    // the index of the one picture of a gallery that is shown, read in one script so that
    // AutoNext cannot switch pictures in between
    int Shown(string gallery)
    {
        // Container ids end in the picture index, for example "Marked_ImageContainer2" gives 2
        // once the prefix is cut off.
        string prefix = gallery + "_ImageContainer";
        object[] shown = ((IEnumerable<object>)((IJavaScriptExecutor)_driver).ExecuteScript(
            "return Array.prototype.slice.call(document.querySelectorAll('[id^=' + arguments[0] + ']'))"
            + ".filter(function (e) { return e.offsetWidth > 0; }).map(function (e) { return e.id; });", prefix)).ToArray();
        // Fails when no picture or more than one is shown.
        Assert.Single(shown);
        return int.Parse(((string)shown[0]).Substring(prefix.Length));
    }

    string ClassOf(string id)
    {
        return _driver.FindElement(By.Id(id)).GetDomAttribute("class");
    }

    string BackgroundOf(string id)
    {
        return _driver.FindElement(By.Id(id)).GetCssValue("background-color");
    }

    [Fact]
    public void MarkupPicturesShowTheSelectedOneWithEncodedTexts()
    {
        Assert.Equal(3, _driver.FindElements(By.CssSelector("[id^=Marked_ImageContainer]")).Count);
        Assert.Equal(1, Shown("Marked"));
        // The title and description come back joined by a newline; "<picture>" appearing as text
        // shows the description was HTML-encoded rather than read as a tag.
        Assert.Equal("Green\nA green <picture>.", _driver.FindElement(By.Id("Marked_ImageContainer1")).Text);
        IWebElement image = _driver.FindElement(By.Id("Marked_Image1"));
        // A nonzero naturalWidth proves the image file was actually fetched; Selenium returns
        // script integers as long, hence 160L.
        Assert.Equal(160L, ((IJavaScriptExecutor)_driver).ExecuteScript("return arguments[0].naturalWidth;", image));
        Assert.Equal("1px", image.GetCssValue("border-top-width"));
    }

    [Fact]
    public void DataSourcePicturesFollowTheTableRows()
    {
        Assert.Equal(0, Shown("Bound"));
        Assert.Equal("Blue\nA blue picture from a table.", _driver.FindElement(By.Id("Bound_ImageContainer0")).Text);
        Assert.Equal("pics/a.jpg", _driver.FindElement(By.Id("Bound_Image1")).GetDomAttribute("src"));
    }

    [Fact]
    public void FolderPicturesAreTheFolderFilesWithoutABar()
    {
        string folder = Path.Combine(_site.SiteFolder, "pics");
        // Both lists are sorted so the order in which the gallery renders the files does not
        // matter.
        string[] files = new string[] { "*.gif", "*.jpg", "*.bmp" }.SelectMany(pattern => Directory.GetFiles(folder, pattern)).Select(file => "pics/" + Path.GetFileName(file)).OrderBy(file => file).ToArray();
        string[] sources = _driver.FindElements(By.CssSelector("#Folder img")).Select(e => e.GetDomAttribute("src")).OrderBy(file => file).ToArray();
        Assert.NotEmpty(files);
        Assert.Equal(files, sources);
        // No table cells at all means the Folder gallery renders no navigation bar.
        Assert.Empty(_driver.FindElements(By.CssSelector("#Folder td")));
    }

    [Fact]
    public void CellsNextAndPreviousChangeThePictureAndTheMark()
    {
        _driver.FindElement(By.Id("Marked_button2")).Click();
        Assert.Equal(2, Shown("Marked"));
        Assert.Equal("Marked_2", ClassOf("Marked_button2"));
        Assert.Equal("Marked_0", ClassOf("Marked_button1"));
        // From picture 2, Next wraps to 0; Previous then wraps back from 0 to 2.
        _driver.FindElement(By.Id("Marked_Next")).Click();
        Assert.Equal(0, Shown("Marked"));
        Assert.Equal("Marked_2", ClassOf("Marked_button0"));
        _driver.FindElement(By.Id("Marked_Pre")).Click();
        Assert.Equal(2, Shown("Marked"));
        Assert.Equal("Marked_0", ClassOf("Marked_button0"));
    }

    [Fact]
    public void NavigationStylesColourTheCellsAndHover()
    {
        // Chromium reports computed colours in rgba form, so the expected values are written that
        // way.
        Assert.Equal("rgba(221, 221, 221, 1)", BackgroundOf("Marked_button0"));
        Assert.Equal("rgba(51, 102, 204, 1)", BackgroundOf("Marked_button1"));
        new Actions(_driver).MoveToElement(_driver.FindElement(By.Id("Marked_button0"))).Perform();
        Assert.Equal("rgba(255, 204, 0, 1)", BackgroundOf("Marked_button0"));
        new Actions(_driver).MoveToElement(_driver.FindElement(By.Id("Marked_button1"))).Perform();
        Assert.Equal("rgba(221, 221, 221, 1)", BackgroundOf("Marked_button0"));
        // Bound cells get no mouseover handler, so they have no hover colour.
        Assert.Null(_driver.FindElement(By.Id("Bound_button0")).GetDomAttribute("onmouseover"));
    }

    [Fact]
    public void AutoNextStepsThroughThePicturesAndWraps()
    {
        int count = _driver.FindElements(By.CssSelector("[id^=Folder_ImageContainer]")).Count;
        WebDriverWait wait = new WebDriverWait(_driver, TimeSpan.FromSeconds(4));
        for (int step = 1; step <= count; step++)
        {
            // With three pictures the waits expect 1, 2 and then 0, the last step proving the
            // wrap; each step must come within the 4-second wait.
            wait.Until(d => Shown("Folder") == step % count);
        }
    }

    [Fact]
    public void GalleriesOnOnePageKeepApart()
    {
        // Several galleries share one script include.
        Assert.Single(Regex.Matches(_site.Read(""), "<script src=\"/WebResource.axd"));
        _driver.FindElement(By.Id("Bound_button1")).Click();
        Assert.Equal(1, Shown("Bound"));
        Assert.Equal(1, Shown("Marked"));
        _driver.FindElement(By.Id("Marked_button0")).Click();
        Assert.Equal(0, Shown("Marked"));
        Assert.Equal(1, Shown("Bound"));
    }
}
