/*
 * One board lesson step; the DAO tests update and delete it by Stt.
 */
namespace DTO
{
    public class DAY_HOC_BAN_CO_DTO
    {
        public int Stt { get; set; }
        public string Tuade { get; set; }
        public string Noidung { get; set; }
        public string Duongdan { get; set; }
    }
}
