using Microsoft.Maui.Controls;

namespace LorvaVia.CustomRenderers
{
    /// <summary>
    /// Button with a rounded border; the Android renderer draws it from BorderColor and
    /// CornerRadius.
    /// </summary>
    public class CustomButton : Button
    {
    }
}
