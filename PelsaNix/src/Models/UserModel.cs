/*
 * Holds user credentials and profile fields as strings, marked with the Preserve attribute
 * declared in Android.Runtime.
 */
using Android.Runtime;

namespace PelsaNix.Models
{
    [Preserve]
    public class UserModel
    {
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string Nombre { get; set; }
    }
}
