/*
 * Checks the app's cold start. With no saved session it shows LoginPage, and with saved Basic
 * credentials it shows a MainPage whose detail is PrincipalPage. The guest button leads to the
 * three-item visitor menu. Both tests run against SinApi, so these outcomes need no answer from
 * the API.
 */
using System.Linq;
using System.Threading.Tasks;
using PelsaNix.Paginas;
using PelsaNix.ViewModels;
using Xunit;

namespace PelsaNix.Tests
{
    public class ArranqueTests
    {
        [Fact]
        public Task ArranqueEnFrioMuestraLoginOMainPageSegunLaSesionGuardada() => Entorno.Prueba(() =>
        {
            Assert.IsType<LoginPage>(Entorno.Abrir().MainPage);

            // Abrir rewrites every session setting first, so this second start sees only the
            // stored credentials.
            Assert.IsType<PrincipalPage>(Entorno.Detalle(Entorno.Abrir(basicAuth: "30111222:clave1")));
        });

        [Fact]
        public Task VisitanteEntraAlMenuDeVisitante() => Entorno.Prueba(() =>
        {
            var app = Entorno.Abrir();

            // Boton throws unless exactly one Button in the login page's tree has this text.
            Entorno.Boton(app.MainPage, "Ingresar como invitado").SendClicked();

            Assert.Equal(new[] { "Home", "Noticias", "Contactos" }, Entorno.Menu(app).Select(i => i.Title));
            Assert.Equal("Welcome!", ((PrincipalPageViewModel)Entorno.Detalle(app).BindingContext).Message);
        });
    }
}
