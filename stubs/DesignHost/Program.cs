// Stand-in for the Visual Studio designer that hosts the ImageFolder editor: a WinForms window
// with a Gallery in a PropertyGrid. The Gallery's site gives a stand-in web application rooted
// at the folder named on the command line, the one service the editor asks for.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.IO;
using System.Web.UI.Design;
using System.Windows.Forms;
using ImageGallery;

namespace DesignHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Gallery gallery = new Gallery();
            gallery.ID = "Gallery1";
            gallery.Site = new DesignSite(gallery, new WebApplication(args.Length > 0 ? args[0] : "."));
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.SelectedObject = gallery;
            Form form = new Form();
            form.Text = "Gallery1 properties";
            form.Height = 600;
            form.Controls.Add(grid);
            Application.Run(form);
        }
    }

    /// <summary>
    /// The site of the component in the designer: gives the web application as a service.
    /// </summary>
    public class DesignSite : ISite
    {
        private IComponent _component;
        // Mono's PropertyGrid asks the site for its service container and hands that to the editor
        private ServiceContainer _services = new ServiceContainer();

        public DesignSite(IComponent component, IWebApplication webApplication)
        {
            _component = component;
            _services.AddService(typeof(IWebApplication), webApplication);
        }

        public IComponent Component
        {
            get { return _component; }
        }
        public IContainer Container
        {
            get { return null; }
        }
        public bool DesignMode
        {
            get { return true; }
        }
        public string Name
        {
            get { return "Gallery1"; }
            set { throw new NotSupportedException(); }
        }

        public object GetService(Type serviceType)
        {
            return _services.GetService(serviceType);
        }
    }

    /// <summary>
    /// The web application open in the designer, rooted at a folder.
    /// </summary>
    public class WebApplication : IWebApplication, IProjectItem
    {
        private string _physicalPath;

        public WebApplication(string physicalPath)
        {
            _physicalPath = Path.GetFullPath(physicalPath);
        }

        public IProjectItem RootProjectItem
        {
            get { return this; }
        }
        public string PhysicalPath
        {
            get { return _physicalPath; }
        }

        public IProjectItem GetProjectItemFromUrl(string appRelativeUrl)
        {
            throw new NotSupportedException();
        }
        public Configuration OpenWebConfiguration(bool isReadOnly)
        {
            throw new NotSupportedException();
        }
        public object GetService(Type serviceType)
        {
            throw new NotSupportedException();
        }
        public string AppRelativeUrl
        {
            get { throw new NotSupportedException(); }
        }
        public string Name
        {
            get { throw new NotSupportedException(); }
        }
        public IProjectItem Parent
        {
            get { throw new NotSupportedException(); }
        }
    }
}
