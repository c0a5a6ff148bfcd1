/*
 * Runs opening lesson steps through insert, list, update and delete, with each step located by
 * Stt, exactly as for board lessons.
 */
using System.Data;
using DTO;
using Xunit;

namespace DAO.Tests
{
    public class DAY_HOC_CHIEU_BI_DAO_Tests : DU_LIEU_MAU
    {
        [Fact]
        public void BuocHocChieuBi_ThemLietKeSuaXoa()
        {
            DAY_HOC_CHIEU_BI_DAO dao = new DAY_HOC_CHIEU_BI_DAO("VN");
            Assert.Equal(1, dao.insert_DAO(new DAY_HOC_CHIEU_BI_DTO { Stt = 1, Tuade = "Khai cuộc Ý", Noidung = "e4 e5", Duongdan = "y.png" }));
            Assert.Equal(1, dao.insert_DAO(new DAY_HOC_CHIEU_BI_DTO { Stt = 2, Tuade = "Phòng thủ Pháp", Noidung = "e4 e6", Duongdan = "phap.png" }));

            DataTable bang = dao.getAllDAYHOCCHIEUBI_DAO();
            Assert.Equal(2, bang.Rows.Count);
            // Columns are Stt as an int, then title, content and path, in insert order.
            Assert.Equal(new object[] { 1, "Khai cuộc Ý", "e4 e5", "y.png" }, bang.Rows[0].ItemArray);

            // Only Stt locates the step; every other field is replaced, so step 2 gets a new
            // title, moves and image.
            Assert.Equal(1, dao.update_DAO(new DAY_HOC_CHIEU_BI_DTO { Stt = 2, Tuade = "Phòng thủ Sicilia", Noidung = "e4 c5", Duongdan = "sicilia.png" }));
            Assert.Equal(new object[] { 2, "Phòng thủ Sicilia", "e4 c5", "sicilia.png" }, dao.getAllDAYHOCCHIEUBI_DAO().Rows[1].ItemArray);

            Assert.Equal(1, dao.delete_DAO(new DAY_HOC_CHIEU_BI_DTO { Stt = 1 }));
            bang = dao.getAllDAYHOCCHIEUBI_DAO();
            Assert.Single(bang.Rows);
            // The surviving step keeps Stt 2 after step 1 is deleted.
            Assert.Equal(2, bang.Rows[0]["Stt"]);
        }
    }
}
