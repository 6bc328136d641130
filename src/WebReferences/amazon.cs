namespace partydj.com.amazon.webservices
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Client proxy of the product search service (document/literal SOAP), with the one operation
    /// the program calls. Its address is the setting partydj_com_amazon_webservices_AWSECommerceService.
    /// </summary>
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "AWSECommerceServiceBinding", Namespace = "http://webservices.amazon.com/AWSECommerceService")]
    public partial class AWSECommerceService : SoapHttpClientProtocol
    {
        public AWSECommerceService()
        {
            this.Url = global::partydj.Properties.Settings.Default.partydj_com_amazon_webservices_AWSECommerceService;
        }

        /// <summary>
        /// Searches the products matching each request.
        /// </summary>
        [SoapDocumentMethod("http://soap.amazon.com/ItemSearch", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ItemSearchResponse", Namespace = "http://webservices.amazon.com/AWSECommerceService")]
        public ItemSearchResponse ItemSearch([XmlElement("ItemSearch", Namespace = "http://webservices.amazon.com/AWSECommerceService")] ItemSearch ItemSearch1)
        {
            object[] results = this.Invoke("ItemSearch", new object[] { ItemSearch1 });
            return (ItemSearchResponse)results[0];
        }
    }

    /// <summary>
    /// The search message: who asks and the requests.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService")]
    public partial class ItemSearch
    {
        public string AWSAccessKeyId;
        public string AssociateTag;
        [XmlElement("Request")]
        public ItemSearchRequest[] Request;
    }

    /// <summary>
    /// One search: the index searched, artist and title, and the response groups wanted.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService")]
    public partial class ItemSearchRequest
    {
        public string Artist;
        [XmlElement("ResponseGroup")]
        public string[] ResponseGroup;
        public string SearchIndex;
        public string Title;
    }

    /// <summary>
    /// The answer: one Items per request.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService")]
    public partial class ItemSearchResponse
    {
        [XmlElement("Items")]
        public Items[] Items;
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService")]
    public partial class Items
    {
        [XmlElement("Item")]
        public Item[] Item;
    }

    /// <summary>
    /// A product found; only its small image is read.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService")]
    public partial class Item
    {
        public Image SmallImage;
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService")]
    public partial class Image
    {
        public string URL;
    }

    /// <summary>
    /// The customer content search message (the purchase window creates one).
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService")]
    public partial class CustomerContentSearch
    {
    }
}
