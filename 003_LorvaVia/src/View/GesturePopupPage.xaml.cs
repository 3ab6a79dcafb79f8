/*
 * A popup that sizes a gesture-pattern grid to fit the main page and checks each completed pattern
 * against a stored one. On a match it raises AuthorizationSucceeded and closes; otherwise it
 * clears the grid for another try.
 */
using FaulandCc.MAUI.GesturePatternView;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using System;
using LorvaVia.Utils;

namespace LorvaVia.View
{
    public partial class GesturePopupPage : CommunityToolkit.Maui.Views.Popup
    {
        public event EventHandler AuthorizationSucceeded;
        public GesturePopupPage()
        {
            InitializeComponent();

            // The square side is the smaller of the page width and half the page height, e.g. a
            // 400x900 page gives min(400, 450) = 400.
            var maxLenght = Math.Min(Application.Current.MainPage.Width, Application.Current.MainPage.Height / 2);
            this.gpv.HeightRequest = maxLenght;
            this.gpv.WidthRequest = maxLenght;

            this.gpv.GesturePatternCompleted += GestureValidationAsync;
        }

        private async void GestureValidationAsync(object sender, GesturePatternCompletedEventArgs e)
        {
            string gesture;
            try
            {
                // A null from SecureStorage falls back to Preferences, while an exception falls
                // through to the catch below.
                gesture = await SecureStorage.Default.GetAsync("gesture") ?? Preferences.Get("gesture", null);
            }
            catch (Exception)
            {
                gesture = AppSettings.GetStringForKey("gesture"); // Backward compatibility
            }
            if (e.GesturePatternValue.Equals(gesture))
            {
                this.AuthorizationSucceeded.Invoke(this, EventArgs.Empty);
                this.Close();
            }
            else
            {
                // A mismatch just resets the drawn pattern, leaving the popup open.
                gpv.Clear();
            }
        }

        private void btnClose_Clicked(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
