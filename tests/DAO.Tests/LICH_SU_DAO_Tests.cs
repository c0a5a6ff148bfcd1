/*
 * Checks history articles: codes assigned on insert, the language code listed as a label, and new
 * codes reusing the lowest gap.
 */
using System.Data;
using DTO;
using Xunit;

namespace DAO.Tests
{
    public class LICH_SU_DAO_Tests : DU_LIEU_MAU
    {
        [Fact]
        public void BaiViet_ThemVaoVNVaGL_LietKeSuaXoa()
        {
            LICH_SU_DAO dao = new LICH_SU_DAO("VN");
            Assert.Equal(1, dao.insert_DAO(new LICH_SU_DTO { Ten = "Cờ vua ở Việt Nam", LinkHTML = "vn.html", NgonNgu = "VN" }));
            // GL is accepted alongside VN, and both articles appear in the same list.
            Assert.Equal(1, dao.insert_DAO(new LICH_SU_DTO { Ten = "Nguồn gốc Chaturanga", LinkHTML = "tg.html", NgonNgu = "GL" }));

            DataTable bang = dao.getAllBaiViet_DAO();
            Assert.Equal(2, bang.Rows.Count);
            // The stored language is listed as a label: VN shows as Việt Nam, and GL as Thế Giới.
            Assert.Equal(new object[] { "000001", "Cờ vua ở Việt Nam", "vn.html", "Việt Nam" }, bang.Rows[0].ItemArray);
            Assert.Equal(new object[] { "000002", "Nguồn gốc Chaturanga", "tg.html", "Thế Giới" }, bang.Rows[1].ItemArray);

            // Update leaves NgonNgu null, yet the article keeps Thế Giới, so update does not
            // rewrite the language.
            Assert.Equal(1, dao.update_DAO(new LICH_SU_DTO { MaSo = "000002", Ten = "Lịch sử thế giới", LinkHTML = "tg2.html" }));
            Assert.Equal(1, dao.delete_DAO(new LICH_SU_DTO { MaSo = "000001" }));
            bang = dao.getAllBaiViet_DAO();
            Assert.Single(bang.Rows);
            Assert.Equal(new object[] { "000002", "Lịch sử thế giới", "tg2.html", "Thế Giới" }, bang.Rows[0].ItemArray);
        }

        [Fact]
        public void MaSoMoi_LapChoTrongThapNhat()
        {
            LICH_SU_DAO dao = new LICH_SU_DAO("VN");
            for (int i = 0; i < 3; i++)
                dao.insert_DAO(new LICH_SU_DTO { Ten = "Bài " + i, LinkHTML = "b.html", NgonNgu = "VN" });
            // Codes 000001 to 000003 exist, so deleting 000002 leaves a gap.
            dao.delete_DAO(new LICH_SU_DTO { MaSo = "000002" });

            LICH_SU_DTO moi = new LICH_SU_DTO { Ten = "Bài mới", LinkHTML = "m.html", NgonNgu = "VN" };
            Assert.Equal(1, dao.insert_DAO(moi));
            // The new article takes the lowest free code, 000002. Inserting it again, with no gap
            // left, gives 000004 after the highest code 000003.
            Assert.Equal("000002", moi.MaSo);
            dao.insert_DAO(moi);
            Assert.Equal("000004", moi.MaSo);
        }
    }
}
