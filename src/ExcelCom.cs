/*
 * Builds .xlsx spreadsheets from invoice lists and report tables with NPOI's streaming SXSSF
 * workbook, and reads the first sheet of an .xls or .xlsx file back as JSON, for callers that
 * reach the class through COM. Each invoice export reads a text file one line at a time. It turns
 * each non-empty line from base64 into gb2312 text, deserializes that JSON into an Invoice with
 * Newtonsoft.Json, and writes styled rows; the detailed exports also write item rows, subtotals
 * and a count-and-total line. ExportToExcel_ stacks up to three sections on one sheet by calling
 * SetCellContent_, which returns the next free row index for the following section. Every export
 * ends by calling AutoWidth and writing the workbook to the target path, then returns 0, or it
 * logs the exception message through WriteErr and returns -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using NPOI.XSSF.UserModel;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.Util;
using System.Data;
using NPOI.XSSF.Streaming;
using Newtonsoft.Json;

namespace ExcelCom
{
    /// <summary>
    /// ClassInterfaceType.None gives the class no automatic class interface, so COM clients reach
    /// these methods only through ExcelCom_Interface, and ComSourceInterfaces names ExcelCom_Events
    /// as the event interface. The Guid is the class identifier recorded at COM registration.
    /// Clients that create the object by that identifier stop finding it if it changes. The class
    /// has no fields, so calls share no state other than the log file that WriteErr appends to.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None),
        Guid("140B03C7-3F3E-4557-8687-0A8EC3A72033"),
        ComSourceInterfaces(typeof(ExcelCom_Events))]
    public class ExcelCom : ExcelCom_Interface
    {
        /// <summary>
        /// Returns the plain sum. Under C#'s default unchecked arithmetic an overflow wraps instead
        /// of throwing, so int.MaxValue + 1 gives int.MinValue, unless the project enables checked
        /// arithmetic.
        /// </summary>
        public int Add(int a, int b)
        {
            return a + b;
        }

        /// <summary>
        /// Exports a flat list with one row per invoice. Row 0 holds the fixed title merged across
        /// every header column, row 1 holds the grey header, and from row 2 the invoices follow in
        /// file order; there is no subtotal or total line. strlistFpsFileName names the input list,
        /// strFile the .xlsx to create, and isSPBMVersion decides whether the last two columns
        /// appear. The method returns 0 once the file is written and -1 after any exception. A bad
        /// input line aborts the export before the output file is opened.
        /// </summary>
        public int ExportToExcelJDC_(string strlistFpsFileName,
                                         string strFile, string isSPBMVersion)
        {

            System.IO.FileStream fs = null;
            try
            {

                // SXSSF keeps only a window of the most recent rows in memory and flushes older
                // rows to a temporary file. For that reason rows are built strictly from top to
                // bottom, and this method never goes back to a row it has passed.
                SXSSFWorkbook workbook = new SXSSFWorkbook();
                // CreateSheet is declared to return the general ISheet. The cast to SXSSFSheet
                // gives access to the streaming-only TrackAllColumnsForAutoSizing call that
                // follows, which AutoWidth relies on at the end.
                SXSSFSheet sheet = (SXSSFSheet)workbook.CreateSheet("sheet1");
                sheet.TrackAllColumnsForAutoSizing();   //写行之前开始跟踪列宽

                ///创建样式
                XSSFCellStyle cellStyle = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyle.FillPattern = NPOI.SS.UserModel.FillPattern.Squares;

                // These casts to XSSF types succeed because the streaming workbook creates
                // ordinary XSSF styles and fonts underneath. Styles and fonts belong to the
                // workbook's shared style table, so each one is created once here and every cell
                // that needs it points at the same object.
                XSSFFont cellFont = (XSSFFont)workbook.CreateFont();
                cellFont.FontName = "宋体";
                // The 16 point bold font is used only by the two title styles below. The 9 point
                // font serves the header and data cells, and the 12 point font serves
                // cellStyleOther.
                cellFont.FontHeightInPoints = 16;
                cellFont.IsBold = true;


                XSSFFont cellFont2 = (XSSFFont)workbook.CreateFont();
                cellFont2.FontName = "宋体";
                cellFont2.FontHeightInPoints = 9;

                XSSFFont cellFont3 = (XSSFFont)workbook.CreateFont();
                cellFont3.FontName = "宋体";
                cellFont3.FontHeightInPoints = 12;


                // Style for the merged title in row 0. IsLocked has an effect only on a protected
                // sheet, and nothing in this method protects the sheet.
                XSSFCellStyle cellStyleTitle1 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle1.SetFont(cellFont);
                cellStyleTitle1.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                cellStyleTitle1.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle1.IsLocked = true;


                XSSFCellStyle cellStyleTitle2 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle2.SetFont(cellFont);
                cellStyleTitle2.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
                cellStyleTitle2.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle2.IsLocked = true;

                XSSFCellStyle cellStyleTitle = (XSSFCellStyle)workbook.CreateCellStyle();
                // The 25% grey fill (indexed colour 22) marks the header row. It only shows because
                // FillPattern below is SolidForeground.
                cellStyleTitle.FillForegroundColor = IndexedColors.Grey25Percent.Index;
                cellStyleTitle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                cellStyleTitle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
                cellStyleTitle.SetFont(cellFont2);

                // Data cell style: only vertical centering and the 9 point font. Horizontal
                // alignment stays at Excel's general rule, and every value in this method is
                // written as text, so the data cells show left-aligned.
                XSSFCellStyle cellStyleContent = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleContent.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleContent.SetFont(cellFont2);

                XSSFCellStyle cellStyleOther = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleOther.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleOther.SetFont(cellFont3);


                ///设置列头
                String title = "机动车销售统一发票";
                // The length of this header list sets the sheet's width: it decides how far the
                // title merge reaches and how many columns AutoWidth sizes. The data cells below
                // are written by position with colNo++, so their order must match this list entry
                // for entry; the full list has 26 entries.
                String[] colNames = { "发票代码", "发票号码", "开票日期", "购方单位名称", "身份证号码", "购方单位识别号", "车辆类型", "厂牌型号",
                                     "产地","合格证书","进口证明书号","商检单号","发动机号码","车辆识别代号",
                                   "价税合计","电话","账号","地址","开户银行"   ,"增值税税率"     ,"增值税税额" ,
                                     "不含税价" ,"吨位","限乘人数","商品版本号" ,"税收编码"
                }; 

                //商品版本为0 时 消除"商品版本号" ,"税收编码"两列
                if (isSPBMVersion == "0")
                {
                    // With "0" the header drops to 24 entries. Any other value keeps all 26, while
                    // the two matching data cells further down are written only when the value is
                    // exactly "1".
                    colNames = new[] { "发票代码", "发票号码", "开票日期", "购方单位名称", "身份证号码", "购方单位识别号", "车辆类型", "厂牌型号",
                                     "产地","合格证书","进口证明书号","商检单号","发动机号码","车辆识别代号",
                                   "价税合计","电话","账号","地址","开户银行"   ,"增值税税率"     ,"增值税税额" ,
                                     "不含税价" ,"吨位","限乘人数" 
                        };
                }

                String totalText = "份数：{0}  金额：{1}元  税额：{2}元";
                String subTotalText = "小计";

                // The title cell sits at column 0 because a merged region displays only its
                // top-left cell.
                SXSSFRow row = (SXSSFRow)sheet.CreateRow(0);
                SXSSFCell cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(title));
                // Row height is measured in twentieths of a point, so 500 makes the title row 25
                // points tall.
                row.Height = 500;
                cell.CellStyle = cellStyleTitle1;
                // CellRangeAddress takes first row, last row, first column and last column, all
                // inclusive. With 26 headers the title spans columns 0 to 25; with 24 headers it
                // spans 0 to 23.
                CellRangeAddress cra = new CellRangeAddress(0, 0, 0, colNames.Length - 1);
                sheet.AddMergedRegion(cra);

                // curRowNo holds the index of the next row to write. The header takes row 1, so
                // invoices start at row 2.
                int curRowNo = 1;
                decimal totalAmount = 0;
                decimal totalTax = 0;

                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                SXSSFCell cellTemp = null;
                // Writes one grey header cell per entry, at the same column index that the data
                // cell in that position uses later.
                for (int k = 0; k < colNames.Length; k++)
                {
                    cellTemp = (SXSSFCell)row.CreateCell(k);
                    cellTemp.CellStyle = cellStyleTitle;
                    cellTemp.SetCellValue(new XSSFRichTextString(colNames[k]));
                }
                curRowNo++;


                // Each line holds base64 text, which is plain ASCII, so the reader's encoding does
                // not change the result. The invoice's own characters are decoded per line with
                // gb2312 below.
                StreamReader reader = new StreamReader(strlistFpsFileName, System.Text.Encoding.Default);
                String content;
                // The finally block closes the reader on both the normal and the failing path. An
                // exception from any line still travels on to the outer catch, so one unreadable
                // line ends the whole export with -1.
                try
                {
                    while (null != (content = reader.ReadLine()))
                    {
                        // Only a line that is exactly empty is skipped. A line holding only spaces
                        // still goes on to decoding.
                        if (content == "")
                        {
                            continue;
                        }
                        // A line that is not valid base64 makes FromBase64String throw
                        // FormatException, which aborts the export.
                        byte[] bytes = Convert.FromBase64String(content);
                        string strInvoice = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);

                        Invoice fp;
                        // Newtonsoft.Json maps the JSON members onto Invoice by name and ignores
                        // members that Invoice lacks. A line whose JSON is the literal null yields
                        // null here.
                        fp = (Invoice)JsonConvert.DeserializeObject(strInvoice, typeof(Invoice));

                        // The row is created before the null check. A null invoice therefore
                        // leaves an empty row, and because curRowNo advances only inside the
                        // check, the next invoice is written to that same row index.
                        row = (SXSSFRow)sheet.CreateRow(curRowNo);
                        int colNo = 0;
                        if (fp != null)
                        {
                            SXSSFCell cellData = null;
                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sFpdm));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            // PadLeft fills the number to at least eight characters with leading
                            // zeros, so 1234 becomes 00001234 and a ten-digit number stays as it
                            // is. A null m_sFphm throws and aborts the export. This cell uses the
                            // plain string overload of SetCellValue rather than rich text.
                            cellData.SetCellValue(fp.m_sFphm.PadLeft(8, '0'));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            // Convert.ToDateTime parses with the current culture, and the result
                            // is rewritten in yyyy-MM-dd form. A null value converts to
                            // DateTime.MinValue and is printed as that date; text it cannot parse
                            // throws and aborts the export.
                            cellData.SetCellValue(new XSSFRichTextString(Convert.ToDateTime(fp.m_sKprq).ToString("yyyy-MM-dd")));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.GFMC));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sXsbm));

                            String gfsh = "";
                            // A null or empty GFSH becomes an empty cell. The neighbouring fields
                            // are passed to the rich text cell without such a guard.
                            if (string.IsNullOrEmpty(fp.GFSH)) { gfsh = ""; } else { gfsh = fp.GFSH; }
                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(gfsh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sGfdzdh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sXfdz));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sKhyhmc));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sCm));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sTydh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sQyd));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sZhd));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sXhd));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            // This cell is computed rather than copied: m_sHjje plus m_sHjse,
                            // written with two decimals. Convert.ToDecimal turns null into 0 and
                            // throws on non-numeric text, so 100 and 13 give 113.00, and a null
                            // m_sHjse gives 100.00.
                            cellData.SetCellValue(new XSSFRichTextString((Convert.ToDecimal(fp.m_sHjje) + Convert.ToDecimal(fp.m_sHjse)).ToString("0.00")));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sXfdh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_skhyhzh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sXfdzdh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sXfyhzh));


                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            // m_sSlv is multiplied by 100 as a single-precision float and printed
                            // with default formatting, with no percent sign. A stored 0.13
                            // therefore shows as a figure close to 13.
                            cellData.SetCellValue(new XSSFRichTextString((Convert.ToSingle(fp.m_sSlv) * 100).ToString()));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            // The cell order follows the header: rate, then m_sHjse, then m_sHjje.
                            // Each value is parsed as decimal and printed with F2, so 6.5 shows as
                            // 6.50.
                            cellData.SetCellValue(new XSSFRichTextString(Convert.ToDecimal(fp.m_sHjse).ToString("F2")));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(Convert.ToDecimal(fp.m_sHjje).ToString("F2")));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sYyzzh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sMdd));

                            // Only the exact string "1" adds the m_sBmbbbh and m_sSpbm cells,
                            // which sit under the last two header columns.
                            if (isSPBMVersion == "1")
                            {
                                cellData = (SXSSFCell)row.CreateCell(colNo++);
                                cellData.CellStyle = cellStyleContent;
                                cellData.SetCellValue(new XSSFRichTextString(fp.m_sBmbbbh));

                                cellData = (SXSSFCell)row.CreateCell(colNo++);
                                cellData.CellStyle = cellStyleContent;
                                cellData.SetCellValue(new XSSFRichTextString(fp.m_sSpbm));
                            }



                            totalAmount = totalAmount + Convert.ToDecimal(fp.m_sHjje);
                            totalTax = totalTax + Convert.ToDecimal(fp.m_sHjse);
                            // curRowNo advances only for an invoice that was deserialized, which
                            // is why a null line does not use up a row.
                            curRowNo++;
                        }
                    }
                }
                finally
                {
                    reader.Close();
                }

                // Sizing runs after all rows exist, so each width reflects the longest text in its
                // column. Because tracking was on from the start, rows already flushed out of
                // memory count too.
                AutoWidth(colNames.Length, ref sheet);


                // FileMode.Create creates the file or truncates an existing one. The file is
                // opened only after every row has been built, so an input error leaves any earlier
                // file at this path untouched.
                fs = new FileStream(strFile, FileMode.Create);
                workbook.Write(fs); //向打开的这个xls文件中写入数据 
                //关闭excel工作薄对象 
                workbook.Close();
                // Dispose deletes the temporary files that held the flushed rows. Write has to
                // come first, because it reads those files to produce the output.
                workbook.Dispose();
                workbook = null;
                // Closing the stream flushes the written bytes. The method returns 0 only after
                // this step has succeeded.
                fs.Close();

                GC.Collect();
                return 0;

            }
            catch (Exception e)
            {
                // Only the exception message is logged, with no stack trace and no input name; the
                // caller just sees -1.
                this.WriteErr("", e.Message);
                return (-1);
            }
        }

        //写错误日志
        public void WriteErr(string type, string err)
        {
            // The log path is the type argument followed by _error.txt, relative to the process's
            // current directory. Every caller here passes an empty type, so everything goes to
            // _error.txt. The true argument appends to the file and creates it when it is missing;
            // each call opens and closes the file for a single line.
            using (StreamWriter writer = new StreamWriter(type + "_error.txt", true))
            {
                writer.WriteLine(err);
            }
        }


        /// <summary>
        /// 列宽自适应  
        /// </summary>
        public void AutoWidth(int maxColumn, ref SXSSFSheet sheet)
        {
            // SXSSF can only auto-size columns it has tracked. Each export switches tracking on
            // right after creating the sheet, so rows already flushed to disk were measured too.
            for (int i = 0; i < maxColumn; i++)
            {
                // AutoSizeColumn measures the tracked cells of one column. By default it leaves
                // out cells inside merged regions, such as the title rows, so a long title does
                // not stretch column 0.
                sheet.AutoSizeColumn(i);
                // Widths are measured in 1/256 of a character. The result is clamped between 2048,
                // which is eight characters, and 65280, which is 255 characters, the widest column
                // Excel allows. A measured 1000 becomes 2048, and 70000 becomes 65280.
                int width = Math.Max(256 * 8, Math.Min(256 * 255, (int)sheet.GetColumnWidth(i)));
                // Stores the clamped width, replacing the value AutoSizeColumn set one step
                // earlier.
                sheet.SetColumnWidth(i, width);
            }
        }


        /// <summary>
        /// Same flow as ExportToExcelJDC_ but with the second-hand vehicle columns. The title is in
        /// row 0, merged over all header columns; the header is in row 1; and from row 2 there is
        /// one row per deserialized invoice, with no subtotal or total line. m_sBz is itself base64
        /// inside the JSON and is decoded a second time below. Returns 0 on success and -1 after
        /// any exception.
        /// </summary>
        public int ExportToExcelESC(string strlistFpsFileName,
                                     string strFile, string isSPBMVersion)
        {

            System.IO.FileStream fs = null;
            try
            {

                SXSSFWorkbook workbook = new SXSSFWorkbook();
                SXSSFSheet sheet = null;

                sheet = (SXSSFSheet)workbook.CreateSheet("sheet1");
                sheet.TrackAllColumnsForAutoSizing();   //写行之前开始跟踪列宽

                ///创建样式
                XSSFCellStyle cellStyle = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyle.FillPattern = NPOI.SS.UserModel.FillPattern.Squares;

                XSSFFont cellFont = (XSSFFont)workbook.CreateFont();
                cellFont.FontName = "宋体";
                cellFont.FontHeightInPoints = 16;
                cellFont.IsBold = true;


                XSSFFont cellFont2 = (XSSFFont)workbook.CreateFont();
                cellFont2.FontName = "宋体";
                cellFont2.FontHeightInPoints = 9;

                XSSFFont cellFont3 = (XSSFFont)workbook.CreateFont();
                cellFont3.FontName = "宋体";
                cellFont3.FontHeightInPoints = 12;


                XSSFCellStyle cellStyleTitle1 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle1.SetFont(cellFont);
                cellStyleTitle1.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                cellStyleTitle1.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle1.IsLocked = true;


                XSSFCellStyle cellStyleTitle2 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle2.SetFont(cellFont);
                cellStyleTitle2.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
                cellStyleTitle2.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle2.IsLocked = true;

                XSSFCellStyle cellStyleTitle = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle.FillForegroundColor = IndexedColors.Grey25Percent.Index;
                cellStyleTitle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                cellStyleTitle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
                cellStyleTitle.SetFont(cellFont2);

                XSSFCellStyle cellStyleContent = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleContent.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleContent.SetFont(cellFont2);

                XSSFCellStyle cellStyleOther = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleOther.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleOther.SetFont(cellFont3);

                ///设置列头
                String title = "二手车销售统一发票";
                // The full list has 31 entries. Only the last column depends on isSPBMVersion, and
                // the data cells below follow this order position by position.
                String[] colNames = { "发票代码", "发票号码", "开票日期",
	                                     "买方单位/个人名称",
	                                     "买方单位代码/身份证号码",
	                                     "买方单位/个人住址",
	                                     "买方单位/个人电话",
	                                     "卖方单位/个人名称",
	                                     "卖方单位/个人代码",
	                                     "卖方单位/个人地址",
	                                     "卖方单位/个人电话",
	                                     "车牌照号",
	                                     "登记证号",
	                                     "车辆类型",
	                                     "车辆识别代号",
	                                     "厂牌型号",
	                                     "转入地车辆管理所名称",
	                                     "经营、拍卖单位名称",
	                                     "经营、拍卖单位地址",
	                                     "经营、拍卖单位纳税人识别号",
	                                     "经营、拍卖单位开户行、账号",
	                                     "经营、拍卖单位电话",
	                                     "二手车市场名称",
	                                     "二手车市场识别号",
	                                     "二手车市场地址",
	                                     "二手车市场开户行、账号",
	                                     "二手车市场电话",
	                                     "车价合计",
	                                     "开票人",
	                                     "备注",
	                                     "商品编码"
	            };

                //商品版本为0 时 消除"商品编码"列
                if (isSPBMVersion == "0")
                {
                    // With "0" the header has 30 entries, and the title merge shrinks to columns 0
                    // to 29.
                    colNames = new[] { "发票代码", "发票号码", "开票日期",
	                                     "买方单位/个人名称",
	                                     "买方单位代码/身份证号码",
	                                     "买方单位/个人住址",
	                                     "买方单位/个人电话",
	                                     "卖方单位/个人名称",
	                                     "卖方单位/个人代码",
	                                     "卖方单位/个人地址",
	                                     "卖方单位/个人电话",
	                                     "车牌照号",
	                                     "登记证号",
	                                     "车辆类型",
	                                     "车辆识别代号",
	                                     "厂牌型号",
	                                     "转入地车辆管理所名称",
	                                     "经营、拍卖单位名称",
	                                     "经营、拍卖单位地址",
	                                     "经营、拍卖单位纳税人识别号",
	                                     "经营、拍卖单位开户行、账号",
	                                     "经营、拍卖单位电话",
	                                     "二手车市场名称",
	                                     "二手车市场识别号",
	                                     "二手车市场地址",
	                                     "二手车市场开户行、账号",
	                                     "二手车市场电话",
	                                     "车价合计",
	                                     "开票人",
	                                     "备注"
	            };
                }


                String totalText = "份数：{0}  金额：{1}元  税额：{2}元";
                String subTotalText = "小计";

                SXSSFRow row = (SXSSFRow)sheet.CreateRow(0);
                SXSSFCell cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(title));
                row.Height = 500;
                cell.CellStyle = cellStyleTitle1;
                CellRangeAddress cra = new CellRangeAddress(0, 0, 0, colNames.Length - 1);
                sheet.AddMergedRegion(cra);

                // The header occupies row 1, so the first invoice lands in row 2.
                int curRowNo = 1;
                decimal totalAmount = 0;
                decimal totalTax = 0;

                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                SXSSFCell cellTemp = null;
                for (int k = 0; k < colNames.Length; k++)
                {
                    cellTemp = (SXSSFCell)row.CreateCell(k);
                    cellTemp.CellStyle = cellStyleTitle;
                    cellTemp.SetCellValue(new XSSFRichTextString(colNames[k]));
                }
                curRowNo++;


                // Lines are read and turned into rows one at a time, so the input file is never
                // held in memory as a whole.
                StreamReader reader = new StreamReader(strlistFpsFileName, System.Text.Encoding.Default);
                String content;
                try
                {
                    while (null != (content = reader.ReadLine()))
                    {
                        if (content == "")
                        {
                            continue;
                        }
                        byte[] bytes = Convert.FromBase64String(content);
                        string strInvoice = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);

                        Invoice fp;
                        // Each line is deserialized on its own. A JSON member that Invoice lacks
                        // is ignored, and a member the JSON lacks keeps its default value.
                        fp = (Invoice)JsonConvert.DeserializeObject(strInvoice, typeof(Invoice));

                        // An invoice that deserializes to null still gets this row but no cells.
                        // curRowNo stays put, so the next invoice reuses the row index.
                        row = (SXSSFRow)sheet.CreateRow(curRowNo);
                        int colNo = 0;
                        if (fp != null)
                        {
                            SXSSFCell cellData = null;
                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sFpdm));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            // Zero padding to eight characters, as in the motor vehicle export: 56
                            // becomes 00000056.
                            cellData.SetCellValue(fp.m_sFphm.PadLeft(8, '0'));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            // Parsed with the current culture and rewritten in yyyy-MM-dd form.
                            // Unparsable text throws and ends the export with -1.
                            cellData.SetCellValue(new XSSFRichTextString(Convert.ToDateTime(fp.m_sKprq).ToString("yyyy-MM-dd")));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            // From here through m_sEscscdh, each field is copied as text in header
                            // order, and none of them is checked for null before use.
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sGmfdwmc));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sGmfdwdm));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sGmfdwdz));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sGmfdwdh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sMfdwmc));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sMfdwdm));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sMfdwdz));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sMfdwdh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sCpzh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sDjzh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sCllx));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sCjhm));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sCpxh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sZrdclglsmc));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sJydwmc));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sJydwdz));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sJydwsh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sJydwyhzh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sJydwdh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sEscsc));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sEscscsh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sEscscdz));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sEscscyhzh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sEscscdh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            // This column holds m_sHjje alone, parsed as decimal and rounded to
                            // two decimals. Unlike ExportToExcelJDC_, nothing is added to it and
                            // no tax column exists.
                            cellData.SetCellValue(new XSSFRichTextString(Convert.ToDecimal(fp.m_sHjje).ToString("F2")));


                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sKpr));


                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;

                            // m_sBz is decoded in two steps: from base64, then from bytes to text
                            // with Encoding.Default, the process's default encoding, not the
                            // gb2312 used for the outer line. An empty m_sBz gives an empty cell.
                            // A null m_sBz makes FromBase64String throw, and the export returns
                            // -1.
                            cellData.SetCellValue(new XSSFRichTextString(Encoding.Default.GetString(Convert.FromBase64String(fp.m_sBz))));


                            // The m_sSpbm cell is written only when isSPBMVersion is exactly "1".
                            if (isSPBMVersion == "1")
                            {
                                cellData = (SXSSFCell)row.CreateCell(colNo++);
                                cellData.CellStyle = cellStyleContent;
                                cellData.SetCellValue(new XSSFRichTextString(fp.m_sSpbm));
                            }


                            totalAmount = totalAmount + Convert.ToDecimal(fp.m_sHjje);
                            totalTax = totalTax + Convert.ToDecimal(fp.m_sHjse);
                            curRowNo++;
                        }
                    }
                }
                finally
                {
                    reader.Close();
                }
                // Sizes every header column, 31 or 30 depending on isSPBMVersion.
                AutoWidth(colNames.Length, ref sheet);

                fs = new FileStream(strFile, FileMode.Create);
                workbook.Write(fs); //向打开的这个xls文件中写入数据 
                //关闭excel工作薄对象 
                workbook.Close();
                workbook.Dispose();
                workbook = null;
                fs.Close();

                GC.Collect();
                return 0;

            }
            catch (Exception e)
            {
                this.WriteErr("", e.Message);
                return (-1);
            }
        }




        /// <summary>
        /// Exports invoices together with their items. Row 1 holds the strCorporation title, row 3
        /// the date range, row 4 the category caption and row 5 the header. From row 6 each invoice
        /// row is followed by its item rows and, when there are two or more items, a subtotal row;
        /// a count-and-total line closes the sheet. strQdbz chooses between mGoodsList and mQDList,
        /// isSPBMVersion adds two columns, and the dates only fill in the caption text. Returns 0
        /// on success and -1 after any exception.
        /// </summary>
        public int ExportToExcelDZFP(string strlistFpsFileName, string strFile,
                                        string strStartDate, string strEndDate,
                                        string strQdbz, string isSPBMVersion, string strCorporation)
        {

            System.IO.FileStream fs = null;
            try
            {

                SXSSFWorkbook workbook = new SXSSFWorkbook();
                SXSSFSheet sheet = null;

                sheet = (SXSSFSheet)workbook.CreateSheet("sheet1");
                sheet.TrackAllColumnsForAutoSizing();   //写行之前开始跟踪列宽

                ///创建样式
                XSSFCellStyle cellStyle = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyle.FillPattern = NPOI.SS.UserModel.FillPattern.Squares;

                XSSFFont cellFont = (XSSFFont)workbook.CreateFont();
                cellFont.FontName = "宋体";
                cellFont.FontHeightInPoints = 16;
                cellFont.IsBold = true;


                XSSFFont cellFont2 = (XSSFFont)workbook.CreateFont();
                cellFont2.FontName = "宋体";
                cellFont2.FontHeightInPoints = 9;

                XSSFFont cellFont3 = (XSSFFont)workbook.CreateFont();
                cellFont3.FontName = "宋体";
                cellFont3.FontHeightInPoints = 12;


                XSSFCellStyle cellStyleTitle1 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle1.SetFont(cellFont);
                cellStyleTitle1.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                cellStyleTitle1.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle1.IsLocked = true;


                XSSFCellStyle cellStyleTitle2 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle2.SetFont(cellFont);
                cellStyleTitle2.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
                cellStyleTitle2.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle2.IsLocked = true;

                XSSFCellStyle cellStyleTitle = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle.FillForegroundColor = IndexedColors.Grey25Percent.Index;
                cellStyleTitle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                cellStyleTitle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
                cellStyleTitle.SetFont(cellFont2);

                XSSFCellStyle cellStyleContent = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleContent.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleContent.SetFont(cellFont2);

                XSSFCellStyle cellStyleOther = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleOther.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleOther.SetFont(cellFont3);

                ///设置列头

                String title = strCorporation + "发票数据";
                // Both dates are inserted into the caption as given, without parsing them or
                // checking their order.
                String qjInfo = string.Format("资料区间：{0} ~ {1}", strStartDate, strEndDate);

                // Nine invoice columns come first and nine item columns follow. After the invoice
                // cells are written, colNo equals the number of invoice columns, 9 here, which is
                // exactly the index of the first item column.
                String[] colNames = { "发票代码", "发票号码", "购方企业名称", "购方税号",
                                        "银行账号", "地址电话", "开票日期", "商品编码版本号", "单据号",
                                        "商品名称", "规格", "单位", "数量", "单价", "金额",
                                        "税率", "税额", "税收分类编码"};

                //商品版本为0 时 消除"商品编码版本"列
                if (isSPBMVersion == "0")
                {
                    // Without the version columns the split is 8 invoice columns and 8 item
                    // columns, 16 in all.
                    colNames = new[] { "发票代码", "发票号码", "购方企业名称", "购方税号",
                                        "银行账号", "地址电话", "开票日期",  "单据号",
                                        "商品名称", "规格", "单位", "数量", "单价", "金额",
                                        "税率", "税额"};
                }

                String totalText = "份数：{0}  金额：{1}元  税额：{2}元";
                String subTotalText = "小计";

                // Row 0 is left empty. The title goes in row 1 and is merged across every header
                // column, 0 to 17 or 0 to 15.
                SXSSFRow row = (SXSSFRow)sheet.CreateRow(1);
                SXSSFCell cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(title));
                row.Height = 500;
                cell.CellStyle = cellStyleTitle1;
                CellRangeAddress cra = new CellRangeAddress(1, 1, 0, colNames.Length - 1);
                sheet.AddMergedRegion(cra);

                // Row 2 stays empty. Row 3 holds the date range, merged over columns 0 to 3 only,
                // whatever the header width.
                row = (SXSSFRow)sheet.CreateRow(3);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(qjInfo));
                cell.CellStyle = cellStyleOther;
                cra = new CellRangeAddress(3, 3, 0, 3);
                sheet.AddMergedRegion(cra);


                // Row 4 holds the category caption. Like the title it is merged across all header
                // columns, but it is left-aligned, in the same bold 16 point font.
                int curRowNo = 4;

                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString("发票类别：增值税电子普通发票"));
                row.Height = 500;
                cell.CellStyle = cellStyleTitle2;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, colNames.Length - 1);
                sheet.AddMergedRegion(cra);

                // The caption is done; the header goes to row 5.
                curRowNo++;

                //----------------------
                decimal totalAmount = 0;
                decimal totalTax = 0;
                //----------------------

                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                SXSSFCell cellTemp = null;
                for (int k = 0; k < colNames.Length; k++)
                {
                    cellTemp = (SXSSFCell)row.CreateCell(k);
                    cellTemp.CellStyle = cellStyleTitle;
                    cellTemp.SetCellValue(new XSSFRichTextString(colNames[k]));
                }

                // Invoice data begins at row 6.
                curRowNo++;

                // iFpCount counts every non-empty line, including lines that deserialize to null,
                // while totalAmount and totalTax add up only the invoices that loaded. Both feed
                // the final line.
                int iFpCount = 0;


                StreamReader reader = new StreamReader(strlistFpsFileName, System.Text.Encoding.Default);
                String content;
                try
                {
                    while (null != (content = reader.ReadLine()))
                    {
                        if (content == "")
                        {
                            continue;
                        }

                        iFpCount += 1;

                        byte[] bytes = Convert.FromBase64String(content);
                        string strInvoice = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);

                        Invoice fp;
                        fp = (Invoice)JsonConvert.DeserializeObject(strInvoice, typeof(Invoice));

                        // The invoice row is created before the null check. If the invoice has
                        // items, the first one shares this row.
                        row = (SXSSFRow)sheet.CreateRow(curRowNo);
                        int colNo = 0;
                        if (fp != null)
                        {
                            SXSSFCell cellData = null;
                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sFpdm));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            // Padded with zeros to eight characters and written as rich text: 7
                            // becomes 00000007.
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sFphm.PadLeft(8, '0')));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.GFMC));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.GFSH));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sGfyhzh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sGfdzdh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(Convert.ToDateTime(fp.m_sKprq).ToString("yyyy-MM-dd")));

                            if (isSPBMVersion == "1")
                            {
                                cellData = (SXSSFCell)row.CreateCell(colNo++);
                                cellData.CellStyle = cellStyleContent;
                                // ToString on a null m_sBmbbbh throws and aborts the export. The
                                // cell sits before m_sXsdjbh so that the order matches the header.
                                cellData.SetCellValue(new XSSFRichTextString(fp.m_sBmbbbh.ToString()));
                            }

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            // After this cell colNo is 9 with the version column and 8 without. It
                            // stays fixed for the rest of this invoice and marks the first item
                            // column.
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sXsdjbh));

                            // && binds tighter than ||, so the block runs when either list has
                            // entries, whichever list strQdbz then selects.
                            if (fp.mGoodsList != null && fp.mGoodsList.Count > 0 || (fp.mQDList != null && fp.mQDList.Count > 0))
                            {
                                List<GoodsInfo> qddetail = fp.mGoodsList;
                                // strQdbz "1" switches to mQDList; any other value keeps
                                // mGoodsList.
                                if (strQdbz == "1")
                                {
                                    qddetail = fp.mQDList;
                                }
                                decimal totalDetailAmount = 0;
                                decimal totalDetailTax = 0;

                                // These hold, from the last item written, the columns the subtotal
                                // row needs: curColBK for the name, iTotalColNoAmount for the
                                // amount and iTotalColNoTax for the tax. With colNo 9 they become
                                // 9, 14 and 16.
                                int iTotalColNoAmount = 0;
                                int iTotalColNoTax = 0;
                                int curColBK = 0;
                                int iGoodsCount = 0;   //已写出的商品行数

                                // The chosen list can still be null when only the other list has
                                // entries. It then becomes empty, the loop writes nothing,
                                // iGoodsCount stays 0, and no spare row is opened.
                                if (qddetail == null) { qddetail = new List<GoodsInfo>(); }
                                foreach (GoodsInfo g in qddetail)
                                {

                                    // Every item restarts at colNo, so all items of an invoice
                                    // stack in the same columns, one per row.
                                    int colNoTemp = colNo;
                                    // A null entry is passed over without using a row.
                                    if (g != null)
                                    {
                                        // With strQdbz "1", entries carrying either of these two
                                        // names are skipped, so they neither take a row nor add to
                                        // the subtotal.
                                        if (strQdbz == "1" && (g.m_sName == "原价合计" || g.m_sName == "折扣额合计"))
                                        {
                                            continue;
                                        }
                                        // The first item lands on the invoice row itself. Each
                                        // later item lands on the spare row opened after the
                                        // previous item.
                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        curColBK = colNoTemp;
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(g.m_sName));

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(g.m_sSpecMark));

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(g.m_sUnit));

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        // Quantity and unit price are copied as text without
                                        // parsing. Amount and tax below are parsed and rounded.
                                        cellData.SetCellValue(new XSSFRichTextString(g.m_sNum));

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(g.m_sPrice));

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        iTotalColNoAmount = colNoTemp;
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        // Convert.ToDecimal gives 0 for null and throws on
                                        // non-numeric text. F2 prints two decimals, so 100 shows
                                        // as 100.00.
                                        cellData.SetCellValue(new XSSFRichTextString(Convert.ToDecimal(g.m_sAmount).ToString("F2")));

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;

                                        String slv = "";
                                        // "-1" leaves the rate cell empty, and "0.015" is written
                                        // as 1.5% because P0 keeps no decimals and would lose the
                                        // half. Anything else goes through P0 with the current
                                        // culture's percent pattern, so 0.13 becomes 13% under
                                        // common cultures. The tests compare exact strings, so
                                        // 0.0150 takes the P0 path.
                                        if (g.m_sSlv == "-1")
                                        {
                                            slv = "";
                                        }
                                        else if (g.m_sSlv == "0.015")
                                        {
                                            slv = "1.5%";
                                        }
                                        else
                                        {
                                            slv = Convert.ToDecimal(g.m_sSlv).ToString("P0");
                                        }


                                        cellData.SetCellValue(new XSSFRichTextString(slv));

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        iTotalColNoTax = colNoTemp;
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(Convert.ToDecimal(g.m_sTax).ToString("F2")));

                                        // The subtotal sums use the parsed values, not the rounded
                                        // text. Amounts 100.004 and 50.004 display as 100.00 and
                                        // 50.00, yet their sum 150.008 displays as 150.01.
                                        totalDetailAmount = totalDetailAmount + Convert.ToDecimal(g.m_sAmount);
                                        totalDetailTax = totalDetailTax + Convert.ToDecimal(g.m_sTax);


                                        // m_sSpbm is written after the tax only for exactly "1",
                                        // filling the last item column.
                                        if (isSPBMVersion == "1")
                                        {
                                            cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                            colNoTemp++;
                                            cellData.CellStyle = cellStyleContent;
                                            cellData.SetCellValue(new XSSFRichTextString(g.m_sSpbm));
                                        }

                                        // After each item the next row is opened in advance. That
                                        // spare row then takes the next item or the subtotal, or
                                        // it is given back when the invoice has just one item.
                                        iGoodsCount++;
                                        curRowNo++;
                                        row = (SXSSFRow)sheet.CreateRow(curRowNo);

                                        // The spare row gets styled empty cells in columns 0 to
                                        // colNo - 1, which is 0 to 8 when colNo is 9, so the area
                                        // under the invoice's own columns is filled with blank
                                        // cells.
                                        for (int i = 0; i < colNo; i++)
                                        {
                                            cellData = (SXSSFCell)row.CreateCell(i);
                                            cellData.CellStyle = cellStyleContent;
                                            cellData.SetCellValue(new XSSFRichTextString(""));
                                        }

                                    }
                                }

                                // A subtotal is written only when more than one item row was
                                // written, from whichever list strQdbz chose.
                                if (iGoodsCount > 1)
                                {
                                    // The subtotal uses the spare row after the last item. An
                                    // invoice at row 6 with two items fills rows 6 and 7, puts the
                                    // subtotal in row 8, and the next invoice starts at row 9.
                                    cellData = (SXSSFCell)row.CreateCell(curColBK);
                                    cellData.CellStyle = cellStyleContent;
                                    cellData.SetCellValue(new XSSFRichTextString(subTotalText));
                                    // Blank cells fill the four columns between the subtotal
                                    // caption and the amount, columns 10 to 13 when colNo is 9.
                                    for (int i = curColBK + 1; i < iTotalColNoAmount; i++)
                                    {
                                        cellData = (SXSSFCell)row.CreateCell(i);
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(""));
                                    }

                                    cellData = (SXSSFCell)row.CreateCell(iTotalColNoAmount);
                                    cellData.CellStyle = cellStyleContent;
                                    cellData.SetCellValue(new XSSFRichTextString(totalDetailAmount.ToString("F2")));
                                    // Only the rate column lies between amount and tax, so this
                                    // loop writes one blank cell. The m_sSpbm column gets no cell
                                    // on the subtotal row.
                                    for (int i = iTotalColNoAmount + 1; i < iTotalColNoTax; i++)
                                    {
                                        cellData = (SXSSFCell)row.CreateCell(i);
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(""));
                                    }

                                    cellData = (SXSSFCell)row.CreateCell(iTotalColNoTax);
                                    cellData.CellStyle = cellStyleContent;
                                    // Amounts 100.00 and 50.50 with taxes 13.00 and 6.50 give a
                                    // subtotal row reading 150.50 and 19.50.
                                    cellData.SetCellValue(new XSSFRichTextString(totalDetailTax.ToString("F2")));
                                }
                                else if (iGoodsCount == 1)
                                {
                                    // With a single item, the spare row opened after it is given
                                    // back. The next invoice then recreates that same row index
                                    // and writes over it. With no item row there is no spare row.
                                    curRowNo--;

                                }
                            }


                            // The grand totals add each invoice's own m_sHjje and m_sHjse, not the
                            // item sums, so they need not equal the total of the subtotals.
                            totalAmount = totalAmount + Convert.ToDecimal(fp.m_sHjje);
                            totalTax = totalTax + Convert.ToDecimal(fp.m_sHjse);
                            // Moves past the invoice row, or past the subtotal row when there are
                            // several items. A null invoice never reaches this line, so its empty
                            // row gets reused.
                            curRowNo++;
                        }
                    }
                }
                finally
                {
                    reader.Close();
                }

                // Skips one row, leaving a blank line between the last data row and the total
                // line.
                curRowNo++;
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.CellStyle = cellStyleOther;
                // The count, amount and tax fill the three placeholders. Three invoices whose
                // amounts sum to 300.5 and taxes to 39 give 3, 300.50 and 39.00.
                cell.SetCellValue(new XSSFRichTextString(string.Format(totalText, iFpCount, totalAmount.ToString("F2"), totalTax.ToString("F2"))));
                row.Height = 500;
                // The total line is merged over columns 0 to 15, a fixed span of 16 columns
                // whatever the header width.
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 15);
                sheet.AddMergedRegion(cra);
                curRowNo++;
                curRowNo++;

                // Sizes 18 columns, or 16 without the version columns. A wider header would leave
                // its extra columns unsized only if colNames itself changed.
                AutoWidth(colNames.Length, ref sheet);

                fs = new FileStream(strFile, FileMode.Create);
                workbook.Write(fs); //向打开的这个xls文件中写入数据 
                //关闭excel工作薄对象 
                workbook.Close();
                workbook.Dispose();
                workbook = null;
                fs.Close();

                GC.Collect();
                return 0;

            }
            catch (Exception e)
            {
                this.WriteErr("", e.Message);
                return (-1);
            }
        }


        /// <summary>
        /// Same row layout, item handling and totals as ExportToExcelDZFP; only the caption text in
        /// row 4 differs. The two method bodies are separate copies, so a change to row handling in
        /// one has to be repeated in the other to keep their output alike.
        /// </summary>
        public int ExportToExcelJSFP(string strlistFpsFileName, string strFile,
                                      string strStartDate, string strEndDate,
                                      string strQdbz, string isSPBMVersion, string strCorporation)
        {

            System.IO.FileStream fs = null;
            try
            {

                SXSSFWorkbook workbook = new SXSSFWorkbook();
                SXSSFSheet sheet = null;

                sheet = (SXSSFSheet)workbook.CreateSheet("sheet1");
                sheet.TrackAllColumnsForAutoSizing();   //写行之前开始跟踪列宽

                ///创建样式
                XSSFCellStyle cellStyle = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyle.FillPattern = NPOI.SS.UserModel.FillPattern.Squares;

                XSSFFont cellFont = (XSSFFont)workbook.CreateFont();
                cellFont.FontName = "宋体";
                cellFont.FontHeightInPoints = 16;
                cellFont.IsBold = true;

                XSSFFont cellFont2 = (XSSFFont)workbook.CreateFont();
                cellFont2.FontName = "宋体";
                cellFont2.FontHeightInPoints = 9;

                XSSFFont cellFont3 = (XSSFFont)workbook.CreateFont();
                cellFont3.FontName = "宋体";
                cellFont3.FontHeightInPoints = 12;


                XSSFCellStyle cellStyleTitle1 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle1.SetFont(cellFont);
                cellStyleTitle1.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                cellStyleTitle1.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle1.IsLocked = true;


                XSSFCellStyle cellStyleTitle2 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle2.SetFont(cellFont);
                cellStyleTitle2.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
                cellStyleTitle2.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle2.IsLocked = true;

                XSSFCellStyle cellStyleTitle = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle.FillForegroundColor = IndexedColors.Grey25Percent.Index;
                cellStyleTitle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                cellStyleTitle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
                cellStyleTitle.SetFont(cellFont2);

                XSSFCellStyle cellStyleContent = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleContent.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleContent.SetFont(cellFont2);

                XSSFCellStyle cellStyleOther = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleOther.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleOther.SetFont(cellFont3);

                ///设置列头

                String title = strCorporation + "发票数据";
                // strStartDate and strEndDate are copied into the caption unchanged. Nothing else
                // in the method reads them.
                String qjInfo = string.Format("资料区间：{0} ~ {1}", strStartDate, strEndDate);

                String[] colNames = { "发票代码", "发票号码", "购方企业名称", "购方税号",
                                        "银行账号", "地址电话", "开票日期", "商品编码版本号", "单据号",
                                        "商品名称", "规格", "单位", "数量", "单价", "金额",
                                        "税率", "税额", "税收分类编码"};

                //商品版本为0 时 消除"商品编码版本"列
                if (isSPBMVersion == "0")
                {
                    colNames = new[] { "发票代码", "发票号码", "购方企业名称", "购方税号",
                                        "银行账号", "地址电话", "开票日期",  "单据号",
                                        "商品名称", "规格", "单位", "数量", "单价", "金额",
                                        "税率", "税额"};
                }

                String totalText = "份数：{0}  金额：{1}元  税额：{2}元";
                String subTotalText = "小计";

                SXSSFRow row = (SXSSFRow)sheet.CreateRow(1);
                SXSSFCell cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(title));
                row.Height = 500;
                cell.CellStyle = cellStyleTitle1;
                CellRangeAddress cra = new CellRangeAddress(1, 1, 0, colNames.Length - 1);
                sheet.AddMergedRegion(cra);

                // The date range sits in row 3, merged over columns 0 to 3, with row 2 left empty
                // above it.
                row = (SXSSFRow)sheet.CreateRow(3);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(qjInfo));
                cell.CellStyle = cellStyleOther;
                cra = new CellRangeAddress(3, 3, 0, 3);
                sheet.AddMergedRegion(cra);


                int curRowNo = 4;


                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                // This caption is the only content that differs from the electronic invoice
                // export.
                cell.SetCellValue(new XSSFRichTextString("发票类别：增值税普通发票(卷票)"));
                row.Height = 500;
                cell.CellStyle = cellStyleTitle2;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, colNames.Length - 1);
                sheet.AddMergedRegion(cra);

                curRowNo++;

                //----------------------
                decimal totalAmount = 0;
                decimal totalTax = 0;
                //----------------------

                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                SXSSFCell cellTemp = null;
                for (int k = 0; k < colNames.Length; k++)
                {
                    cellTemp = (SXSSFCell)row.CreateCell(k);
                    cellTemp.CellStyle = cellStyleTitle;
                    cellTemp.SetCellValue(new XSSFRichTextString(colNames[k]));
                }

                curRowNo++;

                // Counts each non-empty line as it is read, before decoding, so invoices that come
                // out null still count toward the final line.
                int iFpCount = 0;

                StreamReader reader = new StreamReader(strlistFpsFileName, System.Text.Encoding.Default);
                String content;
                try
                {
                    while (null != (content = reader.ReadLine()))
                    {
                        if (content == "")
                        {
                            continue;
                        }

                        iFpCount += 1;

                        byte[] bytes = Convert.FromBase64String(content);
                        string strInvoice = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);

                        Invoice fp;
                        fp = (Invoice)JsonConvert.DeserializeObject(strInvoice, typeof(Invoice));

                        // The row is created even for a null invoice. curRowNo does not move in
                        // that case, so the next line writes to the same index.
                        row = (SXSSFRow)sheet.CreateRow(curRowNo);
                        int colNo = 0;
                        if (fp != null)
                        {
                            SXSSFCell cellData = null;
                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sFpdm));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            // A short m_sFphm such as 42 becomes 00000042; one that already has
                            // eight or more characters is unchanged.
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sFphm.PadLeft(8, '0')));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.GFMC));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.GFSH));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sGfyhzh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sGfdzdh));

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(Convert.ToDateTime(fp.m_sKprq).ToString("yyyy-MM-dd")));

                            if (isSPBMVersion == "1")
                            {
                                cellData = (SXSSFCell)row.CreateCell(colNo++);
                                cellData.CellStyle = cellStyleContent;
                                cellData.SetCellValue(new XSSFRichTextString(fp.m_sBmbbbh.ToString()));
                            }

                            cellData = (SXSSFCell)row.CreateCell(colNo++);
                            cellData.CellStyle = cellStyleContent;
                            cellData.SetCellValue(new XSSFRichTextString(fp.m_sXsdjbh));

                            // With strQdbz "0" and only mQDList filled, this block still runs, but
                            // mGoodsList is null, so the selected list ends up empty and no item
                            // rows appear.
                            if (fp.mGoodsList != null && fp.mGoodsList.Count > 0 || (fp.mQDList != null && fp.mQDList.Count > 0))
                            {
                                List<GoodsInfo> qddetail = fp.mGoodsList;
                                // Any value other than "1", including empty text, keeps
                                // mGoodsList.
                                if (strQdbz == "1")
                                {
                                    qddetail = fp.mQDList;
                                }
                                decimal totalDetailAmount = 0;
                                decimal totalDetailTax = 0;

                                int iTotalColNoAmount = 0;
                                int iTotalColNoTax = 0;
                                int curColBK = 0;
                                int iGoodsCount = 0;   //已写出的商品行数

                                // The null list is replaced by an empty one so that the foreach
                                // does not throw.
                                if (qddetail == null)
                                {
                                    qddetail = new List<GoodsInfo>();
                                }
                                foreach (GoodsInfo g in qddetail)
                                {

                                    // colNoTemp walks across one item's cells; it is reset to
                                    // colNo for every item.
                                    int colNoTemp = colNo;
                                    if (g != null)
                                    {
                                        // These two names are skipped only in mQDList mode, so
                                        // with strQdbz "0" an entry of the same name in mGoodsList
                                        // is written like any other item.
                                        if (strQdbz == "1" && (g.m_sName == "原价合计" || g.m_sName == "折扣额合计"))
                                        {
                                            continue;
                                        }

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        curColBK = colNoTemp;
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(g.m_sName));

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(g.m_sSpecMark));

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(g.m_sUnit));

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(g.m_sNum));

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(g.m_sPrice));

                                        // Records the amount column for the subtotal row. Without
                                        // version columns colNo is 8, so this is column 13.
                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        iTotalColNoAmount = colNoTemp;
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(Convert.ToDecimal(g.m_sAmount).ToString("F2")));

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;

                                        String slv = "";
                                        // For example "0.03" prints as 3% and "0" as 0% through
                                        // P0, "-1" gives an empty cell, and "0.015" is spelled out
                                        // as 1.5%.
                                        if (g.m_sSlv == "-1")
                                        {
                                            slv = "";
                                        }
                                        else if (g.m_sSlv == "0.015")
                                        {
                                            slv = "1.5%";
                                        }
                                        else
                                        {
                                            slv = Convert.ToDecimal(g.m_sSlv).ToString("P0");
                                        }


                                        cellData.SetCellValue(new XSSFRichTextString(slv));

                                        cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                        iTotalColNoTax = colNoTemp;
                                        colNoTemp++;
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(Convert.ToDecimal(g.m_sTax).ToString("F2")));

                                        // Sums use decimal arithmetic, so many small amounts add
                                        // up without binary rounding drift.
                                        totalDetailAmount = totalDetailAmount + Convert.ToDecimal(g.m_sAmount);
                                        totalDetailTax = totalDetailTax + Convert.ToDecimal(g.m_sTax);


                                        if (isSPBMVersion == "1")
                                        {
                                            cellData = (SXSSFCell)row.CreateCell(colNoTemp);
                                            colNoTemp++;
                                            cellData.CellStyle = cellStyleContent;
                                            cellData.SetCellValue(new XSSFRichTextString(g.m_sSpbm));
                                        }

                                        // Counts the item and opens the next row right away;
                                        // iGoodsCount later decides between a subtotal and giving
                                        // the row back.
                                        iGoodsCount++;
                                        curRowNo++;
                                        row = (SXSSFRow)sheet.CreateRow(curRowNo);

                                        // Fills the invoice columns of the new row with empty
                                        // styled cells, 0 to 7 when colNo is 8.
                                        for (int i = 0; i < colNo; i++)
                                        {
                                            cellData = (SXSSFCell)row.CreateCell(i);
                                            cellData.CellStyle = cellStyleContent;
                                            cellData.SetCellValue(new XSSFRichTextString(""));
                                        }

                                    }
                                }


                                // The subtotal depends on at least two item rows having been
                                // written, whichever list supplied them.
                                if (iGoodsCount > 1)
                                {

                                    // With three items at rows R, R+1 and R+2, the subtotal goes
                                    // in row R+3, the spare row opened after the third item.
                                    cellData = (SXSSFCell)row.CreateCell(curColBK);
                                    cellData.CellStyle = cellStyleContent;
                                    cellData.SetCellValue(new XSSFRichTextString(subTotalText));
                                    for (int i = curColBK + 1; i < iTotalColNoAmount; i++)
                                    {
                                        cellData = (SXSSFCell)row.CreateCell(i);
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(""));
                                    }

                                    cellData = (SXSSFCell)row.CreateCell(iTotalColNoAmount);
                                    cellData.CellStyle = cellStyleContent;
                                    cellData.SetCellValue(new XSSFRichTextString(totalDetailAmount.ToString("F2")));
                                    // Writes the single blank cell under the rate column between
                                    // subtotal amount and subtotal tax.
                                    for (int i = iTotalColNoAmount + 1; i < iTotalColNoTax; i++)
                                    {
                                        cellData = (SXSSFCell)row.CreateCell(i);
                                        cellData.CellStyle = cellStyleContent;
                                        cellData.SetCellValue(new XSSFRichTextString(""));
                                    }

                                    cellData = (SXSSFCell)row.CreateCell(iTotalColNoTax);
                                    cellData.CellStyle = cellStyleContent;
                                    cellData.SetCellValue(new XSSFRichTextString(totalDetailTax.ToString("F2")));


                                }
                                else if (iGoodsCount == 1)
                                {
                                    // Returns the unused row after a single-item invoice, so the
                                    // next invoice overwrites it.
                                    curRowNo--;

                                }
                            }


                            // m_sHjje and m_sHjse are parsed again here; null adds 0 and
                            // non-numeric text throws, ending the export.
                            totalAmount = totalAmount + Convert.ToDecimal(fp.m_sHjje);
                            totalTax = totalTax + Convert.ToDecimal(fp.m_sHjse);
                            curRowNo++;
                        }
                    }
                }
                finally
                {
                    reader.Close();
                }

                // Leaves one blank row before the total line.
                curRowNo++;
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.CellStyle = cellStyleOther;
                cell.SetCellValue(new XSSFRichTextString(string.Format(totalText, iFpCount, totalAmount.ToString("F2"), totalTax.ToString("F2"))));
                row.Height = 500;
                // Merged over columns 0 to 15 whatever the number of headers.
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 15);
                sheet.AddMergedRegion(cra);
                curRowNo++;
                curRowNo++;

                // Sizes the header's 18 or 16 columns.
                AutoWidth(colNames.Length, ref sheet);

                // The output file is created only now, after every input line has been processed.
                fs = new FileStream(strFile, FileMode.Create);
                workbook.Write(fs); //向打开的这个xls文件中写入数据 
                //关闭excel工作薄对象 
                workbook.Close();
                workbook.Dispose();
                workbook = null;
                fs.Close();

                GC.Collect();
                return 0;

            }
            catch (Exception e)
            {
                this.WriteErr("", e.Message);
                return (-1);
            }
        }



        /// <summary>
        /// Puts up to three invoice categories on one sheet. Rows 1 and 3 hold the title and date
        /// range as in the single-type exports. Then, for each letter found in strFlag, a caption
        /// row and a section written by SetCellContent_ follow, with one blank row after each
        /// section. Returns 0 on success and -1 after any exception, including one from a missing
        /// section file.
        /// </summary>
        public int ExportToExcel_(string strlistFpsFileName, string strFile,
                                    string strStartDate, string strEndDate,
                                    string strQdbz, string isSPBMVersion, string strCorporation, string strFlag)
        {

            System.IO.FileStream fs = null;
            try
            {

                SXSSFWorkbook workbook = new SXSSFWorkbook();
                SXSSFSheet sheet = null;

                sheet = (SXSSFSheet)workbook.CreateSheet("sheet1");
                sheet.TrackAllColumnsForAutoSizing();   //写行之前开始跟踪列宽

                ///创建样式
                XSSFCellStyle cellStyle = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyle.FillPattern = NPOI.SS.UserModel.FillPattern.Squares;

                XSSFFont cellFont = (XSSFFont)workbook.CreateFont();
                cellFont.FontName = "宋体";
                cellFont.FontHeightInPoints = 16;
                cellFont.IsBold = true;

                XSSFFont cellFont2 = (XSSFFont)workbook.CreateFont();
                cellFont2.FontName = "宋体";
                cellFont2.FontHeightInPoints = 9;

                XSSFFont cellFont3 = (XSSFFont)workbook.CreateFont();
                cellFont3.FontName = "宋体";
                cellFont3.FontHeightInPoints = 12;


                XSSFCellStyle cellStyleTitle1 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle1.SetFont(cellFont);
                cellStyleTitle1.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                cellStyleTitle1.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle1.IsLocked = true;


                XSSFCellStyle cellStyleTitle2 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle2.SetFont(cellFont);
                cellStyleTitle2.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
                cellStyleTitle2.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle2.IsLocked = true;

                XSSFCellStyle cellStyleTitle = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle.FillForegroundColor = IndexedColors.Grey25Percent.Index;
                cellStyleTitle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                cellStyleTitle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
                cellStyleTitle.SetFont(cellFont2);

                XSSFCellStyle cellStyleContent = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleContent.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleContent.SetFont(cellFont2);

                XSSFCellStyle cellStyleOther = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleOther.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleOther.SetFont(cellFont3);

                ///设置列头

                String title = strCorporation + "发票数据";
                String qjInfo = string.Format("资料区间：{0} ~ {1}", strStartDate, strEndDate);

                String[] colNames = { "发票代码", "发票号码", "购方企业名称", "购方税号",
                                        "银行账号", "地址电话", "开票日期", "商品编码版本号", "单据号",
                                        "商品名称", "规格", "单位", "数量", "单价", "金额",
                                        "税率", "税额", "税收分类编码"};

                //商品版本为0 时 消除"商品编码版本"列
                if (isSPBMVersion == "0")
                {
                    colNames = new[] { "发票代码", "发票号码", "购方企业名称", "购方税号",
                                        "银行账号", "地址电话", "开票日期",  "单据号",
                                        "商品名称", "规格", "单位", "数量", "单价", "金额",
                                        "税率", "税额"};
                }

                String totalText = "份数：{0}  金额：{1}元  税额：{2}元";
                String subTotalText = "小计";

                //新建第二行 excel标题
                SXSSFRow row = (SXSSFRow)sheet.CreateRow(1);
                SXSSFCell cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(title));
                row.Height = 500;
                cell.CellStyle = cellStyleTitle1;
                // The title spans every header column, 0 to 17 or 0 to 15, as in the single-type
                // exports.
                CellRangeAddress cra = new CellRangeAddress(1, 1, 0, colNames.Length - 1);
                sheet.AddMergedRegion(cra);

                //新建第四行 时间区间
                row = (SXSSFRow)sheet.CreateRow(3);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(qjInfo));
                cell.CellStyle = cellStyleOther;
                cra = new CellRangeAddress(3, 3, 0, 3);
                sheet.AddMergedRegion(cra);


                int curRowNo = 4;   //从第5行开始添加excel内容


                // Contains is case-sensitive, so "S" selects nothing. The sections always come out
                // in the order s, c, d, whatever order the letters have in strFlag.
                if (strFlag.Contains("s"))
                {
                    //从第5行起新建发票类别内容：发票类别：专用发票
                    row = (SXSSFRow)sheet.CreateRow(curRowNo);
                    cell = (SXSSFCell)row.CreateCell(0);
                    cell.SetCellValue(new XSSFRichTextString("发票类别：专用发票"));
                    row.Height = 500;
                    cell.CellStyle = cellStyleTitle2;
                    cra = new CellRangeAddress(curRowNo, curRowNo, 0, colNames.Length - 1);
                    sheet.AddMergedRegion(cra);
                    curRowNo++;
                    // SetCellContent_ writes the header, data and total line starting right after
                    // the caption, and returns the row index after its total line.
                    curRowNo = SetCellContent_(sheet, strlistFpsFileName, curRowNo, colNames,
                                      totalText, subTotalText, cellStyleContent,
                                      cellStyleOther, cellStyleTitle, strQdbz, isSPBMVersion);

                    // One more row is skipped, so a blank row separates this section from the next
                    // caption.
                    curRowNo++;
                }

                // The c section starts wherever the previous section ended, or at row 4 when s is
                // absent.
                if (strFlag.Contains("c"))
                {
                    //新建下一行发票类别内容：发票类别：普通发票
                    row = (SXSSFRow)sheet.CreateRow(curRowNo);
                    cell = (SXSSFCell)row.CreateCell(0);
                    cell.SetCellValue(new XSSFRichTextString("发票类别：普通发票"));
                    row.Height = 500;
                    cell.CellStyle = cellStyleTitle2;
                    cra = new CellRangeAddress(curRowNo, curRowNo, 0, colNames.Length - 1);
                    sheet.AddMergedRegion(cra);
                    curRowNo++;
                    // The second list's path is built by replacing .txt with 2.txt, so fps.txt
                    // becomes fps2.txt. Replace changes every occurrence, and a path without .txt
                    // is passed on unchanged and read again as the first list.
                    curRowNo = SetCellContent_(sheet, strlistFpsFileName.Replace(".txt", "2.txt"), curRowNo, colNames,
                                      totalText, subTotalText, cellStyleContent,
                                      cellStyleOther, cellStyleTitle, strQdbz, isSPBMVersion);

                    curRowNo++;
                }

                // The d caption follows the same pattern as the other two, merged across all
                // header columns.
                if (strFlag.Contains("d"))
                {
                    //新建下一行发票类别内容：发票类别：电子专用
                    row = (SXSSFRow)sheet.CreateRow(curRowNo);
                    cell = (SXSSFCell)row.CreateCell(0);
                    cell.SetCellValue(new XSSFRichTextString("发票类别：电子专用发票"));
                    row.Height = 500;
                    cell.CellStyle = cellStyleTitle2;
                    cra = new CellRangeAddress(curRowNo, curRowNo, 0, colNames.Length - 1);
                    sheet.AddMergedRegion(cra);
                    curRowNo++;
                    // This section reads the same file as the s section, so a flag containing both
                    // letters writes that list twice.
                    curRowNo = SetCellContent_(sheet, strlistFpsFileName, curRowNo, colNames,
                                      totalText, subTotalText, cellStyleContent,
                                      cellStyleOther, cellStyleTitle, strQdbz, isSPBMVersion);
                    curRowNo++;


                }

                // Sizes every header column once, after all sections have been written.
                AutoWidth(colNames.Length, ref sheet);

                fs = new FileStream(strFile, FileMode.Create);
                workbook.Write(fs); //向打开的这个xls文件中写入数据 
                //关闭excel工作薄对象 
                workbook.Close();
                workbook.Dispose();
                workbook = null;
                fs.Close();

                GC.Collect();
                return 0;

            }
            catch (Exception e)
            {
                this.WriteErr("", e.Message);
                return (-1);
            }
        }



        /// <summary>
        /// Writes one section: a header row, the invoice and item rows, and a count and total line.
        /// It returns the next free row index. The layout and item rules are the same as the
        /// single-type exports. contentstyle is for data cells, otherstyle for the summary, and
        /// titleStyle for the headers.
        /// </summary>
        public int SetCellContent_(SXSSFSheet sheet,
                                        string strlistFpsFileName, int curRowNo, String[] colNames,
                                        String totalText, String subTotalText, XSSFCellStyle contentstyle,
                                        XSSFCellStyle otherstyle, XSSFCellStyle titleStyle, string strQdbz, string isSPBMVersion
            )
        {

            // The totals start at zero on each call, so every section's total line covers only its
            // own file.
            decimal totalAmount = 0;
            decimal totalTax = 0;


            // Each section repeats the header row at its top.
            SXSSFRow row = (SXSSFRow)sheet.CreateRow(curRowNo);
            SXSSFCell cellTemp = null;
            for (int k = 0; k < colNames.Length; k++)
            {
                cellTemp = (SXSSFCell)row.CreateCell(k);
                cellTemp.CellStyle = titleStyle;
                cellTemp.SetCellValue(new XSSFRichTextString(colNames[k]));
            }
            curRowNo++;



            // The count is per section, like the totals.
            int iFpCount = 0;



            SXSSFCell cell = null;
            // Opening a missing file throws here; the exception leaves this method and reaches the
            // caller's catch, which returns -1.
            StreamReader reader = new StreamReader(strlistFpsFileName, System.Text.Encoding.Default);
            String content;
            try
            {
                while (null != (content = reader.ReadLine()))
                {
                    if (content == "")
                    {
                        continue;
                    }

                    byte[] bytes = Convert.FromBase64String(content);
                    string strInvoice = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);

                    Invoice fp;
                    fp = (Invoice)JsonConvert.DeserializeObject(strInvoice, typeof(Invoice));
                    // The line is counted after deserializing but before the null check, so a null
                    // invoice is counted without adding to the totals.
                    iFpCount = iFpCount + 1;
                    row = (SXSSFRow)sheet.CreateRow(curRowNo);
                    int colNo = 0;
                    if (fp != null)
                    {
                        cell = (SXSSFCell)row.CreateCell(colNo++);
                        cell.CellStyle = contentstyle;
                        cell.SetCellValue(new XSSFRichTextString(fp.m_sFpdm));

                        cell = (SXSSFCell)row.CreateCell(colNo++);
                        cell.CellStyle = contentstyle;
                        cell.SetCellValue(new XSSFRichTextString(fp.m_sFphm.PadLeft(8, '0')));

                        cell = (SXSSFCell)row.CreateCell(colNo++);
                        cell.CellStyle = contentstyle;
                        cell.SetCellValue(new XSSFRichTextString(fp.GFMC));

                        cell = (SXSSFCell)row.CreateCell(colNo++);
                        cell.CellStyle = contentstyle;

                        // A null GFSH is written as an empty cell here, so a missing value does
                        // not reach the rich text constructor.
                        if (null != fp.GFSH)
                        {
                            cell.SetCellValue(new XSSFRichTextString(fp.GFSH));
                        }
                        else
                        {
                            cell.SetCellValue(new XSSFRichTextString(""));
                        }
                        cell = (SXSSFCell)row.CreateCell(colNo++);
                        cell.CellStyle = contentstyle;
                        cell.SetCellValue(new XSSFRichTextString(fp.m_sGfyhzh));

                        cell = (SXSSFCell)row.CreateCell(colNo++);
                        cell.CellStyle = contentstyle;
                        cell.SetCellValue(new XSSFRichTextString(fp.m_sGfdzdh));

                        cell = (SXSSFCell)row.CreateCell(colNo++);
                        cell.CellStyle = contentstyle;
                        cell.SetCellValue(new XSSFRichTextString(Convert.ToDateTime(fp.m_sKprq).ToString("yyyy-MM-dd")));

                        if (isSPBMVersion == "1")
                        {
                            cell = (SXSSFCell)row.CreateCell(colNo++);
                            cell.CellStyle = contentstyle;
                            // A null m_sBmbbbh throws on ToString and ends the whole export.
                            cell.SetCellValue(new XSSFRichTextString(fp.m_sBmbbbh.ToString()));
                        }

                        cell = (SXSSFCell)row.CreateCell(colNo++);
                        cell.CellStyle = contentstyle;
                        cell.SetCellValue(new XSSFRichTextString(fp.m_sXsdjbh));

                        // The block runs if either list has entries; the list actually used is
                        // chosen just below.
                        if (fp.mGoodsList != null && fp.mGoodsList.Count > 0 || (fp.mQDList != null && fp.mQDList.Count > 0))
                        {
                            List<GoodsInfo> qddetail = fp.mGoodsList;
                            if (strQdbz == "1")
                            {
                                qddetail = fp.mQDList;
                            }
                            decimal totalDetailAmount = 0;
                            decimal totalDetailTax = 0;

                            int iTotalColNoAmount = 0;
                            int iTotalColNoTax = 0;
                            int curColBK = 0;
                            int iGoodsCount = 0;   //已写出的商品行数

                            // An empty replacement list lets the loop run zero times, leaving
                            // iGoodsCount at 0.
                            if (qddetail == null) { qddetail = new List<GoodsInfo>(); }
                            foreach (GoodsInfo g in qddetail)
                            {

                                // Each item begins at the same first item column, 9 or 8 depending
                                // on isSPBMVersion.
                                int colNoTemp = colNo;
                                if (g != null)
                                {

                                    if (strQdbz == "1" && (g.m_sName == "原价合计" || g.m_sName == "折扣额合计"))
                                    {
                                        continue;
                                    }
                                    cell = (SXSSFCell)row.CreateCell(colNoTemp);
                                    curColBK = colNoTemp;
                                    colNoTemp++;
                                    cell.CellStyle = contentstyle;
                                    cell.SetCellValue(new XSSFRichTextString(g.m_sName));

                                    cell = (SXSSFCell)row.CreateCell(colNoTemp);
                                    colNoTemp++;
                                    cell.CellStyle = contentstyle;
                                    cell.SetCellValue(new XSSFRichTextString(g.m_sSpecMark));

                                    cell = (SXSSFCell)row.CreateCell(colNoTemp);
                                    colNoTemp++;
                                    cell.CellStyle = contentstyle;
                                    cell.SetCellValue(new XSSFRichTextString(g.m_sUnit));

                                    cell = (SXSSFCell)row.CreateCell(colNoTemp);
                                    colNoTemp++;
                                    cell.CellStyle = contentstyle;
                                    cell.SetCellValue(new XSSFRichTextString(g.m_sNum));

                                    cell = (SXSSFCell)row.CreateCell(colNoTemp);
                                    colNoTemp++;
                                    cell.CellStyle = contentstyle;
                                    cell.SetCellValue(new XSSFRichTextString(g.m_sPrice));

                                    cell = (SXSSFCell)row.CreateCell(colNoTemp);
                                    iTotalColNoAmount = colNoTemp;
                                    colNoTemp++;
                                    cell.CellStyle = contentstyle;
                                    cell.SetCellValue(new XSSFRichTextString(Convert.ToDecimal(g.m_sAmount).ToString("F2")));

                                    cell = (SXSSFCell)row.CreateCell(colNoTemp);
                                    colNoTemp++;
                                    cell.CellStyle = contentstyle;


                                    String slv = "";
                                    // Same rate mapping as the single-type exports, with "0.005"
                                    // added and written as 0.5%, a value that P0 would round to a
                                    // whole percent.
                                    if (g.m_sSlv == "-1")
                                    {
                                        slv = "";
                                    }
                                    else if (g.m_sSlv == "0.015")
                                    {
                                        slv = "1.5%";
                                    }
                                    else if (g.m_sSlv == "0.005")
                                    {
                                        slv = "0.5%";
                                    }
                                    else
                                    {
                                        slv = Convert.ToDecimal(g.m_sSlv).ToString("P0");
                                    }



                                    cell.SetCellValue(new XSSFRichTextString(slv));

                                    cell = (SXSSFCell)row.CreateCell(colNoTemp);
                                    iTotalColNoTax = colNoTemp;
                                    colNoTemp++;
                                    cell.CellStyle = contentstyle;
                                    cell.SetCellValue(new XSSFRichTextString(Convert.ToDecimal(g.m_sTax).ToString("F2")));

                                    totalDetailAmount = totalDetailAmount + Convert.ToDecimal(g.m_sAmount);
                                    totalDetailTax = totalDetailTax + Convert.ToDecimal(g.m_sTax);


                                    if (isSPBMVersion == "1")
                                    {
                                        cell = (SXSSFCell)row.CreateCell(colNoTemp);
                                        colNoTemp++;
                                        cell.CellStyle = contentstyle;
                                        cell.SetCellValue(new XSSFRichTextString(g.m_sSpbm));
                                    }

                                    iGoodsCount++;
                                    curRowNo++;
                                    row = (SXSSFRow)sheet.CreateRow(curRowNo);

                                    // The spare row's invoice columns get blank styled cells so
                                    // the row is uniform under the invoice fields.
                                    for (int i = 0; i < colNo; i++)
                                    {
                                        cell = (SXSSFCell)row.CreateCell(i);
                                        cell.CellStyle = contentstyle;
                                        cell.SetCellValue(new XSSFRichTextString(""));
                                    }
                                }
                            }

                            // The subtotal needs more than one item row written from the list
                            // that strQdbz chose.
                            if (iGoodsCount > 1)
                            {
                                // The subtotal caption goes in the item name column of the spare
                                // row after the last item.
                                cell = (SXSSFCell)row.CreateCell(curColBK);
                                cell.CellStyle = contentstyle;
                                cell.SetCellValue(new XSSFRichTextString(subTotalText));
                                for (int i = curColBK + 1; i < iTotalColNoAmount; i++)
                                {
                                    cell = (SXSSFCell)row.CreateCell(i);
                                    cell.CellStyle = contentstyle;
                                    cell.SetCellValue(new XSSFRichTextString(""));
                                }

                                cell = (SXSSFCell)row.CreateCell(iTotalColNoAmount);
                                cell.CellStyle = contentstyle;
                                cell.SetCellValue(new XSSFRichTextString(totalDetailAmount.ToString("F2")));
                                for (int i = iTotalColNoAmount + 1; i < iTotalColNoTax; i++)
                                {
                                    cell = (SXSSFCell)row.CreateCell(i);
                                    cell.CellStyle = contentstyle;
                                    cell.SetCellValue(new XSSFRichTextString(""));
                                }

                                cell = (SXSSFCell)row.CreateCell(iTotalColNoTax);
                                cell.CellStyle = contentstyle;
                                cell.SetCellValue(new XSSFRichTextString(totalDetailTax.ToString("F2")));


                            }
                            else if (iGoodsCount == 1)
                            {
                                // A single item needs no subtotal, so the spare row is handed back
                                // and the next invoice writes over that index.
                                curRowNo--;
                            }
                        }

                        // The section totals use m_sHjje and m_sHjse from the invoice, not the
                        // item sums.
                        totalAmount = totalAmount + Convert.ToDecimal(fp.m_sHjje);
                        totalTax = totalTax + Convert.ToDecimal(fp.m_sHjse);
                        curRowNo++;
                    }
                }
            }
            finally
            {
                reader.Close();
            }

            // Leaves one blank row between the section's data and its total line.
            curRowNo++;
            row = (SXSSFRow)sheet.CreateRow(curRowNo);
            cell = (SXSSFCell)row.CreateCell(0);

            cell.CellStyle = otherstyle;
            cell.SetCellValue(new XSSFRichTextString(string.Format(totalText, iFpCount, totalAmount.ToString("F2"), totalTax.ToString("F2"))));
            row.Height = 500;
            // The total line is merged over columns 0 to 15 regardless of header width.
            CellRangeAddress cra = new CellRangeAddress(curRowNo, curRowNo, 0, 15);
            sheet.AddMergedRegion(cra);
            curRowNo++;

            // Returns the index right after the total line. If the total sits at row 20 the method
            // returns 21, the caller adds one, and the next caption goes in row 22.
            return curRowNo;
        }


        /// <summary>
        /// Reads the first sheet of an .xls or .xlsx file and returns it as DataTable JSON. Row 0
        /// supplies the column names, later rows the values, and rows without text are dropped.
        /// Returns null when the name carries neither extension, and an empty string after any
        /// exception, which is logged through WriteErr.
        /// </summary>
        public string ReadExcel(string fileName)
        {
            ISheet sheet = null;
            DataTable data = new DataTable();
            int startRow = 0;
            FileStream fs = null;
            bool IsFirstRowColumn = true;
            IWorkbook workbook = null;
            try
            {
                // FileShare.ReadWrite allows opening the file even while another process holds it
                // open for writing.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // .xlsx is tested first because .xls also occurs inside .xlsx. The match is
                // case-sensitive and must not start at index 0, so data.XLSX or a name that is
                // just .xlsx falls through with no workbook.
                if (fileName.IndexOf(".xlsx") > 0)
                    workbook = new XSSFWorkbook(fs);
                else if (fileName.IndexOf(".xls") > 0) // 2003版本  
                    workbook = new HSSFWorkbook(fs);

                if (workbook == null)
                {
                    // This null return still passes through the finally block, which closes the
                    // stream; it is distinct from the empty string returned on errors.
                    return null;
                }

                // Only the first sheet is read; other sheets are ignored.
                sheet = workbook.GetSheetAt(0);

                if (sheet != null)
                {
                    // The header is always taken from row index 0, not from FirstRowNum. A sheet
                    // whose row 0 does not exist gets null here and then throws, which returns an
                    // empty string.
                    IRow firstRow = sheet.GetRow(0);
                    // LastCellNum is one past the last cell. A header in columns A to C gives
                    // FirstCellNum 0 and LastCellNum 3, so the loops cover columns 0 to 2.
                    int cellCount = firstRow.LastCellNum; //一行最后一个cell的编号 即总的列数  
                    int firstCol = firstRow.FirstCellNum; //表头第一个cell的编号，对应第0列

                    if (IsFirstRowColumn)
                    {

                        for (int j = firstRow.FirstCellNum; j < cellCount; ++j)
                        {
                            // Header cells must hold text. A numeric header throws on
                            // StringCellValue, a gap throws on the null cell, and a repeated name
                            // is rejected by DataTable; each of these ends with an empty string.
                            // An empty name gets DataTable's default ColumnN name.
                            DataColumn column = new DataColumn(firstRow.GetCell(j).StringCellValue);
                            data.Columns.Add(column);
                        }
                        // Data starts one row below the sheet's first row.
                        startRow = sheet.FirstRowNum + 1;
                    }
                    else
                    {
                        startRow = sheet.FirstRowNum;
                    }


                    //最后一行的标号  
                    int rowCount = sheet.LastRowNum;
                    // LastRowNum is the index of the last row, so the loop includes it.
                    for (int i = startRow; i <= rowCount; ++i)
                    {
                        IRow row = sheet.GetRow(i);
                        // Rows that were never created come back as null and are skipped.
                        if (row == null) continue; //没有数据的行默认是null　　　　　　　  

                        DataRow dataRow = data.NewRow();
                        // A row is kept only if at least one cell renders as non-empty text, so
                        // rows of blank but styled cells are dropped.
                        bool isEmptyRow = true;
                        // Cells are read under the header's columns; DataTable columns count from
                        // zero, so a cell's index is its distance from the header's first cell.
                        for (int j = firstCol; j < cellCount; ++j)
                        {
                            if (row.GetCell(j) != null) //同理，没有数据的单元格都默认是null  
                            {
                                if (row.GetCell(j).ToString() != "")
                                {
                                    isEmptyRow = false;
                                }
                                switch (row.GetCell(j).CellType)
                                {
                                    case CellType.Numeric:
                                        if (DateUtil.IsCellDateFormatted(row.GetCell(j)))
                                        {
                                            // Date-formatted numbers are written with the current
                                            // culture's short date pattern.
                                            dataRow[j - firstCol] = row.GetCell(j).DateCellValue.Value.ToShortDateString();
                                        }
                                        else
                                        {
                                            // NumericCellValue is a double, and its ToString can
                                            // use exponent notation for very large or very small
                                            // values, which ChangeToDecimal accepts. The value is
                                            // then rounded to four decimals, so 3.14159265 becomes
                                            // 3.1416.
                                            String strnum = row.GetCell(j).NumericCellValue.ToString();
                                            dataRow[j - firstCol] = ChangeToDecimal(strnum);
                                        }
                                        break;
                                    case CellType.Formula:
                                        // A formula is read through its cached result: text as
                                        // text, anything else as a number.
                                        dataRow[j - firstCol] = row.GetCell(j).CachedFormulaResultType == CellType.String
                                            ? row.GetCell(j).StringCellValue : row.GetCell(j).NumericCellValue.ToString();
                                        break;
                                    case CellType.Boolean:
                                        // Boolean cells become the text True or False.
                                        dataRow[j - firstCol] = row.GetCell(j).BooleanCellValue.ToString();
                                        break;
                                    default:
                                        // String and blank cells land here. A blank cell gives an
                                        // empty string, and an error cell throws when its string
                                        // value is read.
                                        dataRow[j - firstCol] = row.GetCell(j).StringCellValue;
                                        break;

                                }

                            }
                        }
                        if (!isEmptyRow)
                        {
                            // Only rows with some text are added, so the JSON never contains a
                            // fully empty row.
                            data.Rows.Add(dataRow);
                        }
                    }
                }

                // Newtonsoft.Json writes a DataTable as an array of objects keyed by column name.
                // A cell that was never set serializes as null.
                return Newtonsoft.Json.JsonConvert.SerializeObject(data);
            }
            catch (Exception e)
            {
                // Any failure, from opening the file to reading a cell, is logged and turned into
                // an empty string.
                WriteErr("", e.Message);
                return "";
            }
            finally
            {
                // The workbook and the file are released on every return, so a long-lived COM
                // host keeps no handle on the file.
                if (workbook != null)
                {
                    // Closing the workbook and the stream on every path releases the file handle
                    // even after an exception.
                    workbook.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// export Excel
        /// strTitle:标题
        /// strRow1 strRow2 strRow3 strRow4 strRow5 strRow6:企业信息
        /// mapHeadJson：纳税人信息key value对（Json格式）
        /// vecDataTableJson：DataTable按行转化的序列化数据结构（Json格式）
        /// strFilePath 输出文件路径
        /// </summary>
        /// <returns></returns>
        public int ExportExcelHz(string strTitle, string strRow1, string strRow2,
                       string strRow3, string strRow4, string strRow5, string strRow6,
                       string mapHeadJson, string vecDataTableJson, string strFilePath)
        {
            System.IO.FileStream fs = null;
            try
            {
                // No input is read before the workbook is built. Both JSON strings are parsed
                // later, between the fixed rows.
                SXSSFWorkbook workbook = new SXSSFWorkbook();
                SXSSFSheet sheet = null;
                sheet = (SXSSFSheet)workbook.CreateSheet("sheet1");
                sheet.TrackAllColumnsForAutoSizing();   //写行之前开始跟踪列宽

                ///创建样式
                XSSFCellStyle cellStyle = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyle.FillPattern = NPOI.SS.UserModel.FillPattern.Squares;

                XSSFFont cellFont = (XSSFFont)workbook.CreateFont();
                cellFont.FontName = "宋体";
                cellFont.FontHeightInPoints = 16;
                cellFont.IsBold = true;


                XSSFFont cellFont2 = (XSSFFont)workbook.CreateFont();
                cellFont2.FontName = "宋体";
                cellFont2.FontHeightInPoints = 10;

                XSSFCellStyle cellStyleTitle1 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle1.SetFont(cellFont);
                cellStyleTitle1.Alignment = HorizontalAlignment.Center;
                cellStyleTitle1.VerticalAlignment = VerticalAlignment.Center;
                cellStyleTitle1.IsLocked = true;
   
                XSSFCellStyle cellStyleTitle = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle.FillForegroundColor = IndexedColors.Grey25Percent.Index;
                cellStyleTitle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                cellStyleTitle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
                cellStyleTitle.SetFont(cellFont2);

                XSSFCellStyle cellStyleTitle2 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle2.Alignment = HorizontalAlignment.Left;
                cellStyleTitle2.VerticalAlignment = VerticalAlignment.Center;
                cellStyleTitle2.SetFont(cellFont2);

                ///设置列头
                short curHeight = 394;
                // Row 0 stays empty and the title goes in row 1. curHeight of 394 twentieths of a
                // point makes each information row 19.7 points tall.
                int curRowNo = 1;
                SXSSFRow row = (SXSSFRow)sheet.CreateRow(curRowNo);
                SXSSFCell cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(strTitle));
                row.Height = 500;
                cell.CellStyle = cellStyleTitle1;
                // Every block row is merged over columns 0 to 4, the same five columns that the
                // key/value grid fills and AutoWidth sizes.
                CellRangeAddress cra = new CellRangeAddress(curRowNo, curRowNo, 0, 4);
                sheet.AddMergedRegion(cra);
                
                curRowNo++;
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                // strRow1 to strRow6 fill rows 2 to 7, left-aligned in the 10 point font.
                cell.SetCellValue(new XSSFRichTextString(strRow1));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle2;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 4);
                sheet.AddMergedRegion(cra);

                curRowNo++;
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(strRow2));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle2;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 4);
                sheet.AddMergedRegion(cra);

                curRowNo++;
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(strRow3));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle2;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 4);
                sheet.AddMergedRegion(cra);


                curRowNo++;
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(strRow4));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle2;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 4);
                sheet.AddMergedRegion(cra);


                curRowNo++;
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(strRow5));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle2;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 4);
                sheet.AddMergedRegion(cra);

                curRowNo++;
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(strRow6));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle2;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 4);
                sheet.AddMergedRegion(cra);

                // Row 8 is a spacer with one unstyled empty cell.
                curRowNo++;
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                row.Height = curHeight;


                // Row 9 holds the first section caption.
                curRowNo++;
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString("★ 发票领用存情况 ★"));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle2;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 4);
                sheet.AddMergedRegion(cra);


                // Values under the grey keys are centered, unlike the left-aligned block rows.
                XSSFCellStyle cellStyleContent = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleContent.Alignment = HorizontalAlignment.Center;
                cellStyleContent.VerticalAlignment = VerticalAlignment.Center;
                cellStyleContent.SetFont(cellFont2);

                ////////////////////////////////////////////////
                Dictionary<string, string> mapHead = (Dictionary<string, string>)JsonConvert.DeserializeObject(mapHeadJson, typeof(Dictionary<string, string>));
                int iIndex = 0;
                SXSSFRow row2 = null;
                foreach (KeyValuePair<string, string> kv in mapHead)
                {
                    // Pairs fill a grid five wide: a keys row with the values row under it. With
                    // seven entries the first five take rows 10 and 11, the last two take rows 12
                    // and 13, and columns 2 to 4 of rows 12 and 13 stay empty.
                    int x = iIndex % 5;
                    if (x == 0)
                    {
                        curRowNo++;

                        row = (SXSSFRow)sheet.CreateRow(curRowNo);
                        row.Height = curHeight;

                        curRowNo++;
                        row2 = (SXSSFRow)sheet.CreateRow(curRowNo);
                        row2.Height = curHeight;
                    }

                    // Keys use the grey header style.
                    cell = (SXSSFCell)row.CreateCell(x);
                    cell.SetCellValue(new XSSFRichTextString(kv.Key));
                    cell.CellStyle = cellStyleTitle;

                    // row2 is created in the same step as row whenever x is 0, so it always exists
                    // by the time a value is written.
                    cell = (SXSSFCell)row2.CreateCell(x);
                    cell.SetCellValue(new XSSFRichTextString(kv.Value));
                    cell.CellStyle = cellStyleContent;

                    iIndex = iIndex + 1;
                }

                curRowNo++;
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                row.Height = curHeight;

                curRowNo++;
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString("★ 销项情况 ★"));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle2;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 4);
                sheet.AddMergedRegion(cra);

                curRowNo++;
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString("金额单位：元"));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle2;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 4);
                sheet.AddMergedRegion(cra);

                bool isFirstDataRow = true;
                // The first table row uses this grey, bordered style, and all later rows use
                // tableStyle, which has the same borders and no fill.
                XSSFCellStyle tableStyleHead = (XSSFCellStyle)workbook.CreateCellStyle();
                tableStyleHead.FillForegroundColor = IndexedColors.Grey25Percent.Index;
                tableStyleHead.VerticalAlignment = VerticalAlignment.Center;
                tableStyleHead.Alignment = HorizontalAlignment.Left;
                tableStyleHead.FillPattern = FillPattern.SolidForeground;
                tableStyleHead.BorderBottom = BorderStyle.Thin;
                tableStyleHead.BorderLeft = BorderStyle.Thin;
                tableStyleHead.BorderTop = BorderStyle.Thin;
                tableStyleHead.BorderRight = BorderStyle.Thin;
                tableStyleHead.SetFont(cellFont2);

                XSSFCellStyle tableStyle = (XSSFCellStyle)workbook.CreateCellStyle();
                tableStyle.Alignment = HorizontalAlignment.Left;
                tableStyle.VerticalAlignment = VerticalAlignment.Center;
                tableStyle.BorderBottom = BorderStyle.Thin;
                tableStyle.BorderLeft = BorderStyle.Thin;
                tableStyle.BorderTop = BorderStyle.Thin;
                tableStyle.BorderRight = BorderStyle.Thin;
                tableStyle.SetFont(cellFont2);

                // Each inner list becomes one sheet row. The literal null, or a null inner list,
                // throws and ends the export with -1.
                List<List<String>> vecDataTable = (List<List<String>>)JsonConvert.DeserializeObject(vecDataTableJson, typeof(List<List<String>>));
                foreach (List<String> tablerow in vecDataTable)
                {
                    int colNo = 0;
                    curRowNo++;
                    row = (SXSSFRow)sheet.CreateRow(curRowNo);
                    row.Height = curHeight;
                    foreach (String str in tablerow)
                    {
                        // The first element of each list is skipped and the rest shift left by
                        // one, so ["3","A","B"] puts A in column 0 and B in column 1.
                        if (colNo > 0)
                        {
                            cell = (SXSSFCell)row.CreateCell(colNo - 1);
                            cell.SetCellValue(new XSSFRichTextString(str));
                            if (isFirstDataRow)
                            {
                                cell.CellStyle = tableStyleHead;
                            }
                            else
                            {
                                cell.CellStyle = tableStyle;
                            }
                            
                        }
                        colNo++;
                    }

                    // The first list uses up the header style even when it has no cells, so the
                    // next list is styled as data.
                    if (isFirstDataRow)
                    {
                        isFirstDataRow = false;
                    }
                }
                // Clears the parsed rows after all of them have been copied into the sheet.
                vecDataTable.Clear();

                // Only columns 0 to 4 are sized; table cells beyond column 4 keep the default
                // width.
                AutoWidth(5, ref sheet);

                // The target file is created only after the whole sheet is built, so a JSON error
                // leaves any earlier file at this path untouched.
                fs = new FileStream(strFilePath, FileMode.Create);
                workbook.Write(fs);
                workbook.Close();
                workbook.Dispose();
                workbook = null;
                fs.Close();

                GC.Collect();
                return 0;

            }
            catch (Exception e)
            {
                this.WriteErr("", e.Message);
                return (-1);
            }
        }

        /// <summary>
        /// export Excel
        /// strTitle:标题
        /// strRow1 strRow2 strRow3 strRow4 strRow5 strRow6:企业信息
        /// vecDataTableFilePath:DataTable数据表按行序列化后 将序列化文本存储到文件内，含文件路径
        /// strFilePath 输出文件路径
        /// </summary>
        /// <returns></returns>
        public int ExportExcelMx(string strTitle, 
            string strRow1,
            string strRow2, 
            string strRow3, 
            string strRow4, 
            string strRow5, 
            string strRow6,
            string vecDataTableFilePath, 
            string strFilePath)
        {
            System.IO.FileStream fs = null;   //文件流
            try
            {
                SXSSFWorkbook workbook = new SXSSFWorkbook();     //工作簿
                SXSSFSheet sheet = null;             //页
                sheet = (SXSSFSheet)workbook.CreateSheet("sheet1");
                sheet.TrackAllColumnsForAutoSizing();   //写行之前开始跟踪列宽

                //xssf单元格样式
                //创建标题样式1
                XSSFCellStyle cellStyleTitle1 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle1.FillPattern = NPOI.SS.UserModel.FillPattern.Squares;

                //创建标题字体样式1
                XSSFFont CellFont1 = (XSSFFont)workbook.CreateFont();
                CellFont1.FontName = "宋体";
                CellFont1.FontHeightInPoints = 16;
                CellFont1.IsBold = true;
                //创建标题字体样式2
                XSSFFont CellFont2 = (XSSFFont)workbook.CreateFont();
                CellFont2.FontName = "宋体";
                CellFont2.FontHeightInPoints = 10;

                //创建标题样式2
                XSSFCellStyle cellStyleTitle2 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle2.SetFont(CellFont1);
                cellStyleTitle2.Alignment = HorizontalAlignment.Center;
                cellStyleTitle2.VerticalAlignment = VerticalAlignment.Center;
                cellStyleTitle2.IsLocked = true;

                //创建标题样式3
                XSSFCellStyle cellStyleTitle3 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle3.FillForegroundColor = IndexedColors.Grey25Percent.Index;
                cellStyleTitle3.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
                cellStyleTitle3.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle3.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
                cellStyleTitle3.BorderBottom = BorderStyle.Thin;
                cellStyleTitle3.BorderLeft = BorderStyle.Thin;
                cellStyleTitle3.BorderTop = BorderStyle.Thin;
                cellStyleTitle3.BorderRight = BorderStyle.Thin;
                cellStyleTitle3.SetFont(CellFont2);

                XSSFCellStyle cellStyleTitle4 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle4.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
                cellStyleTitle4.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle4.BorderBottom = BorderStyle.Thin;
                cellStyleTitle4.BorderLeft = BorderStyle.Thin;
                cellStyleTitle4.BorderTop = BorderStyle.Thin;
                cellStyleTitle4.BorderRight = BorderStyle.Thin;
                cellStyleTitle4.SetFont(CellFont2);

                XSSFCellStyle cellStyleTitle5 = (XSSFCellStyle)workbook.CreateCellStyle();
                cellStyleTitle5.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
                cellStyleTitle5.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                cellStyleTitle5.SetFont(CellFont2);

                ///设置列头
                short curHeight = 394;
                // The title goes in row 1 and row 0 stays empty, as in ExportExcelHz.
                int curRowNo = 1;           //行号标记
                SXSSFRow row = (SXSSFRow)sheet.CreateRow(curRowNo);
                SXSSFCell cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(strTitle));
                row.Height = 500;
                cell.CellStyle = cellStyleTitle2;
                //合并excel单元格 参考：CRA.第一个为首行，第二个为结尾行，第三个为首列，第四个为结尾列
                CellRangeAddress cra = new CellRangeAddress(curRowNo, curRowNo, 0, 7);
                sheet.AddMergedRegion(cra);

                curRowNo++;                                     //换行
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                // strRow1 to strRow6 fill rows 2 to 7, left-aligned without borders.
                cell.SetCellValue(new XSSFRichTextString(strRow1));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle5;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 7);
                sheet.AddMergedRegion(cra);

                curRowNo++;                                     //换行
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(strRow2));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle5;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 7);
                sheet.AddMergedRegion(cra);

                curRowNo++;                                     //换行
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(strRow3));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle5;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 7);
                sheet.AddMergedRegion(cra);

                curRowNo++;                                     //换行
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(strRow4));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle5;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 7);
                sheet.AddMergedRegion(cra);

                curRowNo++;                                     //换行
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(strRow5));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle5;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 7);
                sheet.AddMergedRegion(cra);

                curRowNo++;                                     //换行
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString(strRow6));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle5;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 7);
                sheet.AddMergedRegion(cra);

                // Row 8 is an empty spacer row that has no cells.
                curRowNo++;                                     //换行
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                row.Height = curHeight;

                // Row 9 holds the caption and row 10 the unit line, so table data starts at row
                // 11.
                curRowNo++;   
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString("★ 销项情况 ★"));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle5;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 7);
                sheet.AddMergedRegion(cra);

                curRowNo++;   
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                cell.SetCellValue(new XSSFRichTextString("金额单位：元"));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle5;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 7);
                sheet.AddMergedRegion(cra);

                ////////////////////////////////////////////////
                bool isFirstDataRow = true;

                // Each line of this file holds one table row as base64 of gb2312 JSON. Reading
                // line by line keeps large tables out of memory as a whole.
                StreamReader reader = new StreamReader(vecDataTableFilePath, System.Text.Encoding.Default);
                String content;
                try
                {
                    while (null != (content = reader.ReadLine()))
                    {
                        if (content == "")
                        {
                            continue;
                        }
                        // A line that is not valid base64 throws and ends the export with -1.
                        byte[] bytes = Convert.FromBase64String(content);
                        string strTableRow = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);

                        // The JSON must be an array of strings. The literal null gives null, and
                        // the foreach below then throws.
                        List<String> tablerow = (List<String>)JsonConvert.DeserializeObject(strTableRow, typeof(List<String>));

                        int colNo = 0;
                        curRowNo++;
                        row = (SXSSFRow)sheet.CreateRow(curRowNo);
                        row.Height = curHeight;
                        // As in ExportExcelHz, the first element is dropped and element k goes to
                        // column k - 1, so an eight-column table needs nine elements.
                        foreach (String str in tablerow)
                        {
                            if (colNo > 0)
                            {
                                cell = (SXSSFCell)row.CreateCell(colNo - 1);
                                cell.SetCellValue(new XSSFRichTextString(str));

                                if (isFirstDataRow)             //判断是否为第一个表格数据
                                {
                                    cell.CellStyle = cellStyleTitle3;
                                }
                                else
                                {
                                    cell.CellStyle = cellStyleTitle4;    
                                }
                            }
                            colNo++;
                        }

                        if (isFirstDataRow)                     //判断是否为第一个表格数据
                        {
                            isFirstDataRow = false;
                        }
                        // Empties the row's list once its cells are written.
                        tablerow.Clear();
                    }
                }
                finally
                {
                    reader.Close();
                }
                // The footer follows the last data row directly, without a blank row in between.
                curRowNo++;   
                //添加底端 填表人等等
                row = (SXSSFRow)sheet.CreateRow(curRowNo);
                cell = (SXSSFCell)row.CreateCell(0);
                // The footer is one fixed text merged over columns 0 to 7.
                cell.SetCellValue(new XSSFRichTextString("填表人：        抽样员：        录入员：        复核员：        审核员：        "));
                row.Height = curHeight;
                cell.CellStyle = cellStyleTitle5;
                cra = new CellRangeAddress(curRowNo, curRowNo, 0, 7);
                sheet.AddMergedRegion(cra);

                // Sizes the eight table columns.
                AutoWidth(8, ref sheet);
                fs = new FileStream(strFilePath, FileMode.Create);
                workbook.Write(fs);
                workbook.Close();
                workbook.Dispose();
                workbook = null;
                fs.Close();

                GC.Collect();
                return 0;

            }
            catch (Exception e)
            {
                this.WriteErr("", e.Message);
                // On failure the output stream, if it was opened, is closed before returning -1.
                if (fs != null)
                {
                    fs.Close();
                }
                return (-1);
            }
        }

        //创建子函数
        private decimal ChangeToDecimal(string strData)
        {
            // Receives the text of a double as produced in ReadExcel.
            decimal num = 0.0m;
            // Exponent notation, such as 1E-05 or 1.5E+20 from double.ToString, needs
            // NumberStyles.Float; Convert.ToDecimal uses the number style without exponents and
            // would throw on it. Both paths parse with the current culture.
            if (strData.Contains("E") | strData.Contains("e"))
            {
                // A value beyond decimal's range, roughly 7.9E+28, throws OverflowException, which
                // ReadExcel turns into an empty string.
                num = System.Decimal.Parse(strData, System.Globalization.NumberStyles.Float);
            }
            else
            {
                // Plain numbers such as 1234.5 take this path unchanged.
                num = Convert.ToDecimal(strData);
            }
            // Math.Round to four places uses banker's rounding by default: 3.14159 becomes 3.1416,
            // while 2.00005 becomes 2.0000 because a midpoint goes to the even digit. 1E-05 parses
            // to 0.00001 and rounds to 0.
            return Math.Round(num, 4);
        }
    }
}
