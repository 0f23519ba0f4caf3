// Stand-in for the school's REST API, which cannot be had here: it serves the routes that
// PelsaNix's ApiServices calls, from the data in datos.json beside it (the app's own models),
// keeping its changes in memory until it stops. It listens on http://127.0.0.1:5080 unless
// --urls says otherwise.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using PelsaNix.Models;

ApiEscuela.Crear(args).Run();

public static class ApiEscuela
{
    public static WebApplication Crear(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (builder.Configuration["urls"] == null)
        {
            builder.WebHost.UseUrls("http://127.0.0.1:5080");
        }
        var datos = JsonSerializer.Deserialize<Datos>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "datos.json")));
        builder.Services.AddSingleton(datos);
        var app = builder.Build();

        // Only the news and the contacts are open to visitors.
        app.Use(async (contexto, siguiente) =>
        {
            string ruta = contexto.Request.Path.Value.TrimEnd('/');
            if (ruta != "/api/noticias" && ruta != "/api/datos/contactos" && datos.Usuario(contexto.Request.Headers.Authorization) == null)
            {
                contexto.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return;
            }
            await siguiente();
        });

        app.MapGet("/api/login", () => Results.Json("ok"));
        app.MapGet("/api/login/{username}", (string username) =>
            datos.Usuarios.FirstOrDefault(u => u.UserName == username) is UserModel usuario ? Results.Json(usuario.Nombre) : Results.NotFound());
        app.MapGet("/api/calendario/{username}", (string username) => Results.Json(datos.Para(username, datos.Calendario,
            c => (c.Id_Sucursal, c.Codigo_Nivel, c.Curso, c.Division))));
        app.MapGet("/api/notificaciones/{username}", (string username) => Results.Json(datos.Para(username, datos.Notificaciones,
            n => (n.Id_Sucursal, n.Codigo_Nivel, n.Curso, n.Division))));
        app.MapGet("/api/notificaciones/update/{id:int}", (int id) =>
        {
            lock (datos)
            {
                var notificacion = datos.Notificaciones.FirstOrDefault(n => n.ID == id);
                if (notificacion != null)
                {
                    notificacion.Leido = true;
                }
                return Results.Json(notificacion != null);
            }
        });
        app.MapGet("/api/login/dispositivo/save/{installId}/{platform}", (string installId, string platform) =>
        {
            lock (datos)
            {
                datos.Dispositivos[installId] = new Dispositivo { Platform = platform };
                return Results.Json(true);
            }
        });
        app.MapGet("/api/login/dispositivo/logueado/{installId}", (string installId) => Results.Json(datos.Loguear(installId, true)));
        app.MapGet("/api/login/dispositivo/deslogueado/{installId}", (string installId) => Results.Json(datos.Loguear(installId, false)));
        app.MapGet("/api/noticias", () => Results.Json(datos.Noticias));
        app.MapGet("/api/datos/contactos", () => Results.Json(datos.Contactos));
        return app;
    }
}

public class Dispositivo
{
    public string Platform { get; set; }
    public bool Logueado { get; set; }
}

public class Datos
{
    public List<UserModel> Usuarios { get; set; }
    public List<Alumno> Alumnos { get; set; }
    public List<CalendarioModel> Calendario { get; set; }
    public List<NotificacionesModel> Notificaciones { get; set; }
    public List<ContactosModel> Contactos { get; set; }
    public List<NoticiasModel> Noticias { get; set; }
    public Dictionary<string, Dispositivo> Dispositivos { get; } = new Dictionary<string, Dispositivo>();

    /// <summary>
    /// The user whose Basic credentials these are, or null.
    /// </summary>
    public UserModel Usuario(string autorizacion)
    {
        if (autorizacion == null || !autorizacion.StartsWith("Basic "))
        {
            return null;
        }
        var partes = Encoding.UTF8.GetString(Convert.FromBase64String(autorizacion.Substring(6))).Split(':', 2);
        return Usuarios.FirstOrDefault(u => partes.Length == 2 && u.UserName == partes[0] && u.Password == partes[1]);
    }

    /// <summary>
    /// The items for the student whose Documento is username: each of an item's branch, level,
    /// course and division equals the student's, or is empty and applies to all.
    /// </summary>
    public List<T> Para<T>(string username, List<T> items, Func<T, (string, string, string, string)> destino)
    {
        var alumno = Alumnos.FirstOrDefault(a => a.Documento == username);
        if (alumno == null)
        {
            return new List<T>();
        }
        bool Aplica(string valor, string delAlumno) => string.IsNullOrEmpty(valor) || valor == delAlumno;
        lock (this)
        {
            return items.Where(i =>
            {
                var (sucursal, nivel, curso, division) = destino(i);
                return Aplica(sucursal, alumno.Id_Sucursal) && Aplica(nivel, alumno.Codigo_Nivel) && Aplica(curso, alumno.Curso) && Aplica(division, alumno.Division);
            }).ToList();
        }
    }

    public bool Loguear(string installId, bool logueado)
    {
        lock (this)
        {
            if (!Dispositivos.TryGetValue(installId, out var dispositivo))
            {
                return false;
            }
            dispositivo.Logueado = logueado;
            return true;
        }
    }
}
