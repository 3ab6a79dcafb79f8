using System.Xml.Serialization;
using LorvaVia.Model.Responses;

namespace LorvaVia.Model;

/// <summary>
/// XML shape of an RSS feed, with "rss" as the root element and one channel.
/// </summary>
[XmlRoot(
    ElementName = "rss"
)]
public class RssFeed : BaseResult
{
    [XmlElement(ElementName = "channel")] public RssChannel Channel { get; set; }
}

public class RssChannel
{
    [XmlElement(ElementName = "title")] public string Title { get; set; }

    [XmlElement(ElementName = "link")] public string Link { get; set; }

    [XmlElement(ElementName = "description")]
    public string Description { get; set; }

    [XmlElement(ElementName = "language")] public string Language { get; set; }

    /// <summary>
    /// The namespace argument is the literal "dc", and the element name itself contains the prefix.
    /// </summary>
    [XmlElement(ElementName = "dc:language", Namespace = "dc")]
    public string DcLanguage { get; set; }

    /// <summary>
    /// Repeated item elements collect into this list.
    /// </summary>
    [XmlElement(ElementName = "item")] public List<RssItem> Items { get; set; }
}

public class RssItem
{
    [XmlElement(ElementName = "title")] public string Title { get; set; }

    [XmlElement(ElementName = "link")] public string Link { get; set; }

    [XmlElement(ElementName = "description")]
    public string Description { get; set; }

    /// <summary>
    /// pubDate and dc:date are kept as raw text; converting them to dates is left to the code that
    /// reads them.
    /// </summary>
    [XmlElement(ElementName = "pubDate")] public string PubDate { get; set; }

    [XmlElement(ElementName = "guid")] public string Guid { get; set; }

    [XmlElement(ElementName = "dc:date", Namespace = "dc")]
    public string DcDate { get; set; }
}
