using DevExpress.Maui.Controls;
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LorvaVia.Properties;
using LorvaVia.Services;
using LorvaVia.View.Base;
using LorvaVia.ViewModel.ZdravotniDenik;
using LorvaVia.CustomRenderers;

namespace LorvaVia.View.ZdravotniDenik
{
    public partial class Zd_DetailPage : BasePage
    {
        private DateTime selectedDateTimePicker;
        private bool isPartChangeState_Checked;

        public Zd_DetailPage()
        {
            PageAndViewModelSetting(this, new Zd_DetailVM());
            (BindingContext as Zd_DetailVM).DetailPageForm(null);

            InitializeComponent();
            
            SelectedDateTimePickerSetting();
        }

        public Zd_DetailPage(string zdID)
        {
            PageAndViewModelSetting(this, new Zd_DetailVM());
            (BindingContext as Zd_DetailVM).DetailPageForm(null);

            InitializeComponent();

            PartChangeStateSetting(zdID);
        }

        /// <summary>
        /// Only the picked day is taken from the date picker. The hour and minute come from the
        /// time already held in selectedDateTimePicker.
        /// </summary>
        void DatePicker_ChangeDate(object sender, DateChangedEventArgs e)
        {
            var datePicker = (CustomDatePicker)sender;
            SelectedDatePickerSetting(datePicker.Date);
        }
        void TimePicker_ChangeDate(object sender, TimeChangedEventArgs e)
        {
            var datePicker = (CustomTimePicker)sender;
            SelectedTimePickerSetting(datePicker.Time);
        }

        /// <summary>
        /// Dispatches on StyleId, so the cases must match the element names cancelBtn, saveBtn and
        /// btnDelete. Delete is raised by a tapped StackLayout, so thisButton stays null on that
        /// path and only the delete branch runs without it.
        /// </summary>
        private void Btn_Clicked(object sender, EventArgs e)
        {
            SimpleButton thisButton = null;
            if ((sender as SimpleButton) != null)
            {
                thisButton = (SimpleButton)sender;
            }

            switch ((sender as Element)?.StyleId)
            {
                case "cancelBtn":       //--- Cancel Button (Zpět)
                    CancelButtonChange(thisButton);
                    break;
                case "saveBtn":         //--- Save Button (Uložit)
                    SaveButtonChange(thisButton);
                    break;
                case "btnDelete":       //--- Delete Button (Smazat)
                    DeleteButtonChange();
                    break;
                default:
                    break;
            }
        }

        #region == PRIVATE ================================================
        private void PartChangeStateSetting(string zdrzID)
        {
            var zdravDenikVM = (BindingContext as Zd_DetailVM);
            zdravDenikVM.DetailPageForm(zdrzID);
            if (zdravDenikVM.ZdravDenikModelDetail.poznamka != null)
                zdPoznamka.Text = zdravDenikVM.ZdravDenikModelDetail.poznamka;

            //--- PART + ID 
            if (zdravDenikVM.ZdravDenikModelDetail.idPart != null)
            {
                // When several states are listed, each matching state sets its radio button in
                // turn. Because the two buttons are radio buttons, the last "1" or "2" in the list
                // is the one left checked.
                if (zdravDenikVM.PartChangeStatesModelList.Count > 0)
                {
                    isPartChangeState_Checked = true;
                    for (int i = 0; i < zdravDenikVM.PartChangeStatesModelList.Count; i++)
                    {
                        var partChangeState = zdravDenikVM.PartChangeStatesModelList[i];
                        switch (partChangeState.idState)
                        {
                            case "1":       //--- Turn On (Zapnuto)
                                rbChangeState_One.IsChecked = true;
                                break;
                            case "2":       //--- Turn Off (Vypnuto)
                                rbChangeState_Two.IsChecked = true;
                                break;
                            default:        //--- Without choice (Bez výběru - OSTATNÍ)
                                break;
                        }
                    }
                }
            }

            //--- PARTCHANGESTATES CHECK | list lenght = 1 :: Enable only (Povoleno jen) STATE - Zapnuto/Vypnuto
            if (zdravDenikVM.PartChangeStatesModelList.Count > 1)
            {
                partChangeState.InputTransparent = true;
                rbChangeState_One.IsEnabled = false;
                rbChangeState_One.TextColor = (Color)Application.Current.Resources["GrayInfoSubText"];
                rbChangeState_Two.IsEnabled = false;
                rbChangeState_Two.TextColor = (Color)Application.Current.Resources["GrayInfoSubText"];
            }

            //--- DATETIMEPICKER
            if (zdravDenikVM.ZdravDenikModelDetail.idPart != null)
            {
                DateTime importDateTime = Convert.ToDateTime(zdravDenikVM.ZdravDenikModelDetail.datum);
                datePicker.SetDate(importDateTime);
                timePicker.SetTime(importDateTime);
            }
            else
            {
                datePicker.SetDate(DateTime.Now);
                timePicker.SetTime(DateTime.Now);
            }
            //------------------------
        }

        #region == DATE-TIME ========================================================
        private void SelectedDateTimePickerSetting()
        {
            selectedDateTimePicker = DateTime.Now;
        }

        /// <summary>
        /// Keeps the held hour and minute, takes the new day and sets seconds to zero. For example,
        /// a held day 5 at 14:30 with day 9 picked becomes day 9 at 14:30:00.
        /// </summary>
        private void SelectedDatePickerSetting(DateTime date)
        {
            DateTime selectedTimePicker = selectedDateTimePicker;
            selectedDateTimePicker = new DateTime(date.Year, date.Month, date.Day, selectedTimePicker.Hour, selectedTimePicker.Minute, 0);
        }

        /// <summary>
        /// Keeps the held day and takes only the hour and minute of the argument, with seconds at
        /// zero. For example, a held day 9 at 14:30 with 08:15 picked becomes day 9 at 08:15:00.
        /// </summary>
        private void SelectedTimePickerSetting(DateTime date)
        {
            var selectedDatePicker = selectedDateTimePicker;
            selectedDateTimePicker = new DateTime(selectedDatePicker.Year, selectedDatePicker.Month, selectedDatePicker.Day, date.Hour, date.Minute, 0);
        }
        #endregion
        #endregion

        #region == BUTTONS ===========================================================
        private void CancelButtonChange(SimpleButton thisButton)
        {
            thisButton.BackgroundColor = (Color)Application.Current.Resources["WhiteColor"];
            thisButton.TextColor = (Color)Application.Current.Resources["WhiteColor"];

            var zdravDenikVM = (BindingContext as Zd_DetailVM);
            string fromPage = zdravDenikVM.ZdravDenikModelDetail.page;

            // A missing page name is treated like a return to the month info screen. The list
            // filter flags are reset so the caller shows the data view, then the modal is closed.
            if (fromPage == null || fromPage == "" || fromPage == "Zd_MonthInfoPage")
            {
                ServicesShell.ZdravotniDenikFilteredData = true;
                ServicesShell.ZdravotniDenikFilteredMonth = false;
                ServicesShell.ZdravotniDenikFilteredGraph = false;
                ServicesShell.ZdravotniDenikFilteredPart = false;

                Navigation.PopModalAsync();
                return;
            }
            // These screens push this page onto the navigation stack, so it is popped rather than
            // dismissed as a modal.
            if (fromPage.ToString() == "Zd_MonthPage" || fromPage.ToString() == "Zd_DayDetailPage")
            {
                Navigation.PopAsync();
                return;
            }

            // Any other caller name opens a new month page modally and passes the name on.
            var newMonthPage = new Zd_MonthPage() { FromPage = fromPage.ToString() };
            Navigation.PushModalAsync(new NavigationPage(newMonthPage));
        }

        private void SaveButtonChange(SimpleButton thisButton)
        {
            thisButton.BackgroundColor = (Color)Application.Current.Resources["WhiteColor"];
            thisButton.TextColor = (Color)Application.Current.Resources["WhiteColor"];

            var zdravDenikVM = (BindingContext as Zd_DetailVM);
            // An empty note stops the save entirely: nothing is stored and the page stays open.
            if (zdPoznamka.Text == null || zdPoznamka.Text == "")
                return;

            string fromPage = zdravDenikVM.ZdravDenikModelDetail.page;

            if (fromPage == null || fromPage == "" || fromPage == "Zd_MonthInfoPage")
            {
                zdravDenikVM.ImportEventToDB();
            }
            // From the month page, the record is stored only after a state was loaded on opening.
            if (fromPage == "Zd_MonthPage" && isPartChangeState_Checked)
            {
                zdravDenikVM.ImportEventToDB();
            }
            // The day detail caller gets the chosen date and time plus whether "off" is checked.
            // It returns without resetting flags or closing the page.
            if (fromPage == "Zd_DayDetailPage")
            {
                var sdf = rbChangeState_Two.IsChecked;
                zdravDenikVM.ImportEventToDB2(fromPage, selectedDateTimePicker, sdf);
                return;
            }

            // Every other path, saved or not, resets the filters to the data view and closes the
            // modal.
            ServicesShell.ZdravotniDenikFilteredData = true;
            ServicesShell.ZdravotniDenikFilteredMonth = false;
            ServicesShell.ZdravotniDenikFilteredGraph = false;
            ServicesShell.ZdravotniDenikFilteredPart = false;

            Navigation.PopModalAsync();
        }

        /// <summary>
        /// Deletes without a confirmation step, then resets the filters and closes the modal like a
        /// save.
        /// </summary>
        private void DeleteButtonChange()
        {
            var zdravDenikVM = (BindingContext as Zd_DetailVM);
            zdravDenikVM.DeleteEventToDB();

            ServicesShell.ZdravotniDenikFilteredData = true;
            ServicesShell.ZdravotniDenikFilteredMonth = false;
            ServicesShell.ZdravotniDenikFilteredGraph = false;
            ServicesShell.ZdravotniDenikFilteredPart = false;

            Navigation.PopModalAsync();
        }
        #endregion
    }
}
