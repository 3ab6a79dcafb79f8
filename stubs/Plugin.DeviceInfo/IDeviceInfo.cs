// Stand-in for Plugin.DeviceInfo.Abstractions.IDeviceInfo (NuGet Xam.Plugin.DeviceInfo): the
// device facts the app reads.
namespace Plugin.DeviceInfo.Abstractions;

public interface IDeviceInfo
{
    string Id { get; }
}
