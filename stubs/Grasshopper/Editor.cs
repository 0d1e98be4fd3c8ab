// Stand-in for Grasshopper's editor window, mouse events and colour picker (GH_DocumentEditor, GH_CanvasMouseEvent, GH_ColourPicker).
using System;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper.GUI.Canvas;

namespace Grasshopper.GUI
{
    /// <summary>
    /// The editor window: Controls[4] is its MenuStrip, whose Items[4] holds the preview items at 11
    /// (on) and 12 (off) and the enable items at 15 (enable) and 16 (disable), acting on the active
    /// document's selection. Creating it makes it and its canvas the active ones.
    /// </summary>
    public class GH_DocumentEditor : Form
    {
        public GH_DocumentEditor()
        {
            for (int i = 0; i < 4; i++) Controls.Add(new Panel());
            var menuStrip = new MenuStrip();
            foreach (string text in new[] { "File", "Edit", "View", "Display", "Solution" })
                menuStrip.Items.Add(new ToolStripMenuItem(text));
            var solution = (ToolStripMenuItem)menuStrip.Items[4];
            for (int i = 0; i < 17; i++) solution.DropDownItems.Add(new ToolStripMenuItem("Item " + i));
            solution.DropDownItems[11].Text = "Preview On";
            solution.DropDownItems[11].Click += (s, e) => Instances.ActiveCanvas.Document.SetPreviewFlags(true);
            solution.DropDownItems[12].Text = "Preview Off";
            solution.DropDownItems[12].Click += (s, e) => Instances.ActiveCanvas.Document.SetPreviewFlags(false);
            solution.DropDownItems[15].Text = "Enable";
            solution.DropDownItems[15].Click += (s, e) => Instances.ActiveCanvas.Document.SetEnabledFlags(true);
            solution.DropDownItems[16].Text = "Disable";
            solution.DropDownItems[16].Click += (s, e) => Instances.ActiveCanvas.Document.SetEnabledFlags(false);
            Controls.Add(menuStrip);
            Canvas = new GH_Canvas { Size = new Size(1200, 800) };
            Controls.Add(Canvas);
            Instances.DocumentEditor = this;
            Instances.ActiveCanvas = Canvas;
        }

        public GH_Canvas Canvas { get; }
    }

    public class GH_CanvasMouseEvent
    {
        public GH_CanvasMouseEvent(MouseButtons button)
        {
            Button = button;
        }

        public MouseButtons Button { get; }
    }
}

namespace Grasshopper.GUI.Base
{
    public class GH_ColourPickerEventArgs : EventArgs
    {
        public GH_ColourPickerEventArgs(Color colour)
        {
            Colour = colour;
        }

        public Color Colour { get; }
    }

    /// <summary>A colour picker control; setting Colour raises ColourChanged.</summary>
    public class GH_ColourPicker : Control
    {
        private Color colour;

        public event Kernel.GH_DocumentObject.ColourEventHandler ColourChanged;

        public Color Colour
        {
            get => colour;
            set
            {
                colour = value;
                ColourChanged?.Invoke(this, new GH_ColourPickerEventArgs(value));
            }
        }
    }
}
