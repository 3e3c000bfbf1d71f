using System;

namespace ImageGallery
{
    /// <summary>
    /// The kinds of cell in the navigation bar.
    /// </summary>
    public enum NavigationBarButtonType
    {
        Simple,
        Next,
        Previous
    }
}
