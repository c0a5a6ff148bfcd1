/*
 * Reads and writes exercise records held in an XML file whose path is chosen by language from a
 * catalogue file, passing every stored attribute through EncryptAndDecrypt. The constructor
 * resolves fileName once, and both public methods load that file afresh on each call, so they
 * depend on the constructor having found a matching entry. getAllBaiTap_DAO turns each BAI_TAP
 * element into one DataTable row of decrypted strings, flattening nested position and variation
 * elements into text. insert_DAO builds a new element through InsertNewNode and saves the whole
 * document back. The reader relies on the child order InsertNewNode writes: hint first, position
 * second, variations after.
 */
using System;
using System.Runtime.InteropServices;
using DTO;
using EncryptAndDecrypt;
using System.Xml;
using System.Data;

namespace DAO
{
	/// <summary>
	/// The fixed GUID gives the class a stable identity for COM interop.
	/// </summary>
	[Guid("1DBF50F5-0937-429E-B4C0-F83EAF9715F8")]
	public class BAI_TAP_DAO
	{
		#region Field
		/// <summary>
		/// Value of the Ten attribute that marks the DU_LIEU catalogue entry this class looks up.
		/// </summary>
		private string setName = "DANH_SACH_BAI_TAP";
		/// <summary>
		/// Stays empty until the constructor finds a matching entry; both methods load this path.
		/// </summary>
		private string fileName = string.Empty;
		#endregion Field

		#region Constructor
		/// <summary>
		/// Scans every DU_LIEU element in CO_SO_DU_LIEU.xml, found under the app base directory
		/// plus THONG_TIN_TOAN_CUC.pathDatabase. Inside the one whose Ten equals setName, it picks
		/// the child whose NgonNgu equals maNgonNgu and joins its DuongDan onto the same folder. A
		/// node missing Ten or NgonNgu throws NullReferenceException. If several children match,
		/// the last one wins because the loop keeps overwriting fileName.
		/// </summary>
		public BAI_TAP_DAO(string maNgonNgu)
		{
			string appPath = AppDomain.CurrentDomain.BaseDirectory;
			XmlDocument xmlDoc = new XmlDocument();
			string filePath = string.Format("{0}{1}//CO_SO_DU_LIEU.xml", appPath, THONG_TIN_TOAN_CUC.pathDatabase);
			xmlDoc.Load(filePath);
			XmlNodeList nodeList = xmlDoc.GetElementsByTagName("DU_LIEU");
			foreach (XmlNode node in nodeList)
			{
				if (setName == node.Attributes["Ten"].Value)
				{
					// The loop casts each child to XmlElement, so a comment or text node inside
					// the entry throws InvalidCastException.
					foreach (XmlElement e in node.ChildNodes)
					{
						if (e.Attributes["NgonNgu"].Value == maNgonNgu)
						{
							this.fileName = string.Format("{0}{1}//{2}", appPath, 
								THONG_TIN_TOAN_CUC.pathDatabase, e.Attributes["DuongDan"].Value);
						}
					}
				}
			}
		}
		#endregion Constructor

		#region Method
		/// <summary>
		/// Returns a table with one row per BAI_TAP element anywhere in the file, or null when
		/// reading any element throws. Load sits before the try, so a missing or malformed file
		/// throws to the caller instead of returning null.
		/// </summary>
		public DataTable getAllBaiTap_DAO()
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(fileName);
			DataTable tableBaiTap = new DataTable();
			try
			{
				// Every column is a string, even score and level, because values come straight
				// from DecryptString; the column order must match the argument order of Rows.Add
				// below.
				tableBaiTap.Columns.Add("MaSo", typeof(string));
				tableBaiTap.Columns.Add("Ten", typeof(string));
				tableBaiTap.Columns.Add("DiemToiDa", typeof(string));
				tableBaiTap.Columns.Add("ChuoiNuocDi", typeof(string));
				tableBaiTap.Columns.Add("CapDo", typeof(string));
				tableBaiTap.Columns.Add("LoaiBaiTap", typeof(string));
				tableBaiTap.Columns.Add("GoiYBaiTap", typeof(string));
				tableBaiTap.Columns.Add("DuongDanFileAmThanh", typeof(string));
				tableBaiTap.Columns.Add("TheCo", typeof(string));
				tableBaiTap.Columns.Add("DanhSachBien", typeof(string));
				XmlNodeList nodeList = xmlDoc.GetElementsByTagName("BAI_TAP");
				foreach (XmlNode node in nodeList)
				{
					// Children are read by position, matching InsertNewNode: index 0 is GOI_Y_BT
					// and index 1 is THE_CO, whose own children are the QUAN_DEN list and then the
					// QUAN_TRANG list.
					XmlNode nodeGoiY = node.ChildNodes[0];
					XmlNode nodeTheCo = node.ChildNodes[1];
					XmlNode nodeTheCo_QD = nodeTheCo.ChildNodes[0];
					// Example: two pieces in the first list give "Den 1:" followed by decrypted
					// name, row and column joined with no separator, then "Den 2:" and its values.
					// After that come "Trang 1:" entries for the second list.
					string theCo = "";
					for (int i = 0; i < nodeTheCo_QD.ChildNodes.Count; i++)
					{
						theCo += string.Format("Den {0}:", (i + 1));
						theCo += EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(nodeTheCo_QD.ChildNodes[i].Attributes["Ten"].Value)
							+ EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(nodeTheCo_QD.ChildNodes[i].Attributes["Dong"].Value)
							+ EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(nodeTheCo_QD.ChildNodes[i].Attributes["Cot"].Value);
					}
					XmlNode nodeTheCo_QTr = nodeTheCo.ChildNodes[1];
					for (int i = 0; i < nodeTheCo_QTr.ChildNodes.Count; i++)
					{
						theCo += string.Format("Trang {0}:", (i + 1));
						theCo += EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(nodeTheCo_QTr.ChildNodes[i].Attributes["Ten"].Value)
							+ EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(nodeTheCo_QTr.ChildNodes[i].Attributes["Dong"].Value)
							+ EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(nodeTheCo_QTr.ChildNodes[i].Attributes["Cot"].Value);
					}
					string danhSachBien = "";
					// Children from index 2 onward are BIEN elements, so i-1 numbers them from 1:
					// the first BIEN (i = 2) yields "Bien 1:". Each NUOC_DI inside adds "Nuoc Di
					// n:" plus only the column and row of VITRI_NGUON, the first child of its
					// first NUOC_DI_QUAN_CO. The other move details that InsertNewNode writes are
					// not read here.
					for (int i = 2; i < node.ChildNodes.Count; i++)
					{
						danhSachBien += string.Format("Bien {0}:", (i-1));
						for(int j = 0; j < node.ChildNodes[i].ChildNodes.Count; j++)
						{
							danhSachBien += string.Format("Nuoc Di {0}:", (j+1));
							XmlNode nuocDi = node.ChildNodes[i].ChildNodes[j];
							XmlNode nuocDiQuanCoTrang = nuocDi.ChildNodes[0];
							danhSachBien += EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(nuocDiQuanCoTrang.ChildNodes[0].Attributes["Cot"].Value)
							+ EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(nuocDiQuanCoTrang.ChildNodes[0].Attributes["Dong"].Value);
						}
					}
					// The DiemSoToiDa attribute fills the DiemToiDa column; the hint text and
					// audio path come from the GOI_Y_BT child rather than from BAI_TAP itself.
					tableBaiTap.Rows.Add(EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(node.Attributes["MaSo"].Value),
						EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(node.Attributes["Ten"].Value),
						EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(node.Attributes["DiemSoToiDa"].Value),
						EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(node.Attributes["ChuoiNuocDi"].Value),
						EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(node.Attributes["CapDo"].Value),
						EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(node.Attributes["LoaiBaiTap"].Value),
						EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(nodeGoiY.Attributes["NoiDung"].Value),
						EncryptAndDecrypt.EncryptAndDecrypt.DecryptString(nodeGoiY.Attributes["DuongDanFileAmThanh"].Value),
						theCo,
						danhSachBien);
				}
				return tableBaiTap;
			}
			catch (Exception e)
			{
				// Only the message is logged; the caller gets null and no partial table.
				Console.WriteLine(e.Message);
				return null;
			}
		}

		/// <summary>
		/// Returns 1 once the file is saved and 0 if loading, id generation, building or saving
		/// throws.
		/// </summary>
		public int insert_DAO(BAI_TAP_DTO Object)
		{
			try
			{
				XmlDocument xDoc = new XmlDocument();
				xDoc.Load(fileName);
				// getNewID receives the file path rather than xDoc, so it works from what is on
				// disk. The id is assigned onto Object before the element is built, so the
				// encrypted MaSo attribute carries it.
				Object.MaSo = GLOBAL_METHOD.getNewID(fileName, "MaSo", "BAI_TAP");
				XmlElement eInsert = InsertNewNode(xDoc, Object);
				// xDoc.LastChild is the document's last top-level node, used as the container, and
				// the new element goes after its current last child. If the container has no
				// children, InsertAfter with a null reference node inserts at the beginning.
				XmlNode nAdd = xDoc.LastChild;
				nAdd.InsertAfter(eInsert, nAdd.LastChild);
				// Save rewrites the whole file at fileName.
				xDoc.Save(fileName);
				return 1;
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				return 0;
			}

		}

		/// <summary>
		/// Builds an unattached BAI_TAP element for xmlDocument, running every value through
		/// EncryptString, with ToString first for non-string fields. Children are appended in the
		/// order GOI_Y_BT, THE_CO, then one BIEN per variation, which is the positional order
		/// getAllBaiTap_DAO reads back.
		/// </summary>
		private XmlElement InsertNewNode(XmlDocument xmlDocument, BAI_TAP_DTO Object)
		{
			XmlElement e = xmlDocument.CreateElement("BAI_TAP");
			e.SetAttribute("MaSo", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.MaSo));
			e.SetAttribute("Ten", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.Ten));
			e.SetAttribute("ChuoiNuocDi", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.ChuoiNuocDi));
			e.SetAttribute("DiemSoToiDa", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DiemSoToiDa.ToString()));
			e.SetAttribute("CapDo", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.CapDo.ToString()));
			e.SetAttribute("LoaiBaiTap", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.LoaiBaiTap.ToString()));

			XmlElement eGoiY = xmlDocument.CreateElement("GOI_Y_BT");
			eGoiY.SetAttribute("NoiDung", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.GoiYBaiTap));
			eGoiY.SetAttribute("DuongDanFileAmThanh", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DuongDanFileAmThanh));
			e.AppendChild(eGoiY);

			// THE_CO always gets both QUAN_DEN and QUAN_TRANG, even for empty lists, so index 1 of
			// THE_CO exists when read.
			XmlElement eTheCo = xmlDocument.CreateElement("THE_CO");
			XmlElement eTheCoQD = xmlDocument.CreateElement("QUAN_DEN");
			for (int i = 0; i < Object.TheCo.ViTriQuanDen.Count; i++)
			{
				XmlElement eViTriQuanCo = xmlDocument.CreateElement("VI_TRI_QUAN_CO");
				eViTriQuanCo.SetAttribute("Ten", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.TheCo.ViTriQuanDen[i].TenQuanCo));
				eViTriQuanCo.SetAttribute("Dong", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.TheCo.ViTriQuanDen[i].ViTri.Dong.ToString()));
				eViTriQuanCo.SetAttribute("Cot", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.TheCo.ViTriQuanDen[i].ViTri.Cot.ToString()));

				eTheCoQD.AppendChild(eViTriQuanCo);
			}
			eTheCo.AppendChild(eTheCoQD);

			XmlElement eTheCoQT = xmlDocument.CreateElement("QUAN_TRANG");
			for (int i = 0; i < Object.TheCo.ViTriQuanTrang.Count; i++)
			{
				XmlElement eViTriQuanCo = xmlDocument.CreateElement("VI_TRI_QUAN_CO");
				eViTriQuanCo.SetAttribute("Ten", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.TheCo.ViTriQuanTrang[i].TenQuanCo));
				eViTriQuanCo.SetAttribute("Dong", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.TheCo.ViTriQuanTrang[i].ViTri.Dong.ToString()));
				eViTriQuanCo.SetAttribute("Cot", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.TheCo.ViTriQuanTrang[i].ViTri.Cot.ToString()));

				eTheCoQT.AppendChild(eViTriQuanCo);
			}
			eTheCo.AppendChild(eTheCoQT);

			e.AppendChild(eTheCo);

			XmlElement eBien = xmlDocument.CreateElement("BIEN");
			XmlElement eNuocDi = xmlDocument.CreateElement("NUOC_DI");
			XmlElement eNuocDiQuanCo = xmlDocument.CreateElement("NUOC_DI_QUAN_CO");
			// Each variation gets a fresh BIEN. Each move becomes one NUOC_DI with two
			// NUOC_DI_QUAN_CO children, built first from NuocDiQuanCoTrang and then from
			// NuocDiQuanCoDen, each with eight child elements. For example, a variation of 3 moves
			// gives a BIEN with 3 NUOC_DI and 6 NUOC_DI_QUAN_CO.
			for (int i = 0; i < Object.DanhSachBien.Count; i++)
			{
				eBien = xmlDocument.CreateElement("BIEN");
				for (int j = 0; j < Object.DanhSachBien[i].DanhSachNuocDi.Count; j++)
				{
					eNuocDi = xmlDocument.CreateElement("NUOC_DI");
					eNuocDiQuanCo = xmlDocument.CreateElement("NUOC_DI_QUAN_CO");
					eNuocDiQuanCo.SetAttribute("Ten", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoTrang.Ten));
					// VITRI_NGUON must stay first, because the reader takes ChildNodes[0] of the
					// first NUOC_DI_QUAN_CO as the source square.
					XmlElement e1 = xmlDocument.CreateElement("VITRI_NGUON");
					e1.SetAttribute("Cot", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoTrang.ViTriNguon.Cot.ToString()));
					e1.SetAttribute("Dong", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoTrang.ViTriNguon.Dong.ToString()));
					eNuocDiQuanCo.AppendChild(e1);
					e1 = xmlDocument.CreateElement("BAT_QUAN");
					e1.SetAttribute("GiaTri", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoTrang.BatQuan));
					eNuocDiQuanCo.AppendChild(e1);
					e1 = xmlDocument.CreateElement("VITRI_DICH");
					e1.SetAttribute("Cot", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoTrang.ViTriDich.Cot.ToString()));
					e1.SetAttribute("Dong", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoTrang.ViTriDich.Dong.ToString()));
					eNuocDiQuanCo.AppendChild(e1);
					// PHONG_CAP stores its value in GiaTriPhongCap rather than the GiaTri used by
					// its siblings, so any reader must use that name.
					e1 = xmlDocument.CreateElement("PHONG_CAP");
					e1.SetAttribute("GiaTriPhongCap", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoTrang.PhongCap));
					eNuocDiQuanCo.AppendChild(e1);
					e1 = xmlDocument.CreateElement("KY_HIEU_KHAC");
					e1.SetAttribute("GiaTri", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoTrang.KyHieuKhac));
					eNuocDiQuanCo.AppendChild(e1);
					e1 = xmlDocument.CreateElement("NHAP_THANH");
					e1.SetAttribute("GiaTri", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoTrang.NhapThanh));
					eNuocDiQuanCo.AppendChild(e1);
					e1 = xmlDocument.CreateElement("DANH_GIA_NUOC_DI");
					e1.SetAttribute("GiaTri", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoTrang.DanhGiaNuocDi));
					eNuocDiQuanCo.AppendChild(e1);
					e1 = xmlDocument.CreateElement("DANH_GIA_THE_CO");
					e1.SetAttribute("GiaTri", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoTrang.DanhGiaTheCo));
					eNuocDiQuanCo.AppendChild(e1);
					eNuocDi.AppendChild(eNuocDiQuanCo);
					// Reassigning the variable only starts a new element for the second side; the
					// node already appended to eNuocDi stays in place.
					eNuocDiQuanCo = xmlDocument.CreateElement("NUOC_DI_QUAN_CO");
					eNuocDiQuanCo.SetAttribute("Ten", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoDen.Ten));
					e1 = xmlDocument.CreateElement("VITRI_NGUON");
					e1.SetAttribute("Cot", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoDen.ViTriNguon.Cot.ToString()));
					e1.SetAttribute("Dong", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoDen.ViTriNguon.Dong.ToString()));
					eNuocDiQuanCo.AppendChild(e1);
					e1 = xmlDocument.CreateElement("BAT_QUAN");
					e1.SetAttribute("GiaTri", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoDen.BatQuan));
					eNuocDiQuanCo.AppendChild(e1);
					e1 = xmlDocument.CreateElement("VITRI_DICH");
					e1.SetAttribute("Cot", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoDen.ViTriDich.Cot.ToString()));
					e1.SetAttribute("Dong", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoDen.ViTriDich.Dong.ToString()));
					eNuocDiQuanCo.AppendChild(e1);
					e1 = xmlDocument.CreateElement("PHONG_CAP");
					e1.SetAttribute("GiaTriPhongCap", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoDen.PhongCap));
					eNuocDiQuanCo.AppendChild(e1);
					e1 = xmlDocument.CreateElement("KY_HIEU_KHAC");
					e1.SetAttribute("GiaTri", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoDen.KyHieuKhac));
					eNuocDiQuanCo.AppendChild(e1);
					e1 = xmlDocument.CreateElement("NHAP_THANH");
					e1.SetAttribute("GiaTri", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoDen.NhapThanh));
					eNuocDiQuanCo.AppendChild(e1);
					e1 = xmlDocument.CreateElement("DANH_GIA_NUOC_DI");
					e1.SetAttribute("GiaTri", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoDen.DanhGiaNuocDi));
					eNuocDiQuanCo.AppendChild(e1);
					e1 = xmlDocument.CreateElement("DANH_GIA_THE_CO");
					e1.SetAttribute("GiaTri", EncryptAndDecrypt.EncryptAndDecrypt.EncryptString(Object.DanhSachBien[i].DanhSachNuocDi[j].NuocDiQuanCoDen.DanhGiaTheCo));
					eNuocDiQuanCo.AppendChild(e1);
					eNuocDi.AppendChild(eNuocDiQuanCo);
					eBien.AppendChild(eNuocDi);
				}
				// A variation with zero moves still yields an empty BIEN, which reads back as
				// "Bien n:" with no moves after it.
				e.AppendChild(eBien);
			}

			// The returned element is not yet in the tree; insert_DAO places it.
			return e;
		}
		#endregion Method
	}
}
