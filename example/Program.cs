/*
 * Builds two sample invoices in memory and writes them to a list file in the line format that
 * ExportToExcelDZFP reads. It then calls that export and returns its result as the process exit
 * code. Each line of the list file holds one invoice as JSON, encoded to GB2312 bytes and then to
 * Base64, in list order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace ExcelCom.Example
{
    /// <summary>
    /// 示例：像 COM 客户端一样写出发票列表文件，再调用 ExportToExcelDZFP
    /// </summary>
    class Program
    {
        static int Main()
        {
            // The header totals match the goods lines: 200.00 + 100.00 = 300.00 in amount, and
            // 26.00 + 13.00 = 39.00 in tax at a rate of 0.13.
            Invoice fp1 = new Invoice
            {
                m_sFpdm = "044001900111", m_sFphm = "123", m_sKprq = "2026-12-01", m_sGfmc = "甲公司",
                m_sFpzl = "c", m_sBmbbbh = "33.0", m_sHjje = "300.00", m_sHjse = "39.00", m_sXsdjbh = "D001",
                mGoodsList = new List<GoodsInfo>
                {
                    new GoodsInfo { m_sName = "办公桌", m_sNum = "1", m_sPrice = "200", m_sAmount = "200.00", m_sSlv = "0.13", m_sTax = "26.00" },
                    new GoodsInfo { m_sName = "办公椅", m_sNum = "2", m_sPrice = "50", m_sAmount = "100.00", m_sSlv = "0.13", m_sTax = "13.00" }
                }
            };
            // One service line at a rate of 0.03 gives 1000.00 × 0.03 = 30.00 tax, which matches
            // m_sHjse.
            Invoice fp2 = new Invoice
            {
                m_sFpdm = "044001900111", m_sFphm = "124", m_sKprq = "2026-12-02", m_sGfmc = "乙公司",
                m_sFpzl = "c", m_sBmbbbh = "33.0", m_sHjje = "1000.00", m_sHjse = "30.00", m_sXsdjbh = "D002",
                mGoodsList = new List<GoodsInfo>
                {
                    new GoodsInfo { m_sName = "咨询服务", m_sNum = "1", m_sPrice = "1000", m_sAmount = "1000.00", m_sSlv = "0.03", m_sTax = "30.00" }
                }
            };

            // 列表文件：每行一张发票，JSON 按 GB2312 编码后再转 Base64
            string listFile = Path.GetFullPath("fplist.txt");
            string xlsxFile = Path.GetFullPath("dzfp.xlsx");
            Encoding gb2312 = Encoding.GetEncoding("gb2312");
            // WriteAllLines replaces any earlier file, so the list holds exactly these two lines,
            // with fp1 first.
            File.WriteAllLines(listFile, new[] { fp1, fp2 }.Select(
                fp => Convert.ToBase64String(gb2312.GetBytes(JsonConvert.SerializeObject(fp)))));

            ExcelCom_Interface excel = new ExcelCom();
            // The tests use "0" here to take goods from mGoodsList rather than mQDList, and "1" to
            // add the code columns; the last argument comes before the title text.
            int ret = excel.ExportToExcelDZFP(listFile, xlsxFile, "2026-12-01", "2026-12-31", "0", "1", "示例公司");
            Console.WriteLine("ExportToExcelDZFP 返回 {0}", ret);
            Console.WriteLine(xlsxFile);
            // The tests treat 0 as success and -1 as a failed export, such as a missing list file.
            return ret;
        }
    }
}
