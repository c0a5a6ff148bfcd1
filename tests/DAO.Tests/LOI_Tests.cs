/*
 * Checks that bad input makes DAO methods return 0 instead of throwing. One test passes unknown
 * section, language or setting kinds and confirms that no row was written. The other asks each DAO
 * to update or delete a code that does not exist.
 */
using DTO;
using Xunit;

namespace DAO.Tests
{
    public class LOI_Tests : DU_LIEU_MAU
    {
        [Fact]
        public void PhanKhongHopLe_TraVe0()
        {
            // GHI_CHEP_KHAC is not one of the sections accepted in the notation tests.
            Assert.Equal(0, new DAY_HOC_GHI_CHEP_DAO("VN").insert_DAO(new DAY_HOC_GHI_CHEP_DTO { Stt = 1, Tuade = "", Noidung = "", Duongdan = "", Loaighichep = "GHI_CHEP_KHAC" }));
            // A null Loaighichep fails the same way as an unknown one.
            Assert.Equal(0, new DAY_HOC_GHI_CHEP_DAO("VN").insert_DAO(new DAY_HOC_GHI_CHEP_DTO { Stt = 1, Tuade = "", Noidung = "", Duongdan = "" }));
            // EN is neither of the accepted codes, VN and GL.
            Assert.Equal(0, new LICH_SU_DAO("VN").insert_DAO(new LICH_SU_DTO { Ten = "Bài", LinkHTML = "b.html", NgonNgu = "EN" }));
            // KHAC is neither NGUOI_DUNG nor HE_THONG, the two kinds accepted in the settings
            // tests.
            Assert.Equal(0, new THONG_SO_CHUONG_TRINH_DAO("VN").insert_DAO(new THONG_SO_CHUONG_TRINH_DTO { Loaithietlap = "KHAC", Disai = 1, Goiy = "1" }));
            // Every list is empty afterwards, so a failed insert leaves no row behind.
            Assert.Empty(new DAY_HOC_GHI_CHEP_DAO("VN").getAllDAYHOCGHICHEP_DAO().Rows);
            Assert.Empty(new LICH_SU_DAO("VN").getAllBaiViet_DAO().Rows);
            Assert.Empty(new THONG_SO_CHUONG_TRINH_DAO("VN").getAllTHIETLAPHETHONG_DAO().Rows);
        }

        [Fact]
        public void SuaXoaMaKhongCo_TraVe0()
        {
            LICH_SU_DAO lichSu = new LICH_SU_DAO("VN");
            lichSu.insert_DAO(new LICH_SU_DTO { Ten = "Bài", LinkHTML = "b.html", NgonNgu = "VN" });
            // Code 000009 was never assigned, because the only article received 000001.
            Assert.Equal(0, lichSu.update_DAO(new LICH_SU_DTO { MaSo = "000009", Ten = "x", LinkHTML = "x" }));
            Assert.Equal(0, lichSu.delete_DAO(new LICH_SU_DTO { MaSo = "000009" }));

            DANH_SACH_NGUOI_DUNG_DAO nguoiDung = new DANH_SACH_NGUOI_DUNG_DAO("VN");
            nguoiDung.insert_DAO(DANH_SACH_NGUOI_DUNG_DAO_Tests.NguoiDung("ND01", "an"));
            // A complete record from the shared builder still fails when its Maso, ND09, is not
            // stored.
            Assert.Equal(0, nguoiDung.update_DAO(DANH_SACH_NGUOI_DUNG_DAO_Tests.NguoiDung("ND09", "an2")));
            Assert.Equal(0, nguoiDung.delete_DAO(new DANH_SACH_NGUOI_DUNG_DTO { Maso = "ND09" }));

            THONG_SO_CHUONG_TRINH_DAO thongSo = new THONG_SO_CHUONG_TRINH_DAO("VN");
            // The settings, lesson and skin DAOs are tried against the shipped data with nothing
            // inserted first.
            Assert.Equal(0, thongSo.update_DAO(new THONG_SO_CHUONG_TRINH_DTO { Manguoidung = "ND09", Mangonngu = "VN", Maskin = "1", Giatri = "1" }));
            Assert.Equal(0, thongSo.delete_DAO(new THONG_SO_CHUONG_TRINH_DTO { Manguoidung = "ND09" }));

            DAY_HOC_BAN_CO_DAO banCo = new DAY_HOC_BAN_CO_DAO("VN");
            Assert.Equal(0, banCo.update_DAO(new DAY_HOC_BAN_CO_DTO { Stt = 9, Tuade = "", Noidung = "", Duongdan = "" }));
            Assert.Equal(0, banCo.delete_DAO(new DAY_HOC_BAN_CO_DTO { Stt = 9 }));

            DAY_HOC_DI_QUAN_DAO diQuan = new DAY_HOC_DI_QUAN_DAO("VN");
            DAY_HOC_DI_QUAN_DTO hau = new DAY_HOC_DI_QUAN_DTO { TenQuanCo = "Hậu", Buoc = "1", TuaDe = "", NoiDung = "", LinkHinhAnh = "" };
            // The same DTO serves as both the new and the old values. No Hậu step exists, so
            // nothing matches.
            Assert.Equal(0, diQuan.update_DAO(hau, hau));
            Assert.Equal(0, diQuan.delete_DAO(hau));

            DAY_HOC_LUAT_DAO luat = new DAY_HOC_LUAT_DAO("VN");
            DAY_HOC_LUAT_DTO nhapThanh = new DAY_HOC_LUAT_DTO { TenLuat = "Nhập thành", Buoc = "1", TuaDe = "", NoiDung = "", LinkHinhAnh = "" };
            Assert.Equal(0, luat.update_DAO(nhapThanh, nhapThanh));
            Assert.Equal(0, luat.delete_DAO(nhapThanh));

            DAY_HOC_GHI_CHEP_DAO ghiChep = new DAY_HOC_GHI_CHEP_DAO("VN");
            Assert.Equal(0, ghiChep.update_DAO(new DAY_HOC_GHI_CHEP_DTO { Stt = 9, Tuade = "", Noidung = "", Duongdan = "" }));
            Assert.Equal(0, ghiChep.delete_DAO(new DAY_HOC_GHI_CHEP_DTO { Stt = 9 }));

            GIAO_DIEN_BAN_CO_DAO giaoDien = new GIAO_DIEN_BAN_CO_DAO("VN");
            Assert.Equal(0, giaoDien.update_DAO(GIAO_DIEN_BAN_CO_DAO_Tests.Skin("9", "x")));
            Assert.Equal(0, giaoDien.delete_DAO(new GIAO_DIEN_BAN_CO_DTO { Maskin = "9" }));
        }
    }
}
