/*
 * Starts the example site's run script under bash on a free loopback port, waits until the root
 * page answers, then opens headless Chromium from /usr/bin. PageTests share one instance through
 * IClassFixture, while EditorTests only use ExampleFolder. Dispose closes the browser before
 * stopping the site.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using OpenQA.Selenium.Chrome;

/// <summary>
/// Serves the example site with example/run on a free loopback port and opens headless Chromium.
/// </summary>
public class SiteFixture : IDisposable
{
    public readonly string SiteFolder;
    public readonly string Url;
    public readonly ChromeDriver Driver;
    readonly Process _site;

    public SiteFixture()
    {
        SiteFolder = ExampleFolder();
        // Port 0 lets the system choose a free port; the listener is stopped at once so the run
        // script can bind it.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = "http://127.0.0.1:" + port + "/";
        _site = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(SiteFolder, "run") + "\" " + port) { UseShellExecute = false });
        // the first request compiles the page, so it may take a while
        for (int tries = 0; ; tries++)
        {
            try
            {
                Read("");
                break;
            }
            catch (WebException)
            {
                // Gives up and rethrows after 121 failed requests, about two minutes.
                if (tries == 120)
                    throw;
                Thread.Sleep(1000);
            }
        }
        ChromeOptions options = new ChromeOptions();
        options.BinaryLocation = "/usr/bin/chromium";
        options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-background-networking",
            "--disable-component-update", "--disable-sync", "--no-first-run");
        Driver = new ChromeDriver(ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver"), options);
    }

    // the example site of this checkout
    public static string ExampleFolder()
    {
        string folder = AppDomain.CurrentDomain.BaseDirectory;
        // Walks up the parent folders from the test binaries until one holds example/run.
        while (!File.Exists(Path.Combine(folder, "example", "run")))
            folder = Path.GetDirectoryName(folder);
        return Path.Combine(folder, "example");
    }

    public string Read(string path)
    {
        using (WebClient client = new WebClient())
        {
            return client.DownloadString(Url + path);
        }
    }

    public void Dispose()
    {
        // The browser is closed before the site is stopped.
        Driver.Quit();
        // example/run stops its servers on TERM
        Process.Start("kill", "-TERM " + _site.Id).WaitForExit();
        _site.WaitForExit();
    }
}
