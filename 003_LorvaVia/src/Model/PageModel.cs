/*
 * Describes one menu page: its menu and navigation titles, icon, target type, and locked and
 * visible flags. TitleNavigation falls back to TitleMenu while it is unset.
 */
using System.Net;

namespace LorvaVia.Model;

public class PageModel
{
    private string _titleMenu;
    private string titleNavigation;

    /// <summary> Decoded </summary>
    public string TitleMenu
    {
        get { return this._titleMenu; }
        // The value is HTML-decoded on set, so the getter returns decoded text, e.g. "a &amp; b"
        // becomes "a & b".
        set { this._titleMenu = WebUtility.HtmlDecode(value); }
    }

    public string TitleNavigation
    {
        get { return this.titleNavigation ?? this.TitleMenu; }
        set { this.titleNavigation = value; }
    }

    public string IconSource { get; set; }
    public Type NavigationType { get; set; }
    public bool Locked { get; set; }
    public bool Visible { get; set; }

    public PageModel()
    {
        this.TitleMenu = null;
        this.TitleNavigation = null;
        this.IconSource = null;
        this.NavigationType = null;
        this.Locked = false;
        this.Visible = true;
    }

    /// <summary>
    /// Copying reads TitleNavigation through its getter, so a fallback becomes an explicit value in
    /// the copy, and later TitleMenu changes no longer reach it. TitleMenu is decoded again on set,
    /// so "&amp;amp;amp;" becomes "&amp;amp;" in the original and "&amp;" in the copy.
    /// </summary>
    public PageModel(PageModel pageModel)
    {
        this.TitleMenu = pageModel.TitleMenu;
        this.TitleNavigation = pageModel.TitleNavigation;
        this.IconSource = pageModel.IconSource;
        this.NavigationType = pageModel.NavigationType;
        this.Locked = pageModel.Locked;
        this.Visible = pageModel.Visible;
    }
}
