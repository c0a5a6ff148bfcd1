/*
 * One board skin keyed by Maskin, with a thumbnail, two colour strings such as "#FFFFFF", and one
 * piece code with its image.
 */
namespace DTO
{
    public class GIAO_DIEN_BAN_CO_DTO
    {
        public string Maskin { get; set; }
        public string Ten { get; set; }
        public string Thumbnail { get; set; }
        public string Trang { get; set; }
        public string Den { get; set; }
        public string Maquanco { get; set; }
        public string Hinhanh { get; set; }
    }
}
