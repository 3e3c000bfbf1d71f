using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Web.UI.Design;
using System.Windows.Forms;

namespace ImageGallery.Design
{
    /// <summary>
    /// Picks the ImageFolder of a Gallery with a folder dialog and writes it from the web
    /// application's root; for example root "C:\site" and folder "C:\site\pics" give "~\pics",
    /// the form the Gallery reads.
    /// </summary>
    public class ImageFolderEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // without the web application there is no root to write the folder from
            IWebApplication webApplication = provider == null ? null : (IWebApplication)provider.GetService(typeof(IWebApplication));
            if (webApplication == null)
                return value;
            char separator = Path.DirectorySeparatorChar;
            string rootPath = Path.GetFullPath(webApplication.RootProjectItem.PhysicalPath).TrimEnd(separator) + separator;
            string folder = Convert.ToString(value).TrimStart('~', '/', '\\');
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // start at the folder the value names, or at the root when it is empty
                dialog.SelectedPath = Path.Combine(rootPath, folder);
                if (dialog.ShowDialog() != DialogResult.OK)
                    return value;
                string selectedPath = Path.GetFullPath(dialog.SelectedPath).TrimEnd(separator) + separator;
                // a folder outside the root has no "~" path
                if (!selectedPath.StartsWith(rootPath))
                    return value;
                return "~" + separator + selectedPath.Substring(rootPath.Length).TrimEnd(separator);
            }
        }
    }
}
