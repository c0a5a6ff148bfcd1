/*
 * Runs board lesson steps through insert, list, update and delete, with each step located by Stt.
 */
using System.Data;
using DTO;
using Xunit;

namespace DAO.Tests
{
    public class DAY_HOC_BAN_CO_DAO_Tests : DU_LIEU_MAU
    {
        [Fact]
        public void BuocHocBanCo_ThemLietKeSuaXoa()
        {
            DAY_HOC_BAN_CO_DAO dao = new DAY_HOC_BAN_CO_DAO("VN");
            Assert.Equal(1, dao.insert_DAO(new DAY_HOC_BAN_CO_DTO { Stt = 1, Tuade = "Bàn cờ", Noidung = "64 ô", Duongdan = "banco.png" }));
            Assert.Equal(1, dao.insert_DAO(new DAY_HOC_BAN_CO_DTO { Stt = 2, Tuade = "Hàng", Noidung = "8 hàng", Duongdan = "hang.png" }));

            DataTable bang = dao.getAllDAYHOCBANCO_DAO();
            Assert.Equal(2, bang.Rows.Count);
            // ItemArray order is Stt, Tuade, Noidung, Duongdan, and Stt comes back as an int
            // rather than a string.
            Assert.Equal(new object[] { 1, "Bàn cờ", "64 ô", "banco.png" }, bang.Rows[0].ItemArray);

            // Updating Stt 2 changes the second row in place, so rows keep their insert order.
            Assert.Equal(1, dao.update_DAO(new DAY_HOC_BAN_CO_DTO { Stt = 2, Tuade = "T2x", Noidung = "Nội dung mới", Duongdan = "moi.png" }));
            Assert.Equal(new object[] { 2, "T2x", "Nội dung mới", "moi.png" }, dao.getAllDAYHOCBANCO_DAO().Rows[1].ItemArray);

            Assert.Equal(1, dao.delete_DAO(new DAY_HOC_BAN_CO_DTO { Stt = 1 }));
            bang = dao.getAllDAYHOCBANCO_DAO();
            Assert.Single(bang.Rows);
            // After deleting Stt 1, the remaining row keeps its original number 2; numbers are not
            // renumbered.
            Assert.Equal(2, bang.Rows[0]["Stt"]);
        }
    }
}
