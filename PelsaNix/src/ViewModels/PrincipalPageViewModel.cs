/*
 * Backs the home page, which shows a welcome text and a home image and offers logout. A visitor
 * gets a fixed greeting. A logged-in user first sees the name stored by an earlier session;
 * ObtenerNombre then fetches the current name for the user in BasicAuth and stores it in Settings,
 * App.User and the greeting. RefreshData only rebuilds the image. Logout tells the server, clears
 * the stored session and returns to the login page.
 */
using System;
using System.Windows.Input;
using PelsaNix.Helpers;
using PelsaNix.Paginas;
using PelsaNix.Servicios;
using Xamarin.Forms;
using PelsaNix.Models;
using static PelsaNix.App;

namespace PelsaNix.ViewModels
{
    public class PrincipalPageViewModel : ViewModelBase
    {
        private ApiServicesManager ServicesManager = new ApiServicesManager(new ApiServices());

        UserModel _user = new UserModel();

        public INavigation Navigation { get; set; }

        public ICommand LogoutCommand { get; set; }

        private string _message;
        public string Message
        {
            get { return _message; }
            set
            {
                SetProperty(ref _message, value);
            }
        }

        public UserModel User
        {
            get { return _user; }
            set
            {
                SetProperty(ref _user, value);
            }
        }

        private ImageSource _imagehome;
        public ImageSource ImageHome
        {
            get { return _imagehome; }
            set
            {
                SetProperty(ref _imagehome, value);
            }
        }

        public PrincipalPageViewModel()
        {
            LogoutCommand = new Command(LogoutAsync);

            if (Settings.IsVisitor)
            {
                Message = "Welcome!";

            }
            else
            {
                // ObtenerNombre runs without being awaited, so the welcome text starts with the
                // name stored from an earlier session, and ObtenerNombre sets it again.
                ObtenerNombre();
                Message = "Welcome " + Settings.NombreUsuario + "!";
            }
            

            ObtenerImagen();
        }

        public void RefreshData()
        {
            ObtenerImagen();
        }

        private void ObtenerImagen()
        {

            // Each call makes a new UriImageSource, so SetProperty sees a new reference and the
            // bound image updates. The download is cached for TimeSpan(0, 0, 15, 0), which is 15
            // minutes.
            ImageHome = new UriImageSource
            {
                Uri = new Uri("http://images.example/APP_IMAGENES/" + "BS_home.png"),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(0, 0, 15, 0),
                
            };
        }

        private async void ObtenerNombre()
        {
            try
            {
                // If the flag is false, the user is sent back to a login page and the stored
                // credentials are cleared.
                if (Settings.IsLoggedIn)
                {
                    String user = Settings.BasicAuth;
                    String[] items = user.Split(':');
                    // Only the part before the first colon is sent as the username.
                    string username = items[0];

                    var nombre = await ServicesManager.GetNameUsuarioAsync(username);

                    Settings.NombreUsuario = nombre;

                    App.User.UserName = username;
                    App.User.Nombre = nombre;
                    Message = "Welcome " + nombre + "!";
                }
                else
                {
                    
                    Application.Current.MainPage = new NavigationPage(new LoginPage());
                    Settings.BasicAuth = string.Empty;
                }


            }
            catch
            {

            }
        }

        /// <summary>
        /// Reports the device logged out, then clears both flags and the credentials before the
        /// login page is shown, so a restart or resume also lands on the login page.
        /// </summary>
        private async void LogoutAsync()
        {
            if (Settings.InstallId != string.Empty)
            {
                await ServicesManager.UpdateDeslogueadoAsync(Settings.InstallId);
            }
            Settings.IsLoggedIn = false;
            Settings.IsVisitor = false;
            Settings.BasicAuth = string.Empty;
            
                // Here the login page is wrapped in a NavigationPage, unlike the plain LoginPage
                // that App sets at start.
                Application.Current.MainPage = new NavigationPage(new LoginPage());
        }

    }
}
