/*
 * Contract with one parameterless method for opening a store review page.
 */
namespace LorvaVia.DependencyService
{
    public interface IRateApp
    {
        void OpenStoreReviewPage();
    }
}
