/*
 * Shows the contact screen, bound to a contacts view model that shares this page's navigation. It
 * warns at construction if the device is offline, dials a tapped label's text and rebuilds the
 * main page on back press.
 */
using PelsaNix.ViewModels;
using System;
using Plugin.Connectivity;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace PelsaNix.Paginas
{
    public partial class ContactoPage : ContentPage
    {
        ContactosPageViewModel viewModel;

        public ContactoPage()
        {
            InitializeComponent();
            BindingContext = viewModel = new ContactosPageViewModel();
            viewModel.Navigation = this.Navigation;

            // Checked only once, when the page is built; the alert is shown on the application's
            // main page.
            if (!CrossConnectivity.Current.IsConnected)
            {
                Application.Current.MainPage.DisplayAlert("Error de conexión", "La conexión a Internet parece estar desactivada", "Ok");
            }
        }
        void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // The cast throws if the handler is attached to anything but a Label.
            Label contactLabel = (Label)sender;
            if (!string.IsNullOrEmpty(contactLabel.Text))
            {
                //Elimino espacios y le aplico texto minuscula
                var phoneNumber = contactLabel.Text.Replace(" ", "").ToLower();
                try
                {
                    // For example, "900 12 34" is dialed as "9001234"; every dialer error is
                    // swallowed, so a failed tap does nothing.
                    PhoneDialer.Open(phoneNumber);
                }
                catch (ArgumentNullException)
                {

                }
                catch (FeatureNotSupportedException)
                {
                    // Feature not supported on device
                }
                catch (Exception)
                {
                    // Other error has occurred.
                }
            }
        }
        protected override bool OnBackButtonPressed()
        {
            //devuelve al inicio
            Application.Current.MainPage = new MainPage();
            // Returning true cancels the default back navigation after the app's main page is
            // replaced by a fresh MainPage.
            return true;
        }
    }

}
