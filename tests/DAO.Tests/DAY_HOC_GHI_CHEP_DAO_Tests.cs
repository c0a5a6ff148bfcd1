/*
 * Checks notation lessons. Insert places a step in the section chosen by Loaighichep, while list,
 * update and delete work on Stt alone.
 */
using System.Data;
using DTO;
using Xunit;

namespace DAO.Tests
{
    public class DAY_HOC_GHI_CHEP_DAO_Tests : DU_LIEU_MAU
    {
        [Fact]
        public void BuocGhiChep_ThemVaoMoiPhan_LietKeSuaXoa()
        {
            DAY_HOC_GHI_CHEP_DAO dao = new DAY_HOC_GHI_CHEP_DAO("VN");
            Assert.Equal(1, dao.insert_DAO(new DAY_HOC_GHI_CHEP_DTO { Stt = 1, Tuade = "Tên ô", Noidung = "a1 đến h8", Duongdan = "o.png", Loaighichep = "GHI_CHEP_BAN_CO" }));
            // Two different sections, GHI_CHEP_BAN_CO and GHI_CHEP_NUOC_DI, are both accepted;
            // other values fail in the error tests.
            Assert.Equal(1, dao.insert_DAO(new DAY_HOC_GHI_CHEP_DTO { Stt = 2, Tuade = "Ghi nước", Noidung = "Nf3", Duongdan = "nuoc.png", Loaighichep = "GHI_CHEP_NUOC_DI" }));

            DataTable bang = dao.getAllDAYHOCGHICHEP_DAO();
            Assert.Equal(2, bang.Rows.Count);
            // The list joins the sections in insert order and leaves out Loaighichep, giving four
            // columns per row.
            Assert.Equal(new object[] { 1, "Tên ô", "a1 đến h8", "o.png" }, bang.Rows[0].ItemArray);
            Assert.Equal(new object[] { 2, "Ghi nước", "Nf3", "nuoc.png" }, bang.Rows[1].ItemArray);

            // No Loaighichep is given, yet update succeeds, so the step is found by Stt across
            // sections.
            Assert.Equal(1, dao.update_DAO(new DAY_HOC_GHI_CHEP_DTO { Stt = 2, Tuade = "Ghi nước đi", Noidung = "Nf3 Nc6", Duongdan = "nuoc2.png" }));
            Assert.Equal(new object[] { 2, "Ghi nước đi", "Nf3 Nc6", "nuoc2.png" }, dao.getAllDAYHOCGHICHEP_DAO().Rows[1].ItemArray);

            Assert.Equal(1, dao.delete_DAO(new DAY_HOC_GHI_CHEP_DTO { Stt = 2 }));
            bang = dao.getAllDAYHOCGHICHEP_DAO();
            Assert.Single(bang.Rows);
            Assert.Equal(1, bang.Rows[0]["Stt"]);
        }
    }
}
