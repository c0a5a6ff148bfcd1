/*
 * A position held as two lists of placed pieces, one list per side.
 */
using System.Collections.Generic;

namespace DTO
{
    public class THE_CO_DTO
    {
        public List<VI_TRI_QUAN_CO_DTO> ViTriQuanDen { get; set; }
        public List<VI_TRI_QUAN_CO_DTO> ViTriQuanTrang { get; set; }
    }
}
