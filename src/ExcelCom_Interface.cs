/*
 * Defines the COM contract that late-bound callers use: one interface of nine methods and an empty
 * event interface. All methods return an int except ReadExcel, which returns a string. Add takes
 * two integers; every other method takes only strings.
 */
using System;
using System.Runtime.InteropServices;

namespace ExcelCom
{
    /// <summary>
    /// The Guid and each DispId form the identity that late-bound COM clients use. Changing either,
    /// or giving two methods the same DispId, breaks existing callers even when the C# still
    /// compiles.
    /// </summary>
    [Guid("C1C40DA5-256B-4817-8A1D-FE143F90704F")]
    public interface ExcelCom_Interface
    {
        [DispId(1)]
        Int32 Add(Int32 a, Int32 b);

        [DispId(2)]
        Int32 ExportToExcelJDC_(string strlistFpsFileName, string strFile, string isSPBMVersion);

        [DispId(3)]
        Int32 ExportToExcelESC(string strlistFpsFileName, string strFile, string isSPBMVersion);

        [DispId(4)]
        Int32 ExportToExcelDZFP(string strlistFpsFileName
          , string strFile
          , string strStartDate
          , string strEndDate
          , string strQdbz
          , string isSPBMVersion
          , string strCorporation);

        [DispId(5)]
        Int32 ExportToExcelJSFP(string strlistFpsFileName
        , string strFile
        , string strStartDate
        , string strEndDate
        , string strQdbz
        , string isSPBMVersion
        , string strCorporation);

        [DispId(6)]
        Int32 ExportToExcel_(string strlistFpsFileName
      , string strFile
      , string strStartDate
      , string strEndDate
      , string strQdbz
      , string isSPBMVersion
      , string strCorporation
        , string strFlag);

        [DispId(7)]
        string ReadExcel(string fileName);

        [DispId(8)]
        int ExportExcelHz(string strTitle
            , string strRow1, string strRow2, string strRow3, string strRow4, string strRow5, string strRow6
            , string mapHeadJson, string vecDataTableJson
            , string strFilePath);

        [DispId(9)]
        int ExportExcelMx(string strTitle
            , string strRow1, string strRow2, string strRow3, string strRow4, string strRow5, string strRow6
            , string vecDataTableFilePath
            , string strFilePath);
    }

    /// <summary>
    /// This interface declares no members, so there are no events for a client to handle. It is
    /// marked InterfaceIsIDispatch, so a client reaches any member added later through IDispatch.
    /// </summary>
    [Guid("75C9FBE4-A564-4268-AA9A-16BF60FFB726"),
        InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ExcelCom_Events
    {
    }
}
