/*
 * Checks rule lessons, and that they are kept apart from piece-movement lessons even though both
 * share a DTO shape and list columns.
 */
using System.Data;
using DTO;
using Xunit;

namespace DAO.Tests
{
    public class DAY_HOC_LUAT_DAO_Tests : DU_LIEU_MAU
    {
        private static DAY_HOC_LUAT_DTO BaiHoc(string luat, string buoc, string tuaDe)
        {
            return new DAY_HOC_LUAT_DTO { TenLuat = luat, Buoc = buoc, TuaDe = tuaDe, NoiDung = "Vua & Xe <chưa đi>", LinkHinhAnh = "nhapthanh.png" };
        }

        [Fact]
        public void BaiHocLuat_ThemLietKeSuaXoa_TachKhoiBaiHocDiQuan()
        {
            DAY_HOC_LUAT_DAO dao = new DAY_HOC_LUAT_DAO("VN");
            DAY_HOC_DI_QUAN_DAO diQuan = new DAY_HOC_DI_QUAN_DAO("VN");
            Assert.Equal(1, diQuan.insert_DAO(new DAY_HOC_DI_QUAN_DTO { TenQuanCo = "Xe", Buoc = "1", TuaDe = "Xe đi thẳng", NoiDung = "", LinkHinhAnh = "" }));
            Assert.Equal(1, dao.insert_DAO(BaiHoc("Nhập thành", "1", "Nhập thành ngắn")));
            Assert.Equal(1, dao.insert_DAO(BaiHoc("nhập thành", "2", "Nhập thành dài")));

            DataTable bang = dao.getAllBaiViet_DAO();
            Assert.Equal(2, bang.Rows.Count);
            Assert.Equal(new object[] { "Nhập thành", "1", "Nhập thành ngắn", "Vua & Xe <chưa đi>", "nhapthanh.png" }, bang.Rows[0].ItemArray);
            // The lowercase rule name joins the existing group and reports its first spelling, as
            // piece names do.
            Assert.Equal("Nhập thành", bang.Rows[1]["TenQuan"]);
            // The piece lesson added first is still the only row its DAO lists, so neither store
            // sees the other's rows.
            Assert.Equal("Xe", ((DataRow)Assert.Single(diQuan.getAllBaiViet_DAO().Rows))["TenQuan"]);

            // Renaming through step 1 renames the whole group, because step 2, inserted as "nhập
            // thành", is later found under the new name.
            Assert.Equal(1, dao.update_DAO(BaiHoc("Nhập thành Vua", "1", "Cánh Vua"), BaiHoc("Nhập thành", "1", "")));
            bang = dao.getAllBaiViet_DAO();
            // Only name, step and title are compared, since content and image are unchanged.
            Assert.Equal(new object[] { "Nhập thành Vua", "1", "Cánh Vua" }, new[] { bang.Rows[0][0], bang.Rows[0][1], bang.Rows[0][2] });

            // Step 2 is deleted under the renamed group, leaving only step 1 with its new title.
            // The piece lessons still hold one row.
            Assert.Equal(1, dao.delete_DAO(BaiHoc("Nhập thành Vua", "2", "")));
            Assert.Equal("Cánh Vua", ((DataRow)Assert.Single(dao.getAllBaiViet_DAO().Rows))["TuaDe"]);
            Assert.Single(diQuan.getAllBaiViet_DAO().Rows);
        }
    }
}
