/*
 * One move pair, with one move for each side, Trang and Den.
 */
namespace DTO
{
    public class NUOC_DI_DTO
    {
        public NUOC_DI_QUAN_CO_DTO NuocDiQuanCoTrang { get; set; }
        public NUOC_DI_QUAN_CO_DTO NuocDiQuanCoDen { get; set; }
    }
}
