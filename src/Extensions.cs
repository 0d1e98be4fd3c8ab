/*
 * Pulls a Bitmap from goo, cloning a direct Bitmap cast, casting any other Image as is, and
 * leaving the ref argument untouched when it returns false.
 */
using System.Drawing;
using Grasshopper.Kernel.Types;

namespace WizardComponent
{
  public static class Extensions
  {
    public static bool TryGetBitmap(this IGH_Goo goo, ref Bitmap bitmap)
    {
      bool result = true;
      if (goo.CastTo(out Bitmap val))
      {
        bitmap = (Bitmap)val.Clone();
      }
      else if (goo.CastTo(out Image val2))
      {
        bitmap = (Bitmap)val2;
      }
      else
      {
        result = false;
      }

      return result;
    }
  }
}
