using System.Drawing;
using System.Resources;

namespace kiosco.Properties
{
    /// <summary>
    /// The program's images, from Properties/Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("kiosco.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap buscar2
        {
            get { return (Bitmap)ResourceManager.GetObject("buscar2"); }
        }
    }
}
