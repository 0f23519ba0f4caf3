/*
 * Handles both ways into the app. Login checks that a username and password were entered and asks
 * the service to log in. On the exact result "ok" it stores the logged-in, non-visitor flags,
 * makes MainPage the root and registers the device; any other result sets Message. Visitor sets
 * both flags without any credentials or request. App, the menu and the home page later read these
 * stored flags.
 */
using PelsaNix.Helpers;
using PelsaNix.Paginas;
using PelsaNix.Servicios;
using System;
using System.Windows.Input;
using PelsaNix.Models;

using Xamarin.Forms;

namespace PelsaNix.ViewModels
{
    using Android.Runtime;

    [Preserve]
    public class LoginPageViewModel : ViewModelBase
    {

        UserModel _user = new UserModel();
        private ApiServicesManager ServicesManager = new ApiServicesManager(new ApiServices());

        public INavigation Navigation { get; set; }

        public ICommand LoginCommand { get; set; }

        public ICommand VisitorCommand { get; set; }

        public UserModel User
        {
            get { return _user; }
            set
            {
                SetProperty(ref _user, value);
            }
        }

        private string _message;
        public string Message
        {
            get { return _message; }
            set
            {
                SetProperty(ref _message, value);
            }
        }

        public LoginPageViewModel()
        {
            // Both commands call async void methods, so each method catches its own exceptions and
            // reports them as an alert.
            LoginCommand = new Command(Login);
            VisitorCommand = new Command(Visitor);
        }

        public async void Login()
        {
            IsBusy = true;

            Title = string.Empty;

            try
            {
                // A field never typed in is null, and counts as empty.
                if (!string.IsNullOrEmpty(User.UserName))
                {
                    if (!string.IsNullOrEmpty(User.Password))
                    {
                        string result = await ServicesManager.LoginAsync(User.UserName, User.Password);
                        // The comparison is exact and case-sensitive, so any other reply,
                        // including an empty one, is reported as a wrong user or password.
                        if (result == "ok")
                        {
                            Settings.IsLoggedIn = true;
                            Settings.IsVisitor = false;
                            // The root page changes before device registration is awaited, so a
                            // failure during registration shows its alert over the new main page.
                            Application.Current.MainPage = new MainPage();
                            // Registration runs only when both the install id and the platform are
                            // known.
                            if (Settings.InstallId != string.Empty && Settings.Platform != string.Empty)
                            {
                                await ServicesManager.GuardarDispositivoAsync(Settings.InstallId, Settings.Platform);
                                await ServicesManager.UpdateLogueadoAsync(Settings.InstallId);
                            }

                        }
                        else
                        {
                            Message = "Usuario o contraseña incorrecta";
                        }
                        IsBusy = false;
                    }
                    else
                    {
                        IsBusy=false;
                        Message = "La contraseña es requerida";
                    }
                }
                else
                {
                    IsBusy=false;
                    Message = "El nombre de usuario es requerido";
                }    
            }
            catch (Exception e)
            {
                IsBusy = false;
                await Application.Current.MainPage.DisplayAlert("Error de conexión", e.Message, "Ok");
            }

        }

        public async void Visitor()
        {

            IsBusy = true;

            Title = string.Empty;

            try
            {
                
                {
                    Settings.IsVisitor = true;
                    // IsLoggedIn is set for a visitor too, so App shows MainPage on the next
                    // start; IsVisitor is what selects the reduced menu and the plain welcome.
                    Settings.IsLoggedIn = true;
                    Application.Current.MainPage = new MainPage();
                }
               
             
            }
            catch (Exception e)
            {
                IsBusy = false;
                await Application.Current.MainPage.DisplayAlert("Error de conexión", e.Message, "Ok");
            }

        }
    }
}
