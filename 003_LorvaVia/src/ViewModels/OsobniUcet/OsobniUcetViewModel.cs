/*
 * Base view model shared by the personal account grids. It holds the facility filter model and the
 * complaint button's enabled flag, which subclasses switch through EnableFilter and
 * EnableComplaintButton.
 */
using System.Runtime.CompilerServices;
using LorvaVia.Model;

namespace LorvaVia.ViewModels.OsobniUcet;
public class OsobniUcetViewModel: BaseViewModel
{
    private bool _isComplaintBtnEnabled;
    public FilterModel FilterModel { get; set; }


    public bool IsComplaintBtnEnabled
    {
        get => _isComplaintBtnEnabled;
        // Raises the change notification on every assignment, even when the value is unchanged.
        set
        {
            _isComplaintBtnEnabled = value;
            OnPropertyChanged();
        }
    }

    public void EnableFilter(bool enableFilter)
    {
        IsFilterEnable = enableFilter;
    }

    public void EnableComplaintButton(bool isAnyCheckboxChecked)
    {
        IsComplaintBtnEnabled = isAnyCheckboxChecked;
    }

    public OsobniUcetViewModel()
    {
    }
}
