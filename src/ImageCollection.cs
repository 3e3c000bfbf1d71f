using System;
using System.Collections;

namespace ImageGallery
{
    /// <summary>
    /// The pictures of a Gallery. The page parser fills it from the Images markup.
    /// </summary>
    public class ImageCollection : CollectionBase
    {
        public Image this[int index]
        {
            get { return (Image)List[index]; }
        }

        public int Add(Image image)
        {
            return List.Add(image);
        }

        protected override void OnInsert(int index, object value)
        {
            // every picture, added by markup or by code, is numbered by the count before the add
            ((Image)value).Index = index;
            base.OnInsert(index, value);
        }
    }
}
