/*
 * Adds one article from the command line, with args[1] as Ten, args[2] as LinkHTML and NgonNgu
 * "VN", and passes args[0] to the DAO constructor. It then prints every listed row.
 */
using System;
using System.Data;
using DAO;
using DTO;

namespace ViDu
{
    class Program
    {
        static void Main(string[] args)
        {
            LICH_SU_DAO lichSu = new LICH_SU_DAO(args[0]);
            lichSu.insert_DAO(new LICH_SU_DTO { Ten = args[1], LinkHTML = args[2], NgonNgu = "VN" });
            foreach (DataRow dong in lichSu.getAllBaiViet_DAO().Rows)
            {
                // The list uses its own column names rather than the DTO's; Loai holds a language
                // label, which the tests show as "Việt Nam" for VN.
                Console.WriteLine("{0}  {1}  {2}  {3}", dong["MaSo"], dong["TuaDe"], dong["DuongDan"], dong["Loai"]);
            }
        }
    }
}
