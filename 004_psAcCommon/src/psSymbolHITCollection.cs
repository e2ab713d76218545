/*
 * Keeps the selected symbol records in one list and reduces each labelled field across all of them
 * to a single summary. For every label there are several queries: the lowest, midpoint and highest
 * text height; the same three for width factor; a shared height or width factor as text or the
 * word Varies; the shared label text or Varies; and whether every record hides it. Every query
 * walks the list from index 0 in the order Add stored the records, so the first record seeds each
 * result. The queries only read, so they can be called in any order, any number of times, once the
 * records are in.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System.Collections;

namespace psAcCommon
{
    /// <summary>
    /// Holds psSymbolHIW records in the list that CollectionBase exposes as List and keeps no other
    /// state. Each summary is worked out again on every call, so it always covers every record
    /// added up to that moment.
    /// </summary>
    public class psSymbolHITCollection : CollectionBase
    {
        /// <summary>
        /// Appends at the end, so records keep the order they were added in, and the first one
        /// added seeds every summary below. CollectionBase validates before inserting and rejects a
        /// null record with ArgumentNullException, which stops the queries from reading fields
        /// through a null reference.
        /// </summary>
        public void Add(psSymbolHIW ps)
        {
            List.Add(ps);
        }

        /// <summary>
        /// Returns the record at a zero-based position in insertion order. An index below 0, or at
        /// or past Count, throws ArgumentOutOfRangeException from the underlying list.
        /// </summary>
        public psSymbolHIW Item(int Index)
        {
            return ((psSymbolHIW)List[Index]);
        }
        /// <summary>
        /// Returns a three-slot array in one pass: the lowest part number height in slot 0, the
        /// midpoint of lowest and highest in slot 1, and the highest in slot 2. Slot 1 is not a
        /// median or a mean, so heights 2.5, 3.0 and 4.0 give {2.5, 3.25, 4.0}. With no records the
        /// loop never runs, and the new array's zeros come back as {0, 0, 0}.
        /// </summary>
        public double[] getPartNumbersHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                // The first record seeds both ends, so later comparisons never test against the
                // array's starting zeros. Without this step, heights that are all positive would
                // leave slot 0 stuck at 0.
                if (i == 0)
                {
                    m[0] = s.partNumberHeight;
                    m[2] = s.partNumberHeight;
                }
                else
                {
                    // The else-if is enough because slot 0 never exceeds slot 2, so a value below
                    // the minimum can't also be above the maximum. A value equal to either end
                    // fails both strict tests and changes nothing.
                    if (s.partNumberHeight < m[0])
                        m[0] = s.partNumberHeight;
                    else if (s.partNumberHeight > m[2])
                        m[2] = s.partNumberHeight;
                }
            }
            // Trace for heights 3.0, 2.0, 5.0: the seed sets 3.0 and 3.0, then 2.0 lowers slot 0
            // and 5.0 raises slot 2, and the midpoint is (2.0 + 5.0) / 2 = 3.5.
            m[1] = (m[0] + m[2])/2;
            // A new array is built on every call, so a caller can change it without affecting the
            // collection or later results.
            return m;
        }
        /// <summary>
        /// Does the same min, midpoint and max pass as the part number version, over enterprise
        /// code heights. One record with height 1.8 gives {1.8, 1.8, 1.8}, because the seed fills
        /// both ends and the midpoint of two equal ends is that value.
        /// </summary>
        public double[] getEnterpriseCodesHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.enterpriseCodeHeight;
                    m[2] = s.enterpriseCodeHeight;
                }
                else
                {
                    if (s.enterpriseCodeHeight < m[0])
                        m[0] = s.enterpriseCodeHeight;
                    else if (s.enterpriseCodeHeight > m[2])
                        m[2] = s.enterpriseCodeHeight;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the lowest, midpoint and highest catalog code height. Records are visited in
        /// list order, but the result does not depend on that order: adding 4.0 then 1.0, or 1.0
        /// then 4.0, both end at {1.0, 2.5, 4.0}.
        /// </summary>
        public double[] getCatalogCodesHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.catalogCodeHeight;
                    m[2] = s.catalogCodeHeight;
                }
                else
                {
                    if (s.catalogCodeHeight < m[0])
                        m[0] = s.catalogCodeHeight;
                    else if (s.catalogCodeHeight > m[2])
                        m[2] = s.catalogCodeHeight;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Summarises quantity heights as {lowest, (lowest + highest) / 2, highest}. An empty
        /// collection returns {0, 0, 0}, which looks the same as records whose quantity heights are
        /// all 0, so Count tells the two apart.
        /// </summary>
        public double[] getQuantitiesHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.quantityHeight;
                    m[2] = s.quantityHeight;
                }
                else
                {
                    if (s.quantityHeight < m[0])
                        m[0] = s.quantityHeight;
                    else if (s.quantityHeight > m[2])
                        m[2] = s.quantityHeight;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the options height range. When every record has the same height h, neither end
        /// ever moves after the seed, and the result is {h, h, h}.
        /// </summary>
        public double[] getOptionsHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.optionsHeight;
                    m[2] = s.optionsHeight;
                }
                else
                {
                    if (s.optionsHeight < m[0])
                        m[0] = s.optionsHeight;
                    else if (s.optionsHeight > m[2])
                        m[2] = s.optionsHeight;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Reduces description heights to lowest, midpoint and highest. Slot 1 depends only on the
        /// two ends, so heights 1.0, 1.0, 1.0, 9.0 give a midpoint of 5.0 even though most records
        /// sit at 1.0.
        /// </summary>
        public double[] getDescriptionsHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.descriptionHeight;
                    m[2] = s.descriptionHeight;
                }
                else
                {
                    if (s.descriptionHeight < m[0])
                        m[0] = s.descriptionHeight;
                    else if (s.descriptionHeight > m[2])
                        m[2] = s.descriptionHeight;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }

        /// <summary>
        /// Returns the lowest, midpoint and highest tag1 height with the same seed-then-compare
        /// pass. Negative or zero heights are handled like any others, because the seed comes from
        /// the first record and not from zero.
        /// </summary>
        public double[] getTag1sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.tag1Height;
                    m[2] = s.tag1Height;
                }
                else
                {
                    if (s.tag1Height < m[0])
                        m[0] = s.tag1Height;
                    else if (s.tag1Height > m[2])
                        m[2] = s.tag1Height;
                }
            }
            m[1] = (m[0] + m[2])/2;
            return m;
        }
        /// <summary>
        /// Returns tag2 heights as {min, midpoint, max}; heights 2.0 and 3.0 give {2.0, 2.5, 3.0}.
        /// </summary>
        public double[] getTag2sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.tag2Height;
                    m[2] = s.tag2Height;
                }
                else
                {
                    if (s.tag2Height < m[0])
                        m[0] = s.tag2Height;
                    else if (s.tag2Height > m[2])
                        m[2] = s.tag2Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the tag3 height range. Each call reads every record again, so the work grows
        /// with Count and the answer covers all records added so far.
        /// </summary>
        public double[] getTag3sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.tag3Height;
                    m[2] = s.tag3Height;
                }
                else
                {
                    if (s.tag3Height < m[0])
                        m[0] = s.tag3Height;
                    else if (s.tag3Height > m[2])
                        m[2] = s.tag3Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Puts tag4 heights in slots 0 to 2 as lowest, midpoint and highest. Slot 1 is written
        /// only after the loop, so it stays 0 during the pass and never takes part in a comparison.
        /// </summary>
        public double[] getTag4sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.tag4Height;
                    m[2] = s.tag4Height;
                }
                else
                {
                    if (s.tag4Height < m[0])
                        m[0] = s.tag4Height;
                    else if (s.tag4Height > m[2])
                        m[2] = s.tag4Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the tag5 height range; a single record of height 0.25 yields {0.25, 0.25, 0.25}.
        /// </summary>
        public double[] getTag5sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.tag5Height;
                    m[2] = s.tag5Height;
                }
                else
                {
                    if (s.tag5Height < m[0])
                        m[0] = s.tag5Height;
                    else if (s.tag5Height > m[2])
                        m[2] = s.tag5Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns iText1 heights as lowest, midpoint and highest. For 1.2, 0.8 and 1.6, the seed
        /// gives 1.2 and 1.2, then 0.8 lowers the minimum, 1.6 raises the maximum, and the midpoint
        /// is 1.2.
        /// </summary>
        public double[] getIText1sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.iText1Height;
                    m[2] = s.iText1Height;
                }
                else
                {
                    if (s.iText1Height < m[0])
                        m[0] = s.iText1Height;
                    else if (s.iText1Height > m[2])
                        m[2] = s.iText1Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Reduces iText2 heights to a range. The array always has length 3 whatever Count is, so
        /// callers can index slots 0 to 2 without a length check.
        /// </summary>
        public double[] getIText2sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.iText2Height;
                    m[2] = s.iText2Height;
                }
                else
                {
                    if (s.iText2Height < m[0])
                        m[0] = s.iText2Height;
                    else if (s.iText2Height > m[2])
                        m[2] = s.iText2Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the iText3 height range, with the lowest in slot 0, the highest in slot 2 and
        /// their average in slot 1.
        /// </summary>
        public double[] getIText3sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.iText3Height;
                    m[2] = s.iText3Height;
                }
                else
                {
                    if (s.iText3Height < m[0])
                        m[0] = s.iText3Height;
                    else if (s.iText3Height > m[2])
                        m[2] = s.iText3Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the iText4 height range. Both comparisons are strict, so repeats of the current
        /// lowest or highest value leave the array as it is.
        /// </summary>
        public double[] getIText4sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.iText4Height;
                    m[2] = s.iText4Height;
                }
                else
                {
                    if (s.iText4Height < m[0])
                        m[0] = s.iText4Height;
                    else if (s.iText4Height > m[2])
                        m[2] = s.iText4Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns iText5 heights as {min, midpoint, max}; heights 3.0 and 7.0 give {3.0, 5.0,
        /// 7.0}.
        /// </summary>
        public double[] getIText5sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.iText5Height;
                    m[2] = s.iText5Height;
                }
                else
                {
                    if (s.iText5Height < m[0])
                        m[0] = s.iText5Height;
                    else if (s.iText5Height > m[2])
                        m[2] = s.iText5Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Builds the iText6 height range in a single pass over every record in insertion order.
        /// </summary>
        public double[] getIText6sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.iText6Height;
                    m[2] = s.iText6Height;
                }
                else
                {
                    if (s.iText6Height < m[0])
                        m[0] = s.iText6Height;
                    else if (s.iText6Height > m[2])
                        m[2] = s.iText6Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns conn1 heights as lowest, midpoint and highest. An empty collection gives all
        /// zeros because the loop body never runs.
        /// </summary>
        public double[] getConn1sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.conn1Height;
                    m[2] = s.conn1Height;
                }
                else
                {
                    if (s.conn1Height < m[0])
                        m[0] = s.conn1Height;
                    else if (s.conn1Height > m[2])
                        m[2] = s.conn1Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the conn2 height range; heights 0.5, 0.5 and 1.5 give {0.5, 1.0, 1.5}.
        /// </summary>
        public double[] getConn2sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.conn2Height;
                    m[2] = s.conn2Height;
                }
                else
                {
                    if (s.conn2Height < m[0])
                        m[0] = s.conn2Height;
                    else if (s.conn2Height > m[2])
                        m[2] = s.conn2Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the conn3 height range. The midpoint comes from the two ends only, not from the
        /// number of records or their sum.
        /// </summary>
        public double[] getConn3sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.conn3Height;
                    m[2] = s.conn3Height;
                }
                else
                {
                    if (s.conn3Height < m[0])
                        m[0] = s.conn3Height;
                    else if (s.conn3Height > m[2])
                        m[2] = s.conn3Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the conn4 height range with the same slot layout as the others: slot 0 is the
        /// lowest, slot 2 the highest and slot 1 halfway between.
        /// </summary>
        public double[] getConn4sHeights()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.conn4Height;
                    m[2] = s.conn4Height;
                }
                else
                {
                    if (s.conn4Height < m[0])
                        m[0] = s.conn4Height;
                    else if (s.conn4Height > m[2])
                        m[2] = s.conn4Height;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }

        /// <summary>
        /// Returns the part number height as text when every record has the same value, or the word
        /// Varies at the first record that differs. The first record sets the reference and is then
        /// compared with itself, which matches for ordinary numbers. Equality is exact, so 2.5 and
        /// 2.5000001 count as different. With no records the loop is skipped and 0.0 is formatted,
        /// giving 0.
        /// </summary>
        public string getPartNumbersHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                // Only index 0 sets the reference. Every later record is measured against this one
                // value, so the order of the records does not change which answer comes back.
                if (i == 0)
                    val = s.partNumberHeight;
                // Returns at the first mismatch without reading the rest; heights 2.5, 2.5, 3.0,
                // 2.5 stop at the third record.
                if (val != s.partNumberHeight)
                    return "Varies";
            }
            // double.ToString formats with the current culture, so a shared height of 2.5 reads
            // 2,5 where the decimal separator is a comma.
            return val.ToString();
        }
        /// <summary>
        /// Returns the enterprise code height as text if all records agree, else Varies; 1.8 and
        /// 1.8 give 1.8, while 1.8 and 2.0 give Varies.
        /// </summary>
        public string getEnterpriseCodesHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.enterpriseCodeHeight;
                if (val != s.enterpriseCodeHeight)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the shared catalog code height as text, or Varies as soon as one record's height
        /// is not exactly equal to the first record's.
        /// </summary>
        public string getCatalogCodesHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.catalogCodeHeight;
                if (val != s.catalogCodeHeight)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the quantity height as one value or Varies. An empty collection returns 0 as
        /// text, the same as records whose quantity heights are all 0.
        /// </summary>
        public string getQuantitiesHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.quantityHeight;
                if (val != s.quantityHeight)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the options height as text when every record matches. The early return means
        /// only the records up to the first difference are read.
        /// </summary>
        public string getOptionsHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.optionsHeight;
                if (val != s.optionsHeight)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the description height shared by every record, else Varies. Unlike the width
        /// factor versions further down, the first record is also compared, with itself.
        /// </summary>
        public string getDescriptionsHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.descriptionHeight;
                if (val != s.descriptionHeight)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the tag1 height as one value or Varies; a single record always yields its own
        /// height as text.
        /// </summary>
        public string getTag1sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.tag1Height;
                if (val != s.tag1Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the tag2 height as text if every record matches the first; 3, 3, 3 gives 3.
        /// </summary>
        public string getTag2sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.tag2Height;
                if (val != s.tag2Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the shared tag3 height or Varies, with exact double equality deciding each
        /// match.
        /// </summary>
        public string getTag3sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.tag3Height;
                if (val != s.tag3Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the tag4 height as one value or Varies. For ordinary numbers this gives a number
        /// exactly when getTag4sHeights returns equal values in slots 0 and 2.
        /// </summary>
        public string getTag4sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.tag4Height;
                if (val != s.tag4Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the tag5 height as text or Varies. Records are read in insertion order, and
        /// reading stops at the first one that differs.
        /// </summary>
        public string getTag5sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.tag5Height;
                if (val != s.tag5Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the iText1 height shared across records as text, else Varies. The values 1.2 and
        /// 1.20 are the same double and therefore match.
        /// </summary>
        public string getIText1sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.iText1Height;
                if (val != s.iText1Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the iText2 height as one value or Varies. The reference stays the first record's
        /// value for the whole pass.
        /// </summary>
        public string getIText2sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.iText2Height;
                if (val != s.iText2Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the iText3 height as text when uniform; with no records the result is 0 as text.
        /// </summary>
        public string getIText3sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.iText3Height;
                if (val != s.iText3Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the iText4 height shared by all records, or Varies from the first record that
        /// differs.
        /// </summary>
        public string getIText4sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.iText4Height;
                if (val != s.iText4Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the iText5 height as one value or Varies; 4, 4, 5 stops at the third record with
        /// Varies.
        /// </summary>
        public string getIText5sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.iText5Height;
                if (val != s.iText5Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the iText6 height as text when every record equals the first, else Varies.
        /// </summary>
        public string getIText6sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.iText6Height;
                if (val != s.iText6Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the conn1 height as text or Varies, using the same exact comparison as the other
        /// height checks.
        /// </summary>
        public string getConn1sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.conn1Height;
                if (val != s.conn1Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the conn2 height shared by the records, or Varies; a single record gives its own
        /// value.
        /// </summary>
        public string getConn2sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.conn2Height;
                if (val != s.conn2Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the conn3 height as one value or Varies, formatted with the current culture when
        /// shared.
        /// </summary>
        public string getConn3sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.conn3Height;
                if (val != s.conn3Height)
                    return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the conn4 height as text or Varies; an empty collection gives 0 as text.
        /// </summary>
        public string getConn4sHeightStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.conn4Height;
                if (val != s.conn4Height)
                    return "Varies";
            }
            return val.ToString();
        }

        /// <summary>
        /// Returns true only when every record has its part number hidden, and returns false at the
        /// first visible one without reading the rest. With no records the loop is skipped and the
        /// answer is true, so an empty collection reports all labels as hidden.
        /// </summary>
        public bool arePartNumbersInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.partNumberInvisible)
                    return false ;
            }
            return true ;
        }
        /// <summary>
        /// Returns true when enterprise codes are hidden on all records. One visible record among
        /// any number of hidden ones makes the result false.
        /// </summary>
        public bool areEnterpriseCodesInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.enterpriseCodeInvisible)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true when the catalog code is hidden on every record; flags true, true, false
        /// give false at the third record.
        /// </summary>
        public bool areCatalogCodesInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.catalogCodeInvisible)
                    return false ;
            }
            return true ;
        }
        /// <summary>
        /// Returns true when the quantity is hidden on all records, and false as soon as one record
        /// shows it; an empty collection gives true.
        /// </summary>
        public bool areQuantitiesInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.quantityInvisible)
                    return false ;
            }
            return true ;
        }
        /// <summary>
        /// Returns true when options are hidden on every record. The check is all-or-nothing, so a
        /// mixed selection reads the same as one where all are visible.
        /// </summary>
        public bool areOptionsInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.optionsInvisible)
                    return false ;
            }
            return true ;
        }
        /// <summary>
        /// Returns true only if the description is hidden on each record, stopping at the first
        /// visible one.
        /// </summary>
        public bool areDescriptionsInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.descriptionInvisible)
                    return false ;
            }
            return true ;
        }
        /// <summary>
        /// Returns true when tag1 is hidden on all records; a single record returns its own flag.
        /// </summary>
        public bool areTag1sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.tag1Invisible)
                    return false ;
            }
            return true ;
        }
        /// <summary>
        /// Returns true when tag2 is hidden everywhere, and false from the first record that shows
        /// it.
        /// </summary>
        public bool areTag2sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.tag2Invisible)
                    return false ;
            }
            return true ;
        }

        /// <summary>
        /// Returns true when tag3 is hidden on every record; with no records the result is true.
        /// </summary>
        public bool areTag3sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.tag3Invisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when all records hide tag4. The records are read in insertion order up
        /// to the first visible one.
        /// </summary>
        public bool areTag4sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.tag4Invisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when tag5 is hidden on all records, else false.
        /// </summary>
        public bool areTag5sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.tag5Invisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when iText1 is hidden on every record; flags false, true give false at the
        /// first record.
        /// </summary>
        public bool areIText1sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.iText1Invisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when iText2 is hidden on all records, and false from the first record that
        /// shows it.
        /// </summary>
        public bool areIText2sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.iText2Invisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when every record hides iText3; an empty collection gives true.
        /// </summary>
        public bool areIText3sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.iText3Invisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when iText4 is hidden on all records, else false.
        /// </summary>
        public bool areIText4sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.iText4Invisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when iText5 is hidden everywhere; a single visible record is enough to give
        /// false.
        /// </summary>
        public bool areIText5sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.iText5Invisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when iText6 is hidden on every record.
        /// </summary>
        public bool areIText6sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.iText6Invisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when conn1 is hidden on all records, and false at the first one that shows
        /// it.
        /// </summary>
        public bool areConn1sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.conn1Invisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when conn2 is hidden on every record; with no records the answer is true.
        /// </summary>
        public bool areConn2sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.conn2Invisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when all records hide conn3.
        /// </summary>
        public bool areConn3sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.conn3Invisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when conn4 is hidden on every record, else false from the first visible
        /// one.
        /// </summary>
        public bool areConn4sInvisible()
        {
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (!s.conn4Invisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the lowest, midpoint and highest part number width factor, using the same
        /// seed-then-compare pass as the height ranges. Factors 0.8, 1.0 and 1.2 give {0.8, 1.0,
        /// 1.2}, and no records give {0, 0, 0}.
        /// </summary>
        public double[] getPartNumbersWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                // Seeding both ends from the first record matters here as well, since width
                // factors near 1 would otherwise never replace the starting 0 in slot 0.
                if (i == 0)
                {
                    m[0] = s.partNumberWidthFactor;
                    m[2] = s.partNumberWidthFactor;
                }
                else
                {
                    if (s.partNumberWidthFactor < m[0])
                        m[0] = s.partNumberWidthFactor;
                    else if (s.partNumberWidthFactor > m[2])
                        m[2] = s.partNumberWidthFactor;
                }
            }
            // Trace for factors 1.0, 0.7, 1.3: the seed sets 1.0 and 1.0, then 0.7 lowers slot 0
            // and 1.3 raises slot 2, and the midpoint is 1.0.
            m[1] = (m[0] + m[2])/2;
            return m;
        }
        /// <summary>
        /// Returns the enterprise code width factor range; one record with factor 0.9 gives {0.9,
        /// 0.9, 0.9}.
        /// </summary>
        public double[] getEnterpriseCodesWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.enterpriseCodeWidthFactor;
                    m[2] = s.enterpriseCodeWidthFactor;
                }
                else
                {
                    if (s.enterpriseCodeWidthFactor < m[0])
                        m[0] = s.enterpriseCodeWidthFactor;
                    else if (s.enterpriseCodeWidthFactor > m[2])
                        m[2] = s.enterpriseCodeWidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the catalog code width factor range as {lowest, midpoint, highest}. The midpoint
        /// uses only the two ends, so 0.5, 0.5, 1.5 gives 1.0.
        /// </summary>
        public double[] getCatalogCodesWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.catalogCodeWidthFactor;
                    m[2] = s.catalogCodeWidthFactor;
                }
                else
                {
                    if (s.catalogCodeWidthFactor < m[0])
                        m[0] = s.catalogCodeWidthFactor;
                    else if (s.catalogCodeWidthFactor > m[2])
                        m[2] = s.catalogCodeWidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the quantity width factor range; an empty collection returns all zeros.
        /// </summary>
        public double[] getQuantitiesWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.quantityWidthFactor;
                    m[2] = s.quantityWidthFactor;
                }
                else
                {
                    if (s.quantityWidthFactor < m[0])
                        m[0] = s.quantityWidthFactor;
                    else if (s.quantityWidthFactor > m[2])
                        m[2] = s.quantityWidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the options width factor range. Repeats of the current extreme fail both strict
        /// comparisons and leave the ends unchanged.
        /// </summary>
        public double[] getOptionsWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.optionsWidthFactor;
                    m[2] = s.optionsWidthFactor;
                }
                else
                {
                    if (s.optionsWidthFactor < m[0])
                        m[0] = s.optionsWidthFactor;
                    else if (s.optionsWidthFactor > m[2])
                        m[2] = s.optionsWidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the description width factor range from a single pass in insertion order.
        /// </summary>
        public double[] getDescriptionsWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.descriptionWidthFactor;
                    m[2] = s.descriptionWidthFactor;
                }
                else
                {
                    if (s.descriptionWidthFactor < m[0])
                        m[0] = s.descriptionWidthFactor;
                    else if (s.descriptionWidthFactor > m[2])
                        m[2] = s.descriptionWidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns tag1 width factors as {min, midpoint, max}; factors 0.75 and 1.25 give {0.75,
        /// 1.0, 1.25}.
        /// </summary>
        public double[] getTag1sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.tag1WidthFactor;
                    m[2] = s.tag1WidthFactor;
                }
                else
                {
                    if (s.tag1WidthFactor < m[0])
                        m[0] = s.tag1WidthFactor;
                    else if (s.tag1WidthFactor > m[2])
                        m[2] = s.tag1WidthFactor;
                }
            }
            m[1] = (m[0] + m[2])/2;
            return m;
        }
        /// <summary>
        /// Returns the tag2 width factor range with the lowest in slot 0 and the highest in slot 2.
        /// </summary>
        public double[] getTag2sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.tag2WidthFactor;
                    m[2] = s.tag2WidthFactor;
                }
                else
                {
                    if (s.tag2WidthFactor < m[0])
                        m[0] = s.tag2WidthFactor;
                    else if (s.tag2WidthFactor > m[2])
                        m[2] = s.tag2WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the tag3 width factor range, built fresh on each call from every record.
        /// </summary>
        public double[] getTag3sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.tag3WidthFactor;
                    m[2] = s.tag3WidthFactor;
                }
                else
                {
                    if (s.tag3WidthFactor < m[0])
                        m[0] = s.tag3WidthFactor;
                    else if (s.tag3WidthFactor > m[2])
                        m[2] = s.tag3WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the tag4 width factor range; when all factors are equal, all three slots hold
        /// that factor.
        /// </summary>
        public double[] getTag4sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.tag4WidthFactor;
                    m[2] = s.tag4WidthFactor;
                }
                else
                {
                    if (s.tag4WidthFactor < m[0])
                        m[0] = s.tag4WidthFactor;
                    else if (s.tag4WidthFactor > m[2])
                        m[2] = s.tag4WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the tag5 width factor range; slot 1 is written only after the loop ends.
        /// </summary>
        public double[] getTag5sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.tag5WidthFactor;
                    m[2] = s.tag5WidthFactor;
                }
                else
                {
                    if (s.tag5WidthFactor < m[0])
                        m[0] = s.tag5WidthFactor;
                    else if (s.tag5WidthFactor > m[2])
                        m[2] = s.tag5WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the iText1 width factor range. For 1.0, 0.6, 1.0 the result is {0.6, 0.8, 1.0}.
        /// </summary>
        public double[] getIText1sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.iText1WidthFactor;
                    m[2] = s.iText1WidthFactor;
                }
                else
                {
                    if (s.iText1WidthFactor < m[0])
                        m[0] = s.iText1WidthFactor;
                    else if (s.iText1WidthFactor > m[2])
                        m[2] = s.iText1WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the iText2 width factor range as a new three-slot array.
        /// </summary>
        public double[] getIText2sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.iText2WidthFactor;
                    m[2] = s.iText2WidthFactor;
                }
                else
                {
                    if (s.iText2WidthFactor < m[0])
                        m[0] = s.iText2WidthFactor;
                    else if (s.iText2WidthFactor > m[2])
                        m[2] = s.iText2WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the iText3 width factor range; no records give {0, 0, 0}.
        /// </summary>
        public double[] getIText3sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.iText3WidthFactor;
                    m[2] = s.iText3WidthFactor;
                }
                else
                {
                    if (s.iText3WidthFactor < m[0])
                        m[0] = s.iText3WidthFactor;
                    else if (s.iText3WidthFactor > m[2])
                        m[2] = s.iText3WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the iText4 width factor range with the same seeding and else-if tests as the
        /// others.
        /// </summary>
        public double[] getIText4sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.iText4WidthFactor;
                    m[2] = s.iText4WidthFactor;
                }
                else
                {
                    if (s.iText4WidthFactor < m[0])
                        m[0] = s.iText4WidthFactor;
                    else if (s.iText4WidthFactor > m[2])
                        m[2] = s.iText4WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the iText5 width factor range; the factors 2.0 and 4.0 give a midpoint of 3.0.
        /// </summary>
        public double[] getIText5sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.iText5WidthFactor;
                    m[2] = s.iText5WidthFactor;
                }
                else
                {
                    if (s.iText5WidthFactor < m[0])
                        m[0] = s.iText5WidthFactor;
                    else if (s.iText5WidthFactor > m[2])
                        m[2] = s.iText5WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the iText6 width factor range from lowest to highest.
        /// </summary>
        public double[] getIText6sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.iText6WidthFactor;
                    m[2] = s.iText6WidthFactor;
                }
                else
                {
                    if (s.iText6WidthFactor < m[0])
                        m[0] = s.iText6WidthFactor;
                    else if (s.iText6WidthFactor > m[2])
                        m[2] = s.iText6WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the conn1 width factor range; a single record gives its own factor in all three
        /// slots.
        /// </summary>
        public double[] getConn1sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.conn1WidthFactor;
                    m[2] = s.conn1WidthFactor;
                }
                else
                {
                    if (s.conn1WidthFactor < m[0])
                        m[0] = s.conn1WidthFactor;
                    else if (s.conn1WidthFactor > m[2])
                        m[2] = s.conn1WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the conn2 width factor range in slots 0 to 2.
        /// </summary>
        public double[] getConn2sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.conn2WidthFactor;
                    m[2] = s.conn2WidthFactor;
                }
                else
                {
                    if (s.conn2WidthFactor < m[0])
                        m[0] = s.conn2WidthFactor;
                    else if (s.conn2WidthFactor > m[2])
                        m[2] = s.conn2WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the conn3 width factor range, with the midpoint taken from the two ends.
        /// </summary>
        public double[] getConn3sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.conn3WidthFactor;
                    m[2] = s.conn3WidthFactor;
                }
                else
                {
                    if (s.conn3WidthFactor < m[0])
                        m[0] = s.conn3WidthFactor;
                    else if (s.conn3WidthFactor > m[2])
                        m[2] = s.conn3WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }
        /// <summary>
        /// Returns the conn4 width factor range, the last of the width factor range queries.
        /// </summary>
        public double[] getConn4sWidthFactors()
        {
            double[] m = new double[3];
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                {
                    m[0] = s.conn4WidthFactor;
                    m[2] = s.conn4WidthFactor;
                }
                else
                {
                    if (s.conn4WidthFactor < m[0])
                        m[0] = s.conn4WidthFactor;
                    else if (s.conn4WidthFactor > m[2])
                        m[2] = s.conn4WidthFactor;
                }
            }
            m[1] = (m[0] + m[2]) / 2;
            return m;
        }

        /// <summary>
        /// Returns the part number width factor as text when all records share it, else Varies.
        /// Here the first record only sets the reference and the else branch compares the rest, so
        /// a record is never compared with itself. Factors 1.0, 1.0, 0.9 return Varies at the third
        /// record, and no records return 0 as text.
        /// </summary>
        public string getPartNumbersWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                // Index 0 takes the reference and skips the comparison; from index 1 on, each
                // factor must equal it exactly.
                if (i == 0)
                    val = s.partNumberWidthFactor;
                else
                    if (val != s.partNumberWidthFactor)
                        return "Varies";
            }
            // The shared factor is formatted with the current culture, so 0.8 can read 0,8 where
            // the decimal separator is a comma.
            return val.ToString();
        }
        /// <summary>
        /// Returns the enterprise code width factor as text when uniform, else Varies at the first
        /// record that differs.
        /// </summary>
        public string getEnterpriseCodesWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.enterpriseCodeWidthFactor;
                else
                    if (val != s.enterpriseCodeWidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the catalog code width factor shared by all records, or Varies; one record gives
        /// its own factor.
        /// </summary>
        public string getCatalogCodesWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.catalogCodeWidthFactor;
                else
                    if (val != s.catalogCodeWidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the quantity width factor as one value or Varies; an empty collection gives 0 as
        /// text.
        /// </summary>
        public string getQuantitiesWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.quantityWidthFactor;
                else
                    if (val != s.quantityWidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the options width factor as text if every record matches the first exactly.
        /// </summary>
        public string getOptionsWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.optionsWidthFactor;
                else
                    if (val != s.optionsWidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the description width factor shared across records, or Varies; 1, 1, 1 gives 1.
        /// </summary>
        public string getDescriptionsWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.descriptionWidthFactor;
                else
                    if (val != s.descriptionWidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the tag1 width factor as text or Varies, reading only up to the first
        /// difference.
        /// </summary>
        public string getTag1sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.tag1WidthFactor;
                else
                    if (val != s.tag1WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the tag2 width factor as one value or Varies.
        /// </summary>
        public string getTag2sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.tag2WidthFactor;
                else
                    if (val != s.tag2WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the tag3 width factor shared by all records, else Varies.
        /// </summary>
        public string getTag3sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.tag3WidthFactor;
                else
                    if (val != s.tag3WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the tag4 width factor as text when uniform. This agrees with
        /// getTag4sWidthFactors having equal slots 0 and 2.
        /// </summary>
        public string getTag4sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.tag4WidthFactor;
                else
                    if (val != s.tag4WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the tag5 width factor as one value or Varies.
        /// </summary>
        public string getTag5sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.tag5WidthFactor;
                else
                    if (val != s.tag5WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the iText1 width factor as text if all records match, else Varies.
        /// </summary>
        public string getIText1sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.iText1WidthFactor;
                else
                    if (val != s.iText1WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the iText2 width factor shared by every record, or Varies.
        /// </summary>
        public string getIText2sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.iText2WidthFactor;
                else
                    if (val != s.iText2WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the iText3 width factor as one value or Varies; no records give 0 as text.
        /// </summary>
        public string getIText3sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.iText3WidthFactor;
                else
                    if (val != s.iText3WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the iText4 width factor as text when uniform.
        /// </summary>
        public string getIText4sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.iText4WidthFactor;
                else
                    if (val != s.iText4WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the iText5 width factor shared by all records, else Varies.
        /// </summary>
        public string getIText5sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.iText5WidthFactor;
                else
                    if (val != s.iText5WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the iText6 width factor as one value or Varies.
        /// </summary>
        public string getIText6sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.iText6WidthFactor;
                else
                    if (val != s.iText6WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the conn1 width factor as text or Varies.
        /// </summary>
        public string getConn1sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.conn1WidthFactor;
                else
                    if (val != s.conn1WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the conn2 width factor shared across the records, or Varies.
        /// </summary>
        public string getConn2sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.conn2WidthFactor;
                else
                    if (val != s.conn2WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the conn3 width factor as one value or Varies.
        /// </summary>
        public string getConn3sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.conn3WidthFactor;
                else
                    if (val != s.conn3WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }
        /// <summary>
        /// Returns the conn4 width factor as text when every record matches the first.
        /// </summary>
        public string getConn4sWidthFactorStringValue()
        {
            double val = 0.0;
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (i == 0)
                    val = s.conn4WidthFactor;
                else
                    if (val != s.conn4WidthFactor)
                        return "Varies";
            }
            return val.ToString();
        }

        /// <summary>
        /// Returns the part number text shared by the records, or Varies. The reference comes not
        /// from index 0 but from the first record whose part number is non-empty: records with
        /// empty text before it are passed over, so empty, A, A gives A. Once a reference is set,
        /// any different text, empty included, gives Varies, so A followed by empty gives Varies.
        /// No records, or only empty part numbers, return the empty string.
        /// </summary>
        public string partNumbersValues()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                // An empty val means no reference has been taken yet, so this branch can run on
                // any record up to the first one with text, not only on index 0. A null part
                // number is not equal to the empty string, so it becomes the reference like any
                // other value.
                if (val == "")
                    val = s.partNumber;
                else
                    if (val != s.partNumber)
                        return "Varies";
            }
            // Returns the reference itself, which is the empty string when no record had text.
            return val;
        }
        /// <summary>
        /// Returns the shared enterprise code text, or Varies. The string comparison is ordinal and
        /// case-sensitive, so ABC and abc count as different.
        /// </summary>
        public string enterpriseCodeValues()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.enterpriseCode;
                else
                    if (val != s.enterpriseCode)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the catalog code shared by the records, or Varies. Leading records with empty
        /// text are skipped before the reference is set.
        /// </summary>
        public string catalogCodeValues()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.catalogCode;
                else
                    if (val != s.catalogCode)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the quantity text shared by all records. Quantities here are compared as
        /// strings, so 2 and 2.0 count as different and give Varies.
        /// </summary>
        public string quantityValues()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.quantity;
                else
                    if (val != s.quantity)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the options text shared by the records, or Varies at the first record that
        /// differs from the first non-empty one.
        /// </summary>
        public string optionsValues()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.options;
                else
                    if (val != s.options)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the shared description text, or Varies. Trailing spaces count, so two
        /// descriptions that differ only by a space give Varies.
        /// </summary>
        public string descriptionValues()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.description;
                else
                    if (val != s.description)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the tag1 text shared by the records. Empty, empty, X gives X, and X, empty gives
        /// Varies.
        /// </summary>
        public string tag1Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.tag1;
                else
                    if (val != s.tag1)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the tag2 text common to all records, or Varies; an empty collection returns the
        /// empty string.
        /// </summary>
        public string tag2Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.tag2;
                else
                    if (val != s.tag2)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the tag3 text shared by the records, taking the first non-empty value as the
        /// reference.
        /// </summary>
        public string tag3Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.tag3;
                else
                    if (val != s.tag3)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the tag4 text shared by the records, or Varies from the first record that
        /// differs.
        /// </summary>
        public string tag4Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.tag4;
                else
                    if (val != s.tag4)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the tag5 text common to all records, else Varies.
        /// </summary>
        public string tag5Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.tag5;
                else
                    if (val != s.tag5)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the iText1 text shared by the records, or Varies. Text is compared by content,
        /// not by reference.
        /// </summary>
        public string iText1Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.iText1;
                else
                    if (val != s.iText1)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the iText2 text common to all records; all-empty records give the empty string.
        /// </summary>
        public string iText2Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.iText2;
                else
                    if (val != s.iText2)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the iText3 text shared by the records, or Varies.
        /// </summary>
        public string iText3Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.iText3;
                else
                    if (val != s.iText3)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the iText4 text common to all records, stopping at the first difference.
        /// </summary>
        public string iText4Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.iText4;
                else
                    if (val != s.iText4)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the iText5 text shared by the records, or Varies.
        /// </summary>
        public string iText5Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.iText5;
                else
                    if (val != s.iText5)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the iText6 text common to all records, else Varies.
        /// </summary>
        public string iText6Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.iText6;
                else
                    if (val != s.iText6)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the conn1 text shared by the records, or Varies; a single record gives its own
        /// text.
        /// </summary>
        public string conn1Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.conn1;
                else
                    if (val != s.conn1)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the conn2 text common to all records, with the first non-empty value as the
        /// reference.
        /// </summary>
        public string conn2Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.conn2;
                else
                    if (val != s.conn2)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the conn3 text shared by the records, or Varies.
        /// </summary>
        public string conn3Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.conn3;
                else
                    if (val != s.conn3)
                        return "Varies";
            }
            return val;
        }
        /// <summary>
        /// Returns the conn4 text common to all records. Like the other text checks, it returns the
        /// empty string when the collection has no records.
        /// </summary>
        public string conn4Values()
        {
            string val = "";
            for (int i = 0; i < List.Count; i++)
            {
                psSymbolHIW s = (psSymbolHIW)List[i];
                if (val == "")
                    val = s.conn4;
                else
                    if (val != s.conn4)
                        return "Varies";
            }
            return val;
        }

    }
}
