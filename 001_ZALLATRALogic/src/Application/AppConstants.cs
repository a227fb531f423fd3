/*
 * Shared constants for the rest of the logic code: paired English/Russian labels, fixed
 * shared-parameter identifiers, untranslated data codes and Russian parameter names. Everything is
 * static and constant, so nothing here holds state or needs calls in any order; other code reads
 * these values directly, as AppSettings does for its default material.
 */
using System;

namespace ZALLATRA.Logic.Application;

public static class AppConstants
{
    public const string ManufacturerRu = "ООО «Примерная компания»";

    public const string ManufacturerCodeEn = "ZALLATRA";
    public const string ManufacturerCodeRu = "ПРК";

    /// <summary>
    /// The Ceiling, CeilingFloor, Floor, Wall and WallFlatwise pairs line up by name with the
    /// MountingMode members other than All, so adding a mode means adding a matching En/Ru pair
    /// here.
    /// </summary>
    public const string CeilingEn = "Ceiling";
    public const string CeilingRu = "Потолок";

    public const string CeilingFloorEn = "Ceiling-Floor";
    public const string CeilingFloorRu = "Потолок-Пол";

    public const string FloorEn = "Floor";
    public const string FloorRu = "Пол";

    public const string WallEn = "Wall";
    public const string WallRu = "Стена";

    public const string WallFlatwiseEn = "Wall-Flatwise";
    public const string WallFlatwiseRu = "Стена-Плашмя";

    /// <summary>
    /// Unlike the mode labels above, the direction words are lowercase in both languages.
    /// </summary>
    public const string DownEn = "down";
    public const string DownRu = "низ";

    public const string UpEn = "up";
    public const string UpRu = "верх";

    /// <summary>
    /// Guid cannot be a const, so these are static readonly fields parsed once, when the nested
    /// class is first touched; a malformed string would throw there as a
    /// TypeInitializationException, not at the line that reads the field.
    /// </summary>
    public static class SharedParameters
    {
        public static readonly Guid ADSK_Count = Guid.Parse("8d057bb3-6ccd-4655-9165-55526691fe3a");
        public static readonly Guid ADSK_Description = Guid.Parse("e6e0f5cd-3e26-485b-9342-23882b20eb43");
        public static readonly Guid ADSK_Floor = Guid.Parse("9eabf56c-a6cd-4b5c-a9d0-e9223e19ea3f");
        public static readonly Guid ADSK_Group = Guid.Parse("3de5f1a4-d560-4fa8-a74f-25d250fb3401");
        public static readonly Guid ADSK_Manufacturer = Guid.Parse("a8cdbf7b-d60a-485e-a520-447d2055f351");
        public static readonly Guid ADSK_PartNr = Guid.Parse("2fd9e8cb-84f3-4297-b8b8-75f444e124ed");
        public static readonly Guid ADSK_Position = Guid.Parse("ae8ff999-1f22-4ed7-ad33-61503d85f0f4");
        public static readonly Guid ADSK_Size_Offset = Guid.Parse("515dc061-93ce-40e4-859a-e29224d80a10");
        public static readonly Guid ADSK_Size_Length = Guid.Parse("748a2515-4cc9-4b74-9a69-339a8d65a212");
        public static readonly Guid ADSK_Type = Guid.Parse("2204049c-d557-4dfc-8d70-13f19715e46d");
        public static readonly Guid ADSK_Units = Guid.Parse("4289cb19-9517-45de-9c02-5a74ebf5c86d");
        public static readonly Guid ADSK_Version_Family = Guid.Parse("85cd0032-c9ee-4cd3-8ffa-b2f1a05328e3");
        public static readonly Guid ADSK_Version_Revit = Guid.Parse("37384649-c3c8-4fc2-a08e-c2206438f528");
        public static readonly Guid ADSK_Weight = Guid.Parse("32989501-0d17-4916-8777-da950841c6d7");
        public static readonly Guid ADSK_Weight_Element = Guid.Parse("5913a1f9-0b38-4364-96fe-a6f3cb7fcc68");
        public static readonly Guid ZALLATRA_ServiceData = Guid.Parse("18a38171-8233-44e8-b937-f0957b165e12");
    }

    //Данные, не подлежащие переводу.
    public static class Data
    {
        /// <summary>
        /// These codes are plain strings compared as written, so a change in case or hyphen, as in
        /// "KP-P" or "LP-60", gives a different code.
        /// </summary>
        public static class CableTrayType
        {
            public const string KP = "KP";
            public const string KPP = "KP-P";
            public const string LP = "LP";
            public const string LP60 = "LP-60";
            public const string LPZ = "LPZ";
        }
        /// <summary>
        /// AppSettings.Material defaults to M from this set.
        /// </summary>
        public static class Material
        {
            public const string L = "L";
            public const string M = "M";
            public const string N = "N";
        }
    }

    /// <summary>
    /// These names exist only in Russian and are exact text, so any change in spelling, spacing or
    /// the "N- " prefix gives a different name; the first console's offset uses its own wording,
    /// unlike the numbered "2- " to "4- " pattern.
    /// </summary>
    public static class Parameters
    {
        public const string BracketsInterval = "Шаг креплений";
        public const string CableTrayHeight = "Высота лотка";
        public const string CableTrayType = "Тип лотка";
        public const string CableTrayWidth = "Ширина лотка";
        public const string CeilingElevation = "Высота потолка";
        public const string Console2 = "2- Консоль";
        public const string Console3 = "3- Консоль";
        public const string Console4 = "4- Консоль";
        public const string Console2Type = "2- Тип лотка";
        public const string Console3Type = "3- Тип лотка";
        public const string Console4Type = "4- Тип лотка";
        public const string Console2Height = "2- Высота лотка";
        public const string Console3Height = "3- Высота лотка";
        public const string Console4Height = "4- Высота лотка";
        public const string Console2Width = "2- Ширина лотка";
        public const string Console3Width = "3- Ширина лотка";
        public const string Console4Width = "4- Ширина лотка";
        public const string Console2Offset = "2- Смещение";
        public const string Console3Offset = "3- Смещение";
        public const string Console4Offset = "4- Смещение";
        public const string Console1Offset = "Смещение 1-й консоли";
        public const string Console1OffsetFromFloor = "Смещение 1-й консоли от пола";
        public const string ConsolesCount = "Количество консолей";
        public const string ConsolesInterval = "Шаг консолей";
    }
}
