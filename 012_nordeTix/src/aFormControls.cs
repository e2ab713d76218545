/*
 * Turns Windows Forms buttons into color and linetype pickers. A click handler calls colorButton
 * or linetypeButton, which opens the AutoCAD picker dialog with By Layer and By Block hidden. On
 * OK it passes the pick to the matching setButton...Text method, which relabels the button (and
 * for colors repaints it). The picker methods return the new value, or the value passed in if the
 * dialog is cancelled, so the caller must keep the return value. ACI colors are converted to RGB
 * because a Button only accepts System.Drawing.Color, and pure black or white uses helpers that
 * depend on the current space and background.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices; using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Colors;
using System.Drawing;

namespace nordeTix {
	public class aFormControls{
		/// <summary>
		/// Loops until setButtonColorText accepts a pick or the user cancels. setButtonColorText
		/// always returns true, so one OK or one Cancel ends the loop. Cancel returns clr
		/// unchanged.
		/// </summary>
		public static Autodesk.AutoCAD.Colors.Color colorButton(Button btn, Autodesk.AutoCAD.Colors.Color clr) {
			bool bGoodColor = false;
			do {
				Autodesk.AutoCAD.Windows.ColorDialog cDlg = new Autodesk.AutoCAD.Windows.ColorDialog();
				cDlg.IncludeByBlockByLayer = false;
                // Preselects the incoming color so the dialog opens on it.
                cDlg.Color = clr;
				if (cDlg.ShowDialog() == DialogResult.OK) {
					bGoodColor = setButtonColorText(btn, cDlg.Color);
					clr = cDlg.Color;
				} else
					bGoodColor = true;
			} while (!bGoodColor);
			return clr;
		}
		public static bool setButtonColorText(Button btn, Autodesk.AutoCAD.Colors.Color clr) {
			string text = "Color: ";
            if (!clr.IsByAci) {
                // Evaluate if By Layer or By Block were selected.
                if (clr.IsByLayer)
                    badLayerColorMessage("By Layer");
                else if (clr.IsByBlock)
                    badLayerColorMessage("By Block");
                else {
                    btn.Text = string.Format("{0}{1}", text, clr.ToString());
                    btn.BackColor = System.Drawing.Color.FromArgb(clr.Red, clr.Green, clr.Blue);
                    // This replaces the label set two lines up, so a true color of 255,128,0 ends
                    // up labeled 255---128---0.
                    btn.Text = string.Format("{0}---{1}---{2}", clr.Red.ToString(), clr.Green.ToString(), clr.Blue.ToString());
                }
            } else {
                int iColorIndex = clr.ColorIndex;
                // Convert.ToByte throws OverflowException for an index below 0 or above 255.
                byte color = System.Convert.ToByte(iColorIndex);

				// Look up the RGB value of the color index
				long trueColor = EntityColor.LookUpRgb(color);

                // make sure values are less than Byte.MaxValue then convert "true color" to a System.Drawing.Color (Windows.Forms.Button does not understand Autodesk.AutoCAD.Colors.Color)
                long blue = trueColor & 0xFF;
                // Unpacks the 0xRRGGBB value: for 0xFF8000, blue is 0x00, green is 0x80 (128) and
                // red is 0xFF (255).
                long green = (trueColor & 0xFF00) >> 8;
                long red = (trueColor >> 16);
                int iRed = System.Convert.ToInt32(red);
                int iGreen = System.Convert.ToInt32(green);
                int iBlue = System.Convert.ToInt32(blue);

                // Negative channels are raised to 0 because Color.FromArgb throws
                // ArgumentException for values outside 0-255.
                if (iRed < 0) iRed = 0;
                if (iGreen < 0) iGreen = 0;
                if (iBlue < 0) iBlue = 0;

                // Set the color of the button to the selected color
                btn.Text = string.Format("{0}{1}", text, clr.ToString());
                // use the converted System.Drawing.Color for the Button
                btn.BackColor = System.Drawing.Color.FromArgb(iRed, iGreen, iBlue);
            }

            // set the button's font color to a readable color
            if (clr.ColorValue.R == 0 && clr.ColorValue.G == 0 && clr.ColorValue.B == 0 || clr.ColorValue.R == 255 && clr.ColorValue.G == 255 && clr.ColorValue.B == 255) {
                // For pure black or pure white, the button shows the opposite of the background.
                // In model space, a black background picks setButtonBlack (white button, black
                // text); otherwise setButtonWhite is used. Outside model space the choice follows
                // isBackgroundColorModelSpaceWhite.
                if (SysVarsGet.isModelSpace()) {
                    if (Options.isBackgroundColorModelSpaceBlack())
                        setButtonBlack(btn, text);
                    else
                        setButtonWhite(btn, text);
                }
                else {
                    if (Options.isBackgroundColorModelSpaceWhite())
                        setButtonBlack(btn, text);
                    else
                        setButtonWhite(btn, text);
                }
            }
            else
                btn.ForeColor = System.Drawing.Color.Black;
            // Every path returns true, so colorButton never prompts a second time.
            return true;
        }
        /// <summary>
        /// Paints the button white with black text and labels it with the given prefix plus White.
        /// </summary>
        private static void setButtonBlack(Button btn, string colorCode) {
            btn.Text = string.Format("{0}{1}", colorCode, "White");
            btn.BackColor = System.Drawing.Color.White;
            btn.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Paints the button black with white text and labels it with the given prefix plus Black.
        /// </summary>
        private static void setButtonWhite(Button btn, string colorCode) {
            btn.Text = string.Format("{0}{1}", colorCode, "Black");
            btn.BackColor = System.Drawing.Color.Black;
            btn.ForeColor = System.Drawing.Color.White;
        }
        /// <summary>
        /// Shown for By Layer or By Block picks; the button's text and colors are left as they
        /// were.
        /// </summary>
        private static void badLayerColorMessage(string type) {
			MessageBox.Show(string.Format("Unfortunately {0} is not an appropriate selection.\n\nPlease select a color other than By Layer or By Block.",type));
		}

		/// <summary>
		/// Same loop as colorButton, except the dialog opens with no preselected linetype. Cancel
		/// returns ltr unchanged, and setButtonLinetypeText always returns true, so one pass ends
		/// the loop.
		/// </summary>
		public static Autodesk.AutoCAD.DatabaseServices.LinetypeTableRecord linetypeButton(Button btn, Autodesk.AutoCAD.DatabaseServices.LinetypeTableRecord ltr) {
			bool bGoodLinetype = false;
			do {
				Autodesk.AutoCAD.Windows.LinetypeDialog cDlg = new LinetypeDialog();
				cDlg.IncludeByBlockByLayer = false;
				if (cDlg.ShowDialog() == DialogResult.OK) {
					// Linetypes.getLinetype turns the dialog's pick into the record that is
					// returned.
					ltr = Linetypes.getLinetype(cDlg.Linetype);
					bGoodLinetype = setButtonLinetypeText(btn,ltr);
				} else
					bGoodLinetype = true;
			} while (!bGoodLinetype);
			return ltr;
		}
		public static bool setButtonLinetypeText(Button btn, Autodesk.AutoCAD.DatabaseServices.LinetypeTableRecord ltr) {
			string text = "Linetype: ";
			// ltr must not be null; a null record throws NullReferenceException here.
			btn.Text = string.Format("{0}{1}", text, ltr.Name);
			return true;
		}
	}
}
