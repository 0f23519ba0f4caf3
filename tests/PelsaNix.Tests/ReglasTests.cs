using System.Threading.Tasks;
using PelsaNix.Helpers;
using PelsaNix.Servicios;
using Xunit;

namespace PelsaNix.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class ReglasTests
    {
        static ApiServicesManager Cliente(string apiUrl)
        {
            Settings.ApiUrl = apiUrl;
            Settings.IsLoggedIn = true;
            Settings.IsVisitor = false;
            Settings.BasicAuth = "30111222:clave1";
            return new ApiServicesManager(new ApiServices());
        }

        [Fact]
        public Task ElClienteInformaFracasoCuandoLaApiNoResponde() => Entorno.Prueba(async () =>
        {
            var api = Cliente(Entorno.SinApi);

            Assert.NotEqual("ok", await api.LoginAsync("30111222", "clave1"));
            Assert.Equal("", await api.GetNameUsuarioAsync("30111222"));
            Assert.Empty(await api.GetCalendarioAsync("30111222"));
            Assert.Empty(await api.GetNotificacionesAsync("30111222"));
            Assert.False(await api.GuardarDispositivoAsync("id", "Android"));
            Assert.False(await api.UpdateLogueadoAsync("id"));
            Assert.False(await api.UpdateDeslogueadoAsync("id"));
            Assert.False(await api.UpdateNotificacionAsync(1));
        });

        [Fact]
        public Task ElClienteInformaLoQueLaApiRechaza() => Entorno.Prueba(async () =>
        {
            await using var servidor = await ApiEnPrueba.Iniciar();
            var api = Cliente(servidor.Url);

            // The server was just started and no device has been saved, so the unknown install ids
            // get JSON false from Loguear. Id 99 gets false as long as no notification in
            // datos.json has that ID.
            Assert.False(await api.UpdateNotificacionAsync(99));
            Assert.False(await api.UpdateLogueadoAsync("desconocido"));
            Assert.False(await api.UpdateDeslogueadoAsync("desconocido"));
        });
    }
}
