// Stand-in for CommunityToolkit.Maui.Core.Extensions (NuGet CommunityToolkit.Maui): the app imports
// this namespace; its one helper copies a sequence into an ObservableCollection.
using System.Collections.ObjectModel;

namespace CommunityToolkit.Maui.Core.Extensions;

public static class ObservableCollectionExtensions
{
    public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source) =>
        new ObservableCollection<T>(source);
}
