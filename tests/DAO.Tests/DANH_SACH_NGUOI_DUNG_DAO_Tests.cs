/*
 * Checks the user DAO's insert, list, update and delete, all keyed by Maso. Every stored field is
 * encrypted, so the list returns ciphertext and the test decrypts it to compare. The NguoiDung
 * builder is public because the error tests reuse it.
 */
using System.Data;
using DTO;
using Xunit;
using MaHoa = EncryptAndDecrypt.EncryptAndDecrypt;

namespace DAO.Tests
{
    public class DANH_SACH_NGUOI_DUNG_DAO_Tests : DU_LIEU_MAU
    {
        public static DANH_SACH_NGUOI_DUNG_DTO NguoiDung(string maSo, string nickname)
        {
            return new DANH_SACH_NGUOI_DUNG_DTO
            {
                Maso = maSo, Nickname = nickname, Matkhau = "mk", Hoten = "Nguyễn Văn An", Diachi = "Huế", Email = "an@vd.vn",
                Dienthoai = "0123", Lop = "6A", Tongdiem = 15, Hinhdaidien = "an.png", Masobaitap = "000001", Dahoanthanh = "True",
                Diemso = 10, Sonuocdi = 3, Sogoiysudung = 1, Thoigiangiai = 60, Nuocdilantruoc = "e2e4", Bien = "1"
            };
        }

        [Fact]
        public void ThemLietKeSuaXoa_TheoMaSo()
        {
            DANH_SACH_NGUOI_DUNG_DAO dao = new DANH_SACH_NGUOI_DUNG_DAO("VN");
            Assert.Equal(1, dao.insert_DAO(NguoiDung("ND01", "an")));
            Assert.Equal(1, dao.insert_DAO(NguoiDung("ND02", "binh")));

            DataTable bang = dao.getAllNguoiDung_DAO();
            Assert.Equal(2, bang.Rows.Count);
            string maSoDaLuu = (string)bang.Rows[0]["MaSo"];
            // The key is compared in encrypted form. Encryption with the class's fixed key and IV
            // is deterministic, so encrypting ND01 again reproduces the stored string.
            Assert.Equal(MaHoa.EncryptString("ND01"), maSoDaLuu);
            Assert.Equal("Nguyễn Văn An", MaHoa.DecryptString((string)bang.Rows[0]["HoTen"]));
            Assert.Equal("15", MaHoa.DecryptString((string)bang.Rows[0]["TongSoDiem"]));

            DANH_SACH_NGUOI_DUNG_DTO sua = NguoiDung("ND01", "an2");
            sua.Tongdiem = 20;
            // Update finds the row by Maso and replaces its other fields, here NickName and a new
            // total of 20. The second user's row must stay untouched.
            Assert.Equal(1, dao.update_DAO(sua));
            bang = dao.getAllNguoiDung_DAO();
            Assert.Equal("an2", MaHoa.DecryptString((string)bang.Rows[0]["NickName"]));
            Assert.Equal("20", MaHoa.DecryptString((string)bang.Rows[0]["TongSoDiem"]));
            Assert.Equal("binh", MaHoa.DecryptString((string)bang.Rows[1]["NickName"]));

            // Delete needs only Maso; the other fields are left null.
            Assert.Equal(1, dao.delete_DAO(new DANH_SACH_NGUOI_DUNG_DTO { Maso = "ND01" }));
            bang = dao.getAllNguoiDung_DAO();
            Assert.Single(bang.Rows);
            Assert.Equal(MaHoa.EncryptString("ND02"), bang.Rows[0]["MaSo"]);
        }
    }
}
