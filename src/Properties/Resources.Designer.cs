namespace Dravora.Properties
{
    /// <summary>
    /// The images of Resources.resx, read from the add-in assembly.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Dravora.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap dravora_logo_60
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("dravora_logo_60"))); }
        }

        internal static global::System.Drawing.Bitmap DonateCrypto
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("DonateCrypto"))); }
        }
    }
}
