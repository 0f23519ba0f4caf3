/*
 * End-to-end xUnit tests that drive the app the way a user would: clicking buttons, tapping rows,
 * choosing menu items and sending sleep or resume. Each test runs inside Entorno.Prueba and builds
 * the app with Entorno.Abrir, given an API URL, stored credentials or a visitor flag. Most tests
 * also start an ApiEnPrueba server and read or seed its Datos. Asynchronous results are awaited by
 * polling conditions with Entorno.Esperar rather than fixed delays. The static Settings, App.User
 * and MessagingCenter subscriptions are shared between the app and the tests, so error-alert tests
 * unsubscribe their receiver at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelsaNix.Helpers;
using PelsaNix.Models;
using PelsaNix.Paginas;
using PelsaNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using XamForms.Controls;
using Xunit;

namespace PelsaNix.Tests
{
    /// <summary>
    /// Each job of the app, through its pages and view models, against the API stand-in.
    /// </summary>
    public class TrabajosTests
    {
        /// <summary>
        /// Credentials in "user:password" form, passed as basicAuth so the app opens already signed
        /// in. The user part matches the name typed in the login test.
        /// </summary>
        const string Lucia = "30111222:clave1";

        /// <summary>
        /// Opens the flyout first so callers can check that choosing an item closes it again.
        /// Single throws if no menu item, or more than one, has the given title.
        /// </summary>
        static Page Elegir(App app, string titulo)
        {
            ((MainPage)app.MainPage).IsPresented = true;
            Entorno.ListaDelMenu(app).SelectedItem = Entorno.Menu(app).Single(i => i.Title == titulo);
            return Entorno.Detalle(app);
        }

        /// <summary>
        /// The page pushed most recently on this page's navigation stack, such as the detail page
        /// opened by tapping a row.
        /// </summary>
        static Page Arriba(Page pagina) => pagina.Navigation.NavigationStack.Last();

        [Fact]
        public Task MiembroIniciaSesion() => Entorno.Prueba(async () =>
        {
            await using var api = await ApiEnPrueba.Iniciar();
            var app = Entorno.Abrir(api.Url);
            var entradas = Entorno.Elementos(app.MainPage).OfType<Entry>().ToList();
            var mensaje = Entorno.Elementos(app.MainPage).OfType<Label>().Single();
            var iniciar = Entorno.Boton(app.MainPage, "Iniciar Sesión");

            // The empty-field checks run without the API, so their messages are asserted at once.
            // The wrong-password case needs a server round trip, so it is awaited.
            iniciar.SendClicked();
            Assert.Equal("El nombre de usuario es requerido", mensaje.Text);
            entradas[0].Text = "30111222";
            iniciar.SendClicked();
            Assert.Equal("La contraseña es requerida", mensaje.Text);
            entradas[1].Text = "otra";
            iniciar.SendClicked();
            await Entorno.Esperar(() => mensaje.Text == "Usuario o contraseña incorrecta");
            // A failed login leaves the login page as the root.
            Assert.IsType<LoginPage>(app.MainPage);

            entradas[1].Text = "clave1";
            iniciar.SendClicked();
            await Entorno.Esperar(() => app.MainPage is MainPage);
            // A logged-in member sees exactly these five entries in this order.
            Assert.Equal(new[] { "Home", "Noticias", "Notificaciones", "Calendario", "Contactos" }, Entorno.Menu(app).Select(i => i.Title));
            // The device is registered after login without blocking it, so the test polls until
            // the server record for this install id shows Android and logged in.
            await Entorno.Esperar(() => api.Datos.Dispositivos.TryGetValue(Settings.InstallId, out var d) && d.Logueado && d.Platform == Device.Android);
        });

        [Fact]
        public Task IniciarSesionSinDireccionDeApiAvisaElErrorDeConexion() => Entorno.Prueba(async () =>
        {
            var alertas = new List<string>();
            var receptor = new object();
            // Page alerts are published through MessagingCenter under AlertSignalName, so
            // subscribing lets the test collect each alert title without a real dialog.
            MessagingCenter.Subscribe<Page, AlertArguments>(receptor, Page.AlertSignalName, (p, alerta) => alertas.Add(alerta.Title));
            // "sin-direccion" is not an absolute URL, so the login request cannot be sent. The app
            // is expected to show the "Error de conexión" alert and stay on LoginPage.
            var app = Entorno.Abrir("sin-direccion");
            var entradas = Entorno.Elementos(app.MainPage).OfType<Entry>().ToList();
            entradas[0].Text = "30111222";
            entradas[1].Text = "clave1";

            Entorno.Boton(app.MainPage, "Iniciar Sesión").SendClicked();

            await Entorno.Esperar(() => alertas.Contains("Error de conexión"));
            Assert.IsType<LoginPage>(app.MainPage);
            MessagingCenter.Unsubscribe<Page, AlertArguments>(receptor, Page.AlertSignalName);
        });

        [Fact]
        public Task HomeSaludaAlMiembroPorSuNombre() => Entorno.Prueba(async () =>
        {
            await using var api = await ApiEnPrueba.Iniciar();
            // Clearing the stored name makes the greeting depend on the API answer rather than a
            // cached value.
            Settings.NombreUsuario = string.Empty;
            var home = (PrincipalPageViewModel)Entorno.Detalle(Entorno.Abrir(api.Url, Lucia)).BindingContext;

            await Entorno.Esperar(() => home.Message == "Welcome Lucía Fernández!");
            Assert.Equal("Lucía Fernández", Settings.NombreUsuario);
            Assert.Equal("Lucía Fernández", App.User.Nombre);
            Assert.Equal("30111222", App.User.UserName);
        });

        [Fact]
        public Task CerrarSesionVuelveAlLoginYDesregistraElDispositivo() => Entorno.Prueba(async () =>
        {
            await using var api = await ApiEnPrueba.Iniciar();
            var app = Entorno.Abrir(api.Url, Lucia);
            // Seeds a logged-in device record so the test can see that logout flips Logueado to
            // false on the server.
            api.Datos.Dispositivos[Settings.InstallId] = new Dispositivo { Platform = Device.Android, Logueado = true };

            Entorno.Boton(Entorno.Detalle(app), "Cerrar Sesión").SendClicked();

            // Logout replaces the root with a NavigationPage showing LoginPage and clears the
            // stored session and Basic auth value.
            await Entorno.Esperar(() => (app.MainPage as NavigationPage)?.CurrentPage is LoginPage);
            Assert.False(Settings.IsLoggedIn);
            Assert.False(Settings.IsVisitor);
            Assert.Equal(string.Empty, Settings.BasicAuth);
            Assert.False(api.Datos.Dispositivos[Settings.InstallId].Logueado);
        });

        [Fact]
        public Task CadaElementoDelMenuMuestraSuPaginaYAtrasVuelveAlMenu() => Entorno.Prueba(() =>
        {
            // No API URL is given, because this test checks only page construction and navigation,
            // not loaded data.
            var app = Entorno.Abrir(basicAuth: Lucia);
            foreach (var item in Entorno.Menu(app))
            {
                var menu = (MainPage)app.MainPage;
                var primera = Elegir(app, item.Title);
                // Choosing the same item twice must give a new page instance each time, which
                // NotSame checks.
                var pagina = Elegir(app, item.Title);

                Assert.IsType(item.TargetType, pagina);
                Assert.NotSame(primera, pagina);
                Assert.False(menu.IsPresented);
                if (item.Title != "Home")
                {
                    // Back from any section except Home returns to the menu by installing a new
                    // MainPage rather than the previous instance.
                    menu.SendBackButtonPressed();
                    Assert.IsType<MainPage>(app.MainPage);
                    Assert.NotSame(menu, app.MainPage);
                }
            }
        });

        [Fact]
        public Task NoticiasSeListanSeAbrenYSeRecargan() => Entorno.Prueba(async () =>
        {
            await using var api = await ApiEnPrueba.Iniciar();
            var pagina = Elegir(Entorno.Abrir(api.Url, visitante: true), "Noticias");
            var noticias = (NoticiasPageViewModel)pagina.BindingContext;
            var lista = pagina.FindByName<ListView>("listNoticias");
            // The API serves two news items at the start, and the one at index 1 is expected to be
            // titled "Cierre del ciclo lectivo".
            await Entorno.Esperar(() => noticias.Noticias?.Count == 2);

            lista.NotifyRowTapped(1);
            await Entorno.Esperar(() => Arriba(pagina) is NoticiasViewPage);
            Assert.Equal("Cierre del ciclo lectivo", ((NoticiasPageViewModel)Arriba(pagina).BindingContext).Noticia.Titulo);

            // Adding an item on the server and then pulling to refresh must reload the list,
            // taking the count from 2 to 3.
            api.Datos.Noticias.Add(new NoticiasModel { ID = 3, Titulo = "Nueva" });
            lista.SendRefreshing();
            await Entorno.Esperar(() => noticias.Noticias.Count == 3);
        });

        [Fact]
        public Task NotificacionNoLeidaSeMarcaLeidaAlAbrirla() => Entorno.Prueba(async () =>
        {
            await using var api = await ApiEnPrueba.Iniciar();
            var pagina = Elegir(Entorno.Abrir(api.Url, Lucia), "Notificaciones");
            var vm = (NotificacionesPageViewModel)pagina.BindingContext;
            var lista = pagina.FindByName<ListView>("listNotificaciones");
            // The list is expected to arrive ordered by ID, 1 then 2.
            await Entorno.Esperar(() => vm.Notificaciones?.Count == 2);
            Assert.Equal(new[] { 1, 2 }, vm.Notificaciones.Select(n => n.ID));

            lista.NotifyRowTapped(0);
            await Entorno.Esperar(() => Arriba(pagina) is NotificacionesViewPage);
            Assert.Equal(1, ((NotificacionesPageViewModel)Arriba(pagina).BindingContext).Notificacion.ID);
            // Opening notification 1 must mark it read on the server, not only in the view.
            Assert.True(api.Datos.Notificaciones.Single(n => n.ID == 1).Leido);

            lista.SendRefreshing();
            // Only notification 1 was opened, so this passes only if notification 2 already comes
            // read from the API data.
            await Entorno.Esperar(() => vm.Notificaciones.All(n => n.Leido));
        });

        [Fact]
        public Task CalendarioMarcaLosEventosYListaLosDelDiaPorHora() => Entorno.Prueba(async () =>
        {
            await using var api = await ApiEnPrueba.Iniciar();
            var pagina = Elegir(Entorno.Abrir(api.Url, Lucia), "Calendario");
            var calendario = pagina.FindByName<Calendar>("calendario");
            // Four event entries collapse to three distinct days, because 15 March holds two
            // events (08:00 and 10:30).
            await Entorno.Esperar(() => calendario.SpecialDates?.Count == 4);
            Assert.Equal(new[] { DateTime.Today, new DateTime(2027, 3, 15), new DateTime(2027, 3, 22) },
                calendario.SpecialDates.Select(s => s.Date).Distinct());
            Assert.NotNull(calendario.DateCommand);

            // Moving the calendar to March 2027 rebuilds its day buttons. Only days with events
            // stay enabled, so the enabled ones are 15 and 22.
            calendario.StartDate = new DateTime(2027, 3, 1);
            var dias = Entorno.Elementos(calendario).OfType<Button>().ToList();
            Assert.Equal(new[] { "15", "22" }, dias.Where(d => d.IsEnabled).Select(d => d.Text));
            dias.Single(d => d.Text == "15").SendClicked();

            // Clicking a day shows that date as dd/MM/yyyy and lists only that day's events,
            // sorted by hour.
            Assert.Equal("15/03/2027", pagina.FindByName<Label>("li").Text);
            var eventos = (IEnumerable<CalendarioModel>)pagina.FindByName<ListView>("listView").ItemsSource;
            Assert.Equal(new[] { "08:00", "10:30" }, eventos.Select(e => e.Hora));
        });

        [Fact]
        public Task ContactosSeListan() => Entorno.Prueba(async () =>
        {
            await using var api = await ApiEnPrueba.Iniciar();
            var pagina = Elegir(Entorno.Abrir(api.Url, visitante: true), "Contactos");
            var contactos = Entorno.Elementos(pagina).OfType<CollectionView>().Single();

            // ItemsSource is expected to be a List of ContactosModel; until it is set, the cast
            // yields null and the wait keeps polling.
            await Entorno.Esperar(() => (contactos.ItemsSource as List<ContactosModel>)?.Count == 2);
            Assert.Equal("011 4555 0101", ((List<ContactosModel>)contactos.ItemsSource)[0].Telefono);
        });

        [Fact]
        public Task CadaSeccionAvisaElErrorDeLaApiYLaAppSigue() => Entorno.Prueba(async () =>
        {
            var alertas = new List<string>();
            var receptor = new object();
            MessagingCenter.Subscribe<Page, AlertArguments>(receptor, Page.AlertSignalName, (p, alerta) => alertas.Add(alerta.Message));
            var app = Entorno.Abrir("sin-direccion", Lucia);
            // Takes the expected text from the same UriFormatException that building the section
            // URL raises, so the test does not depend on the runtime's wording.
            string error = Assert.Throws<UriFormatException>(() => new Uri("sin-direccion/noticias/")).Message;

            foreach (var seccion in new[] { "Noticias", "Notificaciones", "Calendario", "Contactos" })
            {
                // Clearing the list each pass makes every section raise its own alert.
                alertas.Clear();
                Elegir(app, seccion);
                await Entorno.Esperar(() => alertas.Contains(error));
            }
            MessagingCenter.Unsubscribe<Page, AlertArguments>(receptor, Page.AlertSignalName);
        });

        [Fact]
        public Task DormirOReanudarSinSesionMuestraElLogin() => Entorno.Prueba(() =>
        {
            var app = Entorno.Abrir(visitante: true);
            var menu = app.MainPage;
            // While a session is active, sleep followed by resume keeps the same root page.
            app.SendSleep();
            app.SendResume();
            Assert.Same(menu, app.MainPage);

            // Once the session flag is cleared, sleep alone switches to login. The test then
            // restores the menu by hand to show that resume performs the same check.
            Settings.IsLoggedIn = false;
            app.SendSleep();
            Assert.IsType<LoginPage>(app.MainPage);
            app.MainPage = menu;
            app.SendResume();
            Assert.IsType<LoginPage>(app.MainPage);
        });
    }
}
