/*
 * xUnit tests for CreateExcel's fragment methods. One test joins a full three-sheet workbook and
 * parses it with XmlDocument to check nesting, the styles and the sheet order. The other tests
 * compare single fragments with exact strings, including attribute order, escaping and CRLF line
 * ends.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using lib;
using Xunit;

namespace tests
{
    public class CreateExcelTests
    {
        /// <summary>
        /// xUnit builds a new test-class instance for each test, so no test sees another's
        /// CreateExcel.
        /// </summary>
        private readonly CreateExcel mobjExcel = new CreateExcel();

        [Fact]
        public void WorkbookOfSeveralSheetsIsWellFormed()
        {
            StringBuilder lstrData = new StringBuilder();
            lstrData.Append(mobjExcel.CreateWorkBook());
            lstrData.Append(mobjExcel.CreateWorkSheetStyle(Path.Combine(AppContext.BaseDirectory, "Style.xml")));
            lstrData.Append(mobjExcel.CreateWorkSheetFirstPage("Orders", 1, 1));
            lstrData.Append(mobjExcel.CreateWorkSheetNewRow(1, 0));
            lstrData.Append(mobjExcel.CreateWorkSheetNewCell(1, 0, "", "s21", "", "String", "Item"));
            lstrData.Append(mobjExcel.CreateWorkSheetCloseRow());
            lstrData.Append(mobjExcel.CloseTable());
            lstrData.Append(mobjExcel.CreateWorkSheetSecondPage("Notes"));
            lstrData.Append(mobjExcel.CloseTable());
            lstrData.Append(mobjExcel.CreateActiveRow(0, 0, 1, 0));
            lstrData.Append(mobjExcel.CloseWorkSheet());
            lstrData.Append(mobjExcel.CreateWorkSheetOtherPage("Log"));
            lstrData.Append(mobjExcel.CloseTable());
            lstrData.Append(mobjExcel.CloseWorkSheet());
            lstrData.Append(mobjExcel.CloseWorkBook());

            XmlDocument lobjDoc = new XmlDocument();
            // LoadXml throws on mis-nested or unclosed fragments, so a successful parse is the
            // well-formedness check.
            lobjDoc.LoadXml(lstrData.ToString());
            XmlNamespaceManager lobjNames = new XmlNamespaceManager(lobjDoc.NameTable);
            // XPath matches namespaced elements only through a prefix, so "ss" is bound to the
            // spreadsheet namespace that the workbook elements use.
            lobjNames.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
            // The Style.xml copied to the output directory must define a style with ID s21.
            Assert.NotNull(lobjDoc.SelectSingleNode("/ss:Workbook/ss:Styles/ss:Style[@ss:ID='s21']", lobjNames));
            XmlNodeList lobjSheets = lobjDoc.SelectNodes("/ss:Workbook/ss:Worksheet/@ss:Name", lobjNames);
            Assert.Equal(3, lobjSheets.Count);
            // Sheets must appear in the order their opening calls were made.
            Assert.Equal(new[] { "Orders", "Notes", "Log" }, new[] { lobjSheets[0].Value, lobjSheets[1].Value, lobjSheets[2].Value });
        }

        [Fact]
        public void StyleFileIsCopiedLineByLineWithCrlf()
        {
            string lstrFile = Path.GetTempFileName();
            // The file uses LF line ends and has no newline after its last line.
            File.WriteAllText(lstrFile, "<Styles>\n <Style ss:ID=\"s22\"/>\n</Styles>");
            try
            {
                // Every line comes back ending in CRLF, including the last line, which had no line
                // end in the file.
                Assert.Equal("<Styles>\r\n <Style ss:ID=\"s22\"/>\r\n</Styles>\r\n", mobjExcel.CreateWorkSheetStyle(lstrFile));
            }
            finally
            {
                // Runs even when the assertion fails, so the temp file never stays behind.
                File.Delete(lstrFile);
            }
        }

        [Fact]
        public void MissingStyleFileThrows()
        {
            Assert.Throws<FileNotFoundException>(() => mobjExcel.CreateWorkSheetStyle(Path.Combine(AppContext.BaseDirectory, "NoSuchStyle.xml")));
        }

        [Fact]
        public void SheetsOpenFirstWithSizesThenAfterTheOneBefore()
        {
            // The first number becomes ExpandedColumnCount and the second ExpandedRowCount.
            Assert.Equal("<Worksheet ss:Name=\"Orders\">\r\n<Table ss:ExpandedColumnCount=\"3\" ss:ExpandedRowCount=\"4\" x:FullColumns=\"1\" x:FullRows=\"1\">\r\n",
                mobjExcel.CreateWorkSheetFirstPage("Orders", 3, 4));
            // The second sheet's output starts with the closing options and end tag of the sheet
            // before it.
            Assert.Equal("<WorksheetOptions xmlns=\"urn:schemas-microsoft-com:office:excel\">\r\n<Selected/>\r\n</WorksheetOptions>\r\n</Worksheet>\r\n<Worksheet ss:Name=\"Notes\">\r\n<Table>\r\n",
                mobjExcel.CreateWorkSheetSecondPage("Notes"));
            Assert.Equal("<Worksheet ss:Name=\"Log\">\r\n<Table>\r\n", mobjExcel.CreateWorkSheetOtherPage("Log"));
            // Sheet names are XML-escaped, so & becomes &amp;.
            Assert.Equal("<Worksheet ss:Name=\"R&amp;D\">\r\n<Table>\r\n", mobjExcel.CreateWorkSheetOtherPage("R&D"));
        }

        [Fact]
        public void ColumnsFollowAtIndexZeroOrOneAndArePinnedAbove()
        {
            // Index 0 or 1 writes no ss:Index attribute; index 4 does.
            Assert.Equal("<Column ss:AutoFitWidth=\"0\" ss:Width=\"20\"/>\r\n", mobjExcel.SetWorkSheetColumnWidth(0, 20));
            Assert.Equal("<Column ss:Index=\"4\" ss:AutoFitWidth=\"0\" ss:Width=\"30\"/>\r\n", mobjExcel.SetWorkSheetColumnWidth(4, 30));
            // In the styled overload, StyleID comes before Index, and the third argument sets
            // AutoFitWidth.
            Assert.Equal("<Column ss:StyleID=\"s21\" ss:AutoFitWidth=\"1\" ss:Width=\"40\"/>\r\n", mobjExcel.SetWorkSheetColumnWidth(1, "s21", 1, 40));
            Assert.Equal("<Column ss:StyleID=\"s21\" ss:Index=\"3\" ss:AutoFitWidth=\"0\" ss:Width=\"40\"/>\r\n", mobjExcel.SetWorkSheetColumnWidth(3, "s21", 0, 40));
        }

        [Fact]
        public void RowsKeepTheirIndexAboveOneAndHeightsOfOneOrMore()
        {
            // Index 1 is left out, and height 0 gives AutoFitHeight 1 with no Height attribute.
            Assert.Equal("<Row ss:AutoFitHeight=\"1\">\r\n", mobjExcel.CreateWorkSheetNewRow(1, 0));
            // A height of 24 writes AutoFitHeight 0 followed by the height.
            Assert.Equal("<Row ss:Index=\"2\" ss:AutoFitHeight=\"0\" ss:Height=\"24\">\r\n", mobjExcel.CreateWorkSheetNewRow(2, 24));
            Assert.Equal("</Row>\r\n", mobjExcel.CreateWorkSheetCloseRow());
        }

        [Fact]
        public void CellWritesMergeIndexStyleFormulaAndData()
        {
            // The attribute order is merge, Index, StyleID, Formula, and the Data element follows
            // inside the cell.
            Assert.Equal("<Cell ss:MergeDown=\"2\" ss:Index=\"3\" ss:StyleID=\"s21\" ss:Formula=\"=R1C1*2\"><Data ss:Type=\"Number\">4</Data></Cell>\r\n",
                mobjExcel.CreateWorkSheetNewCell(3, 2, "MergeDown", "s21", "=R1C1*2", "Number", "4"));
            // In the formula, < becomes &lt; and quotes become &quot;. In the data, & becomes
            // &amp;.
            Assert.Equal("<Cell ss:Formula=\"=IF(R1C1&lt;5,&quot;low&quot;)\"><Data ss:Type=\"String\">A &amp; B</Data></Cell>\r\n",
                mobjExcel.CreateWorkSheetNewCell(1, 0, "", "", "=IF(R1C1<5,\"low\")", "String", "A & B"));
        }

        [Fact]
        public void CellMergesAcrossUnlessMergeDownAndOnlyFromOne()
        {
            // Only the exact text "MergeDown" selects a downward merge, so lowercase "mergedown"
            // produces MergeAcross.
            Assert.Equal("<Cell ss:MergeAcross=\"1\"><Data ss:Type=\"String\">a</Data></Cell>\r\n",
                mobjExcel.CreateWorkSheetNewCell(1, 1, "mergedown", "", "", "String", "a"));
            // A merge count of 0 writes no merge attribute even with "MergeDown", and index 0
            // writes no Index.
            Assert.Equal("<Cell><Data ss:Type=\"String\">a</Data></Cell>\r\n",
                mobjExcel.CreateWorkSheetNewCell(0, 0, "MergeDown", "", "", "String", "a"));
        }

        [Fact]
        public void CellLeavesOutEmptyStyleFormulaAndData()
        {
            // An empty data type drops the whole Data element.
            Assert.Equal("<Cell></Cell>\r\n", mobjExcel.CreateWorkSheetNewCell(1, 0, "", "", "", "", ""));
            // A type given with empty data still writes an empty Data element.
            Assert.Equal("<Cell><Data ss:Type=\"String\"></Data></Cell>\r\n", mobjExcel.CreateWorkSheetNewCell(1, 0, "", "", "", "String", ""));
        }

        [Fact]
        public void ActiveRowWritesTheViewOptionsOfPaneThree()
        {
            XmlDocument lobjDoc = new XmlDocument();
            // The fragment parses as a single WorksheetOptions root. Arguments 2, 1, 5 and 3 map
            // to the top visible row, the left visible column, the active row and the active
            // column.
            lobjDoc.LoadXml(mobjExcel.CreateActiveRow(2, 1, 5, 3));
            XmlNamespaceManager lobjNames = new XmlNamespaceManager(lobjDoc.NameTable);
            lobjNames.AddNamespace("x", "urn:schemas-microsoft-com:office:excel");
            Assert.Equal("2", lobjDoc.SelectSingleNode("/x:WorksheetOptions/x:TopRowVisible", lobjNames).InnerText);
            Assert.Equal("1", lobjDoc.SelectSingleNode("/x:WorksheetOptions/x:LeftColumnVisible", lobjNames).InnerText);
            // The pane number is always 3, whatever arguments are passed.
            Assert.Equal("3", lobjDoc.SelectSingleNode("/x:WorksheetOptions/x:Panes/x:Pane/x:Number", lobjNames).InnerText);
            Assert.Equal("5", lobjDoc.SelectSingleNode("/x:WorksheetOptions/x:Panes/x:Pane/x:ActiveRow", lobjNames).InnerText);
            Assert.Equal("3", lobjDoc.SelectSingleNode("/x:WorksheetOptions/x:Panes/x:Pane/x:ActiveCol", lobjNames).InnerText);
        }

        [Fact]
        public void TableAndSheetClose()
        {
            // Both closing tags are constant strings that need no earlier call.
            Assert.Equal("</Table>\r\n", mobjExcel.CloseTable());
            Assert.Equal("</Worksheet>\r\n", mobjExcel.CloseWorkSheet());
        }
    }
}
