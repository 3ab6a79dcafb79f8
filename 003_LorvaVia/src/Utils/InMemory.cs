/*
 * Keeps app-wide data in memory (Prukaz, Prehled statement, personal account and two lists) plus a
 * ReleaseMode flag stored in Preferences. The flag chooses between release and test hosts for the
 * service and portal URLs. Because the getter reads Preferences every time, the choice survives
 * restarts, and setting it raises PropertyChanged so bound views refresh.
 */
using System.ComponentModel;
using LorvaVia.Model.DtoModel;

namespace LorvaVia.Utils;

public class InMemory : INotifyPropertyChanged
{
    public Prukaz? Prukaz { get; set; }
    public Prehled? VyuctovaniOSVC { get; set; }
    public Model.Responses.OsobniUcet? OsobniUcet { get; set; }

    public bool ReleaseMode
    {
        get => Preferences.Get(nameof(ReleaseMode), false);
        set
        {
            // Skipping an unchanged value avoids a needless Preferences write and a spurious
            // change notification.
            if (ReleaseMode == value)
                return;

            Preferences.Set(nameof(ReleaseMode), value);
            OnPropertyChanged();
        }
    }

    public string GetServiceUrl()
    {        
        // The release service URL states port 443 explicitly, unlike the portal URL; test mode
        // uses port 1443 for both.
        return ReleaseMode ? "https://mp.insurer.example:443" : "https://mptest.insurer.example:1443";
    }

    public string GetPortalUrl()
    {        
        return ReleaseMode ? "https://mp.insurer.example" : "https://mptest.insurer.example:1443";
    }

    // implementace INotifyPropertyChanged
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// CallerMemberName fills propertyName with the calling member, e.g. "ReleaseMode" from its
    /// setter.
    /// </summary>
    private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public List<PojistnaDoba> PojistneDobyList { get; set; } = new(); 

    public List<Uhrady> PrehledPlatebList { get; set; } = new();
}
