/*
 * Builds a three-sheet spreadsheet XML document by appending, in nesting order, the text fragments
 * returned by one CreateExcel instance to a single StringBuilder, then writes that text to the
 * path given as the first argument. The order is workbook header, styles, then each sheet's table
 * with its rows and cells. Each table is closed, then each sheet, then the workbook. The first
 * sheet is opened with size counts, the second by a call that also closes the first, and any later
 * sheet with CreateWorkSheetOtherPage.
 */
using System;
using System.IO;
using System.Text;
using lib;

namespace example
{
    /// <summary>
    /// 範例:依序加入活頁簿的各部分,寫出有三張工作表的檔案(路徑為第一個參數)
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            CreateExcel lobjExcel = new CreateExcel();
            StringBuilder lstrData = new StringBuilder();
            lstrData.Append(lobjExcel.CreateWorkBook());
            // Style.xml is read from the program's base directory; if the file is missing, the
            // call throws FileNotFoundException.
            lstrData.Append(lobjExcel.CreateWorkSheetStyle(Path.Combine(AppContext.BaseDirectory, "Style.xml")));

            // The counts are 2 columns and 5 rows: one header row, three order rows and one total
            // row.
            lstrData.Append(lobjExcel.CreateWorkSheetFirstPage("Orders", 2, 5));
            lstrData.Append(lobjExcel.SetWorkSheetColumnWidth(1, 80));
            // Row 1 drops its index in the output, and the nonzero height 20 turns automatic
            // height off.
            lstrData.Append(lobjExcel.CreateWorkSheetNewRow(1, 20));
            lstrData.Append(lobjExcel.CreateWorkSheetNewCell(1, 0, "", "s21", "", "String", "Item"));
            lstrData.Append(lobjExcel.CreateWorkSheetNewCell(2, 0, "", "s21", "", "String", "Amount"));
            lstrData.Append(lobjExcel.CreateWorkSheetCloseRow());
            string[,] lstrOrders = { { "Pen", "12" }, { "Ink", "30" }, { "Paper", "8" } };
            for (int i = 0; i < lstrOrders.GetLength(0); i++)
            {
                lstrData.Append(lobjExcel.CreateWorkSheetNewRow(0, 0));
                lstrData.Append(lobjExcel.CreateWorkSheetNewCell(1, 0, "", "", "", "String", lstrOrders[i, 0]));
                lstrData.Append(lobjExcel.CreateWorkSheetNewCell(2, 0, "", "", "", "Number", lstrOrders[i, 1]));
                lstrData.Append(lobjExcel.CreateWorkSheetCloseRow());
            }
            lstrData.Append(lobjExcel.CreateWorkSheetNewRow(0, 0));
            lstrData.Append(lobjExcel.CreateWorkSheetNewCell(1, 0, "", "s21", "", "String", "Total"));
            // The relative range R[-3]C:R[-1]C covers the three order rows above, in the same
            // column, so the cell shows 12+30+8 = 50. Empty type and data leave out the Data
            // element.
            lstrData.Append(lobjExcel.CreateWorkSheetNewCell(2, 0, "", "s21", "=SUM(R[-3]C:R[-1]C)", "", ""));
            lstrData.Append(lobjExcel.CreateWorkSheetCloseRow());
            // No CloseWorkSheet here, because CreateWorkSheetSecondPage writes the first sheet's
            // options and its closing Worksheet tag.
            lstrData.Append(lobjExcel.CloseTable());

            lstrData.Append(lobjExcel.CreateWorkSheetSecondPage("Notes"));
            lstrData.Append(lobjExcel.CreateWorkSheetNewRow(0, 0));
            // A merge count of 1 with "MergeAcross" spans this cell over columns 1 and 2.
            lstrData.Append(lobjExcel.CreateWorkSheetNewCell(1, 1, "MergeAcross", "", "", "String", "Prices in USD"));
            lstrData.Append(lobjExcel.CreateWorkSheetCloseRow());
            lstrData.Append(lobjExcel.CloseTable());
            // The view options are written after the table closes and before the sheet closes,
            // which keeps them inside the Notes worksheet.
            lstrData.Append(lobjExcel.CreateActiveRow(0, 0, 0, 0));
            lstrData.Append(lobjExcel.CloseWorkSheet());

            lstrData.Append(lobjExcel.CreateWorkSheetOtherPage("Log"));
            lstrData.Append(lobjExcel.CreateWorkSheetNewRow(0, 0));
            lstrData.Append(lobjExcel.CreateWorkSheetNewCell(1, 0, "", "", "", "String", "Written by the example"));
            lstrData.Append(lobjExcel.CreateWorkSheetCloseRow());
            lstrData.Append(lobjExcel.CloseTable());
            lstrData.Append(lobjExcel.CloseWorkSheet());
            lstrData.Append(lobjExcel.CloseWorkBook());

            // A path argument is required; if args is empty, this indexing throws.
            File.WriteAllText(args[0], lstrData.ToString());
        }
    }
}
