/*
 * Signs and posts XML bodies to a web service, and opens a modal dialog for order line items.
 * There are two ways to send. One builds the pipe-joined eleven-field message inline, signs it
 * through SignatureHelper and posts with RestSharp. The other fills an HttpRequestMessage from the
 * static HSSWebServices settings, and AddSignature reads the service and receiver fields back out
 * of its headers. Both sign with HMAC-SHA256 over a Base64-decoded key, send the timestamp, nonce
 * and request ID as headers next to the signature, and return either the response body or error
 * text as a string.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
using System;
using System.Threading.Tasks;
using RestSharp;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using System.Globalization;

namespace Fenvalor
{
    public class JalrelixDirectLink
    {
        /// <summary>
        /// Builds the dialog with the given line items and blocks in ShowDialog until the user
        /// closes it, so constructing this object runs the whole interaction and keeps nothing on
        /// the instance.
        /// </summary>
        public JalrelixDirectLink(List<JalrelixOrderLineItemData> in_orderLineItems)
        {
            JalrelixDirectLinkMain frmMain = new JalrelixDirectLinkMain(in_orderLineItems);
            frmMain.ShowDialog();
        }
        /// <summary>
        /// Returns the response body text. Any exception while signing or sending is caught and its
        /// Message is returned in the same string, so callers never see an exception and must tell
        /// error text from a body themselves.
        /// </summary>
        public static async Task<string> ProcessInformationRequest(string inputXmlBody, string serviceName)
        {
            string result = "";
            try
            {
                string baseUrl = "https://services.example"; // Replace with your actual API base URL
                string serviceRootUrl = "/v4/ServiceRoot/"; // Replace with your actual service URL
                // UTC to whole seconds with a literal T and Z. The same string goes into both the
                // signed message and the timestamp header, so the two cannot drift apart.
                string timeStamp = HSSWebServices.TimeStamp;
                // Nonce and request ID are fresh GUIDs on every call, so two calls never produce
                // the same signed message.
                string nonce = Guid.NewGuid().ToString();
                string requestId = Guid.NewGuid().ToString();
                string signatureMethod = "HMACSHA256";
                string serviceVersion = "01.00.02";
                string callerSystem = "CET";
                string callerPartner = "ERPDEV01";
                string receiverSystem = "HWS";
                string receiverPartner = "ERPDEV01";
                // The empty encryption fields still hold their places in the message, so it ends
                // with the receiver partner followed by two pipes, as in ...|ERPDEV01||.
                string encryptionMethod = "";
                string encryptionVector = "";
                string url = baseUrl + serviceRootUrl + serviceName;
                // The field order must match SignatureHelper.SignatureMessage and AddSignature.
                // The signature covers only these header values, not the XML body.
                String signatureString = timeStamp + "|" + nonce + "|" + requestId + "|" + serviceName + "|" + serviceVersion + "|" + callerSystem + "|" + callerPartner + "|" + receiverSystem + "|" + receiverPartner + "|" + encryptionMethod + "|" + encryptionVector;
                string SignatureKey = "SIGNATURE_KEY_PLACEHOLDER";
                // CreateSignature Base64-decodes the key, so a key that is not valid Base64 throws
                // FormatException here, and the catch below turns it into the returned message.
                string signature = SignatureHelper.CreateSignature(signatureString, SignatureKey);

                using var client = new RestClient(baseUrl);
                var request = new RestRequest(serviceRootUrl + serviceName, Method.Post);
                request.Timeout = TimeSpan.FromMilliseconds(-1);

                request.AddHeader("X-Fenvalor-Timestamp", timeStamp);
                request.AddHeader("X-Fenvalor-Nonce", nonce);
                request.AddHeader("X-Fenvalor-RequestID", requestId);
                request.AddHeader("X-Fenvalor-ServiceName", serviceName);
                request.AddHeader("X-Fenvalor-ServiceVersion", serviceVersion);
                request.AddHeader("X-Fenvalor-CallerSystem", callerSystem);
                request.AddHeader("X-Fenvalor-CallerPartner", callerPartner);
                request.AddHeader("X-Fenvalor-ReceiverSystem", receiverSystem);
                request.AddHeader("X-Fenvalor-ReceiverPartner", receiverPartner);
                request.AddHeader("X-Fenvalor-SignatureMethod", signatureMethod);
                // Every header value above must be the exact string that went into
                // signatureString, or the computed signature no longer describes what is sent.
                request.AddHeader("X-Fenvalor-Signature", signature);
                request.AddHeader("Content-Type", "application/xml");
                request.AddStringBody(inputXmlBody, RestSharp.DataFormat.Xml);

                var response = await client.ExecuteAsync(request);

                // Content is read whatever the status code, so an error response's body comes back
                // the same way as a successful one.
                result = response.Content ?? response.ErrorMessage ?? "";
                // The message box appears only while a debugger is attached and blocks until it is
                // dismissed.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show("Response content: " + result, @"Jalrelix Derect Link");
                }
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// This path reads its settings from HSSWebServices and takes the version from the caller.
        /// It returns ex.ToString(), which includes the exception type and stack trace, and
        /// non-success statuses become exceptions.
        /// </summary>
        public static async Task<String> ProcessInformationHttpRequest(string xmlBody, String in_serviceName, String in_serviceVersion)
        {
            String baseUrl = HSSWebServices.ServiceBaseURL + HSSWebServices.ServiceRootURL.TrimEnd('/');
            String callerSystem = HSSWebServices.CallerSystem;
            // CallerPartner has no default. If it was never assigned it is null here, and the
            // interpolation in AddSignature turns it into an empty field of the signed message.
            String callerPartner = HSSWebServices.CallerPartner;
            String receiverSystem = HSSWebServices.ReceiverSystem;
            String receiverPartner = HSSWebServices.ReceiverPartner;
            String serviceName = in_serviceName;
            String serviceVersion = in_serviceVersion;
            String signatureKeyBase64 = HSSWebServices.SignatureKey;
            String url = baseUrl + "/" + serviceName;

            // A new HttpClient is created and disposed for each call.
            using (HttpClient client = new HttpClient())
            {
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
                // The body is sent as UTF-8 with text/xml, while the RestSharp path declares
                // application/xml.
                request.Content = new StringContent(xmlBody, Encoding.UTF8, "text/xml");
                request.Headers.Add("X-Fenvalor-CallerSystem", callerSystem);
                request.Headers.Add("X-Fenvalor-CallerPartner", callerPartner);
                request.Headers.Add("X-Fenvalor-ReceiverSystem", receiverSystem);
                request.Headers.Add("X-Fenvalor-ReceiverPartner", receiverPartner);
                request.Headers.Add("X-Fenvalor-ServiceName", serviceName);
                request.Headers.Add("X-Fenvalor-ServiceVersion", serviceVersion);

                // This must run after the six headers above are added, because AddSignature reads
                // the service name, version and receiver values back from them. Run earlier, it
                // would sign those fields as empty strings. It sits outside the try, so a key that
                // is not valid Base64 faults the returned task rather than becoming text.
                AddSignature(request, signatureKeyBase64, callerSystem, callerPartner);

                try
                {
                    HttpResponseMessage response = await client.SendAsync(request);
                    // Any non-2xx status throws here and lands in the catch, so error bodies are
                    // not returned, only the exception text.
                    response.EnsureSuccessStatusCode();

                    string responseBody = await response.Content.ReadAsStringAsync();

                    return responseBody.ToString();
                }
                catch (Exception ex)
                {
                    return ex.ToString();
                }
            }
        }
        /// <summary>
        /// Caller fields arrive as parameters and the other fields are read from headers already on
        /// the request. It then adds the nonce, request ID, timestamp, method and signature
        /// headers, so it must be called only once per request.
        /// </summary>
        private static void AddSignature(HttpRequestMessage request, string signatureKeyBase64, string callerSystem, string callerPartner)
        {
            var timestamp = HSSWebServices.TimeStamp;
            var nonce = Guid.NewGuid().ToString();
            var requestId = Guid.NewGuid().ToString();
            var serviceName = GetHeader(request, "X-Fenvalor-ServiceName");
            var serviceVersion = GetHeader(request, "X-Fenvalor-ServiceVersion");
            var receiverSystem = GetHeader(request, "X-Fenvalor-ReceiverSystem"); ;
            var receiverPartner = GetHeader(request, "X-Fenvalor-ReceiverPartner"); ;
            var encryptionMethod = "";
            var encryptionVector = "";
            var signatureMethod = "";


            // Same eleven-field layout as SignatureHelper.SignatureMessage, with both encryption
            // fields empty.
            var message = $"{timestamp}|{nonce}|{requestId}|{serviceName}|{serviceVersion}|{callerSystem}|{callerPartner}|{receiverSystem}|{receiverPartner}|{encryptionMethod}|{encryptionVector}";
            var signatureKey = Convert.FromBase64String(signatureKeyBase64);
            using (var hmac = new HMACSHA256(signatureKey))
            {
                var hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(message));
                var signature = Convert.ToBase64String(hash);

                request.Headers.Add("X-Fenvalor-Nonce", nonce);
                request.Headers.Add("X-Fenvalor-RequestID", requestId);
                request.Headers.Add("X-Fenvalor-Timestamp", timestamp);
                // The method header comes from SignatureMethodOverride, which defaults to
                // HMACSHA256. The hash itself is HMAC-SHA256 whatever that property holds.
                request.Headers.Add("X-Fenvalor-SignatureMethod", HSSWebServices.SignatureMethodOverride);
                request.Headers.Add("X-Fenvalor-Signature", signature);
            }
        }
        /// <summary>
        /// Joins all values of a header with no separator, so a header added twice as A and B reads
        /// back as AB. A missing header gives an empty string, which is then signed as an empty
        /// field.
        /// </summary>
        private static string GetHeader(HttpRequestMessage request, string key)
        {
            IEnumerable<string>? value;
            if (request.Headers.TryGetValues(key, out value))
            {
                return string.Join("", value);
            }
            return "";
        }
        /// <summary>
        /// XDocument.Parse throws XmlException on malformed input. The returned text is indented
        /// and omits any XML declaration, because XDocument.ToString leaves it out.
        /// </summary>
        private static string PrettyPrintXml(string xml)
        {
            var doc = XDocument.Parse(xml);
            return doc.ToString();
        }
        /// <summary>
        /// Process-wide settings read by ProcessInformationHttpRequest and GetHMACSignature. The
        /// fields are public, static and writable, so a change affects every later request.
        /// </summary>
        public static class HSSWebServices
        {
            private static string? _callerPartner;
            public static string? TargetSystem { get; set; }
            public static string CallerPartner
            {
                get { return _callerPartner!; }
                set { _callerPartner = value; }
            }
            /// <summary>
            /// Eleven random bytes give a 16-character Base64 string: four groups of three, the
            /// last holding two bytes and padded with one '='.
            /// </summary>
            public static string? GetNonce()
            {               
                int size = 11;
                byte[] data = new byte[size];
                using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(data);
                return Convert.ToBase64String(data);
            }
            /// <summary>
            /// Computed on each read, so two reads in one request can differ; read it once and
            /// reuse the value.
            /// </summary>
            public static string TimeStamp {
                get { return DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture); }
            }
            /// <summary>
            /// A new GUID on every read, like TimeStamp.
            /// </summary>
            public static string RequestID
            {
                get { return Guid.NewGuid().ToString(); }
            }
            public static string SignatureMethod
            {
                get { return "HMACSHA256"; }
            }
            public static String WebserviceRootUrl = "https://services.example/v4/ServiceRoot/";
            public static String CallerSystem = "CET";
            public static string ReceiverPartner = "ERPDEV01";
            public static string ReceiverSystem = "HWS";
            /// <summary>
            /// Must be Base64, because AddSignature and GetHMACSignature both decode it before
            /// building the HMAC.
            /// </summary>
            public static String SignatureKey = System.Configuration.ConfigurationManager.AppSettings["SignatureKey"] ?? "SIGNATURE_KEY_PLACEHOLDER";
            public static String ServiceBaseURL = System.Configuration.ConfigurationManager.AppSettings["ServiceBaseURL"] ?? "https://services.example";
            public static String ServiceRootURL = "/v4/ServiceRoot/";
            public static String ServiceVersion = "01.00.02";
            public static String Cookie = "cookiesession1=SESSION_COOKIE_PLACEHOLDER";
            public static String ServiceHost = "services.example";
            public static string SignatureMethodOverride { get; set; } = "HMACSHA256";
            public static String CatalogServicesURL;
            /// <summary>
            /// Signs a catalog-service request: the eleven-field message of SignatureHelper with the
            /// other fields taken from FenvalorHeader, keyed with SignatureKey.
            /// </summary>
            public static string GetHMACSignature(string timeStamp, string nonce, string requestId, string serviceName)
            {
                return SignatureHelper.GetHMACSignature(SignatureHelper.SignatureMessage(timeStamp, nonce, requestId, serviceName, FenvalorHeader.ServiceVersion, FenvalorHeader.CallerSystem, FenvalorHeader.CallerPartner, FenvalorHeader.ReceiverSystem, FenvalorHeader.ReceiverPartner));
            }
        }
        /// <summary>
        /// Plain property bags with no behavior. Every property is nullable and unchecked, so
        /// readers must handle null.
        /// </summary>
        public class ConfigItemsType
        {
            public string? Type { get; set; }
            public string? Description { get; set; }
            public string? PromptOrder { get; set; }
            public List<string>? requiredTypes { get; set; }
        }
        public class ConfigItemsData
        {
            public string? Id { get; set; }
            public string? Type { get; set; }
            public string? Description { get; set; }
        }
        public class ConfigItemsValue
        {
            public string? Id { get; set; }
            public string? Type { get; set; }
            public string? Description { get; set; }
            public string? Value { get; set; }
        }
        public static class SignatureHelper
        {
            /// <summary>
            /// The encryption fields default to empty, which yields the same trailing two-pipe
            /// layout the send methods build inline.
            /// </summary>
            public static string SignatureMessage(string timeStamp, string nonce, string requestID, string serviceName, string serviceVersion, string callerSystem, string callerPartner, string receiverSystem, string receiverPartner, string encryptionMethod = "", string encryptionVector = "")
            {
                string value = timeStamp + "|" + nonce + "|" + requestID + "|" + serviceName + "|" + serviceVersion + "|" + callerSystem + "|" + callerPartner + "|" + receiverSystem + "|" + receiverPartner + "|" + encryptionMethod + "|" + encryptionVector;
                return value;
            }
            /// <summary>
            /// For the same inputs this gives the same result as ComputeHMACSignature. A 32-byte
            /// HMAC encodes to 44 Base64 characters, the last being one '=' pad.
            /// </summary>
            public static string CreateSignature(string signatureString, string SignatureKey)
            {
                //signatureString: This is the message you want to sign with the secret key. The message is typically a string of bytes that contains the data you want to authenticate.
                //SignatureKey: This is the secret key used for computing the HMAC signature. It must be a Base64-encoded string containing the secret key necessary for HMAC validation. You need to make sure the key is kept secure, as anyone with access to this key can generate valid signatures.

                byte[] keyBytes = Convert.FromBase64String(SignatureKey!);
                string signature;
                using (var hmac = new HMACSHA256(keyBytes))
                {
                    //hmac.ComputeHash(Encoding.UTF8.GetBytes(signatureString)): This is the core operation where HMACSHA256 computes the HMAC signature for the given message.
                    //Encoding.UTF8.GetBytes(signatureString): The signature string is converted into a byte array using UTF-8 encoding. This is necessary because the HMAC function requires byte input rather than a plain string. UTF-8 is the most common encoding format to handle a wide variety of characters, ensuring compatibility.

                    //The result of ComputeHash is a byte array containing the hashed message, which is a fixed-length array of 32 bytes that is the HMAC signature for the provided message and key.
                    //Hashing with HMACSHA256: This line computes the HMAC signature for the message using the secret key (already stored in the hmac object).
                    var hashValue = hmac.ComputeHash(Encoding.UTF8.GetBytes(signatureString));

                    //This line converts the computed HMAC signature (which is in byte array form) into a Base64-encoded string.
                    //- Why Base64 Encoding?
                    //Base64 encoding is used because HMAC output is binary data (a byte array), which may contain characters that aren't safe for transmission over HTTP, URLs, or in text-based formats like JSON.Base64 makes the signature safe for transmission by converting the binary data into a readable string format.
                    signature = Convert.ToBase64String(hashValue);
                }                
                return signature;
            }
            // Method to sign the request using HMAC SHA-256
            public static string ComputeHMACSignature(string message, string SecretKey)
            {
                var keyBytes = Convert.FromBase64String(SecretKey!);
                byte[] messageBytes = System.Text.Encoding.UTF8.GetBytes(message);

                using (var hmac = new HMACSHA256(keyBytes))
                {
                    byte[] hashBytes = hmac.ComputeHash(messageBytes);
                    return Convert.ToBase64String(hashBytes);
                }
            }
            /// <summary>
            /// Shared static state: SignRequest sets it and ComputeHMACString reads it, so
            /// SignRequest must run first or the read hits null. Every caller uses this one
            /// instance, and each GetHMACSignature call replaces it.
            /// </summary>
            private static HMAC? HMAC { get; set; }
            // Method to sign the request using HMAC SHA-256
            private static void SignRequest(byte[] secretKey)
            {
                // The key is assigned through the Key property after construction, so it replaces
                // the random key the parameterless constructor creates.
                HMAC = new HMACSHA256 { Key = secretKey };
            }
            private static void SignRequest(string secretKey)
            {
                SignRequest(Convert.FromBase64String(secretKey));
            }
            private static string ComputeHMACString(string data)
            {
                return Convert.ToBase64String(HMAC!.ComputeHash(Encoding.UTF8.GetBytes(data)));
            }
            /// <summary>
            /// Rebuilds the HMAC from HSSWebServices.SignatureKey on every call, so a changed key
            /// takes effect immediately. Pass a message laid out as SignatureMessage returns it.
            /// </summary>
            public static string? GetHMACSignature(string SignatureMessage)
            {
                SignRequest(HSSWebServices.SignatureKey);
                return ComputeHMACString(SignatureMessage);
            }
        }
    }
}
