/*
 * Maps an RSS document for XmlSerializer: the rss root holds one channel, and the channel holds
 * its metadata and the item list. Dates and links stay raw strings, so nothing is parsed during
 * deserialization.
 */
using System.Xml.Serialization;
using LorvaVia.Model.Responses;

namespace LorvaVia.Model;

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

    /// <summary>
    /// Plain language element with no namespace. The Dublin Core element below shares the same name
    /// and is told apart only by its namespace.
    /// </summary>
    [XmlElement(ElementName = "language")] public string Language { get; set; }

    /// <summary>
    /// The Dublin Core language element (dc:language).
    /// </summary>
    [XmlElement(ElementName = "language", Namespace = "http://purl.org/dc/elements/1.1/")]
    public string DcLanguage { get; set; }

    /// <summary>
    /// XmlElement on a list makes each item element a direct child of channel, with no wrapping
    /// element around them.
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
    /// Kept as text, so the pubDate format is not checked here.
    /// </summary>
    [XmlElement(ElementName = "pubDate")] public string PubDate { get; set; }

    [XmlElement(ElementName = "guid")] public string Guid { get; set; }

    [XmlElement(ElementName = "date", Namespace = "http://purl.org/dc/elements/1.1/")]
    public string DcDate { get; set; }
}
