using System.Drawing;

namespace DRAVABEX.Resources
{
	/// <summary>The DRAVABEX images and icons by name.</summary>
	public enum Misc
	{
		LookUp,
		ImageShowDocument,
		ImageDeleteDocument,
		ImageShowProperties
	}

	/// <summary>
	/// Loads the DRAVABEX images and icons. The art is not in the tree: each is a blank 16x16
	/// placeholder.
	/// </summary>
	public class ResourceLoader
	{
		private static readonly ResourceLoader _instance = new ResourceLoader();

		public static ResourceLoader Instance
		{
			get { return _instance; }
		}

		public Bitmap LoadBitmap(Misc image)
		{
			return new Bitmap(16, 16);
		}

		public Icon LoadIcon(Misc icon)
		{
			return Icon.FromHandle(LoadBitmap(icon).GetHicon());
		}
	}
}
