/*
 * Collects a chain of configuration choices from the Jalrelix web service and then submits an
 * inbound order built from them. The chosen radio button sets the target system, and
 * btnConfigSetup_Click resets all state, signs the headers and loads the list of setup types. Each
 * btnNext_Click then queries the values for the next type, while
 * cboConfigTypes_SelectedIndexChanged records the user's pick. The form fields ConfigItems,
 * configitemCount, SelectedConfigItemsValues and ResponseConfigItemsData carry that progress
 * between handlers. Connection settings live in static JalrelixDirectLink.HSSWebServices fields
 * that ConfigureHeaderSetup rewrites before each request kind. Create Quote is enabled only after
 * the last Next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;


namespace Fenvalor
{
    public partial class JalrelixDirectLinkMain : Form
    {
        /// <summary>
        /// The checked radio button decides which of these two partners is used. The designer also
        /// pre-fills both TPID boxes with HssReceiverPartner.
        /// </summary>
        const string HssReceiverPartner = "ERPDEV01";
        const string H1ReceiverPartner = "SCSMIG1";

        // Fenvalor headers are 11 custom headers
        private static class FenvalorHeaderBuilder
        {
            /// <summary>
            /// Each call gets a new nonce and request id, so repeated calls never reuse a signature
            /// input. The dictionary ignores case, so a lookup such as "x-fenvalor-callerpartner"
            /// finds the same entry as the mixed-case key.
            /// </summary>
            public static FenvalorHeaderResult BuildHeaders(FenvalorHeaderRequest request)
            {
                var timestamp = JalrelixDirectLink.HSSWebServices.TimeStamp;
                var nonce = Guid.NewGuid().ToString();
                var requestId = Guid.NewGuid().ToString();
                // The field order is timestamp, nonce, request id, service name, service version,
                // caller system, caller partner, receiver system and receiver partner, followed by
                // two empty fields. The text therefore ends in "||", and a verifier must rebuild
                // exactly this order to get the same HMAC.
                var stringToSign = $"{timestamp}|{nonce}|{requestId}|{request.ServiceName}|{request.ServiceVersion}|{request.CallerSystem}|{request.CallerPartner}|{request.ReceiverSystem}|{request.ReceiverPartner}|{""}|{""}";

                var signature = CreateHmacSha256Base64(stringToSign, request.SignatureKeyBase64);

                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    ["X-Fenvalor-CallerPartner"] = request.CallerPartner,
                    ["X-Fenvalor-CallerSystem"] = request.CallerSystem,
                    ["X-Fenvalor-ReceiverPartner"] = request.ReceiverPartner,
                    ["X-Fenvalor-ReceiverSystem"] = request.ReceiverSystem,
                    ["X-Fenvalor-ServiceName"] = request.ServiceName,
                    ["X-Fenvalor-ServiceVersion"] = request.ServiceVersion,
                    ["X-Fenvalor-Nonce"] = nonce,
                    ["X-Fenvalor-RequestID"] = requestId,
                    ["X-Fenvalor-Timestamp"] = timestamp,
                    ["X-Fenvalor-SignatureMethod"] = "HMACSHA256",
                    ["X-Fenvalor-Signature"] = signature
                };

                return new FenvalorHeaderResult
                {
                    SignatureMethod = "HMACSHA256",
                    Headers = headers
                };
            }

            /// <summary>
            /// The key is Base64-decoded, so key text that is not valid Base64 makes
            /// Convert.FromBase64String throw FormatException. The calling click handler catches
            /// and shows it. HMAC-SHA256 yields 32 bytes, which Base64-encode to a 44-character
            /// signature.
            /// </summary>
            private static string CreateHmacSha256Base64(string value, string base64Key)
            {
                var keyBytes = Convert.FromBase64String(base64Key);
                var textBytes = Encoding.UTF8.GetBytes(value);

                using (var hmac = new HMACSHA256(keyBytes))
                {
                    var hash = hmac.ComputeHash(textBytes);
                    return Convert.ToBase64String(hash);
                }
            }
        }

        /// <summary>
        /// All properties are init-only, so a request is fixed once its object initializer in
        /// ConfigureHeaderSetup has run.
        /// </summary>
        private sealed class FenvalorHeaderRequest
        {
            public string CallerSystem { get; init; }
            public string CallerPartner { get; init; }
            public string ReceiverSystem { get; init; }
            public string ReceiverPartner { get; init; }
            public string ServiceName { get; init; }
            public string ServiceVersion { get; init; }
            public string SignatureKeyBase64 { get; init; }
        }

        private sealed class FenvalorHeaderResult
        {
            public string SignatureMethod { get; init; }
            public IReadOnlyDictionary<string, string> Headers { get; init; }
        }

        // Accept input
        private List<JalrelixOrderLineItemData> OrderLineItemList = new List<JalrelixOrderLineItemData>();

        // Store response for config setup
        private List<JalrelixDirectLink.ConfigItemsType> ConfigItems = new List<JalrelixDirectLink.ConfigItemsType>();
        /// <summary>
        /// Holds one entry per setup type the user has picked, because a re-pick replaces the old
        /// one. Each later inquiry and the final order XML receive this list.
        /// </summary>
        private List<JalrelixDirectLink.ConfigItemsValue> SelectedConfigItemsValues = new List<JalrelixDirectLink.ConfigItemsValue>();
        /// <summary>
        /// Holds the id/description pairs currently shown in cboConfigTypes, so a picked
        /// description can be mapped back to its id.
        /// </summary>
        private List<JalrelixDirectLink.ConfigItemsData> ResponseConfigItemsData = new List<JalrelixDirectLink.ConfigItemsData>();

        /// <summary>
        /// Index of the next ConfigItems entry to query. After a query succeeds it is incremented,
        /// so configitemCount - 1 is the type whose values fill the combo.
        /// </summary>
        private int configitemCount = 0;
        /// <summary>
        /// Setting optERP.Checked raises optERP_CheckedChanged, so TargetSystem and ReceiverPartner
        /// start as the ERP values. Columns 1 and 2 are named here so btnNext_Click can address
        /// cells by "DESCRIPTION" and "VALUE".
        /// </summary>
        public JalrelixDirectLinkMain(List<JalrelixOrderLineItemData> in_orderLineItems)
        {
            InitializeComponent();
            optERP.Checked = true;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            OrderLineItemList = in_orderLineItems;

            c1FlexgridConfigTypes.Cols[1].Name = "DESCRIPTION";
            c1FlexgridConfigTypes.Cols[1].Caption = "Description";
            c1FlexgridConfigTypes.Cols[2].Name = "VALUE";
            c1FlexgridConfigTypes.Cols[2].Caption = "Value";
        }

        /// <summary>
        /// Picks the receiver partner from the radio button and signs a header set for the given
        /// service. It then copies the caller partner, receiver partner, key, version and signature
        /// method into the shared HSSWebServices fields. btnConfigSetup_Click calls it with
        /// generalInformationInquiry 01.00.02, and btnCreateQuote_Click with InboundOrder 03.02.00.
        /// </summary>
        private void ConfigureHeaderSetup(string serviceName, string serviceVersion)
        {
            string receiverPartner = optH1.Checked ? H1ReceiverPartner : HssReceiverPartner;

            var request = new FenvalorHeaderRequest
            {
                CallerSystem = JalrelixDirectLink.HSSWebServices.CallerSystem,
                CallerPartner = txtYourTPID.Text,
                ReceiverSystem = JalrelixDirectLink.HSSWebServices.ReceiverSystem,
                ReceiverPartner = receiverPartner,
                ServiceName = serviceName,
                ServiceVersion = serviceVersion,
                SignatureKeyBase64 = txtSecurityKey.Text
            };

            var result = FenvalorHeaderBuilder.BuildHeaders(request);

            JalrelixDirectLink.HSSWebServices.CallerPartner =
                result.Headers["X-Fenvalor-CallerPartner"];

            JalrelixDirectLink.HSSWebServices.ReceiverPartner =
                result.Headers["X-Fenvalor-ReceiverPartner"];

            JalrelixDirectLink.HSSWebServices.SignatureKey = txtSecurityKey.Text;
            JalrelixDirectLink.HSSWebServices.ServiceVersion = serviceVersion;
            JalrelixDirectLink.HSSWebServices.SignatureMethodOverride = result.SignatureMethod;
        }

        /// <summary>
        /// Returns true only when the raw response text contains the exact substring
        /// "&lt;system&gt;HSS&lt;/system&gt;". Extra whitespace or attributes inside that element
        /// would give false.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> ServiceTypeRequest()
        {
            String data = JalrelixDirectLinkXmlBuilder.ServiceTypeRequestXml();
            string result = await JalrelixDirectLink.ProcessInformationHttpRequest(data, "generalInformationInquiry", "01.00.02");

            bool containsHSS = result.Contains("<system>HSS</system>");

            return containsHSS;
        }

        /// <summary>
        /// Asks for the "CONFIG" setup list of the current TargetSystem. The reply is parsed by
        /// GetSetupInfos.
        /// </summary>
        private async System.Threading.Tasks.Task<string> ConfigRequest()
        {
            String xml = JalrelixDirectLinkXmlBuilder.ConfigTypeRequestXml("CONFIG", JalrelixDirectLink.HSSWebServices.TargetSystem);
            return await JalrelixDirectLink.ProcessInformationHttpRequest(xml, "generalInformationInquiry", "01.00.02");

        }

        /// <summary>
        /// Same inquiry as ConfigRequest, but with the "SUB" type.
        /// </summary>
        private async System.Threading.Tasks.Task<string> SubsidiaryRequest()
        {
            String xml = JalrelixDirectLinkXmlBuilder.ConfigTypeRequestXml("SUB", JalrelixDirectLink.HSSWebServices.TargetSystem);
            return await JalrelixDirectLink.ProcessInformationHttpRequest(xml, "generalInformationInquiry", "01.00.02");
        }

        /// <summary>
        /// Every &lt;setup&gt; element at any depth becomes one item, in document order.
        /// PromptOrder is kept as text and does not sort them. A missing child gives a null field,
        /// and a missing requiredTypes gives an empty list. For
        /// &lt;setup&gt;&lt;type&gt;A&lt;/type&gt;&lt;description&gt;Plant&lt;/description&gt;&lt;requiredTypes&gt;&lt;type&gt;X&lt;/type&gt;&lt;type&gt;Y&lt;/type&gt;&lt;/requiredTypes&gt;&lt;/setup&gt;,
        /// the result is Type "A", Description "Plant" and requiredTypes ["X","Y"]. Element("type")
        /// matches only direct children, so the nested types do not leak into Type.
        /// </summary>
        public static List<JalrelixDirectLink.ConfigItemsType> GetSetupInfos(string xml)
        {
            try
            {
                // Parse the XML string
                var doc = XDocument.Parse(xml);

                // Extract setup configurations
                var setupInfos = doc.Descendants("setup")
                    .Select(x => new JalrelixDirectLink.ConfigItemsType
                    {
                        Type = x.Element("type")?.Value,
                        Description = x.Element("description")?.Value,
                        PromptOrder = x.Element("promptOrder")?.Value,
                        requiredTypes = x.Element("requiredTypes") != null
                        ? x.Element("requiredTypes").Elements("type").Select(t => t.Value).ToList()
                        : new List<string>()
                    })
                    .ToList();

                return setupInfos;
            }
            catch (Exception ex)
            {
                // Handle exceptions (e.g., invalid XML format)
                MessageBox.Show(ex.ToString(), "Jalrelix Direct Link");
                // On unparsable XML the caller receives null rather than an empty list.
                return null;
            }
        }


        /// <summary>
        /// Starts the whole selection over: it clears all stored selections, empties the combo and
        /// cuts the grid back to its header row. ERP targets must first pass ServiceTypeRequest,
        /// while H1 goes straight to loading, and any other TargetSystem value loads nothing. The
        /// progress bar and cursor are reset after the try/catch, so they return to normal on both
        /// success and error.
        /// </summary>
        private async void btnConfigSetup_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                configitemCount = 0;
                ConfigItems = new List<JalrelixDirectLink.ConfigItemsType>();
                SelectedConfigItemsValues = new List<JalrelixDirectLink.ConfigItemsValue>();
                ResponseConfigItemsData = new List<JalrelixDirectLink.ConfigItemsData>();
                cboConfigTypes.Items.Clear();
                cboConfigTypes.ResetText();
                lblConfigType.Text = "";

                c1FlexgridConfigTypes.Rows.Count = 1;
                toolStripProgressBar.Visible = true;
                toolStripProgressBar.Style = ProgressBarStyle.Marquee;
                JalrelixDirectLink.HSSWebServices.CallerPartner = txtYourTPID.Text;
                JalrelixDirectLink.HSSWebServices.SignatureKey = txtSecurityKey.Text;
                // Signs for the generalInformationInquiry service used by every request in the
                // setup phase.
                ConfigureHeaderSetup("generalInformationInquiry", "01.00.02");

                toolStripStatusLabel.Text = "Calling Jalrelix to get Service Type...";


                if (JalrelixDirectLink.HSSWebServices.TargetSystem == "ERP")
                {
                    bool isValid = await ServiceTypeRequest();

                    if (isValid == true)
                    {
                        await LoadConfigItemsAsync();

                    }
                    else
                    {
                        toolStripStatusLabel.Text = "Error. Please check your connection and try again.";
                    }
                }
                else if (JalrelixDirectLink.HSSWebServices.TargetSystem == "H1")
                {
                    await LoadConfigItemsAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Jalrelix Direct Link");
            }
            toolStripProgressBar.Visible = false;
            toolStripProgressBar.Style = ProgressBarStyle.Blocks;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Keeps only &lt;entry&gt; elements that have both an id and a description child, and
        /// skips the others. The method never returns null: if the XML cannot be parsed, it shows
        /// the error and returns an empty list.
        /// </summary>
        private List<JalrelixDirectLink.ConfigItemsData> GetResponseData(String xml)
        {
            List<JalrelixDirectLink.ConfigItemsData> responseData = new List<JalrelixDirectLink.ConfigItemsData>();


            try
            {
                var doc = XDocument.Parse(xml);

                var items = doc.Descendants("entry");

                foreach (var item in items)
                {
                    var id = item.Element("id")?.Value;
                    var description = item.Element("description")?.Value;


                    if (id != null && description != null)
                    {
                        responseData.Add(new JalrelixDirectLink.ConfigItemsData
                        {
                            Id = id,
                            Description = description
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Handle exceptions (e.g., invalid XML format)
                MessageBox.Show(ex.ToString(), "Jalrelix Direct Link");
            }

            return responseData;
        }


        /// <summary>
        /// Runs right after the reset, so configitemCount is 0 and SelectedConfigItemsValues is
        /// empty when the first type is queried. The counter advances to 1 only if that type
        /// returned values. The final status text is set whatever the outcome.
        /// </summary>
        private async System.Threading.Tasks.Task LoadConfigItemsAsync()
        {
            toolStripStatusLabel.Text = "Calling Jalrelix to get configuration types...";

            string configItemsList = await ConfigRequest();
            ConfigItems = GetSetupInfos(configItemsList);

            if (ConfigItems.Count > 0)
            {
                grpSelectOptions.Enabled = true;
                lblConfigType.Text = ConfigItems[configitemCount].Description;
                cboConfigTypes.Text = "Select " + ConfigItems[configitemCount].Description;

                string inquiryXmlBody = JalrelixDirectLinkXmlBuilder.buildInquiryRequestXmlBody(ConfigItems[configitemCount], JalrelixDirectLink.HSSWebServices.TargetSystem, SelectedConfigItemsValues);
                string inquiryResponseData = await JalrelixDirectLink.ProcessInformationHttpRequest(inquiryXmlBody, "generalInformationInquiry", "01.00.02");
                ResponseConfigItemsData = GetResponseData(inquiryResponseData);

                if (ResponseConfigItemsData.Count > 0)
                {
                    foreach (JalrelixDirectLink.ConfigItemsData data in ResponseConfigItemsData)
                    {
                        cboConfigTypes.Items.Add(data.Description);
                    }
                    // From here on, ConfigItems[configitemCount - 1] is the type whose values are
                    // listed. cboConfigTypes_SelectedIndexChanged relies on that index.
                    configitemCount += 1;
                }
            }
            toolStripStatusLabel.Text = "Config request successfully processed. Select an item to continue.";
        }

        /// <summary>
        /// Switching options raises CheckedChanged on both buttons, and the Checked test lets only
        /// the newly selected one write the settings. The "ERP" string is what btnConfigSetup_Click
        /// compares against.
        /// </summary>
        private void optERP_CheckedChanged(object sender, EventArgs e)
        {
            if (optERP.Checked == true)
            {

                JalrelixDirectLink.HSSWebServices.TargetSystem = "ERP";
                JalrelixDirectLink.HSSWebServices.ReceiverPartner = HssReceiverPartner;
                btnConfigSetup.Text = "Config Setup";

            }
        }

        /// <summary>
        /// Sets the "H1" values that btnConfigSetup_Click checks, and relabels the setup button.
        /// </summary>
        private void optH1_CheckedChanged(object sender, EventArgs e)
        {
            if (optH1.Checked == true)
            {
                JalrelixDirectLink.HSSWebServices.TargetSystem = "H1";
                JalrelixDirectLink.HSSWebServices.ReceiverPartner = H1ReceiverPartner;
                btnConfigSetup.Text = "H1/H2 Setup";
            }
        }

        /// <summary>
        /// Trace with three setup types: Config Setup loads type 0, so the counter is 1. The first
        /// Next loads type 1 because 1 &lt; 2, and the counter becomes 2. The second Next fails 2
        /// &lt; 2 and finishes: since 2 &lt; 3, type 2 is added with only its Type and Description,
        /// no Value or Id. The grid is then filled from the selections. Next is disabled at the end
        /// every time, so a new combo pick is needed to re-enable it.
        /// </summary>
        private async void btnNext_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                if (ConfigItems.Count > 0)
                {
                    if (configitemCount < ConfigItems.Count - 1)
                    {
                        toolStripProgressBar.Visible = true;
                        toolStripProgressBar.Style = ProgressBarStyle.Marquee;
                        toolStripStatusLabel.Text = "Calling Jalrelix to get configuration items of " + ConfigItems[configitemCount].Description + "...";
                        // The selections made so far go into the inquiry, so the values offered
                        // for this type can depend on earlier picks.
                        string xmlBody = JalrelixDirectLinkXmlBuilder.buildInquiryRequestXmlBody(ConfigItems[configitemCount], JalrelixDirectLink.HSSWebServices.TargetSystem, SelectedConfigItemsValues);
                        string inquiryResponseData = await JalrelixDirectLink.ProcessInformationHttpRequest(xmlBody, "generalInformationInquiry", "01.00.02");


                        // The old list and combo items are dropped before parsing, so a failed or
                        // empty reply leaves the combo empty rather than stale.
                        ResponseConfigItemsData = new List<JalrelixDirectLink.ConfigItemsData>();
                        cboConfigTypes.Items.Clear();
                        cboConfigTypes.Text = "Select " + ConfigItems[configitemCount].Description;
                        ResponseConfigItemsData = GetResponseData(inquiryResponseData);

                        if (ResponseConfigItemsData.Count > 0)
                        {
                            foreach (JalrelixDirectLink.ConfigItemsData data in ResponseConfigItemsData)
                            {
                                cboConfigTypes.Items.Add(data.Description);
                            }
                        }
                        lblConfigType.Text = ConfigItems[configitemCount].Description;
                        configitemCount += 1;
                        toolStripStatusLabel.Text = "Please select the next configuration item.";
                    }
                    else
                    {

                        //Get the last Selected Item to the Selected ConfigItemsValues (a single type was prompted at Config Setup and is selected already)
                        if (configitemCount < ConfigItems.Count)
                        {
                            JalrelixDirectLink.ConfigItemsValue lastData = new JalrelixDirectLink.ConfigItemsValue();
                            lastData.Type = ConfigItems[configitemCount].Type;
                            lastData.Description = ConfigItems[configitemCount].Description;
                            SelectedConfigItemsValues.Add(lastData);
                        }

                        toolStripStatusLabel.Text = "Configuration items successfully processed. Ready for order creation.";

                        MessageBox.Show("You have selected all the required configuration items for creating the order.", "Jalrelix Direct Link");
                        foreach (JalrelixDirectLink.ConfigItemsValue data in SelectedConfigItemsValues)
                        {
                            c1FlexgridConfigTypes.Rows.Add();

                            // Получаем последний добавленный ряд
                            var lastRow = c1FlexgridConfigTypes.Rows.Count - 1;

                            // Устанавливаем значения в колонки
                            c1FlexgridConfigTypes[lastRow, "DESCRIPTION"] = data.Description;
                            c1FlexgridConfigTypes[lastRow, "VALUE"] = data.Value;
                            grpSelectOptions.Enabled = false;
                        }
                        // Making Create Quote the AcceptButton lets Enter submit the order once
                        // all selections are listed.
                        btnInboundOrder.Enabled = true;
                        AcceptButton = btnInboundOrder;

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Jalrelix Direct Link");
            }
            toolStripProgressBar.Visible = false;
            toolStripProgressBar.Style = ProgressBarStyle.Blocks;
            this.Cursor = Cursors.Default;
            btnNext.Enabled = false;
        }

        /// <summary>
        /// Records the pick against the type at configitemCount - 1. The Id is the first response
        /// entry whose description equals the combo text, or null if none matches.
        /// </summary>
        private void cboConfigTypes_SelectedIndexChanged(object sender, EventArgs e)
        {

            JalrelixDirectLink.ConfigItemsValue currentItem = new JalrelixDirectLink.ConfigItemsValue();
            if (cboConfigTypes.SelectedItem != null)
            {
                try
                {

                    currentItem.Value = cboConfigTypes.Text;
                    currentItem.Type = ConfigItems[configitemCount - 1].Type;
                    currentItem.Description = ConfigItems[configitemCount - 1].Description;
                    currentItem.Id = ResponseConfigItemsData.Where(x => x.Description == cboConfigTypes.Text).Select(x => x.Id).FirstOrDefault();

                    // Check if the type already exists
                    foreach (JalrelixDirectLink.ConfigItemsValue data in SelectedConfigItemsValues)
                    {
                        // The break matters: removing from SelectedConfigItemsValues and then
                        // continuing the foreach would throw InvalidOperationException. It also
                        // keeps at most one entry per type.
                        if (data.Type == currentItem.Type)
                        {
                            // Remove the existing entry
                            SelectedConfigItemsValues.Remove(data);
                            break;
                        }
                    }
                    SelectedConfigItemsValues.Add(currentItem);


                    btnNext.Enabled = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "Jalrelix Direct Link");
                }
            }
        }



        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();


        }

        /// <summary>
        /// Re-signs the headers for InboundOrder 03.02.00 and builds the order from the target
        /// system, the collected selections, the caller partner and the order lines passed to the
        /// constructor. Any error, including a non-XML reply, ends up in the catch below.
        /// </summary>
        private async void btnCreateQuote_Click(object sender, EventArgs e)
        {
            try
            {

                ConfigureHeaderSetup("InboundOrder", "03.02.00");
                string data = JalrelixDirectLinkXmlBuilder.buildHSSInboundOrderRequestXml(JalrelixDirectLink.HSSWebServices.TargetSystem, SelectedConfigItemsValues, JalrelixDirectLink.HSSWebServices.CallerPartner, OrderLineItemList);

                toolStripProgressBar.Visible = true;
                toolStripProgressBar.Style = ProgressBarStyle.Marquee;
                toolStripProgressBar.MarqueeAnimationSpeed = 200;
                toolStripStatusLabel.Text = "Calling Jalrelix...";

                string returnResult = await JalrelixDirectLink.ProcessInformationHttpRequest(data.ToString(), "InboundOrder", "03.02.00");
                // Parsing and reprinting the reply indents it for display, and throws if the reply
                // is not well-formed XML.
                returnResult = XElement.Parse(returnResult).ToString();

                toolStripProgressBar.Visible = false;
                toolStripProgressBar.Style = ProgressBarStyle.Blocks;
                toolStripStatusLabel.Text = "";

                String serviceMessageCode = (XElement.Parse(returnResult).Descendants("ServiceMessageDescription").FirstOrDefault())?.Value;


                // Success is decided by a case-insensitive substring test on the first
                // ServiceMessageDescription element. A missing element counts as failure, and the
                // reformatted reply is shown instead.
                if (serviceMessageCode != null && serviceMessageCode.ToLower().Contains("success"))
                {

                    String YourOrderNo = (XElement.Parse(returnResult).Descendants("OrderNo").FirstOrDefault())?.Value;
                    String YourQuoteNo = (XElement.Parse(returnResult).Descendants("QuoteNo").FirstOrDefault())?.Value;
                    String YourOrderId = (XElement.Parse(returnResult).Descendants("OrderId").FirstOrDefault())?.Value;

                    // A number element missing from the reply is null here, so it appears as empty
                    // text after its label.
                    MessageBox.Show("Order created successfully! \n\r\n\r Your Order No is: " + YourOrderNo + "\n\r" + " Your Quote No is: " + YourQuoteNo + "\n\r" + " Your Order Id is: " + YourOrderId, "Jalrelix Direct Link");

                }
                else
                    MessageBox.Show(returnResult, "Jalrelix Direct Link");

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Jalrelix Direct Link");
            }
        }
    }
}
