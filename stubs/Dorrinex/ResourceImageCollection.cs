// Stand-in for the product's shared image library (Dorrinex.Resources), which cannot be had here:
// every index gives a blank image of ImageSize.
using System.Drawing;
using DevExpress.Utils;

namespace Dorrinex.Resources.ImageCollections
{
    public class ResourceImageCollection : ImageCollection
    {
        /// <summary>Names the image list ("Images16").</summary>
        public string ListKey { get; set; }
        public override Image this[int index] => new Bitmap(ImageSize.Width, ImageSize.Height);
    }
}
