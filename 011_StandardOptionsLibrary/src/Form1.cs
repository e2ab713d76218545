/*
 * Maintains a table of standard options, in which each row pairs an option code and description
 * with a part-number pattern, manufacturer and catalog codes and five tags. Callers can look
 * options up and add them, and users can edit the table in two C1FlexGrid views. The form keeps
 * one DataTable in globalstandardOptionDataTable: LoadData replaces it from an XML file and
 * rebinds both grids to it, and SaveData writes whatever the part grid is bound to back to a file.
 * The file path lives in Settings.Default.LastUsedStandardOptionTable, so the add methods and
 * several lookups reload that file first, then match or append rows, then save. The part grid
 * groups rows into tree nodes per part number, while the options grid shows the same rows with the
 * option columns first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using C1.Win.FlexGrid;
using StandardOptionsLibrary.Properties;
using System.Reflection;
using C1.Win.Themes;
using Mitavan.Lib.UI;


namespace StandardOptionsLibrary
{
    /// <summary>
    /// Table state lives in instance fields and in Settings.Default, so every instance shares the
    /// remembered file path and folder but holds its own DataTable.
    /// </summary>
    public class Form1 : DefaultForm
    {        
        /// <summary>
        /// The one table both grids show. LoadData and GenerateDataTableFormat replace it with a
        /// new instance and rebind the grids. The lookups that take a table store the caller's
        /// table here without rebinding, so SaveData, which reads the part grid's DataSource, can
        /// then write a different table from the one this field holds.
        /// </summary>
        DataTable globalstandardOptionDataTable = null;

        /// <summary>
        /// Row height in pixels at 96 DPI. The designer sets it as the starting height, and
        /// ApplyDpiGridSizing scales it but never goes below it.
        /// </summary>
        private const int BaseGridRowHeight96Dpi = 19;

        /// <summary>
        /// Folder relative to the user's documents folder. Its leading backslash lets
        /// GetApplicationFolder append it straight to the documents path. Because it is static, a
        /// change through StandardOptionFileLocation affects every instance.
        /// </summary>
        static string ApplicationFolder = @"\ProjectSpec\Standard Options";
        /// <summary>
        /// File name that GetApplicationFolder combines with the folder when the remembered table
        /// path is empty.
        /// </summary>
        static string defaultStdOptTable = "StandardOptions.sotx";
        /// <summary>
        /// Table name set before writing. LoadData creates its table under this same name before
        /// ReadXml, and DataTable.ReadXml needs the file's table name to match, so files keep this
        /// name to stay loadable.
        /// </summary>
        static string stdoptionTableName = "StandardOptions";
        /// <summary>
        /// Extension forced on every Save As name and matched case-insensitively when a file is
        /// opened.
        /// </summary>
        static string stdtableExtension = ".sotx";
        /// <summary>
        /// Sentinel part number for rows that apply regardless of part. The add methods without a
        /// part argument store it, and the lookups treat a row carrying it as a match of last
        /// resort rather than as a part prefix.
        /// </summary>
        public static string generalApplication = "GENERAL-APPLICATION";

        /// <summary>
        /// Column names used for the schema, for every DataTable.Select filter and for grid column
        /// lookups. A file read by LoadData must contain columns with these names, or the caption
        /// assignments there hit a null column and throw.
        /// </summary>
        static string partColName = "PART_NUM";
        static string entColName = "ENT_CODE";
        static string catColName = "CAT_CODE";
        static string tag1ColName = "TAG1";
        static string tag2ColName = "TAG2";
        static string tag3ColName = "TAG3";
        static string tag4ColName = "TAG4";
        static string tag5ColName = "TAG5";
        /// <summary>
        /// The option code and description columns together identify an option in the lookups,
        /// which select rows on both values before testing any other field.
        /// </summary>
        static string optCodeColName = "OPTION_CODE";
        static string optDescColName = "OPTION_DESC";
        /// <summary>
        /// Hidden int column. Every row added here gets 0 in it, and ApplyTreeFilter counts it per
        /// part number to label each tree node with how many options that part has.
        /// </summary>
        static string optionCountCol = "OPT_COUNT_COL";

        /// <summary>
        /// Static, so it changes the folder for every instance. GetApplicationFolder appends it to
        /// the documents folder whenever no valid configured location is stored.
        /// </summary>
        public static string StandardOptionFileLocation
        {
            get { return ApplicationFolder; }
            set { ApplicationFolder = value; }
        }

        public class ReportStatus
        {
            private int returnCode;
            public int Code
            {
                get { return returnCode; }
                set { returnCode = value; }
            }
            private string message;
            public string Message
            {
                get { return message; }
                set { message = value; }
            }
        }

        bool m_formloaded;
        /// <summary>
        /// Order matters. InitializeComponent creates the grids that GenerateDataTableFormat binds.
        /// The remembered path is filled in here so Form1_Load has a name to load even on first
        /// run, unless GetApplicationFolder fails and returns "".
        /// </summary>
        public Form1()        
        {
            m_formloaded = false;
            InitializeComponent();
            // Generate template table for the standard options
            GenerateDataTableFormat();

            // Adding automatic opening of last used standard option table                
            string stdOptFileName = Settings.Default.LastUsedStandardOptionTable;
            // An empty setting means no table is remembered, for example after Unload. The default
            // file path is then stored and saved so later calls find it.
            if(stdOptFileName == "")
            {
                stdOptFileName = GetApplicationFolder(defaultStdOptTable);
                Settings.Default.LastUsedStandardOptionTable = stdOptFileName;
                Settings.Default.Save();
            }
            
            // Pressing F1 on the form opens the help topic through generic_HelpRequested.
            this.HelpRequested += new HelpEventHandler(generic_HelpRequested);
            // The DpiChanged hook is attached only on runtimes that have Control.DeviceDpi, as
            // reported by the static check below.
            if (HasDeviceDpi)
                HookDpiChanged();
        }

        // Form.DpiChanged and Control.DeviceDpi came with .NET 4.7; Mono's WinForms has neither, so they are reached only where they exist.
        static readonly bool HasDeviceDpi = typeof(Control).GetProperty("DeviceDpi") != null;

        /// <summary>
        /// NoInlining keeps the DpiChanged reference in its own method, so the JIT resolves that
        /// member only when this method runs. The HasDeviceDpi guard lets it run only where the
        /// member exists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void HookDpiChanged()
        {
            this.DpiChanged += Form1_DpiChanged;
        }

        /// <summary>
        /// Kept out of line for the same reason as HookDpiChanged: DeviceDpi is resolved only when
        /// this method is called.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetDeviceDpi()
        {
            return DeviceDpi;
        }

        /// <summary>
        /// Re-applies the grid row heights when the form moves to a monitor with a different DPI.
        /// </summary>
        private void Form1_DpiChanged(object sender, DpiChangedEventArgs e)
        {
            ApplyDpiGridSizing();
        }

        /// <summary>
        /// Scales the base row height by DPI / 96 with Math.Round, which rounds halves to even, and
        /// never drops below the base. 120 DPI gives 23.75, so 24; 144 DPI gives 28.5, so 28; 72
        /// DPI gives 14.25, which is raised back to 19.
        /// </summary>
        private void ApplyDpiGridSizing()
        {
            int dpi = HasDeviceDpi ? GetDeviceDpi() : 96;
            // A zero or negative reported DPI falls back to 96, which keeps the scale factor at 1.
            if (dpi <= 0)
            {
                dpi = 96;
            }
            int rowHeight = (int)Math.Max(BaseGridRowHeight96Dpi,
                (Math.Round(BaseGridRowHeight96Dpi * (double)dpi / 96)));
            // Both grids get the same default row height so the two tabs match.
            c1FlexGridPartView.Rows.DefaultSize = rowHeight;
            c1FlexGridOptionsView.Rows.DefaultSize = rowHeight;
        }
        

        /// <summary>
        /// Builds the empty eleven-column schema and binds both grids to it. The column order is a
        /// contract: every Rows.Add call in this form passes its values by position in this order,
        /// ending with the option count.
        /// </summary>
        private void GenerateDataTableFormat()
        {
            
            // A new table replaces any earlier one, so rows held only in the previous instance are
            // dropped.
            globalstandardOptionDataTable = new DataTable();                
            globalstandardOptionDataTable.TableName = stdoptionTableName;
            DataColumn workColumn;      
            workColumn = globalstandardOptionDataTable.Columns.Add(partColName, typeof(string));
            workColumn.Caption = "Part Number";
            workColumn = globalstandardOptionDataTable.Columns.Add(entColName, typeof(string));
            workColumn.Caption = "Manufacturer Code";
            workColumn = globalstandardOptionDataTable.Columns.Add(catColName, typeof(string));
            workColumn.Caption = "Catalog Code";
            workColumn = globalstandardOptionDataTable.Columns.Add(tag1ColName, typeof(string));
            workColumn.Caption = "Tag1";
            workColumn = globalstandardOptionDataTable.Columns.Add(tag2ColName, typeof(string));
            workColumn.Caption = "Tag2";
            workColumn = globalstandardOptionDataTable.Columns.Add(tag3ColName, typeof(string));
            workColumn.Caption = "Tag3";
            workColumn = globalstandardOptionDataTable.Columns.Add(tag4ColName, typeof(string));
            workColumn.Caption = "Tag4";
            workColumn = globalstandardOptionDataTable.Columns.Add(tag5ColName, typeof(string));
            workColumn.Caption = "Tag5";
            workColumn = globalstandardOptionDataTable.Columns.Add(optCodeColName, typeof(string));
            workColumn.Caption = "Option Code";
            workColumn = globalstandardOptionDataTable.Columns.Add(optDescColName, typeof(string));
            workColumn.Caption = "Option Description";
            // The only non-string column. Added rows put 0 here so the subtotal count in
            // ApplyTreeFilter has a value in each row.
            workColumn = globalstandardOptionDataTable.Columns.Add(optionCountCol, typeof(int));
            workColumn.Caption = "Option Count for Part#";
            // Binding comes before the Cols lookup because the grid creates its named columns from
            // the data source.
            c1FlexGridPartView.DataSource = globalstandardOptionDataTable;
            c1FlexGridPartView.Cols[optionCountCol].Visible = false;

            // Both grids share one DataTable instance, so a row added or removed through either
            // one is reflected in both.
            c1FlexGridOptionsView.DataSource = globalstandardOptionDataTable;
            AdjustOptionsGridViewLayout();
        }

        /// <summary>
        /// Reviews the gridlayout for the Options View tab
        /// </summary>
        private void AdjustOptionsGridViewLayout()
        {
            // Column 0 is the grid's fixed header column, so Move(1) places option code first
            // among the data columns. Each Move shifts the others, and running them in this order
            // gives code, description, part, manufacturer, catalog, then tags 1 to 5.
            c1FlexGridOptionsView.Cols[optionCountCol].Visible = false;
            c1FlexGridOptionsView.Cols[optCodeColName].Move(1);
            c1FlexGridOptionsView.Cols[optDescColName].Move(2);
            c1FlexGridOptionsView.Cols[partColName].Move(3);
            c1FlexGridOptionsView.Cols[entColName].Move(4);
            c1FlexGridOptionsView.Cols[catColName].Move(5);
            c1FlexGridOptionsView.Cols[tag1ColName].Move(6);
            c1FlexGridOptionsView.Cols[tag2ColName].Move(7);
            c1FlexGridOptionsView.Cols[tag3ColName].Move(8);
            c1FlexGridOptionsView.Cols[tag4ColName].Move(9);
            c1FlexGridOptionsView.Cols[tag5ColName].Move(10);

            // After the general sizing, column 2, which holds the description after the moves, is
            // sized again with 40 pixels of extra space.
            c1FlexGridOptionsView.AutoSizeCols();
            c1FlexGridOptionsView.AutoSizeCol(2, 40);
        }

        /// <summary>
        /// Allows you to apply theme on the form
        /// </summary>
        /// <param name="in_fileName"></param>
        public void SetTheme(string in_fileName)
        {
            // If the theme file is missing, the current theme stays unchanged and no error is
            // raised. Load, register and apply failures are rethrown to the caller.
            try
            {                
                if (File.Exists(in_fileName))
                {
                    C1.Win.Themes.C1ThemeController theme = new C1.Win.Themes.C1ThemeController();
                    C1.Win.Themes.C1Theme customtheme = new C1.Win.Themes.C1Theme();
                    // The theme is loaded first to get its Name, which decides whether it is
                    // already registered.
                    customtheme.Load(in_fileName);                   
                    // Registering only when the name is unknown lets SetTheme be called again with
                    // the same file.
                    if (!(C1.Win.Themes.C1ThemeController.IsThemeRegistered(customtheme.Name)))
                    {
                        C1.Win.Themes.C1ThemeController.RegisterTheme(in_fileName);
                    }
                    // ApplicationTheme is static, so this changes the theme of the whole
                    // application, not just this form.
                    C1.Win.Themes.C1ThemeController.ApplicationTheme = customtheme.Name;
                    // The two grids are then set to the "(default)" theme name through a local
                    // controller, as the designer also does with c1ThemeController1.
                    theme.SetTheme(this.c1FlexGridPartView, "(default)");
                    theme.SetTheme(this.c1FlexGridOptionsView, "(default)");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted DataTable.Select literal:
        /// it's becomes it''s. A null input throws NullReferenceException.
        /// </summary>
        private string ReplaceSingleQuotes(string inputString)
        {
            string outString = "";
            outString = inputString.Replace("'", "''");            
            return outString;
        }

        /*
       * 
       *          PUBLIC FUNCTIONS
       *          
       *          
       */

        public  StandardOptionsTable LookupTag(string in_Tag, List<StandardOptionsTable> inOptions)
        {
            StandardOptionsTable returnOption = null;     
            try
            {
                // Matches in_Tag against PartNumber by exact equality and returns the first match,
                // or null when none matches. A null list throws, and the exception is rethrown.
                returnOption = inOptions.FirstOrDefault(x => x.PartNumber == in_Tag);                
                return returnOption;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public List<StandardOptionsTable> LookupByCriteria(string in_criteria, List<StandardOptionsTable> inOptions, SearchCriteria searchFields)
        {
            List<StandardOptionsTable> returnOption = null;
            try
            {
                // Each case filters the in-memory list on one field with exact string equality,
                // except part number, which may use '*'. A SearchCriteria value without a case
                // here leaves the result null rather than an empty list.
                switch (searchFields)
                {
                    case SearchCriteria.PART_NUM:
                        {
                            // Any '*' turns the search into a substring match after every asterisk
                            // is removed: "AB*" and "*AB" both become "AB" and match "XAB1". An
                            // entry with a null PartNumber makes Contains throw, and the exception
                            // is rethrown.
                            if (in_criteria.Contains('*'))
                            {
                                var searchString = in_criteria;
                                searchString = searchString.Replace("*", "");

                                returnOption = inOptions.FindAll(x => x.PartNumber.Contains(searchString));
                            }
                            else
                            {
                                returnOption = inOptions.FindAll(x => x.PartNumber == in_criteria);
                            }
                        }
                        break;
                    case SearchCriteria.ENT_CODE:
                        {
                            returnOption = inOptions.FindAll(x => x.EnterpriseCode == in_criteria);                            
                        }
                        break;
                    case SearchCriteria.CAT_CODE:
                        {
                            returnOption = inOptions.FindAll(x => x.CatalogCode == in_criteria);
                        }
                        break;
                    case SearchCriteria.TAG1:
                        {
                            returnOption = inOptions.FindAll(x => x.Tag1 == in_criteria);
                        }
                        break;
                    case SearchCriteria.TAG2:
                        {
                            returnOption = inOptions.FindAll(x => x.Tag2 == in_criteria);
                        }
                        break;
                    case SearchCriteria.TAG3:
                        {
                            returnOption = inOptions.FindAll(x => x.Tag3 == in_criteria);
                        }
                        break;
                    case SearchCriteria.TAG4:
                        {
                            returnOption = inOptions.FindAll(x => x.Tag4 == in_criteria);
                        }
                        break;
                    case SearchCriteria.TAG5:
                        {
                            returnOption = inOptions.FindAll(x => x.Tag5 == in_criteria);
                        }
                        break;
                    case SearchCriteria.OPTION_CODE:
                        {
                            returnOption = inOptions.FindAll(x => x.OptionCode == in_criteria);
                        }
                        break;
                }
                return returnOption;
            }
            catch (Exception ex)
            {                
                throw ex;
            }
        }

        public StandardOptionsTable LookupPartNumber(string in_PartNumber, List<StandardOptionsTable> inOptions)
        {
            StandardOptionsTable returnOption = null;            
            try
            {
                // Same match as LookupTag: the first entry whose PartNumber equals the argument
                // exactly, or null.
                returnOption = inOptions.FirstOrDefault(x => x.PartNumber == in_PartNumber);
                return returnOption;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the code and description of every row whose PART_NUM equals the argument
        /// exactly, with no pattern handling.
        /// </summary>
        public List<StandardOptionSet> GetOptionsByPart(string in_criteria, DataTable inOptionTable)
        {
            List<StandardOptionSet> returnValue = null;            
            try
            {
                returnValue = new List<StandardOptionSet>();
                string filterExpression = string.Format(partColName + " = '{0}' ", in_criteria);                
                DataRow[] foundRows = inOptionTable.Select(filterExpression);
                for (int rowCount = 0; rowCount < foundRows.Length; rowCount++)
                {
                    StandardOptionSet workOption = new StandardOptionSet();                    
                    // These casts throw on a DBNull cell. The catch then returns the entries
                    // converted so far, so a caller can receive a partial list with no error.
                    workOption.Code = (string)foundRows[rowCount][optCodeColName];
                    workOption.Description = (string)foundRows[rowCount][optDescColName];
                    returnValue.Add(workOption);
                }
                return returnValue;
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }

        /// <summary>
        /// Static check for an exact Code match. A null list throws inside the try, and the method
        /// then returns false.
        /// </summary>
        public static bool isOptionInList(string in_OptionCode, List<StandardOptionSet> in_optionSet)
        {
            bool isInList = false;
            StandardOptionSet result;            

            try
            {
                result = null;
                result = in_optionSet.FirstOrDefault(item => item.Code == in_OptionCode);
                if (result != null) isInList = true;
                
                return isInList;
            }
            catch (Exception ex)
            {
                return isInList;
            }
        }

        /// <summary>
        /// Reports whether any row matches a single field: true when the filter selects at least
        /// one row. PART_NUM with '*' becomes a LIKE filter; every other field uses equality.
        /// </summary>
        public bool LookupByCriteria(string in_criteria, SearchCriteria searchFields, DataTable inOptionTable)
        {
            bool isFound = false;
            List<StandardOptionSet> workOptions = null;
            workOptions = new List<StandardOptionSet>();
            try
            {
                workOptions = new List<StandardOptionSet>();
                string filterExpression = "";
                DataRow[] foundRows =null;
                switch (searchFields)
                {
                    case SearchCriteria.PART_NUM:
                        {
                            if (in_criteria.Contains('*'))
                            {
                                string searchString = in_criteria;
                                // '*' becomes the LIKE wildcard '%', so "AB*" gives PART_NUM LIKE
                                // 'AB%'. DataTable expressions accept wildcards only at the start
                                // or end of a pattern, so "A*B" makes Select throw and the method
                                // returns false.
                                searchString = searchString.Replace( '*','%') ;
                                filterExpression = string.Format(partColName + " LIKE '{0}' ", searchString);
                            }
                            else
                            {
                                filterExpression = string.Format(partColName + " = '{0}' ", in_criteria);
                            }
                            foundRows = inOptionTable.Select(filterExpression);
                            if (foundRows.Length != 0)
                            {
                                isFound = true;                                
                            }                            
                        }
                        break;
                    case SearchCriteria.CAT_CODE:
                        {
                            filterExpression = string.Format(catColName + " = '{0}' ", in_criteria);
                            foundRows = inOptionTable.Select(filterExpression);
                            if (foundRows.Length != 0)
                            {
                                isFound = true;
                            }
                        }
                        break;
                    case SearchCriteria.ENT_CODE:
                        {
                            filterExpression = string.Format(entColName + " = '{0}' ", in_criteria);
                            foundRows = inOptionTable.Select(filterExpression);
                            if (foundRows.Length != 0)
                            {
                                isFound = true;
                            }
                        }
                        break;
                    case SearchCriteria.TAG1:
                        {
                            filterExpression = string.Format(tag1ColName + " = '{0}' ", in_criteria);
                            foundRows = inOptionTable.Select(filterExpression);
                            if (foundRows.Length != 0)
                            {
                                isFound = true;
                            }
                        }
                        break;
                    case SearchCriteria.TAG2:
                        {
                            filterExpression = string.Format(tag2ColName + " = '{0}' ", in_criteria);
                            foundRows = inOptionTable.Select(filterExpression);
                            if (foundRows.Length != 0)
                            {
                                isFound = true;
                            }
                        }
                        break;
                    case SearchCriteria.TAG3:
                        {
                            filterExpression = string.Format(tag3ColName + " = '{0}' ", in_criteria);
                            foundRows = inOptionTable.Select(filterExpression);
                            if (foundRows.Length != 0)
                            {
                                isFound = true;
                            }
                        }
                        break;
                    case SearchCriteria.TAG4:
                        {
                            filterExpression = string.Format(tag4ColName + " = '{0}' ", in_criteria);
                            foundRows = inOptionTable.Select(filterExpression);
                            if (foundRows.Length != 0)
                            {
                                isFound = true;
                            }
                        }
                        break;
                    case SearchCriteria.TAG5:
                        {
                            filterExpression = string.Format(tag5ColName + " = '{0}' ", in_criteria);
                            foundRows = inOptionTable.Select(filterExpression);
                            if (foundRows.Length != 0)
                            {
                                isFound = true;
                            }
                        }
                        break;
                    case SearchCriteria.OPTION_CODE:
                        {
                            filterExpression = string.Format(optCodeColName + " = '{0}' ", in_criteria);
                            foundRows = inOptionTable.Select(filterExpression);
                            if (foundRows.Length != 0)
                            {
                                isFound = true;
                            }
                        }
                        break;
                }
                // A SearchCriteria with no case leaves foundRows null, so this loop throws and the
                // catch returns false. A DBNull code or description also throws here, but isFound
                // is already set by then, so that answer stands.
                for (int rowCount = 0; rowCount < foundRows.Length; rowCount++)
                {
                    StandardOptionSet workOption = new StandardOptionSet();
                    workOption.Code = (string)foundRows[rowCount][optCodeColName];
                    workOption.Description = (string)foundRows[rowCount][optDescColName];
                    workOptions.Add(workOption);
                }
                return isFound;
            }
            catch (Exception ex)
            {                
                return isFound;
            }
        }

        /// <summary>
        /// Answers whether the table already covers a candidate option. Only rows with the same
        /// option code and description are considered, and one of those rows must match the
        /// candidate by part pattern, manufacturer, catalog, a tag or the general-application
        /// sentinel.
        /// </summary>
        public bool LookupByCriteria(StandardOptionsTable in_criteria, DataTable in_StdOptionDataTable = null, string in_OptionCode = "")
        {
            bool isFound = false;
            List<StandardOptionSet> workOptions = null;
            workOptions = new List<StandardOptionSet>();            
            bool bMatchPartNumberAndOptionDescAndOptionCode = false;
            bool bMatchEntCode = false;
            bool bMatchCatCode = false;
            bool bMatchTag1 = false;
            bool bMatchTag2 = false;
            bool bMatchTag3 = false;
            bool bMatchTag4 = false;
            bool bMatchTag5 = false;
            bool bMatchGeneralApplicationAndOption = false;

            try
            {                
                string tableFileName = GetCurrentStandardOptionTableName ();

                // Without a table argument, the current file is reloaded, which rebinds the grids
                // and discards unsaved edits. A table argument is stored in the shared field
                // instead, and the grids are not rebound.
                if (in_StdOptionDataTable == null)
                {                    
                    LoadData(tableFileName);
                }
                else
                {
                    globalstandardOptionDataTable = in_StdOptionDataTable;
                }
                string filterExpression = "";
                DataRow[] foundRows = null;
                // Code and description must both match exactly. Only the description is
                // quote-escaped.
                filterExpression = string.Format(optCodeColName + "='{0}' AND " +
                                                 optDescColName + "='{1}' ", in_criteria.OptionCode, ReplaceSingleQuotes(in_criteria.OptionDescription));
                foundRows = globalstandardOptionDataTable.Select(filterExpression);
                // If no row has this code and description, no rule covers the option.
                if (foundRows.Length == 0)
                    return isFound;


                string dataString = "";
                for (int rowCount = 0; rowCount < foundRows.Length; rowCount++)
                {
                    dataString = "";                                      
                    // PART_NUM cells hold patterns. With no '*', the cell is a prefix, so "AB"
                    // matches part "AB123"; a cell equal to the sentinel matches any part. A
                    // DBNull cell throws on this cast, which ends the method with the current
                    // isFound.
                    dataString = (string)foundRows[rowCount][partColName];
                    if (dataString != string.Empty)
                    {
                        if (dataString.Contains('*'))
                        {
                            // Only the first '*' is examined. With a trailing star, the
                            // candidate's first index characters are taken and the cell must start
                            // with them: cell "AB*" and part "ABX9" give "AB", a match. A part
                            // shorter than index makes Substring throw, which ends the lookup.
                            int index = dataString.IndexOf('*');
                            if (index == dataString.Length - 1)
                            {
                                string newPattern = in_criteria.PartNumber.Substring(0, index);                                
                                isFound = dataString.StartsWith(newPattern);
                                if (isFound)
                                    bMatchPartNumberAndOptionDescAndOptionCode = isFound;                              
                            }
                            // A leading star matches on the suffix, so cell "*99" matches part
                            // "AB99". A cell of "*" alone passes both this test and the trailing
                            // one, because an empty prefix and an empty suffix match any part.
                            if (index == 0)
                            {
                                string endingPattern = dataString.Substring(1, dataString.Length - 1);
                                isFound = in_criteria.PartNumber.EndsWith(endingPattern);
                                if (isFound)
                                    bMatchPartNumberAndOptionDescAndOptionCode = isFound;
                                
                            }
                            // A star inside the cell needs both ends to match: cell "AB*9" and
                            // part "AB129" start with "AB" and end with "9".
                            if (index > 0 && index < dataString.Length - 1)
                            {                                
                                string newPattern = dataString.Substring(0, index);
                                string endingPattern = dataString.Substring(index + 1, dataString.Length - index - 1);
                                isFound = in_criteria.PartNumber.StartsWith(newPattern) &&
                                                   in_criteria.PartNumber.EndsWith(endingPattern);
                                if (isFound)
                                    bMatchPartNumberAndOptionDescAndOptionCode = isFound;
                            }
                                                        
                        }
                        else
                        {
                            if (dataString != generalApplication)
                            {
                                isFound = in_criteria.PartNumber.StartsWith(dataString);
                                if (isFound)
                                    bMatchPartNumberAndOptionDescAndOptionCode = isFound;
                            }
                            else if (dataString == generalApplication)
                            {
                                isFound = dataString == generalApplication;
                                if (isFound)
                                    bMatchPartNumberAndOptionDescAndOptionCode = isFound;
                            }
                                
                        }
                    }
                    // The other fields count only when the cell is non-empty and equal to the
                    // candidate's value, so a blank cell never acts as a wildcard here.
                    dataString = (string)foundRows[rowCount][catColName];
                    if (dataString != string.Empty)
                    {
                        if (dataString == in_criteria.CatalogCode)
                        {
                            bMatchCatCode = true;
                        }
                    }
                    dataString = "";
                    dataString = (string)foundRows[rowCount][entColName];
                    if (dataString != string.Empty)
                    {                        
                        if (dataString == in_criteria.EnterpriseCode)
                        {
                            bMatchEntCode = true;
                        }
                    }                    
                    dataString = "";
                    dataString = (string)foundRows[rowCount][tag1ColName];
                    if (dataString != string.Empty)
                    {
                        if (dataString == in_criteria.Tag1)
                        {
                            bMatchTag1 = true;
                        }
                    }
                    dataString = "";
                    dataString = (string)foundRows[rowCount][tag2ColName];
                    if (dataString != string.Empty)
                    {
                        if (dataString == in_criteria.Tag2)
                        {
                            bMatchTag2 = true;
                        }
                    }
                    dataString = "";
                    dataString = (string)foundRows[rowCount][tag3ColName];
                    if (dataString != string.Empty)
                    {
                        if (dataString == in_criteria.Tag3)
                        {
                            bMatchTag3 = true;
                        }
                    }
                    dataString = "";
                    dataString = (string)foundRows[rowCount][tag4ColName];
                    if (dataString != string.Empty)
                    {
                        if (dataString == in_criteria.Tag4)
                        {
                            bMatchTag4 = true;
                        }
                    }
                    dataString = "";
                    dataString = (string)foundRows[rowCount][tag5ColName];
                    if (dataString != string.Empty)
                    {
                        if (dataString == in_criteria.Tag5)
                        {
                            bMatchTag5 = true;
                        }
                    }
                    dataString = "";
                    dataString = (string)foundRows[rowCount][partColName];
                    if (dataString != string.Empty)
                    {
                        {
                            if (dataString == generalApplication)
                            {
                                bMatchGeneralApplicationAndOption = true; 
                            }
                        }
                    }                                        
                    // Any flag set by this row ends the loop with true. The lookup therefore
                    // answers whether at least one row with the same code and description matches
                    // on any field, and the order of these checks does not change the answer.
                    if (bMatchPartNumberAndOptionDescAndOptionCode)
                    {
                        isFound = true;
                        break;
                    }
                    if (!bMatchPartNumberAndOptionDescAndOptionCode && bMatchEntCode)
                    {
                        isFound = true;
                        break;
                    }
                    if (!bMatchPartNumberAndOptionDescAndOptionCode && bMatchCatCode)
                    {
                        isFound = true;
                        break;
                    }
                    if (!bMatchPartNumberAndOptionDescAndOptionCode && bMatchTag1)
                    {
                        isFound = true;
                        break;
                    }
                    if (!bMatchPartNumberAndOptionDescAndOptionCode && bMatchTag2)
                    {
                        isFound = true;
                        break;
                    }
                    if (!bMatchPartNumberAndOptionDescAndOptionCode && bMatchTag3)
                    {
                        isFound = true;
                        break;
                    }
                    if (!bMatchPartNumberAndOptionDescAndOptionCode && bMatchTag4)
                    {
                        isFound = true;
                        break;
                    }
                    if (!bMatchPartNumberAndOptionDescAndOptionCode && bMatchTag5)
                    {
                        isFound = true;
                        break;
                    }
                    if (!bMatchPartNumberAndOptionDescAndOptionCode && bMatchGeneralApplicationAndOption)
                    {
                        isFound = true;
                        break;
                    }
                }
                
                return isFound;
            }
            catch (Exception ex)
            {
                return isFound;
            }
        }

        /// <summary>
        /// Filters a list of candidate options down to those the table covers and returns one
        /// priority group. The order is part-pattern matches, then catalog code, manufacturer code,
        /// Tag1 to Tag5, and finally general-application rows. Each hit adds a new
        /// StandardOptionsTable built from the candidate, so one option can appear more than once
        /// in the result.
        /// </summary>
        public List<StandardOptionsTable> LookupByCriteria(List<StandardOptionsTable> in_availableOptionListing, DataTable in_StdOptionDataTable = null, string in_OptionCode = "")
        {
            
            bool isFound = false;
            StandardOptionsTable optionFound = null;
            List<StandardOptionsTable> stdOptResultList = new List<StandardOptionsTable>();
            List<StandardOptionsTable> matchedPartNumberAndOptionDescAndOptionCode = new List<StandardOptionsTable>();
            List<StandardOptionsTable> matchEntCodeList = new List<StandardOptionsTable>();
            List<StandardOptionsTable> matchCatalogCodeList = new List<StandardOptionsTable>();
            List<StandardOptionsTable> matchTag1List = new List<StandardOptionsTable>();
            List<StandardOptionsTable> matchTag2List = new List<StandardOptionsTable>();
            List<StandardOptionsTable> matchTag3List = new List<StandardOptionsTable>();
            List<StandardOptionsTable> matchTag4List = new List<StandardOptionsTable>();
            List<StandardOptionsTable> matchTag5List = new List<StandardOptionsTable>();
            List<StandardOptionsTable> matchGeneralApplication = new List<StandardOptionsTable>();
            
            optionFound = new StandardOptionsTable();
            List<StandardOptionsTable> foundOptions = new List<StandardOptionsTable>();
            bool bMatchPartNumberAndOptionDescAndOptionCode = false;
            bool bMatchEntCode = false;
            bool bMatchCatCode = false;
            bool bMatchTag1 = false;
            bool bMatchTag2 = false;
            bool bMatchTag3 = false;
            bool bMatchTag4 = false;
            bool bMatchTag5 = false;
            bool bMatchGeneralApplicationAndOption = false;
            try
            {
                // Given a list of matching options,,,,,
                // we have to check out then the part numbers
                // This is needed to catch 2 instances of the matching criteria
                //
                //  First we load the complete stadard optiont table
                //
                string tableFileName = GetCurrentStandardOptionTableName();
                // As in the single-option lookup, no table argument means a reload from the
                // current file, which drops unsaved edits. A table argument just replaces the
                // shared field.
                if (in_StdOptionDataTable == null)
                {
                    LoadData(tableFileName);
                }
                else
                {
                    globalstandardOptionDataTable = in_StdOptionDataTable;
                }
                string filterExpression = "";
                DataRow[] foundRows = null;
                List<DataRow> potentialOptionMatches = new List<DataRow>();
                // Collects every table row that shares a code and description with some candidate,
                // and keeps only the candidates that found rows. Rows from all candidates are
                // pooled, which is why each test below also checks that the row's code and
                // description equal the candidate's.
                for (int optionCounter = 0; optionCounter < in_availableOptionListing.Count; optionCounter ++)
                {
                    StandardOptionsTable optionObject = in_availableOptionListing[optionCounter];
                    filterExpression = string.Format(optCodeColName + "='{0}' AND " +
                                                 optDescColName + "='{1}' ", optionObject.OptionCode, ReplaceSingleQuotes(optionObject.OptionDescription));
                    foundRows = globalstandardOptionDataTable.Select(filterExpression);
                    if (foundRows.Length != 0)
                    {
                        foundOptions.Add(optionObject);
                        for (int rowcounter = 0; rowcounter < foundRows.Length; rowcounter++)
                            potentialOptionMatches.Add(foundRows[rowcounter]);
                    }                        
                }

                // No candidate has a row with its code and description, so the empty list is
                // returned.
                if (foundOptions.Count == 0)
                    return stdOptResultList;


                string dataString = "";
                for (int rowCount = 0; rowCount < potentialOptionMatches.Count; rowCount++)
                {                    
                    dataString = "";

                    optionFound = null;

                    string potentialOptionMatch = "";
                    // DBNull code or description cells become "", so the equality tests below fail
                    // for that row instead of throwing.
                    object potentialOptionCodeMatchRef = potentialOptionMatches[rowCount][optCodeColName];
                    if (potentialOptionCodeMatchRef != DBNull.Value)
                        potentialOptionMatch = (string)potentialOptionCodeMatchRef;

                    string potentialOptionDescMatch = "";
                    object potentialOptionDescRef = potentialOptionMatches[rowCount][optDescColName];
                    if(potentialOptionDescRef != DBNull.Value)
                        potentialOptionDescMatch = (string)potentialOptionDescRef;

                    for (int optionCounter = 0; optionCounter < foundOptions.Count; optionCounter++)
                    {
                        StandardOptionsTable optionObject = foundOptions[optionCounter];
                
                        // A DBNull part cell leaves dataString as it was. For the first candidate
                        // that is the "" set at the top of the row loop, so the part test is
                        // skipped.
                        object potentialPartNumberRef = potentialOptionMatches[rowCount][partColName];
                        if (potentialPartNumberRef != DBNull.Value)
                            dataString = (string)potentialPartNumberRef;
                        if (dataString != string.Empty)
                        {
                            if (dataString.Contains('*'))
                            {
                                int index = dataString.IndexOf('*');
                                if (index == dataString.Length - 1)
                                {
                                    // Trailing star: the candidate's first index characters must
                                    // begin the cell. Cell "AB*" with part "ABX" gives "AB", a
                                    // match. Part "A" is shorter than 2, so the prefix becomes
                                    // null and the test fails instead of throwing.
                                    string newPattern = optionObject.PartNumber.Length >= index ? optionObject.PartNumber.Substring(0, index) : null;
                                    bMatchPartNumberAndOptionDescAndOptionCode = newPattern != null && dataString.StartsWith(newPattern); ;
                                    if (bMatchPartNumberAndOptionDescAndOptionCode)
                                    {
                                        if (potentialOptionMatch == optionObject.OptionCode &&
                                            potentialOptionDescMatch == optionObject.OptionDescription)
                                        {
                                            bMatchPartNumberAndOptionDescAndOptionCode = true;
                                            optionFound = new StandardOptionsTable(optionObject);
                                            matchedPartNumberAndOptionDescAndOptionCode.Add(optionFound);
                                        }
                                    }
                                }
                                // A leading star compares suffixes, so cell "*99" matches part
                                // "X99". A cell of "*" alone also passes the trailing-star test
                                // above, so a matching candidate is added twice.
                                if (index == 0)
                                {
                                    string endingPattern = dataString.Substring(1, dataString.Length - 1);
                                    bMatchPartNumberAndOptionDescAndOptionCode = optionObject.PartNumber.EndsWith(endingPattern); ;
                                    if (bMatchPartNumberAndOptionDescAndOptionCode)
                                    {
                                        if (potentialOptionMatch == optionObject.OptionCode &&
                                            potentialOptionDescMatch == optionObject.OptionDescription)
                                        {
                                            bMatchPartNumberAndOptionDescAndOptionCode = true;
                                            optionFound = new StandardOptionsTable(optionObject);
                                            matchedPartNumberAndOptionDescAndOptionCode.Add(optionFound);
                                        }
                                    }
                                }
                                // An inner star needs both the prefix and the suffix to match, as
                                // with cell "AB*9" and part "AB129".
                                if (index > 0 && index < dataString.Length - 1)
                                {
                                    string newPattern = dataString.Substring(0, index);
                                    string endingPattern = dataString.Substring(index + 1, dataString.Length - index - 1);
                                    bMatchPartNumberAndOptionDescAndOptionCode = optionObject.PartNumber.StartsWith(newPattern) &&
                                                       optionObject.PartNumber.EndsWith(endingPattern); ;
                                    if (bMatchPartNumberAndOptionDescAndOptionCode)
                                    {
                                        if (potentialOptionMatch == optionObject.OptionCode &&
                                            potentialOptionDescMatch == optionObject.OptionDescription)
                                        {
                                            bMatchPartNumberAndOptionDescAndOptionCode = true;
                                            optionFound = new StandardOptionsTable(optionObject);
                                            matchedPartNumberAndOptionDescAndOptionCode.Add(optionFound);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without a star, the cell is a prefix of the part. A sentinel
                                // cell is left to the general-application test further down.
                                if (dataString != generalApplication)
                                {
                                    bMatchPartNumberAndOptionDescAndOptionCode = optionObject.PartNumber.StartsWith(dataString);
                                    if (bMatchPartNumberAndOptionDescAndOptionCode)
                                    {
                                        if (potentialOptionMatch == optionObject.OptionCode &&
                                                    potentialOptionDescMatch == optionObject.OptionDescription)
                                        {
                                            bMatchPartNumberAndOptionDescAndOptionCode = true;
                                            optionFound = new StandardOptionsTable(optionObject);
                                            matchedPartNumberAndOptionDescAndOptionCode.Add(optionFound);
                                        }
                                    }
                                        
                                }
                                
                            }
                        }
                        // These casts do not guard against DBNull. A null catalog, manufacturer or
                        // tag cell, or a null part cell at the general test, in any candidate row
                        // throws, and the catch returns the empty list whatever matches were
                        // already found.
                        dataString = (string)potentialOptionMatches[rowCount][catColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString == optionObject.CatalogCode)
                            {
                                if (potentialOptionMatch == optionObject.OptionCode &&
                                            potentialOptionDescMatch == optionObject.OptionDescription)
                                {
                                    bMatchCatCode = true;
                                    optionFound = new StandardOptionsTable(optionObject);
                                    matchCatalogCodeList.Add(optionFound);
                                }
                            }
                        }
                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][entColName];
                        if (dataString != string.Empty)
                        {
                            
                            if (dataString == optionObject.EnterpriseCode)
                            {
                                if (potentialOptionMatch == optionObject.OptionCode &&
                                            potentialOptionDescMatch == optionObject.OptionDescription)
                                {
                                    bMatchEntCode = true;
                                    optionFound = new StandardOptionsTable(optionObject);
                                    matchEntCodeList.Add(optionFound);
                                }
                            }
                        }
                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][tag1ColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString == optionObject.Tag1)
                            {
                                if (potentialOptionMatch == optionObject.OptionCode &&
                                            potentialOptionDescMatch == optionObject.OptionDescription)
                                {
                                    bMatchTag1 = true;
                                    optionFound = new StandardOptionsTable(optionObject);
                                    matchTag1List.Add(optionFound);
                                }
                            }
                        }
                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][tag2ColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString == optionObject.Tag2)
                            {
                                if (potentialOptionMatch == optionObject.OptionCode &&
                                            potentialOptionDescMatch == optionObject.OptionDescription)
                                {
                                    bMatchTag2 = true;
                                    optionFound = new StandardOptionsTable(optionObject);
                                    matchTag2List.Add(optionFound);
                                }
                            }
                        }
                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][tag3ColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString == optionObject.Tag3)
                            {
                                if (potentialOptionMatch == optionObject.OptionCode &&
                                            potentialOptionDescMatch == optionObject.OptionDescription)
                                {
                                    bMatchTag3 = true;
                                    optionFound = new StandardOptionsTable(optionObject);
                                    matchTag3List.Add(optionFound);
                                }
                            }
                        }
                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][tag4ColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString == optionObject.Tag4)
                            {
                                if (potentialOptionMatch == optionObject.OptionCode &&
                                            potentialOptionDescMatch == optionObject.OptionDescription)
                                {
                                    bMatchTag4 = true;
                                    optionFound = new StandardOptionsTable(optionObject);
                                    matchTag4List.Add(optionFound);
                                }
                            }
                        }
                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][tag5ColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString == optionObject.Tag5)
                            {
                                if (potentialOptionMatch == optionObject.OptionCode &&
                                            potentialOptionDescMatch == optionObject.OptionDescription)
                                {
                                    bMatchTag5 = true;
                                    optionFound = new StandardOptionsTable(optionObject);
                                    matchTag5List.Add(optionFound);
                                }
                            }
                        }
                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][partColName];
                        if (dataString != string.Empty)
                        {
                            {
                                if (dataString == generalApplication)
                                {
                                    if (potentialOptionMatch == optionObject.OptionCode &&
                                            potentialOptionDescMatch == optionObject.OptionDescription)
                                    {
                                        bMatchGeneralApplicationAndOption = true;
                                        optionFound = new StandardOptionsTable(optionObject);
                                        matchGeneralApplication.Add(optionFound);
                                    }
                                }
                            }
                        }
                    }
                }
                                
                // The first non-empty group wins, and lower groups are dropped. Once this return
                // is passed, the part group's count is zero, so the first half of each test below
                // holds.
                if (matchedPartNumberAndOptionDescAndOptionCode.Count > 0)
                {
                    return matchedPartNumberAndOptionDescAndOptionCode;
                }

                // In this method, catalog matches rank above manufacturer matches.
                if (matchedPartNumberAndOptionDescAndOptionCode.Count == 0 && matchCatalogCodeList.Count > 0)
                {
                    return matchCatalogCodeList;
                }
                
                if (matchedPartNumberAndOptionDescAndOptionCode.Count == 0 && matchEntCodeList.Count > 0)
                {
                    return matchEntCodeList;
                }
                
                if (matchedPartNumberAndOptionDescAndOptionCode.Count == 0 && matchTag1List.Count > 0)
                {
                    return matchTag1List;
                }
                
                if (matchedPartNumberAndOptionDescAndOptionCode.Count == 0 && matchTag2List.Count > 0)
                {
                    return matchTag2List;
                }
                
                if (matchedPartNumberAndOptionDescAndOptionCode.Count == 0 && matchTag3List.Count > 0)
                {
                    return matchTag3List;
                }
                                
                if (matchedPartNumberAndOptionDescAndOptionCode.Count == 0 && matchTag4List.Count > 0)
                {
                    return matchTag4List;
                }
                                
                if (matchedPartNumberAndOptionDescAndOptionCode.Count == 0 && matchTag5List.Count > 0)
                {
                    return matchTag5List;
                }
                                
                if (matchedPartNumberAndOptionDescAndOptionCode.Count == 0 && matchGeneralApplication.Count > 0)
                {
                    return matchGeneralApplication;
                }
                
                // No group has entries, so the empty list is returned.
                return stdOptResultList;
            }
            catch (Exception ex)
            {
                return stdOptResultList;
            }
        }

        /// <summary>
        /// Works like the list lookup above, but puts every candidate that matches the pooled rows
        /// on any field into one result. There is no ranking, and no check that a row's code and
        /// description belong to that candidate. Results are keyed by OptionCode +
        /// OptionDescription, so each pair appears once.
        /// </summary>
        public List<StandardOptionsTable> LookupByCriteriaOriginal(List<StandardOptionsTable> in_availableOptionListing, DataTable in_StdOptionDataTable = null, string in_OptionCode = "")
        {

            bool isFound = false;
            StandardOptionsTable optionFound = null;
            List<StandardOptionsTable> stdOptResultList = new List<StandardOptionsTable>();
            Dictionary<string, StandardOptionsTable> matchedPartNumberAndOptionDescAndOptionCode = new Dictionary<string, StandardOptionsTable>();
            optionFound = new StandardOptionsTable();
            List<StandardOptionsTable> foundOptions = new List<StandardOptionsTable>();
            bool bMatchPartNumberAndOptionDescAndOptionCode = false;
            bool bMatchEntCode = false;
            bool bMatchCatCode = false;
            bool bMatchTag1 = false;
            bool bMatchTag2 = false;
            bool bMatchTag3 = false;
            bool bMatchTag4 = false;
            bool bMatchTag5 = false;
            bool bMatchGeneralApplicationAndOption = false;

            try
            {
                // Given a list of matching options,,,,,
                // we have to check out then the part numbers
                // This is needed to catch 2 instances of the matching criteria
                //
                //  First we load the complete stadard optiont table
                //
                string tableFileName = GetCurrentStandardOptionTableName();
                if (in_StdOptionDataTable == null)
                {
                    LoadData(tableFileName);
                }
                else
                {
                    globalstandardOptionDataTable = in_StdOptionDataTable;
                }
                
                string filterExpression = "";
                DataRow[] foundRows = null;
                List<DataRow> potentialOptionMatches = new List<DataRow>();
                for (int optionCounter = 0; optionCounter < in_availableOptionListing.Count; optionCounter++)
                {
                    StandardOptionsTable optionObject = in_availableOptionListing[optionCounter];
                    filterExpression = string.Format(optCodeColName + "='{0}' AND " +
                                                 optDescColName + "='{1}' ", optionObject.OptionCode, ReplaceSingleQuotes(optionObject.OptionDescription));
                    foundRows = globalstandardOptionDataTable.Select(filterExpression);
                    if (foundRows.Length != 0)
                    {
                        foundOptions.Add(optionObject);
                        for (int rowcounter = 0; rowcounter < foundRows.Length; rowcounter++)
                            potentialOptionMatches.Add(foundRows[rowcounter]);
                    }
                }

                // No candidate has rows in the table, so the empty list is returned.
                if (foundOptions.Count == 0)
                    return stdOptResultList;

                string dataString = "";
                for (int rowCount = 0; rowCount < potentialOptionMatches.Count; rowCount++)
                {
                    dataString = "";
                    
                    optionFound = null;
                    StandardOptionsTable firstFoundOption = foundOptions[0];
                    if (firstFoundOption.PartNumber != "")
                    {
                        if (firstFoundOption.PartNumber.Contains(firstFoundOption.PartNumber) == false )
                        continue;
                        bMatchPartNumberAndOptionDescAndOptionCode = true;
                    }

                    for (int optionCounter = 0; optionCounter < foundOptions.Count; optionCounter++)
                    {
                        StandardOptionsTable optionObject = foundOptions[optionCounter];

                        // This cast and the ones below throw on a DBNull cell. The catch then
                        // returns stdOptResultList, which is still the empty list because it is
                        // filled only after the loops.
                        dataString = (string)potentialOptionMatches[rowCount][partColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString.Contains('*'))
                            {
                                int index = dataString.IndexOf('*');
                                // Trailing star: a candidate part shorter than index makes
                                // Substring throw, and the whole lookup returns an empty list.
                                if (index == dataString.Length - 1)
                                {
                                    string newPattern = optionObject.PartNumber.Substring(0, index);
                                    isFound = dataString.StartsWith(newPattern); ;
                                    if (isFound)
                                    {
                                        bMatchPartNumberAndOptionDescAndOptionCode = isFound;
                                        optionFound = new StandardOptionsTable(optionObject);
                                    }
                                }
                                if (index == 0)
                                {
                                    string endingPattern = dataString.Substring(1, dataString.Length - 1);
                                    isFound = optionObject.PartNumber.EndsWith(endingPattern); ;
                                    if (isFound)
                                    {
                                        bMatchPartNumberAndOptionDescAndOptionCode = isFound;
                                        optionFound = new StandardOptionsTable(optionObject);
                                    }
                                       
                                }
                                if (index > 0 && index < dataString.Length - 1)
                                {
                                    string newPattern = dataString.Substring(0, index);
                                    string endingPattern = dataString.Substring(index + 1, dataString.Length - index - 1);
                                    isFound = optionObject.PartNumber.StartsWith(newPattern) &&
                                                       optionObject.PartNumber.EndsWith(endingPattern); ;
                                    if (isFound)
                                    {
                                        bMatchPartNumberAndOptionDescAndOptionCode = isFound;
                                        optionFound = new StandardOptionsTable(optionObject);
                                    }
                                }
                            }
                            else
                            {
                                if (dataString != generalApplication)
                                {
                                    isFound = optionObject.PartNumber.StartsWith(dataString);
                                    if (isFound)
                                    {
                                        bMatchPartNumberAndOptionDescAndOptionCode = isFound;
                                        optionFound = new StandardOptionsTable(optionObject);
                                    }
                                        
                                }
                                
                            }
                        }
                        // A non-empty, equal value in any of these fields sets optionFound to a
                        // new StandardOptionsTable built from the candidate. Several hits for one
                        // candidate still produce a single entry, because of the keyed dictionary.
                        dataString = (string)potentialOptionMatches[rowCount][catColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString == optionObject.CatalogCode)
                            {
                                bMatchCatCode = true;
                                optionFound = new StandardOptionsTable(optionObject);
                            }
                        }
                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][entColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString == optionObject.EnterpriseCode)
                            {
                                bMatchEntCode = true;
                                optionFound = new StandardOptionsTable(optionObject);
                            }
                        }
                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][tag1ColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString == optionObject.Tag1)
                            {
                                bMatchTag1 = true;
                                optionFound = new StandardOptionsTable(optionObject);
                            }
                        }
                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][tag2ColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString == optionObject.Tag2)
                            {
                                bMatchTag2 = true;
                                optionFound = new StandardOptionsTable(optionObject);
                            }
                        }
                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][tag3ColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString == optionObject.Tag3)
                            {
                                bMatchTag3 = true;
                                optionFound = new StandardOptionsTable(optionObject);
                            }
                        }
                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][tag4ColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString == optionObject.Tag4)
                            {
                                bMatchTag4 = true;
                                optionFound = new StandardOptionsTable(optionObject);
                            }
                        }
                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][tag5ColName];
                        if (dataString != string.Empty)
                        {
                            if (dataString == optionObject.Tag5)
                            {
                                bMatchTag5 = true;
                                optionFound = new StandardOptionsTable(optionObject);
                            }
                        }

                        dataString = "";
                        dataString = (string)potentialOptionMatches[rowCount][partColName];
                        if (dataString != string.Empty)
                        {
                            {
                                if (dataString == generalApplication)
                                {
                                    bMatchGeneralApplicationAndOption = true;
                                    optionFound = new StandardOptionsTable(optionObject);
                                }
                            }
                        }
                        
                        // optionFound is reset only once per row, so an entry from an earlier
                        // candidate can still be here for a later one. Its key is already present,
                        // so nothing new is added.
                        if (optionFound != null)
                        {
                            // The key is a plain concatenation, so code "A1" with description
                            // "Blue" and code "A" with description "1Blue" share the key "A1Blue",
                            // and only the first is kept.
                            if(! matchedPartNumberAndOptionDescAndOptionCode.ContainsKey(optionFound.OptionCode+optionFound.OptionDescription))
                            {
                                matchedPartNumberAndOptionDescAndOptionCode.Add(optionFound.OptionCode + optionFound.OptionDescription, optionFound);                        
                            }

                            
                        }
                        
                        
                    }
                    
                }
                // The dictionary's values become the result list, in no ranked order.
                stdOptResultList = matchedPartNumberAndOptionDescAndOptionCode.Values.ToList<StandardOptionsTable>();
                
                return stdOptResultList;
            }
            catch (Exception ex)
            {
                return stdOptResultList;
            }
        }

        /// <summary>
        /// Returns the code and description of every row matched on one field. It uses the same
        /// filters as the boolean lookup, plus a general-application case.
        /// </summary>
        public List<StandardOptionSet> LookupByCriteriaList(string in_criteria, SearchCriteria searchFields, DataTable inOptionTable)
        {
            List<StandardOptionSet> returnValue = null;
            returnValue = new List<StandardOptionSet>();
            try
            {
                returnValue = new List<StandardOptionSet>();
                
                string filterExpression = "";
                switch (searchFields)
                {
                    case SearchCriteria.PART_NUM:
                        {
                            if (in_criteria.Contains('*'))
                            {
                                string searchString = in_criteria;
                                searchString = searchString.Replace('*', '%');
                                filterExpression = string.Format(partColName + " LIKE '{0}' ", searchString);
                            }
                            else
                            {
                                filterExpression = string.Format(partColName + " = '{0}' ", in_criteria);
                            }                            
                        }
                        break;
                    case SearchCriteria.CAT_CODE:
                        {
                            filterExpression = string.Format(catColName + " = '{0}' ", in_criteria);
                        }
                        break;
                    case SearchCriteria.ENT_CODE:
                        {
                            filterExpression = string.Format(entColName + " = '{0}' ", in_criteria);
                        }
                        break;

                    case SearchCriteria.TAG1:
                        {
                            filterExpression = string.Format(tag1ColName + " = '{0}' ", in_criteria);
                        }
                        break;
                    case SearchCriteria.TAG2:
                        {
                            filterExpression = string.Format(tag2ColName + " = '{0}' ", in_criteria);
                        }
                        break;
                    case SearchCriteria.TAG3:
                        {
                            filterExpression = string.Format(tag3ColName + " = '{0}' ", in_criteria);
                        }
                        break;
                    case SearchCriteria.TAG4:
                        {                            
                            filterExpression = string.Format(tag4ColName + " = '{0}' ", in_criteria);                            
                        }
                        break;
                    case SearchCriteria.TAG5:
                        {
                            filterExpression = string.Format(tag5ColName + " = '{0}' ", in_criteria);
                        }
                        break;
                    case SearchCriteria.OPTION_CODE:
                        {
                            filterExpression = string.Format(optCodeColName + " = '{0}' ", in_criteria);                            
                        }
                        break;
                    case SearchCriteria.GENERAL_APPLICATION:
                        {
                            // Lists the sentinel rows; in_criteria is ignored in this case.
                            filterExpression = string.Format(partColName + " = '{0}' ", generalApplication);
                        }
                        break;
                }
                // A SearchCriteria with no case leaves the filter as "", and Select with an empty
                // filter returns every row. A LIKE pattern with an inner star throws, and the list
                // comes back empty.
                DataRow[] foundRows = inOptionTable.Select(filterExpression);
                for (int rowCount = 0; rowCount < foundRows.Length; rowCount++)
                {
                    StandardOptionSet workOption = new StandardOptionSet();
                    // A DBNull code or description throws here, and the catch returns the entries
                    // converted so far.
                    workOption.Code = (string)foundRows[rowCount][optCodeColName];
                    workOption.Description = (string)foundRows[rowCount][optDescColName];
                    returnValue.Add(workOption);
                }
                return returnValue;
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }

        /// <summary>
        /// Filters on PART_NUM by exact equality, so for the same argument the result matches
        /// GetOptionsByPart.
        /// </summary>
        public List<StandardOptionSet> GetOptionsByTag(string in_criteria, DataTable inOptionTable)
        {
            List<StandardOptionSet> returnValue = null;
            try
            {
                returnValue = new List<StandardOptionSet>();
                string filterExpression = string.Format(partColName + " = '{0}' ", in_criteria);
                DataRow[] foundRows = inOptionTable.Select(filterExpression);
                for(int rowCount = 0; rowCount < foundRows.Length; rowCount ++)
                {
                    StandardOptionSet workOption = new StandardOptionSet();
                    workOption.Code = (string)foundRows[rowCount][optCodeColName];
                    workOption.Description = (string)foundRows[rowCount][optDescColName];
                    returnValue.Add(workOption);
                }
                return returnValue;
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }

        public void SetLoggingReference()
        {
        }

        /// <summary>
        /// Appends each entry as given, with no duplicate check, then writes the file. LoadData
        /// runs first, so unsaved grid edits are replaced by the file's contents before the rows go
        /// in.
        /// </summary>
        public bool AddOptions(List<StandardOptionsTable> inOptions)
        {
            bool returnValue = false;
            try
            {
                string tableFileName = GetCurrentStandardOptionTableName();
                // If no table path is remembered, LoadData reads the default file but SaveData
                // below writes nothing for the empty name. The rows then exist only in memory,
                // while the method still returns true.
                LoadData(tableFileName);
                for (int index = 0; index < inOptions.Count; index++)
                {
                    StandardOptionsTable workOption = inOptions[index];
                    // Values follow GenerateDataTableFormat's column order, and the trailing 0
                    // fills the hidden count column.
                    globalstandardOptionDataTable.Rows.Add(
                        workOption.PartNumber,
                        workOption.EnterpriseCode,
                        workOption.CatalogCode,
                        workOption.Tag1,
                        workOption.Tag2,
                        workOption.Tag3,
                        workOption.Tag4,
                        workOption.Tag5,
                        workOption.OptionCode,
                        workOption.OptionDescription,
                        0);
                }
                SaveData(tableFileName);
                return (true);
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }

        /// <summary>
        /// Adds one general-application row unless a row with that option code already exists; the
        /// description plays no part in the check. Returns true either way, and writes the file
        /// only when a row was added.
        /// </summary>
        public bool AddOption(string in_optionCode, string in_optionDescription)
        {
            bool returnValue = false;
            try
            {
                string tableFileName = GetCurrentStandardOptionTableName();
                LoadData(tableFileName);
                StandardOptionsTable workOption = new StandardOptionsTable();
                workOption.PartNumber = generalApplication;
                workOption.OptionCode = in_optionCode;
                workOption.OptionDescription = in_optionDescription;                                
                // The part number is the constant sentinel, so only the option code needs escaping
                // for the filter.
                string filterExpression = string.Format("PART_NUM='{0}' AND OPTION_CODE='{1}'", generalApplication, ReplaceSingleQuotes(workOption.OptionCode));
                DataRow[] foundRows = globalstandardOptionDataTable.Select(filterExpression);
                if (foundRows.Length == 0)
                {
                    globalstandardOptionDataTable.Rows.Add(
                        workOption.PartNumber,
                        workOption.EnterpriseCode,
                        workOption.CatalogCode,
                        workOption.Tag1,
                        workOption.Tag2,
                        workOption.Tag3,
                        workOption.Tag4,
                        workOption.Tag5,
                        workOption.OptionCode,
                        workOption.OptionDescription,
                        0);
                    SaveData(tableFileName);
                }

                return (true);
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }

        /// <summary>
        /// Same as the string overload, but reads the code and description from the option set. A
        /// null set throws, and the method returns false.
        /// </summary>
        public bool AddOption(StandardOptionSet in_OptionSet)
        {
            bool returnValue = false;
            try
            {
                string tableFileName = GetCurrentStandardOptionTableName();
                LoadData(tableFileName);
                StandardOptionsTable workOption = new StandardOptionsTable();
                workOption.PartNumber = generalApplication;
                workOption.OptionCode = in_OptionSet.Code;
                workOption.OptionDescription = in_OptionSet.Description;
                string filterExpression = string.Format("PART_NUM='{0}' AND OPTION_CODE='{1}'", generalApplication, ReplaceSingleQuotes(workOption.OptionCode));
                DataRow[] foundRows = globalstandardOptionDataTable.Select(filterExpression);
                if (foundRows.Length == 0)
                {
                    globalstandardOptionDataTable.Rows.Add(
                        workOption.PartNumber,
                        workOption.EnterpriseCode,
                        workOption.CatalogCode,
                        workOption.Tag1,
                        workOption.Tag2,
                        workOption.Tag3,
                        workOption.Tag4,
                        workOption.Tag5,
                        workOption.OptionCode,
                        workOption.OptionDescription,
                        0);
                    SaveData(tableFileName);
                }

                return (true);
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }

        /// <summary>
        /// Adds the given options using the part, manufacturer, catalog and tags of in_StdTable.
        /// Any option that the single-option LookupByCriteria already reports as covered is
        /// skipped. An empty list returns false before the file is loaded.
        /// </summary>
        public bool AddOptions(StandardOptionsTable in_StdTable, List<StandardOptionSet> in_optionsToAdd)
        {
            bool returnValue = false;
            try
            {
                if (in_optionsToAdd.Count == 0)
                    return returnValue;
                // workOption is the caller's object itself. Its OptionCode and OptionDescription
                // are overwritten on each pass and end up holding the last option set's values.
                StandardOptionsTable workOption = in_StdTable;
                string tableFileName = GetCurrentStandardOptionTableName();
                LoadData(tableFileName);
                for (int index = 0; index < in_optionsToAdd.Count; index++)
                {
                    StandardOptionSet objOptionSet = in_optionsToAdd[index];
                    workOption.OptionCode = objOptionSet.Code;
                    workOption.OptionDescription = objOptionSet.Description;
                    // Passing the shared table stops LookupByCriteria from reloading the file, so
                    // rows added earlier in this loop count as existing. An option is skipped if
                    // any row with its code and description matches on part pattern, a code, a tag
                    // or the sentinel.
                    if (!LookupByCriteria(workOption, globalstandardOptionDataTable))
                    {
                        globalstandardOptionDataTable.Rows.Add(
                            workOption.PartNumber,
                            workOption.EnterpriseCode,
                            workOption.CatalogCode,
                            workOption.Tag1,
                            workOption.Tag2,
                            workOption.Tag3,
                            workOption.Tag4,
                            workOption.Tag5,
                            objOptionSet.Code,
                            objOptionSet.Description,
                            0);
                    }
                }
                SaveData(tableFileName);
                return (true);
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }

        /// <summary>
        /// Adds general-application rows, pairing codes and descriptions by index and skipping
        /// codes that already have such a row, then saves. If the description array is shorter, the
        /// loop throws part way: rows added so far stay in memory unsaved, and the method returns
        /// false.
        /// </summary>
        public bool AddOptions(string[] in_optionCode, string[] in_optionDescription)
        {
            bool returnValue = false;
            try
            {
                string tableFileName = GetCurrentStandardOptionTableName();
                LoadData(tableFileName);
                for (int index = 0; index < in_optionCode.Length; index++)
                {
                    StandardOptionsTable workOption = new StandardOptionsTable();
                    workOption.PartNumber = generalApplication;
                    workOption.OptionCode = in_optionCode[index];
                    workOption.OptionDescription = in_optionDescription[index];
                    string filterExpression = string.Format("PART_NUM='{0}' AND OPTION_CODE='{1}'", generalApplication, ReplaceSingleQuotes(workOption.OptionCode));
                    DataRow[] foundRows = globalstandardOptionDataTable.Select(filterExpression);
                    if (foundRows.Length == 0)
                    {
                        globalstandardOptionDataTable.Rows.Add(
                            workOption.PartNumber,
                            workOption.EnterpriseCode,
                            workOption.CatalogCode,
                            workOption.Tag1,
                            workOption.Tag2,
                            workOption.Tag3,
                            workOption.Tag4,
                            workOption.Tag5,
                            workOption.OptionCode,
                            workOption.OptionDescription,
                            0);
                    }
                }
                SaveData(tableFileName);
                return (true);
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }

        /// <summary>
        /// List form of the array overload: one general-application row per option set whose code
        /// is not yet present, followed by a single save.
        /// </summary>
        public bool AddOptions(List<StandardOptionSet> in_optionSets)
        {
            bool returnValue = false;
            try
            {
                string tableFileName = GetCurrentStandardOptionTableName();
                LoadData(tableFileName);
                for (int index = 0; index < in_optionSets.Count; index++)
                {
                    StandardOptionsTable workOption = new StandardOptionsTable();
                    workOption.PartNumber = generalApplication;
                    workOption.OptionCode = in_optionSets[index].Code;
                    workOption.OptionDescription = in_optionSets[index].Description;
                    string filterExpression = string.Format("PART_NUM='{0}' AND OPTION_CODE='{1}'", generalApplication, ReplaceSingleQuotes(workOption.OptionCode));
                    DataRow[] foundRows = globalstandardOptionDataTable.Select(filterExpression);
                    // A code repeated in the input is added once, because the earlier row is
                    // already in the table when the later copy is checked.
                    if (foundRows.Length == 0)
                    {
                        globalstandardOptionDataTable.Rows.Add(
                            workOption.PartNumber,
                            workOption.EnterpriseCode,
                            workOption.CatalogCode,
                            workOption.Tag1,
                            workOption.Tag2,
                            workOption.Tag3,
                            workOption.Tag4,
                            workOption.Tag5,
                            workOption.OptionCode,
                            workOption.OptionDescription,
                            0);
                    }
                }
                SaveData(tableFileName);
                return (true);
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }
        
        /// <summary>
        /// Adds one row for the given part, manufacturer and catalog unless a row with the same
        /// part and option code exists; manufacturer, catalog and description are not compared. The
        /// file is written even when nothing was added.
        /// </summary>
        public bool AddOptionWithPart(string EntCode, string CatalogCode, string partName, string in_optionCode, string in_optionDescription)
        {
            bool returnValue = false;
            try
            {
                string tableFileName = GetCurrentStandardOptionTableName();
                LoadData(tableFileName);                
                StandardOptionsTable workOption = new StandardOptionsTable();
                workOption.PartNumber = partName;
                workOption.EnterpriseCode = EntCode;
                workOption.CatalogCode = CatalogCode;
                workOption.OptionCode = in_optionCode;
                workOption.OptionDescription = in_optionDescription;
                string filterExpression = string.Format("PART_NUM='{0}' AND OPTION_CODE='{1}'", ReplaceSingleQuotes(partName), ReplaceSingleQuotes(workOption.OptionCode));
                DataRow[] foundRows = globalstandardOptionDataTable.Select(filterExpression);
                if (foundRows.Length == 0)
                {
                    globalstandardOptionDataTable.Rows.Add(
                        workOption.PartNumber,
                        workOption.EnterpriseCode,
                        workOption.CatalogCode,
                        workOption.Tag1,
                        workOption.Tag2,
                        workOption.Tag3,
                        workOption.Tag4,
                        workOption.Tag5,
                        workOption.OptionCode,
                        workOption.OptionDescription,
                        0);
                }
                SaveData(tableFileName);
                return (true);
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }

        /// <summary>
        /// An empty part name or a null option set returns false before anything is loaded. A null
        /// part name passes that test but fails in ReplaceSingleQuotes, which also gives false.
        /// </summary>
        public bool AddOptionWithPart(string partName, StandardOptionSet in_optionSet)
        {
            bool returnValue = false;
            try
            {
                if (partName == "" || in_optionSet == null)
                    return returnValue;
                string tableFileName = GetCurrentStandardOptionTableName();
                LoadData(tableFileName);
                StandardOptionsTable workOption = new StandardOptionsTable();
                workOption.PartNumber = partName;
                workOption.OptionCode = in_optionSet.Code;
                workOption.OptionDescription = in_optionSet.Description;
                string filterExpression = string.Format("PART_NUM='{0}' AND OPTION_CODE='{1}'", ReplaceSingleQuotes(partName), ReplaceSingleQuotes(workOption.OptionCode));
                DataRow[] foundRows = globalstandardOptionDataTable.Select(filterExpression);
                if (foundRows.Length == 0)
                {
                    globalstandardOptionDataTable.Rows.Add(
                        workOption.PartNumber,
                        workOption.EnterpriseCode,
                        workOption.CatalogCode,
                        workOption.Tag1,
                        workOption.Tag2,
                        workOption.Tag3,
                        workOption.Tag4,
                        workOption.Tag5,
                        workOption.OptionCode,
                        workOption.OptionDescription,
                        0);
                }
                SaveData(tableFileName);
                return (true);
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }

        /// <summary>
        /// Mismatched array lengths return false before anything is loaded, so codes and
        /// descriptions pair by index.
        /// </summary>
        public bool AddOptionsWithPart(string partName, string[] in_optionCode, string[] in_optionDescription)
        {
            bool returnValue = false;
            try
            {
                if (in_optionCode.Length != in_optionDescription.Length)
                    return returnValue;
                string tableFileName = GetCurrentStandardOptionTableName();
                LoadData(tableFileName);
                for (int index = 0; index < in_optionCode.Length; index++)
                {
                    StandardOptionsTable workOption = new StandardOptionsTable();
                    workOption.PartNumber = partName;
                    workOption.OptionCode = in_optionCode[index];
                    workOption.OptionDescription = in_optionDescription[index];
                    string filterExpression = string.Format("PART_NUM='{0}' AND OPTION_CODE='{1}'", ReplaceSingleQuotes(partName), ReplaceSingleQuotes(workOption.OptionCode));
                    DataRow[] foundRows = globalstandardOptionDataTable.Select(filterExpression);
                    if (foundRows.Length == 0)
                    {
                        globalstandardOptionDataTable.Rows.Add(
                            workOption.PartNumber,
                            workOption.EnterpriseCode,
                            workOption.CatalogCode,
                            workOption.Tag1,
                            workOption.Tag2,
                            workOption.Tag3,
                            workOption.Tag4,
                            workOption.Tag5,
                            workOption.OptionCode,
                            workOption.OptionDescription,
                            0);
                    }
                }
                SaveData(tableFileName);
                return (true);
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }

        /// <summary>
        /// Like the array overload, but sets the manufacturer and catalog codes on each row. The
        /// duplicate check is still only part name plus option code.
        /// </summary>
        public bool AddOptionsWithPart(string EntCode, string CatalogCode, string partName, List<StandardOptionSet> in_optionSets)
        {
            bool returnValue = false;
            try
            {
                string tableFileName = GetCurrentStandardOptionTableName();
                LoadData(tableFileName);
                for (int index = 0; index < in_optionSets.Count; index++)
                {
                    StandardOptionsTable workOption = new StandardOptionsTable();
                    workOption.PartNumber = partName;
                    workOption.EnterpriseCode = EntCode;
                    workOption.CatalogCode = CatalogCode;
                    workOption.OptionCode = in_optionSets[index].Code;
                    workOption.OptionDescription = in_optionSets[index].Description;
                    string filterExpression = string.Format("PART_NUM='{0}' AND OPTION_CODE='{1}'", ReplaceSingleQuotes(partName), ReplaceSingleQuotes(workOption.OptionCode));
                    DataRow[] foundRows = globalstandardOptionDataTable.Select(filterExpression);
                    if (foundRows.Length == 0)
                    {
                        globalstandardOptionDataTable.Rows.Add(
                            workOption.PartNumber,
                            workOption.EnterpriseCode,
                            workOption.CatalogCode,
                            workOption.Tag1,
                            workOption.Tag2,
                            workOption.Tag3,
                            workOption.Tag4,
                            workOption.Tag5,
                            workOption.OptionCode,
                            workOption.OptionDescription,
                            0);
                    }
                }
                SaveData(tableFileName);
                return (true);
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }

        // UNloads whatever standard grid is loaded.....
        private void UnloadCurrentStandOptionsTable()
        {
            // Clear keeps the same table instance and schema, so both grids stay bound and show no
            // rows. Blanking the setting makes the constructor fall back to the default file on
            // the next start.
            globalstandardOptionDataTable.Clear();
            optionsTableName.Text = "";
            Settings.Default.LastUsedStandardOptionTable = "";
            Settings.Default.Save();
        }

        private void ClearCurrentTable ()
        {
            // Only a bound table is cleared. The empty table is saved at once, so its rows are
            // gone from the file as well as the grids, unless no path is remembered, in which case
            // SaveData writes nothing.
            if (c1FlexGridPartView.DataSource != null)
            {
                string tableFileName = GetCurrentStandardOptionTableName();
                globalstandardOptionDataTable.Clear();
                SaveData(tableFileName);
            }
        }

        private void clearButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The Yes/No prompt guards the data; any answer other than Yes leaves the table
                // untouched.
                DialogResult result = MessageBox.Show("Sure you want to clear the table ? \nCurrent data will be lost.",
                                                        "Clear Standard Options Table", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {                    
                    if (c1FlexGridPartView.DataSource != null)
                    {
                        ClearCurrentTable();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Saves the table to the remembered file before closing, so grid deletions persist.
            // With no remembered path, nothing is written.
            string tableFileName = GetCurrentStandardOptionTableName();
            SaveData(tableFileName);
            // Display Tags is stored only here, so Form1_Load restores the state from the last
            // close through this button.
            Settings.Default.DisplayTags = tagDisplayCheckBox.Checked;
            Settings.Default.Save();
            Close();
        }

        /// <summary>
        /// Writes the table bound to the part grid, not globalstandardOptionDataTable, to the given
        /// path. An empty path writes nothing.
        /// </summary>
        private void SaveData(string in_fileName)
        {
            try
            {
                string tableFileName = "";
                string workFileName = in_fileName;
                if (workFileName == "")
                    return;
                else
                {
                    tableFileName = workFileName;
                }
                // Rows are written sorted by PART_NUM descending, through a copy taken from the
                // default view. B10, A2, A10 keep that order because "A2" compares above "A10".
                // Sorting keeps equal part numbers together, which ApplyTreeFilter needs to build
                // one node per part.
                DataTable data = (DataTable)c1FlexGridPartView.DataSource;
                DataView view = data.DefaultView;
                view.Sort = "[PART_NUM] DESC";
                DataTable sortedTable = view.ToTable();                
                // The copy gets the source table's name, so the written XML keeps the table name
                // LoadData expects.
                sortedTable.TableName = data.TableName;
                    // WriteSchema embeds the column definitions. LoadData's ReadXml into a fresh
                    // DataTable needs that schema to rebuild the columns and their types.
                    sortedTable.WriteXml(tableFileName, XmlWriteMode.WriteSchema);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void ProcessSIFfile(string in_fileName)
        {
            try
            {
                string fileData = "";
                string szPart = "";
                string szDescOpOverride = "";
                string szDescOverride = "";
                bool bProcessSelectionList = false;
                using (StreamReader sr = new StreamReader(in_fileName))
                {
                    fileData = "";
                    fileData = sr.ReadLine();
                    while (!fileData.Contains("PN="))
                    {
                        fileData = sr.ReadLine();
                    }
                    string[] words = fileData.Split('=');
                    string firstWord = words[0];
                    string sndWord = "";
                    if (words[1].Length > 0)
                        sndWord = words[1];
                    while (!sr.EndOfStream)
                    {
                        if (firstWord == "SL")
                        {
                            break;
                        }
                        switch (firstWord)
                        {
                            case "PN":
                                {
                                    szPart = sndWord;
                                }
                                break;
                            case "ON":
                                {
                                    szDescOpOverride = sndWord;
                                }
                                break;
                            case "OD":
                                {
                                    szDescOverride = sndWord;
                                }
                                break;
                            case "SL":
                                {
                                    bProcessSelectionList = true;
                                }
                                break;
                        }
                        fileData = sr.ReadLine();
                        string pattern = @"=";
                        char[] pattchar = pattern.ToCharArray();
                        words = fileData.Split(pattchar, 2);                        
                        firstWord = words[0];
                        sndWord = words[1];
                    }
                }
            }
            catch (Exception ex)
            {                
            }
        }

        /// <summary>
        /// Replaces the shared table with the file's contents, or with an empty schema when the
        /// file does not exist, then rebinds both grids and shows the path. Errors are rethrown
        /// unchanged.
        /// </summary>
        private void LoadData(string in_fileName)
        {
            try
            {
                string tableFileName = in_fileName;
                // An empty name means no table is remembered, so the default file in the
                // application folder is used.
                if (tableFileName == "")
                {
                    tableFileName = GetApplicationFolder(defaultStdOptTable);
                }
                else
                {
                    if (File.Exists(in_fileName))
                    {
                        tableFileName = in_fileName;
                    }
                    else
                    {
                        tableFileName = in_fileName;
                    }

                }
                globalstandardOptionDataTable = new DataTable("StandardOptions");
                if (File.Exists(tableFileName))
                {
                    // ReadXml into an empty DataTable needs the schema written by SaveData or Save
                    // As. The captions set next label the grid headers; a missing column returns
                    // null there and throws.
                    globalstandardOptionDataTable.ReadXml(tableFileName);
                    globalstandardOptionDataTable.Columns[partColName].Caption = "Part Number";
                    globalstandardOptionDataTable.Columns[entColName].Caption = "Manufacturer Code";
                    globalstandardOptionDataTable.Columns[catColName].Caption = "Catalog Code";
                    globalstandardOptionDataTable.Columns[tag1ColName].Caption = "Tag1";
                    globalstandardOptionDataTable.Columns[tag2ColName].Caption = "Tag2";
                    globalstandardOptionDataTable.Columns[tag3ColName].Caption = "Tag3";
                    globalstandardOptionDataTable.Columns[tag4ColName].Caption = "Tag4";
                    globalstandardOptionDataTable.Columns[tag5ColName].Caption = "Tag5";
                    globalstandardOptionDataTable.Columns[optCodeColName].Caption = "Option Code";
                    globalstandardOptionDataTable.Columns[optDescColName].Caption = "Option Desciption";
                }
                else
                {
                    // A missing file is not created here. GenerateDataTableFormat builds an empty
                    // table and binds it, and the file first appears on the first save.
                    GenerateDataTableFormat();
                }                
                // The grids are rebound after each load because until then they still show the
                // previous table instance.
                PreparePartViewGrid();
                PrepareOptionViewGrid();                
                optionsTableName.Text = tableFileName;

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void PrepareOptionViewGrid()
        {
            // Rebinding rebuilds the grid's columns, so the count column is hidden and the column
            // order reapplied on every load.
            c1FlexGridOptionsView.DataSource = globalstandardOptionDataTable;
            c1FlexGridOptionsView.Cols[optionCountCol].Visible = false;

            c1FlexGridOptionsView.AutoResize = true;
            AdjustOptionsGridViewLayout();
        }

        private void PreparePartViewGrid()
        {
            // Rebinds the part grid, hides the count column and places the tree in column 1,
            // before ApplyTreeFilter adds the per-part node rows.
            c1FlexGridPartView.DataSource = globalstandardOptionDataTable;            
            c1FlexGridPartView.Cols[optionCountCol].Visible = false;
            c1FlexGridPartView.AutoResize = true;
            c1FlexGridPartView.Tree.Style = TreeStyleFlags.Complete;
            c1FlexGridPartView.Tree.Column = 1;

            ApplyTreeFilter(true);            
        }

        /// <summary>
        /// Gets the application folder (creates if it doesn't exists)
        /// </summary>
        /// <param name="in_fileName"></param>
        /// <returns></returns>
        public static string GetApplicationFolder(string in_fileName)
        {
            string retVal = "";
            try
            {
                // The default location is the user's documents folder followed by
                // ApplicationFolder.
                retVal = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                retVal += ApplicationFolder;
                // The first call with no stored location saves this default. Later calls use the
                // stored folder if it exists, and otherwise fall back to the default without
                // changing the setting.
                if (Settings.Default.StandardOptionLocation == "")
                {
                    Settings.Default.StandardOptionLocation = retVal;
                    Settings.Default.Save();
                }
                else
                {
                    string configuredStandardOptionFolder = Settings.Default.StandardOptionLocation;
                    if(!string.IsNullOrWhiteSpace(configuredStandardOptionFolder) &&
                        Directory.Exists(configuredStandardOptionFolder))
                        retVal = configuredStandardOptionFolder;
                    else
                        retVal = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + ApplicationFolder;
                }

                // A missing folder is created, so callers can write into the returned path
                // directly.
                if (!Directory.Exists(retVal))
                {
                    Directory.CreateDirectory(retVal);
                }
                // An empty name returns only the folder, which the file dialogs use as their start
                // directory.
                if (in_fileName != "")
                {
                    retVal = retVal + "\\" + in_fileName;
                }
                return retVal;
            }
            catch (Exception ex)
            {                
                // Failures show a message box and return "", which SaveData treats as nothing to
                // write.
                MessageBox.Show("Problems with saving data. " + retVal +" : " + ex.ToString());
                return "";
            }

        }

        /// <summary>
        /// The dialog opens before the try, so only failures while writing are reported to the
        /// user.
        /// </summary>
        private void saveAsButton_Click(object sender, EventArgs e)
        {            
            SaveFileDialog theDialog = new SaveFileDialog();
            string szname = optionsTableName.Text;
            theDialog.InitialDirectory = GetApplicationFolder("");
            DialogResult dlgResult = theDialog.ShowDialog();            
            try
            {
                if (dlgResult == DialogResult.Cancel)
                    return;
                if (dlgResult == DialogResult.OK)
                {
                    string tableFileName = theDialog.FileName;                    
                    // Any extension the user typed is replaced: C:\Data\shop.txt becomes
                    // C:\Data\shop.sotx, and shop becomes shop.sotx.
                    tableFileName = Path.ChangeExtension(tableFileName, null);
                    tableFileName += stdtableExtension;
                    // The bound table is written as it stands, unsorted unlike SaveData. Its name
                    // is reset first so LoadData can read the file back.
                    DataTable data = (DataTable)c1FlexGridPartView.DataSource;
                    data.TableName = stdoptionTableName;                    
                        data.WriteXml(tableFileName, XmlWriteMode.WriteSchema);
                    optionsTableName.Text = tableFileName;
                    // The new file becomes the remembered table, so later add methods and SaveData
                    // target it.
                    Settings.Default.LastUsedStandardOptionTable = tableFileName;
                    Settings.Default.Save();
                    // If the previously shown file's name begins with the fixed prefix, that file
                    // is deleted once the new copy has been written.
                    string szOldSORT = Path.GetFileName(szname);
                    if(szOldSORT.StartsWith("ProjectSpec5"))
                        File.Delete(szname);
                }
            }
            catch (SystemException ex)
            {
                // Only SystemException is caught, and the message includes the full exception
                // text.
                MessageBox.Show("SaveAs operation failed: " + ex.ToString());
            }
        }

        /// <summary>
        /// Routes by extension. A .sotx file, in any letter case, is loaded and remembered. A .sot
        /// file goes through the text import, which asks for confirmation, empties the current
        /// table and leaves the remembered path unchanged.
        /// </summary>
        private void openFileButton_Click_1(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                string appPath = GetApplicationFolder("");
                openFileDialog1.InitialDirectory = appPath;
                openFileDialog1.Filter = "Option Files (*.sotx;*.sot)|*.sotx;*.sot|Spec5 sotx Files (*.sotx)|*.sotx|Spec4 sot files (*.sot)|*.sot";
                openFileDialog1.FilterIndex = 0;               
                openFileDialog1.RestoreDirectory = true;                
                DialogResult dlgResult = openFileDialog1.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    string szFilename = openFileDialog1.FileName;
                    string extention = Path.GetExtension(openFileDialog1.FileName);
                    if (string.Equals(extention, stdtableExtension, StringComparison.OrdinalIgnoreCase))
                    {
                        LoadData(szFilename);
                        Settings.Default.LastUsedStandardOptionTable = openFileDialog1.FileName;
                        Settings.Default.Save();
                    }
                    else
                    {
                        if (extention.ToLower () == ".sot")
                        {                            
                            loadSpec4StandardOptions(szFilename);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the remembered path exactly as stored, which is "" after Unload. A settings
        /// failure also gives "".
        /// </summary>
        public string GetCurrentStandardOptionTableName()
        {
            string retVal = defaultStdOptTable;
            try
            {                
                    retVal = Settings.Default.LastUsedStandardOptionTable;
                return retVal;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the full appplication path to the standard option library
        /// It includes the file name as part of the path
        /// </summary>
        /// <returns></returns>
        public string GetCurrentStandardOptionTableNameFullPath()
        {
            try
            {                
                // A rooted path is returned as it is. A bare name is placed in the application
                // folder, so "mine.sotx" becomes that folder plus \mine.sotx. An empty setting
                // yields the folder path alone.
                string retVal = Path.IsPathRooted(Settings.Default.LastUsedStandardOptionTable) ? Settings.Default.LastUsedStandardOptionTable : GetApplicationFolder(Settings.Default.LastUsedStandardOptionTable);
                return retVal;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Only records the path; nothing is loaded until a later LoadData, and failures are
        /// ignored.
        /// </summary>
        public void SetCurrentStandardOptionTableName(string in_Filename)
        {
            try
            {                
                Settings.Default.LastUsedStandardOptionTable = in_Filename;
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sets the directory path for the project.spec folder
        /// </summary>
        /// <param name="in_location"></param>
        public void SetStandardOptionLocation(string in_location)
        {
            try
            {
                // A folder that does not exist is ignored silently, and the stored location stays
                // unchanged.
                if (Directory.Exists(in_location))
                {
                    Settings.Default.StandardOptionLocation = in_location;
                    Settings.Default.Save();
                }
                
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Reloads the current file, then copies each row into a StandardOptionsTable. DBNull cells
        /// are skipped, so those properties keep whatever the new object starts with.
        /// </summary>
        public List<StandardOptionsTable> GetStandardOptionList()
        {
            List<StandardOptionsTable> stdOptList = new List<StandardOptionsTable>();
            try
            {
                string tableFileName = GetCurrentStandardOptionTableName();
                LoadData(tableFileName);
                // The part grid's DataSource is the table LoadData has just bound, so this reads
                // the freshly loaded rows.
                DataTable table = (DataTable)c1FlexGridPartView.DataSource;
                table.TableName = stdoptionTableName;
                for (int rowCounter = 0; rowCounter < table.Rows.Count; rowCounter++)
                {
                    StandardOptionsTable myOptions = new StandardOptionsTable();
                    object rawValue = null;
                    rawValue = table.Rows[rowCounter][partColName];                    
                    if (rawValue != DBNull.Value)
                    {
                        myOptions.PartNumber = (string)rawValue;
                    }
                    rawValue = table.Rows[rowCounter][entColName];
                    if (rawValue != DBNull.Value)                    
                    {
                        myOptions.EnterpriseCode = (string)rawValue;
                    }                    
                    rawValue = table.Rows[rowCounter][catColName];
                    if (rawValue != DBNull.Value)                    
                    {
                        myOptions.CatalogCode = (string)rawValue;
                    }
                    rawValue = table.Rows[rowCounter][tag1ColName];
                    if (rawValue != DBNull.Value)
                    {
                        myOptions.Tag1 = (string)rawValue;
                    }
                    rawValue = table.Rows[rowCounter][tag2ColName];
                    if (rawValue != DBNull.Value)                    
                    {
                        myOptions.Tag2 = (string)rawValue;
                    }
                    rawValue = table.Rows[rowCounter]["TAG3"];
                    if (rawValue != DBNull.Value)                    
                    {
                        myOptions.Tag3 = (string)rawValue;
                    }
                    rawValue = table.Rows[rowCounter]["TAG4"];
                    if (rawValue != DBNull.Value)                    
                    {
                        myOptions.Tag4 = (string)rawValue;
                    }
                    rawValue = table.Rows[rowCounter][tag5ColName];
                    if (rawValue != DBNull.Value)                    
                    {
                        myOptions.Tag5 = (string)rawValue;
                    }
                    rawValue = table.Rows[rowCounter][optCodeColName];
                    if (rawValue != DBNull.Value)                    
                    {
                        myOptions.OptionCode = (string)rawValue;
                    }
                    rawValue = table.Rows[rowCounter][optDescColName];
                    if (rawValue != DBNull.Value)                    
                    {
                        myOptions.OptionDescription = (string)rawValue;
                    }
                    stdOptList.Add(myOptions);
                }
                return stdOptList;
            }
            catch (Exception ex)
            {
                // On failure, the entries built so far are returned.
                return stdOptList;
            }
        }

        /// <summary>
        /// Reloads the current file and returns the bound table itself. The caller's edits
        /// therefore show in the grids and are written by the next save, until a later LoadData
        /// swaps in a new instance.
        /// </summary>
        public DataTable GetStandardOptionTable()
        {
            DataTable retVal = new DataTable();
            retVal.TableName = stdoptionTableName;
            try
            {
                string tableFileName = GetCurrentStandardOptionTableName();
                LoadData(tableFileName);
                retVal = (DataTable)c1FlexGridPartView.DataSource;
                return retVal;
            }
            catch (Exception ex)
            {
                // If loading fails before the assignment, the empty table named StandardOptions
                // created above is returned.
                return retVal;
            }
        }

        /// <summary>
        /// Runs when the form is first shown: sizes rows for the DPI, loads the remembered table,
        /// restores the tag setting and attaches the grid drawing and selection handlers.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            ApplyDpiGridSizing();
            string stdOptTableName = Settings.Default.LastUsedStandardOptionTable;
            LoadData(stdOptTableName);
                    
            // This overwrites the path LoadData displayed with the raw setting, so an empty
            // setting shows no name even though the default file was opened.
            optionsTableName.Text = stdOptTableName;

            tagDisplayCheckBox.Checked = Settings.Default.DisplayTags;
            // Tag columns start hidden or shown as they were when the form was last closed with
            // the Close button.
            TagDisplay(tagDisplayCheckBox.Checked);

            c1FlexGridPartView.AutoSizeCol(c1FlexGridPartView.Cols[partColName].Index);
            m_formloaded = true;
            // Adding cell handling when partNumber field for the project/dataset is empty
            BackgroundColor = SystemColors.Control;
            // Owner drawing lets c1FlexGridPartView_OwnerDrawCell hide the part number on data
            // rows below their tree node.
            c1FlexGridPartView.DrawMode = C1.Win.FlexGrid.DrawModeEnum.OwnerDraw;
            c1FlexGridPartView.OwnerDrawCell += c1FlexGridPartView_OwnerDrawCell;
            c1FlexGridPartView.BeforeSelChange += flexGrid_BeforeSelChange;
            c1FlexGridOptionsView.BeforeSelChange += flexGrid_BeforeSelChange;

        }

        private void c1FlexGridPartView_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Measuring passes are left to the default handling.
            if (!e.Measuring)
            {
                // On data rows, as opposed to tree nodes, only the background and border are drawn
                // in the part column. The part number therefore shows once on its node row rather
                // than on every option row.
                if (e.Col == c1FlexGridPartView.Cols[partColName].Index && !c1FlexGridPartView.Rows[e.Row].IsNode)
                {
                    e.DrawCell(DrawCellFlags.Background | DrawCellFlags.Border);
                }
            }
        }

        /// <summary>
        /// Rebuilds the grouping: clears old node rows, then inserts a node above each run of rows
        /// with the same PART_NUM, captioned with the count of rows in that run.
        /// </summary>
        private void ApplyTreeFilter(bool withCaption)
        {
            c1FlexGridPartView.Tree.LineColor = Color.Black;
            c1FlexGridPartView.Tree.Indent = 30;
            c1FlexGridPartView.Tree.Style = TreeStyleFlags.Symbols | TreeStyleFlags.Lines;
            c1FlexGridPartView.Tree.Column = 1;
            c1FlexGridPartView.AllowMerging = AllowMergingEnum.Nodes;
            // highlight subtotal rows with gray background and bold font            
            CellStyle s = c1FlexGridPartView.Styles[CellStyleEnum.Subtotal0];
            s.BackColor = Color.Gray;
            s.ForeColor = Color.White;
            s.Font = new Font(c1FlexGridPartView.Font, FontStyle.Bold);
            
            // add subtotals that use one aggregate function on one column
            c1FlexGridPartView.BeginUpdate();
            // Clearing first stops node rows from an earlier call from stacking up.
            c1FlexGridPartView.Subtotal(AggregateEnum.Clear);
            string valueMask = "{0}";
            int dataColumn = c1FlexGridPartView.Cols[optionCountCol].SafeIndex;
            // Subtotal groups consecutive rows only. A, A, B gives nodes A (2) and B (1), but A,
            // B, A gives three nodes. Files written by SaveData are sorted by part, so they load
            // grouped.
            c1FlexGridPartView.Subtotal(AggregateEnum.Count, 0, partColName, optionCountCol, valueMask);
            c1FlexGridPartView.AutoSizeCols(1, 3, 30);

            // Node rows are auto-sized so their bold captions fit.
            foreach (Row row in c1FlexGridPartView.Rows)
            {
                if (row.IsNode)
                {
                    c1FlexGridPartView.AutoSizeRow(row.Index);
                }
            }
            c1FlexGridPartView.EndUpdate();

            // Shows the tree expanded to level 1.
            c1FlexGridPartView.Tree.Show(1);            
            c1FlexGridPartView.AutoSizeCol(c1FlexGridPartView.Tree.Column);
        }

        /// <summary>
        /// Removes the node rows and the tree column, leaving a flat list until ApplyTreeFilter
        /// runs again.
        /// </summary>
        private void ClearTreeView()
        {
            c1FlexGridPartView.BeginUpdate();
            c1FlexGridPartView.Subtotal(AggregateEnum.Clear);
            c1FlexGridPartView.Tree.Column = -1;
            c1FlexGridPartView.AutoSizeCol(0);
            c1FlexGridPartView.EndUpdate();
        }

        /// <summary>
        /// Lets the user pick a file and loads it, returning true on OK. The choice is not
        /// remembered, so a save through the Close button writes these rows into the remembered
        /// file, and add methods reload from that file.
        /// </summary>
        public bool LoadFromFile(string in_fileName)
        {
            bool returnValue = false;            
            try
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                string appPath = GetApplicationFolder(ApplicationFolder);
                openFileDialog1.InitialDirectory = appPath;
                openFileDialog1.Filter = "Spec5 sotx Files (*.sotx)|*.sotx|All files (*.*)|*.*";
                openFileDialog1.FilterIndex = 0;
                openFileDialog1.RestoreDirectory = true;
                DialogResult dlgResult = openFileDialog1.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    LoadData(openFileDialog1.FileName);
                    returnValue = true;
                }
                
                return returnValue;
            }
            catch (Exception ex)
            {                
                return returnValue;
            }
        }

        /// <summary>
        /// Imports a line-based option file after confirmation. Each line before one whose key is
        /// NumRows holds key=value. The value is split by the delimiter into fields that begin with
        /// a two-character label, and each line becomes one row per option code.
        /// </summary>
        public void loadSpec4StandardOptions(string in_fileName)
        {
            string[] data = null;
            string workFileName = in_fileName;

            if (File.Exists(workFileName))
            {
                // Clear existing table                
                bool bGood = false;
                string line;
                string delimiter = "�";
                string[] delim = new[] { delimiter };
                // If the user declines, the method returns before anything changes.
                if (MessageBox.Show("Opening this file replaces the current standard options table. \nCurrent data will be lost.",
                                    "Open Standard Options", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;
                // The current table is emptied and saved before the import, so the remembered file
                // stays empty until the next save.
                ClearCurrentTable();
                using (StreamReader sr = new StreamReader(workFileName))
                {
                    while (!bGood)
                    {
                        line = sr.ReadLine();
                        if (line == null)
                            break;
                        // Trailing whitespace is trimmed so the section-header comparison and the
                        // keys match.
                        line = line.TrimEnd();
                        // skip the section header line
                        if (line != "[SORT FORMAT]")                            
                        {
                            string firstWord = "";
                            string sndWord = "";
                            string[] words = new string[] { };
                            if (line.Contains("="))
                            {                                
                                // Text after a second '=' is dropped, because only words[1] is
                                // used. A line without '=' gives no fields and adds no rows.
                                words = line.Split('=');
                                firstWord = words[0];
                                if (words[1].Length > 0)
                                    sndWord = words[1];
                            }
                                        
                            // A NumRows key marks the end of the option lines.
                            if (firstWord == "NumRows")
                            {
                                bGood = true;
                                break;
                            }
                            if (!bGood)
                            {
                                List<StandardOptionSet> optionList = new List<StandardOptionSet>();
                                List<string> optCodeList = new List<string>();
                                string descString = "";

                                data = sndWord.Split(delim, StringSplitOptions.None);
                                StandardOptionsTable workOption = new StandardOptionsTable();
                                string collabels = "";
                                string collabelData = "";
                                for (int counter = 0; counter < data.Length; counter++)
                                {
                                    if(data[counter] != "")
                                    {
                                        // A field starting with '-' sets the label from its first
                                        // two characters, and the rest is the value. A field
                                        // without '-' reuses the label from the previous field on
                                        // the same line.
                                        if(data[counter].Substring(0,1) == "-")
                                        {
                                            collabels = data[counter].Substring(0, 2);
                                            collabelData = data[counter].Substring(2);
                                        }                                                               
                                        else
                                        {
                                            collabelData = data[counter];
                                        }
                                        // Unknown labels are ignored, and no label sets the
                                        // catalog code. -C fields collect option codes, and -D
                                        // holds all descriptions in one field.
                                        switch (collabels) 
                                        {
                                            case "-p":
                                                {
                                                    workOption.PartNumber = collabelData;
                                                    break;
                                                }
                                            case "-m":
                                                {
                                                    workOption.EnterpriseCode = collabelData;
                                                    break;
                                                }
                                            case "-T":
                                                {
                                                    workOption.Tag1 = collabelData;
                                                    break;
                                                }
                                            case "-Y":
                                                {
                                                    workOption.Tag2 = collabelData;
                                                    break;
                                                }
                                            case "-Z":
                                                {
                                                    workOption.Tag3 = collabelData;
                                                    break;
                                                }
                                            case "-X":
                                                {
                                                    workOption.Tag4 = collabelData;
                                                    break;
                                                }
                                            case "-W":
                                                {
                                                    workOption.Tag5 = collabelData;
                                                    break;
                                                }
                                            case "-C":
                                                {
                                                    optCodeList.Add(collabelData);
                                                    break;
                                                }
                                            case "-D":
                                                {
                                                    descString = collabelData;
                                                    break;
                                                }                                        
                                        }
                                    }
                                }
                                string[] descList;
                                string descPattern = "|";
                                char[] scnPattchar = descPattern.ToCharArray();
                                // Descriptions pair with codes by position: fields -pAB12, -CX1,
                                // -CX2 and -DRed|Blue give the rows (AB12, X1, Red) and (AB12, X2,
                                // Blue). A code without a matching description gets "".
                                descList = descString.Split(scnPattchar, StringSplitOptions.None);
                                for (int counter = 0; counter < optCodeList.Count(); counter ++ )
                                {
                                    workOption.OptionCode = optCodeList[counter];
                                    workOption.OptionDescription = counter < descList.Length ? descList[counter] : "";
                                    // Rows go into the shared table, which ClearCurrentTable
                                    // emptied but left bound, so the grids show them. Nothing is
                                    // written to disk here.
                                    globalstandardOptionDataTable.Rows.Add(
                                        workOption.PartNumber,
                                        workOption.EnterpriseCode,
                                        workOption.CatalogCode,
                                        workOption.Tag1,
                                        workOption.Tag2,
                                        workOption.Tag3,
                                        workOption.Tag4,
                                        workOption.Tag5,
                                        workOption.OptionCode,
                                        workOption.OptionDescription,
                                        0);

                                }                                

                            }
                        }
                    }
                    // The grids are prepared again so the tree nodes reflect the imported rows.
                    PreparePartViewGrid ();
                    PrepareOptionViewGrid();                    
                    // The text box shows the source file, but the remembered path is unchanged, so
                    // a later save writes these rows to the previously remembered file.
                    optionsTableName.Text = in_fileName;
                }
            }
        }

        private void checkBoxTreeView_CheckedChanged(object sender, EventArgs e)
        {
            
            // Checked rebuilds the part nodes; unchecked removes them.
            if (checkBoxTreeView.Checked)
            {
                ApplyTreeFilter(true);
            }
            if(!checkBoxTreeView.Checked)
            {
                ClearTreeView();
            }
            
        }

        /// <summary>
        /// Applies the tag visibility to both grids, then resizes the part grid's columns to fit
        /// the new set.
        /// </summary>
        private void tagDisplayCheckBox_Click(object sender, EventArgs e)
        {
            if (tagDisplayCheckBox.Checked)
            {
                TagDisplay(true);
            }
            else
            {
                TagDisplay(false);
            }

            c1FlexGridPartView.AutoSizeCols();
            
        }

        /// <summary>
        /// Gives all five tag columns in both grids the same visibility and returns the value
        /// passed in.
        /// </summary>
        private bool TagDisplay(bool visible)
        {
            
            c1FlexGridPartView.Cols[tag1ColName].Visible = visible;
            c1FlexGridPartView.Cols[tag2ColName].Visible = visible;
            c1FlexGridPartView.Cols[tag3ColName].Visible = visible;
            c1FlexGridPartView.Cols[tag4ColName].Visible = visible;
            c1FlexGridPartView.Cols[tag5ColName].Visible = visible;
            
            c1FlexGridOptionsView.Cols[tag1ColName].Visible = visible;
            c1FlexGridOptionsView.Cols[tag2ColName].Visible = visible;
            c1FlexGridOptionsView.Cols[tag3ColName].Visible = visible;
            c1FlexGridOptionsView.Cols[tag4ColName].Visible = visible;
            c1FlexGridOptionsView.Cols[tag5ColName].Visible = visible;
            

            return visible;
        }

        private void c1FlexGridPartView_AfterAddRow(object sender, RowColEventArgs e)
        {
            InitializeAddedRow((C1FlexGrid)sender);
        }

        /// <summary>
        /// Fills the new row's cells with defaults chosen by column type, because the lookups cast
        /// cells straight to string. The added row is taken at Count - 2, one above the grid's last
        /// row.
        /// </summary>
        private void InitializeAddedRow(C1FlexGrid in_theGrid)
        {
            var datarow = in_theGrid.Rows[in_theGrid.Rows.Count - 2].DataSource as DataRowView;
            var row = datarow.Row;
            var table = row.Table;

            for (int i = 0; i < table.Columns.Count; i++)
            {
                var t = table.Columns[i].DataType;
                var tn = t.Name;
                var tp = table.Columns[i].GetType();

                // For this table, string columns get "" and OPT_COUNT_COL gets 0. Types without a
                // case, such as Int16 or Single, are left as they are.
                switch (Type.GetTypeCode(t))
                {
                    case TypeCode.Int32:
                    case TypeCode.UInt32:
                    case TypeCode.Int64:
                    case TypeCode.UInt64:
                        row[table.Columns[i]] = 0;
                        break;
                    case TypeCode.String:
                        row[table.Columns[i]] = "";
                        break;
                    case TypeCode.Double:
                    case TypeCode.Decimal:
                        row[table.Columns[i]] = 0.0;
                        break;
                    case TypeCode.Boolean:
                        row[table.Columns[i]] = false;
                        break;
                    case TypeCode.Object:
                        row[table.Columns[i]] = null;
                        break;
                    case TypeCode.DateTime:
                        row[table.Columns[i]] = DateTime.Now;
                        break;
                }
            }
        }

        private void c1FlexGridOptionsView_AfterAddRow(object sender, RowColEventArgs e)
        {
            InitializeAddedRow((C1FlexGrid)sender);
        }

        /// <summary>
        /// Deletes the row at the top of the selection in whichever grid has focus. The change
        /// stays in memory until the next save, and errors are ignored.
        /// </summary>
        private void toolStripMenuItemDeleteRow_Click(object sender, EventArgs e)
        {            
            try
            {                
                string sztest = ActiveControl.Name;
                if (ActiveControl is C1FlexGrid)
                {
                    C1FlexGrid grid = (C1FlexGrid)ActiveControl;
                    CellRange sel = grid.Selection;
                    // if nothing is selected then , the following does not work
                    grid.RemoveItem(sel.r1);
                }               

            }
            catch (Exception ex)
            {
            }
        }

        private void flexGrid_BeforeSelChange(object sender, RangeEventArgs e)
        {
            C1FlexGrid flexGrid = (C1FlexGrid)sender;
            // A multi-cell selection hides the focus rectangle and colours the row header like the
            // highlight. A single cell restores the light focus rectangle and the fixed-cell
            // header colour.
            if (!e.NewRange.IsSingleCell)
            {
                flexGrid.FocusRect = FocusRectEnum.None;
                // highlight row indicator
                flexGrid.Styles.SelectedRowHeader.BackColor = flexGrid.Styles.Highlight.BackColor;
            }
            else
            {
                flexGrid.FocusRect = FocusRectEnum.Light;
                flexGrid.Styles.SelectedRowHeader.BackColor = flexGrid.Styles.Fixed.BackColor;
            }
        }

        private void generic_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {              
                // The help file is looked for in a Help folder beside the running assembly.
                string helpFile = GetExecutingFolder("Help\\Spec Help File.chm");
                // Help topic for standard options
                string helpCtx = "12";
                // If the file is missing, a short message is shown instead of failing.
                if (File.Exists(helpFile))
                {
                    Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, helpCtx);
                }
                else
                {
                    MessageBox.Show("No Help available for this dialog. ");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problems launch help for Standard Options: " + ex.ToString());
            }
        }


        /// <summary>
        /// Builds a path by joining the running assembly's folder and the given relative name with
        /// a backslash.
        /// </summary>
        private string GetExecutingFolder(string in_fileName)
        {
            try
            {
                string retVal = "";                
                retVal = Assembly.GetExecutingAssembly().Location;
                retVal = Path.GetDirectoryName(retVal);
                retVal = retVal + "\\" + in_fileName;
                return retVal;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Wired to SelectedIndexChanged. Setting Checked raises checkBoxTreeView_CheckedChanged,
        /// so moving to the Options tab removes the part grid's node rows, and moving back rebuilds
        /// them.
        /// </summary>
        private void tabControl1_TabIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPagePartNumber)
            {
                checkBoxTreeView.Checked = true;
                checkBoxTreeView.Enabled = true;
            }
            else if (tabControl1.SelectedTab == tabPageOptions)
            {
                checkBoxTreeView.Checked = false;
                checkBoxTreeView.Enabled = false;
            }
        }

        /// <summary>
        /// Saves first so edits are kept, then empties the table in place and forgets the path.
        /// After that, SaveData writes nothing, while the methods that reload fall back to the
        /// default file.
        /// </summary>
        private void Unloadtablebutton_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show("This unload the current standard options table. ",
                                                                        "Unload Standard Options", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    string tableFileName = GetCurrentStandardOptionTableName();
                    SaveData(tableFileName);
                    globalstandardOptionDataTable.Clear();
                    optionsTableName.Text = "";
                    SetCurrentStandardOptionTableName("");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Holds the designer's components so Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: buttons docked at the bottom, the table name and check boxes at the
        /// top, and a tab control holding the two grids. The grids share one context menu and start
        /// at BaseGridRowHeight96Dpi. The form is TopMost, and the Close button carries
        /// DialogResult.OK for callers that show the form modally.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.unloadtablebutton = new System.Windows.Forms.Button();
            this.openFileButton = new System.Windows.Forms.Button();
            this.saveAsButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
            this.checkBoxTreeView = new System.Windows.Forms.CheckBox();
            this.optionsTableName = new System.Windows.Forms.TextBox();
            this.tablenameLabel = new System.Windows.Forms.Label();
            this.tagDisplayCheckBox = new System.Windows.Forms.CheckBox();
            this.c1FlexGridPartView = new C1.Win.FlexGrid.C1FlexGrid();
            this.contextMenuStripForGrids = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDeleteRow = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tabPagePartNumber = new System.Windows.Forms.TabPage();
            this.tabPageOptions = new System.Windows.Forms.TabPage();
            this.c1FlexGridOptionsView = new C1.Win.FlexGrid.C1FlexGrid();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.c1ThemeController1 = new C1.Win.Themes.C1ThemeController();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridPartView)).BeginInit();
            this.contextMenuStripForGrids.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPagePartNumber.SuspendLayout();
            this.tabPageOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridOptionsView)).BeginInit();
            this.tabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.unloadtablebutton);
            this.groupBox1.Controls.Add(this.openFileButton);
            this.groupBox1.Controls.Add(this.saveAsButton);
            this.groupBox1.Controls.Add(this.closeButton);
            this.groupBox1.Controls.Add(this.clearButton);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(0, 414);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1040, 57);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            // 
            // unloadtablebutton
            // 
            this.unloadtablebutton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.unloadtablebutton.Location = new System.Drawing.Point(702, 18);
            this.unloadtablebutton.Name = "unloadtablebutton";
            this.unloadtablebutton.Size = new System.Drawing.Size(75, 23);
            this.unloadtablebutton.TabIndex = 5;
            this.unloadtablebutton.Text = "Unload";
            this.unloadtablebutton.UseVisualStyleBackColor = true;
            this.unloadtablebutton.Click += new System.EventHandler(this.Unloadtablebutton_Click);
            // 
            // openFileButton
            // 
            this.openFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.openFileButton.Location = new System.Drawing.Point(783, 18);
            this.openFileButton.Name = "openFileButton";
            this.openFileButton.Size = new System.Drawing.Size(75, 23);
            this.openFileButton.TabIndex = 4;
            this.openFileButton.Text = "Open";
            this.openFileButton.UseVisualStyleBackColor = true;
            this.openFileButton.Click += new System.EventHandler(this.openFileButton_Click_1);
            // 
            // saveAsButton
            // 
            this.saveAsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveAsButton.Location = new System.Drawing.Point(867, 18);
            this.saveAsButton.Name = "saveAsButton";
            this.saveAsButton.Size = new System.Drawing.Size(75, 23);
            this.saveAsButton.TabIndex = 2;
            this.saveAsButton.Text = "Save As";
            this.saveAsButton.UseVisualStyleBackColor = true;
            this.saveAsButton.Click += new System.EventHandler(this.saveAsButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Location = new System.Drawing.Point(951, 18);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 1;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // clearButton
            // 
            this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.clearButton.Location = new System.Drawing.Point(8, 18);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(75, 23);
            this.clearButton.TabIndex = 3;
            this.clearButton.Text = "Clear";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // checkBoxTreeView
            // 
            this.checkBoxTreeView.AutoSize = true;
            this.checkBoxTreeView.Checked = true;
            this.checkBoxTreeView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTreeView.Location = new System.Drawing.Point(948, 25);
            this.checkBoxTreeView.Name = "checkBoxTreeView";
            this.checkBoxTreeView.Size = new System.Drawing.Size(74, 17);
            this.checkBoxTreeView.TabIndex = 13;
            this.checkBoxTreeView.Text = "Tree View";
            this.checkBoxTreeView.UseVisualStyleBackColor = true;
            this.checkBoxTreeView.CheckedChanged += new System.EventHandler(this.checkBoxTreeView_CheckedChanged);
            // 
            // optionsTableName
            // 
            this.optionsTableName.BackColor = System.Drawing.SystemColors.HighlightText;
            this.optionsTableName.Location = new System.Drawing.Point(91, 22);
            this.optionsTableName.Name = "optionsTableName";
            this.optionsTableName.ReadOnly = true;
            this.optionsTableName.Size = new System.Drawing.Size(736, 20);
            this.optionsTableName.TabIndex = 8;
            // 
            // tablenameLabel
            // 
            this.tablenameLabel.AutoSize = true;
            this.tablenameLabel.Location = new System.Drawing.Point(17, 25);
            this.tablenameLabel.Name = "tablenameLabel";
            this.tablenameLabel.Size = new System.Drawing.Size(68, 13);
            this.tablenameLabel.TabIndex = 9;
            this.tablenameLabel.Text = "Table Name:";
            // 
            // tagDisplayCheckBox
            // 
            this.tagDisplayCheckBox.AutoSize = true;
            this.tagDisplayCheckBox.Location = new System.Drawing.Point(845, 25);
            this.tagDisplayCheckBox.Name = "tagDisplayCheckBox";
            this.tagDisplayCheckBox.Size = new System.Drawing.Size(87, 17);
            this.tagDisplayCheckBox.TabIndex = 10;
            this.tagDisplayCheckBox.Text = "Display Tags";
            this.tagDisplayCheckBox.UseVisualStyleBackColor = true;
            this.tagDisplayCheckBox.Click += new System.EventHandler(this.tagDisplayCheckBox_Click);
            // 
            // c1FlexGridPartView
            // 
            this.c1FlexGridPartView.AllowDelete = true;
            this.c1FlexGridPartView.AllowDragging = C1.Win.FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridPartView.AllowEditing = false;
            this.c1FlexGridPartView.AllowSorting = C1.Win.FlexGrid.AllowSortingEnum.None;
            this.c1FlexGridPartView.AutoClipboard = true;
            this.c1FlexGridPartView.AutoSearch = C1.Win.FlexGrid.AutoSearchEnum.FromTop;
            this.c1FlexGridPartView.ColumnInfo = resources.GetString("c1FlexGridPartView.ColumnInfo");
            this.c1FlexGridPartView.ColumnPickerInfo.SearchMode = C1.Win.FlexGrid.ColumnPickerSearchMode.None;
            this.c1FlexGridPartView.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.c1FlexGridPartView.ColumnPickerInfo.ShowToolButton = false;
            this.c1FlexGridPartView.ContextMenuStrip = this.contextMenuStripForGrids;
            this.c1FlexGridPartView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridPartView.ExtendLastCol = true;
            this.c1FlexGridPartView.KeyActionTab = C1.Win.FlexGrid.KeyActionEnum.MoveAcross;
            this.c1FlexGridPartView.Location = new System.Drawing.Point(3, 3);
            this.c1FlexGridPartView.Name = "c1FlexGridPartView";
            this.c1FlexGridPartView.Rows.DefaultSize = BaseGridRowHeight96Dpi;
            this.c1FlexGridPartView.ShowThemedHeaders = C1.Win.FlexGrid.ShowThemedHeadersEnum.Columns;
            this.c1FlexGridPartView.Size = new System.Drawing.Size(1026, 316);
            this.c1FlexGridPartView.TabIndex = 12;
            this.c1ThemeController1.SetTheme(this.c1FlexGridPartView, "(default)");
            this.c1FlexGridPartView.Tree.LineColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.c1FlexGridPartView.AfterAddRow += new C1.Win.FlexGrid.RowColEventHandler(this.c1FlexGridPartView_AfterAddRow);
            // 
            // contextMenuStripForGrids
            // 
            this.contextMenuStripForGrids.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDeleteRow});
            this.contextMenuStripForGrids.Name = "contextMenuStrip1";
            this.contextMenuStripForGrids.Size = new System.Drawing.Size(181, 26);
            // 
            // toolStripMenuItemDeleteRow
            // 
            this.toolStripMenuItemDeleteRow.Name = "toolStripMenuItemDeleteRow";
            this.toolStripMenuItemDeleteRow.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemDeleteRow.Text = "Delete Selected Row";
            this.toolStripMenuItemDeleteRow.Click += new System.EventHandler(this.toolStripMenuItemDeleteRow_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.White;
            this.groupBox2.Controls.Add(this.checkBoxTreeView);
            this.groupBox2.Controls.Add(this.optionsTableName);
            this.groupBox2.Controls.Add(this.tagDisplayCheckBox);
            this.groupBox2.Controls.Add(this.tablenameLabel);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1040, 66);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            // 
            // tabPagePartNumber
            // 
            this.tabPagePartNumber.Controls.Add(this.c1FlexGridPartView);
            this.tabPagePartNumber.Location = new System.Drawing.Point(4, 22);
            this.tabPagePartNumber.Name = "tabPagePartNumber";
            this.tabPagePartNumber.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePartNumber.Size = new System.Drawing.Size(1032, 322);
            this.tabPagePartNumber.TabIndex = 0;
            this.tabPagePartNumber.Text = "Part Number";
            this.tabPagePartNumber.UseVisualStyleBackColor = true;
            // 
            // tabPageOptions
            // 
            this.tabPageOptions.Controls.Add(this.c1FlexGridOptionsView);
            this.tabPageOptions.Location = new System.Drawing.Point(4, 22);
            this.tabPageOptions.Name = "tabPageOptions";
            this.tabPageOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOptions.Size = new System.Drawing.Size(1032, 322);
            this.tabPageOptions.TabIndex = 1;
            this.tabPageOptions.Text = "Options";
            this.tabPageOptions.UseVisualStyleBackColor = true;
            // 
            // c1FlexGridOptionsView
            // 
            this.c1FlexGridOptionsView.AllowDelete = true;
            this.c1FlexGridOptionsView.AllowDragging = C1.Win.FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridOptionsView.AllowEditing = false;
            this.c1FlexGridOptionsView.AutoClipboard = true;
            this.c1FlexGridOptionsView.ColumnInfo = "10,1,0,0,0,95,Columns:1{Caption:\"Sample\";}\t";
            this.c1FlexGridOptionsView.ColumnPickerInfo.SearchMode = C1.Win.FlexGrid.ColumnPickerSearchMode.None;
            this.c1FlexGridOptionsView.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.c1FlexGridOptionsView.ColumnPickerInfo.ShowToolButton = false;
            this.c1FlexGridOptionsView.ContextMenuStrip = this.contextMenuStripForGrids;
            this.c1FlexGridOptionsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridOptionsView.ExtendLastCol = true;
            this.c1FlexGridOptionsView.KeyActionTab = C1.Win.FlexGrid.KeyActionEnum.MoveAcross;
            this.c1FlexGridOptionsView.Location = new System.Drawing.Point(3, 3);
            this.c1FlexGridOptionsView.Name = "c1FlexGridOptionsView";
            this.c1FlexGridOptionsView.Rows.DefaultSize = BaseGridRowHeight96Dpi;
            this.c1FlexGridOptionsView.ShowThemedHeaders = C1.Win.FlexGrid.ShowThemedHeadersEnum.Columns;
            this.c1FlexGridOptionsView.Size = new System.Drawing.Size(1026, 316);
            this.c1FlexGridOptionsView.TabIndex = 0;
            this.c1FlexGridOptionsView.AfterAddRow += new C1.Win.FlexGrid.RowColEventHandler(this.c1FlexGridOptionsView_AfterAddRow);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPagePartNumber);
            this.tabControl1.Controls.Add(this.tabPageOptions);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 66);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1040, 348);
            this.tabControl1.TabIndex = 14;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_TabIndexChanged);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1040, 471);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1048, 510);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Standard Option Data Table";
            this.c1ThemeController1.SetTheme(this, "(default)");
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridPartView)).EndInit();
            this.contextMenuStripForGrids.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPagePartNumber.ResumeLayout(false);
            this.tabPageOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridOptionsView)).EndInit();
            this.tabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button openFileButton;
        private System.Windows.Forms.Button saveAsButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.CheckBox tagDisplayCheckBox;
        private System.Windows.Forms.Label tablenameLabel;
        private System.Windows.Forms.TextBox optionsTableName;
        /// <summary>
        /// Its DataSource is the table that SaveData, Save As and GetStandardOptionList read, so
        /// LoadData must have bound it first.
        /// </summary>
        private C1.Win.FlexGrid.C1FlexGrid c1FlexGridPartView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripForGrids;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxTreeView;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPagePartNumber;
        private System.Windows.Forms.TabPage tabPageOptions;
        private C1.Win.FlexGrid.C1FlexGrid c1FlexGridOptionsView;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDeleteRow;
        private System.Windows.Forms.Button unloadtablebutton;
        private C1.Win.Themes.C1ThemeController c1ThemeController1;
    }
}
