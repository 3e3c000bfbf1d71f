using System;

namespace ImageGallery
{
    /// <summary>
    /// How the client script changes from one picture to another.
    /// </summary>
    public enum ImageChangeStyle
    {
        // the new picture replaces the old one at once
        Simple
    }
}
