/*
 * Abstract MAUI page base that keeps a bindable IsLoading flag, which ShowLoadingOverlay and
 * HideLoadingOverlay set and clear, and offers InitializeLoadingPage for subclasses to clear it
 * and run their Localize then DefaultValues overrides.
 */
using Microsoft.Maui.Controls;

namespace LorvaVia.View.Base;

public abstract partial class LoadingPage : ContentPage, IBasePage
{
    protected LoadingPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Localize runs before DefaultValues, so defaults can overwrite localized text.
    /// </summary>
    protected void InitializeLoadingPage()
    {
        IsLoading = false;
        Localize();
        DefaultValues();
    }

    public virtual void Localize()
    {
    }

    public virtual void DefaultValues()
    {
    }

    protected void ShowLoadingOverlay()
    {
        IsLoading = true;
    }

    protected void HideLoadingOverlay()
    {
        IsLoading = false;
    }

    /// <summary>
    /// As a bindable property, IsLoading can drive bindings and starts false.
    /// </summary>
    public static readonly BindableProperty IsLoadingProperty =
        BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(LoadingPage), false);

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }
}
