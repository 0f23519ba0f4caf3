// The start of the app on the stand-in host: it does what the phone's start does (the
// platform, the API address, the install's registration), loads the app and prints the page
// that it shows. Its first argument is the API's address.
using System;
using System.Threading.Tasks;
using PelsaNix.Helpers;
using Xamarin.Forms;

namespace PelsaNix.Host
{
    public static class Programa
    {
        public static Task Main(string[] args) => Plataforma.EnHiloPrincipal(() =>
        {
            Arrancar(args.Length > 0 ? args[0] : "http://127.0.0.1:5080/api");
            var app = new App();
            Plataforma.Cargar(app);
            Console.WriteLine("Página: {0} ({1})", app.MainPage.GetType().FullName, app.MainPage.Title);
            return Task.CompletedTask;
        });

        /// <summary>
        /// What the start does before it creates the app.
        /// </summary>
        public static void Arrancar(string apiUrl)
        {
            Plataforma.Iniciar();
            Settings.ApiUrl = apiUrl;
            Settings.Platform = Device.RuntimePlatform;
            if (Settings.InstallId == string.Empty)
            {
                Settings.InstallId = Guid.NewGuid().ToString();
            }
        }
    }
}
