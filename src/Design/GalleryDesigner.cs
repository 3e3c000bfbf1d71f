using System;
using System.Web.UI.Design;

namespace ImageGallery.Design
{
    /// <summary>
    /// Designer of the Gallery. The control draws its own design-time view in its DesignMode
    /// branches, which the base designer's rendering shows.
    /// </summary>
    public class GalleryDesigner : ControlDesigner
    {
    }
}
