/*
 * One variation, held as an ordered list of move pairs.
 */
using System.Collections.Generic;

namespace DTO
{
    public class BIEN_DTO
    {
        public List<NUOC_DI_DTO> DanhSachNuocDi { get; set; }
    }
}
