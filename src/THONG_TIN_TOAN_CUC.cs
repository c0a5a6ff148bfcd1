namespace DAO//PHAN TONG QUAN MAXAC DINH DU LIEU NHANH
{
    class THONG_TIN_TOAN_CUC
    {
        /// <summary>
        /// Folder under the program directory that holds the index file and every data file.
        /// </summary>
        public static string pathDatabase = "DATA";
    }
}
