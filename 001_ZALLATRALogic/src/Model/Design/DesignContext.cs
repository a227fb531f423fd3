/*
 * Builds the design contexts that the rest of the logic works on. CreateCableTrays constructs a
 * Context.CableTrays from AppPaths.Create(), a new Products and a new DesignRevitLogic. It then
 * fills the context in a fixed order: the Families catalogue of named fittings and assemblies,
 * each tagged with a PartTypeProxy; five CableTrayTypeProxy entries built from the product data;
 * the initially selected tray type; and finally a default family for each fitting role of every
 * tray type, chosen through context.Logic. CreateQuantities builds a Context.Quantities from paths
 * and logic alone. The class holds no fields, so each call yields an independent context.
 */
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Resources;
using System.Collections.Generic;
using System.Linq;

namespace ZALLATRA.Logic.Model.Design
{
    /// <summary>
    /// Holds no fields or cache, so every call rebuilds the whole context, including a new Products
    /// and a new DesignRevitLogic. Contexts from two calls never share those objects, and edits to
    /// one context's lists do not reach another. The cost is that each call repeats all of the
    /// catalogue and lookup work below.
    /// </summary>
    public static class DesignContext
    {
        /// <summary>
        /// Declared as returning the base Context while building a Context.CableTrays, so callers
        /// that need members specific to the tray context must cast the result. The order of the
        /// steps matters. Families and CableTrayTypes are assigned first, the selection reads
        /// CableTrayTypes by index, and the final loop iterates CableTrayTypes. Moving the
        /// selection or the loop above the list assignment would make them read whatever the
        /// constructor left in that property. An exception from an out-of-range product index
        /// escapes this method, and no context is returned.
        /// </summary>
        public static Context CreateCableTrays()
        {
            // Paths, products and logic are handed to the constructor and are read back below only
            // as context.Products and context.Logic, so every later step depends on the context
            // exposing them through those members. Products is created here with its parameterless
            // constructor, so the tray types, materials and classes used below are whatever that
            // constructor makes available.
            var context = new Context.CableTrays(AppPaths.Create(), new Products(), new DesignRevitLogic());

            // Replaces Families with a fixed catalogue in which each entry pairs a family name
            // with the PartTypeProxy role it fills. In every fitting entry the role follows from
            // the name: a "Короб" segment gives a Channel part type and a "Лоток" segment a Ladder
            // one. "Поворот_Вертикальный" gives VerticalElbow and "Поворот_Горизонтальный" gives
            // Elbow, while "Тройник", "Крестовина" and "Переход" give Tee, Cross and Transition.
            // Every "Assembly" entry is ChannelCableTrayMultiPort and carries an Image that all
            // variants of its number share; for example, the four Assembly_01 and 01A names use
            // Assemblies.Assembly01. Fitting entries set no Image.
            context.Families = new List<FamilyProxy>()
            {
                new FamilyProxy() {Name = "ZALLATRA_01_Короб_СВАРКА_Поворот_Вертикальный", PartType = PartTypeProxy.ChannelCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Короб_СВАРКА_Поворот_Горизонтальный", PartType = PartTypeProxy.ChannelCableTrayElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Короб_КТ_Тройник",                    PartType = PartTypeProxy.ChannelCableTrayTee},
                new FamilyProxy() {Name = "ZALLATRA_01_Короб_КУВ_Верх_Поворот_Вертикальный", PartType = PartTypeProxy.ChannelCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Короб_КУГ_Поворот_Горизонтальный",    PartType = PartTypeProxy.ChannelCableTrayElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Короб_КУН_Низ_Поворот_Вертикальный",  PartType = PartTypeProxy.ChannelCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Короб_КЧ_Крестовина",                 PartType = PartTypeProxy.ChannelCableTrayCross},
                new FamilyProxy() {Name = "ZALLATRA_01_Короб_СП_Переход",                    PartType = PartTypeProxy.ChannelCableTrayTransition},

                new FamilyProxy() {Name = "ZALLATRA_01_Лоток-60_СВАРКА_Поворот_Вертикальный", PartType = PartTypeProxy.LadderCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток-60_СВАРКА_Поворот_Горизонтальный", PartType = PartTypeProxy.LadderCableTrayElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток-60_ЛПВ_Поворот_Вертикальный", PartType = PartTypeProxy.LadderCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток-60_ЛПВ_Поворот_Вертикальный_Смещение", PartType = PartTypeProxy.LadderCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток-60_ЛПВУ_Поворот_Вертикальный", PartType = PartTypeProxy.LadderCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток-60_ЛПГ_Поворот_Горизонтальный", PartType = PartTypeProxy.LadderCableTrayElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток-60_ЛПК_Крестовина", PartType = PartTypeProxy.LadderCableTrayCross},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток-60_ЛПТ_Тройник", PartType = PartTypeProxy.LadderCableTrayTee},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток-60_СПЛП_Переход", PartType = PartTypeProxy.LadderCableTrayTransition},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток-60_СУ_Поворот_Вертикальный", PartType = PartTypeProxy.LadderCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток-60_СУ_Поворот_Горизонтальный", PartType = PartTypeProxy.LadderCableTrayElbow},

                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_50-100_СВАРКА_Поворот_Вертикальный", PartType = PartTypeProxy.LadderCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_50-100_СВАРКА_Поворот_Горизонтальный", PartType = PartTypeProxy.LadderCableTrayElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_50-100_СЛУ_Поворот_Вертикальный", PartType = PartTypeProxy.LadderCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_50-100_СЛ_Поворот_Горизонтальный", PartType = PartTypeProxy.LadderCableTrayElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_50-100_СВ_Верх_Поворот_Вертикальный", PartType = PartTypeProxy.LadderCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_50-100_СВ_Низ_Поворот_Вертикальный", PartType = PartTypeProxy.LadderCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_50-100_СГ_Поворот_Горизонтальный", PartType = PartTypeProxy.LadderCableTrayElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_50-100_СО_Тройник", PartType = PartTypeProxy.LadderCableTrayTee},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_50-100_СПЛ_Переход", PartType = PartTypeProxy.LadderCableTrayTransition},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_50-100_СР_Крестовина", PartType = PartTypeProxy.LadderCableTrayCross},



                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_ЛПЗ_СВАРКА_Поворот_Вертикальный", PartType = PartTypeProxy.LadderCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_ЛПЗ_СВАРКА_Поворот_Горизонтальный", PartType = PartTypeProxy.LadderCableTrayElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_ЛПЗ_КВВЗ_Верх_Поворот_Вертикальный", PartType = PartTypeProxy.LadderCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_ЛПЗ_КВНЗ_Низ_Поворот_Вертикальный", PartType = PartTypeProxy.LadderCableTrayVerticalElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_ЛПЗ_КГЗ_Поворот_Горизонтальный", PartType = PartTypeProxy.LadderCableTrayElbow},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_ЛПЗ_КРЗ_Крестовина", PartType = PartTypeProxy.LadderCableTrayCross},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_ЛПЗ_СПЗ_Переход", PartType = PartTypeProxy.LadderCableTrayTransition},
                new FamilyProxy() {Name = "ZALLATRA_01_Лоток_ЛПЗ_ТОЗ_Тройник", PartType = PartTypeProxy.LadderCableTrayTee},



                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_01_Ceiling-Floor_STD_1S_4Level", Image = Assemblies.Assembly01, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_01_Ceiling-Floor_STD_1S_NLevel", Image = Assemblies.Assembly01, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_01A_Ceiling-Floor_STD_1S_4Level", Image = Assemblies.Assembly01, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_01A_Ceiling-Floor_STD_1S_NLevel", Image = Assemblies.Assembly01, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_02_Ceiling-Floor_STD_2S_4Level", Image = Assemblies.Assembly02, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_02_Ceiling-Floor_STD_2S_NLevel", Image = Assemblies.Assembly02, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_02A_Ceiling-Floor_STD_2S_4Level", Image = Assemblies.Assembly02, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_02A_Ceiling-Floor_STD_2S_NLevel", Image = Assemblies.Assembly02, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_03_Ceiling-Floor_STDT_1S_4Level", Image = Assemblies.Assembly03, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_03_Ceiling-Floor_STDT_1S_NLevel", Image = Assemblies.Assembly03, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_03A_Ceiling-Floor_STDT_1S_4Level", Image = Assemblies.Assembly03, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_03A_Ceiling-Floor_STDT_1S_NLevel", Image = Assemblies.Assembly03, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_04_Ceiling-Floor_STDT_2S_4Level", Image = Assemblies.Assembly04, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_04_Ceiling-Floor_STDT_2S_NLevel", Image = Assemblies.Assembly04, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_04A_Ceiling-Floor_STDT_2S_4Level", Image = Assemblies.Assembly04, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_04A_Ceiling-Floor_STDT_2S_NLevel", Image = Assemblies.Assembly04, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_05_Ceiling-Floor_ST_1S_4Level", Image = Assemblies.Assembly05, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_05_Ceiling-Floor_ST_1S_NLevel", Image = Assemblies.Assembly05, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_05A_Ceiling-Floor_ST_1S_4Level", Image = Assemblies.Assembly05, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_05A_Ceiling-Floor_ST_1S_NLevel", Image = Assemblies.Assembly05, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_06_Ceiling_STD_1S_4Level", Image = Assemblies.Assembly06, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_06_Ceiling_STD_1S_NLevel", Image = Assemblies.Assembly06, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_06A_Ceiling_STD_1S_4Level", Image = Assemblies.Assembly06, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_06A_Ceiling_STD_1S_NLevel", Image = Assemblies.Assembly06, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_07_Ceiling_STD_2S_4Level", Image = Assemblies.Assembly07, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_07_Ceiling_STD_2S_NLevel", Image = Assemblies.Assembly07, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_07A_Ceiling_STD_2S_4Level", Image = Assemblies.Assembly07, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_07A_Ceiling_STD_2S_NLevel", Image = Assemblies.Assembly07, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_08_Ceiling_STDT_1S_4Level", Image = Assemblies.Assembly08, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_08_Ceiling_STDT_1S_NLevel", Image = Assemblies.Assembly08, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_08A_Ceiling_STDT_1S_4Level", Image = Assemblies.Assembly08, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_08A_Ceiling_STDT_1S_NLevel", Image = Assemblies.Assembly08, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_09_Ceiling_STDT_2S_4Level", Image = Assemblies.Assembly09, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_09_Ceiling_STDT_2S_NLevel", Image = Assemblies.Assembly09, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_09A_Ceiling_STDT_2S_4Level", Image = Assemblies.Assembly09, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_09A_Ceiling_STDT_2S_NLevel", Image = Assemblies.Assembly09, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_10_Ceiling_ST_1S_4Level", Image = Assemblies.Assembly10, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_10_Ceiling_ST_1S_NLevel", Image = Assemblies.Assembly10, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_10A_Ceiling_ST_1S_4Level", Image = Assemblies.Assembly10, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_10A_Ceiling_ST_1S_NLevel", Image = Assemblies.Assembly10, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_11_Ceiling_STD_1S_Stiff_4Level", Image = Assemblies.Assembly11, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_11_Ceiling_STD_1S_Stiff_NLevel", Image = Assemblies.Assembly11, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_11A_Ceiling_STD_1S_Stiff_4Level", Image = Assemblies.Assembly11, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_11A_Ceiling_STD_1S_Stiff_NLevel", Image = Assemblies.Assembly11, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_12_Ceiling_STDT_1S_Stiff_4Level", Image = Assemblies.Assembly12, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_12_Ceiling_STDT_1S_Stiff_NLevel", Image = Assemblies.Assembly12, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_12A_Ceiling_STDT_1S_Stiff_4Level", Image = Assemblies.Assembly12, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_12A_Ceiling_STDT_1S_Stiff_NLevel", Image = Assemblies.Assembly12, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_13_Ceiling_ST_1S_Stiff_4Level", Image = Assemblies.Assembly13, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_13_Ceiling_ST_1S_Stiff_NLevel", Image = Assemblies.Assembly13, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_13A_Ceiling_ST_1S_Stiff_4Level", Image = Assemblies.Assembly13, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_13A_Ceiling_ST_1S_Stiff_NLevel", Image = Assemblies.Assembly13, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_14_Floor_STD_1S_4Level", Image = Assemblies.Assembly14, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_14_Floor_STD_1S_NLevel", Image = Assemblies.Assembly14, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_14A_Floor_STD_1S_4Level", Image = Assemblies.Assembly14, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_14A_Floor_STD_1S_NLevel", Image = Assemblies.Assembly14, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_15_Floor_STD_2S_4Level", Image = Assemblies.Assembly15, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_15_Floor_STD_2S_NLevel", Image = Assemblies.Assembly15, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_15A_Floor_STD_2S_4Level", Image = Assemblies.Assembly15, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_15A_Floor_STD_2S_NLevel", Image = Assemblies.Assembly15, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_16_Floor_STDT_1S_4Level", Image = Assemblies.Assembly16, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_16_Floor_STDT_1S_NLevel", Image = Assemblies.Assembly16, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_16A_Floor_STDT_1S_4Level", Image = Assemblies.Assembly16, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_16A_Floor_STDT_1S_NLevel", Image = Assemblies.Assembly16, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_17_Floor_STDT_2S_4Level", Image = Assemblies.Assembly17, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_17_Floor_STDT_2S_NLevel", Image = Assemblies.Assembly17, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_17A_Floor_STDT_2S_4Level", Image = Assemblies.Assembly17, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_17A_Floor_STDT_2S_NLevel", Image = Assemblies.Assembly17, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_18_Floor_ST_1S_4Level", Image = Assemblies.Assembly18, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_18_Floor_ST_1S_NLevel", Image = Assemblies.Assembly18, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_18A_Floor_ST_1S_4Level", Image = Assemblies.Assembly18, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_18A_Floor_ST_1S_NLevel", Image = Assemblies.Assembly18, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_19_Floor_STD_1S_Stiff_4Level", Image = Assemblies.Assembly19, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_19_Floor_STD_1S_Stiff_NLevel", Image = Assemblies.Assembly19, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_19A_Floor_STD_1S_Stiff_4Level", Image = Assemblies.Assembly19, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_19A_Floor_STD_1S_Stiff_NLevel", Image = Assemblies.Assembly19, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_20_Floor_STDT_1S_Stiff_4Level", Image = Assemblies.Assembly20, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_20_Floor_STDT_1S_Stiff_NLevel", Image = Assemblies.Assembly20, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_20A_Floor_STDT_1S_Stiff_4Level", Image = Assemblies.Assembly20, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_20A_Floor_STDT_1S_Stiff_NLevel", Image = Assemblies.Assembly20, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_21_Floor_ST_1S_Stiff_4Level", Image = Assemblies.Assembly21, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_21_Floor_ST_1S_Stiff_NLevel", Image = Assemblies.Assembly21, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_21A_Floor_ST_1S_Stiff_4Level", Image = Assemblies.Assembly21, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_21A_Floor_ST_1S_Stiff_NLevel", Image = Assemblies.Assembly21, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_22_Wall_ST_SP150_4Level", Image = Assemblies.Assembly22, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_22_Wall_ST_SP150_NLevel", Image = Assemblies.Assembly22, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_22A_Wall_ST_SP150_4Level", Image = Assemblies.Assembly22, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_22A_Wall_ST_SP150_NLevel", Image = Assemblies.Assembly22, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_23_Wall_ST_4Level", Image = Assemblies.Assembly23, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_23_Wall_ST_NLevel", Image = Assemblies.Assembly23, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_23A_Wall_ST_4Level", Image = Assemblies.Assembly23, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_23A_Wall_ST_NLevel", Image = Assemblies.Assembly23, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_24_Wall_ST_SP150P_4Level", Image = Assemblies.Assembly24, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_24_Wall_ST_SP150P_NLevel", Image = Assemblies.Assembly24, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_24A_Wall_ST_SP150P_4Level", Image = Assemblies.Assembly24, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_24A_Wall_ST_SP150P_NLevel", Image = Assemblies.Assembly24, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_26_Wall_ST_SP150_4Level", Image = Assemblies.Assembly26, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_26_Wall_ST_SP150_NLevel", Image = Assemblies.Assembly26, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_26A_Wall_ST_SP150_4Level", Image = Assemblies.Assembly26, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_26A_Wall_ST_SP150_NLevel", Image = Assemblies.Assembly26, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_27_Wall_ST_SP150P_4Level", Image = Assemblies.Assembly27, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_27_Wall_ST_SP150P_NLevel", Image = Assemblies.Assembly27, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_27A_Wall_ST_SP150P_4Level", Image = Assemblies.Assembly27, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_27A_Wall_ST_SP150P_NLevel", Image = Assemblies.Assembly27, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_28_Wall_1Level", Image = Assemblies.Assembly28, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_29_Wall-Flatwise", Image = Assemblies.Assembly29, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_29A_Wall-Flatwise", Image = Assemblies.Assembly29, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_30_Wall_Vert", Image = Assemblies.Assembly30, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_31_Ceiling_STD_1S_Stiff_Var_4Level", Image = Assemblies.Assembly31, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_31_Ceiling_STD_1S_Stiff_Var_NLevel", Image = Assemblies.Assembly31, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_31A_Ceiling_STD_1S_Stiff_Var_4Level", Image = Assemblies.Assembly31, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_31A_Ceiling_STD_1S_Stiff_Var_NLevel", Image = Assemblies.Assembly31, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_32_Ceiling_STDT_1S_Stiff_Var_4Level", Image = Assemblies.Assembly32, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_32_Ceiling_STDT_1S_Stiff_Var_NLevel", Image = Assemblies.Assembly32, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_32A_Ceiling_STDT_1S_Stiff_Var_4Level", Image = Assemblies.Assembly32, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_32A_Ceiling_STDT_1S_Stiff_Var_NLevel", Image = Assemblies.Assembly32, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_33_Ceiling_ST_1S_Stiff_Var_4Level", Image = Assemblies.Assembly33, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_33_Ceiling_ST_1S_Stiff_Var_NLevel", Image = Assemblies.Assembly33, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_33A_Ceiling_ST_1S_Stiff_Var_4Level", Image = Assemblies.Assembly33, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_33A_Ceiling_ST_1S_Stiff_Var_NLevel", Image = Assemblies.Assembly33, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_34_Floor_STD_1S_Stiff_Var_4Level", Image = Assemblies.Assembly34, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_34_Floor_STD_1S_Stiff_Var_NLevel", Image = Assemblies.Assembly34, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_34A_Floor_STD_1S_Stiff_Var_4Level", Image = Assemblies.Assembly34, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_34A_Floor_STD_1S_Stiff_Var_NLevel", Image = Assemblies.Assembly34, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_35_Floor_STDT_1S_Stiff_Var_4Level", Image = Assemblies.Assembly35, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_35_Floor_STDT_1S_Stiff_Var_NLevel", Image = Assemblies.Assembly35, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_35A_Floor_STDT_1S_Stiff_Var_4Level", Image = Assemblies.Assembly35, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_35A_Floor_STDT_1S_Stiff_Var_NLevel", Image = Assemblies.Assembly35, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_36_Floor_ST_1S_Stiff_Var_4Level", Image = Assemblies.Assembly36, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_36_Floor_ST_1S_Stiff_Var_NLevel", Image = Assemblies.Assembly36, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_36A_Floor_ST_1S_Stiff_Var_4Level", Image = Assemblies.Assembly36, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
                new FamilyProxy() {Name = "ZALLATRA_02_Assembly_36A_Floor_ST_1S_Stiff_Var_NLevel", Image = Assemblies.Assembly36, PartType = PartTypeProxy.ChannelCableTrayMultiPort},
            };

            // Wraps the first five product tray types, each with a material, a class and a default
            // length. The tray type index runs 0 to 4 in order, while materials go 0,1,2,1,0 and
            // classes 0,1,2,0,1. As a result, the same Materials and Classes entries reach more
            // than one proxy: Materials[1] goes to entries 1 and 3, and Classes[0] to entries 0
            // and 3. The length is that of each type's first tray; entry 4, for example, uses
            // CableTrayTypes[4].CableTrays[0].Length. Products must therefore hold at least five
            // tray types, each with a tray, plus at least three materials and three classes.
            context.CableTrayTypes = new List<CableTrayTypeProxy>()
            {
                new CableTrayTypeProxy(
                    context.Products.CableTrayTypes[0],
                    context.Products.Materials[0],
                    context.Products.Classes[0],
                    context.Products.CableTrayTypes[0].CableTrays[0].Length
                ),

                new CableTrayTypeProxy(
                    context.Products.CableTrayTypes[1],
                    context.Products.Materials[1],
                    context.Products.Classes[1],
                    context.Products.CableTrayTypes[1].CableTrays[0].Length
                ),

                new CableTrayTypeProxy(
                    context.Products.CableTrayTypes[2],
                    context.Products.Materials[2],
                    context.Products.Classes[2],
                    context.Products.CableTrayTypes[2].CableTrays[0].Length
                ),

                new CableTrayTypeProxy(
                    context.Products.CableTrayTypes[3],
                    context.Products.Materials[1],
                    context.Products.Classes[0],
                    context.Products.CableTrayTypes[3].CableTrays[0].Length
                ),

                new CableTrayTypeProxy(
                    context.Products.CableTrayTypes[4],
                    context.Products.Materials[0],
                    context.Products.Classes[1],
                    context.Products.CableTrayTypes[4].CableTrays[0].Length
                )
            };

            // Starts with the third proxy selected, the one built from CableTrayTypes[2],
            // Materials[2] and Classes[2]. The fixed index needs at least three entries in
            // CableTrayTypes, which the five-entry list above provides. If entries are removed
            // from that list, this index must be checked too, because an index past the end fails
            // here rather than leaving the selection empty.
            context.SelectedCableTrayType = context.CableTrayTypes[2];

            // Resolves a default family for each fitting role of every tray type, in list order.
            // For each role, context.Logic returns the candidate families for that proxy and only
            // the first is kept, so the order in which each lookup method yields its candidates
            // decides the default. An empty result is not an error. FirstOrDefault then yields the
            // element type's default (null for a reference type), that role stays unset on the
            // proxy, and the remaining roles and proxies are still resolved.
            context.CableTrayTypes.ForEach(x =>
            {
                // Elbow comes from GetElbowFamilies for this proxy. Each of the seven assignments
                // in this block runs its own lookup and takes no input but the proxy x, so a role
                // without candidates leaves only that one property at its default.
                x.Elbow = context.Logic.GetElbowFamilies(x).FirstOrDefault();
                // ElbowIn and ElbowOut are filled by two separate lookups rather than one. For the
                // same tray type, the two properties can therefore end up holding different
                // families, or one can be set while the other is null.
                x.ElbowIn = context.Logic.GetElbowInFamilies(x).FirstOrDefault();
                // This line, like ElbowIn, keeps only the first candidate and adds no selection
                // rule of its own. A different default for a tray type has to come from what
                // GetElbowOutFamilies returns, or the order in which it returns it.
                x.ElbowOut = context.Logic.GetElbowOutFamilies(x).FirstOrDefault();
                // Tee keeps the first result of GetTeeFamilies for this proxy. The catalogue above
                // tags one Tee family in each of its four fitting groups, so several tee
                // candidates exist overall. GetTeeFamilies decides which of them reach this proxy
                // and in what order.
                x.Tee = context.Logic.GetTeeFamilies(x).FirstOrDefault();
                // Cross follows the same first-candidate rule. A null here means only that
                // GetCrossFamilies yielded nothing for this proxy. The value is not checked in
                // this method, so later readers of Cross can see null for a tray type.
                x.Cross = context.Logic.GetCrossFamilies(x).FirstOrDefault();
                // Transition is resolved per proxy like the other roles, so each of the five tray
                // types can carry a different transition default even though all of them are
                // filled in this one pass.
                x.Transition = context.Logic.GetTransitionFamilies(x).FirstOrDefault();
                // Union is filled last by the same first-candidate rule. As with every role here,
                // an empty lookup leaves it at its default instead of stopping the loop, so later
                // proxies in the list are still processed.
                x.Union = context.Logic.GetUnionFamilies(x).FirstOrDefault();
            });

            // Returns the filled context typed as the base Context. By this point Families,
            // CableTrayTypes, SelectedCableTrayType and each proxy's fitting properties have all
            // been assigned, though any fitting property may hold a default value where its lookup
            // found nothing.
            return context;
        }

        /// <summary>
        /// Builds the quantities context from AppPaths.Create() and a new DesignRevitLogic only.
        /// Unlike CreateCableTrays, it passes no Products and assigns no families, tray types,
        /// selection or fitting defaults. It also returns the specific Context.Quantities type, so
        /// callers get its members without a cast.
        /// </summary>
        public static Context.Quantities CreateQuantities()
        {
            // A new logic object is created on each call, so this context is handed its own
            // DesignRevitLogic rather than the one given to a context from CreateCableTrays or
            // from an earlier call.
            return new Context.Quantities(AppPaths.Create(), new DesignRevitLogic());
        }
    }
}
