/*
 * Shared test helpers put every file in one temporary directory per run and build invoices with
 * fixed code, date, buyer and type. They write list files where each object becomes one Base64
 * line of GB2312 JSON. They also read the first sheet of an xlsx back as rows of cell text for
 * position checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace ExcelCom.Tests
{
    /// <summary>
    /// 测试共用：造发票、写列表文件、读回 xlsx
    /// </summary>
    static class Helper
    {
        /// <summary>
        /// This is created once, on first use of the class. The GUID in "N" form gives each run its
        /// own folder, so runs do not share files.
        /// </summary>
        static readonly string dir = Directory.CreateDirectory(
            Path.Combine(Path.GetTempPath(), "excelcom-tests-" + Guid.NewGuid().ToString("N"))).FullName;

        public static string Temp(string name)
        {
            return Path.Combine(dir, name);
        }

        //列表文件的一行：JSON 按 GB2312 编码后转 Base64
        public static string Line(object o)
        {
            return Convert.ToBase64String(Encoding.GetEncoding("gb2312").GetBytes(JsonConvert.SerializeObject(o)));
        }

        /// <summary>
        /// Items may be invoices or string arrays. Each becomes one line, and an existing file is
        /// replaced.
        /// </summary>
        public static string List(string name, params object[] items)
        {
            string path = Temp(name);
            File.WriteAllLines(path, items.Select(Line));
            return path;
        }

        public static Invoice Fp(string fphm, string je, string se, params GoodsInfo[] goods)
        {
            return new Invoice
            {
                m_sFpdm = "044001900111", m_sFphm = fphm, m_sKprq = "2026-12-01", m_sGfmc = "甲公司", m_sFpzl = "c",
                m_sBmbbbh = "33.0", m_sSpbm = "1010101", m_sBz = "", m_sHjje = je, m_sHjse = se, mGoodsList = goods.ToList()
            };
        }

        /// <summary>
        /// Quantity and price are left unset. The rate defaults to 0.13, which gives the "13%" text
        /// in the tests.
        /// </summary>
        public static GoodsInfo G(string name, string je, string se, string slv = "0.13")
        {
            return new GoodsInfo { m_sName = name, m_sAmount = je, m_sTax = se, m_sSlv = slv, m_sSpbm = "1010101" };
        }

        //读回第一页：rows[行][列]，没有的单元格为 ""
        public static string[][] Read(string xlsx)
        {
            using (FileStream fs = File.OpenRead(xlsx))
            {
                ISheet sheet = new XSSFWorkbook(fs).GetSheetAt(0);
                // LastRowNum is the index of the last row, so rows 0 to LastRowNum are read. A
                // missing row becomes an empty array. LastCellNum is one past the last cell, and
                // Math.Max keeps a row with no cells at zero length. Missing cells read as "".
                return Enumerable.Range(0, sheet.LastRowNum + 1).Select(i => sheet.GetRow(i)).Select(row => row == null
                    ? new string[0]
                    : Enumerable.Range(0, Math.Max(0, (int)row.LastCellNum)).Select(j => (row.GetCell(j) ?? (object)"").ToString()).ToArray()).ToArray();
            }
        }

        //某列的所有文字，按行序
        public static IEnumerable<string> Column(IEnumerable<string[]> rows, int col)
        {
            // Rows too short for the column are skipped rather than read as "", so filters count
            // only rows that reach it.
            return rows.Where(r => r.Length > col).Select(r => r[col]);
        }
    }
}
