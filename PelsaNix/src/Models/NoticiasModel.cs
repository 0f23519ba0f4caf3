/*
 * Holds a news item with an integer ID. Fecha stays a string, so any date parsing or ordering is
 * left to callers.
 */
namespace PelsaNix.Models
{
    public class NoticiasModel
    {
        public int ID { get; set; }
        public string Fecha { get; set; }
        public string Titulo { get; set; }
        public string Descripcion { get; set; }
        public string Sucursal { get; set; }
        public string Imagen { get; set; }
        public string Link { get; set; }
        public string LinkNombre { get; set; }
    }
}
