namespace EnterpriseManagerControl.v8.Properties
{
    /// <summary>The control's images (blank placeholders in Resources.resx).</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("EnterpriseManagerControl.v8.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Green16x16wShine => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Green16x16wShine", resourceCulture);

        internal static global::System.Drawing.Bitmap Red16x16wShine => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Red16x16wShine", resourceCulture);

        internal static global::System.Drawing.Bitmap gear_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("gear_20", resourceCulture);

        internal static global::System.Drawing.Bitmap Blue_C_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Blue_C_16", resourceCulture);

        internal static global::System.Drawing.Bitmap AutoRepeat => (global::System.Drawing.Bitmap)ResourceManager.GetObject("AutoRepeat", resourceCulture);

        internal static global::System.Drawing.Bitmap StandardOption_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("StandardOption_24", resourceCulture);

        internal static global::System.Drawing.Bitmap NotAvailableWaterMark => (global::System.Drawing.Bitmap)ResourceManager.GetObject("NotAvailableWaterMark", resourceCulture);
    }
}
