/*
 * Checks piece-movement lessons, which are grouped by piece name and located by piece name plus
 * Buoc. One test runs the basic operations; the other shows that piece names match regardless of
 * case and that a piece's group disappears with its last lesson.
 */
using System.Data;
using DTO;
using Xunit;

namespace DAO.Tests
{
    public class DAY_HOC_DI_QUAN_DAO_Tests : DU_LIEU_MAU
    {
        private static DAY_HOC_DI_QUAN_DTO BaiHoc(string quanCo, string buoc, string tuaDe)
        {
            // NoiDung contains &, < and >, so the round trip shows that XML special characters
            // survive storage.
            return new DAY_HOC_DI_QUAN_DTO { TenQuanCo = quanCo, Buoc = buoc, TuaDe = tuaDe, NoiDung = "Đi theo hàng & cột <ngang, dọc>", LinkHinhAnh = "xe.png" };
        }

        [Fact]
        public void BaiHocDiQuan_ThemLietKeSuaXoa()
        {
            DAY_HOC_DI_QUAN_DAO dao = new DAY_HOC_DI_QUAN_DAO("VN");
            Assert.Equal(1, dao.insert_DAO(BaiHoc("Xe", "1", "Xe đi thẳng")));
            Assert.Equal(1, dao.insert_DAO(BaiHoc("Tượng", "1", "Tượng đi chéo")));

            DataTable bang = dao.getAllBaiViet_DAO();
            Assert.Equal(2, bang.Rows.Count);
            Assert.Equal(new object[] { "Xe", "1", "Xe đi thẳng", "Đi theo hàng & cột <ngang, dọc>", "xe.png" }, bang.Rows[0].ItemArray);

            // The new values come first and the lookup values second. The old step is found by Xe
            // and step 1 even though its TuaDe is empty, so the title plays no part in matching;
            // the piece name and step number both change.
            Assert.Equal(1, dao.update_DAO(BaiHoc("Xe nặng", "2", "Xe ăn quân"), BaiHoc("Xe", "1", "")));
            bang = dao.getAllBaiViet_DAO();
            Assert.Equal(new object[] { "Xe nặng", "2", "Xe ăn quân", "Đi theo hàng & cột <ngang, dọc>", "xe.png" }, bang.Rows[0].ItemArray);

            Assert.Equal(1, dao.delete_DAO(BaiHoc("Tượng", "1", "")));
            bang = dao.getAllBaiViet_DAO();
            Assert.Single(bang.Rows);
            Assert.Equal("Xe nặng", bang.Rows[0]["TenQuan"]);
        }

        [Fact]
        public void QuanCo_GopKhongPhanBietHoaThuong_XoaBaiCuoiXoaQuan()
        {
            DAY_HOC_DI_QUAN_DAO dao = new DAY_HOC_DI_QUAN_DAO("VN");
            dao.insert_DAO(BaiHoc("Mã", "1", "Mã đi chữ L"));
            dao.insert_DAO(BaiHoc("mã", "2", "Mã nhảy qua quân"));
            DataTable bang = dao.getAllBaiViet_DAO();
            // The lowercase mã joins the existing Mã group, so both rows report the group's first
            // spelling.
            Assert.Equal(new[] { "Mã", "Mã" }, new[] { bang.Rows[0]["TenQuan"], bang.Rows[1]["TenQuan"] });

            // Deleting with "Mã" finds the step that was inserted as "mã", because it lives in the
            // same group.
            Assert.Equal(1, dao.delete_DAO(BaiHoc("Mã", "2", "")));
            Assert.Single(dao.getAllBaiViet_DAO().Rows);
            // Deleting the last Mã step removes the group, so the later mã insert starts a new
            // group under its own lowercase spelling.
            Assert.Equal(1, dao.delete_DAO(BaiHoc("Mã", "1", "")));
            dao.insert_DAO(BaiHoc("mã", "3", "Mã bắt quân"));
            bang = dao.getAllBaiViet_DAO();
            Assert.Single(bang.Rows);
            Assert.Equal("mã", bang.Rows[0]["TenQuan"]);
        }
    }
}
