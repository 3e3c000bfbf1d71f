using System;

namespace ImageGallery
{
    /// <summary>
    /// Names and texts of the client script of the gallery being rendered. Each name starts with
    /// the gallery's ClientID, so that several galleries on one page keep apart; for example
    /// ClientID "G1" gives "G1_imageRotator". The objects used are in res/ImageRotator.js.
    /// </summary>
    internal static class JavaScript
    {
        // the gallery being rendered, per thread since requests render on different threads
        [ThreadStatic]
        public static Gallery Gallery;

        public static string ImageRotatorObjectName
        {
            get { return Gallery.ClientID + "_imageRotator"; }
        }
        public static string SelectedItemObjectName
        {
            get { return Gallery.ClientID + "_selectedItem"; }
        }
        public static string ChangeImageMethodName
        {
            get { return Gallery.ClientID + "_changeImage"; }
        }
        public static string NextImageMethodName
        {
            get { return Gallery.ClientID + "_nextImage"; }
        }
        public static string PreviousImageMethodName
        {
            get { return Gallery.ClientID + "_previousImage"; }
        }
        public static string MouseOverMethodName
        {
            get { return Gallery.ClientID + "_mouseOver"; }
        }
        public static string MouseOutMethodName
        {
            get { return Gallery.ClientID + "_mouseOut"; }
        }
        static string SelectImageMethodName
        {
            get { return Gallery.ClientID + "_selectImage"; }
        }

        // the classes DrawNavigationBarItem gives an unselected and a selected cell
        static string ItemClassName
        {
            get { return Gallery.NavigationItemBarItemStyle.IsEmpty ? string.Empty : Gallery.CssClassName; }
        }
        static string SelectedItemClassName
        {
            get { return Gallery.NavigationItemBarSelectedItemStyle.IsEmpty ? ItemClassName : Gallery.CssSelectedClassName; }
        }

        /// <summary>
        /// Shows the picture of an index alone, wrapping at both ends, and moves the mark to its
        /// cell when the navigation bar is shown.
        /// </summary>
        public static string GetSelectImageFunction()
        {
            return "function " + SelectImageMethodName + "(index){"
                + "var cell = " + ImageRotatorObjectName + ".show(index);"
                + "if (cell != null){"
                + "if (" + SelectedItemObjectName + " != null) " + SelectedItemObjectName + ".className = '" + ItemClassName + "';"
                + SelectedItemObjectName + " = cell;"
                + "cell.className = '" + SelectedItemClassName + "';}}";
        }

        public static string GetMouseClickFunction()
        {
            return "function " + ChangeImageMethodName + "(index, cell){" + SelectImageMethodName + "(index);}";
        }

        public static string GetMouseOverFunction()
        {
            return "function " + MouseOverMethodName + "(cell){cell.className = '" + Gallery.CssHoverClassName + "';}";
        }

        public static string GetMouseOutFunction()
        {
            return "function " + MouseOutMethodName + "(cell){"
                + "cell.className = cell == " + SelectedItemObjectName + " ? '" + SelectedItemClassName + "' : '" + ItemClassName + "';}";
        }

        public static string GetNextMethod()
        {
            return "function " + NextImageMethodName + "(){" + SelectImageMethodName + "(" + ImageRotatorObjectName + ".selectedIndex + 1);}";
        }

        public static string GetPreviousMethod()
        {
            return "function " + PreviousImageMethodName + "(){" + SelectImageMethodName + "(" + ImageRotatorObjectName + ".selectedIndex - 1);}";
        }

        public static string GetAutoNextMethod()
        {
            return "setInterval(function(){" + SelectImageMethodName + "(" + ImageRotatorObjectName + ".selectedIndex + 1);}, " + (Gallery.AutoNextAfter * 1000).ToString() + ");";
        }
    }
}
