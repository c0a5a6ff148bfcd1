/*
 * One piece's move from ViTriNguon to ViTriDich, with annotation strings. The exercise DAO test
 * reads BatQuan back from the file in encrypted form.
 */
namespace DTO
{
    public class NUOC_DI_QUAN_CO_DTO
    {
        public string Ten { get; set; }
        public VI_TRI_DTO ViTriNguon { get; set; }
        public VI_TRI_DTO ViTriDich { get; set; }
        public string BatQuan { get; set; }
        public string PhongCap { get; set; }
        public string KyHieuKhac { get; set; }
        public string NhapThanh { get; set; }
        public string DanhGiaNuocDi { get; set; }
        public string DanhGiaTheCo { get; set; }
    }
}
