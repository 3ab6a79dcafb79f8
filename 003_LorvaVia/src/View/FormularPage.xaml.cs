/*
 * Shows a web form in a RefundWebView and opens a modal RotatePhotoPage when the form's input tag
 * is clicked. That page reports back through events: an image path goes straight to the web view,
 * a photo path is kept for naming, and a cropped bitmap becomes a one-page PDF in the cache
 * directory whose path then replaces the web view's image path.
 */
using LorvaVia.CustomRenderers;
using LorvaVia.Model;
using LorvaVia.View.Base;
using LorvaVia.View.EditPhoto;
using SkiaSharp;

namespace LorvaVia.View;

public partial class FormularPage : LoadingPage
{
    private string PhotoPath;
    private RefundWebView formularWebView;
    
    public FormularPage(FormularPageModel page)
    {
        InitializeComponent();

        Title = page.Name;
        
        formularWebView = new RefundWebView
        {
            VerticalOptions = LayoutOptions.FillAndExpand
        };

        Content = formularWebView;

        // Shown before the Uri is set; it is hidden only through the HideLoadingOverlay action
        // registered with the web view.
        ShowLoadingOverlay();

        formularWebView.Uri = page.Url;
        formularWebView.OnInputTagClick = TakeOrChoosePhoto;
        formularWebView.RegisterAction(HideLoadingOverlay);
    }

    public async void TakeOrChoosePhoto()
    {
        // A fresh page per click means handlers from earlier clicks stay on their own page
        // instances.
        var rotatePhotoPage = new RotatePhotoPage();
        rotatePhotoPage.ImagePathCallbackEvent += (sender, imagePath) =>
        {
            SetImagePath(imagePath);
        };
        
        rotatePhotoPage.PhotoPathCallbackEvent += (sender, photoPath) =>
        {
            PhotoPath = photoPath;
        };
        
        rotatePhotoPage.ReturnCroppedBitmapEvent += (sender, croppedBitmap) =>
        {
            ExportToPdfAndReturn(croppedBitmap);
        };

        await Navigation.PushModalAsync(rotatePhotoPage);
    }

    private void SetImagePath(string imagePath)
    {
        formularWebView.ImgPath = imagePath;
    }

    private void ExportToPdfAndReturn(SKBitmap bitmap)
    {
        // A null bitmap clears the web view's image path instead of exporting.
        if (bitmap == null)
        {
            formularWebView.ImgPath = string.Empty;
            return;
        }

        // The name relies on PhotoPathCallbackEvent having fired first, and repeated exports with
        // one PhotoPath reuse one file.
        var filePath = Path.Combine(FileSystem.CacheDirectory, PhotoPath + ".pdf");

        using (var document = SKDocument.CreatePdf(filePath))
        using (SKPaint paint = new SKPaint
        {
            IsAntialias = true,
            Color = new SKColor(0xFF9CAFB7),
            IsStroke = true,
            StrokeWidth = 3
        })
        {
            var width = bitmap.Width;
            var height = bitmap.Height;

            // The page matches the bitmap's pixel size, so drawing at the origin fills it exactly,
            // with white behind transparent pixels.
            using (var canvas = document.BeginPage(width, height))
            {
                canvas.Clear(SKColors.White);
                canvas.DrawBitmap(bitmap, 0, 0);

                document.EndPage();
            }
        }

        formularWebView.ImgPath = filePath;
    }
}
