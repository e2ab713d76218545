/*
 * Logs messages for a Design viewport through Globals.logger. Debug messages are dropped unless
 * the isDebug setting is on. Exception messages increase a static error counter and update a red
 * "Errors: n" label on the viewport. All other types are logged as information. The counter and
 * the label are shared by every call in the process.
 */
using Mitavan.Lib;
using devDept.Eyeshot;
using devDept.Eyeshot.Control;
using Application = System.Windows.Forms.Application;
using Color = System.Drawing.Color;
using Label = System.Windows.Forms.Label;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;


namespace PartPreview;

public static class modCommon {
    public static int errorCount;
    public static Label errorLabel;

    public enum PMErrorType {
        Information = 0,
        Exception = 1,
        Debug = 2,
        IgnoreException = 3
    }

    /// <summary>
    /// show_msg reaches only the Error call, so it has no effect for non-Exception types.
    /// </summary>
    public static void WriteErrorLog(Design vp, string mymessage, PMErrorType myErrorType = PMErrorType.Exception, bool show_msg = true) {
        try {
            // When debug is on, Debug messages fall through to the Info branch, together with
            // Information and IgnoreException.
            if ( !Properties.Settings.Default.isDebug & myErrorType == PMErrorType.Debug ) {
                return;
            }

            if ( myErrorType == PMErrorType.Exception ) {
                errorCount += 1;

                // A viewport that does not already hold the label gets a fresh one. The static
                // count carries over, so two errors on one viewport and then one on another shows
                // "Errors: 3".
                if ( !vp.Controls.Contains(errorLabel) ) {
                    errorLabel = new Label {
                        BackColor = Color.Red,
                        Font = System.Windows.Forms.Control.DefaultFont,
                        AutoSize = true,
                        Name = "Label1",
                        ForeColor = Color.White,
                        Text = "Errors: " + errorCount,
                        Location = new Point(20, 20),
                        Size = new Size(39, 13)
                    };
                    errorLabel.BringToFront();
                    // The label is shown only in debug mode, but errors are counted and logged
                    // either way.
                    if ( Properties.Settings.Default.isDebug ) {
                        errorLabel.Visible = true;
                    }
                    else {
                        errorLabel.Visible = false;
                    }

                    vp.Controls.Add(errorLabel);
                }
                else {
                    errorLabel.Text = "Errors: " + errorCount;
                    if ( Properties.Settings.Default.isDebug ) {
                        errorLabel.Visible = true;
                    }
                    else {
                        errorLabel.Visible = false;
                    }
                }

                Globals.logger.Error(mymessage, show_msg: show_msg, msg_title: "Error");
            }
            else {
                Globals.logger.Info(mymessage);
            }
        }
        catch ( Exception ) {
            // DO NOT WRITE TO LOG OR REPORT THIS ERROR
        }
    }
}
