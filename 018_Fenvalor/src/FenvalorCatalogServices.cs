/*
 * Builds signed HTTP requests to the catalog web service with RestSharp, sends them, and returns
 * the response body as a string. It also loads and builds the XML specification bodies that the
 * POST calls send. Each of the four request methods follows the same order: write the per-request
 * values (ServiceName, TimeStamp, RequestID, Nonce) into the static FenvalorHeader fields and set
 * the static CatalogServicesURL, compute a signature from those values, then copy the same values
 * into headers. Because these fields are static, every call shares them. Failures are shown in a
 * message box and returned as text rather than thrown. XMLDataHandler wraps an XmlDocument parsed
 * from a string and can save it to the temp folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using RestSharp;
using FenvalorWebSignRequest = Fenvalor.JalrelixDirectLink.HSSWebServices;

namespace Fenvalor
{
	/// <summary>
	/// Static entry points for the catalog service; every method reads and writes static state, so
	/// no instance is ever needed.
	/// </summary>
	public class FenvalorCatalogServices
	{
        /// <summary>
        /// Passed as ServiceName, this string becomes both a URL path segment and the signed
        /// service-name header, e.g. ServiceRootURL + "CatalogServices.ECAT" +
        /// "/specification/create?...".
        /// </summary>
        public static string ECAT = "CatalogServices.ECAT"; //shorthand to call EndPoint
        public static string PCE = "CatalogServices.PCE";   //shorthand to call EndPoint

		public static string ProcessXMLBody { get; set; }

		//Used only for the Create endpoint 
		public static string BuildCreateEndPointCommand(ProductData data)
		{
			// Returns a path fragment, not a full URL: "/specification/create?" plus the query
			// string from the product data. It fits the ServiceLocation argument, which the
			// request methods append after the service name.
			string result = "/specification/create?" + data.toUrlParamString();
			return result;
		}

		//Create command for ECAT EndPoint.
		//Create command for PCE EndPoint.
		public static string GetSpecCreate(string ServiceName, string ServiceLocation,string saveFileName="")
		{
			// Stays "" when an exception is caught. So the caller gets "" on a thrown failure, the
			// exception message on a transport error, or otherwise the response body.
			var result = "";

			try
			{
				// Must be set before GetHMACSignature below, because the signature is computed
				// from this shared static value.
				FenvalorHeader.ServiceName = ServiceName;
				// The full URL is kept in a shared static. The request itself uses the same root +
				// service + location path relative to ServiceBaseURL, so both must be built from
				// the same pieces.
				FenvalorWebSignRequest.CatalogServicesURL = FenvalorWebSignRequest.ServiceBaseURL + FenvalorWebSignRequest.ServiceRootURL + FenvalorHeader.ServiceName + ServiceLocation;
				// TimeStamp, RequestID and Nonce are regenerated on every call. Each one goes into
				// the signature and into a header, so they must not change between signing and
				// adding the headers.
				FenvalorHeader.TimeStamp = JalrelixDirectLink.HSSWebServices.TimeStamp;
				FenvalorHeader.RequestID = Guid.NewGuid().ToString();
				FenvalorHeader.Nonce = FenvalorHeader.GetNonce();

				// The signature covers timestamp, nonce, request ID and service name, in that
				// order. The server can only match it if the headers below carry exactly these
				// values.
				string signature = FenvalorWebSignRequest.GetHMACSignature(FenvalorHeader.TimeStamp, FenvalorHeader.Nonce, FenvalorHeader.RequestID, FenvalorHeader.ServiceName);

				var request = new RestRequest(FenvalorWebSignRequest.ServiceRootURL + ServiceName + ServiceLocation, Method.Get);
				request.Timeout = TimeSpan.FromMilliseconds(-1); //Supresses timeout exception.

				//Add necessary headers 
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_TIMESTAMP, FenvalorHeader.TimeStamp);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_NONCE, FenvalorHeader.Nonce);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_REQUESTID, FenvalorHeader.RequestID);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SERVICENAME, FenvalorHeader.ServiceName);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SERVICEVERSION, FenvalorHeader.ServiceVersion);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_CALLERSYSTEM, FenvalorHeader.CallerSystem);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_CALLERPARTNER, FenvalorHeader.CallerPartner);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_RECEIVERSYSTEM, FenvalorHeader.ReceiverSystem);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_RECEIVERPARTNER, FenvalorHeader.ReceiverPartner);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SIGNATURE_METHOD, FenvalorHeader.SignatureMethod);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SIGNATURE, signature);
				// Host and Cookie come from the static web-services class rather than from the
				// RestClient base URL.
				request.AddHeader("Host", FenvalorWebSignRequest.ServiceHost);
				request.AddHeader("Cookie", FenvalorWebSignRequest.Cookie);

				// The using declaration disposes the client when the try block ends, after the
				// response has been read.
				using var client = new RestClient(FenvalorWebSignRequest.ServiceBaseURL);

				// Synchronous Execute blocks the calling thread until the response arrives;
				// GetContent is the awaitable form of this same call.
				var response = client.Execute(request);

				if (response.ErrorException != null) //Exception during communication process
				{
					var message = response.ErrorException.Message;
					// Only a DNS failure with an empty body gets the friendlier text. If Content
					// is null rather than "", the raw exception message is kept.
					if (response.Content == "" && response.ErrorMessage.Contains("The remote name could not be resolved:"))
					{
						message = "Unable to communicate with Fenvalor Servers. Please try again or check your Internet connection.";
					}
					MessageBox.Show(message + "\r\n\n" + response.ErrorException.ToString(), "GetContent");
					// The caller gets the raw exception message, not the friendlier text shown in
					// the message box.
					result = response.ErrorException.Message;
				}
				else //We expect to get valid headers back, good chance we are communicating with Fenvalor Web Service, at least we know the service is reachable.
				{
					// The response is written to saveFileName only on this branch, so a transport
					// error never creates or overwrites the file.
					result = response.Content != null ? response.Content.ToString() : "No result.";
					// File.WriteAllText replaces any existing file of that name.
					if (saveFileName != "") File.WriteAllText(saveFileName,result);
				}
			}
			catch (TaskCanceledException)
			{
				// A timeout occurred.
				MessageBox.Show("The request was canceled, possibly due to a timeout.");
			}
			catch (Exception e)
			{
				// Shows the full exception text; result keeps its initial "" value.
				var errorMessage = e.Message + "\r\n" + e.ToString();
				MessageBox.Show(errorMessage, "GetContent");
			}

			return result;
		}
		
		/// <summary>
		/// Synchronous POST counterpart of GetSpecCreate. The body file is read and parsed before
		/// any static header value is touched, so a missing or malformed file returns early and
		/// leaves the previous header state as it was.
		/// </summary>
		public static string PostSpecProcess(string ServiceName, string ServiceLocation, string saveFileName = "", string InputProcessXmlFile = "")
		{
			var result = "";

			String xmlBody = "";
			String fileName = InputProcessXmlFile;
			// With the default empty InputProcessXmlFile, File.Exists is false, so the call ends
			// in the else branch with the sentinel text.
			if (File.Exists(fileName))
			{
				try
				{
					// GetProcessXMLBody parses the file; malformed XML raises XmlException, which
					// is caught here.
					xmlBody = GetProcessXMLBody(fileName);
				}
				catch (XmlException e)
				{
					MessageBox.Show(e.Message + "\r\n" + e.ToString(), "PEC Specification Process");
					// Returns "" on a parse error, unlike the missing-file case, which returns
					// descriptive text.
					return result;
				}
			}
			else
			{
				MessageBox.Show("No XML body to post. Run the Create process and collect product info first.");
				// Returns a sentinel string that callers can tell apart from "", the value
				// returned on a parse error.
				return "No XML body to post";
			}

			try
			{
				FenvalorHeader.ServiceName = ServiceName;
				FenvalorWebSignRequest.CatalogServicesURL = FenvalorWebSignRequest.ServiceBaseURL + FenvalorWebSignRequest.ServiceRootURL + FenvalorHeader.ServiceName + ServiceLocation;
				FenvalorHeader.TimeStamp = JalrelixDirectLink.HSSWebServices.TimeStamp;
				FenvalorHeader.RequestID = Guid.NewGuid().ToString();
				FenvalorHeader.Nonce = FenvalorHeader.GetNonce();

				string signature = FenvalorWebSignRequest.GetHMACSignature(FenvalorHeader.TimeStamp, FenvalorHeader.Nonce, FenvalorHeader.RequestID, FenvalorHeader.ServiceName);

				var request = new RestRequest(FenvalorWebSignRequest.ServiceRootURL + ServiceName + ServiceLocation, Method.Post);
				request.Timeout = TimeSpan.FromMilliseconds(-1); //Supresses timeout exception.

				//Add necessary headers
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_TIMESTAMP, FenvalorHeader.TimeStamp);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_NONCE, FenvalorHeader.Nonce);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_REQUESTID, FenvalorHeader.RequestID);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SERVICENAME, FenvalorHeader.ServiceName);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SERVICEVERSION, FenvalorHeader.ServiceVersion);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_CALLERSYSTEM, FenvalorHeader.CallerSystem);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_CALLERPARTNER, FenvalorHeader.CallerPartner);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_RECEIVERSYSTEM, FenvalorHeader.ReceiverSystem);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_RECEIVERPARTNER, FenvalorHeader.ReceiverPartner);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SIGNATURE_METHOD, FenvalorHeader.SignatureMethod);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SIGNATURE, signature);
				// An X-Fenvalor-Instructions header is sent with an empty value on every POST.
				request.AddHeader("X-Fenvalor-Instructions", "");

				request.AddHeader("Host", FenvalorWebSignRequest.ServiceHost);
				request.AddHeader("Content-Type", "text/xml");
				request.AddHeader("Cookie", FenvalorWebSignRequest.Cookie);
				// The XML string is sent as the raw request body, matching the text/xml
				// Content-Type header set above.
				request.AddParameter("text/xml", xmlBody, ParameterType.RequestBody);

				using var client = new RestClient(FenvalorWebSignRequest.ServiceBaseURL);

				var response = client.Execute(request);
				if (response.ErrorException != null)
				{
					MessageBox.Show(response.ErrorException.Message + "\r\n" + response.ErrorException.ToString(), "Fenvalor Specification Process");
					result = response.ErrorException.Message;
				}
				else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest) //Bad Request 400
				{
					// A 400 status shows only the status name in the box. The result takes the
					// response body, which carries whatever detail the server returned.
					MessageBox.Show(response.StatusCode.ToString() + "\r\n", "Fenvalor Specification Process");
					result = response.Content.ToString();
				}
				else //We expect to get valid headers back, good chance we are communicating with Fenvalor Web Service, at least we know the service is reachable.
				{
					result = response.Content != null ? response.Content.ToString() : "No result.";					
				}
				// Unlike the GET methods, this write runs after every branch, so a transport error
				// message or a 400 body also overwrites saveFileName.
				if (saveFileName != "") File.WriteAllText(saveFileName,result);				
			}
			catch (Exception e)
			{
				var errorMessage = e.Message + "\r\n" + e.ToString();
				// On a thrown exception the file is not written and "" is returned.
				MessageBox.Show(errorMessage, "PEC Specification Process");
			}

			return result;
		}
		/// <summary>
		/// Awaitable form of GetSpecCreate, with the same header steps and error handling. The
		/// static header values are all set before the await, and other calls can overwrite them
		/// while the request is pending.
		/// </summary>
		public static async Task<string> GetContent(string ServiceName, string ServiceLocation, string saveFileName = "")
		{
			var result = "";

			try
			{
				FenvalorHeader.ServiceName = ServiceName;
				FenvalorWebSignRequest.CatalogServicesURL = FenvalorWebSignRequest.ServiceBaseURL + FenvalorWebSignRequest.ServiceRootURL + FenvalorHeader.ServiceName + ServiceLocation;
				FenvalorHeader.TimeStamp = JalrelixDirectLink.HSSWebServices.TimeStamp;
				FenvalorHeader.RequestID = Guid.NewGuid().ToString();
				FenvalorHeader.Nonce = FenvalorHeader.GetNonce();

				string signature = FenvalorWebSignRequest.GetHMACSignature(FenvalorHeader.TimeStamp, FenvalorHeader.Nonce, FenvalorHeader.RequestID, FenvalorHeader.ServiceName);

				var request = new RestRequest(FenvalorWebSignRequest.ServiceRootURL + ServiceName + ServiceLocation, Method.Get);
				request.Timeout = TimeSpan.FromMilliseconds(-1); //Supresses timeout exception.

				//Add necessary headers 
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_TIMESTAMP, FenvalorHeader.TimeStamp);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_NONCE, FenvalorHeader.Nonce);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_REQUESTID, FenvalorHeader.RequestID);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SERVICENAME, FenvalorHeader.ServiceName);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SERVICEVERSION, FenvalorHeader.ServiceVersion);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_CALLERSYSTEM, FenvalorHeader.CallerSystem);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_CALLERPARTNER, FenvalorHeader.CallerPartner);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_RECEIVERSYSTEM, FenvalorHeader.ReceiverSystem);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_RECEIVERPARTNER, FenvalorHeader.ReceiverPartner);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SIGNATURE_METHOD, FenvalorHeader.SignatureMethod);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SIGNATURE, signature);
				request.AddHeader("Host", FenvalorWebSignRequest.ServiceHost);
				request.AddHeader("Cookie", FenvalorWebSignRequest.Cookie);

				using var client = new RestClient(FenvalorWebSignRequest.ServiceBaseURL);

				// ExecuteAsync frees the caller while waiting; header values were already copied
				// into the request, so later changes to the statics do not alter this request.
				var response = await client.ExecuteAsync(request);

				if (response.ErrorException != null) //Exception during communication process
				{
					var message = response.ErrorException.Message;
					if (response.Content == "" && response.ErrorMessage.Contains("The remote name could not be resolved:"))
					{
						message = "Unable to communicate with Fenvalor Servers. Please try again or check your Internet connection.";
					}
					MessageBox.Show(message + "\r\n\n" + response.ErrorException.ToString(), "GetContent");
					result = response.ErrorException.Message;
				}
				else //We expect to get valid headers back, good chance we are communicating with Fenvalor Web Service, at least we know the service is reachable.
				{
					result = response.Content != null ? response.Content.ToString() : "No result.";
					if (saveFileName != "") File.WriteAllText(saveFileName,result);
				}
			}
			catch (TaskCanceledException)
			{
				// A timeout occurred.
				MessageBox.Show("The request was canceled, possibly due to a timeout.");
			}
			catch (Exception e)
			{
				var errorMessage = e.Message + "\r\n" + e.ToString();
				MessageBox.Show(errorMessage, "GetContent");
			}

			return result;
		}
		
		/// <summary>
		/// Awaitable form of PostSpecProcess. It uses the same early returns for a missing or
		/// unparsable body file and writes saveFileName after every non-exception branch.
		/// </summary>
		public static async Task<string> PostContent(string ServiceName, string ServiceLocation, string saveFileName="",string InputProcessXmlFile="")
		{
			var result = "";

			String xmlBody = "";
			String fileName = InputProcessXmlFile;
			if (File.Exists(fileName))
			{
				try
				{
					xmlBody = GetProcessXMLBody(fileName);
				}
				catch (XmlException e)
				{
					MessageBox.Show(e.Message + "\r\n" + e.ToString(), "PEC Specification Process");
					return result;
				}
			}
			else
			{
				MessageBox.Show("No XML body to post. Run the Create process and collect product info first.");
				return "No XML body to post";
			}

			try
			{
				FenvalorHeader.ServiceName = ServiceName;
				FenvalorWebSignRequest.CatalogServicesURL = FenvalorWebSignRequest.ServiceBaseURL + FenvalorWebSignRequest.ServiceRootURL + FenvalorHeader.ServiceName + ServiceLocation;
				FenvalorHeader.TimeStamp = JalrelixDirectLink.HSSWebServices.TimeStamp;
				FenvalorHeader.RequestID = Guid.NewGuid().ToString();
				FenvalorHeader.Nonce = FenvalorHeader.GetNonce();

				string signature = FenvalorWebSignRequest.GetHMACSignature(FenvalorHeader.TimeStamp, FenvalorHeader.Nonce, FenvalorHeader.RequestID, FenvalorHeader.ServiceName);

				var request = new RestRequest(FenvalorWebSignRequest.ServiceRootURL + ServiceName + ServiceLocation, Method.Post);
				request.Timeout = TimeSpan.FromMilliseconds(-1); //Supresses timeout exception.

				//Add necessary headers
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_TIMESTAMP, FenvalorHeader.TimeStamp);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_NONCE, FenvalorHeader.Nonce);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_REQUESTID, FenvalorHeader.RequestID);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SERVICENAME, FenvalorHeader.ServiceName);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SERVICEVERSION, FenvalorHeader.ServiceVersion);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_CALLERSYSTEM, FenvalorHeader.CallerSystem);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_CALLERPARTNER, FenvalorHeader.CallerPartner);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_RECEIVERSYSTEM, FenvalorHeader.ReceiverSystem);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_RECEIVERPARTNER, FenvalorHeader.ReceiverPartner);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SIGNATURE_METHOD, FenvalorHeader.SignatureMethod);
				request.AddHeader(FenvalorHeader.HTTP_HEADER_X_FENVALOR_SIGNATURE, signature);
				request.AddHeader("X-Fenvalor-Instructions", "");

				request.AddHeader("Host", FenvalorWebSignRequest.ServiceHost);
				request.AddHeader("Content-Type", "text/xml");
				request.AddHeader("Cookie", FenvalorWebSignRequest.Cookie);
				request.AddParameter("text/xml", xmlBody, ParameterType.RequestBody);

				using var client = new RestClient(FenvalorWebSignRequest.ServiceBaseURL);

				// ExecutePostAsync sends the request as a POST, matching the Method.Post already
				// set on it.
				var response = await client.ExecutePostAsync(request);
				if (response.ErrorException != null)
				{
					MessageBox.Show(response.ErrorException.Message + "\r\n" + response.ErrorException.ToString(), "Fenvalor Specification Process");
					result = response.ErrorException.Message;
				}
				else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest) //Bad Request 400
				{
					MessageBox.Show(response.StatusCode.ToString() + "\r\n", "Fenvalor Specification Process");
					result = response.Content.ToString();
				}
				else //We expect to get valid headers back, good chance we are communicating with Fenvalor Web Service, at least we know the service is reachable.
					result = response.Content != null ? response.Content.ToString() : "No result.";
				if (saveFileName != "") File.WriteAllText(saveFileName,result);
			}
			catch (Exception e)
			{
				var errorMessage = e.Message + "\r\n" + e.ToString();
				MessageBox.Show(errorMessage, "PEC Specification Process");
			}
			// Task.FromResult wrapped in await yields the same string as returning result
			// directly.
			return await Task.FromResult(result);
		}

		/// <summary>
		/// Loads the file into an XmlDocument and returns its InnerXml. Since PreserveWhitespace is
		/// left false, whitespace-only text between elements is dropped, so the indented output of
		/// GetProcessXML comes back as one compact line.
		/// </summary>
		public static string GetProcessXMLBody(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			if (File.Exists(fileName))
			{
				// Load throws XmlException on malformed content; both POST methods catch it and
				// return "".
				doc.Load(fileName);
				string xmlString = doc.InnerXml;
				return xmlString;
			}
			else
			{
				// Missing file gives "" after a message; the POST callers check existence first,
				// so they normally reach Load instead.
				MessageBox.Show(fileName + ".xml file not found. Run the Create process first.");
				return "";
			}
		}
		
		/// <summary>
		/// Builds a Specification document by string concatenation: a Header from the currency,
		/// language and price-list arguments, a Product with its Catalog block, and a FeatureList.
		/// Arguments are inserted unescaped, so they must already be XML-safe text.
		/// </summary>
		public static string GetProcessXML(string vendorCode, string catalogCode, string catalogType,
			string currentcy, string language, string productCode, string priceList)
		{
			// PriceDate, Catalog Version and every Feature code and value are literals. Only the
			// seven arguments vary between calls; features with <ValueList/> send no value.
			string result = "<Specification>\n" +
	"    <Header>\r\n\n" + //Static Data Block
	  "        <Currency>" + currentcy + "</Currency>\r\n\n" + //from UI control
	  "\t\t<Language>" + language + "</Language>\r\n\n" + //from UI control
	  "        <PriceList>" + priceList + "</PriceList>\r\n\n" + //from UI control or Mitavantor defaults
	  "        <PriceDate>2023-11-16</PriceDate>\r\n\n" +
	  	"    </Header>\r\n\n" +

	"    <Product>\r\n\n" + //NV chair data block
	  "        <Code>" + productCode + "</Code>\r\n\n" + //From create call
	  "        <Catalog>\r\n\n" + //Data from create call
		"            <VendorCode>" + vendorCode + "</VendorCode>\r\n\n" +
		"            <Type>" + catalogType + "</Type>\r\n\n" +
		"            <Code>" + catalogCode + "</Code>\r\n\n" +
		"            <Version>200.9.11</Version>\r\n\n" +
		"        </Catalog>\r\n\n" +
	  "    </Product>\r\n\n" +

	"    <FeatureList>\r\n\n" + //User selected and Mitavantor default.
	  "        <Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S0648</Code>\r\n\n" +
	  "            <ValueList>\r\n\n" +
	  "                <Value>NONCONTR</Value>\r\n\n" +
	  "            </ValueList>\r\n\n" +
	  "        </Feature>\r\n\n" +
	  "\t\t<Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S0207</Code>\r\n\n" +
	  "            <ValueList/>\r\n\n" +
	  "        </Feature>\r\n\n" +
	  "\t\t<Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S0221</Code>\r\n\n" +
	  "            <ValueList/>\r\n\n" +
	  "        </Feature>\r\n\n" +
	  "\t\t<Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S0209</Code>\r\n\n" +
	  "            <ValueList/>\r\n\n" +
	  "        </Feature>\r\n\n" +
	  "\t\t<Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S0208</Code>\r\n\n" +
	  "            <ValueList/>\r\n\n" +
	  "        </Feature>\r\n\n" +
	  "\t\t<Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S0217</Code>\r\n\n" +
	  "            <ValueList/>\r\n\n" +
	  "        </Feature>\r\n\n" +
	  "\t\t<Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S0213</Code>\r\n\n" +
	  "            <ValueList>\r\n\n" +
	  "                <Value>360ARM</Value>\r\n\n" +
	  "            </ValueList>\r\n\n" +
	  "        </Feature>\r\n\n" +
	  "\t\t<Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S0647</Code>\r\n\n" +
	  "            <ValueList>\r\n\n" +
	  "                <Value>STDPOS</Value>\r\n\n" +
	  "            </ValueList>\r\n\n" +
	  "        </Feature>\r\n\n" +
	  "\t\t<Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S0215</Code>\r\n\n" +
	  "            <ValueList>\r\n\n" +
	  "                <Value>NOLUMBAR</Value>\r\n\n" +
	  "            </ValueList>\r\n\n" +
	  "        </Feature>\r\n\n" +
	  "\t\t<Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S0218</Code>\r\n\n" +
	  "            <ValueList>\r\n\n" +
	  "                <Value>STDRNG</Value>\r\n\n" +
	  "            </ValueList>\r\n\n" +
	  "        </Feature>\r\n\n" +
	  "\t\t<Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S0214</Code>\r\n\n" +
	  "            <ValueList>\r\n\n" +
	  "                <Value>PLASBASE</Value>\r\n\n" +
	  "            </ValueList>\r\n\n" +
	  "        </Feature>\r\n\n" +
	  "\t\t<Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S0216</Code>\r\n\n" +
	  "            <ValueList>\r\n\n" +
	  "                <Value>HARDCST</Value>\r\n\n" +
	  "            </ValueList>\r\n\n" +
	  "        </Feature>\r\n\n" +
	  "\t\t<Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S1412</Code>\r\n\n" +
	  "            <ValueList>\r\n\n" +
	  "                <Value>NA</Value>\r\n\n" +
	  "            </ValueList>\r\n\n" +
	  "        </Feature>\r\n\n" +
	  "\t\t<Feature Origin=\"User\" >\r\n\n" +
	  "            <Code>S0211</Code>\r\n\n" +
	  "            <ValueList>\r\n\n" +
	  "                <Value>NOSOILRET</Value>\r\n\n" +
	  "            </ValueList>\r\n\n" +
	  "        </Feature>\r\n\n" +
	"\t</FeatureList>\r\n\n" +
"</Specification>";
	
	// Only returns the string; writing it to the file that the POST methods read is left to the
	// caller.
	return result;
		}
	}

	/// <summary>
	/// Header names and fixed caller/receiver values shared by every request method, plus the
	/// per-request fields those methods overwrite on each call.
	/// </summary>
	public class FenvalorHeader
	{
		//From Authentication Engineering Guidance document
		public const string HTTP_HEADER_X_FENVALOR_REQUESTID = "X-Fenvalor-RequestID";	//GUID
		public const string HTTP_HEADER_X_FENVALOR_SERVICENAME = "X-Fenvalor-ServiceName";
		public const string HTTP_HEADER_X_FENVALOR_SERVICEVERSION = "X-Fenvalor-ServiceVersion";
		public const string HTTP_HEADER_X_FENVALOR_TIMESTAMP = "X-Fenvalor-Timestamp";
		public const string HTTP_HEADER_X_FENVALOR_NONCE = "X-Fenvalor-Nonce";
		public const string HTTP_HEADER_X_FENVALOR_CALLERSYSTEM = "X-Fenvalor-CallerSystem";
		public const string HTTP_HEADER_X_FENVALOR_CALLERPARTNER = "X-Fenvalor-CallerPartner";
		public const string HTTP_HEADER_X_FENVALOR_RECEIVERSYSTEM = "X-Fenvalor-ReceiverSystem";
		public const string HTTP_HEADER_X_FENVALOR_RECEIVERPARTNER = "X-Fenvalor-ReceiverPartner";
		public const string HTTP_HEADER_X_FENVALOR_SIGNATURE_METHOD = "X-Fenvalor-SignatureMethod";
		public const string HTTP_HEADER_X_FENVALOR_SIGNATURE = "X-Fenvalor-Signature";

		/// <summary>
		/// Fixed values sent as headers on every request; changing one changes every call, since
		/// they are static and not per instance.
		/// </summary>
		public static string ServiceVersion = "04.00.00";
		public static string CallerSystem = "SUP"; //SUP = Supplier
		public static string CallerPartner = "MITAVAN"; //Calling partner system
		public static string ReceiverSystem = "SCS"; //Fenvalor system
		public static string ReceiverPartner = "FENVALOR"; //Fenvalor system
		/// <summary>
		/// This names the method in a header only; the signature itself is computed by
		/// GetHMACSignature.
		/// </summary>
		public static string SignatureMethod = "HMACSHA256"; //Use this

		/// <summary>
		/// Nonce, RequestID and TimeStamp hold only the latest request's values, because each
		/// request method overwrites them before signing.
		/// </summary>
		public static string Nonce; //Generate using code supplied
		public static string RequestID; //GUID
		public static string TimeStamp;
		private static string _serviceName;
		/// <summary>
		/// Plain wrapper over _serviceName with no validation; it is null until the first request
		/// method sets it.
		/// </summary>
		public static string ServiceName
		{
			get { return _serviceName; }
			set { _serviceName = value; }
		}

		/// <summary>
		/// Draws 11 bytes from the cryptographic RNG and Base64-encodes them. 11 bytes form three
		/// full 3-byte groups plus 2 leftover bytes, giving 4 × 4 = 16 characters ending in one "="
		/// pad.
		/// </summary>
		public static string GetNonce()
		{
			using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
			{
				int nonceByteLength = 11;
				byte[] nonceBytes = new byte[nonceByteLength];
				rng.GetBytes(nonceBytes);
				return Convert.ToBase64String(nonceBytes);
			}
		}
	}

	/// <summary>
	/// Holds one parsed XML document so it can be returned as text or saved to disk, until Refresh
	/// clears it.
	/// </summary>
	public class XMLDataHandler
	{
		/// <summary>
		/// Null only after Refresh; the public constructor always assigns a parsed document.
		/// </summary>
		private XmlDocument xmlData = null;
		public XMLDataHandler(string in_XMLData)
		{
			xmlData = new XmlDocument();
			// LoadXml throws XmlException on malformed input, so construction fails and no handler
			// exists.
			xmlData.LoadXml(in_XMLData);
		}
		public string GetXMLData()
		{
			if (xmlData != null)
			{
				// OuterXml returns the whole document as markup; after Refresh the method returns
				// "" instead.
				return xmlData.OuterXml;
			}
			return "";
		}
		/// <summary>
		/// Saves into the user's temp folder as "FenvalorData.xml" unless a name is given, and
		/// returns the full path. For example, "spec.xml" becomes Path.Combine(tempPath,
		/// "spec.xml"); an absolute name replaces the temp path entirely, since Path.Combine keeps
		/// a rooted second argument.
		/// </summary>
		public string GenerateFile(string in_filename = "")
		{
			var result = "FenvalorData.xml";
			try
			{
				string tempPath = Path.GetTempPath();
				if (in_filename != "")
				{
					result = in_filename;
				}
				string fileToTransfer = Path.Combine(tempPath, result);
				// Save overwrites any existing file. After Refresh, xmlData is null, this line
				// throws, and the catch turns that into a null return.
				xmlData.Save(fileToTransfer);
				return fileToTransfer;
			}
			catch (Exception)
			{
				// Any failure, whether an I/O error or a cleared document, is reported only as
				// null, with no message.
				return null;
			}
		}

		//Disallow default creation
		private XMLDataHandler() { }

		//
		// Summary:
		//     Reset the entire XML data contents to prepare for next request or use.
		public void Refresh()
		{
			// After this, GetXMLData returns "" and GenerateFile returns null, because nothing
			// reloads the document.
			xmlData = null;
		}
	}
}
