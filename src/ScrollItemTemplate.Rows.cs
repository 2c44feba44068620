/// <summary>
/// The rows of the scroll lists: one per item a list shows, keyed "Type_NN" as DressupTemplate,
/// SignInTemplate and the item scripts look them up, listed in the order the lists show them.
/// </summary>
public partial class ScrollItemTemplate
{
    /// <summary>
    /// Adds one row. Icon and IconDrag are the sprite names, taken as the key itself; the offset
    /// strings are empty (GameUtils.StringToVector3 reads them as zero).
    /// </summary>
    static void Row(string key, string type, bool canDrag, bool isPaintbrush, string lockType, bool isLocked_cn, bool canGetFree_cn, bool isLocked, bool canGetFree, bool isGift, bool canMultipleChoice)
    {
        ScrollItemTemplate t = new ScrollItemTemplate();
        t.key = key;
        t.Type = type;
        t.CanDrag = canDrag;
        t.IsPaintbrush = isPaintbrush;
        t.Icon = key;
        t.IconDrag = key;
        t.Offset = string.Empty;
        t.Collision = string.Empty;
        t.HeadOffset = string.Empty;
        t.BodyIcon = string.Empty;
        t.BodyOffset = string.Empty;
        t.DesignIcon = string.Empty;
        t.LockType = lockType;
        t.IsLocked_cn = isLocked_cn;
        t.CanGetFree_cn = canGetFree_cn;
        t.IsLocked = isLocked;
        t.CanGetFree = canGetFree;
        t.Costed = 0;
        t.LevelCondition = string.Empty;
        t.IsGift = isGift;
        t.CanMultipleChoice = canMultipleChoice;
        // Add throws on a repeated key, as in the sibling tables.
        msData.Add(t.key, t);
    }

    /// <summary>
    /// Columns: key, Type (its ScrollTypeTemplate list), CanDrag, IsPaintbrush, LockType (the
    /// Store.StoreType pack), IsLocked_cn, CanGetFree_cn, IsLocked, CanGetFree, IsGift,
    /// CanMultipleChoice. Rows of a locked tab are locked as the tab is, except the "_01"
    /// remove entries the item scripts treat as the empty choice; the sign-in rewards
    /// (SignInTemplate day1, day4, day7) are gifts.
    /// </summary>
    static void AddRows()
    {
        // P012crown (DressUp list, sold in the Costume pack)
        Row("P012crown_01", "P012crown", true, false, "Costume", false, false, false, false, false, false);
        Row("P012crown_02", "P012crown", true, false, "Costume", false, false, false, false, false, false);
        Row("P012crown_03", "P012crown", true, false, "Costume", false, false, false, false, false, false);
        Row("P012crown_04", "P012crown", true, false, "Costume", false, false, false, false, false, false);
        Row("P012crown_05", "P012crown", true, false, "Costume", false, false, false, false, false, false);
        Row("P012crown_06", "P012crown", true, false, "Costume", false, false, false, false, false, false);
        Row("P012crown_07", "P012crown", true, false, "Costume", false, false, false, false, false, false);
        Row("P012crown_08", "P012crown", true, false, "Costume", false, false, false, false, false, false);
        Row("P012crown_09", "P012crown", true, false, "Costume", false, false, false, false, false, false);
        Row("P012crown_10", "P012crown", true, false, "Costume", false, false, false, false, false, false);
        Row("P012crown_11", "P012crown", true, false, "Costume", false, false, false, false, false, false);
        // P012hair (DressUp list, sold in the Costume pack)
        Row("P012hair_01", "P012hair", true, false, "Costume", false, false, false, false, false, false);
        Row("P012hair_02", "P012hair", true, false, "Costume", false, false, false, false, false, false);
        Row("P012hair_03", "P012hair", true, false, "Costume", false, false, false, false, false, false);
        Row("P012hair_04", "P012hair", true, false, "Costume", false, false, false, false, false, false);
        // Maxiskirt (DressUp list, sold in the Costume pack)
        Row("Maxiskirt_01", "Maxiskirt", true, false, "Costume", false, false, false, false, false, false);
        Row("Maxiskirt_02", "Maxiskirt", true, false, "Costume", false, false, false, false, false, false);
        Row("Maxiskirt_03", "Maxiskirt", true, false, "Costume", false, false, false, false, false, false);
        Row("Maxiskirt_04", "Maxiskirt", true, false, "Costume", false, false, false, false, false, false);
        Row("Maxiskirt_05", "Maxiskirt", true, false, "Costume", false, false, false, false, false, false);
        Row("Maxiskirt_06", "Maxiskirt", true, false, "Costume", false, false, false, false, false, false);
        Row("Maxiskirt_07", "Maxiskirt", true, false, "Costume", false, false, false, false, false, false);
        Row("Maxiskirt_08", "Maxiskirt", true, false, "Costume", false, false, false, false, false, false);
        Row("Maxiskirt_09", "Maxiskirt", true, false, "Costume", false, false, false, false, false, false);
        Row("Maxiskirt_10", "Maxiskirt", true, false, "Costume", false, false, false, false, false, false);
        Row("Maxiskirt_11", "Maxiskirt", true, false, "Costume", false, false, false, false, true, false);
        // Mask (DressUp list, sold in the Costume pack)
        Row("Mask_01", "Mask", true, false, "Costume", false, false, false, false, false, false);
        Row("Mask_02", "Mask", true, false, "Costume", false, false, false, false, false, false);
        Row("Mask_03", "Mask", true, false, "Costume", false, false, false, false, false, false);
        Row("Mask_04", "Mask", true, false, "Costume", false, false, false, false, false, false);
        Row("Mask_05", "Mask", true, false, "Costume", false, false, false, false, false, false);
        Row("Mask_06", "Mask", true, false, "Costume", false, false, false, false, false, false);
        Row("Mask_07", "Mask", true, false, "Costume", false, false, false, false, false, false);
        Row("Mask_08", "Mask", true, false, "Costume", false, false, false, false, false, false);
        Row("Mask_09", "Mask", true, false, "Costume", false, false, false, false, false, false);
        Row("Mask_10", "Mask", true, false, "Costume", false, false, false, false, false, false);
        Row("Mask_11", "Mask", true, false, "Costume", false, false, false, false, false, false);
        // Necklace (DressUp list, sold in the Costume pack); the tab is locked, so are its rows
        Row("Necklace_01", "Necklace", true, false, "Costume", false, false, false, false, false, false);
        Row("Necklace_02", "Necklace", true, false, "Costume", true, true, true, true, false, false);
        Row("Necklace_03", "Necklace", true, false, "Costume", true, true, true, true, false, false);
        Row("Necklace_04", "Necklace", true, false, "Costume", true, true, true, true, false, false);
        Row("Necklace_05", "Necklace", true, false, "Costume", true, true, true, true, false, false);
        Row("Necklace_06", "Necklace", true, false, "Costume", true, true, true, true, false, false);
        Row("Necklace_07", "Necklace", true, false, "Costume", true, true, true, true, false, false);
        Row("Necklace_08", "Necklace", true, false, "Costume", true, true, true, true, false, false);
        Row("Necklace_09", "Necklace", true, false, "Costume", true, true, true, true, false, false);
        Row("Necklace_10", "Necklace", true, false, "Costume", true, true, true, true, false, false);
        Row("Necklace_11", "Necklace", true, false, "Costume", true, true, true, true, false, false);
        Row("Necklace_12", "Necklace", true, false, "Costume", true, true, true, true, false, false);
        // Shoes (DressUp list, sold in the Costume pack)
        Row("Shoes_01", "Shoes", true, false, "Costume", false, false, false, false, false, false);
        Row("Shoes_02", "Shoes", true, false, "Costume", false, false, false, false, false, false);
        Row("Shoes_03", "Shoes", true, false, "Costume", false, false, false, false, false, false);
        Row("Shoes_04", "Shoes", true, false, "Costume", false, false, false, false, false, false);
        Row("Shoes_05", "Shoes", true, false, "Costume", false, false, false, false, false, false);
        Row("Shoes_06", "Shoes", true, false, "Costume", false, false, false, false, false, false);
        Row("Shoes_07", "Shoes", true, false, "Costume", false, false, false, false, false, false);
        Row("Shoes_08", "Shoes", true, false, "Costume", false, false, false, false, false, false);
        Row("Shoes_09", "Shoes", true, false, "Costume", false, false, false, false, false, false);
        Row("Shoes_10", "Shoes", true, false, "Costume", false, false, false, false, false, false);
        // NailShape (NailShop list, sold in the Nail pack)
        Row("NailShape_01", "NailShape", true, false, "Nail", false, false, false, false, false, false);
        Row("NailShape_02", "NailShape", true, false, "Nail", false, false, false, false, false, false);
        Row("NailShape_03", "NailShape", true, false, "Nail", false, false, false, false, false, false);
        Row("NailShape_04", "NailShape", true, false, "Nail", false, false, false, false, false, false);
        Row("NailShape_05", "NailShape", true, false, "Nail", false, false, false, false, false, false);
        // NailColor (NailShop list, sold in the Nail pack)
        Row("NailColor_01", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_02", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_03", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_04", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_05", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_06", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_07", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_08", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_09", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_10", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_11", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_12", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_13", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_14", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_15", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_16", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_17", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_18", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_19", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_20", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_21", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_22", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_23", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_24", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        Row("NailColor_25", "NailColor", true, true, "Nail", false, false, false, false, false, false);
        // NailPaper (NailShop list, sold in the Nail pack)
        Row("NailPaper_01", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_02", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_03", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_04", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_05", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_06", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_07", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_08", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_09", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_10", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_11", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_12", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_13", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_14", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_15", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_16", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_17", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_18", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_19", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_20", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        Row("NailPaper_21", "NailPaper", true, true, "Nail", false, false, false, false, false, false);
        // NailDiamond (NailShop list, sold in the Nail pack)
        Row("NailDiamond_01", "NailDiamond", true, false, "Nail", false, false, false, false, false, false);
        Row("NailDiamond_02", "NailDiamond", true, false, "Nail", false, false, false, false, false, false);
        Row("NailDiamond_03", "NailDiamond", true, false, "Nail", false, false, false, false, false, false);
        Row("NailDiamond_04", "NailDiamond", true, false, "Nail", false, false, false, false, false, false);
        Row("NailDiamond_05", "NailDiamond", true, false, "Nail", false, false, false, false, false, false);
        Row("NailDiamond_06", "NailDiamond", true, false, "Nail", false, false, false, false, false, false);
        Row("NailDiamond_07", "NailDiamond", true, false, "Nail", false, false, false, false, false, false);
        Row("NailDiamond_08", "NailDiamond", true, false, "Nail", false, false, false, false, false, false);
        Row("NailDiamond_09", "NailDiamond", true, false, "Nail", false, false, false, false, false, false);
        Row("NailDiamond_10", "NailDiamond", true, false, "Nail", false, false, false, false, false, false);
        Row("NailDiamond_11", "NailDiamond", true, false, "Nail", false, false, false, false, false, false);
        // Ring (NailShop list, sold in the Nail pack)
        Row("Ring_01", "Ring", true, false, "Nail", false, false, false, false, false, false);
        Row("Ring_02", "Ring", true, false, "Nail", false, false, false, false, false, false);
        Row("Ring_03", "Ring", true, false, "Nail", false, false, false, false, false, false);
        Row("Ring_04", "Ring", true, false, "Nail", false, false, false, false, false, false);
        Row("Ring_05", "Ring", true, false, "Nail", false, false, false, false, false, false);
        Row("Ring_06", "Ring", true, false, "Nail", false, false, false, false, false, false);
        Row("Ring_07", "Ring", true, false, "Nail", false, false, false, false, false, false);
        Row("Ring_08", "Ring", true, false, "Nail", false, false, false, false, false, false);
        Row("Ring_09", "Ring", true, false, "Nail", false, false, false, false, false, false);
        Row("Ring_10", "Ring", true, false, "Nail", false, false, false, false, false, false);
        Row("Ring_11", "Ring", true, false, "Nail", false, false, false, false, false, false);
        // Bracelet (NailShop list, sold in the Nail pack)
        Row("Bracelet_01", "Bracelet", true, false, "Nail", false, false, false, false, false, false);
        Row("Bracelet_02", "Bracelet", true, false, "Nail", false, false, false, false, false, false);
        Row("Bracelet_03", "Bracelet", true, false, "Nail", false, false, false, false, false, false);
        Row("Bracelet_04", "Bracelet", true, false, "Nail", false, false, false, false, false, false);
        Row("Bracelet_05", "Bracelet", true, false, "Nail", false, false, false, false, false, false);
        Row("Bracelet_06", "Bracelet", true, false, "Nail", false, false, false, false, false, false);
        Row("Bracelet_07", "Bracelet", true, false, "Nail", false, false, false, false, false, false);
        Row("Bracelet_08", "Bracelet", true, false, "Nail", false, false, false, false, false, false);
        Row("Bracelet_09", "Bracelet", true, false, "Nail", false, false, false, false, false, false);
        Row("Bracelet_10", "Bracelet", true, false, "Nail", false, false, false, false, false, false);
        Row("Bracelet_11", "Bracelet", true, false, "Nail", false, false, false, false, false, false);
        // Mskin (MDressUp list, sold in the Eyre pack)
        Row("Mskin_01", "Mskin", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mskin_02", "Mskin", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mskin_03", "Mskin", true, false, "Eyre", false, false, false, false, false, false);
        // Mhair (MDressUp list, sold in the Eyre pack)
        Row("Mhair_01", "Mhair", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mhair_02", "Mhair", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mhair_03", "Mhair", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mhair_04", "Mhair", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mhair_05", "Mhair", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mhair_06", "Mhair", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mhair_07", "Mhair", true, false, "Eyre", false, false, false, false, false, false);
        // Mcravat (MDressUp list, sold in the Eyre pack); the tab is locked, so are its rows
        Row("Mcravat_01", "Mcravat", true, false, "Eyre", true, true, true, true, false, false);
        Row("Mcravat_02", "Mcravat", true, false, "Eyre", true, true, true, true, false, false);
        Row("Mcravat_03", "Mcravat", true, false, "Eyre", true, true, true, true, false, false);
        Row("Mcravat_04", "Mcravat", true, false, "Eyre", true, true, true, true, false, false);
        Row("Mcravat_05", "Mcravat", true, false, "Eyre", true, true, true, true, false, false);
        Row("Mcravat_06", "Mcravat", true, false, "Eyre", true, true, true, true, false, false);
        Row("Mcravat_07", "Mcravat", true, false, "Eyre", true, true, true, true, false, false);
        Row("Mcravat_08", "Mcravat", true, false, "Eyre", true, true, true, true, false, false);
        // Mshirt (MDressUp list, sold in the Eyre pack)
        Row("Mshirt_01", "Mshirt", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mshirt_02", "Mshirt", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mshirt_03", "Mshirt", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mshirt_04", "Mshirt", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mshirt_05", "Mshirt", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mshirt_06", "Mshirt", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mshirt_07", "Mshirt", true, false, "Eyre", false, false, false, false, false, false);
        // Mcloth (MDressUp list, sold in the Eyre pack)
        Row("Mcloth_01", "Mcloth", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mcloth_02", "Mcloth", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mcloth_03", "Mcloth", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mcloth_04", "Mcloth", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mcloth_05", "Mcloth", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mcloth_06", "Mcloth", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mcloth_07", "Mcloth", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mcloth_08", "Mcloth", true, false, "Eyre", false, false, false, false, false, false);
        // Mtrousers (MDressUp list, sold in the Eyre pack)
        Row("Mtrousers_01", "Mtrousers", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mtrousers_02", "Mtrousers", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mtrousers_03", "Mtrousers", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mtrousers_04", "Mtrousers", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mtrousers_05", "Mtrousers", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mtrousers_06", "Mtrousers", true, false, "Eyre", false, false, false, false, false, false);
        Row("Mtrousers_07", "Mtrousers", true, false, "Eyre", false, false, false, false, false, false);
        // Mshoes (MDressUp list, sold in the Eyre pack); the tab is locked, so are its rows
        Row("Mshoes_01", "Mshoes", true, false, "Eyre", true, true, true, true, false, false);
        Row("Mshoes_02", "Mshoes", true, false, "Eyre", true, true, true, true, false, false);
        Row("Mshoes_03", "Mshoes", true, false, "Eyre", true, true, true, true, false, false);
        Row("Mshoes_04", "Mshoes", true, false, "Eyre", true, true, true, true, false, false);
        Row("Mshoes_05", "Mshoes", true, false, "Eyre", true, true, true, true, false, false);
        Row("Mshoes_06", "Mshoes", true, false, "Eyre", true, true, true, true, false, false);
        Row("Mshoes_07", "Mshoes", true, false, "Eyre", true, true, true, true, false, false);
        // Crown (MakeCrown list). The MakeCrown tabs name no pack; a row needs one that
        // StoreTemplate knows, so crowns are sold in the Costume pack, like the P012 crowns.
        // No table gives the number of crowns, colours or gems: six of each (P017 counts six
        // distinct choices to fill its bar).
        Row("Crown_01", "Crown", false, false, "Costume", false, false, false, false, false, false);
        Row("Crown_02", "Crown", false, false, "Costume", false, false, false, false, false, false);
        Row("Crown_03", "Crown", false, false, "Costume", false, false, false, false, false, false);
        Row("Crown_04", "Crown", false, false, "Costume", false, false, false, false, false, false);
        Row("Crown_05", "Crown", false, false, "Costume", false, false, false, false, false, false);
        Row("Crown_06", "Crown", false, false, "Costume", false, false, false, false, false, false);
        // CrownColor (MakeCrown list, sold in the Costume pack); the tab is locked, so are its rows
        Row("CrownColor_01", "CrownColor", true, true, "Costume", false, false, true, true, false, false);
        Row("CrownColor_02", "CrownColor", true, true, "Costume", false, false, true, true, false, false);
        Row("CrownColor_03", "CrownColor", true, true, "Costume", false, false, true, true, false, false);
        Row("CrownColor_04", "CrownColor", true, true, "Costume", false, false, true, true, false, false);
        Row("CrownColor_05", "CrownColor", true, true, "Costume", false, false, true, true, false, false);
        Row("CrownColor_06", "CrownColor", true, true, "Costume", false, false, true, true, false, false);
        // CrownDiamond (MakeCrown list, sold in the Costume pack)
        Row("CrownDiamond_01", "CrownDiamond", true, false, "Costume", false, false, false, false, false, false);
        Row("CrownDiamond_02", "CrownDiamond", true, false, "Costume", false, false, false, false, false, false);
        Row("CrownDiamond_03", "CrownDiamond", true, false, "Costume", false, false, false, false, false, false);
        Row("CrownDiamond_04", "CrownDiamond", true, false, "Costume", false, false, false, false, false, false);
        Row("CrownDiamond_05", "CrownDiamond", true, false, "Costume", false, false, false, false, false, false);
        Row("CrownDiamond_06", "CrownDiamond", true, false, "Costume", false, false, false, false, false, false);
        // CrownSpec (MakeCrown list, sold in the Costume pack); the tab is locked, so are its rows
        Row("CrownSpec_01", "CrownSpec", true, false, "Costume", false, false, true, true, false, false);
        Row("CrownSpec_02", "CrownSpec", true, false, "Costume", false, false, true, true, false, false);
        Row("CrownSpec_03", "CrownSpec", true, false, "Costume", false, false, true, true, false, false);
        Row("CrownSpec_04", "CrownSpec", true, false, "Costume", false, false, true, true, false, false);
        Row("CrownSpec_05", "CrownSpec", true, false, "Costume", false, false, true, true, false, false);
        Row("CrownSpec_06", "CrownSpec", true, false, "Costume", false, false, true, true, false, false);
        // Fhair (HairCut list, sold in the Libby pack)
        Row("Fhair_01", "Fhair", true, false, "Libby", false, false, false, false, false, false);
        Row("Fhair_02", "Fhair", true, false, "Libby", false, false, false, false, false, false);
        Row("Fhair_03", "Fhair", true, false, "Libby", false, false, false, false, false, false);
        Row("Fhair_04", "Fhair", true, false, "Libby", false, false, false, false, false, false);
        Row("Fhair_05", "Fhair", true, false, "Libby", false, false, false, false, false, false);
        Row("Fhair_06", "Fhair", true, false, "Libby", false, false, false, false, false, false);
        Row("Fhair_07", "Fhair", true, false, "Libby", false, false, false, false, false, false);
        Row("Fhair_08", "Fhair", true, false, "Libby", false, false, false, false, true, false);
        // HairColor (HairCut list, sold in the Libby pack)
        Row("HairColor_01", "HairColor", true, false, "Libby", false, false, false, false, false, false);
        Row("HairColor_02", "HairColor", true, false, "Libby", false, false, false, false, false, false);
        Row("HairColor_03", "HairColor", true, false, "Libby", false, false, false, false, false, false);
        Row("HairColor_04", "HairColor", true, false, "Libby", false, false, false, false, false, false);
        Row("HairColor_05", "HairColor", true, false, "Libby", false, false, false, false, false, false);
        Row("HairColor_06", "HairColor", true, false, "Libby", false, false, false, false, false, false);
        Row("HairColor_07", "HairColor", true, false, "Libby", false, false, false, false, false, false);
        Row("HairColor_08", "HairColor", true, false, "Libby", false, false, false, false, false, false);
        // HairPartco (HairCut list, sold in the Libby pack); the tab is locked, so are its rows
        Row("HairPartco_01", "HairPartco", true, false, "Libby", true, true, true, true, false, false);
        Row("HairPartco_02", "HairPartco", true, false, "Libby", true, true, true, true, false, false);
        Row("HairPartco_03", "HairPartco", true, false, "Libby", true, true, true, true, false, false);
        Row("HairPartco_04", "HairPartco", true, false, "Libby", true, true, true, true, false, false);
        Row("HairPartco_05", "HairPartco", true, false, "Libby", true, true, true, true, false, false);
        Row("HairPartco_06", "HairPartco", true, false, "Libby", true, true, true, true, false, false);
        Row("HairPartco_07", "HairPartco", true, false, "Libby", true, true, true, true, false, false);
        Row("HairPartco_08", "HairPartco", true, false, "Libby", true, true, true, true, false, false);
        // HairCrown (HairCut list, sold in the Libby pack)
        Row("HairCrown_01", "HairCrown", true, false, "Libby", false, false, false, false, false, false);
        Row("HairCrown_02", "HairCrown", true, false, "Libby", false, false, false, false, false, false);
        Row("HairCrown_03", "HairCrown", true, false, "Libby", false, false, false, false, false, false);
        Row("HairCrown_04", "HairCrown", true, false, "Libby", false, false, false, false, false, false);
        Row("HairCrown_05", "HairCrown", true, false, "Libby", false, false, false, false, false, false);
        Row("HairCrown_06", "HairCrown", true, false, "Libby", false, false, false, false, false, false);
        Row("HairCrown_07", "HairCrown", true, false, "Libby", false, false, false, false, false, false);
        Row("HairCrown_08", "HairCrown", true, false, "Libby", false, false, false, false, false, false);
        Row("HairCrown_09", "HairCrown", true, false, "Libby", false, false, false, false, false, false);
        Row("HairCrown_10", "HairCrown", true, false, "Libby", false, false, false, false, false, false);
        Row("HairCrown_11", "HairCrown", true, false, "Libby", false, false, false, false, false, false);
        // Eyebrow (MakeUp list, sold in the Libby pack)
        Row("Eyebrow_01", "Eyebrow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyebrow_02", "Eyebrow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyebrow_03", "Eyebrow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyebrow_04", "Eyebrow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyebrow_05", "Eyebrow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyebrow_06", "Eyebrow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyebrow_07", "Eyebrow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyebrow_08", "Eyebrow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyebrow_09", "Eyebrow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyebrow_10", "Eyebrow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyebrow_11", "Eyebrow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyebrow_12", "Eyebrow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyebrow_13", "Eyebrow", true, true, "Libby", false, false, false, false, false, false);
        // Eyeline (MakeUp list, sold in the Libby pack); the tab is locked, so are its rows
        Row("Eyeline_01", "Eyeline", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyeline_02", "Eyeline", true, true, "Libby", true, true, true, true, false, false);
        Row("Eyeline_03", "Eyeline", true, true, "Libby", true, true, true, true, false, false);
        Row("Eyeline_04", "Eyeline", true, true, "Libby", true, true, true, true, false, false);
        Row("Eyeline_05", "Eyeline", true, true, "Libby", true, true, true, true, false, false);
        Row("Eyeline_06", "Eyeline", true, true, "Libby", true, true, true, true, false, false);
        Row("Eyeline_07", "Eyeline", true, true, "Libby", true, true, true, true, false, false);
        Row("Eyeline_08", "Eyeline", true, true, "Libby", true, true, true, true, false, false);
        Row("Eyeline_09", "Eyeline", true, true, "Libby", true, true, true, true, false, false);
        Row("Eyeline_10", "Eyeline", true, true, "Libby", true, true, true, true, false, false);
        Row("Eyeline_11", "Eyeline", true, true, "Libby", true, true, true, true, false, false);
        // Eyeshadow (MakeUp list, sold in the Libby pack)
        Row("Eyeshadow_01", "Eyeshadow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyeshadow_02", "Eyeshadow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyeshadow_03", "Eyeshadow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyeshadow_04", "Eyeshadow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyeshadow_05", "Eyeshadow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyeshadow_06", "Eyeshadow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyeshadow_07", "Eyeshadow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyeshadow_08", "Eyeshadow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyeshadow_09", "Eyeshadow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyeshadow_10", "Eyeshadow", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyeshadow_11", "Eyeshadow", true, true, "Libby", false, false, false, false, false, false);
        // Eyelash (MakeUp list, sold in the Libby pack)
        Row("Eyelash_01", "Eyelash", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyelash_02", "Eyelash", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyelash_03", "Eyelash", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyelash_04", "Eyelash", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyelash_05", "Eyelash", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyelash_06", "Eyelash", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyelash_07", "Eyelash", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyelash_08", "Eyelash", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyelash_09", "Eyelash", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyelash_10", "Eyelash", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyelash_11", "Eyelash", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyelash_12", "Eyelash", true, true, "Libby", false, false, false, false, false, false);
        Row("Eyelash_13", "Eyelash", true, true, "Libby", false, false, false, false, false, false);
        // Blusher (MakeUp list, sold in the Libby pack); the tab is locked, so are its rows
        Row("Blusher_01", "Blusher", true, true, "Libby", false, false, false, false, false, false);
        Row("Blusher_02", "Blusher", true, true, "Libby", true, true, true, true, false, false);
        Row("Blusher_03", "Blusher", true, true, "Libby", true, true, true, true, false, false);
        Row("Blusher_04", "Blusher", true, true, "Libby", true, true, true, true, false, false);
        Row("Blusher_05", "Blusher", true, true, "Libby", true, true, true, true, false, false);
        Row("Blusher_06", "Blusher", true, true, "Libby", true, true, true, true, false, false);
        Row("Blusher_07", "Blusher", true, true, "Libby", true, true, true, true, false, false);
        Row("Blusher_08", "Blusher", true, true, "Libby", true, true, true, true, false, false);
        Row("Blusher_09", "Blusher", true, true, "Libby", true, true, true, true, false, false);
        Row("Blusher_10", "Blusher", true, true, "Libby", true, true, true, true, false, false);
        Row("Blusher_11", "Blusher", true, true, "Libby", true, true, true, true, false, false);
        // Facepaint (MakeUp list, sold in the Libby pack)
        Row("Facepaint_01", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_02", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_03", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_04", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_05", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_06", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_07", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_08", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_09", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_10", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_11", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_12", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_13", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_14", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_15", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        Row("Facepaint_16", "Facepaint", true, true, "Libby", false, false, false, false, false, false);
        // Lipcolor (MakeUp list, sold in the Libby pack)
        Row("Lipcolor_01", "Lipcolor", true, true, "Libby", false, false, false, false, false, false);
        Row("Lipcolor_02", "Lipcolor", true, true, "Libby", false, false, false, false, false, false);
        Row("Lipcolor_03", "Lipcolor", true, true, "Libby", false, false, false, false, false, false);
        Row("Lipcolor_04", "Lipcolor", true, true, "Libby", false, false, false, false, false, false);
        Row("Lipcolor_05", "Lipcolor", true, true, "Libby", false, false, false, false, false, false);
        Row("Lipcolor_06", "Lipcolor", true, true, "Libby", false, false, false, false, false, false);
        Row("Lipcolor_07", "Lipcolor", true, true, "Libby", false, false, false, false, false, false);
        Row("Lipcolor_08", "Lipcolor", true, true, "Libby", false, false, false, false, false, false);
        Row("Lipcolor_09", "Lipcolor", true, true, "Libby", false, false, false, false, false, false);
        Row("Lipcolor_10", "Lipcolor", true, true, "Libby", false, false, false, false, false, false);
        Row("Lipcolor_11", "Lipcolor", true, true, "Libby", false, false, false, false, false, false);
        Row("Lipcolor_12", "Lipcolor", true, true, "Libby", false, false, false, false, false, false);
        Row("Lipcolor_13", "Lipcolor", true, true, "Libby", false, false, false, false, true, false);
        // Lipgloss (MakeUp list, sold in the Libby pack); the tab is locked, so are its rows
        Row("Lipgloss_01", "Lipgloss", true, true, "Libby", false, false, false, false, false, false);
        Row("Lipgloss_02", "Lipgloss", true, true, "Libby", true, true, true, true, false, false);
        Row("Lipgloss_03", "Lipgloss", true, true, "Libby", true, true, true, true, false, false);
        Row("Lipgloss_04", "Lipgloss", true, true, "Libby", true, true, true, true, false, false);
        Row("Lipgloss_05", "Lipgloss", true, true, "Libby", true, true, true, true, false, false);
        Row("Lipgloss_06", "Lipgloss", true, true, "Libby", true, true, true, true, false, false);
        Row("Lipgloss_07", "Lipgloss", true, true, "Libby", true, true, true, true, false, false);
        Row("Lipgloss_08", "Lipgloss", true, true, "Libby", true, true, true, true, false, false);
        Row("Lipgloss_09", "Lipgloss", true, true, "Libby", true, true, true, true, false, false);
        Row("Lipgloss_10", "Lipgloss", true, true, "Libby", true, true, true, true, false, false);
        Row("Lipgloss_11", "Lipgloss", true, true, "Libby", true, true, true, true, false, false);
        Row("Lipgloss_12", "Lipgloss", true, true, "Libby", true, true, true, true, false, false);
        Row("Lipgloss_13", "Lipgloss", true, true, "Libby", true, true, true, true, false, false);
        // FMove (TakePhoto list, sold in the Date pack). No table gives the number of poses,
        // backdrop effects or stickers; PhotoBg_01..04 and Filter_01..10 are the keys P001Scene
        // reads, Particle_NN loads gfx108_photo0N (one digit), Picicon_01 removes a sticker.
        Row("FMove_01", "FMove", false, false, "Date", false, false, false, false, false, false);
        Row("FMove_02", "FMove", false, false, "Date", false, false, false, false, false, false);
        Row("FMove_03", "FMove", false, false, "Date", false, false, false, false, false, false);
        Row("FMove_04", "FMove", false, false, "Date", false, false, false, false, false, false);
        Row("FMove_05", "FMove", false, false, "Date", false, false, false, false, false, false);
        Row("FMove_06", "FMove", false, false, "Date", false, false, false, false, false, false);
        // ManMove (TakePhoto list, sold in the Date pack)
        Row("ManMove_01", "ManMove", false, false, "Date", false, false, false, false, false, false);
        Row("ManMove_02", "ManMove", false, false, "Date", false, false, false, false, false, false);
        Row("ManMove_03", "ManMove", false, false, "Date", false, false, false, false, false, false);
        Row("ManMove_04", "ManMove", false, false, "Date", false, false, false, false, false, false);
        Row("ManMove_05", "ManMove", false, false, "Date", false, false, false, false, false, false);
        Row("ManMove_06", "ManMove", false, false, "Date", false, false, false, false, false, false);
        // Commove (TakePhoto list, sold in the Date pack)
        Row("Commove_01", "Commove", false, false, "Date", false, false, false, false, false, false);
        Row("Commove_02", "Commove", false, false, "Date", false, false, false, false, false, false);
        Row("Commove_03", "Commove", false, false, "Date", false, false, false, false, false, false);
        Row("Commove_04", "Commove", false, false, "Date", false, false, false, false, false, false);
        Row("Commove_05", "Commove", false, false, "Date", false, false, false, false, false, false);
        Row("Commove_06", "Commove", false, false, "Date", false, false, false, false, false, false);
        // PhotoBg (TakePhoto list, sold in the Date pack)
        Row("PhotoBg_01", "PhotoBg", false, false, "Date", false, false, false, false, false, false);
        Row("PhotoBg_02", "PhotoBg", false, false, "Date", false, false, false, false, false, false);
        Row("PhotoBg_03", "PhotoBg", false, false, "Date", false, false, false, false, false, false);
        Row("PhotoBg_04", "PhotoBg", false, false, "Date", false, false, false, false, false, false);
        // Particle (TakePhoto list, sold in the Date pack)
        Row("Particle_01", "Particle", false, false, "Date", false, false, false, false, false, true);
        Row("Particle_02", "Particle", false, false, "Date", false, false, false, false, false, true);
        Row("Particle_03", "Particle", false, false, "Date", false, false, false, false, false, true);
        Row("Particle_04", "Particle", false, false, "Date", false, false, false, false, false, true);
        Row("Particle_05", "Particle", false, false, "Date", false, false, false, false, false, true);
        Row("Particle_06", "Particle", false, false, "Date", false, false, false, false, false, true);
        // Filter (PhotoShop list, sold in the Date pack)
        Row("Filter_01", "Filter", false, false, "Date", false, false, false, false, false, false);
        Row("Filter_02", "Filter", false, false, "Date", false, false, false, false, false, false);
        Row("Filter_03", "Filter", false, false, "Date", false, false, false, false, false, false);
        Row("Filter_04", "Filter", false, false, "Date", false, false, false, false, false, false);
        Row("Filter_05", "Filter", false, false, "Date", false, false, false, false, false, false);
        Row("Filter_06", "Filter", false, false, "Date", false, false, false, false, false, false);
        Row("Filter_07", "Filter", false, false, "Date", false, false, false, false, false, false);
        Row("Filter_08", "Filter", false, false, "Date", false, false, false, false, false, false);
        Row("Filter_09", "Filter", false, false, "Date", false, false, false, false, false, false);
        Row("Filter_10", "Filter", false, false, "Date", false, false, false, false, false, false);
        // Picicon (PhotoShop list, sold in the Date pack)
        Row("Picicon_01", "Picicon", true, false, "Date", false, false, false, false, false, false);
        Row("Picicon_02", "Picicon", true, false, "Date", false, false, false, false, false, false);
        Row("Picicon_03", "Picicon", true, false, "Date", false, false, false, false, false, false);
        Row("Picicon_04", "Picicon", true, false, "Date", false, false, false, false, false, false);
        Row("Picicon_05", "Picicon", true, false, "Date", false, false, false, false, false, false);
        Row("Picicon_06", "Picicon", true, false, "Date", false, false, false, false, false, false);
        Row("Picicon_07", "Picicon", true, false, "Date", false, false, false, false, false, false);
        Row("Picicon_08", "Picicon", true, false, "Date", false, false, false, false, false, false);
        Row("Picicon_09", "Picicon", true, false, "Date", false, false, false, false, false, false);
        Row("Picicon_10", "Picicon", true, false, "Date", false, false, false, false, false, false);
        Row("Picicon_11", "Picicon", true, false, "Date", false, false, false, false, false, false);
        // Action (P003 ActionScrollLayer, no ScrollTypeTemplate tab; sold in the Date pack). Row
        // n plays dance n; no table gives the number of dances (21, 22, 24 and 25 are the
        // intro, ending and fireworks moves), ten are listed.
        Row("Action_01", "Action", true, false, "Date", false, false, false, false, false, false);
        Row("Action_02", "Action", true, false, "Date", false, false, false, false, false, false);
        Row("Action_03", "Action", true, false, "Date", false, false, false, false, false, false);
        Row("Action_04", "Action", true, false, "Date", false, false, false, false, false, false);
        Row("Action_05", "Action", true, false, "Date", false, false, false, false, false, false);
        Row("Action_06", "Action", true, false, "Date", false, false, false, false, false, false);
        Row("Action_07", "Action", true, false, "Date", false, false, false, false, false, false);
        Row("Action_08", "Action", true, false, "Date", false, false, false, false, false, false);
        Row("Action_09", "Action", true, false, "Date", false, false, false, false, false, false);
        Row("Action_10", "Action", true, false, "Date", false, false, false, false, false, false);
        // Effect (P003 EffectScrollLayer, no ScrollTypeTemplate tab; sold in the Date pack), the
        // six effects DressupTemplate lists.
        Row("Effect_01", "Effect", false, false, "Date", false, false, false, false, false, false);
        Row("Effect_02", "Effect", false, false, "Date", false, false, false, false, false, false);
        Row("Effect_03", "Effect", false, false, "Date", false, false, false, false, false, false);
        Row("Effect_04", "Effect", false, false, "Date", false, false, false, false, false, false);
        Row("Effect_05", "Effect", false, false, "Date", false, false, false, false, false, false);
        Row("Effect_06", "Effect", false, false, "Date", false, false, false, false, false, false);
    }
}
