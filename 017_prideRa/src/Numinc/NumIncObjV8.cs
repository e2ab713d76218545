/*
 * Holds the settings for a numbered label and a set of static helpers for the drawing and for
 * advancing label text. NumIncObj carries the text parts, increment, border and text options as
 * plain properties. StandardFunctions reads layer and text-style names from the active document
 * inside a locked transaction, and maps justification names to attachment points. It also advances
 * a label: IncrementText classifies the input with ReturnTextType and adds to integers directly.
 * Any other input is stepped through StringHelpers.IncrementAlphaNumericValue once per unit of
 * increment, and the original letter case is then restored. IncrementString, intToBase and
 * baseToInt are separate helpers with their own carry rules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;


namespace prideRa.Numinc
{
    /// <summary>
    /// Settings for a label: prefix, middle and suffix text with a flag for each part, the step,
    /// the border shape and sizing, and the text layer, style, alignment and height.
    /// </summary>
    public class NumIncObj
    {
        /// <summary>
        /// DefaultValue attributes are metadata for designers and serializers and assign nothing.
        /// The starting value of each property comes from its initializer or, without one, from the
        /// type's default.
        /// </summary>
        [DefaultValue(null)]
        public string Prefix { get; set; }
        [DefaultValue(null)]
        public string Middle { get; set; }
        [DefaultValue(null)]
        public string Suffix { get; set; }
        [DefaultValue(1)]
        public int Increment { get; set; }
        [DefaultValue(false)]
        public bool PrefixIncrement { get; set; } = false;
        [DefaultValue(false)]
        public bool MiddleIncrement { get; set; } = false;
        [DefaultValue(false)]
        public bool SuffixIncrement { get; set; } = false;
        [DefaultValue(false)]
        public bool IsBorderNeeded { get; set; } = false;
        [DefaultValue(BorderType.None)]
        public BorderType BorderOption { get; set; }
        [DefaultValue(0)]
        public int PolygonSides { get; set; } = 0;
        [DefaultValue(null)]
        public string BorderLayer { get; set; }
        [DefaultValue(1)]
        public double BorderOffset { get; set; }
        [DefaultValue(0)]
        public double BorderFixedWidth { get; set; } = 0;
        [DefaultValue(0)]
        public double BorderFixedHeight { get; set; } = 0;
        [DefaultValue(false)]
        public bool IsBorderOffsetRequired { get; set; } = false;
        [DefaultValue(false)]
        public bool IsBorderOfFixedWidth { get; set; } = false;
        [DefaultValue(null)]
        public string TextLayer { get; set; }
        [DefaultValue(null)]
        public string TextStyle { get; set; }
        [DefaultValue(null)]
        public string TextAlignment { get; set; }
        [DefaultValue(false)]
        public bool IsTextHeightByStyle { get; set; } = false;
        [DefaultValue(0)]
        public double TextHeight { get; set; } = 0.0;
    }
    /// <summary>
    /// Members take the values 0 to 4 in the order declared, so reordering them changes any stored
    /// numeric value.
    /// </summary>
    public enum BorderType { Circle, Rectangle, Polygon, Slot, None }

    /// <summary>
    /// ReturnTextType picks one of these: Integer when Int32 parsing succeeds, String when every
    /// character is a letter, and Alphanumeric otherwise.
    /// </summary>
    public enum TextType { Integer, String, Alphanumeric }

    public static class StandardFunctions
    {
        /// <summary>
        /// Public static state shared by every caller; IncrementText sets this to false after each
        /// non-integer increment.
        /// </summary>
        public static bool isfirstrun = true;
        /// <summary>
        /// Holds the characters of the most recent non-integer result from IncrementText, and stays
        /// null until one has been produced.
        /// </summary>
        public static char[] inputafterGlobal;
        /// <summary>
        /// Gets the list of layers present in the drawing
        /// </summary>
        public static List<string> GetLayerNames()
        {
            // Needs an active document and returns the names in the order the layer table
            // enumerates them.
            List<string> allLayers = new List<string>();
            var dm = Application.DocumentManager;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // Locking the document lets the transaction run when the call comes from outside a
            // command context.
            using (doc.LockDocument())
            {
                using (Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    LayerTable layerTable = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;

                    foreach (ObjectId layerId in layerTable)
                    {
                        LayerTableRecord layerTableRecord = tr.GetObject(layerId, OpenMode.ForWrite) as LayerTableRecord;
                        allLayers.Add(layerTableRecord.Name);
                    }
                    tr.Commit();
                }
                // Sets the active document back to the one just read, while its lock is still
                // held.
                dm.MdiActiveDocument = doc;
            }
            return allLayers;
        }
        /// <summary>
        /// Gets the list of text styles present in the drawing.
        /// </summary>
        /// <returns>List of text style names</returns>
        public static List<string> GetTextStyles()
        {
            // Same pattern as GetLayerNames, but reads the text style table and opens every record
            // for read.
            List<string> allstyleNames = new List<string>();
            var dm = Application.DocumentManager;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            using (doc.LockDocument())
            {
                using (Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    SymbolTable styleTable = (SymbolTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead);

                    foreach (ObjectId styleId in styleTable)
                    {
                        TextStyleTableRecord styleRecord = (TextStyleTableRecord)tr.GetObject(styleId, OpenMode.ForRead); //gets all the text style names
                        allstyleNames.Add(styleRecord.Name);
                    }
                    tr.Commit(); // we don't do anything to the database.
                }
                // Sets the active document back to the one just read, before the lock is released.
                dm.MdiActiveDocument = doc;
            }
            return allstyleNames;
        }
        /// <summary>
        /// Gets the justification option for text.
        /// </summary>
        /// <param name="justificationString">String value of justification</param>
        public static AttachmentPoint GetJustfication(string justificationString)
        {
            // Comparisons are exact and case-sensitive. Any unmatched string, including null,
            // keeps BottomCenter, which is also what "Bottom-Center" gives. The single-word names
            // map to the baseline points, so "Left" gives BaseLeft, and the hyphenated names map
            // to the matching top, middle or bottom points.
            AttachmentPoint option = AttachmentPoint.BottomCenter;
            if (justificationString == "Left")
                option = AttachmentPoint.BaseLeft;
            if (justificationString == "Center")
                option = AttachmentPoint.BaseCenter;
            if (justificationString == "Right")
                option = AttachmentPoint.BaseRight;
            if (justificationString == "Middle")
                option = AttachmentPoint.BaseMid;
            if (justificationString == "Top-Left")
                option = AttachmentPoint.TopLeft;
            if (justificationString == "Top-Center")
                option = AttachmentPoint.TopCenter;
            if (justificationString == "Top-Right")
                option = AttachmentPoint.TopRight;
            if (justificationString == "Middle-Left")
                option = AttachmentPoint.MiddleLeft;
            if (justificationString == "Middle-Center")
                option = AttachmentPoint.MiddleCenter;
            if (justificationString == "Middle-Right")
                option = AttachmentPoint.MiddleRight;
            if (justificationString == "Bottom-Left")
                option = AttachmentPoint.BottomLeft;
            if (justificationString == "Bottom-Center")
                option = AttachmentPoint.BottomCenter;
            if (justificationString == "Bottom-Right")
                option = AttachmentPoint.BottomRight;
            return option;
        }
        /// <summary>
        /// Gets the centre of a boundary.
        /// </summary>
        public static Point3d GetEntityCenter(Extents3d ext)
        {
            // Averages each axis of the two extents corners; a min of (0,0,0) and a max of
            // (10,4,2) give (5,2,1).
            Point3d center = new Point3d((ext.MinPoint.X + ext.MaxPoint.X) * .5,
                                      (ext.MinPoint.Y + ext.MaxPoint.Y) * .5,
                                          (ext.MinPoint.Z + ext.MaxPoint.Z) * .5);
            return center;
        }
        public static void RotateEntities(List<Entity> entities, Point3d basePoint, Vector3d axis)
        {
        }
        /// <summary>
        /// Incrementing the Text in CAD based on input string.
        /// </summary>
        public static string IncrementText(string input, int incrementVal)
        {
            // Integers are added arithmetically. String and Alphanumeric inputs both take the
            // character-stepping path below.
            string returnValue = "";
            TextType type = ReturnTextType(input);


            if (type == TextType.Integer)
            {
                int val = 0;
                // Int32.TryParse accepts a sign and surrounding whitespace, so "-3" with an
                // increment of 2 gives "-1" and " 7" with 1 gives "8".
                Int32.TryParse(input, out val);
                returnValue = Convert.ToString(val + incrementVal);
            }
            else
            {
                string returnvalue2 = "";
                // Digits and lowercase letters are copied and uppercase letters are lowered, so
                // the stepping routine only sees lowercase letters. charArr keeps the original for
                // restoring case afterward.
                char[] charArr = input.ToCharArray();
                char[] charInt = new char[charArr.Length];
                for (int i = 0; i < charArr.Length; i++)
                {
                    if (Char.IsDigit(charArr[i])) //Do not convert to lower case.
                    {
                        charInt[i] = charArr[i];
                    }
                    else
                    {
                        if (Char.IsUpper(charArr[i]))
                        {
                            charInt[i] = Char.ToLower(charArr[i]);
                        }
                        else
                        {
                            charInt[i] = charArr[i];
                        }
                    }
                }
                input = new string(charInt);
                // Steps one unit per pass and feeds each result back in; "ax" with an increment of
                // 3 goes to "ay", then "az", then "ba".
                for (int i = 0; i < incrementVal; i++)
                {
                    returnvalue2 = StringHelpers.IncrementAlphaNumericValue(input);
                    input = returnvalue2;

                }

                // The stepping routine can return uppercase letters or a longer string ("zz"
                // becomes "AAA"), so case is reapplied from the original input.
                char[] charArr2 = returnvalue2.ToCharArray();

                // When the length is unchanged, each letter takes the case of the letter at the
                // same position in the original, and digit positions keep what was produced; "Az"
                // is stepped as "az" to "ba" and comes back as "Ba".
                if (charArr2.Length == charArr.Length) //conserves the letter case
                {
                    for (int i = 0; i < charArr.Length; i++)
                    {
                        if (Char.IsDigit(charArr[i]))
                        {
                            charArr2[i] = charArr2[i];
                        }
                        else
                        {
                            if (Char.IsLower(charArr[i]))
                            {
                                charArr2[i] = Char.ToLower(charArr2[i]);
                            }
                            else
                            {
                                charArr2[i] = Char.ToUpper(charArr2[i]);
                            }
                        }
                    }
                }
                else
                {
                    // When a carry changed the length, positions whose original was lowercase are
                    // lowered, extra positions follow the last original character, and a lowercase
                    // first character lowers the whole result. So "zz" gives "AAA" and then "aaa".
                    // Positions over uppercase or digit originals keep what the stepping produced.
                    for (int i = 0; i < charArr2.Length; i++)
                    {
                        if (i < charArr.Length)
                        {
                            if (Char.IsDigit(charArr[i]))
                            {
                                charArr2[i] = charArr2[i];
                            }
                            else
                            {
                                if (Char.IsLower(charArr[i]))
                                {
                                    charArr2[i] = Char.ToLower(charArr2[i]);
                                }
                            }
                        }
                        else
                        {
                            if (Char.IsLower(charArr[charArr.Length - 1]))
                            {
                                charArr2[i] = Char.ToLower(charArr2[i]);
                            }
                        }
                        if (Char.IsLower(charArr[0]))
                        {
                            charArr2[i] = Char.ToLower(charArr2[i]);
                        }
                    }
                }
                returnValue = new string(charArr2);
                // Records the result in the shared fields after every non-integer increment.
                inputafterGlobal = charArr2;
                isfirstrun = false;
            }
            return returnValue;

        }
        /// <summary>
        /// Detects the input string type.
        /// </summary>
        public static TextType ReturnTextType(string input)
        {
            // Checked in order. A successful integer parse wins, so "12" is Integer. Then all
            // letters gives String, so "Ab" is String. Anything else, such as "A1" or a number too
            // large for Int32, is Alphanumeric. An empty string passes the all-letters test and is
            // String.
            bool isnonhexa = false;
            TextType type = TextType.String;

            int val = 0;
            isnonhexa = Int32.TryParse(input, out val);
            if (isnonhexa)
            {
                type = TextType.Integer;

            }
            if (!isnonhexa)
            {
                isnonhexa = input.All(x => Char.IsLetter(x));
                if (isnonhexa)
                    type = TextType.String;

            }
            if (!isnonhexa)
                type = TextType.Alphanumeric;
            return type;
        }
        /// <summary>
        /// Converts integer to base alphanumeric value
        /// </summary>
        public static string intToBase(int input, int @base)
        {
            // Recurses on the quotient and appends the digit for the remainder, so the most
            // significant digit comes first; intToBase(35, 16) is intToBase(2, 16) + "3", giving
            // "23". The digit table supports bases up to 36.
            string digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            if (input < @base && input >= 0)
                return digits[input].ToString();

            return intToBase(input / @base, @base) + digits[input % @base];
        }
        /// <summary>
        /// Converts base value to integer.
        /// </summary>
        public static int baseToInt(string input, int @base)
        {
            // Each character's index among the first @base digits is weighted by @base raised to
            // its distance from the right end. baseToInt("23", 16) is 2*16 + 3*1 = 35. Lookup is
            // case-sensitive against the uppercase table, and the double sum is truncated to int.
            var digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string digitsInBase = digits.Substring(0, @base);

            return (int)input.Select((c, i) =>
                Math.Pow(@base, input.Length - (i + 1)) * digitsInBase.IndexOf(c)).Sum();
        }

        public static string IncrementString(string input, int incrementVal)
        {
            // Null, empty or whitespace input yields "A". Any other input is uppercased and walked
            // from the right, with 'A' to 'Z' (65 to 90) as the letter range.
            string value = "A";
            if (!String.IsNullOrWhiteSpace(input))
            {
                // Increment the end-most character
                var carryFlag = false;
                var sb = new StringBuilder(input.ToUpper());
                // The walk moves left only while a carry or borrow has been pushed into the left
                // neighbour; a step that needs neither breaks out.
                for (var i = (sb.Length - 1); i >= 0; i--)
                {
                    if (i == (sb.Length - 1))
                    {
                        // Past 'Z', the last character wraps to 'A' and incrementVal is added to
                        // its left neighbour, so "AZ" with 1 becomes "BA". With no neighbour, the
                        // carry flag later prepends an 'A'.
                        var shiftedCharVal = Convert.ToUInt16(sb[i]) + incrementVal;
                        if (shiftedCharVal > 90)
                        {
                            sb[i] = 'A';
                            if ((i - 1) >= 0)
                            {
                                sb[i - 1] = (char)(Convert.ToUInt16(sb[i - 1]) + incrementVal);
                            }
                            else
                            {
                                carryFlag = true;
                            }
                        }
                        else
                        {
                            // Decrementing 'A' wraps it to 'Z' and borrows from the left, so "BA"
                            // with -1 becomes "AZ". A lone "A" stays "A".
                            if (sb[i] == 'A' && incrementVal == -1)
                            {
                                if ((i - 1) < 0)
                                {
                                    break;
                                }
                                sb[i] = 'Z';
                                sb[i - 1] = (char)(Convert.ToUInt16(sb[i - 1]) + incrementVal);
                            }
                            else
                            {
                                sb[i] = (char)shiftedCharVal; // no carry
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Earlier positions react only to a carry that left them above 'Z' or a
                        // borrow that left them at '@' (64, just below 'A'). "ZZ" with 1 becomes
                        // "[A", then "AA" with a carry, and finally "AAA".
                        if (Convert.ToUInt16(sb[i]) > 90)
                        {
                            sb[i] = 'A';
                            if ((i - 1) >= 0)
                            {
                                sb[i - 1] = (char)(Convert.ToUInt16(sb[i - 1]) + incrementVal);
                            }
                            else
                            {
                                carryFlag = true;
                            }
                        }
                        else if (incrementVal == -1 && sb[i] == '@')
                        {
                            sb[i] = 'Z';
                            if ((i - 1) >= 0)
                            {
                                sb[i - 1] = (char)(Convert.ToUInt16(sb[i - 1]) + incrementVal);
                            }
                            else
                            {
                                // A borrow out of the first character drops it, so "AA" with -1
                                // becomes "@Z" and then "Z".
                                sb.Remove(0, 1);
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                value = sb.ToString();
                if (carryFlag)
                {
                    value = ("A" + value);
                }
            }
            // Uppercased once more, so the result is always capital letters.
            return value.ToUpper();
        }
    }

    /// <summary>
    /// Steps a string of ASCII letters and digits to its next value, carrying over 9, z and Z;
    /// IncrementText calls it once per unit of increment.
    /// </summary>
    public class StringHelpers
    {
        public static string IncrementAlphaNumericValue(string value)
        {
            // Null, empty or whitespace input gives an empty string. Any character other than an
            // ASCII letter or digit, such as a space or a hyphen, throws.
            if (String.IsNullOrWhiteSpace(value))
                return "";
            if (!Regex.IsMatch(value, "^[a-zA-Z0-9]+$"))
                throw new Exception("Invalid Character: Must be a-Z or 0-9");

            var sb = value.ToCharArray();

            // Work starts from the last character, and each branch below returns from there.
            for (var i = sb.Length - 1; i >= 0; i--)
            {
                int val = Convert.ToInt32(sb[i]);

                //If Character is not Z
                if (val != 90 && val != 57 && val != 122)
                {
                    sb[i]++;
                    for (int _i = i + 1; _i < sb.Length; _i++)
                    {
                        val = Convert.ToInt32(sb[_i]);
                        if (val >= 65 && val <= 90)
                            sb[_i] = 'A';
                        else if (val >= 97 && val <= 122)
                            sb[_i] = 'a';
                        else if (val >= 48 && val <= 57)
                            sb[_i] = '0';
                    }
                    return new string(sb);
                }
                //If Character is Z
                else if (val == 90 || val == 57 || val == 122)
                {
                    var carryFlag = false;
                    // The uppercased copy separates the cases: adding one to its last character
                    // gives 91 when that character is z or Z, and 58 when it is 9.
                    var sb1 = new StringBuilder(value.ToUpper());
                    for (var j = sb1.Length - 1; j >= 0; j--)
                    {
                        if (j == (sb1.Length - 1))
                        {
                            var shiftedCharVal = Convert.ToUInt16(sb1[j]) + 1;
                            if (shiftedCharVal > 90)
                            {
                                // Here the last character is z or Z but not every character is, so
                                // the string is rebuilt from left to right.
                                if (shiftedCharVal == 91 && !value.All(c => c == 'z' || c == 'Z'))
                                {
                                    char[] valueChar = value.ToCharArray();
                                    string value_2 = ""; //nondg
                                    string value_3 = ""; //dgoups
                                    List<string> charListNonDg = new List<string>();

                                    // The first letter other than z or Z that is followed only by
                                    // z or Z is stepped, and the tail rolls over with each
                                    // letter's case kept; "az" gives "ba" and "bZz" gives "cAa".
                                    for (int k = 0; k < valueChar.Length; k++)
                                    {
                                        if (Char.IsLetter(valueChar[k]))
                                        {
                                            string data = System.Convert.ToString(valueChar[k]);
                                            if (data == "z" || data == "Z")
                                            {
                                                charListNonDg.Add("a");
                                            }
                                            else
                                            {
                                                value_2 = IncrementAlphaNumericValue(data);

                                                if (value.Substring(k + 1).All(c => c == 'z' || c == 'Z'))
                                                {
                                                    value_3 = value.Substring(k + 1).Replace('z', 'a').Replace('Z', 'A');

                                                    String valueOut = value.Substring(0, k) + value_2 + value_3;
                                                    return valueOut;

                                                }
                                            }




                                        }

                                        // A run of one or two digits is read as a number and
                                        // incremented. The index skips ahead when two digits were
                                        // consumed.
                                        if (Char.IsDigit(valueChar[k]))
                                        {
                                            int numdata = (int)Char.GetNumericValue(valueChar[k]);
                                            if (Char.IsDigit(valueChar[k + 1]))
                                            {
                                                var text = System.Convert.ToString(valueChar[k]) + System.Convert.ToString(valueChar[k + 1]);
                                                numdata = Convert.ToInt32(text);

                                                k++;
                                            }
                                            var numdata2 = numdata + 1;
                                            value_3 = System.Convert.ToString(numdata2);
                                        }
                                    }

                                    // If no letter returned early, the result is the last
                                    // incremented digit group followed by one "a" for each z or Z
                                    // seen; "9z" gives "10a".
                                    value_2 = String.Join("", charListNonDg);
                                    String charValue = value_3 + value_2;
                                    return charValue;




                                }
                                else
                                {
                                    // Every character is z or Z, so the result is all 'A' and one
                                    // character longer; "zz" gives "AAA".
                                    string[] retnChr1 = new string[value.Length + 1];

                                    for (int i3 = 0; i3 <= value.Length; i3++)
                                    {
                                        retnChr1[i3] = new string('A', 1);
                                    }

                                    string retnVal1 = String.Concat(retnChr1);
                                    return retnVal1;
                                }
                            }
                            else
                            {
                                // The last character is 9. The rightmost character that is not 9,
                                // z or Z is bumped, and everything after it resets to '0', 'a' or
                                // 'A' by its kind. So "a9" gives "b0" and "a99" gives "b00".
                                int p = sb.Length - 1;
                                while (p >= 0 && (sb[p] == '9' || sb[p] == 'z' || sb[p] == 'Z'))
                                    p--;
                                if (p >= 0)
                                {
                                    sb[p]++;
                                    for (int q = p + 1; q < sb.Length; q++)
                                        sb[q] = sb[q] == '9' ? '0' : (sb[q] == 'z' ? 'a' : 'A');
                                    return new string(sb);
                                }
                                // Reaching here means every character is 9, z or Z. If the first
                                // is not lowercase z, the letters are gathered and stepped on
                                // their own, and one '0' per digit follows them whatever the
                                // original order. "Z9" gives "AA" plus "0", that is "AA0".
                                if (shiftedCharVal == 58 && sb[0] != 'z')
                                {
                                    char[] valueChar = value.ToCharArray();
                                    string value_2 = ""; //nondg
                                    string value_3 = ""; //dgoups
                                    List<string> charListNonDg = new List<string>();
                                    List<string> charlistDg = new List<string>();
                                    for (int k = 0; k < valueChar.Length; k++)
                                    {
                                        if (Char.IsLetter(valueChar[k]))
                                        {
                                            charListNonDg.Add(System.Convert.ToString(valueChar[k]));
                                        }
                                        if (Char.IsDigit(valueChar[k]))
                                        {
                                            charlistDg.Add("0");

                                        }
                                    }

                                    value_2 = String.Concat(charListNonDg);
                                    value_2 = IncrementAlphaNumericValue(value_2);
                                    value_3 = String.Concat(charlistDg);
                                    String charValue = value_2 + value_3;
                                    return charValue;
                                }
                                else
                                {
                                    char[] valueChar = value.ToCharArray();
                                    string value_2 = "";
                                    string value_3 = "";
                                    List<char> charListNonDg = new List<char>();
                                    List<int> charlistDg = new List<int>();
                                    for (int k = 0; k < valueChar.Length; k++)
                                    {
                                        if (Char.IsLetter(valueChar[k]))
                                        {
                                            charListNonDg.Add(valueChar[k]);
                                        }
                                        if (Char.IsDigit(valueChar[k]))
                                        {
                                            charlistDg.Add((int)valueChar[k]);
                                        }
                                    }

                                    int k2 = 0;

                                    string[] retnChr1 = new string[charListNonDg.Count + 1];
                                    string[] retnChr2 = new string[charlistDg.Count];

                                    for (int x = 0; x < charListNonDg.Count; x++)
                                    {
                                        for (int i3 = 0; i3 < retnChr1.Length; i3++)
                                        {
                                            retnChr1[i3] = new string('A', 1);
                                        }
                                        x = charListNonDg.Count;
                                    }

                                    foreach (int i4 in charlistDg)
                                    {
                                        retnChr2[k2] = "0";
                                        k2++;
                                    }

                                    value_2 = String.Concat(retnChr1);
                                    value_3 = String.Concat(retnChr2);
                                    String charValue = value_2 + value_3;
                                    return charValue;

                                }
                            }
                        }
                        else
                        {
                            value = sb1.ToString();
                            if (carryFlag)
                            {
                                value = ("A" + value);
                            }
                            return value.ToUpper();
                        }
                    }
                }
            }
            return null;
        }
    }


}
