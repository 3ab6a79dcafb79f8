// Stand-in for CommunityToolkit.Maui.Core.IPopup (NuGet CommunityToolkit.Maui): what a host needs
// of an open popup.
namespace CommunityToolkit.Maui.Core;

public interface IPopup
{
    View Content { get; }

    void Close(object result = null);
}
