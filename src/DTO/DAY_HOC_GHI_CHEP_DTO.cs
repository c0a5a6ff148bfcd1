/*
 * A numbered lesson step whose Loaighichep chooses the section on insert; an unknown or missing
 * value makes insert return 0.
 */
namespace DTO
{
    public class DAY_HOC_GHI_CHEP_DTO
    {
        public int Stt { get; set; }
        public string Tuade { get; set; }
        public string Noidung { get; set; }
        public string Duongdan { get; set; }
        public string Loaighichep { get; set; }
    }
}
