using System.Drawing;

namespace WizardComponent.Properties
{
    /// <summary>
    /// The plug-in's images, embedded from Resources/*.png. Each access gives a new Bitmap.
    /// </summary>
    internal class Resources
    {
        private static Bitmap Load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("WizardComponent.Resources." + name + ".png"));
        }

        internal static Bitmap cluster => Load("cluster");
        internal static Bitmap ctoim => Load("ctoim");
        internal static Bitmap show => Load("show");
        internal static Bitmap grp => Load("grp");
        internal static Bitmap dishid => Load("dishid");
        internal static Bitmap prev => Load("prev");
        internal static Bitmap imC => Load("imC");
        internal static Bitmap names => Load("names");
        internal static Bitmap padlock => Load("padlock");
    }
}
