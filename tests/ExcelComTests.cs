/*
 * These xUnit tests drive the export methods end to end. Each test writes Base64 list files
 * through Helper, calls an export and reads the first sheet back as a grid of cell text. It then
 * asserts fixed row and column positions, so a change in any layout breaks these indexes. Other
 * tests check the JSON that ReadExcel returns, the buyer defaults on Invoice, and the -1 return
 * plus the log entry when a list file is missing.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using static ExcelCom.Tests.Helper;

namespace ExcelCom.Tests
{
    public class ExcelComTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each Fact, so every test gets its own ExcelCom.
        /// Calls go through the interface type.
        /// </summary>
        readonly ExcelCom_Interface excel = new ExcelCom();

        [Fact]
        public void Add_sums()
        {
            Assert.Equal(5, excel.Add(2, 3));
        }

        [Fact]
        public void JDC_writes_title_header_and_invoice_row()
        {
            // Amount 1000 plus tax 130 should appear as the total 1130.00 in column 14. The number
            // "123" should come out padded to eight digits.
            Invoice fp = Fp("123", "1000", "130");
            // A date with single-digit parts and a time should be written zero-padded, with the
            // time dropped.
            fp.m_sKprq = "2026-1-5 10:30:00";
            string xlsx = Temp("jdc.xlsx");
            Assert.Equal(0, excel.ExportToExcelJDC_(List("jdc.txt", fp), xlsx, "1"));

            string[][] rows = Read(xlsx);
            Assert.Equal("机动车销售统一发票", rows[0][0]);
            Assert.Equal("价税合计", rows[1][14]);
            Assert.Equal(new[] { "044001900111", "00000123", "2026-01-05" }, rows[2].Take(3));
            Assert.Equal("1130.00", rows[2][14]);
        }

        [Fact]
        public void ESC_decodes_remark_from_its_own_base64()
        {
            Invoice fp = Fp("1", "50000", "0");
            // The remark carries its own Base64 over Encoding.Default bytes, apart from the GB2312
            // Base64 of the whole line. The export is expected to decode it into column 29.
            fp.m_sBz = Convert.ToBase64String(Encoding.Default.GetBytes("过户备注"));
            string xlsx = Temp("esc.xlsx");
            Assert.Equal(0, excel.ExportToExcelESC(List("esc.txt", fp), xlsx, "1"));

            string[][] rows = Read(xlsx);
            Assert.Equal("备注", rows[1][29]);
            Assert.Equal("过户备注", rows[2][29]);
        }

        [Fact]
        public void DZFP_writes_goods_rows_subtotal_and_summary()
        {
            // The second invoice has two goods lines, 200 + 100 = 300 and 26 + 13 = 39. That gives
            // the subtotal row at row 9.
            string list = List("dzfp.txt",
                Fp("1", "100", "13", G("笔", "100", "13")),
                Fp("2", "300", "39", G("桌", "200", "26"), G("椅", "100", "13")));
            string xlsx = Temp("dzfp.xlsx");
            Assert.Equal(0, excel.ExportToExcelDZFP(list, xlsx, "2026-12-01", "2026-12-31", "0", "1", "某公司"));

            string[][] rows = Read(xlsx);
            Assert.Equal("某公司发票数据", rows[1][0]);
            Assert.Equal("资料区间：2026-12-01 ~ 2026-12-31", rows[3][0]);
            Assert.Equal("发票类别：增值税电子普通发票", rows[4][0]);
            // A goods row carries the invoice number in column 1, the name in column 9, the amount
            // in column 14 and the tax in column 16.
            Assert.Equal(new[] { "00000001", "笔", "100.00", "13.00" }, new[] { rows[6][1], rows[6][9], rows[6][14], rows[6][16] });
            Assert.Equal(new[] { "00000002", "桌" }, new[] { rows[7][1], rows[7][9] });
            // Only the first goods row of an invoice repeats its number. Later rows of the same
            // invoice leave column 1 blank.
            Assert.Equal(new[] { "", "椅" }, new[] { rows[8][1], rows[8][9] });
            Assert.Equal(new[] { "小计", "300.00", "39.00" }, new[] { rows[9][9], rows[9][14], rows[9][16] });
            // The summary counts 2 invoices, with amount 100 + 300 = 400.00 and tax 13 + 39 =
            // 52.00.
            Assert.Equal("份数：2  金额：400.00元  税额：52.00元", rows.Last()[0]);
        }

        [Fact]
        public void JSFP_writes_roll_invoice_category()
        {
            string xlsx = Temp("jsfp.xlsx");
            Assert.Equal(0, excel.ExportToExcelJSFP(List("jsfp.txt", Fp("1", "100", "13", G("笔", "100", "13"))),
                xlsx, "2026-12-01", "2026-12-31", "0", "1", "某公司"));

            string[][] rows = Read(xlsx);
            Assert.Equal("发票类别：增值税普通发票(卷票)", rows[4][0]);
            Assert.Equal("笔", rows[6][9]);
        }

        [Fact]
        public void Export_scd_writes_three_sections_and_c_reads_sibling_file()
        {
            string list = List("multi.txt", Fp("1", "100", "13", G("笔", "100", "13")));
            // This file is never passed to the export. Section "c" is expected to find it next to
            // multi.txt and read it.
            List("multi2.txt", Fp("2", "200", "26", G("纸", "200", "26")), Fp("3", "10", "1.3", G("墨", "10", "1.3")));
            string xlsx = Temp("multi.xlsx");
            Assert.Equal(0, excel.ExportToExcel_(list, xlsx, "2026-12-01", "2026-12-31", "0", "1", "某公司", "scd"));

            string[][] rows = Read(xlsx);
            // Sections follow the letters of "scd" in order. Section c totals its two invoices as
            // 200 + 10 = 210.00 and 26 + 1.3 = 27.30, and section d reads multi.txt again.
            Assert.Equal(new[]
            {
                "发票类别：专用发票", "份数：1  金额：100.00元  税额：13.00元",
                "发票类别：普通发票", "份数：2  金额：210.00元  税额：27.30元",
                "发票类别：电子专用发票", "份数：1  金额：100.00元  税额：13.00元"
            }, Column(rows, 0).Where(t => t.StartsWith("发票类别") || t.StartsWith("份数")));
            Assert.Equal(new[] { "笔", "纸", "墨", "笔" }, Column(rows, 9).Where(t => t != "" && t != "商品名称"));
        }

        [Fact]
        public void ReadExcel_reads_xlsx_and_xls_with_first_row_as_keys()
        {
            foreach (IWorkbook wb in new IWorkbook[] { new XSSFWorkbook(), new HSSFWorkbook() })
            {
                // xlsx and xls files go through the same reader. Keys are taken from the header
                // row even when column 0 is empty.
                string path = Temp(wb is XSSFWorkbook ? "read.xlsx" : "read.xls");
                ISheet sheet = wb.CreateSheet("s");
                //表头从第二列起，第四列是结果为文字的公式
                IRow head = sheet.CreateRow(0);
                head.CreateCell(1).SetCellValue("名称");
                head.CreateCell(2).SetCellValue("数量");
                head.CreateCell(3).SetCellValue("说明");
                IRow data = sheet.CreateRow(1);
                data.CreateCell(1).SetCellValue("笔");
                data.CreateCell(2).SetCellValue(2.5);
                data.CreateCell(3).SetCellFormula("B2&\"支\"");
                // This stores the formula results in the cells, so the saved file holds the text
                // "笔支" that ReadExcel should return.
                wb.GetCreationHelper().CreateFormulaEvaluator().EvaluateAll();
                using (FileStream fs = File.Create(path)) wb.Write(fs);

                // All values should come back as strings, with the number 2.5 as "2.5".
                Assert.Equal("[{\"名称\":\"笔\",\"数量\":\"2.5\",\"说明\":\"笔支\"}]", excel.ReadExcel(path));
            }
        }

        [Fact]
        public void ExportExcelHz_fills_key_value_pairs_five_to_a_row_and_drops_first_table_value()
        {
            // Six pairs at five per row give a key row and a value row of five, then a key row and
            // a value row holding only k6.
            string head = "{\"k1\":\"v1\",\"k2\":\"v2\",\"k3\":\"v3\",\"k4\":\"v4\",\"k5\":\"v5\",\"k6\":\"v6\"}";
            // The first item of each inner array ("id", "1") is expected to be dropped from the
            // table.
            string table = "[[\"id\",\"项目\",\"金额\"],[\"1\",\"销售\",\"100\"]]";
            string xlsx = Temp("hz.xlsx");
            Assert.Equal(0, excel.ExportExcelHz("汇总", "r1", "r2", "r3", "r4", "r5", "r6", head, table, xlsx));

            string[][] rows = Read(xlsx);
            Assert.Equal("汇总", rows[1][0]);
            Assert.Equal("r6", rows[7][0]);
            Assert.Equal(new[] { "k1", "k2", "k3", "k4", "k5" }, rows[10]);
            Assert.Equal(new[] { "v1", "v2", "v3", "v4", "v5" }, rows[11]);
            Assert.Equal(new[] { "k6" }, rows[12]);
            Assert.Equal(new[] { "v6" }, rows[13]);
            Assert.Equal(new[] { "项目", "金额" }, rows[17]);
            Assert.Equal(new[] { "销售", "100" }, rows[18]);
        }

        [Fact]
        public void ExportExcelMx_writes_base64_rows_then_footer()
        {
            // Each line is a Base64 JSON array. Its first item is dropped in the same way as in
            // ExportExcelHz.
            string data = List("mx.txt", new[] { "id", "项目", "金额" }, new[] { "1", "销售", "100" });
            string xlsx = Temp("mx.xlsx");
            Assert.Equal(0, excel.ExportExcelMx("明细", "r1", "r2", "r3", "r4", "r5", "r6", data, xlsx));

            string[][] rows = Read(xlsx);
            Assert.Equal(new[] { "项目", "金额" }, rows[11]);
            Assert.Equal(new[] { "销售", "100" }, rows[12]);
            Assert.StartsWith("填表人：", rows[13][0]);
            // LastRowNum of 13 means that the footer row is the last row written.
            Assert.Equal(13, rows.Length - 1);
        }

        [Fact]
        public void SPBMVersion_0_drops_code_columns_and_1_writes_them()
        {
            string list = List("spbm.txt", Fp("1", "100", "13", G("笔", "100", "13")));
            string off = Temp("spbm0.xlsx"), on = Temp("spbm1.xlsx");

            excel.ExportToExcelJDC_(list, off, "0");
            excel.ExportToExcelJDC_(list, on, "1");
            string[][] without = Read(off), with = Read(on);
            // With "0", JDC rows stop at 24 columns. With "1", two more columns hold the version
            // "33.0" and the code "1010101".
            Assert.Equal(24, without[1].Length);
            Assert.Equal(24, without[2].Length);
            Assert.Equal(new[] { "33.0", "1010101" }, with[2].Skip(24));

            excel.ExportToExcelESC(list, off, "0");
            excel.ExportToExcelESC(list, on, "1");
            without = Read(off);
            with = Read(on);
            // ESC with "1" adds only one column, the goods code, at index 30.
            Assert.Equal(30, without[1].Length);
            Assert.Equal(30, without[2].Length);
            Assert.Equal("1010101", with[2][30]);

            excel.ExportToExcelDZFP(list, off, "", "", "0", "0", "");
            excel.ExportToExcelDZFP(list, on, "", "", "0", "1", "");
            without = Read(off);
            with = Read(on);
            // In the DZFP header, the code columns leave no gap when they are off. When they are
            // on, the version sits in column 7 and the code in column 17.
            Assert.Equal(new[] { "开票日期", "单据号", "商品名称" }, without[5].Skip(6).Take(3));
            Assert.Equal(16, without[6].Length);
            Assert.Equal(new[] { "33.0", "1010101" }, new[] { with[6][7], with[6][17] });
        }

        [Fact]
        public void Tax_rate_text_differs_between_DZFP_and_sections()
        {
            // The rates -1, 0.015, 0.005 and 0.13 cover the cases of no rate, a fractional
            // percent, a half percent and a whole percent.
            string list = List("slv.txt", Fp("1", "0", "0",
                G("a", "0", "0", "-1"), G("b", "0", "0", "0.015"), G("c", "0", "0", "0.005"), G("d", "0", "0", "0.13")));
            string dzfp = Temp("slv1.xlsx"), sections = Temp("slv2.xlsx");
            excel.ExportToExcelDZFP(list, dzfp, "", "", "0", "1", "");
            excel.ExportToExcel_(list, sections, "", "", "0", "1", "", "s");

            // Rows 6 to 9 are the four goods rows, and column 15 holds the rate text.
            string[] one = Read(dzfp).Skip(6).Take(4).Select(r => r[15]).ToArray();
            string[] two = Read(sections).Skip(6).Take(4).Select(r => r[15]).ToArray();
            Assert.Equal(new[] { "", "1.5%" }, one.Take(2));
            Assert.Equal(new[] { "", "1.5%", "0.5%" }, two.Take(3));
            // DZFP is not expected to write 0.5% the way the sectioned export does.
            Assert.NotEqual("0.5%", one[2]);
            Assert.Matches("^13 ?%$", one[3]);
            Assert.Matches("^13 ?%$", two[3]);
        }

        [Fact]
        public void Qdbz_1_takes_QDList_without_summary_lines()
        {
            Invoice fp = Fp("1", "300", "39", G("详见销货清单", "300", "39"));
            // "原价合计" and "折扣额合计" are summary lines. They should not appear when goods come from
            // mQDList.
            fp.mQDList = new[] { G("桌", "200", "26"), G("原价合计", "330", "42.9"), G("椅", "100", "13"), G("折扣额合计", "-30", "-3.9") }.ToList();
            //后两张没有清单：不写商品行，也不被下一张覆盖
            string list = List("qd.txt", fp, Fp("3", "10", "1.3", G("墨", "10", "1.3")), Fp("2", "300", "39", G("桌", "200", "26"), G("椅", "100", "13")));
            string xlsx = Temp("qd.xlsx"), roll = Temp("qd_js.xlsx"), sections = Temp("qd_s.xlsx");

            excel.ExportToExcelDZFP(list, xlsx, "", "", "1", "1", "");
            excel.ExportToExcelJSFP(list, roll, "", "", "1", "1", "");
            excel.ExportToExcel_(list, sections, "", "", "1", "1", "", "s");
            foreach (string[][] rows in new[] { xlsx, roll, sections }.Select(Read))
            {
                Assert.Equal(new[] { "桌", "椅", "小计" }, Column(rows.Skip(6), 9).Where(t => t != ""));
                // The subtotal row of the first invoice shows 300.00 and 39.00, at row 8.
                Assert.Equal(new[] { "300.00", "39.00" }, new[] { rows[8][14], rows[8][16] });
                // Invoices 3 and 2 have no mQDList. Each keeps only its header row, in file order.
                Assert.Equal(new[] { "044001900111", "00000003" }, rows[9].Take(2));
                Assert.Equal(new[] { "044001900111", "00000002" }, rows[10].Take(2));
            }

            excel.ExportToExcelDZFP(list, xlsx, "", "", "0", "1", "");
            // With "0", mGoodsList is used, so the placeholder line and the goods of invoices 3
            // and 2 appear. Only the two-line invoice gets a subtotal.
            Assert.Equal(new[] { "详见销货清单", "墨", "桌", "椅", "小计" }, Column(Read(xlsx).Skip(6), 9).Where(t => t != ""));
        }

        [Fact]
        public void Blank_lines_in_list_file_are_skipped()
        {
            string list = Temp("blank.txt"), xlsx = Temp("blank.xlsx");
            // Leading, middle and trailing blank lines must not count as invoices. That leaves 2
            // invoices, with 100 + 200 = 300.00 and 13 + 26 = 39.00.
            File.WriteAllLines(list, new[] { "", Line(Fp("1", "100", "13")), "", Line(Fp("2", "200", "26")), "" });
            Assert.Equal(0, excel.ExportToExcelDZFP(list, xlsx, "", "", "0", "1", ""));

            string[][] rows = Read(xlsx);
            Assert.Equal(new[] { "00000001", "00000002" }, new[] { rows[6][1], rows[7][1] });
            Assert.Equal("份数：2  金额：300.00元  税额：39.00元", rows.Last()[0]);
        }

        [Fact]
        public void Buyer_tax_number_and_name_defaults()
        {
            // With an empty tax number, types "c" and "s" give fifteen zeros and type "p" gives
            // null.
            Assert.Equal("000000000000000", new Invoice { m_sFpzl = "c" }.GFSH);
            Assert.Equal("000000000000000", new Invoice { m_sFpzl = "s" }.GFSH);
            Assert.Null(new Invoice { m_sFpzl = "p" }.GFSH);
            // A set tax number is expected to become "" for type "c" with this m_sYysbz, but to be
            // kept as is with "00000000".
            Assert.Equal("", new Invoice { m_sFpzl = "c", m_sGfsh = "91440300X", m_sYysbz = "00001000" }.GFSH);
            Assert.Equal("91440300X", new Invoice { m_sGfsh = "91440300X", m_sYysbz = "00000000" }.GFSH);
            // An empty buyer name becomes a single space.
            Assert.Equal(" ", new Invoice().GFMC);
            Assert.Equal("甲", new Invoice { m_sGfmc = "甲" }.GFMC);
        }

        [Fact]
        public void ReadExcel_other_extension_is_null_and_empty_rows_are_left_out()
        {
            string csv = Temp("read.csv");
            File.WriteAllText(csv, "a,b");
            Assert.Null(excel.ReadExcel(csv));
            //返回 null 后文件已关闭，可独占打开
            using (new FileStream(csv, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }

            XSSFWorkbook wb = new XSSFWorkbook();
            ISheet sheet = wb.CreateSheet("s");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("名称");
            // A row whose only cell is empty should be left out of the JSON.
            sheet.CreateRow(1).CreateCell(0).SetCellValue("");
            sheet.CreateRow(2).CreateCell(0).SetCellValue("纸");
            string path = Temp("empty.xlsx");
            using (FileStream fs = File.Create(path)) wb.Write(fs);
            Assert.Equal("[{\"名称\":\"纸\"}]", excel.ReadExcel(path));
        }

        [Fact]
        public void Missing_list_file_returns_minus_one_and_logs_error()
        {
            string missing = Temp("missing.txt");
            string log = Path.GetFullPath("_error.txt");
            // Only the bytes added after this length are checked, because earlier runs may already
            // have written to the log.
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;

            Assert.Equal(-1, excel.ExportToExcelDZFP(missing, Temp("missing.xlsx"), "", "", "0", "1", ""));
            Assert.Contains(missing, Encoding.UTF8.GetString(File.ReadAllBytes(log).Skip((int)before).ToArray()));
        }
    }
}
