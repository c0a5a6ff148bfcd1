/*
 * One article. Insert fills MaSo, and the tests accept NgonNgu values "VN" and "GL".
 */
namespace DTO
{
    public class LICH_SU_DTO
    {
        public string MaSo { get; set; }
        public string Ten { get; set; }
        public string LinkHTML { get; set; }
        public string NgonNgu { get; set; }
    }
}
