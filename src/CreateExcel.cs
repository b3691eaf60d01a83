using System;
using System.Text;
using System.IO;
using System.Security;

namespace lib
{
    /// <summary>
    /// CreateExcel Summary:
    /// 產生Excel XML試算表(SpreadsheetML)各部分的字串
    /// </summary>
    public class CreateExcel
    {
        #region create sheet public method
        /// <summary>
        /// create workbook的內容
        /// </summary>
        /// <returns></returns>
        public string CreateWorkBook()
        {
            StringBuilder lstrData = new StringBuilder();
            lstrData.Append("<?xml version=\"1.0\"?>\r\n");
            lstrData.Append("<?mso-application progid=\"Excel.Sheet\"?>\r\n");
            lstrData.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"\r\n");
            lstrData.Append(" xmlns:o=\"urn:schemas-microsoft-com:office:office\"\r\n");
            lstrData.Append(" xmlns:x=\"urn:schemas-microsoft-com:office:excel\"\r\n");
            lstrData.Append(" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"\r\n");
            lstrData.Append(" xmlns:html=\"http://www.w3.org/TR/REC-html40\">\r\n");
            lstrData.Append("<DocumentProperties xmlns=\"urn:schemas-microsoft-com:office:office\">\r\n");
            // Fixed author text written into every workbook's document properties.
            lstrData.Append(" <Author>support@sheetmaker.example</Author>\r\n");
            lstrData.Append("</DocumentProperties>\r\n");
            lstrData.Append("<ExcelWorkbook xmlns=\"urn:schemas-microsoft-com:office:excel\">\r\n");
            lstrData.Append(" <ProtectStructure>False</ProtectStructure>\r\n");
            lstrData.Append(" <ProtectWindows>False</ProtectWindows>\r\n");
            lstrData.Append("</ExcelWorkbook>\r\n");
            return lstrData.ToString();
        }

        /// <summary>
        /// 樣式表，如果派不上用場或是有其他改變，那麼可以自行修改
        /// </summary>
		/// <param name="styleFileName">格式的檔名(含路徑)</param>
        /// <returns></returns>
        public string CreateWorkSheetStyle(string styleFileName)
        {
            //呼叫中間根據配置的Style檔案
            StringBuilder lstrData = new StringBuilder();
            // The whole style file is copied line by line with CRLF endings and must already be a
            // valid Styles element; a missing file throws here.
            StreamReader lobjReader = File.OpenText(styleFileName);
            string lstrValue = null;
            while ((lstrValue = lobjReader.ReadLine()) != null)
                lstrData.Append(lstrValue + "\r\n");
            // If ReadLine throws, this Close is skipped and the file stays open until the reader
            // is collected.
            lobjReader.Close();
            return lstrData.ToString();
        }

        /// <summary>
        /// 本函式建立工作表與表格的開頭,只有工作表名稱與這兩個value
        /// </summary>
        /// <param name="workSheetName">工作表的名稱</param>
        /// <param name="maxColumn">工作表的總列數</param>
        /// <param name="maxRow">工作表的總行數</param>
        /// <returns></returns>
        public string CreateWorkSheetFirstPage(string workSheetName, int maxColumn, int maxRow)
        {
            StringBuilder lstrData = new StringBuilder();
            // The sheet name is escaped, so a quote or ampersand in it keeps the XML valid.
            lstrData.Append("<Worksheet ss:Name=\"" + SecurityElement.Escape(workSheetName) + "\">\r\n");
            // ExpandedColumnCount and ExpandedRowCount must be at least the real used size of the
            // table, or Excel refuses to open the file.
            lstrData.Append("<Table ss:ExpandedColumnCount=\"" + maxColumn.ToString() + "\" ss:ExpandedRowCount=\"" + maxRow.ToString() + "\" x:FullColumns=\"1\" x:FullRows=\"1\">\r\n");
            return lstrData.ToString();
        }

        /// <summary>
        /// 本函數在工作表成立之後要用的,通常我們都會做部分工作再成立動態表格
        /// 所以就用其來完成第二頁
        /// </summary>
        /// <param name="workSheetName">工作表的名稱</param>
        /// <returns></returns>
        public string CreateWorkSheetSecondPage(string workSheetName)
        {
            StringBuilder lstrData = new StringBuilder();
            // This closes out the previous sheet with its options and opens the next sheet, so the
            // caller must already have closed that sheet's Table before calling it.
            lstrData.Append("<WorksheetOptions xmlns=\"urn:schemas-microsoft-com:office:excel\">\r\n");
            lstrData.Append("<Selected/>\r\n");
            lstrData.Append("</WorksheetOptions>\r\n");
            lstrData.Append("</Worksheet>\r\n");
            lstrData.Append("<Worksheet ss:Name=\"" + SecurityElement.Escape(workSheetName) + "\">\r\n");
            lstrData.Append("<Table>\r\n");
            return lstrData.ToString();
        }


		/// <summary>
		/// 本函數在建立其他工作表使用，輸入為工作表名稱，
		/// 其他均為預設值，如有需要再請參照createSecondPage
		/// </summary>
		/// <param name="workSheetName">工作表的名稱</param>
		/// <returns></returns>
		public string CreateWorkSheetOtherPage(string workSheetName) 
		{
			string lstrData=null;
			// Unlike the second-page form, no WorksheetOptions is written before the new sheet, so
			// the previous sheet must already be fully closed.
			lstrData="<Worksheet ss:Name=\""+SecurityElement.Escape(workSheetName)+"\">\r\n";
			lstrData+="<Table>\r\n";
			return lstrData;
		}


        /// <summary>
        /// 本函數用來加入第一與第二欄的格式,
        /// 如果下一欄有特別變更,再用下列函數來add column
        /// </summary>
        /// <param name="columnIndex">欄位索引值,通常都是零或一</param>
        /// <param name="width">本欄的寬度</param>
        /// <returns></returns>
        public string SetWorkSheetColumnWidth(int columnIndex, float width)
        {
            // Indexes 0 and 1 both emit a Column with no ss:Index, so it lands in the next column
            // position; any other index pins it with an explicit ss:Index, e.g. 4 gives
            // ss:Index="4".
            if (columnIndex == 0 || columnIndex == 1)
                return "<Column ss:AutoFitWidth=\"0\" ss:Width=\"" + width.ToString() + "\"/>\r\n";
            else
                return "<Column ss:Index=\"" + columnIndex.ToString() + "\" ss:AutoFitWidth=\"0\" ss:Width=\"" + width.ToString() + "\"/>\r\n";
        }

        /// <summary>
        /// 本函數用來加入特定欄的格式
        /// </summary>
        /// <param name="columnIndex">欄位索引值,通常都是零或一</param>
        /// <param name="styleID">本欄的style id</param>
        /// <param name="autoFitWidth">autoFit的值(Default=0)</param>
        /// <param name="width">本欄的寬度</param>
        /// <returns></returns>
        public string SetWorkSheetColumnWidth(int columnIndex, string styleID, float autoFitWidth, float width)
        {
            if (columnIndex == 0 || columnIndex == 1)
                return "<Column ss:StyleID=\"" + styleID + "\" ss:AutoFitWidth=\"" + autoFitWidth.ToString() + "\" ss:Width=\"" + width.ToString() + "\"/>\r\n";
            else
                return "<Column ss:StyleID=\"" + styleID + "\" ss:Index=\"" + columnIndex.ToString() + "\" ss:AutoFitWidth=\"" + autoFitWidth.ToString() + "\" ss:Width=\"" + width.ToString() + "\"/>\r\n";
        }

        /// <summary>
        /// 本函數用來增加一列資料,或是強制換行動作，
        /// 但千萬注意不要因為加了樣式而破壞了預設值否則就無法用了
        /// </summary>
        /// <param name="rowIndex">列索引</param>
        /// <param name="rowHeight">列的高度</param>
        /// <returns></returns>
        public string CreateWorkSheetNewRow(int rowIndex, float rowHeight)
        {
            StringBuilder lstrData = new StringBuilder();
            lstrData.Append("<Row");
            // Rows at index 0 or 1 get no ss:Index and follow the previous row; an index above 1
            // places the row explicitly, so skipped indexes leave empty rows.
            if (rowIndex > 1)
                lstrData.Append(" ss:Index=\"" + rowIndex.ToString() + "\"");
            // A height of 1 or more writes a fixed ss:Height with AutoFitHeight 0; below 1, such
            // as 0, no height is written and the row auto-fits instead.
            if (rowHeight >= 1)
                lstrData.Append(" ss:AutoFitHeight=\"0\" ss:Height=\"" + rowHeight.ToString() + "\">\r\n");
            else
                lstrData.Append(" ss:AutoFitHeight=\"1\">\r\n");
            return lstrData.ToString();
        }

        /// <summary>
        /// 本函數用來增加一欄資料
        /// </summary>
        /// <param name="cellIndex">索引欄位</param>
        /// <param name="mergeCell">合併的列數或行數,小於1則不合併</param>
        /// <param name="merge">合併方向,MergeDown為向下合併,其他為橫向合併</param>
        /// <param name="styleID">本欄的style id</param>
        /// <param name="formula">其他的函數如sum c1:c2+B1之類</param>
        /// <param name="cellType">本欄資料的型別</param>
        /// <param name="data">本欄資料</param>
        /// <returns></returns>
        public string CreateWorkSheetNewCell(int cellIndex, int mergeCell, string merge, string styleID, string formula, string cellType, string data)
        {
            StringBuilder lstrData = new StringBuilder();
            lstrData.Append("<Cell");
            // MergeDown or MergeAcross counts the extra cells beyond this one, so 2 spans three
            // cells; any merge string other than exactly "MergeDown" merges across.
            if (mergeCell >= 1)
                if (merge == "MergeDown")
                    lstrData.Append(" ss:MergeDown=\"" + mergeCell.ToString() + "\"");
                else
                    lstrData.Append(" ss:MergeAcross=\"" + mergeCell.ToString() + "\"");
            // Like rows, index 0 or 1 lets the cell follow the previous one; a higher index skips
            // ahead, leaving blank cells between.
            if (cellIndex > 1)
                lstrData.Append(" ss:Index=\"" + cellIndex.ToString() + "\"");
            // Empty strings mean "not set" here; styleID, formula, cellType and data are compared
            // with "", so they are expected to be non-null.
            if (styleID != "")
                lstrData.Append(" ss:StyleID=\"" + styleID + "\"");
            // The formula and data are escaped, so quotes, ampersands or angle brackets in them
            // keep the markup valid.
            if (formula != "")
                lstrData.Append(" ss:Formula=\"" + SecurityElement.Escape(formula) + "\"");
            // A Data element is left out only when both type and data are empty; empty data with a
            // type still writes an empty Data of that type.
            if (cellType == "" && data == "")
                lstrData.Append("></Cell>\r\n");
            else
                lstrData.Append("><Data ss:Type=\"" + cellType + "\">" + SecurityElement.Escape(data) + "</Data></Cell>\r\n");

            return lstrData.ToString();
        }

        /// <summary>
        /// 此函數是用來關閉列的,必須要跟著create new row函數
        /// </summary>
        /// <returns></returns>
        public string CreateWorkSheetCloseRow()
        {
            return "</Row>\r\n";
        }

        /// <summary>
        /// 此函數是用來關閉表格的,
        /// </summary>
        /// <returns></returns>
        public string CloseTable()
        {
            return "</Table>\r\n";
        }

        /// <summary>
        /// 此函數是用來處理active row的啟始頁動作,這裡的Pane Number是3
        /// </summary>
        /// <param name="TopRowVisible">上視訊列</param>
        /// <param name="LeftColumnVisible">左視訊欄</param>
        /// <param name="ActiveRow">動作行索引</param>
        /// <param name="ActiveCol">動作列索引</param>
        /// <returns></returns>
        public string CreateActiveRow(int TopRowVisible, int LeftColumnVisible, int ActiveRow, int ActiveCol)
        {
            string lstrData = null;
            // Starts from null; += on a null string treats it as empty, so the text begins with
            // the first tag.
            lstrData += "  <WorksheetOptions xmlns=\"urn:schemas-microsoft-com:office:excel\">\r\n";
            lstrData += "   <Selected/>\r\n";
            lstrData += "   <TopRowVisible>" + TopRowVisible.ToString() + "</TopRowVisible>\r\n";
            lstrData += "   <LeftColumnVisible>" + LeftColumnVisible + "</LeftColumnVisible>\r\n";
            lstrData += "   <Panes>\r\n";
            lstrData += "    <Pane>\r\n";
            // Pane number 3 is the fixed pane these settings apply to; ActiveRow and ActiveCol are
            // written exactly as passed.
            lstrData += "     <Number>3</Number>\r\n";
            lstrData += "     <ActiveRow>" + ActiveRow + "</ActiveRow>\r\n";
            lstrData += "     <ActiveCol>" + ActiveCol + "</ActiveCol>\r\n";
            lstrData += "    </Pane>\r\n";
            lstrData += "   </Panes>\r\n";
            lstrData += "   <ProtectObjects>False</ProtectObjects>\r\n";
            lstrData += "   <ProtectScenarios>False</ProtectScenarios>\r\n";
            lstrData += "  </WorksheetOptions>\r\n";
            return lstrData;
        }


        /// <summary>
        /// 此函式是用來關閉工作表的
        /// </summary>
        /// <returns></returns>
        public string CloseWorkSheet()
        {
            // Like the other closing pieces, this relies on the caller matching every open
            // Worksheet, Table and Row in order.
            return "</Worksheet>\r\n";
        }

        /// <summary>
        /// 此函數是用來關閉活頁簿的
        /// </summary>
        /// <returns></returns>
        public string CloseWorkBook()
        {
            // No trailing line break, since this is meant to be the last piece of the file.
            return "</Workbook>";
        }
        #endregion
    }
}
