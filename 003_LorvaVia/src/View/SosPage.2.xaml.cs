using LorvaVia.Models;
using LorvaVia.Services;
using LorvaVia.View.Base;
using LorvaVia.Tools;
using Microsoft.AppCenter.Analytics;

namespace LorvaVia.View;

public partial class SosPage : BasePage
{
	/// <summary>
	/// editAllowed is accepted but not read; callers may pass it without effect.
	/// </summary>
	public SosPage(bool editAllowed = true)
    {
        InitializeComponent();
        
        TrackPageCreateEvent();
    }
}
