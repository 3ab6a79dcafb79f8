using System;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.Editors;
using LorvaVia.Handler;
using LorvaVia.Model;
using LorvaVia.ViewModels;

namespace LorvaVia.View
{
    public partial class RegisterDeviceWithToken : ContentPage
    {
        private bool scanRestricted;
        private RegisterDeviceViewModel viewModel;

        public RegisterDeviceWithToken()
        {
            InitializeComponent();

            viewModel = new RegisterDeviceViewModel();
            // This replaces the view model the XAML already created as binding context.
            this.BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            // Clears any error left from an earlier visit, so the field starts clean every time
            // the page appears.
            numCodeTE.ClearValue(TextEdit.ErrorTextProperty);
            numCodeTE.ClearValue(TextEdit.ErrorForegroundColorProperty);
            numCodeTE.HasError = false;
            // Scanning needs a device camera, so the scan button only shows on iOS and Android.
            scanBtn.IsVisible = (DXPlatformInformation.Platform == PlatformType.iOS || DXPlatformInformation.Platform == PlatformType.Android);

            base.OnAppearing();

            Shell.SetTabBarIsVisible(this, false);
            Lifecycle = new ForegroundLifecycle(this);
        }

        private void scanBtn_Clicked(object sender, EventArgs e)
        {
            numCodeTE.ClearValue(TextEdit.ErrorTextProperty);
            numCodeTE.ClearValue(TextEdit.ErrorForegroundColorProperty);
            numCodeTE.HasError = false;
            // An empty string means no code was read, and the typed text is left as it is.
            var qrCode = Utils.startQRScanner(false);
            if (!qrCode.Equals(""))
                numCodeTE.Text = qrCode;
        }

        private async void pairBtn_Clicked(object sender, EventArgs e)
        {
            // The button is not disabled, so an empty field must be caught here before any request
            // is sent.
            if (numCodeTE.Text == null || "".Equals(numCodeTE.Text))
            {
                numCodeTE.ErrorText = Properties.Resources.CodeNotFilled;
                numCodeTE.HasError = true;
                return;
            }
            else
            {
                RegisterDeviceHandler registerDeviceHandler = new RegisterDeviceHandler();
                await registerDeviceHandler.SendRegisterRequest(numCodeTE.Text);

                // On a rejected code, the server's message is shown on the field itself.
                if (registerDeviceHandler.getRegisterResult().Code != Constants.RESPONSE_OK)
                {
                    var error = registerDeviceHandler.getRegisterResult().Message;
                    numCodeTE.ErrorText = error;
                    numCodeTE.HasError = true;
                }
            }
        }
    }
}
