/*
 * Picks the root page from the persisted login flag: MainPage when Settings.IsLoggedIn is true,
 * LoginPage otherwise. OnStart makes the same choice again with new page instances. OnSleep and
 * OnResume act only when the flag is false, switching to the login page and leaving a logged-in
 * user's page in place.
 */
using PelsaNix.Helpers;
using PelsaNix.Models;
using PelsaNix.Paginas;
using PelsaNix.Servicios;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelsaNix
{
    public partial class App : Application
    {
        private ApiServicesManager ServicesManager = new ApiServicesManager(new ApiServices());

        public INavigation Navigation { get; set; }

        public App()
        {
            InitializeComponent();
            if (Settings.IsLoggedIn)
            {
                MainPage = new MainPage();
                
            }
            else
            {
                MainPage = new LoginPage();
                
            }
            
            
        }

        protected override void OnStart()
        {
            if (Settings.IsLoggedIn)
            {
                MainPage = new MainPage();

            }
            else
            {

                MainPage = new LoginPage();


            }
        }
        protected override void OnSleep()
        {
            if (Settings.IsLoggedIn)
            {
                
                
            }
            else
            {
                MainPage = new LoginPage();


            }

        }

        protected override void OnResume()
        {
            if (Settings.IsLoggedIn)
            {
                
            }
            else
            {
                MainPage = new LoginPage();


            }

        }
        /// <summary>
        /// Shared user record that PrincipalPageViewModel fills with UserName and Nombre once the
        /// name has been fetched.
        /// </summary>
        public static UserModel User = new UserModel();

    }


}
