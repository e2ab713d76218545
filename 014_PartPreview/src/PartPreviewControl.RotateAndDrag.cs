/*
 * Rotates by 90 degrees the texture of a material on a part inside the block reference under the
 * cursor, and drags entities across the XY plane with the left mouse button. vp_MouseDown stores
 * the picked entity index and the start point on the plane. vp_MouseMove then moves that entity
 * step by step, so the two handlers share entityIndex, moveFrom and xyPlane. RotateBitmap is a
 * static helper that draws a bitmap rotated about its center onto a canvas of the same size.
 */
namespace PartPreview {

public partial class PartPreviewControl : System.Windows.Forms.UserControl, System.IDisposable {
/// <summary>
/// Picks the block reference under the cursor and enters it with SetCurrent, so the second pick
/// finds the child entity. Each exit after that calls SetParentAsCurrent to leave the block again.
/// </summary>
private void RotateMaterialToolStripMenuItem_Click(object sender, System.EventArgs e) {
int entUmc = this.vp.GetEntityUnderMouseCursor(Globals.mousepos, true);
	if ((entUmc != -1)) {
		devDept.Eyeshot.Entities.Entity ent = this.vp.Entities[entUmc];
		if ((ent is devDept.Eyeshot.Entities.BlockReference)) {
			devDept.Eyeshot.Entities.BlockReference bR = ((devDept.Eyeshot.Entities.BlockReference)(ent));
			this.vp.SetCurrent(bR, true);
			int entUmc2 = this.vp.GetEntityUnderMouseCursor(Globals.mousepos, true);
			if ((entUmc2 == -1)) {
				this.vp.SetParentAsCurrent(true);
				return;
			}
			// entUmc2 indexes the block's own entity list, which holds only while the block is
			// current.
			devDept.Eyeshot.Entities.Entity ent2 = this.vp.Blocks[bR.BlockName].Entities[entUmc2];
			if ((ent2.MaterialName == null)) {
				this.vp.SetParentAsCurrent(true);
				return;
			}
			// The cloned material gets the rotated texture and then replaces the stored one of the
			// same name.
			devDept.Eyeshot.Material mat = ((devDept.Eyeshot.Material)(this.vp.Materials[ent2.MaterialName].Clone()));
			System.Drawing.Image img = ByteExt.ToImage(mat.TextureImage);
			if ((img == null)) {
				this.vp.SetParentAsCurrent(true);
				return;
			}
			img.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
			mat.TextureImage = devDept.Eyeshot.Control.Extensions.ToByteArray(img);
			this.vp.Materials.ReplaceItem(mat);
			if ((ent2 is devDept.Eyeshot.Entities.Mesh)) {
				double uScale;
				double vScale;
				float sw = img.HorizontalResolution;
				float sh = img.VerticalResolution;
				int mw = img.Width;
				int mh = img.Height;
				// Image size in inches is pixels divided by DPI; for example, 960 px at 96 DPI
				// gives 10.
				double swi = (mw / sw);
				double shi = (mh / sh);
				double bi = ent2.BoxSize.X;
				double bi2 = ent2.BoxSize.Y;
				double biMax;
				if ((bi > bi2)) {
					biMax = bi;
				} else {
					biMax = bi2;
				}
				// Each scale is that size divided by the larger of the X and Y box extents, for
				// example 10 / 50 = 0.2. The shared divisor keeps u and v in proportion.
				uScale = (swi / biMax);
				vScale = (shi / biMax);
				devDept.Eyeshot.Entities.Mesh meshEnt = ((devDept.Eyeshot.Entities.Mesh)(ent2));
				meshEnt.ApplyMaterial(mat.Name, devDept.Geometry.textureMappingType.Cylindrical, uScale, vScale);
			}
			img.Dispose();
			this.vp.SetParentAsCurrent(true);
			this.vp.Refresh();
			this.vp.Entities.Regen();
			this.vp.Invalidate();
		}
	}
}
private void vp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
this.xyPlane = devDept.Geometry.Plane.XY;
	if (((e.Button == System.Windows.Forms.MouseButtons.Left) 
				&& (this.vp.ActionMode == devDept.Eyeshot.actionType.None))) {
		if (this.vp.ActiveViewport.ToolBar.Contains(e.Location)) {
			return;
		}
		this.entityIndex = this.vp.GetEntityUnderMouseCursor(e.Location, true);
		if ((this.entityIndex < 0)) {
			return;
		}
		// Saves the drag start on the XY plane only when an entity was hit.
		this.vp.ScreenToPlane(e.Location, this.xyPlane, ref this.moveFrom);
	}
}
private void vp_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
if ((this.moveFrom == null)) {
		return;
	}
	if (((e.Button == System.Windows.Forms.MouseButtons.Left) 
				&& (this.vp.ActionMode == devDept.Eyeshot.actionType.None))) {
		if (this.vp.ActiveViewport.ToolBar.Contains(e.Location)) {
			return;
		}
		if (((this.entityIndex != -1) 
					&& (e.Button == System.Windows.Forms.MouseButtons.Left))) {
			devDept.Eyeshot.Entities.Entity cmp = this.vp.Entities[this.entityIndex];
			devDept.Geometry.Point3D pOnPlane = new devDept.Geometry.Point3D();
			this.vp.ScreenToPlane(e.Location, this.xyPlane, ref pOnPlane);
			// The delta is measured from the last move event, not from the press, which is why
			// moveFrom advances to pOnPlane after each step.
			devDept.Geometry.Vector3D delta = devDept.Geometry.Vector3D.Subtract(pOnPlane, this.moveFrom);
			cmp.Translate(delta);
			this.vp.Entities.Regen();
			this.vp.Invalidate();
			this.moveFrom = pOnPlane;
		}
	}
}
public static System.Drawing.Bitmap RotateBitmap(System.Drawing.Bitmap originalImage, float angle) {
int w = originalImage.Width;
	int h = originalImage.Height;
	System.Drawing.Bitmap result = new System.Drawing.Bitmap(w, h);
	result.SetResolution(originalImage.HorizontalResolution, originalImage.VerticalResolution);
	using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(result)) {
		g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
		g.InterpolationMode = 
			System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		g.PixelOffsetMode = 
			System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		// Shifts the origin to the center, rotates, then shifts back, so the turn is about the
		// image center; corners falling outside w by h are clipped.
		g.TranslateTransform(((float)(w) / 2), ((float)(h) / 2));
		g.RotateTransform(angle);
		g.TranslateTransform((-(float)(w) / 2), (-(float)(h) / 2));
		g.DrawImage(originalImage, new System.Drawing.Point(0, 0));
	}
	return result;
}
}
}
