/*
 * Holds one notification with an integer ID and a string Fecha. It has the Sucursal, Nivel, Curso
 * and Division fields that CalendarioModel also carries, plus image and link fields.
 */
namespace PelsaNix.Models
{
    public class NotificacionesModel
    {
        public int ID { get; set; }
        public string Fecha { get; set; }
        public string Titulo { get; set; }
        public string Descripcion { get; set; }
        public string Sucursal { get; set; }
        public string Nivel { get; set; }
        public string Curso { get; set; }
        public string Division { get; set; }
        /// <summary>
        /// The only bool here, false until it is set.
        /// </summary>
        public bool Leido { get; set; }
        public string Imagen { get; set; }
        public string Link { get; set; }
        public string LinkNombre { get; set; }
        public string Id_Sucursal { get; set; }
        public string Codigo_Nivel { get; set; }
    }
}
