using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using Auth0.OidcClient;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using Duende.IdentityModel.OidcClient.Browser;

namespace BriveRio
{
    public static class AuthClient
    {

        public static Auth0Client Client { get; } = InitializeAuth0Client();

        private static HttpClient _httpClient;

        private static Dictionary<string, string> _extraParameters;
        public static Dictionary<string, string> extraParameters()
        {
            if (_extraParameters == null)
            {
                if (string.IsNullOrEmpty(Globals.Auth0Domain)) EnsureAuth0Tenant();

                string audience = null;
                if (!string.IsNullOrEmpty(Globals.Auth0Audience)) audience = Globals.Auth0Audience;
                else audience = Constants.Auth0AudienceProd;
                Logger.Log("Setting Auth0 audience=" + audience);

                _extraParameters = new Dictionary<string, string>() { { "audience", audience } };
            }

            return _extraParameters;
        }

        private static Auth0Client InitializeAuth0Client()
        {
            EnsureAuth0Tenant();
            Auth0Client client = null;
            
            try
            {
                // Define custom browser implementation
                var browser = new SystemBrowser(FindFreePortFromList());
                client = new Auth0Client(new Auth0ClientOptions
                    {
                        Domain = Globals.Auth0Domain,
                        ClientId = Globals.Auth0ClientId,
                        Scope = "openid profile email offline_access",
                        // Use a specific local loopback address and port for the redirect URL,
                        // that matches the one used in the final callback. This is essential
                        // because the ports and addresses cannot be specified at run-time.
                        RedirectUri = browser.RedirectUri + "callback",
                        Browser = browser,
                        BackchannelHandler = new HttpClientHandler()
                        {
                            Proxy = new MitavanProxy(),
                            UseProxy = Globals.UseWebProxy,
                        }
                    });
            }
            catch (Exception ex) 
            {
                Logger.LogError("Failed to initialized Auth0 client.");
                Logger.Log(ex);
            }

            return client;
        }

        private static int FindFreePortFromList()
        {
            int[] ports = (int[])Constants.PortList.Clone();
            Shuffle(ports);

            foreach (var port in ports)
            {
                try
                {
                    using (var listener = new HttpListener())
                    {
                        listener.Prefixes.Add($"{Constants.LoopbackAddress}:{port}/");
                        listener.Start();
                        listener.Stop();
                    }
                    return port;
                }
                catch
                {
                    // Couldn't bind to the port, go to the next one.
                }
            }
            throw new Exception("No free ports available in the given range.");
        }

        private static void Shuffle(int[] array)
        {
            Random rand = new Random(Guid.NewGuid().GetHashCode());
            var n = array.Length;
            while (n > 1)
            {
                int k = rand.Next(n--);
                (array[n], array[k]) = (array[k], array[n]);
            }
        }

        public static async Task<bool> CheckAuth0Connection()
        {
            EnsureAuth0Tenant();
            
            string url = $"https://{Globals.Auth0Domain}/.well-known/openid-configuration";

            try
            {
                Logger.Log("Checking for connection to Auth0 service.");

                // Create a common HttpClient with set proxy and timeout
                if (_httpClient == null)
                {
                    var handler = new HttpClientHandler()
                    {
                        Proxy = new MitavanProxy(),
                        UseProxy = Globals.UseWebProxy,
                    };
                     _httpClient = new HttpClient(handler)
                    {
                        Timeout = TimeSpan.FromSeconds(5)
                    };
                }

                var response = await _httpClient.GetAsync(url).ConfigureAwait(false);
                var statusCode = response.StatusCode;
                Logger.Log("Received response from Auth0 service. statusCode=" + statusCode.ToString());

                return response.IsSuccessStatusCode;
            }
            catch 
            {
                Logger.LogError("Error occurred when trying to connect to Auth0 service, url=" + url);
                // on captured exception if we do not have a response, the service was not reachable
                return false;
            }
        }

        internal static void EnsureAuth0Tenant()
        {
            // 1. check from ClsSettings
            // 2. fall back on default

            string auth0Tenant = null;
            
            // (1) check from ClsSettings
            if (!string.IsNullOrEmpty(Globals.ClsSettingsPath))
            {
                try
                {
                    XDocument xmlDoc = XDocument.Load(Globals.ClsSettingsPath);
                    XElement root = xmlDoc.Root;
                    XElement settingsElement = root.Element("settings");
                    XElement auth0TenantElement = settingsElement.Element("auth0tenant");
                    var auth0TenantValue = auth0TenantElement?.Value;
                    if (!string.IsNullOrEmpty(auth0TenantValue))
                    {
                        auth0Tenant = auth0TenantValue;
                    }
                }
                catch
                {
                    Logger.LogError("Error while reading cls settings.xml file.");
                }
            }
            
            // (2) only if we did not provide a tenant via cls settings we use prod as default
            if (string.IsNullOrEmpty(auth0Tenant))
            {
                auth0Tenant = Constants.Auth0TenantMitavanProd;
            }

            Globals.Auth0Domain = auth0Tenant;
            Globals.Auth0ClientId = MatchCorrespondingAuth0ClientId(Globals.Auth0Domain);       // lookup the corresponding client id/org
            Globals.Auth0Audience = MatchCorrespondingAuth0Audience(Globals.Auth0Domain);       // lookup the correct audience (test/prod)
        }

        internal static string MatchCorrespondingAuth0ClientId(string auth0Domain)
        {
            if (auth0Domain.Equals(Constants.Auth0TenantMitavanProd)) return Constants.Auth0CacClientIdMitavanProd;
            if (auth0Domain.Equals(Constants.Auth0TenantMitavanTest)) return Constants.Auth0CacClientIdMitavanTest;
            if (auth0Domain.Equals(Constants.Auth0TenantStaging)) return Constants.Auth0CacClientIdStaging;
            if (auth0Domain.Equals(Constants.Auth0TenantInfinityTest)) return Constants.Auth0CacClientIdInfinityTest;
            else return Constants.Auth0CacClientIdMitavanProd;
        }
        
        internal static string MatchCorrespondingAuth0Audience(string auth0Domain)
        {
            if (auth0Domain.Equals(Constants.Auth0TenantMitavanProd)) return Constants.Auth0AudienceProd;
            if (auth0Domain.Equals(Constants.Auth0TenantMitavanTest)||
                auth0Domain.Equals(Constants.Auth0TenantStaging)||
                auth0Domain.Equals(Constants.Auth0TenantInfinityTest))  return Constants.Auth0AudienceTest;
            return Constants.Auth0AudienceProd; // default to prod if unknown
        }
        
    }
}
