/*
 * Displays an image inside the component's own body on the canvas. SolveInstance passes the input,
 * which may be a bitmap, another image or a text file path, through CheckBmp to get inputImage.
 * NewSize then derives the smaller preview from it using zoom and the Original Size setting.
 * AttributesCustom sizes the component around preview in Layout and paints it in Render, with
 * temporary skin colours, a size caption and a padlock when pinned. Menu handlers change these
 * settings and re-solve; Send to Rhino and Copy to Clipboard export preview, or inputImage when
 * HiRes is on, and Read and Write persist the settings.
 */
using System;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Attributes;
using Grasshopper.GUI.Gradient;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI;
using Grasshopper.Getters;
using Grasshopper.Documentation;
using Grasshopper;

using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Collections;
using Rhino.DocObjects;
using Rhino.Geometry.Collections;

using GH_IO;
using GH_IO.Serialization;

using System.Windows.Forms;

namespace WizardComponent

{
  public class PreviewImage : Grasshopper.Kernel.GH_Component

  {
    /// <summary>
    /// Pin flag: Render keeps a pinned component deselected and draws the padlock.
    /// </summary>
    public bool lockunlock;
    /// <summary>
    /// HiRes: when true, Render draws inputImage scaled to the preview size, and both exports use
    /// inputImage instead of preview.
    /// </summary>
    public bool quality;
    /// <summary>
    /// Held so UpdateMenuCheckedState can tick the chosen zoom; they are created when the context
    /// menu is built.
    /// </summary>
    private ToolStripMenuItem zoom25MenuItem;
    private ToolStripMenuItem zoom50MenuItem;
    private ToolStripMenuItem zoom75MenuItem;
    private ToolStripMenuItem zoom100MenuItem;
    private ToolStripMenuItem enableResize;
    private ToolStripMenuItem hideMessage;

    /// <summary>
    /// Resized copy of inputImage that Layout measures and Render draws; it is disposed before each
    /// replacement.
    /// </summary>
    public System.Drawing.Image preview = null;
    /// <summary>
    /// The full-size image from the input, or the placeholder resource.
    /// </summary>
    public System.Drawing.Bitmap inputImage = null;
    /// <summary>
    /// Zoom percent, set to 25, 50, 75 or 100 by the menu and saved as ChosenValue.
    /// </summary>
    public int zoom = 100;
    /// <summary>
    /// Original Size mode: when true, NewSize scales the image's own size; when false, it scales a
    /// 250 px wide fit.
    /// </summary>
    public bool enabled = false;
    public bool msgEnabled = true;
    /// <summary>
    /// Last size computed by NewSize, reused by SendToRhino in HiRes mode.
    /// </summary>
    private int zoomedWidth;
    private int zoomedHeight;

    public PreviewImage()
      : base("Image Preview", "PrevImg", "Preview an image", "Display", "Wizard")
    { }

    public override void CreateAttributes()
    {
      // Placeholders are set here so Layout has a preview to measure before the first solve.
      inputImage = WizardComponent.Properties.Resources.prev;
      preview = Properties.Resources.prev;
      m_attributes = new AttributesCustom(this);
    }

    public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
    {
      base.AppendAdditionalMenuItems(menu);

      Menu_AppendSeparator(menu);
      ToolStripMenuItem lockunlockImageMenuItem = Menu_AppendItem(menu, "Pin", LockUnlock, true, lockunlock);
      Menu_AppendSeparator(menu);
      zoom25MenuItem = Menu_AppendItem(menu, "Zoom 25%", ZoomImage25, true, false);
      zoom50MenuItem = Menu_AppendItem(menu, "Zoom 50%", ZoomImage50, true, false);
      zoom75MenuItem = Menu_AppendItem(menu, "Zoom 75%", ZoomImage75, true, false);
      zoom100MenuItem = Menu_AppendItem(menu, "Zoom 100%", ZoomImage100, true, false);
      ToolStripSeparator sep1 = Menu_AppendSeparator(menu);
      ToolStripMenuItem SendToRhinoMenuItem = Menu_AppendItem(menu, "Send to Rhino", SendToRhino, true, false);
      ToolStripMenuItem CopyToClipMenuitem = Menu_AppendItem(menu, "Copy to Clipboard", CopyToClip, true, false);
      ToolStripSeparator sep2 = Menu_AppendSeparator(menu);
      enableResize = Menu_AppendItem(menu, "Original Size", EnableResizing, true, enabled);
      ToolStripMenuItem hiResImageMenuItem = Menu_AppendItem(menu, "HiRes", QualityImage, true, quality);
      hideMessage = Menu_AppendItem(menu, "Info", HideMessage, true, msgEnabled);
      ToolStripSeparator sep3 = Menu_AppendSeparator(menu);

      // Items are created unchecked, so the tick is set from the current zoom.
      zoom25MenuItem.Checked = (zoom == 25);
      zoom50MenuItem.Checked = (zoom == 50);
      zoom75MenuItem.Checked = (zoom == 75);
      zoom100MenuItem.Checked = (zoom == 100);
    }

    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      // Optional generic input; with no data, SolveInstance falls back to the placeholder.
      pManager.AddGenericParameter("", "", "", GH_ParamAccess.item);
      pManager[0].Optional = true;
      pManager[0].MutableNickName = false;
    }

    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      // Passes on inputImage, not the resized preview.
      pManager.AddGenericParameter("", "", "", GH_ParamAccess.item);
      pManager[0].MutableNickName = false;
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      IGH_Goo getImage = null;

      // No input: the old preview is disposed and both images reset to the placeholder, with no
      // output set.
      if (!DA.GetData(0, ref getImage))
      {
        preview?.Dispose();
        preview = WizardComponent.Properties.Resources.prev;
        inputImage = WizardComponent.Properties.Resources.prev;
        return;
      }
      CheckBmp(getImage);

      // The error is raised only if inputImage is still null after CheckBmp; otherwise the full
      // image is output.
      if (inputImage == null)
        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Choose Image file or System.Drawing.Bitmap");

      else
        DA.SetData(0, inputImage);
    }

    /// <summary>
    /// Tries, in order, a bitmap or image cast, then a GH_String read as a file path, else the
    /// placeholder. With a null argument inputImage keeps its old value; either way the preview is
    /// rebuilt from it.
    /// </summary>
    private void CheckBmp(IGH_Goo obj)
    {
      System.Drawing.Bitmap newImage = null;

      if (obj != null)
      {
        // Exact type test, so only a GH_String, not a subclass, takes the file-path branch.
        Type originalType = obj.GetType();

        if (obj.TryGetBitmap(ref newImage))
        {
          inputImage = newImage;
        }
        else if (originalType == typeof(GH_String))
        {
          GH_String val = obj as GH_String;

          try
          {
            // A text input is treated as a file path. Any load failure, including a file that is
            // not a bitmap, silently falls back to the placeholder. The image is copied and the
            // file released, so the user can still edit or replace it.
            using (System.Drawing.Image file = System.Drawing.Image.FromFile(val.Value))
              inputImage = new System.Drawing.Bitmap((System.Drawing.Bitmap)file);
          }
          catch
          {
            inputImage = WizardComponent.Properties.Resources.prev;
          }
        }
        else
        {
          inputImage = WizardComponent.Properties.Resources.prev;
        }
      }



      // The old preview is disposed before NewSize replaces it, so one resized bitmap is held at a
      // time.
      preview?.Dispose();
      preview = NewSize(inputImage);


    }

    /// <summary>
    /// Sets zoomedWidth and zoomedHeight and returns a new bitmap drawn at that size. Example with
    /// Original Size off, zoom 50 and a 1000 by 500 image: width 250*50/100 = 125, height
    /// 250*500*50*0.01/1000 = 62.5, cut to 62. With Original Size on, zoom 75 and an 800 by 600
    /// image: 600 by 450.
    /// </summary>
    private System.Drawing.Bitmap NewSize(System.Drawing.Bitmap image)
    {
      if (enabled)
      {
        zoomedWidth = (int)(image.Width * zoom / 100.0);
        zoomedHeight = (int)(image.Height * zoom / 100.0);

      }
      else
      {
        zoomedWidth = (int)(250 * zoom / 100.0);
        // Height keeps the image's aspect ratio against the 250-based width.
        zoomedHeight = (int)(250 * image.Height * zoom * 0.01 / image.Width);
      }

      return new System.Drawing.Bitmap((Image)image, zoomedWidth, zoomedHeight);
    }

    /// <summary>
    /// Each zoom handler updates the ticks and re-solves, which runs CheckBmp and NewSize again.
    /// </summary>
    public void ZoomImage25(object sender, EventArgs e) { zoom = 25; UpdateMenuCheckedState(); ExpireSolution(true); }
    public void ZoomImage50(object sender, EventArgs e) { zoom = 50; UpdateMenuCheckedState(); ExpireSolution(true); }
    public void ZoomImage75(object sender, EventArgs e) { zoom = 75; UpdateMenuCheckedState(); ExpireSolution(true); }
    public void ZoomImage100(object sender, EventArgs e) { zoom = 100; UpdateMenuCheckedState(); ExpireSolution(true); }
    /// <summary>
    /// Toggles Original Size and re-solves to rebuild preview.
    /// </summary>
    public void EnableResizing(object sender, EventArgs e) { enabled = !enabled; ExpireSolution(true); }
    /// <summary>
    /// Toggles the caption shown above the component.
    /// </summary>
    private void HideMessage(object sender, EventArgs e) { msgEnabled = !msgEnabled; ExpireSolution(true); }
    private void UpdateMenuCheckedState()
    {
      zoom25MenuItem.Checked = (zoom == 25);
      zoom50MenuItem.Checked = (zoom == 50);
      zoom75MenuItem.Checked = (zoom == 75);
      zoom100MenuItem.Checked = (zoom == 100);
    }

    public void LockUnlock(object sender, EventArgs e) { lockunlock = !lockunlock; ExpireSolution(true); }
    public void QualityImage(object sender, EventArgs e) { quality = !quality; ExpireSolution(true); }
    /// <summary>
    /// Saves the chosen image to a new GUID-named .png in the temp folder and adds a picture frame
    /// on the active viewport's construction plane. Without HiRes the frame takes the preview's
    /// pixel size; with HiRes it takes the last NewSize values, so the frame size matches either
    /// way while the saved file differs.
    /// </summary>
    public void SendToRhino(object sender, EventArgs e)
    {
      string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"{Guid.NewGuid()}.png");
      var doc = Rhino.RhinoDoc.ActiveDoc;
      if (!quality)
      {
        if (preview == null)
          return;
        preview.Save(filePath);
        Plane myPlane = doc.Views.ActiveView.ActiveViewport.GetConstructionPlane().Plane;
        doc.Objects.AddPictureFrame(myPlane, filePath, false, preview.Width, preview.Height, false, true);
      }
      else
      {
        if (inputImage == null)
          return;
        inputImage.Save(filePath);
        Plane myPlane = doc.Views.ActiveView.ActiveViewport.GetConstructionPlane().Plane;
        doc.Objects.AddPictureFrame(myPlane, filePath, false, zoomedWidth, zoomedHeight, false, true);
      }
      doc.Views.Redraw();

    }

    /// <summary>
    /// Copies inputImage when HiRes is on, else preview; nothing is copied while inputImage is
    /// null.
    /// </summary>
    public void CopyToClip(object sender, EventArgs e)
    {

      if (inputImage != null)
      {

        if (quality)
          Clipboard.SetImage(inputImage);
        else
          Clipboard.SetImage(preview);
      }
    }

    public override bool IconCapableUI { get { return false; } }
    public override Guid ComponentGuid => new Guid("3B863A7C-9266-49E9-B90D-0D87A1CB2B44");
    public override GH_Exposure Exposure => GH_Exposure.quinary;
    protected override System.Drawing.Bitmap Icon { get { return WizardComponent.Properties.Resources.imC; } }


    public override bool Read(GH_IReader reader)
    {
      // Missing keys leave the field defaults in place; the key names must match those in Write.
      if (reader.ItemExists("ChosenValue")) zoom = reader.GetInt32("ChosenValue");
      if (reader.ItemExists("OriginalSize")) enabled = reader.GetBoolean("OriginalSize");
      if (reader.ItemExists("ImageQuality")) quality = reader.GetBoolean("ImageQuality");
      if (reader.ItemExists("MsgEnabled")) msgEnabled = reader.GetBoolean("MsgEnabled");
      if (reader.ItemExists("LockUnlockPrevPos")) lockunlock = reader.GetBoolean("LockUnlockPrevPos");
      return base.Read(reader);
    }

    public override bool Write(GH_IWriter writer)
    {
      writer.SetInt32("ChosenValue", zoom);
      writer.SetBoolean("OriginalSize", enabled);
      writer.SetBoolean("ImageQuality", quality);
      writer.SetBoolean("MsgEnabled", msgEnabled);
      writer.SetBoolean("LockUnlockPrevPos", lockunlock);
      return base.Write(writer);
    }


  }

  /// <summary>
  /// Canvas attributes that size the component around the preview and draw it, the size caption and
  /// the padlock.
  /// </summary>
  public class AttributesCustom : GH_ComponentAttributes
  {
    /// <summary>
    /// Caption text, rebuilt by Layout and drawn by Render.
    /// </summary>
    private string message;
    public AttributesCustom(GH_Component owner) : base(owner) { }
    /// <summary>
    /// Runtime messages, such as the missing-image error, get no balloon.
    /// </summary>
    public override bool AllowMessageBalloon { get { return false; } }
    protected override void Layout()
    {

      // base.Layout runs first; the Bounds it computes are then replaced by the preview's size
      // plus a border.
      base.Layout();
      var cmp = Owner as PreviewImage;
      cmp.MutableNickName = false;

      cmp.SetIconOverride(new System.Drawing.Bitmap(1, 1));

      int widthRec = cmp.preview.Width;
      int heightRec = cmp.preview.Height;
      Rectangle bBox = GH_Convert.ToRectangle(Bounds);
      Rectangle jumpLine = GH_Convert.ToRectangle(Bounds);

      // Example: a 250 by 125 preview gives 254 by 129 here, and 264 by 139 after the 5 px inflate
      // on each side.
      bBox.Width = widthRec + 4;
      bBox.Height = heightRec + 4;

      // jumpLine is a strip 8 px in from the top-left corner and the preview width minus 12 wide,
      // used to place the input and output grips. Its height is 6 when the preview is taller than
      // 20 px, else half the height minus 5, e.g. 5 for a 20 px preview.
      jumpLine.Offset(8, 8);
      jumpLine.Width = widthRec - 12;
      if (heightRec > 20) { jumpLine.Height = 6; } else { jumpLine.Height = heightRec / 2 - 5; }

      bBox.Inflate(5, 5);
      Bounds = bBox;

      LayoutInputParams(cmp, jumpLine);
      LayoutOutputParams(cmp, jumpLine);

      // Reads like "250x125  100%": preview size, then zoom.
      message = (widthRec).ToString() + "x" + (heightRec).ToString() + "  " + cmp.zoom.ToString() + "%";

    }
    /// <summary>
    /// On the Objects channel the global GH_Skin palettes are swapped for custom ones, base.Render
    /// draws with them, and the saved palettes are put back straight after, so other objects keep
    /// the normal colours. Saving and restoring sit inside the same channel test, so other channels
    /// leave the skin untouched.
    /// </summary>
    protected override void Render(Grasshopper.GUI.Canvas.GH_Canvas canvas, System.Drawing.Graphics graphics, Grasshopper.GUI.Canvas.GH_CanvasChannel channel)
    {
      Grasshopper.GUI.Canvas.GH_PaletteStyle gH_PaletteStyle = null;
      Grasshopper.GUI.Canvas.GH_PaletteStyle gH_PaletteStyle2 = null;
      Grasshopper.GUI.Canvas.GH_PaletteStyle gH_PaletteStyle3 = null;
      Grasshopper.GUI.Canvas.GH_PaletteStyle gH_PaletteStyle4 = null;
      Grasshopper.GUI.Canvas.GH_PaletteStyle gH_PaletteStyle5 = null;
      Grasshopper.GUI.Canvas.GH_PaletteStyle gH_PaletteStyle6 = null;
      Grasshopper.GUI.Canvas.GH_PaletteStyle gH_PaletteStyle7 = null;
      Grasshopper.GUI.Canvas.GH_PaletteStyle gH_PaletteStyle8 = null;
      Grasshopper.GUI.Canvas.GH_PaletteStyle gH_PaletteStyle9 = null;
      Grasshopper.GUI.Canvas.GH_PaletteStyle gH_PaletteStyle10 = null;
      var cmp = Owner as PreviewImage;
      // A pinned component is forced unselected before drawing.
      if (cmp.lockunlock)
        Selected = false;
      if (channel == Grasshopper.GUI.Canvas.GH_CanvasChannel.Objects)
      {
        gH_PaletteStyle = Grasshopper.GUI.Canvas.GH_Skin.palette_normal_standard;
        gH_PaletteStyle2 = Grasshopper.GUI.Canvas.GH_Skin.palette_normal_selected;
        gH_PaletteStyle3 = Grasshopper.GUI.Canvas.GH_Skin.palette_hidden_standard;
        gH_PaletteStyle4 = Grasshopper.GUI.Canvas.GH_Skin.palette_hidden_selected;
        gH_PaletteStyle5 = Grasshopper.GUI.Canvas.GH_Skin.palette_locked_standard;
        gH_PaletteStyle6 = Grasshopper.GUI.Canvas.GH_Skin.palette_locked_selected;
        gH_PaletteStyle7 = Grasshopper.GUI.Canvas.GH_Skin.palette_error_standard;
        gH_PaletteStyle8 = Grasshopper.GUI.Canvas.GH_Skin.palette_error_selected;
        gH_PaletteStyle9 = Grasshopper.GUI.Canvas.GH_Skin.palette_warning_standard;
        gH_PaletteStyle10 = Grasshopper.GUI.Canvas.GH_Skin.palette_warning_selected;
        Grasshopper.GUI.Canvas.GH_Skin.palette_normal_standard = new Grasshopper.GUI.Canvas.GH_PaletteStyle(Color.FromArgb(80, 200, 200, 200), Color.FromArgb(240, 50, 70, 100), Color.Black);
        Grasshopper.GUI.Canvas.GH_Skin.palette_normal_selected = new Grasshopper.GUI.Canvas.GH_PaletteStyle(Color.FromArgb(150, 80, 255, 0), Color.FromArgb(240, 40, 100, 100), Color.Black);
        Grasshopper.GUI.Canvas.GH_Skin.palette_hidden_standard = new Grasshopper.GUI.Canvas.GH_PaletteStyle(Color.FromArgb(140, 160, 160, 160), Color.FromArgb(240, 80, 80, 80), Color.FromArgb(200, 80, 80, 80));
        Grasshopper.GUI.Canvas.GH_Skin.palette_hidden_selected = new Grasshopper.GUI.Canvas.GH_PaletteStyle(Color.FromArgb(140, 220, 250, 0), Color.FromArgb(240, 40, 100, 100), Color.FromArgb(200, 80, 80, 80));
        Grasshopper.GUI.Canvas.GH_Skin.palette_locked_standard = new Grasshopper.GUI.Canvas.GH_PaletteStyle(Color.FromArgb(210, 120, 120, 120), Color.FromArgb(240, 80, 80, 80), Color.FromArgb(210, 100, 100, 100));
        Grasshopper.GUI.Canvas.GH_Skin.palette_locked_selected = new Grasshopper.GUI.Canvas.GH_PaletteStyle(Color.FromArgb(210, 140, 160, 140), Color.FromArgb(240, 30, 100, 100), Color.FromArgb(210, 100, 100, 100));
        Grasshopper.GUI.Canvas.GH_Skin.palette_error_standard = new Grasshopper.GUI.Canvas.GH_PaletteStyle(Color.FromArgb(210, 255, 10, 10), Color.FromArgb(240, 80, 100, 100), Color.FromArgb(210, 50, 50, 50));
        Grasshopper.GUI.Canvas.GH_Skin.palette_error_selected = new Grasshopper.GUI.Canvas.GH_PaletteStyle(Color.FromArgb(200, 255, 30, 150), Color.FromArgb(240, 80, 100, 100), Color.FromArgb(210, 50, 50, 50));
        Grasshopper.GUI.Canvas.GH_Skin.palette_warning_standard = new Grasshopper.GUI.Canvas.GH_PaletteStyle(Color.FromArgb(210, 255, 160, 20), Color.FromArgb(240, 80, 100, 100), Color.FromArgb(210, 50, 50, 50));
        Grasshopper.GUI.Canvas.GH_Skin.palette_warning_selected = new Grasshopper.GUI.Canvas.GH_PaletteStyle(Color.FromArgb(200, 150, 255, 150), Color.FromArgb(240, 80, 100, 100), Color.FromArgb(210, 50, 50, 50));
      }

      base.Render(canvas, graphics, channel);

      if (channel == Grasshopper.GUI.Canvas.GH_CanvasChannel.Objects)
      {
        Grasshopper.GUI.Canvas.GH_Skin.palette_normal_standard = gH_PaletteStyle;
        Grasshopper.GUI.Canvas.GH_Skin.palette_normal_selected = gH_PaletteStyle2;
        Grasshopper.GUI.Canvas.GH_Skin.palette_hidden_standard = gH_PaletteStyle3;
        Grasshopper.GUI.Canvas.GH_Skin.palette_hidden_selected = gH_PaletteStyle4;
        Grasshopper.GUI.Canvas.GH_Skin.palette_locked_standard = gH_PaletteStyle5;
        Grasshopper.GUI.Canvas.GH_Skin.palette_locked_selected = gH_PaletteStyle6;
        Grasshopper.GUI.Canvas.GH_Skin.palette_error_standard = gH_PaletteStyle7;
        Grasshopper.GUI.Canvas.GH_Skin.palette_error_selected = gH_PaletteStyle8;
        Grasshopper.GUI.Canvas.GH_Skin.palette_warning_standard = gH_PaletteStyle9;
        Grasshopper.GUI.Canvas.GH_Skin.palette_warning_selected = gH_PaletteStyle10;
        var jumpColor = new Grasshopper.GUI.Canvas.GH_PaletteStyle(Color.FromArgb(120, 200, 200, 220), Color.Transparent, Color.Transparent);
        //// IMAGES 
        RectangleF imageBounds = Bounds;
        // Undoes the 5 px inflate from Layout, leaving the preview area plus a 2 px margin on each
        // side.
        imageBounds.Inflate(-5, -5);
        GH_Capsule gH_Capsule = GH_Capsule.CreateCapsule(imageBounds, GH_Palette.Normal);
        gH_Capsule.Dispose();
        //// BORDERS
        GH_PaletteStyle casePalette = new GH_PaletteStyle(Color.Transparent, Color.FromArgb(255, 80, 80, 80), Color.Transparent);
        RectangleF innerBounds = imageBounds;
        innerBounds.Inflate(-1, -1);
        // A capsule 1 px inside that area, drawn with a transparent fill and a dark edge, frames
        // the image.
        GH_Capsule innerCapsule = GH_Capsule.CreateCapsule(innerBounds, GH_Palette.Black);
        innerCapsule.Render(graphics, casePalette);
        innerCapsule.Dispose();

        // HiRes draws the full inputImage squeezed into the preview's size at draw time; otherwise
        // the pre-resized preview is drawn at its own size.
        if (cmp.quality)
        {
          graphics.DrawImage(cmp.inputImage, imageBounds.X + 2.5F, imageBounds.Y + 2.5F, cmp.preview.Width, cmp.preview.Height);
        }
        else
        {
          graphics.DrawImage(cmp.preview, imageBounds.X + 2.5f, imageBounds.Y + 2.5F, cmp.preview.Width, cmp.preview.Height);
        }

        // Created on each draw and disposed at the end of this block.
        Font myFont = new Font(SystemFonts.SmallCaptionFont.FontFamily, 8);
        Brush fbshBlack = Brushes.Black;
        SizeF size1 = graphics.MeasureString(message, myFont);
        var x = base.Bounds.Left;
        // The caption sits above the component, its measured height plus 2 px over the top edge;
        // the padlock uses a 14 by 14 square at the same point.
        var y = base.Bounds.Top - size1.Height - 2;
        var writePoint1 = new PointF(x, y);
        var jump = new Rectangle((int)x, (int)y, 14, 14);

        if (cmp.msgEnabled)
        {
          // When pinned, the caption moves 18 px right to clear the padlock.
          if (cmp.lockunlock)
            writePoint1 = new PointF(x + 18, y);
          else
            writePoint1 = new PointF(x, y);

          graphics.DrawString(message, myFont, fbshBlack, writePoint1);
        }
        if (cmp.lockunlock)
        {
          graphics.DrawImage(Properties.Resources.padlock, jump);
        }
        myFont.Dispose();
      }
    }
  }
}
