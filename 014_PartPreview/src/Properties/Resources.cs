/*
 * The preview's images (blank placeholders in Resources.resx): the About box logos, and the generic
 * material thumbnails that the material browser reads by the material's name.
 */
namespace PartPreview.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("PartPreview.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap devdept
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("devdept"))); }
        }

        internal static global::System.Drawing.Bitmap MITAVAN_Company_rgb
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("MITAVAN_Company_rgb"))); }
        }
    }
}
