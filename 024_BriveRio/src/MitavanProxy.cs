using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web;
using System.Net.Http;

namespace BriveRio
{
    public class MitavanProxy : IWebProxy
    {
        public MitavanProxy() { }

        // Define hash of protocol and proxy addresses
        private static Dictionary<string, Uri> ProxyAddresses = new Dictionary<string, Uri>();
        private static Dictionary<string, string> Settings = new Dictionary<string, string>();

        public ICredentials Credentials
        {
            get
            {
                switch (proxyType)
                {
                    case ProxyType.Auto:
                        var defaultWebProxy = WebRequest.DefaultWebProxy;
                        return defaultWebProxy?.Credentials;
                        
                    case ProxyType.Manual:
                        return _Credentials;

                    case ProxyType.None:
                    default:
                        return null;
                }

            }
                                    
            set
            {
                _Credentials = value;
            }
        }
        static ICredentials _Credentials = null;

        private const string cEnableAuto = "enableAutomatic";
        private const string cEnableManual = "enableManual";

        private const string cHttp = "http";
        private const string cHttpAddress = "httpaddress";
        private const string cHttpPort = "httpport";

        private const string cHttps = "https";
        private const string cHttpsAddress = "httpsaddress";
        private const string cHttpsPort = "httpsport";

        private const string cProxyUser = "proxyuser";
        private const string cProxyPass = "proxypass";

        // Define enum for proxy settings
        private enum ProxyType
        {
            Auto,
            Manual,
            None
        }
        private static ProxyType proxyType;

        public bool IsBypassed(Uri destination)
        {
            switch (proxyType)
            {
                case ProxyType.Auto:
                    var defaultWebProxy = WebRequest.DefaultWebProxy;
                    return defaultWebProxy == null || defaultWebProxy.IsBypassed(destination);
                    
                case ProxyType.Manual:
                    return GetManualProxy(destination) == null;

                case ProxyType.None:
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns URI of the proxy server to be used for this connection.
        /// </summary>
        /// <param name="destination">
        /// The URI of the server to ultimately contact.
        /// </param>
        /// <returns>
        /// Returns the URI of the Internet proxy.
        /// </returns>
        public Uri GetProxy(Uri destination)
        {
            switch (proxyType)
            {
                case ProxyType.Auto:
                    var defaultWebProxy = WebRequest.DefaultWebProxy;
                    if (defaultWebProxy != null)
                    {
                        Uri proxyUri = defaultWebProxy.GetProxy(destination);
                        return proxyUri;
                    }
                    return destination;
                    
                case ProxyType.Manual:
                    return GetManualProxy(destination) ?? destination;

                case ProxyType.None:
                default:
                    return destination;
            }
        }

        public static Uri GetProxyAddress(string scheme)
        {
            Uri proxyAddress;
            ProxyAddresses.TryGetValue(scheme, out proxyAddress);
            return proxyAddress;
        }

        private static Uri GetManualProxy(Uri destination)
        {
            if (destination != null && ProxyAddresses != null)
            {
                if (ProxyAddresses.TryGetValue(destination.Scheme, out Uri manualProxy))
                {
                    return manualProxy;
                }
            }
            return null;
        }

        public static void SetProxyAddress(string scheme, Uri proxy)
        {
            if (proxy == null)
            {
                Logger.LogError($"{nameof(MitavanProxy)}: Cannot set null proxy for scheme={scheme}");
                return;
            }

            if (!string.Equals(proxy.Scheme, Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase))
            {
                Logger.LogError($"{nameof(MitavanProxy)}: Unsupported proxy URI scheme={proxy.Scheme} for scheme={scheme}, proxy={proxy}. Only http proxies are supported.");
                return;
            }

            ProxyAddresses[scheme] = proxy;

            Logger.Log($"{nameof(MitavanProxy)}: SetProxyAddress scheme={scheme}, proxy={proxy}");
        }

        public static void SetProxyAddress(string scheme, string addr)
        {
            var uriResult = GetValidUri(addr);
            if (uriResult != null)
            {
                SetProxyAddress(scheme, uriResult);
                return;
            }
            Logger.LogError($"{nameof(MitavanProxy)}: Failed to SetProxyAddress scheme=" + scheme + " using addr=" + addr);
        }

        public static void SetProxyAddress(string scheme, string addr, int port)
        {
            var uriResult = GetValidUri(addr);
            if (uriResult != null)
            {
                try
                {
                    uriResult = new UriBuilder(uriResult) { Port = port }.Uri;
                    SetProxyAddress(scheme, uriResult);
                    return;
                }
                catch (Exception ex)
                {
                    Logger.Log($"Exception occurred: Cannot set port to Uri={uriResult} port={port}");
                    Logger.Log(ex);
                }
            }
            Logger.LogError($"{nameof(MitavanProxy)}: Failed to SetProxyAddress scheme={scheme}, addr={addr}, port={port}");
        }

        public static Uri GetValidUri(string addr)
        {
            Uri uriResult;
            if (
                Uri.TryCreate(addr, UriKind.Absolute, out uriResult))
            {
                return uriResult;
            }
            try
            {
                return new UriBuilder(cHttp, addr).Uri;
            }
            catch (Exception ex)
            {
                Logger.Log("Exception occured: Cannot get uri from addr=" + addr);
                Logger.Log(ex);
            }
            return null;
        }

        public static void RemoveProxyAddress(string scheme)
        {
            var uriResult = GetProxyAddress(scheme);
            if (uriResult != null)
            {
                Logger.Log($"{nameof(MitavanProxy)}: RemoveProxyAddress scheme={scheme}, addr={uriResult}");
            }
            ProxyAddresses.Remove(scheme);
        }

        public static void ReadProxySettings(string file)
        {
            Settings = new Dictionary<string, string>();
            if (File.Exists(file))
            {
                Logger.Log($"{nameof(MitavanProxy)}: reading settings from " + file);
                foreach (var line in File.ReadLines(file))
                {
                    int index = line.IndexOf('=');
                    if (index >= 0)
                    {
                        var keyValuePair = new string[2] { line.Substring(0, index), line.Substring(index + 1) };
                        // Strip away double quotes, semicolon and space from the Key and from the Value
                        var trimChars = new char[] { '\"', ' ', ';' };
                        string key = keyValuePair[0].Trim(trimChars);
                        string value = keyValuePair[1].Trim(trimChars);
                        Logger.Log("Setting: Key=" + key + ", Value=" + (key == cProxyPass ? "***" : value));
                        Settings[key] = value;
                    }
                }
            }

            // Logic for setting Proxy Type
            if (Settings.ContainsKey(cEnableAuto) && Settings.ContainsKey(cEnableManual))
            {
                if (bool.TryParse(Settings[cEnableAuto], out var parsedAuto) && bool.TryParse(Settings[cEnableManual], out var parsedManual))
                {
                    if      (parsedAuto)    { proxyType = ProxyType.Auto; }
                    else if (parsedManual)  { proxyType = ProxyType.Manual; }
                    else                    { proxyType = ProxyType.None; }

                    Logger.Log($"{nameof(MitavanProxy)}: Proxy type set to {proxyType}");
                }
                else
                {
                    Logger.LogError($"{nameof(MitavanProxy)}: Failed to parse proxy type, resetting to {proxyType}");
                    proxyType = ProxyType.None;
                }
            }
            else
            {
                // reset to no proxy:
                proxyType = ProxyType.None;
            }
            
            // Read the manual settings
            SetProxyAddressFromSettings(cHttp, cHttpAddress, cHttpPort);
            SetProxyAddressFromSettings(cHttps, cHttpsAddress, cHttpsPort);


            _Credentials = null;                                            // reset credentials, they should only be set below

            Uri httpsProxyAddress = GetProxyAddress(cHttps);
            Uri httpProxyAddress = GetProxyAddress(cHttp);
            if (httpsProxyAddress != null || httpProxyAddress != null)      // only set credentials for cases where we have atleast one http proxy
            {
                if (Settings.ContainsKey(cProxyUser) && Settings.ContainsKey(cProxyPass))
                {
                    string proxyUser = Settings[cProxyUser];
                    string proxyPass = Settings[cProxyPass];
                    if (!string.IsNullOrEmpty(proxyUser) && !string.IsNullOrEmpty(proxyPass))
                    {
                        CredentialCache cache = new CredentialCache();
                        if (httpProxyAddress != null)
                            cache.Add(httpProxyAddress, "Basic", new NetworkCredential(proxyUser, proxyPass));
                        if (httpsProxyAddress != null && httpsProxyAddress != httpProxyAddress)
                            cache.Add(httpsProxyAddress, "Basic", new NetworkCredential(proxyUser, proxyPass));

                        _Credentials = cache;
                    }
                }
            }
        }

        private static void SetProxyAddressFromSettings(string scheme, string addrKey, string portKey)
        {
            if (Settings.ContainsKey(addrKey))
            {
                String httpAddr = Settings[addrKey];
                if (!string.IsNullOrEmpty(httpAddr))
                {
                    if (Settings.ContainsKey(portKey))
                    {
                        if (int.TryParse(Settings[portKey], out var port))
                        {
                            SetProxyAddress(scheme, httpAddr, port);
                        }
                        else
                        {
                            SetProxyAddress(scheme, httpAddr);
                        }
                    }
                    else
                    {
                        SetProxyAddress(scheme, httpAddr);
                    }
                }
                else
                {
                    RemoveProxyAddress(scheme);
                }
            }
            else
            {
                RemoveProxyAddress(scheme);
            }
        }
    }
}
