/*
 * A named piece standing on one square.
 */
namespace DTO
{
    public class VI_TRI_QUAN_CO_DTO
    {
        public string TenQuanCo { get; set; }
        public VI_TRI_DTO ViTri { get; set; }
    }
}
