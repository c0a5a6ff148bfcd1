/*
 * Checks that the exercise DAO assigns its own six-digit codes, lists each exercise as flat string
 * columns, and writes move annotations encrypted into its XML data file. The base class copies the
 * shipped data before every test, so the counts start from that file. Small helpers build the
 * squares and moves of the nested DTO graph.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using DTO;
using Xunit;
using MaHoa = EncryptAndDecrypt.EncryptAndDecrypt;

namespace DAO.Tests
{
    public class BAI_TAP_DAO_Tests : DU_LIEU_MAU
    {
        private static VI_TRI_DTO ViTri(int dong, int cot)
        {
            return new VI_TRI_DTO { Dong = dong, Cot = cot };
        }

        private static NUOC_DI_QUAN_CO_DTO NuocDi(string ten, VI_TRI_DTO nguon, VI_TRI_DTO dich)
        {
            // BatQuan is set to "x" plus the piece name so that the two stored values can be told
            // apart when they are decrypted later.
            return new NUOC_DI_QUAN_CO_DTO { Ten = ten, ViTriNguon = nguon, ViTriDich = dich, BatQuan = "x" + ten, PhongCap = "", KyHieuKhac = "+", NhapThanh = "", DanhGiaNuocDi = "!", DanhGiaTheCo = "=" };
        }

        [Fact]
        public void ThemBaiTap_CapMaSoMoi_LietKeDaGiaiMa()
        {
            BAI_TAP_DAO dao = new BAI_TAP_DAO("VN");
            BAI_TAP_DTO baiTap = new BAI_TAP_DTO
            {
                MaSo = "999",
                Ten = "Chiếu hết bằng Hậu",
                ChuoiNuocDi = "Hd1-d8",
                DiemSoToiDa = 10,
                CapDo = 2,
                LoaiBaiTap = 1,
                GoiYBaiTap = "Tìm nước chiếu",
                DuongDanFileAmThanh = "goiy.mp3",
                TheCo = new THE_CO_DTO
                {
                    ViTriQuanDen = new List<VI_TRI_QUAN_CO_DTO> { new VI_TRI_QUAN_CO_DTO { TenQuanCo = "Vua", ViTri = ViTri(8, 5) } },
                    ViTriQuanTrang = new List<VI_TRI_QUAN_CO_DTO> { new VI_TRI_QUAN_CO_DTO { TenQuanCo = "Hau", ViTri = ViTri(1, 4) } }
                },
                DanhSachBien = new List<BIEN_DTO>
                {
                    new BIEN_DTO { DanhSachNuocDi = new List<NUOC_DI_DTO>
                    {
                        new NUOC_DI_DTO { NuocDiQuanCoTrang = NuocDi("Hau", ViTri(1, 4), ViTri(8, 4)), NuocDiQuanCoDen = NuocDi("Vua", ViTri(8, 5), ViTri(7, 5)) }
                    } }
                }
            };

            // Insert overwrites the caller's MaSo, so the "999" passed in is ignored. Inserting
            // the same object again gives it the next code, 000002.
            Assert.Equal(1, dao.insert_DAO(baiTap));
            Assert.Equal("000001", baiTap.MaSo);
            Assert.Equal(1, dao.insert_DAO(baiTap));
            Assert.Equal("000002", baiTap.MaSo);

            DataTable bang = dao.getAllBaiTap_DAO();
            Assert.Equal(2, bang.Rows.Count);
            DataRow dong = bang.Rows[0];
            Assert.Equal("000001", dong["MaSo"]);
            Assert.Equal("Chiếu hết bằng Hậu", dong["Ten"]);
            // Numbers come back as strings, and DiemSoToiDa is listed under the column name
            // DiemToiDa.
            Assert.Equal("10", dong["DiemToiDa"]);
            Assert.Equal("Hd1-d8", dong["ChuoiNuocDi"]);
            Assert.Equal("2", dong["CapDo"]);
            Assert.Equal("1", dong["LoaiBaiTap"]);
            Assert.Equal("Tìm nước chiếu", dong["GoiYBaiTap"]);
            Assert.Equal("goiy.mp3", dong["DuongDanFileAmThanh"]);
            // The position is flattened per side into a label, a number and each piece as its name
            // followed by its row and column digits: Vua on (8,5) becomes Vua85 and Hau on (1,4)
            // becomes Hau14.
            Assert.Equal("Den 1:Vua85Trang 1:Hau14", dong["TheCo"]);
            // Variations are summarised rather than listed in full: one variation with one move
            // pair gives this exact string.
            Assert.Equal("Bien 1:Nuoc Di 1:41", dong["DanhSachBien"]);

            XmlDocument tep = new XmlDocument();
            tep.Load(Path.Combine(AppContext.BaseDirectory, "DATA", "BAI_TAP_VN.xml"));
            XmlNodeList batQuan = tep.GetElementsByTagName("BAT_QUAN");
            // Two inserts of one move pair each give four BAT_QUAN elements, with White's move
            // before Black's in each pair. GiaTri holds Base64 ciphertext from the shared
            // encryption class.
            Assert.Equal(4, batQuan.Count);
            Assert.Equal("xHau", MaHoa.DecryptString(batQuan[0].Attributes["GiaTri"].Value));
            Assert.Equal("xVua", MaHoa.DecryptString(batQuan[1].Attributes["GiaTri"].Value));
        }
    }
}
