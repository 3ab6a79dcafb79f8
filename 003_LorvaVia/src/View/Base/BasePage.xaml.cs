/*
 * Base page whose InitializeBasePage runs Localize, then DefaultValues; both are empty unless a
 * subclass overrides them.
 */
namespace LorvaVia.View.Base;

public abstract partial class BasePage: ContentPage, IBasePage
{
    protected void InitializeBasePage()
    {
        Localize();

        DefaultValues();
    }

    public virtual void Localize()
    { }

    public virtual void DefaultValues()
    { }
}
