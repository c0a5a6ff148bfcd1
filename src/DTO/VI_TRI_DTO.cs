/*
 * A square given as an int row and column; the tests use values from 1 to 8.
 */
namespace DTO
{
    public class VI_TRI_DTO
    {
        public int Dong { get; set; }
        public int Cot { get; set; }
    }
}
