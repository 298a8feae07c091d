namespace depthMonitorPC.Properties
{
    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("depthMonitorPC.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap ledVerdeApagado { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ledVerdeApagado"); } }
        internal static System.Drawing.Bitmap ledVerdeEncendido { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ledVerdeEncendido"); } }
        internal static System.Drawing.Bitmap yellowApagado { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("yellowApagado"); } }
        internal static System.Drawing.Bitmap yellowEncendido { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("yellowEncendido"); } }
        internal static System.Drawing.Bitmap JWG { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("JWG"); } }
    }
}
