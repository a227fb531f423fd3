/*
 * Builds an .xlsx quantity list from the checked product quantities and levels with NPOI, saves it
 * and opens it. The public Export gets a path and hands off to the internal Export, which picks
 * one of three layouts from the settings. A row index and a running position number are passed by
 * ref through CreateGroups, CreateGroup and CreateDataRows. Groups are sorted by product group
 * order, and rows by product type then part number. _dataStyle is shared by the data rows and is
 * rebuilt for each workbook, so it must be set before any row is written.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;

namespace ZALLATRA.Logic.ExportToExcel
{
    public class ExportToExcelLogic
    {
        private readonly IRevitLogic _revitLogic;
        /// <summary>
        /// Reloaded at the start of every export, then read for the grouping, splitting and reserve
        /// quantity flags.
        /// </summary>
        private readonly AppSettings _settings;
        /// <summary>
        /// One style per workbook, created in the internal Export and put on every data cell; NPOI
        /// styles belong to the workbook that made them, so one export cannot reuse another's.
        /// </summary>
        private ICellStyle _dataStyle;

        public ExportToExcelLogic(IRevitLogic revitLogic, AppSettings settings)
        {
            _revitLogic = revitLogic;
            _settings = settings;
        }

        public void Export(IReadOnlyCollection<ProductQuantity> items, IEnumerable<LevelProxy> levels)
        {
            // A null list ends the export before any save path is asked for.
            if (items == null)
            {
                return;
            }

            // The document path is handed to GetSaveFilePath together with the Excel filter and
            // extension.
            var path = _revitLogic.GetDocumentPath();
            var filePath = FileDialogUtils.GetSaveFilePath(FileDialogUtils.ExcelFilesFilter, path, FileDialogUtils.ExcelExtension);

            // Null or blank means no path was chosen, so nothing is written or opened.
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return;
            }

            Export(items, levels, filePath);
            // The file is opened only after Save has written and closed the workbook.
            StartExcel(filePath);
        }

        /// <summary>
        /// Writes the workbook to filePath. Export calls this after its save dialog.
        /// </summary>
        internal void Export(IReadOnlyCollection<ProductQuantity> items, IEnumerable<LevelProxy> levels, string filePath)
        {
            // Unchecked items are dropped here, so every layout below sees only checked ones;
            // ToArray lets the result be enumerated again for each level.
            items = items.Where(x => x.IsChecked).ToArray();
            // Ascending elevation orders the sheets or level blocks from lowest to highest; for
            // example, elevations 10000, 0 and 6000 come out as 0, 6000, 10000.
            levels = levels.OrderBy(x => x.Elevation);

            _settings.Load();

            var workbook = new XSSFWorkbook();
            var font = workbook.CreateFont();
            _dataStyle = workbook.CreateCellStyle();
            _dataStyle.SetFont(font);

            // Per-level mode when the grouping flag is on; otherwise all levels are combined on
            // one sheet.
            if (_settings is { IsGroupByLevels: true })
            {
                if (_settings.IsSplitBySheets)
                {
                    // One sheet per level, each with its own header and with positions restarting
                    // at 1; a level with no matching items still gets a sheet with only the header
                    // row.
                    foreach (var level in levels)
                    {
                        var sheet = Sheet(workbook, level.Name, out var rowIndex);
                        var itemIndex = 1;
                        CreateGroups(sheet, items, level.Id, ref rowIndex, ref itemIndex);
                        AutoSizeColumns(sheet);
                    }
                }
                else
                {
                    // Single sheet with level header rows between the blocks; itemIndex keeps
                    // counting across levels, so positions run 1..N over the whole sheet.
                    var sheet = Sheet(workbook, "ЭСКМ", out var rowIndex);
                    var itemIndex = 1;
                    foreach (var level in levels)
                    {
                        CreateLevelHeader(sheet, level.Name, ref rowIndex);
                        CreateGroups(sheet, items, level.Id, ref rowIndex, ref itemIndex);
                    }
                    AutoSizeColumns(sheet);
                }
            }
            else
            {
                var sheet = Sheet(workbook, "ЭСКМ", out var rowIndex);
                var itemIndex = 1;
                // No level filter here: every checked item appears once and gets all level ids, so
                // its quantity and notes cover all levels together.
                CreateGroups(sheet, items, levels.Select(x => x.Id).ToArray(), ref rowIndex, ref itemIndex);
                AutoSizeColumns(sheet);
            }

            Save(workbook, filePath);
        }

        private static ISheet Sheet(IWorkbook workbook, string name, out int rowIndex)
        {
            name = VerifySheetName(workbook, name);
            var sheet = workbook.CreateSheet(name);
            // Freezes the first row so the header stays visible while the sheet scrolls.
            sheet.CreateFreezePane(0, 1);
            // Leaves rowIndex at 1, the first row below the header.
            CreateSheetHeader(sheet, out rowIndex);
            return sheet;
        }

        /// <summary>
        /// Writes nine header cells in columns 0 to 8. Data rows and level headers use the same
        /// column layout, and AutoSizeColumns reads its column count from this row.
        /// </summary>
        private static void CreateSheetHeader(ISheet sheet, out int rowIndex)
        {
            rowIndex = 0;
            var columnIndex = 0;

            var headerRow = sheet.CreateRow(rowIndex++);
            headerRow.CreateCell(columnIndex++).SetCellValue(UILocalization.Quantity_Header_Position);
            headerRow.CreateCell(columnIndex++).SetCellValue(UILocalization.Quantity_Header_Name);
            headerRow.CreateCell(columnIndex++).SetCellValue(UILocalization.Quantity_Header_TypeMark);
            headerRow.CreateCell(columnIndex++).SetCellValue(UILocalization.Quantity_Header_PartNumber);
            headerRow.CreateCell(columnIndex++).SetCellValue(UILocalization.Quantity_Header_Distributor);
            headerRow.CreateCell(columnIndex++).SetCellValue(UILocalization.Quantity_Header_Units);
            headerRow.CreateCell(columnIndex++).SetCellValue(UILocalization.Quantity_Header_Count);
            headerRow.CreateCell(columnIndex++).SetCellValue(UILocalization.Quantity_Header_Weight);
            headerRow.CreateCell(columnIndex).SetCellValue(UILocalization.Quantity_Header_Notes);
            
            SetSheetHeaderStyle(headerRow);
        }

        /// <summary>
        /// Per-level overload: keeps only items that have an entry for levelId and passes a
        /// one-element id array, so quantities and notes come from that level only.
        /// </summary>
        private void CreateGroups(ISheet sheet, IEnumerable<ProductQuantity> items, long levelId, ref int rowIndex, ref int itemIndex)
        {
            // ref parameters cannot be captured by a lambda, so the indexes are copied into
            // locals, moved on inside the ForEach callback and written back at the end.
            var lambdaRowIndex = rowIndex;
            var lambdaItemIndex = itemIndex;
            items
                .Where(x => x.LevelProductQuantities.ContainsKey(levelId))
                .GroupBy(x => ProductQuantity.GetProductGroup(x.ProductType))
                .OrderBy(x => x.Key.order)
                .ForEach(x =>
                {
                    CreateGroup(
                        sheet,
                        x.Key.name,
                        new [] { levelId },
                        x
                            .OrderBy(p => p.ProductType)
                            .ThenBy(p => p.Product.PartNr),
                        ref lambdaRowIndex,
                        ref lambdaItemIndex);
                });
            // Without this write-back the caller would reuse row numbers and overwrite the rows
            // just created.
            rowIndex = lambdaRowIndex;
            itemIndex = lambdaItemIndex;
        }

        /// <summary>
        /// All-levels overload: same grouping and ordering, but no level filter, and the full id
        /// array goes to every row.
        /// </summary>
        private void CreateGroups(ISheet sheet, IEnumerable<ProductQuantity> items, long[] levelIds, ref int rowIndex, ref int itemIndex)
        {
            var lambdaRowIndex = rowIndex;
            var lambdaItemIndex = itemIndex;
            items
                .GroupBy(x => ProductQuantity.GetProductGroup(x.ProductType))
                .OrderBy(x => x.Key.order)
                .ForEach(x =>
                {
                    CreateGroup(
                        sheet,
                        x.Key.name,
                        levelIds,
                        x
                            .OrderBy(p => p.ProductType)
                            .ThenBy(p => p.Product.PartNr),
                        ref lambdaRowIndex,
                        ref lambdaItemIndex);
                });
            rowIndex = lambdaRowIndex;
            itemIndex = lambdaItemIndex;
        }

        private void CreateGroup(ISheet sheet, string groupName, long[] levelIds, IEnumerable<ProductQuantity> items, ref int rowIndex, ref int itemIndex)
        {
            CreateGroupHeader(sheet, groupName, ref rowIndex);
            CreateDataRows(sheet, items, levelIds, ref rowIndex, ref itemIndex);
        }

        private void CreateDataRows(ISheet sheet, IEnumerable<ProductQuantity> items, long[] levelIds, ref int rowIndex, ref int itemIndex)
        {
            foreach (var item in items)
            {
                // Post-increment: the row gets the current values, then both counters move on by
                // one. For example, row 5 with position 3 leaves rowIndex 6 and itemIndex 4.
                CreateDataRow(sheet, item, rowIndex++, itemIndex++, levelIds);
            }
        }

        private static void CreateLevelHeader(ISheet sheet, string header, ref int rowIndex)
        {
            // Nine cells match the header width, so the level style fills the whole row; the level
            // name goes in column 1, under the Name header.
            const int totalHeaderCells = 9;
            var levelHeaderRow = sheet.CreateRow(rowIndex++);
            for (var i = 0; i < totalHeaderCells; ++i)
            {
                levelHeaderRow.CreateCell(i);
            }
            levelHeaderRow.GetCell(1).SetCellValue(header);

            SetLevelHeaderStyle(levelHeaderRow);
        }

        private static void CreateGroupHeader(ISheet sheet, string header, ref int rowIndex)
        {
            // Only column 1 gets a cell, so the bold underlined style covers just the group name.
            var headerRow = sheet.CreateRow(rowIndex++);
            var cell = headerRow.CreateCell(1);
            cell.SetCellValue(header);

            SetGroupHeaderStyle(cell);
        }

        private void CreateDataRow(ISheet sheet, ProductQuantity item, int rowIndex, int itemIndex, long[] levelIds)
        {
            // The reserve flag and the level ids go to GetQuantity and GetNotes, so the same item
            // can show different values on different level sheets.
            var count = item.GetQuantity(_settings.IsReserveQuantity, levelIds);
            var note = item.GetNotes(levelIds);

            var columnIndex = 0;
            var dataRow = sheet.CreateRow(rowIndex);
            dataRow.CreateCell(columnIndex++).SetCellValue(itemIndex);
            dataRow.CreateCell(columnIndex++).SetCellValue(item.Product?.Description);
            dataRow.CreateCell(columnIndex++).SetCellValue(item.Product?.Type);
            dataRow.CreateCell(columnIndex++).SetCellValue(item.Product?.PartNr);
            // Every row gets the same literal text in the distributor column.
            dataRow.CreateCell(columnIndex++).SetCellValue("Sample Distributor LLC");
            dataRow.CreateCell(columnIndex++).SetCellValue(item.Product?.Unit);
            dataRow.CreateCell(columnIndex++).SetCellValue(count);
            // With no product, or a weight of zero or less, column 7 gets no cell; the index still
            // moves on, so the notes land in column 8 under their header.
            if (item.Product is { Weight: > 0 })
            {
                dataRow.CreateCell(columnIndex++).SetCellValue(item.Product.Weight);
            }
            else
            {
                columnIndex++;
            }
            dataRow.CreateCell(columnIndex).SetCellValue(note);

            // Only cells that exist get the data style, so a skipped weight cell stays unstyled.
            SetDataRowStyle(dataRow);
        }

        private static void AutoSizeColumns(ISheet sheet)
        {
            // The column count comes from the header row's LastCellNum, which is 9 for its nine
            // cells.
            for (var i = 0; i < sheet.GetRow(0).LastCellNum; i++)
            {
                try
                {
                    sheet.AutoSizeColumn(i);
                }
                catch (Exception)
                {
                    // If autosizing throws, fixed widths are used instead. NPOI widths are in
                    // 1/256 of a character, so 256 * 70 is about 70 characters. Columns 0, 5 and 7
                    // keep their current width.
                    sheet.SetColumnWidth(i, i switch
                    {
                        1 => 256 * 70, // 17920
                        2 => 256 * 12, // 3072
                        3 => 256 * 20, // 5120
                        4 => 256 * 45, // 11520
                        6 => 256 * 12, // 3072
                        8 => 256 * 20, // 5120
                        _ => sheet.GetColumnWidth(i)
                    });
                }
            }
        }

        private static void SetSheetHeaderStyle(IRow headerRow)
        {
            var workbook = headerRow.Sheet.Workbook;
            // Each call makes a new font and style, so each sheet adds one pair to the workbook.
            var headerFont = (XSSFFont)workbook.CreateFont();
            XSSFCellStyle headerStyle = (XSSFCellStyle)workbook.CreateCellStyle();

            headerFont.SetColor(new XSSFColor(new byte[] { 0xFF, 0xFF, 0xFF }));
            headerFont.IsBold = true;
            headerStyle.Alignment = HorizontalAlignment.Center;
            headerStyle.VerticalAlignment = VerticalAlignment.Center;
            headerStyle.FillForegroundXSSFColor = new XSSFColor(new byte[] { 0x15, 0x40, 0x94 });
            headerStyle.FillPattern = FillPattern.SolidForeground;
            headerStyle.SetFont(headerFont);

            // Row height is in twentieths of a point, so 600 is 30 points.
            headerRow.Height = 600;
            headerRow.Cells.ForEach(cell => cell.CellStyle = headerStyle);
        }

        private static void SetLevelHeaderStyle(IRow headerRow)
        {
            var workbook = headerRow.Sheet.Workbook;
            // A new font and style are made for every level header row, not shared between them.
            var headerFont = (XSSFFont)workbook.CreateFont();
            XSSFCellStyle headerStyle = (XSSFCellStyle)workbook.CreateCellStyle();

            headerFont.IsBold = true;
            headerStyle.FillForegroundXSSFColor = new XSSFColor(new byte[] { 0xE7, 0xE6, 0xE6 });
            headerStyle.FillPattern = FillPattern.SolidForeground;
            headerStyle.SetFont(headerFont);

            headerRow.Cells.ForEach(cell => cell.CellStyle = headerStyle);
        }

        private static void SetGroupHeaderStyle(ICell cell)
        {
            var workbook = cell.Sheet.Workbook;
            var headerFont = workbook.CreateFont();
            var headerStyle = workbook.CreateCellStyle();

            headerFont.IsBold = true;
            headerFont.Underline = FontUnderlineType.Single;
            headerStyle.SetFont(headerFont);

            cell.CellStyle = headerStyle;
        }

        private void SetDataRowStyle(IRow dataRow)
        {
            dataRow.Cells.ForEach(cell => cell.CellStyle = _dataStyle);
        }

        private static void Save(IWorkbook workbook, string path)
        {
            // FileMode.Create overwrites any file already at path.
            using var file = new FileStream(path, FileMode.Create);
            workbook.Write(file, false);
            file.Close();
            workbook.Close();
        }

        private static void StartExcel(string path)
        {
            using var process = new Process
            {
                StartInfo = new ProcessStartInfo( path )
                {
                    UseShellExecute = true
                }
            };
            // Disposing the Process object afterwards does not close the program that was started.
            process.Start();
        }

        private static string VerifySheetName(IWorkbook workbook, string suggestedName)
        {
            const int maxExcelSheetNameLength = 30;

            // Slashes are not allowed in sheet names, so they become hyphens.
            suggestedName = suggestedName
                .Replace('/', '-')
                .Replace('\\', '-');

            if (suggestedName.Length <= maxExcelSheetNameLength)
            {
                return suggestedName;
            }

            // A long name is cut to 26 characters and given a "-n" suffix, where n is one plus the
            // number of sheets whose names already start with that stem. Example: two 40-character
            // level names with the same first 26 characters become stem-1 and then stem-2, each 28
            // characters long.
            suggestedName = suggestedName.Substring(0, maxExcelSheetNameLength - 4);
            var number = GetSimilarSheetNamesNumber(suggestedName);
            suggestedName += $"-{number}";

            return suggestedName;

            int GetSimilarSheetNamesNumber(string nameBase)
            {
                var number = 1;
                for (var i = 0; i < workbook.NumberOfSheets; i++)
                {
                    if (workbook.GetSheetAt(i).SheetName.StartsWith(nameBase))
                    {
                        number++;
                    }
                }

                return number;
            }
        }
    }
}
