/*
 * Holds a contact entry with an integer ID and string fields, including ImagenTel and ImagenMail,
 * that stay null until assigned.
 */
namespace PelsaNix.Models
{
    public class ContactosModel
    {
        public int ID { get; set; }
        public string Horarios { get; set; }
        public string Titulo { get; set; }
        public string Telefono { get; set; }
        public string Email { get; set; }
        public string Observaciones { get; set; }
        public string ImagenTel { get; set; }
        public string ImagenMail { get; set; }
    }
}
