namespace BraviTecSplash.My.Resources
{
    /// <summary>The plug-in's resources: the splash background (a blank placeholder; the original art is not in the repository).</summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("BraviTecSplash.Resources", typeof(Resources).Assembly);

        internal static global::System.Drawing.Bitmap CI_Libraries_SplashScreen =>
            (global::System.Drawing.Bitmap)ResourceManager.GetObject("CI_Libraries_SplashScreen");
    }
}
