/*
 * Builds XML-RPC style request bodies. A subclass supplies the method name, addParam collects
 * string name/value pairs, and RequestToXml emits a methodCall whose single param holds a struct
 * with one string member per pair. Each instance gets a request id made of the method name, an
 * underscore and a 32-hex-digit GUID. MethodResponse maps the params of a methodResponse document
 * for XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Mitavan.Lib.Credentials
{
    public class MCRpcValue
    {
        public string Name { get; set; }
        public string Value { set; get; }
    }

    [XmlRoot("methodResponse")]
    public class MethodResponse
    {
        [XmlArray("params")]
        [XmlArrayItem("param")]
        public List<Param> Params { get; set; }
    }

    public abstract class MCWebServiceRequest
    {
        private string _requestId;
        private string _response;
        private List<MCRpcValue> args = new List<MCRpcValue>();

        public string methodName;

        public string requestId()
        {
            return _requestId;
        }

        public bool responseLoaded()
        {
            // True once ResponseXml is set or _response is non-null; afterResponseLoaded always
            // returns true.
            return _response != null || ResponseXml != null;
        }

        public string ResponseXml { get; set; }

        public MCWebServiceRequest(string methodName)
        {
            this.methodName = methodName;
            createRequestId();
        }

        private void createRequestId()
        {
            StringBuilder buff = new StringBuilder();
            buff.Append(methodName).Append("_");
            // "N" formats the GUID as 32 hex digits without hyphens, so a method "getInfo" gives
            // "getInfo_" followed by those digits.
            buff.Append(Guid.NewGuid().ToString("N"));
            _requestId = buff.ToString();
        }

        public bool afterResponseLoaded()
        {
            return true;
        }

        public void addParam(string name, string val)
        {
            MCRpcValue rpcValue = new MCRpcValue();
            rpcValue.Name = name;
            rpcValue.Value = val;

            // Pairs keep their insertion order in the struct, and duplicate names are kept as
            // separate members.
            args.Add(rpcValue);
        }

        public string RequestToXml(MCClient client, bool addSessionIdParamFromClient = true)
        {
            // The session id is appended to args itself, so each call to RequestToXml with a
            // client adds another ssid member.
            if (client != null & addSessionIdParamFromClient)
                addParam("ssid", client.SessionId());

            XmlDocument doc = new XmlDocument();
            // A null resolver means the document resolves no external resources.
            doc.XmlResolver = null;
            doc.PreserveWhitespace = true;

            // xml version/encoding declaration header
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.AppendChild(xmldecl);

            // root method element          
            XmlElement root = doc.CreateElement("methodCall");
            doc.AppendChild(root);

            XmlElement metElem = doc.CreateElement("methodName");
            metElem.InnerText = methodName;
            root.AppendChild(metElem);

            XmlElement paramsElem = doc.CreateElement("params");
            root.AppendChild(paramsElem);

            XmlElement paramElem = doc.CreateElement("param");
            paramsElem.AppendChild(paramElem);

            XmlElement valElem = doc.CreateElement("value");
            paramElem.AppendChild(valElem);

            // With parameters, value contains a struct with one member per pair; each member holds
            // a name element and a value element wrapping a string element. Without parameters,
            // InnerText stores the placeholder as escaped text, not as a child element.
            if (args.Count > 0)
            {
                XmlElement structElem = doc.CreateElement("struct");
                valElem.AppendChild(structElem);

                foreach (MCRpcValue myPair in args)
                {
                    XmlElement memberElem = doc.CreateElement("member");
                    structElem.AppendChild(memberElem);

                    // each method arg begin

                    XmlElement nameElement = doc.CreateElement("name");
                    nameElement.InnerText = myPair.Name;
                    memberElem.AppendChild(nameElement);

                    XmlElement argValElement = doc.CreateElement("value");
                    memberElem.AppendChild(argValElement);

                    XmlElement stringElement = doc.CreateElement("string");
                    stringElement.InnerText = myPair.Value;
                    argValElement.AppendChild(stringElement);

                    // each method arg end
                }
            }
            else
            {
                // add empty param to avoid parse error
                valElem.InnerText = "<typeInvalid>invalid</typeInvalid>";
            }


            // OuterXml includes the utf-8 declaration that was appended first.
            return doc.OuterXml;
        }
         
    }
}
