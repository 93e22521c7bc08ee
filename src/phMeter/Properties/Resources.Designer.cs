namespace phMeter.Properties
{
    /// <summary>
    /// images of the record button
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("phMeter.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Play
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Play"); }
        }

        internal static global::System.Drawing.Bitmap Stop
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Stop"); }
        }
    }
}
