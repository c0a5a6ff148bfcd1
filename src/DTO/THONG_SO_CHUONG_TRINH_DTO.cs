/*
 * Serves two setting kinds chosen by Loaithietlap: user settings use the four string codes, and
 * system settings use Disai and Goiy.
 */
namespace DTO
{
    public class THONG_SO_CHUONG_TRINH_DTO
    {
        public string Loaithietlap { get; set; }
        public string Manguoidung { get; set; }
        public string Mangonngu { get; set; }
        public string Maskin { get; set; }
        public string Giatri { get; set; }
        public int Disai { get; set; }
        public string Goiy { get; set; }
    }
}
