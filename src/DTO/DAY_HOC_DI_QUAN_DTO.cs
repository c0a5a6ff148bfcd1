/*
 * A lesson step grouped under TenQuanCo; the tests locate it by that name plus the string Buoc.
 */
namespace DTO
{
    public class DAY_HOC_DI_QUAN_DTO
    {
        public string Buoc { get; set; }
        public string TuaDe { get; set; }
        public string NoiDung { get; set; }
        public string LinkHinhAnh { get; set; }
        public string TenQuanCo { get; set; }
    }
}
