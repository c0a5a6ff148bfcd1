/*
 * Checks the two setting kinds kept in one settings file: per-user rows located by Manguoidung,
 * and system rows of two values. Each kind has its own list method.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using DTO;
using Xunit;

namespace DAO.Tests
{
    public class THONG_SO_CHUONG_TRINH_DAO_Tests : DU_LIEU_MAU
    {
        [Fact]
        public void ThietLapNguoiDung_ThemLietKeSuaXoa()
        {
            THONG_SO_CHUONG_TRINH_DAO dao = new THONG_SO_CHUONG_TRINH_DAO("VN");
            // A NGUOI_DUNG insert uses the four string codes and leaves Disai and Goiy unset.
            Assert.Equal(1, dao.insert_DAO(new THONG_SO_CHUONG_TRINH_DTO { Loaithietlap = "NGUOI_DUNG", Manguoidung = "ND01", Mangonngu = "VN", Maskin = "1", Giatri = "True" }));

            DataTable bang = dao.getAllTHIETLAPNGUOIDUNG_DAO();
            Assert.Single(bang.Rows);
            // User settings list four columns, in order: user, language, skin and value.
            Assert.Equal(new object[] { "ND01", "VN", "1", "True" }, bang.Rows[0].ItemArray);

            // Update finds the row by Manguoidung and replaces its language, skin and value.
            Assert.Equal(1, dao.update_DAO(new THONG_SO_CHUONG_TRINH_DTO { Manguoidung = "ND01", Mangonngu = "EN", Maskin = "2", Giatri = "False" }));
            Assert.Equal(new object[] { "ND01", "EN", "2", "False" }, dao.getAllTHIETLAPNGUOIDUNG_DAO().Rows[0].ItemArray);

            Assert.Equal(1, dao.delete_DAO(new THONG_SO_CHUONG_TRINH_DTO { Manguoidung = "ND01" }));
            Assert.Empty(dao.getAllTHIETLAPNGUOIDUNG_DAO().Rows);
        }

        [Fact]
        public void ThietLapHeThong_ThemVaoTHIET_LAPThuHai_LietKe()
        {
            THONG_SO_CHUONG_TRINH_DAO dao = new THONG_SO_CHUONG_TRINH_DAO("VN");
            // A HE_THONG insert uses only Disai and Goiy.
            Assert.Equal(1, dao.insert_DAO(new THONG_SO_CHUONG_TRINH_DTO { Loaithietlap = "HE_THONG", Disai = 2, Goiy = "3" }));

            DataTable bang = dao.getAllTHIETLAPHETHONG_DAO();
            Assert.Single(bang.Rows);
            // The int Disai comes back as the string "2", next to Goiy.
            Assert.Equal(new object[] { "2", "3" }, bang.Rows[0].ItemArray);
            XmlDocument tep = new XmlDocument();
            tep.Load(Path.Combine(AppContext.BaseDirectory, "DATA", "THONG_SO_CHUONG_TRINH_VN.xml"));
            // The system row is written into the second THIET_LAP element, whose first child is
            // named HE_THONG.
            Assert.Equal("HE_THONG", tep.GetElementsByTagName("THIET_LAP")[1].FirstChild.Name);
        }
    }
}
