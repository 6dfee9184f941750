namespace ElvoLix.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("ElvoLix.Properties.Resources", typeof(Resources).Assembly));

        internal static Bitmap Sidebar_With_Extract_Image => (Bitmap)ResourceManager.GetObject("Sidebar_With_Extract_Image");

        internal static Bitmap OOLogo_RGB => (Bitmap)ResourceManager.GetObject("OOLogo_RGB");
    }
}
