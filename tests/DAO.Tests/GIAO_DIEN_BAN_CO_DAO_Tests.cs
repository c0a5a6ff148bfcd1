/*
 * Checks board skins keyed by Maskin through insert, list, update and delete. The Skin builder is
 * public because the error tests reuse it.
 */
using System.Data;
using DTO;
using Xunit;

namespace DAO.Tests
{
    public class GIAO_DIEN_BAN_CO_DAO_Tests : DU_LIEU_MAU
    {
        public static GIAO_DIEN_BAN_CO_DTO Skin(string maSkin, string ten)
        {
            // Every skin gets the same thumbnail, colours and single piece image, so only the code
            // and name differ between rows.
            return new GIAO_DIEN_BAN_CO_DTO { Maskin = maSkin, Ten = ten, Thumbnail = "go.png", Trang = "#FFFFFF", Den = "#8B4513", Maquanco = "XE_TRANG", Hinhanh = "xe_trang.png" };
        }

        [Fact]
        public void Skin_ThemLietKeSuaXoa()
        {
            GIAO_DIEN_BAN_CO_DAO dao = new GIAO_DIEN_BAN_CO_DAO("VN");
            Assert.Equal(1, dao.insert_DAO(Skin("1", "Gỗ")));
            Assert.Equal(1, dao.insert_DAO(Skin("2", "Đá")));

            DataTable bang = dao.getAllGIAODIEN_DAO();
            Assert.Equal(2, bang.Rows.Count);
            // All seven columns come back as strings in DTO order.
            Assert.Equal(new object[] { "1", "Gỗ", "go.png", "#FFFFFF", "#8B4513", "XE_TRANG", "xe_trang.png" }, bang.Rows[0].ItemArray);

            // Update replaces every field of skin 2, including its piece code and image, and the
            // row stays second.
            Assert.Equal(1, dao.update_DAO(new GIAO_DIEN_BAN_CO_DTO { Maskin = "2", Ten = "Đá hoa", Thumbnail = "da.png", Trang = "#EEEEEE", Den = "#333333", Maquanco = "MA_DEN", Hinhanh = "ma_den.png" }));
            Assert.Equal(new object[] { "2", "Đá hoa", "da.png", "#EEEEEE", "#333333", "MA_DEN", "ma_den.png" }, dao.getAllGIAODIEN_DAO().Rows[1].ItemArray);

            Assert.Equal(1, dao.delete_DAO(new GIAO_DIEN_BAN_CO_DTO { Maskin = "1" }));
            bang = dao.getAllGIAODIEN_DAO();
            Assert.Single(bang.Rows);
            // After skin 1 is deleted, the remaining row is skin 2 with its updated name.
            Assert.Equal("Đá hoa", bang.Rows[0]["Ten"]);
        }
    }
}
