/*
 * Carries one exercise: scoring and level numbers, a hint, an audio path, a starting position in
 * TheCo and a list of variations, each an ordered list of move pairs.
 */
using System.Collections.Generic;

namespace DTO
{
    public class BAI_TAP_DTO
    {
        public string MaSo { get; set; }
        public string Ten { get; set; }
        public string ChuoiNuocDi { get; set; }
        public int DiemSoToiDa { get; set; }
        public int CapDo { get; set; }
        public int LoaiBaiTap { get; set; }
        public string GoiYBaiTap { get; set; }
        public string DuongDanFileAmThanh { get; set; }
        public THE_CO_DTO TheCo { get; set; }
        public List<BIEN_DTO> DanhSachBien { get; set; }
    }
}
