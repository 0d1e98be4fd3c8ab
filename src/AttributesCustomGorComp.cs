using System.Drawing;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;

namespace WizardComponent
{
    /// <summary>
    /// Draws the component in the plug-in's colours: the global GH_Skin palettes are swapped only
    /// around base.Render on the Objects channel and put back right after it.
    /// </summary>
    public class AttributesCustomGorComp : GH_ComponentAttributes
    {
        public AttributesCustomGorComp(GH_Component owner) : base(owner)
        {
        }

        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            if (channel != GH_CanvasChannel.Objects)
            {
                base.Render(canvas, graphics, channel);
                return;
            }
            GH_PaletteStyle[] saved =
            {
                GH_Skin.palette_normal_standard, GH_Skin.palette_normal_selected,
                GH_Skin.palette_hidden_standard, GH_Skin.palette_hidden_selected,
                GH_Skin.palette_locked_standard, GH_Skin.palette_locked_selected,
                GH_Skin.palette_error_standard, GH_Skin.palette_error_selected,
                GH_Skin.palette_warning_standard, GH_Skin.palette_warning_selected
            };
            GH_Skin.palette_normal_standard = new GH_PaletteStyle(Color.FromArgb(80, 200, 200, 200), Color.FromArgb(240, 50, 70, 100), Color.Black);
            GH_Skin.palette_normal_selected = new GH_PaletteStyle(Color.FromArgb(150, 80, 255, 0), Color.FromArgb(240, 40, 100, 100), Color.Black);
            GH_Skin.palette_hidden_standard = new GH_PaletteStyle(Color.FromArgb(80, 200, 200, 200), Color.FromArgb(240, 50, 70, 100), Color.Black);
            GH_Skin.palette_hidden_selected = new GH_PaletteStyle(Color.FromArgb(140, 220, 250, 0), Color.FromArgb(240, 40, 100, 100), Color.FromArgb(200, 80, 80, 80));
            GH_Skin.palette_locked_standard = new GH_PaletteStyle(Color.FromArgb(210, 120, 120, 120), Color.FromArgb(240, 80, 80, 80), Color.FromArgb(210, 100, 100, 100));
            GH_Skin.palette_locked_selected = new GH_PaletteStyle(Color.FromArgb(210, 140, 160, 140), Color.FromArgb(240, 30, 100, 100), Color.FromArgb(210, 100, 100, 100));
            GH_Skin.palette_error_standard = new GH_PaletteStyle(Color.FromArgb(210, 255, 10, 10), Color.FromArgb(240, 80, 100, 100), Color.FromArgb(210, 50, 50, 50));
            GH_Skin.palette_error_selected = new GH_PaletteStyle(Color.FromArgb(200, 255, 30, 150), Color.FromArgb(240, 80, 100, 100), Color.FromArgb(210, 50, 50, 50));
            GH_Skin.palette_warning_standard = new GH_PaletteStyle(Color.FromArgb(210, 255, 160, 20), Color.FromArgb(240, 80, 100, 100), Color.FromArgb(210, 50, 50, 50));
            GH_Skin.palette_warning_selected = new GH_PaletteStyle(Color.FromArgb(200, 150, 255, 150), Color.FromArgb(240, 80, 100, 100), Color.FromArgb(210, 50, 50, 50));

            base.Render(canvas, graphics, channel);

            GH_Skin.palette_normal_standard = saved[0];
            GH_Skin.palette_normal_selected = saved[1];
            GH_Skin.palette_hidden_standard = saved[2];
            GH_Skin.palette_hidden_selected = saved[3];
            GH_Skin.palette_locked_standard = saved[4];
            GH_Skin.palette_locked_selected = saved[5];
            GH_Skin.palette_error_standard = saved[6];
            GH_Skin.palette_error_selected = saved[7];
            GH_Skin.palette_warning_standard = saved[8];
            GH_Skin.palette_warning_selected = saved[9];
        }
    }
}
