/*
 * Holds invoice data in memory as two plain classes: GoodsInfo for one invoice line, and Invoice
 * for the header fields plus two lists of GoodsInfo lines. Almost every member is a public
 * property over a private field with no checks, so values are stored exactly as passed and unset
 * strings read as null. Only the GFSH and GFMC getters hold logic. They normalise the buyer tax
 * number and name when read, and write the result back into the backing field, so reading them
 * changes what m_sGfsh and m_sGfmc return afterwards. No code ties the lists to the header totals.
 */
using System;
using System.Collections.Generic;

namespace ExcelCom
{
    /// <summary>
    /// 发票行
    /// </summary>
    public class GoodsInfo
    {
        /// <summary>
        /// Row number is the only int field in GoodsInfo, so an unset row reads as 0. Every other
        /// line field is a string that reads as null until assigned.
        /// </summary>
        private int m_RowNo;
        public int m_sRowNo
        {
            get { return m_RowNo; }
            set { m_RowNo = value; }
        }

        private string m_Name;
        public string m_sName
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        private string m_SpecMark;
        public string m_sSpecMark
        {
            get { return m_SpecMark; }
            set { m_SpecMark = value; }
        }

        private string m_Unit;
        public string m_sUnit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        /// <summary>
        /// Quantity, price, amount and tax are all kept as text, so no parsing, rounding or
        /// validation happens here. A caller doing arithmetic must convert them itself and cope
        /// with null or non-numeric values.
        /// </summary>
        private string m_Num;
        public string m_sNum
        {
            get { return m_Num; }
            set { m_Num = value; }
        }

        private string m_Price;
        public string m_sPrice
        {
            get { return m_Price; }
            set { m_Price = value; }
        }

        private string m_Amount;
        public string m_sAmount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        private string m_Tax;
        public string m_sTax
        {
            get { return m_Tax; }
            set { m_Tax = value; }
        }

        /// <summary>
        /// The per-line tax rate is a separate value from Invoice.m_sSlv, and nothing in this class
        /// keeps the two in step.
        /// </summary>
        private string m_Slv;
        public string m_sSlv
        {
            get { return m_Slv; }
            set { m_Slv = value; }
        }

        /// <summary>
        /// The tax sign is stored as given; the class enforces no set of allowed values.
        /// </summary>
        private string m_TaxSign;
        public string m_sTaxSign
        {
            get { return m_TaxSign; }
            set { m_TaxSign = value; }
        }

        //发票明细项目序号
        private string m_Fpmxxh;
        /// <summary>
        /// The detail item sequence number is a string and is independent of m_sRowNo, so the two
        /// can differ unless whoever fills the object sets both consistently.
        /// </summary>
        public string m_sFpmxxh
        {
            get { return m_Fpmxxh; }
            set { m_Fpmxxh = value; }
        }

        //税收分类编码
        private string m_Spbm;
        /// <summary>
        /// The classification fields from here to the end of GoodsInfo have header-level namesakes
        /// on Invoice. Each line keeps its own copy, so setting the header value changes no line.
        /// </summary>
        public string m_sSpbm
        {
            get { return m_Spbm; }
            set { m_Spbm = value; }
        }

        //企业自行编码
        private string m_Qyzbm;
        public string m_sQyzbm
        {
            get { return m_Qyzbm; }
            set { m_Qyzbm = value; }
        }

        //是否优惠政策标识：	0：不享受优惠政策	1：享受优惠政策
        private string m_Sfyh;
        /// <summary>
        /// The flag codes in the note above are documentation only. The setter accepts any string,
        /// including null.
        /// </summary>
        public string m_sSfyh
        {
            get { return m_Sfyh; }
            set { m_Sfyh = value; }
        }

        //零税率标识：	空：非零税率	1：免税	2：不征税	3：普通零税率
        private string m_Lslbs;
        /// <summary>
        /// No mapping is applied: the code values in the note above are stored exactly as passed,
        /// and an unset field stays null rather than becoming an empty string.
        /// </summary>
        public string m_sLslbs
        {
            get { return m_Lslbs; }
            set { m_Lslbs = value; }
        }

        //增值税特殊管理
        private string m_Zzstsgl;
        /// <summary>
        /// This is free-form text, stored with no link to m_sSfyh or m_sLslbs.
        /// </summary>
        public string m_sZzstsgl
        {
            get { return m_Zzstsgl; }
            set { m_Zzstsgl = value; }
        }

    }

    /// <summary>
    /// 发票票头项
    /// </summary>
    public class Invoice
    {
        /// <summary>
        /// Every header field follows one pattern: a private string plus an m_s-prefixed public
        /// property with no checks, so unset fields read as null and any text is accepted. The
        /// numbered doc comments are labels only; no code reads those numbers.
        /// </summary>
        private string m_Gmfdwmc;
        /// <summary>
        /// 00001 购买方单位名称
        /// </summary>
        public string m_sGmfdwmc
        {
            get { return m_Gmfdwmc; }
            set { this.m_Gmfdwmc = value; }
        }

        private string m_Gmfdwdm;
        /// <summary>
        /// 00002 购买方单位代码
        /// </summary>
        public string m_sGmfdwdm
        {
            get { return m_Gmfdwdm; }
            set { this.m_Gmfdwdm = value; }
        }

        private string m_Gmfdwdz;
        /// <summary>
        /// 00003 购买方单位地址
        /// </summary>
        public string m_sGmfdwdz
        {
            get { return m_Gmfdwdz; }
            set { this.m_Gmfdwdz = value; }
        }

        private string m_Gmfdwdh;
        /// <summary>
        /// 00004 购买方单位电话
        /// </summary>
        public string m_sGmfdwdh
        {
            get { return m_Gmfdwdh; }
            set { this.m_Gmfdwdh = value; }
        }

        private string m_Mfdwmc;
        /// <summary>
        /// 00005 免费单位名称
        /// </summary>
        public string m_sMfdwmc
        {
            get { return m_Mfdwmc; }
            set { this.m_Mfdwmc = value; }
        }

        private string m_Mfdwdm;
        /// <summary>
        /// 00006 免费单位代码
        /// </summary>
        public string m_sMfdwdm
        {
            get { return m_Mfdwdm; }
            set { this.m_Mfdwdm = value; }
        }

        private string m_Mfdwdz;
        /// <summary>
        /// 00007 免费单位地址
        /// </summary>
        public string m_sMfdwdz
        {
            get { return m_Mfdwdz; }
            set { this.m_Mfdwdz = value; }
        }

        private string m_Mfdwdh;
        /// <summary>
        /// 00008 免费单位电话
        /// </summary>
        public string m_sMfdwdh
        {
            get { return m_Mfdwdh; }
            set { this.m_Mfdwdh = value; }
        }

        private string m_Cpzh;
        /// <summary>
        /// 00009 厂牌制号
        /// </summary>
        public string m_sCpzh
        {
            get { return m_Cpzh; }
            set { this.m_Cpzh = value; }
        }

        private string m_Djzh;
        /// <summary>
        /// 00010 底盘制号
        /// </summary>
        public string m_sDjzh
        {
            get { return m_Djzh; }
            set { this.m_Djzh = value; }
        }

        private string m_Cllx;
        /// <summary>
        /// 00011 车辆类型
        /// </summary>
        public string m_sCllx
        {
            get { return m_Cllx; }
            set { this.m_Cllx = value; }
        }

        private string m_Cjhm;
        /// <summary>
        /// 00012 产机合格证号
        /// </summary>
        public string m_sCjhm
        {
            get { return m_Cjhm; }
            set { this.m_Cjhm = value; }
        }

        private string m_Cpxh;
        /// <summary>
        /// 00013 车牌型号
        /// </summary>
        public string m_sCpxh
        {
            get { return m_Cpxh; }
            set { this.m_Cpxh = value; }
        }

        private string m_Zrdclglsmc;
        /// <summary>
        /// 00014 最近环保部门名称
        /// </summary>
        public string m_sZrdclglsmc
        {
            get { return m_Zrdclglsmc; }
            set { this.m_Zrdclglsmc = value; }
        }

        private string m_Cjhj;
        /// <summary>
        /// 00015 产机货矩
        /// </summary>
        public string m_sCjhj
        {
            get { return m_Cjhj; }
            set { this.m_Cjhj = value; }
        }

        private string m_Jydwmc;
        /// <summary>
        /// 00015 计算单位名称
        /// </summary>
        public string m_sJydwmc
        {
            get { return m_Jydwmc; }
            set { this.m_Jydwmc = value; }
        }

        private string m_Jydwdz;

        /// <summary>
        /// 00016 计算单位地址
        /// </summary>
        public string m_sJydwdz
        {
            get { return m_Jydwdz; }
            set { this.m_Jydwdz = value; }
        }

        private string m_Jydwsh;
        /// <summary>
        /// 00017 计算单位税号
        /// </summary>
        public string m_sJydwsh
        {
            get { return m_Jydwsh; }
            set { this.m_Jydwsh = value; }
        }

        private string m_Jydwyhzh;
        /// <summary>
        /// 00018 计算单位银行账户
        /// </summary>
        public string m_sJydwyhzh
        {
            get { return m_Jydwyhzh; }
            set { this.m_Jydwyhzh = value; }
        }

        private string m_Jydwdh;
        /// <summary>
        /// 00019 计算单位电话
        /// </summary>
        public string m_sJydwdh
        {
            get { return m_Jydwdh; }
            set { this.m_Jydwdh = value; }
        }

        private string m_Escsc;
        /// <summary>
        /// 00020 二手车市场
        /// </summary>
        public string m_sEscsc
        {
            get { return m_Escsc; }
            set { this.m_Escsc = value; }
        }

        private string m_Escscsh;
        /// <summary>
        /// 00021 二手车市场税号
        /// </summary>
        public string m_sEscscsh
        {
            get { return m_Escscsh; }
            set { this.m_Escscsh = value; }
        }

        private string m_Escscdz;
        /// <summary>
        /// 00022 二手车市场地址
        /// </summary>
        public string m_sEscscdz
        {
            get { return m_Escscdz; }
            set { this.m_Escscdz = value; }
        }

        private string m_Escscyhzh;
        /// <summary>
        /// 00023 二手车市场银行账户
        /// </summary>
        public string m_sEscscyhzh
        {
            get { return m_Escscyhzh; }
            set { this.m_Escscyhzh = value; }
        }

        private string m_Escscdh;
        /// <summary>
        /// 00024 二手车市场电话
        /// </summary>
        public string m_sEscscdh
        {
            get { return m_Escscdh; }
            set { this.m_Escscdh = value; }
        }

        /// <summary>
        /// Tax authority code and name are independent strings. Setting one neither looks up nor
        /// fills the other.
        /// </summary>
        private string m_Swjg_dm;
        /// <summary>
        /// 00025 税务机关代码
        /// </summary>
        public string m_sSwjg_dm
        {
            get { return m_Swjg_dm; }
            set { this.m_Swjg_dm = value; }
        }

        private string m_Swjg_mc;
        /// <summary>
        /// 00026 税务机关名称
        /// </summary>
        public string m_sSwjg_mc
        {
            get { return m_Swjg_mc; }
            set { this.m_Swjg_mc = value; }
        }

        /// <summary>
        /// Original invoice code and number are plain fields. Nothing here requires them to be set
        /// together, or only for particular invoice kinds.
        /// </summary>
        private string m_Yfpdm;
        /// <summary>
        /// 00027 原发票代码
        /// </summary>
        public string m_sYfpdm
        {
            get { return m_Yfpdm; }
            set { this.m_Yfpdm = value; }
        }

        private string m_Yfphm;
        /// <summary>
        /// 00028 原发票号码
        /// </summary>
        public string m_sYfphm
        {
            get { return m_Yfphm; }
            set { this.m_Yfphm = value; }
        }

        private string m_Zfbz;

        /// <summary>
        /// 00029 作废标志
        /// </summary>
        public string m_sZfbz
        {
            get { return m_Zfbz; }
            set { this.m_Zfbz = value; }
        }

        /// <summary>
        /// GFSH compares m_sFpzl against "c" and "s". The comparison is exact and case-sensitive,
        /// so values such as "C" or " s" do not trigger the zero fill.
        /// </summary>
        private string m_Fpzl;
        /// <summary>
        /// 00030 发票种类
        /// </summary>
        public string m_sFpzl
        {
            get { return m_Fpzl; }
            set { this.m_Fpzl = value; }
        }

        private string m_Fpdm;
        /// <summary>
        /// 00031 发票代码
        /// </summary>
        public string m_sFpdm
        {
            get { return m_Fpdm; }
            set { this.m_Fpdm = value; }
        }

        private string m_Fphm;
        /// <summary>
        /// 00032 发票号码
        /// </summary>
        public string m_sFphm
        {
            get { return m_Fphm; }
            set { this.m_Fphm = value; }
        }

        /// <summary>
        /// The invoice date is a string with no format imposed, so whatever date layout the caller
        /// uses is kept as is.
        /// </summary>
        private string m_Kprq;
        /// <summary>
        /// 00033 开票日期
        /// </summary>
        public string m_sKprq
        {
            get { return m_Kprq; }
            set { this.m_Kprq = value; }
        }

        /// <summary>
        /// This is the raw buyer tax number, and reading it returns exactly what is stored. A read
        /// of GFSH may first overwrite this storage, so the value seen here depends on whether GFSH
        /// was read earlier.
        /// </summary>
        private string m_Gfsh;
        /// <summary>
        /// 00034 购方税号
        /// </summary>
        public string m_sGfsh
        {
            get { return m_Gfsh; }
            set { m_Gfsh = value; }
        }

        /// <summary>
        /// GFSH wraps the same storage as m_sGfsh but normalises it on read. It first zero-fills an
        /// empty value on kinds "c" and "s", then clears the value when m_sYysbz flags it. The
        /// normalised value is written back, so the getter has a side effect.
        /// </summary>
        public string GFSH
        {
            get
            {
                // Example: with m_sFpzl "s" and m_sGfsh null, a string of fifteen zeros is stored
                // and returned. With any other m_sFpzl, including null, the empty value is left
                // alone unless the next step clears it.
                if (string.IsNullOrEmpty(m_sGfsh) && (m_sFpzl == "c" || m_sFpzl == "s"))
                {
                    m_sGfsh = "000000000000000";
                }
                // This check runs after the zero fill, so a clear wins. With m_sFpzl "c", an empty
                // tax number and m_sYysbz "00001", the result is "" rather than zeros.
                if (!string.IsNullOrEmpty(this.m_sYysbz))
                {
                    // A non-empty m_sYysbz must have at least five characters, because
                    // Substring(4, 1) throws ArgumentOutOfRangeException on a shorter string such
                    // as "0001". Only the fifth character (index 4) is tested, and any value other
                    // than "1" leaves the number as it is.
                    if (this.m_sYysbz.Substring(4, 1).Equals("1"))
                    {
                        // Clearing stores "" rather than null, so later reads of m_sGfsh see an
                        // empty string. A later GFSH read on a "c" or "s" invoice zero-fills and
                        // clears again, giving "" once more.
                        m_sGfsh = "";
                    }
                }

                return m_sGfsh;
            }
            // Setting GFSH writes the same storage as m_sGfsh, with no normalisation; the rules
            // apply only on the next read.
            set { m_sGfsh = value; }
        }

        private string m_Gfmc;
        /// <summary>
        /// 00035 购方名称
        /// </summary>
        public string m_sGfmc
        {
            get { return m_Gfmc; }
            set { m_Gfmc = value; }
        }

        /// <summary>
        /// GFMC replaces a null or empty buyer name with a single space and stores it, so after one
        /// read m_sGfmc is " " instead of null. A name made only of spaces is kept as is.
        /// </summary>
        public string GFMC
        {
            get
            {
                if (string.IsNullOrEmpty(m_sGfmc))
                {
                    m_sGfmc = " ";
                }
                return m_sGfmc;
            }
            set
            {
                // There is no normalisation on set. Assigning null or "" stores it, and the next
                // GFMC read turns it into " " again.
                m_sGfmc = value;
            }
        }

        private string m_Gfdzdh;
        /// <summary>
        /// 00036 购方地址电话
        /// </summary>
        public string m_sGfdzdh
        {
            get { return m_Gfdzdh; }
            set { this.m_Gfdzdh = value; }
        }


        private string m_Gfyhzh;
        /// <summary>
        /// 00037 购方银行账户
        /// </summary>
        public string m_sGfyhzh
        {
            get { return m_Gfyhzh; }
            set { this.m_Gfyhzh = value; }
        }


        /// <summary>
        /// Seller fields are independent of the buyer fields. Unlike GFSH and GFMC, they get no
        /// defaults on read.
        /// </summary>
        private string m_Xfsh;
        /// <summary>
        /// 00038 销方税号
        /// </summary>
        public string m_sXfsh
        {
            get { return m_Xfsh; }
            set { this.m_Xfsh = value; }
        }


        private string m_Xfmc;
        /// <summary>
        /// 00039 销方名称
        /// </summary>
        public string m_sXfmc
        {
            get { return m_Xfmc; }
            set { this.m_Xfmc = value; }
        }

        private string m_Xfdzdh;
        /// <summary>
        /// 00040 销方地址电话
        /// </summary>
        public string m_sXfdzdh
        {
            get { return m_Xfdzdh; }
            set { this.m_Xfdzdh = value; }
        }

        private string m_Xfyhzh;
        /// <summary>
        /// 00041 销方银行账户
        /// </summary>
        public string m_sXfyhzh
        {
            get { return m_Xfyhzh; }
            set { this.m_Xfyhzh = value; }
        }

        /// <summary>
        /// Total amount, rate and total tax are strings with no consistency check. Nothing here
        /// recomputes the total from mGoodsList or checks the tax against amount times rate.
        /// </summary>
        private string m_Hjje;
        /// <summary>
        /// 00042 合计金额: 不含税金额 
        /// </summary>
        public string m_sHjje
        {
            get { return m_Hjje; }
            set { m_Hjje = value; }
        }

        private string m_Slv;
        /// <summary>
        /// 00043 税率 : 税率  
        /// </summary>
        public string m_sSlv
        {
            get { return m_Slv; }
            set { this.m_Slv = value; }
        }


        private string m_Hjse;
        /// <summary>
        /// 00044 合计税额: 税额  
        /// </summary>
        public string m_sHjse
        {
            get { return m_Hjse; }
            set { this.m_Hjse = value; }
        }

        private string m_Kpr;

        /// <summary>
        /// 00045 开票人
        /// </summary>
        public string m_sKpr
        {
            get { return m_Kpr; }
            set { this.m_Kpr = value; }
        }

        private string m_Hxm;
        /// <summary>
        /// 00046 核销人
        /// </summary>
        public string m_sHxm
        {
            get { return m_Hxm; }
            set { this.m_Hxm = value; }
        }

        private string m_Bz;
        /// <summary>
        /// 00047 备注：发票备注1
        /// </summary>
        public string m_sBz
        {
            get { return m_Bz; }
            set { this.m_Bz = value; }
        }

        private string m_Cm;
        /// <summary>
        /// 00048 重名
        /// </summary>
        public string m_sCm
        {
            get { return m_Cm; }
            set { this.m_Cm = value; }
        }

        private string m_Tydh;
        /// <summary>
        /// 00049 通用动合
        /// </summary>
        public string m_sTydh
        {
            get { return m_Tydh; }
            set { this.m_Tydh = value; }
        }

        private string m_Sccjmc;
        /// <summary>
        /// 00050 生产厂家名称
        /// </summary>
        public string m_sSccjmc
        {
            get { return m_Sccjmc; }
            set { this.m_Sccjmc = value; }
        }

        private string m_Xfdz;
        /// <summary>
        /// 00051 销方地址
        /// </summary>
        public string m_sXfdz
        {
            get { return m_Xfdz; }
            set { this.m_Xfdz = value; }
        }

        private string m_Khyhmc;
        /// <summary>
        /// 00052 开户银行名称
        /// </summary>
        public string m_sKhyhmc
        {
            get { return m_Khyhmc; }
            set { this.m_Khyhmc = value; }
        }

        private string m_Qyd;
        /// <summary>
        /// 00053 起运地
        /// </summary>
        public string m_sQyd
        {
            get { return m_Qyd; }
            set { this.m_Qyd = value; }
        }

        private string m_Zhd;
        /// <summary>
        /// 00054 装货地
        /// </summary>
        public string m_sZhd
        {
            get { return m_Zhd; }
            set { this.m_Zhd = value; }
        }

        private string m_Xhd;
        /// <summary>
        /// 00055 卸货地
        /// </summary>
        public string m_sXhd
        {
            get { return m_Xhd; }
            set { this.m_Xhd = value; }
        }

        /// <summary>
        /// 00056 机器编号
        /// </summary>
        private string m_Jqbh;
        public string m_sJqbh
        {
            get { return m_Jqbh; }
            set { this.m_Jqbh = value; }
        }

        private string m_Yyzzh;

        /// <summary>
        /// 00057 运营资质号
        /// </summary>
        public string m_sYyzzh
        {
            get { return m_Yyzzh; }
            set { this.m_Yyzzh = value; }
        }

        private string m_Hztzdh;

        /// <summary>
        /// 00058 红字通知单
        /// </summary>
        public string m_sHztzdh
        {
            get { return m_Hztzdh; }
            set { this.m_Hztzdh = value; }
        }

        private string m_Lzdmhm;

        /// <summary>
        /// 00059 据志打印号码
        /// </summary>
        public string m_sLzdmhm
        {
            get { return m_Lzdmhm; }
            set { this.m_Lzdmhm = value; }
        }

        /// <summary>
        /// Cipher text, check code and signature are held as opaque strings; this class neither
        /// checks nor produces them.
        /// </summary>
        private string m_Mw;
        /// <summary>
        /// 00060 密文
        /// </summary>
        public string m_sMw
        {
            get { return m_Mw; }
            set { this.m_Mw = value; }
        }

        private string m_Yshwxx;
        /// <summary>
        /// 00061 运输货物信息
        /// </summary>
        public string m_sYshwxx
        {
            get { return m_Yshwxx; }
            set { this.m_Yshwxx = value; }
        }

        private string m_Hybm;
        /// <summary>
        /// 00062 行业搜索
        /// </summary>
        public string m_sHybm
        {
            get { return m_Hybm; }
            set { this.m_Hybm = value; }
        }

        private string m_Skr;
        /// <summary>
        /// 00063 收款人
        /// </summary>
        public string m_sSkr
        {
            get { return m_Skr; }
            set { this.m_Skr = value; }
        }

        private string m_Fhr;
        /// <summary>
        /// 00064 复合人
        /// </summary>
        public string m_sFhr
        {
            get { return m_Fhr; }
            set { this.m_Fhr = value; }
        }

        private string m_Xsbm;
        /// <summary>
        /// 00065 销货代码
        /// </summary>
        public string m_sXsbm
        {
            get { return m_Xsbm; }
            set { this.m_Xsbm = value; }
        }

        private string m_Mdd;
        /// <summary>
        /// 00066 起运地
        /// </summary>
        public string m_sMdd
        {
            get { return m_Mdd; }
            set { this.m_Mdd = value; }
        }

        private string m_Xfdh;
        /// <summary>
        /// 00067 打印机号
        /// </summary>
        public string m_sXfdh
        {
            get { return m_Xfdh; }
            set { this.m_Xfdh = value; }
        }

        /// <summary>
        /// The property for m_Khyhzh is spelled m_skhyhzh, with a lowercase k, and callers must use
        /// that exact spelling.
        /// </summary>
        private string m_Khyhzh;

        /// <summary>
        /// 00068 密文校验码
        /// </summary>
        public string m_skhyhzh
        {
            get { return m_Khyhzh; }
            set { this.m_Khyhzh = value; }
        }
        private string m_Jym;
        /// <summary>
        /// 00070 密文校验码
        /// </summary>
        public string m_sJym
        {
            get { return m_Jym; }
            set { this.m_Jym = value; }
        }

        private string m_Sign;
        /// <summary>
        /// 00071 签名串
        /// </summary>
        public string m_sSign
        {
            get { return m_Sign; }
            set { this.m_Sign = value; }
        }

        private string m_Zfrq;
        /// <summary>
        /// 00072 作废日期
        /// </summary>
        public string m_sZfrq
        {
            get { return m_Zfrq; }
            set { this.m_Zfrq = value; }
        }

        private string m_Wspzhm;
        /// <summary>
        /// 00073 完税凭证
        /// </summary>
        public string m_sWspzhm
        {
            get { return m_Wspzhm; }
            set { this.m_Wspzhm = value; }
        }

        private string m_Xsdjbh;
        /// <summary>
        /// 00074 销售单据编号
        /// </summary>
        public string m_sXsdjbh
        {
            get { return m_Xsdjbh; }
            set { this.m_Xsdjbh = value; }
        }


        //税收分类编码：发票主表
        private string m_Spbm;
        /// <summary>
        /// These are header-level copies of the classification fields also found on GoodsInfo. The
        /// two sets are stored separately and this class never synchronises them.
        /// </summary>
        public string m_sSpbm
        {
            get { return m_Spbm; }
            set { this.m_Spbm = value; }
        }

        //企业自行编码：发票主表
        private string m_Qyzbm;
        public string m_sQyzbm
        {
            get { return m_Qyzbm; }
            set { this.m_Qyzbm = value; }
        }

        //是否优惠政策标识：	0：不享受优惠政策	1：享受优惠政策
        private string m_Sfyh;
        public string m_sSfyh
        {
            get { return m_Sfyh; }
            set { this.m_Sfyh = value; }
        }

        //零税率标识：	空：非零税率	1：免税	2：不征税	3：普通零税率
        private string m_Lslbs;
        public string m_sLslbs
        {
            get { return m_Lslbs; }
            set { this.m_Lslbs = value; }
        }

        //增值税特殊管理
        private string m_Zzstsgl;
        public string m_sZzstsgl
        {
            get { return m_Zzstsgl; }
            set { this.m_Zzstsgl = value; }
        }

        private string m_Bmbbbh;
        public string m_sBmbbbh
        {
            get { return m_Bmbbbh; }
            set { this.m_Bmbbbh = value; }
        }

        /// <summary>
        /// GFSH reads m_sYysbz. When it is non-empty, its fifth character decides whether the buyer
        /// tax number is cleared, so it needs at least five characters.
        /// </summary>
        private string m_Yysbz;
        public string m_sYysbz
        {
            get { return m_Yysbz; }
            set { this.m_Yysbz = value; }
        }

        /// <summary>
        /// m_sQdbz is stored like the other header fields. Nothing in this class ties it to whether
        /// mQDList is filled.
        /// </summary>
        private string m_Qdbz;
        public string m_sQdbz
        {
            get { return m_Qdbz; }
            set { this.m_Qdbz = value; }
        }


        /// <summary>
        /// mGoodsList is not initialised and stays null until a caller assigns a list, so code that
        /// adds lines must create the list first. The getter returns the list object itself, so
        /// adding or removing through it changes this invoice.
        /// </summary>
        private List<GoodsInfo> m_GoodsList;
        /// <summary>
        /// 发票项目列表
        /// </summary>
        public List<GoodsInfo> mGoodsList
        {
            get { return m_GoodsList; }
            set { this.m_GoodsList = value; }
        }


        /// <summary>
        /// This second line list is held apart from mGoodsList and is also null until assigned. The
        /// class neither moves lines between the two lists nor requires a GoodsInfo to appear in
        /// only one of them.
        /// </summary>
        private List<GoodsInfo> m_QDList;
        /// <summary>
        /// 发票项目列表 - 清单
        /// </summary>
        public List<GoodsInfo> mQDList
        {
            get { return m_QDList; }
            set { this.m_QDList = value; }
        }

    }
}
