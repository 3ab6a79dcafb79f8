/*
 * A tile control built on a Grid whose setters write straight to its named children: a background
 * image, an icon, a lock mark, a full-size image and a caption. EnableButton shows or hides the
 * lock mark. OnlyImage switches between the layered tile and the icon alone in the full-size
 * image. A tap raises Clicked with the tile as sender, and PageType is kept for callers.
 */
using System.Net;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Layouts;
using PageTypes = LorvaVia.App.PageTypes;
namespace LorvaVia.CustomRenderers;

public partial class CustomTileButton : Grid
{
    private bool _EnableButton = true;

    public CustomTileButton()
    {
        InitializeComponent();
        // The full-size image starts hidden, so the layered tile shows until OnlyImage is set
        // true.
        imgFull.IsVisible = false;
        Loaded += CustomTileButton_Loaded;
    }

    private void CustomTileButton_Loaded(object? sender, EventArgs e)
    {
        lblText.HorizontalTextAlignment = TextAlignment.Center;           
    }

    public bool EnableButton
    {
        get { return _EnableButton; }
        set
        {
            
            // This setter only changes the lock mark; taps still raise Clicked whatever its value.
            if(value)
            {
                imgLock.IsVisible = false;
            }
            else
            {
                imgLock.IsVisible = true;
            }

            _EnableButton = value;

        }
    }

    public string BackgroundImage
    {
        set
        {
            imgBack.Source = value;

        }
    }

    public string Icon
    {
        set
        {
            imgIco.Source = value;
        }

    }

    public Microsoft.Maui.Graphics.Color TextColor
    {
        get { return lblText.TextColor; }
        set
        {
            lblText.TextColor = value;
        }
    }

    public string Text
    {
        get { return lblText.Text; }
        set
        {
            // The caption is HTML-decoded, so "&amp;" shows as "&", and the getter returns the
            // decoded text.
            lblText.Text = WebUtility.HtmlDecode(value);
        }
    }

    public bool OnlyImage
    {
        set
        {
            // The icon source is copied when this setter runs, so set Icon first; a later Icon
            // change does not reach imgFull.
            imgFull.Source = imgIco.Source;

            if (value)
            {
                imgFull.IsVisible = true;
                imgIco.IsVisible = false;
                imgLock.IsVisible = false;
                imgBack.IsVisible = false;
                lblText.IsVisible = false;
            }
            else
            {
                imgFull.IsVisible = false;
                imgIco.IsVisible = true;
                // The lock mark shows only on a disabled tile, as EnableButton sets it.
                imgLock.IsVisible = !_EnableButton;
                imgBack.IsVisible = true;
                lblText.IsVisible = true;
            }
        }
    }

    public PageTypes PageType { get; set; }

    public event EventHandler Clicked;

    private void TapGestureRecognizer_Tapped(object? sender, EventArgs e)
    {
        // The tile is the sender, not the gesture recognizer, and the tap's event args pass
        // through unchanged.
        Clicked?.Invoke(this, e);
    }
}
