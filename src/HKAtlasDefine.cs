/// <summary>
/// Keeps UI atlas resource paths as static string arrays, one array per icon category, so one
/// category can span several atlases: ITEM_ICON lists three and CITY_ICON two. The single path in
/// MERCEN_ICON is also the third entry of ITEM_ICON.
/// </summary>
public class HKAtlasDefine
{
    /// <summary>
    /// These fields are static and not readonly, so any caller can replace the array or its
    /// elements at runtime.
    /// </summary>
    public static string[] SKILL_ICON = new string[] { "HKAtlas/Atlas_Icon/HKAtlas_SkillIcon" };
    public static string[] BUFF_ICON = new string[] { "HKAtlas/Atlas_Icon/HKAtlas_BuffIcon" };
    public static string[] ITEM_ICON = new string[] { "HKAtlas/Atlas_Icon/HKAtlas_ItemIcon", "HKAtlas/Atlas_Icon/HKALtas_ItemStoneIcon", "HKAtlas/Atlas_Icon/HKAtlas_MercenIcon" };
    public static string[] COMMON_ICON = new string[] { "HKAtlas/Atlas_CommonUI/HKAtlas_CommonUI" };
    public static string[] CITY_ICON = new string[] { "HKAtlas/Atlas_CityUI/HKAtlas_CityIcon_3", "HKAtlas/Atlas_CityUI/HKAtlas_CityIcon_4" };
    public static string[] FUBEN_ICON = new string[] { "HKAtlas/Atlas_Fuben/FuBenIcon" };
    public static string[] MERCEN_ICON = new string[] { "HKAtlas/Atlas_Icon/HKAtlas_MercenIcon" };
    public static string[] LOGIN_ICON = new string[] { "HKAtlas/Login/LoginAtlas" };
    public static string[] Dungeon_ICON = new string[] { "HKAtlas/Atlas_OtherSystem/Dungeon" };
    /// <summary>
    /// Folder of the map-select screen's pictures; a picture name is appended to it.
    /// </summary>
    public static string MAPSELECT = "HKAtlas/Atlas_MapSelect/";
}
