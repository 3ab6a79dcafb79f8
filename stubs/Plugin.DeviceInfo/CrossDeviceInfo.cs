// Stand-in for Plugin.DeviceInfo.CrossDeviceInfo (NuGet Xam.Plugin.DeviceInfo): the phone's device
// id. It is the Id set by the host, else an id generated once and kept in the file "device-id" in
// the folder named by LORVAVIA_DATA, else an id derived from the machine name.
using System.Security.Cryptography;
using System.Text;
using IDeviceInfo = Plugin.DeviceInfo.Abstractions.IDeviceInfo;

namespace Plugin.DeviceInfo;

public static class CrossDeviceInfo
{
    public static IDeviceInfo Current { get; set; } = new PhoneDeviceInfo();
}

public class PhoneDeviceInfo : IDeviceInfo
{
    string id;

    public string Id
    {
        get => id ??= ReadOrCreateId();
        set => id = value;
    }

    static string ReadOrCreateId()
    {
        var folder = Environment.GetEnvironmentVariable("LORVAVIA_DATA");
        if (string.IsNullOrEmpty(folder))
            return new Guid(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToString();

        var file = Path.Combine(folder, "device-id");
        if (File.Exists(file))
        {
            var saved = File.ReadAllText(file).Trim();
            if (saved.Length > 0)
                return saved;
        }
        Directory.CreateDirectory(folder);
        var created = Guid.NewGuid().ToString();
        File.WriteAllText(file, created);
        return created;
    }
}
