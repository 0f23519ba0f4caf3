using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using PelsaNix.Helpers;
using PelsaNix.Host;
using PelsaNix.Paginas;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelsaNix.Tests
{
    /// <summary>
    /// The app on the stand-in host, as its start loads it, with its settings in a folder of
    /// the test run's own.
    /// </summary>
    static class Entorno
    {
        // A loopback port where nothing listens: the API refuses every call.
        public const string SinApi = "http://127.0.0.1:9/api";

        /// <summary>
        /// Runs when the test assembly loads, before any test touches CrossSettings.Current. On
        /// Unix, .NET takes LocalApplicationData from XDG_DATA_HOME, so the settings file lands in
        /// this fresh folder, which is deleted when the process exits.
        /// </summary>
        [ModuleInitializer]
        internal static void AislarSettings()
        {
            string carpeta = Directory.CreateTempSubdirectory("pelsanix-tests").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", carpeta);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(carpeta, true);
        }

        /// <summary>
        /// Stores the session before App is created, so the start reads it. For example, basicAuth
        /// "30111222:clave1" stores IsLoggedIn true, while the defaults store false. Arrancar keeps
        /// an InstallId that is already stored, so every call in one run shares it.
        /// </summary>
        public static App Abrir(string apiUrl = SinApi, string basicAuth = "", bool visitante = false)
        {
            Programa.Arrancar(apiUrl);
            Settings.BasicAuth = basicAuth;
            Settings.IsVisitor = visitante;
            Settings.IsLoggedIn = visitante || basicAuth != string.Empty;
            var app = new App();
            Plataforma.Cargar(app);
            return app;
        }

        /// <summary>
        /// Runs a test on the host's main thread, as the platform runs the app.
        /// </summary>
        public static Task Prueba(Func<Task> prueba) => Plataforma.EnHiloPrincipal(prueba);

        public static Task Prueba(Action prueba) => Prueba(() =>
        {
            prueba();
            return Task.CompletedTask;
        });

        /// <summary>
        /// Polls every 20 ms, up to 500 times (about 10 seconds). Each await comes back on the main
        /// thread, which is free in between to run the app's posted work. The last Assert fails the
        /// test if the condition never held.
        /// </summary>
        public static async Task Esperar(Func<bool> condicion)
        {
            for (int i = 0; i < 500 && !condicion(); i++)
                await Task.Delay(20);
            Assert.True(condicion());
        }

        /// <summary>
        /// Walks the logical tree in pre-order: each child comes before its own descendants.
        /// </summary>
        public static IEnumerable<Element> Elementos(Element raiz) =>
            ((IElementController)raiz).LogicalChildren.SelectMany(hijo => Elementos(hijo).Prepend(hijo));

        public static Button Boton(Element raiz, string texto) =>
            Elementos(raiz).OfType<Button>().Single(b => b.Text == texto);

        /// <summary>
        /// Assert.IsType throws unless the main page is MainPage, and the cast throws if its detail
        /// is not a NavigationPage.
        /// </summary>
        public static Page Detalle(App app) => ((NavigationPage)Assert.IsType<MainPage>(app.MainPage).Detail).CurrentPage;

        public static ListView ListaDelMenu(App app) => app.MainPage.FindByName<ListView>("MenuItemsListView");

        public static List<MainPageMenuItem> Menu(App app) => ((IEnumerable<MainPageMenuItem>)ListaDelMenu(app).ItemsSource).ToList();
    }

    /// <summary>
    /// The API stand-in, on a free loopback port.
    /// </summary>
    sealed class ApiEnPrueba : IAsyncDisposable
    {
        readonly WebApplication web;

        ApiEnPrueba(WebApplication web)
        {
            this.web = web;
        }

        public string Url => web.Urls.First() + "/api";
        /// <summary>
        /// This is the same Datos instance that the routes capture, so a test can read or change
        /// the API's data.
        /// </summary>
        public Datos Datos => web.Services.GetRequiredService<Datos>();

        public static async Task<ApiEnPrueba> Iniciar()
        {
            // The --urls argument makes Crear skip its fixed address, and the Warning level keeps
            // request logs out of the test output.
            var web = ApiEscuela.Crear(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
            await web.StartAsync();
            return new ApiEnPrueba(web);
        }

        public ValueTask DisposeAsync() => web.DisposeAsync();
    }
}
