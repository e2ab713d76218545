/*
 * Looks up catalog data for one part. It normalizes the option string, has a 32- or 64-bit catalog
 * reader write key=value lines into a new temporary file, and parses that file into a six-row
 * jagged array. Rows 0 to 4 hold the PD, PL, WT, VO and CG values; row 5 holds option groups of
 * four strings each. The temporary file is deleted before the method returns.
 */
using nordeTix;
using System;
using System.IO;
using System.Windows.Forms;
using Common;


namespace psAcCommon
{
    public class PriceLine
    {
        //--------------------------------------------------------------------
        public static string tempFile = "";

        /// <summary>
        /// Every slot starts as an empty string, so a missing key, an empty part number or catalog
        /// code, or a read failure gives empty strings, never nulls.
        /// </summary>
        public static string[][] GetPL (string pN, string catalogCode, string optionsPassed)
        {
            // Convert empty options to an empty string
            if (optionsPassed == "," || optionsPassed == "." || optionsPassed == null)
            {
                optionsPassed = "";
            }

            // Ensure options string does not start with backslash or comma prefixes
            if (!string.IsNullOrEmpty(optionsPassed) & (optionsPassed.Length > 3) && optionsPassed.Substring(0, 3) == "\\,\\")
            {
                optionsPassed = optionsPassed.Substring(3);
            }

            if (!string.IsNullOrEmpty(optionsPassed) & (optionsPassed.Length > 1) && optionsPassed.Substring(0, 1) == "\\")
            {
                optionsPassed = optionsPassed.Substring(1);
            }

            if (!string.IsNullOrEmpty(optionsPassed) & (optionsPassed.Length > 2) && optionsPassed.Substring(0, 2) == ",\\")
            {
                optionsPassed = optionsPassed.Substring(2);
            }
            // Remaining backslashes become character 160 (U+00A0, the no-break space), so "A\B" is
            // passed on as "A", U+00A0, "B".
            optionsPassed = optionsPassed.Replace("\\", System.Convert.ToChar(160).ToString());

            tempFile = System.IO.Path.GetTempFileName();
            string[][] tabArray = new string[][] { new string[] { "" }, new string[] { "" }, new string[] { "" }, new string[] { "" }, new string[] { "" }, new string[] { "" } };
            string ON = null;
            string OD = null;
            string OG = null;
            string OL = null;

            if (!string.IsNullOrEmpty(pN) & !string.IsNullOrEmpty(catalogCode))
            {
                if (Common.Windows.Is64BitOperatingSystem) CatalogReader64.PriceLine(pN, catalogCode, optionsPassed, tempFile);
                else CatalogReader32.PriceLine(pN, catalogCode, optionsPassed, tempFile);
                FileInfo tempFileFI = new FileInfo(tempFile);
                if (tempFileFI.Exists)
                {
                    try
                    {
                        using (StreamReader s = new StreamReader(tempFileFI.FullName))
                        {
                            string ln;
                            // Reading stops at end of file or at the first empty line.
                            while (!(string.IsNullOrEmpty((ln = s.ReadLine()))))
                            {
                                // The first three characters pick the field and the rest of the
                                // line is its value; a repeated key overwrites the earlier value.
                                if (ln.Substring(0, 3) == "PD=")
                                {
                                    tabArray[0][0] = ln.Substring(3);
                                }

                                else if (ln.Substring(0, 3) == "PL=")
                                {
                                    tabArray[1][0] = ln.Substring(3);
                                }

                                else if (ln.Substring(0, 3) == "WT=")
                                {
                                    tabArray[2][0] = ln.Substring(3);
                                }

                                else if (ln.Substring(0, 3) == "VO=")
                                {
                                    tabArray[3][0] = ln.Substring(3);
                                }

                                else if (ln.Substring(0, 3) == "CG=")
                                {
                                    tabArray[4][0] = ln.Substring(3);
                                }

                                else if (ln.Substring(0, 3) == "OD=")
                                {
                                    OD = ln.Substring(3);
                                }

                                else if (ln.Substring(0, 3) == "OG=")
                                {
                                    OG = ln.Substring(3);
                                }

                                else if (ln.Substring(0, 3) == "OL=")
                                {
                                    OL = ln.Substring(3);
                                }

                                else if (ln.Substring(0, 3) == "ON=")
                                {
                                    ON = ln.Substring(3);
                                }

                                // The four option parts may arrive in any order. Once all four are
                                // set they are appended as one group and cleared, and a group
                                // missing a part is never written.
                                if (OD != null & OG != null & OL != null & ON != null)
                                {
                                    ArrayObject ao = new ArrayObject();
                                    int x = 0;
                                    // Grows row 5 to the next multiple of four plus four slots.
                                    // First group: length 1, y = 1, x = 3, new length 4, so
                                    // indices 0 to 3 replace the initial empty string. Second
                                    // group: length 4, y = 0, x = 4, new length 8.
                                    int y = tabArray[5].Length % 4;
                                    if (y == 0)
                                    {
                                        x = 4;
                                    }

                                    else
                                    {
                                        x = 4 - y;
                                    }

                                    tabArray[5] = ao.ReDimension(tabArray[5], tabArray[5].Length + x);
                                    tabArray[5][tabArray[5].Length - 4] = ON;
                                    tabArray[5][tabArray[5].Length - 3] = OD;
                                    tabArray[5][tabArray[5].Length - 2] = OG;
                                    tabArray[5][tabArray[5].Length - 1] = OL;
                                    ON = null;
                                    OD = null;
                                    OG = null;
                                    OL = null;
                                }
                            }
                        }
                    }

                    catch (Exception e)
                    {
                        // After the error is shown, the file is still deleted and whatever was
                        // parsed so far is returned.
                        msgBoxException(tempFileFI, e);
                    }
                }
            }

            File.Delete(tempFile);
            return tabArray;
        }

        public static void msgBoxException(FileInfo tempFileFI, Exception e)
        {
            System.Windows.Forms.MessageBox.Show(string.Format("{0}\nThe temporary file {1} could not be read.", e.ToString(), tempFileFI.Name), string.Format("{0}: PriceLine - GetPL", psCommon.Methods.psName), MessageBoxButtons.OK);
        }
    }
}
