// Stand-in for Xamarin.Forms' Android platform, which cannot be had here: it does the
// platform's part for the shared code with no drawing. Main-thread calls run at once, timers
// run on the thread pool, the isolated store is a folder, alerts are printed and answered,
// each page that it shows is platform-enabled and gets its appearing, and the application gets
// its start. Like a phone's, its main thread runs what is posted to it one piece at a time.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PelsaNix.Host
{
    public static class Plataforma
    {
        // MessagingCenter holds its subscribers weakly: this one lives as long as the process.
        static readonly object receptorAlertas = new object();
        static bool iniciada;
        static readonly HiloPrincipal hiloPrincipal = new HiloPrincipal();

        public static void Iniciar()
        {
            if (iniciada)
                return;
            iniciada = true;
            Device.PlatformServices = new ServiciosPlataforma();
            Device.Info = new InfoDispositivo();
            DependencyService.Register<ISystemResourcesProvider, RecursosSistema>();
            MessagingCenter.Subscribe<Page, AlertArguments>(receptorAlertas, Page.AlertSignalName, (pagina, alerta) =>
            {
                Console.WriteLine("Alerta: {0}: {1} [{2}]", alerta.Title, alerta.Message, alerta.Accept ?? alerta.Cancel);
                alerta.SetResult(alerta.Accept != null);
            });
        }

        /// <summary>
        /// Loads the application as the platform does: it shows the main page, then the
        /// application gets its start. Each main page set later and each page added is shown too.
        /// </summary>
        public static void Cargar(Application app)
        {
            app.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Mostrar(app.MainPage);
            };
            app.DescendantAdded += (s, e) => Mostrar(e.Element as Page);
            Mostrar(app.MainPage);
            app.SendStart();
        }

        /// <summary>
        /// Shows a page as the platform does, with the pages it holds: it is platform-enabled,
        /// which lets its pending alerts go out, and it gets its appearing.
        /// </summary>
        static void Mostrar(Page pagina)
        {
            if (pagina == null)
                return;
            pagina.IsPlatformEnabled = true;
            if (pagina is FlyoutPage menu)
            {
                Mostrar(menu.Flyout);
                Mostrar(menu.Detail);
            }
            Mostrar((pagina as IPageContainer<Page>)?.CurrentPage);
            pagina.SendAppearing();
        }

        /// <summary>
        /// Runs the work on the main thread, where the awaits in it and in the app come back.
        /// </summary>
        public static Task EnHiloPrincipal(Func<Task> trabajo)
        {
            var fin = new TaskCompletionSource();
            hiloPrincipal.Post(async _ =>
            {
                try
                {
                    await trabajo();
                    fin.SetResult();
                }
                catch (Exception e)
                {
                    fin.SetException(e);
                }
            }, null);
            return fin.Task;
        }
    }

    class HiloPrincipal : SynchronizationContext
    {
        readonly BlockingCollection<Action> cola = new BlockingCollection<Action>();

        public HiloPrincipal()
        {
            new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (var accion in cola.GetConsumingEnumerable())
                    accion();
            }) { IsBackground = true }.Start();
        }

        public override void Post(SendOrPostCallback d, object state) => cola.Add(() => d(state));
    }

    class ServiciosPlataforma : IPlatformServices
    {
        public bool IsInvokeRequired => false;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => action();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            BitConverter.ToString(MD5.HashData(Encoding.UTF8.GetBytes(input))).Replace("-", string.Empty);

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Medium => 18,
            NamedSize.Large => 22,
            _ => 14,
        };

        public Color GetNamedColor(string name) => Color.Default;

        public IIsolatedStorageFile GetUserStoreForApplication() => new Almacen();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => Task.Run(async () =>
        {
            do
                await Task.Delay(interval);
            while (callback());
        });

        public Ticker CreateTicker() => throw new NotSupportedException("Sin dibujo");
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException("Sin dibujo");
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException("Sin dibujo");
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
    }

    class InfoDispositivo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    class RecursosSistema : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// The isolated store, over a folder in the machine's temporary files.
    /// </summary>
    class Almacen : IIsolatedStorageFile
    {
        readonly string raiz = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "PelsaNix.Host")).FullName;

        string Ruta(string path) => Path.Combine(raiz, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Ruta(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Ruta(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Ruta(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Ruta(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(Ruta(path), mode, access, share));
    }
}
