using Android.App;
using Android.Content.PM;
using Android.OS;
using PelsaNix.Helpers;
using Xamarin.Forms;

namespace PelsaNix.Droid
{
    /// <summary>
    /// Inicio de la app en el teléfono: inicia Xamarin.Essentials y Xamarin.Forms, registra la
    /// plataforma y la instalación, y carga la app compartida.
    /// </summary>
    [Activity(Label = "PelsaNix", Icon = "@drawable/logo", Theme = "@style/Theme.AppCompat.Light.NoActionBar", MainLauncher = true,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Forms.Init(this, savedInstanceState);

            Settings.Platform = Device.RuntimePlatform;
            if (Settings.InstallId == string.Empty)
            {
                Settings.InstallId = System.Guid.NewGuid().ToString();
            }

            LoadApplication(new App());
        }
    }
}
