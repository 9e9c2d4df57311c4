using System.Drawing;

namespace ExportToVALNOREN_DALLELIN.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// Blank placeholder for the delete icon (16x16).
        /// </summary>
        internal static Bitmap remove_9283
        {
            get
            {
                var image = new Bitmap(16, 16);
                using (var g = Graphics.FromImage(image))
                    g.Clear(Color.White);
                return image;
            }
        }
    }
}
