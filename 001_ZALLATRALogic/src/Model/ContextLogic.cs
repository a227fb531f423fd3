/*
 * Connects the add-in's shared Context with the IRevitLogic bridge. It builds a family list from
 * the family files on disk, classifies each family through the static name tables, filters
 * families by cable tray type or mounting mode, creates, selects and parses cable tray types, and
 * persists user settings. The constructor hands the same Context object to the Revit side, so both
 * read and change one shared state. The family queries read Context.Families rather than the disk,
 * so they only see families already placed there, while GetAllFamilies builds a new list from the
 * directory on every call. Most Update methods write Context.Settings and call Save only when the
 * value actually changes.
 */
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.ExportToExcel;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Path = System.IO.Path;

namespace ZALLATRA.Logic.Model
{
    /// <summary>
    /// An instance made by Clone has no Context and no Settings until a caller assigns Context.
    /// Every method that reads Context throws NullReferenceException before that.
    /// </summary>
    public class ContextLogic
    {
        /// <summary>
        /// Cable tray type Id to the names of the fitting families allowed for it, read only by
        /// IsCompatible. A type whose Id is not a key here gets no compatible fittings of any kind.
        /// KP and KP-P share an identical list. Names are compared exactly, so a one-character
        /// difference from the file name hides the fitting.
        /// </summary>
        private static readonly Dictionary<string, string[]> TypeFittings =
            new Dictionary<string, string[]>
            {
                // KP - Короб (Channel Cable Tray)
                ["KP"] = new[]
                {
                    "ZALLATRA_01_Короб_СВАРКА_Поворот_Вертикальный",
                    "ZALLATRA_01_Короб_СВАРКА_Поворот_Горизонтальный",
                    "ZALLATRA_01_Короб_КТ_Тройник",
                    "ZALLATRA_01_Короб_КУВ_Верх_Поворот_Вертикальный",
                    "ZALLATRA_01_Короб_КУГ_Поворот_Горизонтальный",
                    "ZALLATRA_01_Короб_КУН_Низ_Поворот_Вертикальный",
                    "ZALLATRA_01_Короб_КЧ_Крестовина",
                    "ZALLATRA_01_Короб_СП_Переход"
                },
                // KP-P - Короб перфорированный (Channel Cable Tray Perforated)
                ["KP-P"] = new[]
                {
                    "ZALLATRA_01_Короб_СВАРКА_Поворот_Вертикальный",
                    "ZALLATRA_01_Короб_СВАРКА_Поворот_Горизонтальный",
                    "ZALLATRA_01_Короб_КТ_Тройник",
                    "ZALLATRA_01_Короб_КУВ_Верх_Поворот_Вертикальный",
                    "ZALLATRA_01_Короб_КУГ_Поворот_Горизонтальный",
                    "ZALLATRA_01_Короб_КУН_Низ_Поворот_Вертикальный",
                    "ZALLATRA_01_Короб_КЧ_Крестовина",
                    "ZALLATRA_01_Короб_СП_Переход"
                },
                // LP - Лоток (Ladder Cable Tray)
                ["LP"] = new[]
                {
                    "ZALLATRA_01_Лоток_50-100_СВАРКА_Поворот_Вертикальный",
                    "ZALLATRA_01_Лоток_50-100_СВАРКА_Поворот_Горизонтальный",
                    "ZALLATRA_01_Лоток_50-100_СЛУ_Поворот_Вертикальный",
                    "ZALLATRA_01_Лоток_50-100_СЛ_Поворот_Горизонтальный",
                    "ZALLATRA_01_Лоток_50-100_СВ_Верх_Поворот_Вертикальный",
                    "ZALLATRA_01_Лоток_50-100_СВ_Низ_Поворот_Вертикальный",
                    "ZALLATRA_01_Лоток_50-100_СГ_Поворот_Горизонтальный",
                    "ZALLATRA_01_Лоток_50-100_СО_Тройник",
                    "ZALLATRA_01_Лоток_50-100_СПЛ_Переход",
                    "ZALLATRA_01_Лоток_50-100_СР_Крестовина"
                },
                // LP-60 - Лоток 60 (Ladder Cable Tray 60)
                ["LP-60"] = new[]
                {
                    "ZALLATRA_01_Лоток-60_СВАРКА_Поворот_Вертикальный",
                    "ZALLATRA_01_Лоток-60_СВАРКА_Поворот_Горизонтальный",
                    "ZALLATRA_01_Лоток-60_ЛПВ_Поворот_Вертикальный",
                    "ZALLATRA_01_Лоток-60_ЛПВ_Поворот_Вертикальный_Смещение",
                    "ZALLATRA_01_Лоток-60_ЛПВУ_Поворот_Вертикальный",
                    "ZALLATRA_01_Лоток-60_ЛПГ_Поворот_Горизонтальный",
                    "ZALLATRA_01_Лоток-60_ЛПК_Крестовина",
                    "ZALLATRA_01_Лоток-60_ЛПТ_Тройник",
                    "ZALLATRA_01_Лоток-60_СПЛП_Переход",
                    "ZALLATRA_01_Лоток-60_СУ_Поворот_Вертикальный",
                    "ZALLATRA_01_Лоток-60_СУ_Поворот_Горизонтальный"
                },
                // LPZ - Лоток ЛПЗ (Ladder Tray ЛПЗ)
                ["LPZ"] = new[]
                {
                    "ZALLATRA_01_Лоток_ЛПЗ_СВАРКА_Поворот_Вертикальный",
                    "ZALLATRA_01_Лоток_ЛПЗ_СВАРКА_Поворот_Горизонтальный",
                    "ZALLATRA_01_Лоток_ЛПЗ_КВВЗ_Верх_Поворот_Вертикальный",
                    "ZALLATRA_01_Лоток_ЛПЗ_КВНЗ_Низ_Поворот_Вертикальный",
                    "ZALLATRA_01_Лоток_ЛПЗ_КГЗ_Поворот_Горизонтальный",
                    "ZALLATRA_01_Лоток_ЛПЗ_КРЗ_Крестовина",
                    "ZALLATRA_01_Лоток_ЛПЗ_СПЗ_Переход",
                    "ZALLATRA_01_Лоток_ЛПЗ_ТОЗ_Тройник"
                }
            };

        /// <summary>
        /// Family name to part type, read only by GetAllFamilies. A name missing here gets
        /// PartTypeProxy.Unknown and then matches none of the fitting queries, except the
        /// ZALLATRA_02_ assemblies, which get ChannelCableTrayMultiPort as mounting families. The spelling must
        /// stay in step with TypeFittings, since a fitting appears only if both tables list it.
        /// </summary>
        private static readonly Dictionary<string, PartTypeProxy> FamilyPartTypes =
            new Dictionary<string, PartTypeProxy>
            {
                // Короб (Channel Cable Tray)
                ["ZALLATRA_01_Короб_КТ_Тройник"] = PartTypeProxy.ChannelCableTrayTee,
                ["ZALLATRA_01_Короб_КУВ_Верх_Поворот_Вертикальный"] = PartTypeProxy.ChannelCableTrayVerticalElbow,
                ["ZALLATRA_01_Короб_КУГ_Поворот_Горизонтальный"] = PartTypeProxy.ChannelCableTrayElbow,
                ["ZALLATRA_01_Короб_КУН_Низ_Поворот_Вертикальный"] = PartTypeProxy.ChannelCableTrayVerticalElbow,
                ["ZALLATRA_01_Короб_КЧ_Крестовина"] = PartTypeProxy.ChannelCableTrayCross,
                ["ZALLATRA_01_Короб_СП_Переход"] = PartTypeProxy.ChannelCableTrayTransition,
                ["ZALLATRA_01_Короб_СВАРКА_Поворот_Вертикальный"] = PartTypeProxy.ChannelCableTrayVerticalElbow,
                ["ZALLATRA_01_Короб_СВАРКА_Поворот_Горизонтальный"] = PartTypeProxy.ChannelCableTrayElbow,

                // Лоток-60 (Ladder Cable Tray)
                ["ZALLATRA_01_Лоток-60_ЛПВ_Поворот_Вертикальный"] = PartTypeProxy.LadderCableTrayVerticalElbow,
                ["ZALLATRA_01_Лоток-60_ЛПВ_Поворот_Вертикальный_Смещение"] = PartTypeProxy.LadderCableTrayVerticalElbow,
                ["ZALLATRA_01_Лоток-60_ЛПВУ_Поворот_Вертикальный"] = PartTypeProxy.LadderCableTrayVerticalElbow,
                ["ZALLATRA_01_Лоток-60_ЛПГ_Поворот_Горизонтальный"] = PartTypeProxy.LadderCableTrayElbow,
                ["ZALLATRA_01_Лоток-60_ЛПК_Крестовина"] = PartTypeProxy.LadderCableTrayCross,
                ["ZALLATRA_01_Лоток-60_ЛПТ_Тройник"] = PartTypeProxy.LadderCableTrayTee,
                ["ZALLATRA_01_Лоток-60_СПЛП_Переход"] = PartTypeProxy.LadderCableTrayTransition,
                ["ZALLATRA_01_Лоток-60_СУ_Поворот_Вертикальный"] = PartTypeProxy.LadderCableTrayVerticalElbow,
                ["ZALLATRA_01_Лоток-60_СУ_Поворот_Горизонтальный"] = PartTypeProxy.LadderCableTrayElbow,
                ["ZALLATRA_01_Лоток-60_СВАРКА_Поворот_Вертикальный"] = PartTypeProxy.LadderCableTrayVerticalElbow,
                ["ZALLATRA_01_Лоток-60_СВАРКА_Поворот_Горизонтальный"] = PartTypeProxy.LadderCableTrayElbow,

                // Лоток 50-100 (Ladder Cable Tray)
                ["ZALLATRA_01_Лоток_50-100_СВ_Верх_Поворот_Вертикальный"] = PartTypeProxy.LadderCableTrayVerticalElbow,
                ["ZALLATRA_01_Лоток_50-100_СВ_Низ_Поворот_Вертикальный"] = PartTypeProxy.LadderCableTrayVerticalElbow,
                ["ZALLATRA_01_Лоток_50-100_СГ_Поворот_Горизонтальный"] = PartTypeProxy.LadderCableTrayElbow,
                ["ZALLATRA_01_Лоток_50-100_СО_Тройник"] = PartTypeProxy.LadderCableTrayTee,
                ["ZALLATRA_01_Лоток_50-100_СПЛ_Переход"] = PartTypeProxy.LadderCableTrayTransition,
                ["ZALLATRA_01_Лоток_50-100_СР_Крестовина"] = PartTypeProxy.LadderCableTrayCross,
                ["ZALLATRA_01_Лоток_50-100_СВАРКА_Поворот_Вертикальный"] = PartTypeProxy.LadderCableTrayVerticalElbow,
                ["ZALLATRA_01_Лоток_50-100_СВАРКА_Поворот_Горизонтальный"] = PartTypeProxy.LadderCableTrayElbow,
                ["ZALLATRA_01_Лоток_50-100_СЛ_Поворот_Горизонтальный"] = PartTypeProxy.LadderCableTrayElbow,
                ["ZALLATRA_01_Лоток_50-100_СЛУ_Поворот_Вертикальный"] = PartTypeProxy.LadderCableTrayVerticalElbow,

                // Лоток ЛПЗ (Ladder Tray ЛПЗ)
                ["ZALLATRA_01_Лоток_ЛПЗ_КВВЗ_Верх_Поворот_Вертикальный"] = PartTypeProxy.LadderCableTrayVerticalElbow,
                ["ZALLATRA_01_Лоток_ЛПЗ_КВНЗ_Низ_Поворот_Вертикальный"] = PartTypeProxy.LadderCableTrayVerticalElbow,
                ["ZALLATRA_01_Лоток_ЛПЗ_КГЗ_Поворот_Горизонтальный"] = PartTypeProxy.LadderCableTrayElbow,
                ["ZALLATRA_01_Лоток_ЛПЗ_КРЗ_Крестовина"] = PartTypeProxy.LadderCableTrayCross,
                ["ZALLATRA_01_Лоток_ЛПЗ_СПЗ_Переход"] = PartTypeProxy.LadderCableTrayTransition,
                ["ZALLATRA_01_Лоток_ЛПЗ_ТОЗ_Тройник"] = PartTypeProxy.LadderCableTrayTee,
                ["ZALLATRA_01_Лоток_ЛПЗ_СВАРКА_Поворот_Вертикальный"] = PartTypeProxy.LadderCableTrayVerticalElbow,
                ["ZALLATRA_01_Лоток_ЛПЗ_СВАРКА_Поворот_Горизонтальный"] = PartTypeProxy.LadderCableTrayElbow
            };

        /// <summary>
        /// Family name to preview bitmap, read by GetImage. The fitting families map to null on
        /// purpose. Their lookup therefore succeeds with null and never reaches the prefix
        /// fallback. Assembly names that differ only in the A suffix or the 4Level/NLevel ending
        /// share one bitmap. Every Assemblies resource is read once, when the class is first used.
        /// </summary>
        private static readonly Dictionary<string, Bitmap> FamilyImages = new Dictionary<string, Bitmap>
        {
            // Tray fitting families (ZALLATRA_01) - no images
            ["ZALLATRA_01_Короб_КТ_Тройник"] = null,
            ["ZALLATRA_01_Короб_КУВ_Верх_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Короб_КУГ_Поворот_Горизонтальный"] = null,
            ["ZALLATRA_01_Короб_КУН_Низ_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Короб_КЧ_Крестовина"] = null,
            ["ZALLATRA_01_Короб_СП_Переход"] = null,
            ["ZALLATRA_01_Короб_СВАРКА_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Короб_СВАРКА_Поворот_Горизонтальный"] = null,
            ["ZALLATRA_01_Лоток-60_ЛПВ_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Лоток-60_ЛПВ_Поворот_Вертикальный_Смещение"] = null,
            ["ZALLATRA_01_Лоток-60_ЛПВУ_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Лоток-60_ЛПГ_Поворот_Горизонтальный"] = null,
            ["ZALLATRA_01_Лоток-60_ЛПК_Крестовина"] = null,
            ["ZALLATRA_01_Лоток-60_ЛПТ_Тройник"] = null,
            ["ZALLATRA_01_Лоток-60_СПЛП_Переход"] = null,
            ["ZALLATRA_01_Лоток-60_СУ_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Лоток-60_СУ_Поворот_Горизонтальный"] = null,
            ["ZALLATRA_01_Лоток-60_СВАРКА_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Лоток-60_СВАРКА_Поворот_Горизонтальный"] = null,
            ["ZALLATRA_01_Лоток_50-100_СВ_Верх_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Лоток_50-100_СВ_Низ_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Лоток_50-100_СГ_Поворот_Горизонтальный"] = null,
            ["ZALLATRA_01_Лоток_50-100_СО_Тройник"] = null,
            ["ZALLATRA_01_Лоток_50-100_СПЛ_Переход"] = null,
            ["ZALLATRA_01_Лоток_50-100_СР_Крестовина"] = null,
            ["ZALLATRA_01_Лоток_50-100_СВАРКА_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Лоток_50-100_СВАРКА_Поворот_Горизонтальный"] = null,
            ["ZALLATRA_01_Лоток_50-100_СЛУ_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Лоток_50-100_СЛ_Поворот_Горизонтальный"] = null,
            ["ZALLATRA_01_Лоток_ЛПЗ_КВВЗ_Верх_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Лоток_ЛПЗ_КВНЗ_Низ_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Лоток_ЛПЗ_КГЗ_Поворот_Горизонтальный"] = null,
            ["ZALLATRA_01_Лоток_ЛПЗ_КРЗ_Крестовина"] = null,
            ["ZALLATRA_01_Лоток_ЛПЗ_СПЗ_Переход"] = null,
            ["ZALLATRA_01_Лоток_ЛПЗ_ТОЗ_Тройник"] = null,
            ["ZALLATRA_01_Лоток_ЛПЗ_СВАРКА_Поворот_Вертикальный"] = null,
            ["ZALLATRA_01_Лоток_ЛПЗ_СВАРКА_Поворот_Горизонтальный"] = null,

            // Assembly families (ZALLATRA_02) - use Assemblies resource
            // Ceiling-Floor families
            ["ZALLATRA_02_Assembly_01_Ceiling-Floor_STD_1S_4Level"] = Assemblies.Assembly01,
            ["ZALLATRA_02_Assembly_01_Ceiling-Floor_STD_1S_NLevel"] = Assemblies.Assembly01,
            ["ZALLATRA_02_Assembly_01A_Ceiling-Floor_STD_1S_4Level"] = Assemblies.Assembly01,
            ["ZALLATRA_02_Assembly_01A_Ceiling-Floor_STD_1S_NLevel"] = Assemblies.Assembly01,
            ["ZALLATRA_02_Assembly_02_Ceiling-Floor_STD_2S_4Level"] = Assemblies.Assembly02,
            ["ZALLATRA_02_Assembly_02_Ceiling-Floor_STD_2S_NLevel"] = Assemblies.Assembly02,
            ["ZALLATRA_02_Assembly_02A_Ceiling-Floor_STD_2S_4Level"] = Assemblies.Assembly02,
            ["ZALLATRA_02_Assembly_02A_Ceiling-Floor_STD_2S_NLevel"] = Assemblies.Assembly02,
            ["ZALLATRA_02_Assembly_03_Ceiling-Floor_STDT_1S_4Level"] = Assemblies.Assembly03,
            ["ZALLATRA_02_Assembly_03_Ceiling-Floor_STDT_1S_NLevel"] = Assemblies.Assembly03,
            ["ZALLATRA_02_Assembly_03A_Ceiling-Floor_STDT_1S_4Level"] = Assemblies.Assembly03,
            ["ZALLATRA_02_Assembly_03A_Ceiling-Floor_STDT_1S_NLevel"] = Assemblies.Assembly03,
            ["ZALLATRA_02_Assembly_04_Ceiling-Floor_STDT_2S_4Level"] = Assemblies.Assembly04,
            ["ZALLATRA_02_Assembly_04_Ceiling-Floor_STDT_2S_NLevel"] = Assemblies.Assembly04,
            ["ZALLATRA_02_Assembly_04A_Ceiling-Floor_STDT_2S_4Level"] = Assemblies.Assembly04,
            ["ZALLATRA_02_Assembly_04A_Ceiling-Floor_STDT_2S_NLevel"] = Assemblies.Assembly04,
            ["ZALLATRA_02_Assembly_05_Ceiling-Floor_ST_1S_4Level"] = Assemblies.Assembly05,
            ["ZALLATRA_02_Assembly_05_Ceiling-Floor_ST_1S_NLevel"] = Assemblies.Assembly05,
            ["ZALLATRA_02_Assembly_05A_Ceiling-Floor_ST_1S_4Level"] = Assemblies.Assembly05,
            ["ZALLATRA_02_Assembly_05A_Ceiling-Floor_ST_1S_NLevel"] = Assemblies.Assembly05,

            // Ceiling families
            ["ZALLATRA_02_Assembly_06_Ceiling_STD_1S_4Level"] = Assemblies.Assembly06,
            ["ZALLATRA_02_Assembly_06_Ceiling_STD_1S_NLevel"] = Assemblies.Assembly06,
            ["ZALLATRA_02_Assembly_06A_Ceiling_STD_1S_4Level"] = Assemblies.Assembly06,
            ["ZALLATRA_02_Assembly_06A_Ceiling_STD_1S_NLevel"] = Assemblies.Assembly06,
            ["ZALLATRA_02_Assembly_07_Ceiling_STD_2S_4Level"] = Assemblies.Assembly07,
            ["ZALLATRA_02_Assembly_07_Ceiling_STD_2S_NLevel"] = Assemblies.Assembly07,
            ["ZALLATRA_02_Assembly_07A_Ceiling_STD_2S_4Level"] = Assemblies.Assembly07,
            ["ZALLATRA_02_Assembly_07A_Ceiling_STD_2S_NLevel"] = Assemblies.Assembly07,
            ["ZALLATRA_02_Assembly_08_Ceiling_STDT_1S_4Level"] = Assemblies.Assembly08,
            ["ZALLATRA_02_Assembly_08_Ceiling_STDT_1S_NLevel"] = Assemblies.Assembly08,
            ["ZALLATRA_02_Assembly_08A_Ceiling_STDT_1S_4Level"] = Assemblies.Assembly08,
            ["ZALLATRA_02_Assembly_08A_Ceiling_STDT_1S_NLevel"] = Assemblies.Assembly08,
            ["ZALLATRA_02_Assembly_09_Ceiling_STDT_2S_4Level"] = Assemblies.Assembly09,
            ["ZALLATRA_02_Assembly_09_Ceiling_STDT_2S_NLevel"] = Assemblies.Assembly09,
            ["ZALLATRA_02_Assembly_09A_Ceiling_STDT_2S_4Level"] = Assemblies.Assembly09,
            ["ZALLATRA_02_Assembly_09A_Ceiling_STDT_2S_NLevel"] = Assemblies.Assembly09,
            ["ZALLATRA_02_Assembly_10_Ceiling_ST_1S_4Level"] = Assemblies.Assembly10,
            ["ZALLATRA_02_Assembly_10_Ceiling_ST_1S_NLevel"] = Assemblies.Assembly10,
            ["ZALLATRA_02_Assembly_10A_Ceiling_ST_1S_4Level"] = Assemblies.Assembly10,
            ["ZALLATRA_02_Assembly_10A_Ceiling_ST_1S_NLevel"] = Assemblies.Assembly10,
            ["ZALLATRA_02_Assembly_11_Ceiling_STD_1S_Stiff_4Level"] = Assemblies.Assembly11,
            ["ZALLATRA_02_Assembly_11_Ceiling_STD_1S_Stiff_NLevel"] = Assemblies.Assembly11,
            ["ZALLATRA_02_Assembly_11A_Ceiling_STD_1S_Stiff_4Level"] = Assemblies.Assembly11,
            ["ZALLATRA_02_Assembly_11A_Ceiling_STD_1S_Stiff_NLevel"] = Assemblies.Assembly11,
            ["ZALLATRA_02_Assembly_12_Ceiling_STDT_1S_Stiff_4Level"] = Assemblies.Assembly12,
            ["ZALLATRA_02_Assembly_12_Ceiling_STDT_1S_Stiff_NLevel"] = Assemblies.Assembly12,
            ["ZALLATRA_02_Assembly_12A_Ceiling_STDT_1S_Stiff_4Level"] = Assemblies.Assembly12,
            ["ZALLATRA_02_Assembly_12A_Ceiling_STDT_1S_Stiff_NLevel"] = Assemblies.Assembly12,
            ["ZALLATRA_02_Assembly_13_Ceiling_ST_1S_Stiff_4Level"] = Assemblies.Assembly13,
            ["ZALLATRA_02_Assembly_13_Ceiling_ST_1S_Stiff_NLevel"] = Assemblies.Assembly13,
            ["ZALLATRA_02_Assembly_13A_Ceiling_ST_1S_Stiff_4Level"] = Assemblies.Assembly13,
            ["ZALLATRA_02_Assembly_13A_Ceiling_ST_1S_Stiff_NLevel"] = Assemblies.Assembly13,

            // Floor families
            ["ZALLATRA_02_Assembly_14_Floor_STD_1S_4Level"] = Assemblies.Assembly14,
            ["ZALLATRA_02_Assembly_14_Floor_STD_1S_NLevel"] = Assemblies.Assembly14,
            ["ZALLATRA_02_Assembly_14A_Floor_STD_1S_4Level"] = Assemblies.Assembly14,
            ["ZALLATRA_02_Assembly_14A_Floor_STD_1S_NLevel"] = Assemblies.Assembly14,
            ["ZALLATRA_02_Assembly_15_Floor_STD_2S_4Level"] = Assemblies.Assembly15,
            ["ZALLATRA_02_Assembly_15_Floor_STD_2S_NLevel"] = Assemblies.Assembly15,
            ["ZALLATRA_02_Assembly_15A_Floor_STD_2S_4Level"] = Assemblies.Assembly15,
            ["ZALLATRA_02_Assembly_15A_Floor_STD_2S_NLevel"] = Assemblies.Assembly15,
            ["ZALLATRA_02_Assembly_16_Floor_STDT_1S_4Level"] = Assemblies.Assembly16,
            ["ZALLATRA_02_Assembly_16_Floor_STDT_1S_NLevel"] = Assemblies.Assembly16,
            ["ZALLATRA_02_Assembly_16A_Floor_STDT_1S_4Level"] = Assemblies.Assembly16,
            ["ZALLATRA_02_Assembly_16A_Floor_STDT_1S_NLevel"] = Assemblies.Assembly16,
            ["ZALLATRA_02_Assembly_17_Floor_STDT_2S_4Level"] = Assemblies.Assembly17,
            ["ZALLATRA_02_Assembly_17_Floor_STDT_2S_NLevel"] = Assemblies.Assembly17,
            ["ZALLATRA_02_Assembly_17A_Floor_STDT_2S_4Level"] = Assemblies.Assembly17,
            ["ZALLATRA_02_Assembly_17A_Floor_STDT_2S_NLevel"] = Assemblies.Assembly17,
            ["ZALLATRA_02_Assembly_18_Floor_ST_1S_4Level"] = Assemblies.Assembly18,
            ["ZALLATRA_02_Assembly_18_Floor_ST_1S_NLevel"] = Assemblies.Assembly18,
            ["ZALLATRA_02_Assembly_18A_Floor_ST_1S_4Level"] = Assemblies.Assembly18,
            ["ZALLATRA_02_Assembly_18A_Floor_ST_1S_NLevel"] = Assemblies.Assembly18,
            ["ZALLATRA_02_Assembly_19_Floor_STD_1S_Stiff_4Level"] = Assemblies.Assembly19,
            ["ZALLATRA_02_Assembly_19_Floor_STD_1S_Stiff_NLevel"] = Assemblies.Assembly19,
            ["ZALLATRA_02_Assembly_19A_Floor_STD_1S_Stiff_4Level"] = Assemblies.Assembly19,
            ["ZALLATRA_02_Assembly_19A_Floor_STD_1S_Stiff_NLevel"] = Assemblies.Assembly19,
            ["ZALLATRA_02_Assembly_20_Floor_STDT_1S_Stiff_4Level"] = Assemblies.Assembly20,
            ["ZALLATRA_02_Assembly_20_Floor_STDT_1S_Stiff_NLevel"] = Assemblies.Assembly20,
            ["ZALLATRA_02_Assembly_20A_Floor_STDT_1S_Stiff_4Level"] = Assemblies.Assembly20,
            ["ZALLATRA_02_Assembly_20A_Floor_STDT_1S_Stiff_NLevel"] = Assemblies.Assembly20,
            ["ZALLATRA_02_Assembly_21_Floor_ST_1S_Stiff_4Level"] = Assemblies.Assembly21,
            ["ZALLATRA_02_Assembly_21_Floor_ST_1S_Stiff_NLevel"] = Assemblies.Assembly21,
            ["ZALLATRA_02_Assembly_21A_Floor_ST_1S_Stiff_4Level"] = Assemblies.Assembly21,
            ["ZALLATRA_02_Assembly_21A_Floor_ST_1S_Stiff_NLevel"] = Assemblies.Assembly21,

            // Wall families
            ["ZALLATRA_02_Assembly_22_Wall_ST_SP150_4Level"] = Assemblies.Assembly22,
            ["ZALLATRA_02_Assembly_22_Wall_ST_SP150_NLevel"] = Assemblies.Assembly22,
            ["ZALLATRA_02_Assembly_22A_Wall_ST_SP150_4Level"] = Assemblies.Assembly22,
            ["ZALLATRA_02_Assembly_22A_Wall_ST_SP150_NLevel"] = Assemblies.Assembly22,
            ["ZALLATRA_02_Assembly_23_Wall_ST_4Level"] = Assemblies.Assembly23,
            ["ZALLATRA_02_Assembly_23_Wall_ST_NLevel"] = Assemblies.Assembly23,
            ["ZALLATRA_02_Assembly_23A_Wall_ST_4Level"] = Assemblies.Assembly23,
            ["ZALLATRA_02_Assembly_23A_Wall_ST_NLevel"] = Assemblies.Assembly23,
            ["ZALLATRA_02_Assembly_24_Wall_ST_SP150P_4Level"] = Assemblies.Assembly24,
            ["ZALLATRA_02_Assembly_24_Wall_ST_SP150P_NLevel"] = Assemblies.Assembly24,
            ["ZALLATRA_02_Assembly_24A_Wall_ST_SP150P_4Level"] = Assemblies.Assembly24,
            ["ZALLATRA_02_Assembly_24A_Wall_ST_SP150P_NLevel"] = Assemblies.Assembly24,
            ["ZALLATRA_02_Assembly_26A_Wall_ST_SP150_4Level"] = Assemblies.Assembly26,
            ["ZALLATRA_02_Assembly_26A_Wall_ST_SP150_NLevel"] = Assemblies.Assembly26,
            ["ZALLATRA_02_Assembly_27A_Wall_ST_SP150P_4Level"] = Assemblies.Assembly27,
            ["ZALLATRA_02_Assembly_27A_Wall_ST_SP150P_NLevel"] = Assemblies.Assembly27,
            ["ZALLATRA_02_Assembly_28_Wall_1Level"] = Assemblies.Assembly28,
            ["ZALLATRA_02_Assembly_29_Wall-Flatwise"] = Assemblies.Assembly29,
            ["ZALLATRA_02_Assembly_29A_Wall-Flatwise"] = Assemblies.Assembly29,
            ["ZALLATRA_02_Assembly_30_Wall_Vert"] = Assemblies.Assembly30,

            // Various families
            ["ZALLATRA_02_Assembly_31_Ceiling_STD_1S_Stiff_Var_4Level"] = Assemblies.Assembly31,
            ["ZALLATRA_02_Assembly_31_Ceiling_STD_1S_Stiff_Var_NLevel"] = Assemblies.Assembly31,
            ["ZALLATRA_02_Assembly_31A_Ceiling_STD_1S_Stiff_Var_4Level"] = Assemblies.Assembly31,
            ["ZALLATRA_02_Assembly_31A_Ceiling_STD_1S_Stiff_Var_NLevel"] = Assemblies.Assembly31,
            ["ZALLATRA_02_Assembly_32_Ceiling_STDT_1S_Stiff_Var_4Level"] = Assemblies.Assembly32,
            ["ZALLATRA_02_Assembly_32_Ceiling_STDT_1S_Stiff_Var_NLevel"] = Assemblies.Assembly32,
            ["ZALLATRA_02_Assembly_32A_Ceiling_STDT_1S_Stiff_Var_4Level"] = Assemblies.Assembly32,
            ["ZALLATRA_02_Assembly_32A_Ceiling_STDT_1S_Stiff_Var_NLevel"] = Assemblies.Assembly32,
            ["ZALLATRA_02_Assembly_33_Ceiling_ST_1S_Stiff_Var_4Level"] = Assemblies.Assembly33,
            ["ZALLATRA_02_Assembly_33_Ceiling_ST_1S_Stiff_Var_NLevel"] = Assemblies.Assembly33,
            ["ZALLATRA_02_Assembly_33A_Ceiling_ST_1S_Stiff_Var_4Level"] = Assemblies.Assembly33,
            ["ZALLATRA_02_Assembly_33A_Ceiling_ST_1S_Stiff_Var_NLevel"] = Assemblies.Assembly33,
            ["ZALLATRA_02_Assembly_34_Floor_STD_1S_Stiff_Var_4Level"] = Assemblies.Assembly34,
            ["ZALLATRA_02_Assembly_34_Floor_STD_1S_Stiff_Var_NLevel"] = Assemblies.Assembly34,
            ["ZALLATRA_02_Assembly_34A_Floor_STD_1S_Stiff_Var_4Level"] = Assemblies.Assembly34,
            ["ZALLATRA_02_Assembly_34A_Floor_STD_1S_Stiff_Var_NLevel"] = Assemblies.Assembly34,
            ["ZALLATRA_02_Assembly_35_Floor_STDT_1S_Stiff_Var_4Level"] = Assemblies.Assembly35,
            ["ZALLATRA_02_Assembly_35_Floor_STDT_1S_Stiff_Var_NLevel"] = Assemblies.Assembly35,
            ["ZALLATRA_02_Assembly_35A_Floor_STDT_1S_Stiff_Var_4Level"] = Assemblies.Assembly35,
            ["ZALLATRA_02_Assembly_35A_Floor_STDT_1S_Stiff_Var_NLevel"] = Assemblies.Assembly35,
            ["ZALLATRA_02_Assembly_36_Floor_ST_1S_Stiff_Var_4Level"] = Assemblies.Assembly36,
            ["ZALLATRA_02_Assembly_36_Floor_ST_1S_Stiff_Var_NLevel"] = Assemblies.Assembly36,
            ["ZALLATRA_02_Assembly_36A_Floor_ST_1S_Stiff_Var_4Level"] = Assemblies.Assembly36,
            ["ZALLATRA_02_Assembly_36A_Floor_ST_1S_Stiff_Var_NLevel"] = Assemblies.Assembly36
        };

        /// <summary>
        /// Takes an AppSettings that goes to the Settings property and to ExportToExcelLogic. The
        /// Update methods below write Context.Settings instead, so the two are only the same object
        /// if the caller made them so.
        /// </summary>
        public ContextLogic(Context context, IRevitLogic revitLogic, AppSettings settings)
        {
            Context = context;
            Revit = revitLogic;
            // Gives the Revit side the same Context, so selections and lists changed here are
            // visible to it without copying.
            Revit.Context = context;
            Settings = settings;
            // The export logic is built last, from the same Revit bridge and settings, so it works
            // on the same model as this instance.
            ExportToExcel = new ExportToExcelLogic(revitLogic, Settings);
        }

        /// <summary>
        /// Used only by Clone. It sets Revit and nothing else, so Settings stays null for the
        /// lifetime of the copy because that property has no setter.
        /// </summary>
        private ContextLogic(IRevitLogic revitLogic)
        {
            Revit = revitLogic;
        }

        public IRevitLogic Revit { get; }
        public AppSettings Settings { get; }

        /// <summary>
        /// The copy gets its own bridge from Revit.Clone() but the very same ExportToExcelLogic
        /// object, since only the reference is assigned. Context is not carried over and must be
        /// set on the copy before use.
        /// </summary>
        public ContextLogic Clone()
        {
            return new ContextLogic(Revit.Clone())
            {
                ExportToExcel = ExportToExcel
            };
        }

        /// <summary>
        /// Settable so a clone can be given a Context after construction. The constructor also
        /// pushes it to Revit.Context, but a later assignment here does not.
        /// </summary>
        public Context Context { get; set; }

        public ExportToExcelLogic ExportToExcel { get; set; }

        /// <summary>
        /// Lists the top-level .rfa files in the folder from GetFamiliesPath2019 and skips any file
        /// whose name contains ".00". The rest are sorted by file name with the default string
        /// comparer, which is culture-sensitive. Each file becomes a FamilyProxy carrying a name,
        /// an image and a part type. A missing folder makes GetFiles throw
        /// DirectoryNotFoundException. An empty folder gives an empty list.
        /// </summary>
        public List<FamilyProxy> GetAllFamilies()
        {
            var familiesDirectory = new DirectoryInfo(Context.AppPaths.GetFamiliesPath2019(Context.Settings));

            return familiesDirectory
                .GetFiles("*.rfa", SearchOption.TopDirectoryOnly)
                .Where(x =>
                    !x.Name.Contains(".00"))
                .OrderBy(x => x.Name)
                .Select(x =>
                {
                    // Strips only the extension, so the name keeps the exact spelling the lookup
                    // tables expect. For example, "ZALLATRA_01_Короб_КТ_Тройник.rfa" becomes
                    // "ZALLATRA_01_Короб_КТ_Тройник".
                    var name = Path.GetFileNameWithoutExtension(x.Name);

                    // The part type comes from the exact table entry first. Failing that, any name
                    // starting with "ZALLATRA_02_" becomes ChannelCableTrayMultiPort, and anything
                    // else becomes Unknown. So "ZALLATRA_01_Короб_КТ_Тройник" gets
                    // ChannelCableTrayTee, and "ZALLATRA_02_Assembly_28_Wall_1Level" gets
                    // ChannelCableTrayMultiPort.
                    return new FamilyProxy
                    {
                        Name = name,
                        Image = GetImage(name),
                        PartType = FamilyPartTypes.TryGetValue(name, out var value) ? value : name.StartsWith("ZALLATRA_02_") ? PartTypeProxy.ChannelCableTrayMultiPort : PartTypeProxy.Unknown
                    };
                })
                .ToList();
        }

        /// <summary>
        /// Returns the exact entry when the name is listed, even if that entry is null. Otherwise
        /// it searches by the name cut to its first four underscore-separated parts. If nothing is
        /// found, the default pair yields a null image.
        /// </summary>
        private static Bitmap GetImage(string familyName)
        {
            if (FamilyImages.TryGetValue(familyName, out var image))
            {
                return image;
            }

            // fall back to the first family whose name starts with the same first four name parts
            return FamilyImages.FirstOrDefault(x => x.Key.StartsWith(string.Join("_", familyName.Split('_').Take(4)))).Value;
        }

        /// <summary>
        /// Builds display text as the product type description, the localized class label and
        /// number, the lower-cased material description, then the length with the localized
        /// millimetre unit. ToLower uses the current culture.
        /// </summary>
        public static string GetCableTrayTypeDescription(CableTrayTypeProxy cableTrayTypeProxy)
        {
            return $"{cableTrayTypeProxy.ProductCableTrayType.Description} " +
                   $"{ProjectLocalization._class} {cableTrayTypeProxy.Class}, {cableTrayTypeProxy.Material.Description.ToLower()}, {cableTrayTypeProxy.Length} {DisplayUnits.mm}";
        }

        /// <summary>
        /// Builds "Class_TypeId_MaterialId_Length", the same field order that GetCableTrayType
        /// splits back apart. For example, class 4, type LP and length 3000 give "4_LP_&lt;material
        /// id&gt;_3000". Type and material Ids must not contain '_', or the parse shifts every
        /// later field.
        /// </summary>
        public static string GetCableTrayTypeModel(CableTrayTypeProxy cableTrayTypeProxy)
        {
            return $"{cableTrayTypeProxy.Class}_" +
                   $"{cableTrayTypeProxy.ProductCableTrayType.Id}_" +
                   $"{cableTrayTypeProxy.Material.Id}_" +
                   $"{cableTrayTypeProxy.Length}";
        }

        /// <summary>
        /// Type names act as keys. If Context already holds a type with the generated name, that
        /// type is selected and returned and nothing new is created in Revit. Otherwise the new
        /// type is added to Context, made the selected type, and created in Revit.
        /// </summary>
        public CableTrayTypeProxy CreateCableTrayType(ProductCableTrayType type, ProductMaterial material, int @class,
            int length)
        {
            var name = CableTrayTypeProxy.GetName(type, material, @class, length);

            // check if type is already loaded
            var existingType = Context.CableTrayTypes.FirstOrDefault(x => x.Name == name);

            // The existing type goes through SelectCableTrayType, so both Context and Revit switch
            // to it.
            if (existingType != null)
            {
                SelectCableTrayType(existingType);
                return existingType;
            }

            // The proxy is added to Context before Revit creates it, so a later call with the same
            // arguments finds it by name and takes the branch above.
            var cableTrayType = new CableTrayTypeProxy(type, material, @class, length, name);
            Context.CableTrayTypes.Add(cableTrayType);

            // For a new type, Context selects it directly and Revit learns of it only through
            // CreateCableTrayType. Revit.SelectCableTrayType is not called on this path.
            Context.SelectedCableTrayType = cableTrayType;
            Revit.CreateCableTrayType(cableTrayType);

            return cableTrayType;
        }

        /// <summary>
        /// Rebuilds a type proxy from a model string of the form GetCableTrayTypeModel writes. The
        /// proxy gets the given id and name and is not added to Context.CableTrayTypes. A null
        /// typeCommentString throws NullReferenceException at Split.
        /// </summary>
        public CableTrayTypeProxy GetCableTrayType(long id, string name, string typeCommentString)
        {
            // Missing fields come back as null from ElementAtOrDefault rather than throwing. For
            // example, "3_LP" yields class 3, type lookup "LP", material lookup null and length 0.
            var split = typeCommentString.Split('_');

            // A missing or non-numeric first field falls back to class 4. For example, "x_LP_..."
            // gives class 4.
            var cableTrayClass = int.TryParse(split.ElementAtOrDefault(0), out var parsedClass)
                ? parsedClass
                : 4;

            // Type and material are resolved through the Context product catalogue from their Id
            // fields. Those fields may be null when the string is short.
            var type =
                Context.Products.GetProductCableTrayType(split.ElementAtOrDefault(1));
            var material =
                Context.Products.GetMaterial(split.ElementAtOrDefault(2));

            // A missing or non-numeric fourth field gives length 0, so "4_LP_m" yields a
            // zero-length type rather than an error.
            var cableTrayLength = int.TryParse(split.ElementAtOrDefault(3), out var parsedLength)
                ? parsedLength
                : 0;

            return new CableTrayTypeProxy(type, material, cableTrayClass, cableTrayLength, name)
            {
                Id = id
            };
        }

        public void LoadAllFittingFamilies()
        {
            // Fire-and-forget: callers cannot await completion, and exceptions from the task are
            // not observed. The worker thread enumerates a copy of Context.CableTrayTypes, so a
            // type added meanwhile does not stop the loading.
            var cableTrayTypes = Context.CableTrayTypes.ToList();
            // All types are loaded one after another, in list order, inside a single task. A
            // failure on one type stops the rest of that task.
            Task.Run(() => { cableTrayTypes.ForEach(x => { Revit.LoadFittingFamilies(x); }); });
        }

        /// <summary>
        /// Runs the load on the thread pool and returns at once. The value returned by
        /// Revit.LoadFittingFamilies becomes the task's result, and that task is not kept, so
        /// neither the result nor any exception reaches the caller.
        /// </summary>
        public void LoadFittingFamilies(CableTrayTypeProxy cableTrayType)
        {
            Task.Run(() =>
            {
                return Revit.LoadFittingFamilies(cableTrayType);
            });
        }

        /// <summary>
        /// Context is changed before Revit, so the Revit side already sees the new selection
        /// through the shared Context when it is called.
        /// </summary>
        public void SelectCableTrayType(CableTrayTypeProxy cableTrayType)
        {
            Context.SelectedCableTrayType = cableTrayType;

            Revit.SelectCableTrayType(cableTrayType);
        }

        /// <summary>
        /// The awaited result is stored in family.IsLoaded and also returned. If Revit.LoadFamily
        /// throws, the exception propagates and IsLoaded keeps its previous value.
        /// </summary>
        public async Task<bool> LoadFamily(FamilyProxy family)
        {
            return family.IsLoaded = await Revit.LoadFamily(family);
        }

        /// <summary>
        /// Keeps families typed ChannelCableTrayMultiPort whose names carry one of the two _02_
        /// assembly prefixes. GetAllFamilies assigns that type by prefix, so any other multi-port
        /// family is excluded here.
        /// </summary>
        public FamilyProxy[] GetMountingFamilies()
        {
            return Context.Families.Where(x =>
                    x.PartType == PartTypeProxy.ChannelCableTrayMultiPort &&
                    (x.Name.StartsWith("ZALLATRA_02_") || x.Name.StartsWith("VELNEREN_02_")))
                .ToArray(); // proper assemblies
        }

        /// <summary>
        /// Filters the assembly list by words in the family name. In each condition &amp;&amp;
        /// binds tighter than ||, so the English pair and the Russian pair are tested separately. A
        /// name that contains both the ceiling and the floor constant drops out of the Ceiling and
        /// Floor modes and appears only under CeilingFloor. Flatwise wall names are kept out of
        /// Wall. An unlisted mode returns every assembly.
        /// </summary>
        public FamilyProxy[] GetMountingFamilies(MountingMode mountingMode)
        {
            return mountingMode switch
            {
                MountingMode.Ceiling => GetMountingFamilies()
                    .Where(x => x.Name.Contains(AppConstants.CeilingEn) && !x.Name.Contains(AppConstants.FloorEn) ||
                                x.Name.Contains(AppConstants.CeilingRu) && !x.Name.Contains(AppConstants.FloorRu)).ToArray(),
                MountingMode.CeilingFloor => GetMountingFamilies()
                    .Where(x => x.Name.Contains(AppConstants.CeilingFloorEn) || x.Name.Contains(AppConstants.CeilingFloorRu)).ToArray(),
                MountingMode.Floor => GetMountingFamilies()
                    .Where(x => x.Name.Contains(AppConstants.FloorEn) && !x.Name.Contains(AppConstants.CeilingEn) ||
                                x.Name.Contains(AppConstants.FloorRu) && !x.Name.Contains(AppConstants.CeilingRu)).ToArray(),
                MountingMode.Wall => GetMountingFamilies()
                    .Where(x => x.Name.Contains(AppConstants.WallEn) && !x.Name.Contains(AppConstants.WallFlatwiseEn) ||
                                x.Name.Contains(AppConstants.WallRu) && !x.Name.Contains(AppConstants.WallFlatwiseRu)).ToArray(),
                MountingMode.WallFlatwise => GetMountingFamilies().Where(x =>
                    x.Name.Contains(AppConstants.WallFlatwiseEn) || x.Name.Contains(AppConstants.WallFlatwiseRu)).ToArray(),
                _ => GetMountingFamilies()
            };
        }

        /// <summary>
        /// Reads the stored family name for the mode from Context.Settings. An unlisted mode
        /// returns null rather than throwing.
        /// </summary>
        public string GetSelectedFamilyName(MountingMode mountingMode)
        {
            return mountingMode switch
            {
                MountingMode.Ceiling => Context.Settings.CeilingFamilyName,
                MountingMode.CeilingFloor => Context.Settings.CeilingFloorFamilyName,
                MountingMode.Floor => Context.Settings.FloorFamilyName,
                MountingMode.Wall => Context.Settings.WallFamilyName,
                MountingMode.WallFlatwise => Context.Settings.WallFlatwiseFamilyName,
                _ => null
            };
        }

        /// <summary>
        /// A Ladder-shaped type looks for ladder part types, and every other shape looks for
        /// channel ones. IsCompatible then limits the result to names listed for the type's Id. If
        /// LP is Ladder-shaped, this yields at most three families: the СВАРКА, СЛ and СГ
        /// horizontal elbows. A shape that disagrees with its TypeFittings list gives an empty
        /// array.
        /// </summary>
        public FamilyProxy[] GetElbowFamilies(CableTrayTypeProxy cableTrayType)
        {
            return Context.Families
                .Where(x => x.PartType == (cableTrayType.ProductCableTrayType.CableTrayShape ==
                                           CableTrayShapeProxy.Ladder
                               ? PartTypeProxy.LadderCableTrayElbow
                               : PartTypeProxy.ChannelCableTrayElbow) &&
                            IsCompatible(cableTrayType, x)).ToArray();
        }

        /// <summary>
        /// Vertical elbows whose lower-cased names contain neither "down" constant. Because the
        /// name is lower-cased first, the constants only match if they are lower case too. ToLower
        /// uses the current culture.
        /// </summary>
        public FamilyProxy[] GetElbowInFamilies(CableTrayTypeProxy cableTrayType)
        {
            return Context.Families
                .Where(x => x.PartType == (cableTrayType.ProductCableTrayType.CableTrayShape ==
                                           CableTrayShapeProxy.Ladder
                               ? PartTypeProxy.LadderCableTrayVerticalElbow
                               : PartTypeProxy.ChannelCableTrayVerticalElbow) &&
                            !x.Name.ToLower().Contains(AppConstants.DownEn) &&
                            !x.Name.ToLower().Contains(AppConstants.DownRu) &&
                            IsCompatible(cableTrayType, x)).ToArray();
        }


        /// <summary>
        /// The mirror of GetElbowInFamilies, excluding the "up" constants. A vertical elbow whose
        /// name holds neither word appears in both lists.
        /// </summary>
        public FamilyProxy[] GetElbowOutFamilies(CableTrayTypeProxy cableTrayType)
        {
            return Context.Families
                .Where(x => x.PartType == (cableTrayType.ProductCableTrayType.CableTrayShape ==
                                           CableTrayShapeProxy.Ladder
                               ? PartTypeProxy.LadderCableTrayVerticalElbow
                               : PartTypeProxy.ChannelCableTrayVerticalElbow) &&
                            !x.Name.ToLower().Contains(AppConstants.UpEn) &&
                            !x.Name.ToLower().Contains(AppConstants.UpRu) &&
                            IsCompatible(cableTrayType, x)).ToArray();
        }

        /// <summary>
        /// Same shape switch and compatibility check as the other fitting queries, for crosses.
        /// </summary>
        public FamilyProxy[] GetCrossFamilies(CableTrayTypeProxy cableTrayType)
        {
            return Context.Families
                .Where(x => x.PartType == (cableTrayType.ProductCableTrayType.CableTrayShape ==
                                           CableTrayShapeProxy.Ladder
                               ? PartTypeProxy.LadderCableTrayCross
                               : PartTypeProxy.ChannelCableTrayCross) &&
                            IsCompatible(cableTrayType, x)).ToArray();
        }

        /// <summary>
        /// Same pattern for tees. For example, an LPZ type matches only
        /// "ZALLATRA_01_Лоток_ЛПЗ_ТОЗ_Тройник", provided the family was loaded into
        /// Context.Families with the LadderCableTrayTee type.
        /// </summary>
        public FamilyProxy[] GetTeeFamilies(CableTrayTypeProxy cableTrayType)
        {
            return Context.Families
                .Where(x => x.PartType == (cableTrayType.ProductCableTrayType.CableTrayShape ==
                                           CableTrayShapeProxy.Ladder
                               ? PartTypeProxy.LadderCableTrayTee
                               : PartTypeProxy.ChannelCableTrayTee) &&
                            IsCompatible(cableTrayType, x)).ToArray();
        }

        /// <summary>
        /// Same pattern for transitions, one name per TypeFittings list.
        /// </summary>
        public FamilyProxy[] GetTransitionFamilies(CableTrayTypeProxy cableTrayType)
        {
            return Context.Families
                .Where(x => x.PartType == (cableTrayType.ProductCableTrayType.CableTrayShape ==
                                           CableTrayShapeProxy.Ladder
                               ? PartTypeProxy.LadderCableTrayTransition
                               : PartTypeProxy.ChannelCableTrayTransition) &&
                            IsCompatible(cableTrayType, x)).ToArray();
        }

        /// <summary>
        /// Same pattern for union part types. No entry in FamilyPartTypes assigns a union type, so
        /// a family only matches here if something other than GetAllFamilies gave it that type.
        /// </summary>
        public FamilyProxy[] GetUnionFamilies(CableTrayTypeProxy cableTrayType)
        {
            return Context.Families
                .Where(x => x.PartType == (cableTrayType.ProductCableTrayType.CableTrayShape ==
                                           CableTrayShapeProxy.Ladder
                               ? PartTypeProxy.LadderCableTrayUnion
                               : PartTypeProxy.ChannelCableTrayUnion) &&
                            IsCompatible(cableTrayType, x)).ToArray();
        }

        /// <summary>
        /// A family fits when the type's product Id is a TypeFittings key and its list contains the
        /// family name exactly (ordinal, case-sensitive). An Id with no entry gives false. A null
        /// Id makes TryGetValue throw ArgumentNullException.
        /// </summary>
        private static bool IsCompatible(CableTrayTypeProxy cableTrayType, FamilyProxy family)
        {
            var hasFittings = TypeFittings.TryGetValue(cableTrayType.ProductCableTrayType.Id, out var fittings);
            return hasFittings && fittings.Contains(family.Name);
        }

        public void UpdateAllCableTrays()
        {
            // Pushes every type in Context to Revit without changing the selection. An empty list
            // does nothing.
            Context.CableTrayTypes.ForEach(x => { Revit.UpdateCableTrayType(x); });
        }

        /// <summary>
        /// Acts only when the type is not already selected, as judged by the proxy's Equals.
        /// Re-sending the selected type sends nothing to Revit. When it does act, Revit is told to
        /// update the type, but not to select it.
        /// </summary>
        public void UpdateCableTrayType(CableTrayTypeProxy cableTrayType)
        {
            if (!Equals(Context.SelectedCableTrayType, cableTrayType))
            {
                Revit.UpdateCableTrayType(cableTrayType);
                Context.SelectedCableTrayType = cableTrayType;
            }
        }

        /// <summary>
        /// The pattern shared by the setting updaters: return early on an equal value, otherwise
        /// assign and Save, so repeated UI events do not rewrite the settings.
        /// </summary>
        public void UpdateCeilingElevationCalculation(CeilingElevationCalculation value)
        {
            if (Context.Settings.CeilingElevationCalculation == value)
            {
                return;
            }

            Context.Settings.CeilingElevationCalculation = value;
            Context.Settings.Save();
        }

        public void UpdateCeilingHeight(double ceilingHeight)
        {
            // Doubles count as equal within 0.000001. For example, a stored 3000 and an incoming
            // 2999.9999995 differ by 5e-7, so nothing is saved and 3000 stays.
            if (Math.Abs(Context.Settings.CeilingElevation - ceilingHeight) < 0.000001)
            {
                return;
            }

            Context.Settings.CeilingElevation = ceilingHeight;
            Context.Settings.Save();
        }

        /// <summary>
        /// Whole-number class, so plain equality decides whether to save.
        /// </summary>
        public void UpdateClass(int @class)
        {
            if (Context.Settings.Class == @class)
            {
                return;
            }

            Context.Settings.Class = @class;
            Context.Settings.Save();
        }

        public void UpdateInterval(double interval)
        {
            // Same 0.000001 tolerance as the ceiling height, so tiny rounding changes from the UI
            // never trigger a save.
            if (Math.Abs(Context.Settings.Interval - interval) < 0.000001)
            {
                return;
            }

            Context.Settings.Interval = interval;
            Context.Settings.Save();
        }

        /// <summary>
        /// Saves only when the flag actually flips.
        /// </summary>
        public void UpdateIsAutoSetLevels(bool value)
        {
            if (Context.Settings.IsAutoSetLevels == value)
            {
                return;
            }

            Context.Settings.IsAutoSetLevels = value;
            Context.Settings.Save();
        }

        /// <summary>
        /// No range check: zero or a negative count is stored as given.
        /// </summary>
        public void UpdateLevelsCount(int levelsCount)
        {
            if (Context.Settings.LevelsCount == levelsCount)
            {
                return;
            }

            Context.Settings.LevelsCount = levelsCount;
            Context.Settings.Save();
        }

        /// <summary>
        /// Maps the single letters "Л", "М" and "Н" to the material constants before comparing, so
        /// either form of input ends up stored as the same constant. Any other string, including
        /// null, is stored unchanged.
        /// </summary>
        public void UpdateMaterial(string material)
        {
            if (material == "Л")
            {
                material = AppConstants.Data.Material.L;
            }

            if (material == "М")
            {
                material = AppConstants.Data.Material.M;
            }

            if (material == "Н")
            {
                material = AppConstants.Data.Material.N;
            }

            if (Context.Settings.Material == material)
            {
                return;
            }

            Context.Settings.Material = material;
            Context.Settings.Save();
        }

        /// <summary>
        /// Same tolerance rule as the other double settings.
        /// </summary>
        public void UpdateOffset(double offset)
        {
            if (Math.Abs(Context.Settings.Offset - offset) < 0.000001)
            {
                return;
            }

            Context.Settings.Offset = offset;
            Context.Settings.Save();
        }

        /// <summary>
        /// Each known mode stores the family name only if it differs, then breaks out to the shared
        /// Save. An unchanged name returns before Save. A null family throws at family.Name for the
        /// five known modes. Any other mode returns without touching family or saving.
        /// </summary>
        public void UpdateMountingFamily(MountingMode mountingMode, FamilyProxy family)
        {
            switch (mountingMode)
            {
                case MountingMode.Ceiling:
                    if (Context.Settings.CeilingFamilyName != family.Name)
                    {
                        Context.Settings.CeilingFamilyName = family.Name;
                        break;
                    }

                    return;
                case MountingMode.CeilingFloor:
                    if (Context.Settings.CeilingFloorFamilyName != family.Name)
                    {
                        Context.Settings.CeilingFloorFamilyName = family.Name;
                        break;
                    }

                    return;
                case MountingMode.Floor:
                    if (Context.Settings.FloorFamilyName != family.Name)
                    {
                        Context.Settings.FloorFamilyName = family.Name;
                        break;
                    }

                    return;
                case MountingMode.Wall:
                    if (Context.Settings.WallFamilyName != family.Name)
                    {
                        Context.Settings.WallFamilyName = family.Name;
                        break;
                    }

                    return;
                case MountingMode.WallFlatwise:
                    if (Context.Settings.WallFlatwiseFamilyName != family.Name)
                    {
                        Context.Settings.WallFlatwiseFamilyName = family.Name;
                        break;
                    }

                    return;
                default:
                    return;
            }

            Context.Settings.Save();
        }

        /// <summary>
        /// Changes only the stored mode. The family lists are not recomputed here, so callers query
        /// GetMountingFamilies(mode) again.
        /// </summary>
        public void UpdateMountingMode(MountingMode mountingMode)
        {
            if (Context.Settings.MountingMode == mountingMode)
            {
                return;
            }

            Context.Settings.MountingMode = mountingMode;
            Context.Settings.Save();
        }

        /// <summary>
        /// Saves only on a real change.
        /// </summary>
        public void UpdateMoveToHost(bool value)
        {
            if (Context.Settings.MoveToHost == value)
            {
                return;
            }

            Context.Settings.MoveToHost = value;
            Context.Settings.Save();
        }

        /// <summary>
        /// Enum comparison, so only a different member triggers a save.
        /// </summary>
        public void UpdatePlacement(Placement value)
        {
            if (Context.Settings.Placement == value)
            {
                return;
            }

            Context.Settings.Placement = value;
            Context.Settings.Save();
        }

        /// <summary>
        /// The DisplayUnits and ProjectLocalization cultures are switched whenever their names
        /// differ, even if the setting already matches. This keeps formatting in step with the
        /// argument after a restart. These are static, so the switch affects every ContextLogic,
        /// clones included. A null culture throws NullReferenceException.
        /// </summary>
        public void UpdateProjectCulture(System.Globalization.CultureInfo projectCulture)
        {
            if (DisplayUnits.Culture?.Name != projectCulture.Name)
            {
                DisplayUnits.Culture = projectCulture;
            }

            if (ProjectLocalization.Culture?.Name != projectCulture.Name)
            {
                ProjectLocalization.Culture = projectCulture;
            }

            // The save is skipped when the stored name already matches, but the resource cultures
            // above have been set by then.
            if (Context.Settings.ProjectCulture == projectCulture.Name)
            {
                return;
            }

            Context.Settings.ProjectCulture = projectCulture.Name;
            Context.Settings.Save();
        }

        /// <summary>
        /// Same two-step rule as the project culture: set the static UI resource culture first,
        /// then save the name only if it changed.
        /// </summary>
        public void UpdateUICulture(System.Globalization.CultureInfo uiCulture)
        {
            if (UILocalization.Culture?.Name != uiCulture.Name)
            {
                UILocalization.Culture = uiCulture;
            }

            if (Context.Settings.UICulture == uiCulture.Name)
            {
                return;
            }

            Context.Settings.UICulture = uiCulture.Name;
            Context.Settings.Save();
        }

        /// <summary>
        /// The size is stored on Context, not on Settings, and Save is called after it. Equality is
        /// the size object's own Equals, so a new instance equal to the current one saves nothing.
        /// </summary>
        public void UpdateSelectedCableTraySize(CableTraySize cableTraySize)
        {
            if (Equals(Context.SelectedCableTraySize, cableTraySize))
            {
                return;
            }

            Context.SelectedCableTraySize = cableTraySize;
            Context.Settings.Save();
        }

        /// <summary>
        /// Saves only when the flag actually flips.
        /// </summary>
        public void UpdateIsGroupByLevels(bool value)
        {
            if (Context.Settings.IsGroupByLevels == value)
            {
                return;
            }

            Context.Settings.IsGroupByLevels = value;
            Context.Settings.Save();
        }

        /// <summary>
        /// Saves only when the flag actually flips.
        /// </summary>
        public void UpdateIsReserveQuantity(bool value)
        {
            if (Context.Settings.IsReserveQuantity == value)
            {
                return;
            }

            Context.Settings.IsReserveQuantity = value;
            Context.Settings.Save();
        }

        /// <summary>
        /// Saves only when the flag actually flips.
        /// </summary>
        public void UpdateIsSplitBySheets(bool value)
        {
            if (Context.Settings.IsSplitBySheets == value)
            {
                return;
            }

            Context.Settings.IsSplitBySheets = value;
            Context.Settings.Save();
        }

        /// <summary>
        /// Unlike the other flags, a change is also passed to Revit after the save.
        /// </summary>
        public void UpdateIsUpdatersEnabled(bool value)
        {
            if (Context.Settings.IsUpdatersEnabled == value)
            {
                return;
            }

            Context.Settings.IsUpdatersEnabled = value;
            Context.Settings.Save();

            // Runs after the new value is assigned, so Revit reads the updated flag. An unchanged
            // value returns earlier and never refreshes.
            Revit.RefreshUpdatersState();
        }
    }
}
