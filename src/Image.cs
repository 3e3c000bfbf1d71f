/*
 * Holds the data of one gallery picture as plain properties with no checks on what is set. The
 * string fields start empty, so a fresh picture reads as empty text rather than null. Index starts
 * at -1 and is set by ImageCollection's insert hook to the picture's position. ContainerID and
 * NavigationBarItemID are hidden from the designer with the index.
 */
using System;
using System.ComponentModel;

namespace ImageGallery
{
    /// <summary>
    /// One picture of a Gallery, from the Images markup, a data source record or a folder file.
    /// ContainerID and NavigationBarItemID are filled by the gallery when it renders.
    /// </summary>
    public class Image
    {
        /// <summary>
        /// Empty defaults mean a picture built in code or bound from a record with missing fields
        /// still renders empty texts unless null is set explicitly.
        /// </summary>
        private string _name = string.Empty;
        private string _value = string.Empty;
        private string _imageUrl = string.Empty;
        private string _title = string.Empty;
        private string _description = string.Empty;
        private bool _selected = false;
        /// <summary>
        /// Stays -1 until the picture is put in an ImageCollection; for example the third picture
        /// added gets 2.
        /// </summary>
        private int _index = -1;
        private string _containerID = string.Empty;
        private string _navigationBarItemID = string.Empty;

        [Description("Name of the image.")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [Description("Value of the image.")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        [Description("URL of the image.")]
        public string ImageUrl
        {
            get { return _imageUrl; }
            set { _imageUrl = value; }
        }
        [Description("Title of the image.")]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        [Description("Description of the image.")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        [Description("true for the image shown first.")]
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        /// <summary>
        /// Browsable(false) keeps these three out of the property grid, since the collection and
        /// rendering fill them, not the page author.
        /// </summary>
        [Browsable(false)]
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        [Browsable(false)]
        public string ContainerID
        {
            get { return _containerID; }
            set { _containerID = value; }
        }
        [Browsable(false)]
        public string NavigationBarItemID
        {
            get { return _navigationBarItemID; }
            set { _navigationBarItemID = value; }
        }
    }
}
