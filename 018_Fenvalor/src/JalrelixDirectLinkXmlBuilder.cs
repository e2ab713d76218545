using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvalor
{
    public class JalrelixDirectLinkXmlBuilder
    {
        public static string ServiceTypeRequestXml()
        {
            return @"<generalInformationInquiryRequest system="""">
                          <serviceRequest>
                            <requestType>SERVICE</requestType>
                          </serviceRequest>
                        </generalInformationInquiryRequest>";
        }
        public static string ConfigTypeRequestXml(string configType, string system)
        {
            return $@"<generalInformationInquiryRequest system=""{system}"">
                            <erpRequest>
                                <requestType>{configType}</requestType>
                                <requestDetails></requestDetails>
                                <document>
                                    <config>
                                        <type>{configType}</type>
                                        <description></description>
                                        <promptOrder></promptOrder>
                                    </config>
                                </document>
                            </erpRequest>
                        </generalInformationInquiryRequest>";
        }
        public static string buildInquiryRequestXmlBody(JalrelixDirectLink.ConfigItemsType configType, string system, List<JalrelixDirectLink.ConfigItemsValue> selectedItemValue)
        {
            string requiredTypesXml = "";
            string requirementsXml = "";
            foreach (string requiredType in configType.requiredTypes)
            {
                requiredTypesXml += "<requiredType>" + requiredType + "</requiredType>";
                foreach (JalrelixDirectLink.ConfigItemsValue itemValue in selectedItemValue.Where(x => x.Type == requiredType))
                {
                    requirementsXml += $@"<requirement>
                                            <type>{requiredType}</type>
                                            <value>{itemValue.Id}</value>
                                            </requirement>";
                }
            }

            var result = $@"<generalInformationInquiryRequest system=""{system}"">
                                <erpRequest>
                                    <requestType>{configType.Type}</requestType>
                                    <requestDetails>{requirementsXml}</requestDetails>
                                    <document>
                                        <config>
                                            <type>{configType.Type}</type>
                                            <description>{configType.Description}</description>
                                            <promptOrder>{configType.PromptOrder}</promptOrder>
                                            {requiredTypesXml}
                                        </config>
                                    </document>
                                </erpRequest>
                            </generalInformationInquiryRequest>";
            return result;
        }
        public static string buildHSSInboundOrderRequestXml(string system, List<JalrelixDirectLink.ConfigItemsValue> selectedItemValue, string callerPartner, List<JalrelixOrderLineItemData> orderLineItemDatas)
        {
            string systemDate = DateTime.Now.ToString("yyyy-MM-dd");
            string systemTime = DateTime.Now.ToString("HH:mm:ss");
            string codeInfo = selectedItemValue.Any(x => x.Type == "CUST") ? selectedItemValue.First(x => x.Type == "CUST").Id : "UnknownCustomer";
            string descriptionInfo = selectedItemValue.Any(x => x.Type == "CUST") ? selectedItemValue.First(x => x.Type == "CUST").Value : "Unknown Customer Description";

            string configItemsXml = "";
            foreach (JalrelixDirectLink.ConfigItemsValue itemValue in selectedItemValue)
            {
                configItemsXml += $@"<ReferenceItem>
                                        <Type>{itemValue.Type}</Type>
                                        <Code>{itemValue.Id}</Code>
                                        <Description></Description>
                                    </ReferenceItem>";
            }

            string orderLineItemsXml = "";
            foreach (JalrelixOrderLineItemData orderLineItemData in orderLineItemDatas)
            {
                var userDefinedXml = "";
                if ((orderLineItemData.UserDefinedProperties != null) && (orderLineItemData.UserDefinedProperties.Count > 0))
                {
                    userDefinedXml = "<UserDefined>";
                    foreach (var definedProperty in orderLineItemData.UserDefinedProperties)
                    {
                        userDefinedXml += $@"
                                        <Property>
                                          <Code>{definedProperty.Code}</Code>
                                          <Description>{definedProperty.Description}</Description>
                                          <Value type=""CHAR"">{definedProperty.Value}</Value>
                                          <ValueDescription>{definedProperty.ValueDescription}</ValueDescription>
                                        </Property>";
                    }
                    userDefinedXml += "</UserDefined>";
                }
                string shortHash = JalrelixOrderLineItemData.GetRuntimeShortHash(orderLineItemData);

                orderLineItemsXml += $@"
                                    <OrderLineItem>
                                      <VendorRef>{orderLineItemData.VendorRef}</VendorRef>
                                      <Quantity>{orderLineItemData.Qty}</Quantity>
                                      <CustomerLineItemNumber>{shortHash}</CustomerLineItemNumber>
                                      <Price>
                                        <PriceListVersion>{orderLineItemData.PriceListVersion}</PriceListVersion>
                                        <ListPrice>{orderLineItemData.ListPrice}</ListPrice>
                                      </Price>
                                      <SpecItem>
                                        <Number>{orderLineItemData.PartNumber}</Number>
                                        <Description>{orderLineItemData.PartDescription}</Description>
                                        <Catalog>
                                          <Code>{orderLineItemData.CatalogCode}</Code>
                                          <Name>{orderLineItemData.CatalogName}</Name>
                                        </Catalog>
                                      </SpecItem>
                                      {userDefinedXml}
                                    </OrderLineItem>";
            }
            string result = $@" <Envelope SchemaVersion=""02.04.02"" Language=""en-us"" Currency=""USD"">
                              <PurchaseOrder system=""{system}"">
                                <Header>
                                  <TransactionCode>New</TransactionCode>
                                  <SentDate>{systemDate}</SentDate>
                                  <SentTime>{systemTime}</SentTime>
                                  <ConfigItems>{configItemsXml}</ConfigItems>
                                  <UserDefined>
                                    <ReferenceItem>
                                      <Type>TP</Type>
                                      <Code>{callerPartner}</Code>
                                      <Description/>
                                    </ReferenceItem>
                                    </UserDefined>
                                </Header>
                                <Profile>
                                  <Type>UltimateCustomer</Type>
                                  <Code>{codeInfo}</Code>
                                  <Name>{descriptionInfo}</Name>
                                </Profile>
                                {orderLineItemsXml}
                              </PurchaseOrder>
                            </Envelope>";

            return result;
        }

        private string xml = @"<Envelope SchemaVersion=""02.04.02"" Language=""en-us"" Currency=""USD"">
               <PurchaseOrder system=""ERP"">
                <Header>
                  <TransactionCode>New</TransactionCode>
                  <SentDate>2026-05-04</SentDate>
                  <SentTime>18:00:30</SentTime>orderLineItemsXml
                  <ConfigItems>
                    <ReferenceItem>
                      <Type>SUB</Type>
                      <Code>4</Code>
                      <Description/>
                    </ReferenceItem>
                    <ReferenceItem>
                      <Type>CC</Type>
                      <Code>2</Code>
                      <Description/>
                    </ReferenceItem>
                    <ReferenceItem>
                      <Type>SL</Type>
                      <Code>3</Code>
                      <Description/>
                    </ReferenceItem>
                    <ReferenceItem>
                      <Type>CUST</Type>
                      <Code>584</Code>
                      <Description/>
                    </ReferenceItem>
                    <ReferenceItem>
                      <Type>VEND</Type>
                      <Code>578</Code>
                      <Description/>
                    </ReferenceItem>
                    <ReferenceItem>
                      <Type>JOB</Type>
                      <Code></Code>
                      <Description/>
                    </ReferenceItem>
                  </ConfigItems>
                  <UserDefined>
                    <ReferenceItem>
                      <Type>TP</Type>
                      <Code>ERPDEV01</Code>
                      <Description/>
                    </ReferenceItem>
                    </UserDefined>
                </Header>
                <Profile>
                  <Type>UltimateCustomer</Type>
                  <Code>584</Code>
                  <Name>CUS00038 Darth Vader&apos;s Helmet Shop</Name>
                </Profile>
                <OrderLineItem>
                  <VendorRef>STC</VendorRef>
                  <Quantity>2</Quantity>
                  <CustomerLineItemNumber>30C6E50F</CustomerLineItemNumber>
                  <Price>
                    <PriceListVersion>204</PriceListVersion>
                    <ListPrice>2,466.00</ListPrice>
                  </Price>
                  <SpecItem>
                    <Number>442A30</Number>
                    <Description>Gesture; Chair, Upholstered, Shell back, Adjustable seat depth</Description>
                    <Catalog>
                      <Code>SCS</Code>
                      <Name>FENVALOR SEATING</Name>
                    </Catalog>
                  </SpecItem>
                  <UserDefined>
                    <Property>
                      <Code>S0648</Code>
                      <Description>Upholstery Color</Description>
                      <Value type=""CHAR"">NONCONTR</Value>
                      <ValueDescription>Non-Contrasting</ValueDescription>
                    </Property>
                    <Property>
                      <Code>S0207</Code>
                      <Description>Back Finish Group</Description>
                      <Value type=""CHAR"">BILLIARD</Value>
                      <ValueDescription>BILLIARD</ValueDescription>
                    </Property>
                    </UserDefined>
                </OrderLineItem> 
                </PurchaseOrder>
            </Envelope>";

    }

    public class JalrelixOrderLineItemData
    {
        public string VendorRef { get; set; }
        public string Qty { get; set; }
        public string CustomerLineItemNumber { get; set; }
        public string PriceListVersion { get; set; }
        public string ListPrice { get; set; }
        public string PartNumber { get; set; }
        public string ItemId { get; set; }
        public string ItemLineNumber { get; set; }
        public string PartDescription { get; set; }
        public string CatalogCode { get; set; }
        public string CatalogName { get; set; }
        public List<UserDefinedProperty> UserDefinedProperties { get; set; }

        public JalrelixOrderLineItemData()
        {
            VendorRef = "";
            Qty = "";
            CustomerLineItemNumber = "";
            PriceListVersion = "";
            ListPrice = "";
            PartNumber = "";
            PartDescription = "";
            CatalogCode = "";
            CatalogName = "";
            UserDefinedProperties = new List<UserDefinedProperty>();
        }

        public class UserDefinedProperty
        {
            public string Code { get; set; }
            public string Description { get; set; }
            public string Value { get; set; }
            public string ValueDescription { get; set; }
            public UserDefinedProperty()
            {
                Code = "";
                Description = "";
                Value = "";
                ValueDescription = "";
            }

        }
        public static string GetRuntimeShortHash(JalrelixOrderLineItemData OrderItems)
        {
            var hc = new HashCode();
            hc.Add(OrderItems.ItemId);
            hc.Add(OrderItems.PartNumber);
            hc.Add(OrderItems.ItemLineNumber);
            return hc.ToHashCode().ToString("X8");
        }
    }
}
