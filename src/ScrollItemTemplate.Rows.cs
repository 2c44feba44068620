/// <summary>
/// The rows of the scroll lists: one per item a list shows, keyed "Type_NN" as DressupTemplate,
/// SignInTemplate and the item scripts look them up, listed in the order the lists show them.
/// </summary>
public partial class ScrollItemTemplate
{
    /// <summary>
    /// Adds the rows type_01 to type_NN of one list. Icon and IconDrag are the sprite names, taken
    /// as the key itself; the offset strings are empty (GameUtils.StringToVector3 reads them as
    /// zero). From row lockedFrom on (0: none) a row is locked and can be got free by a video,
    /// in the Chinese build too unless lockedCn is false.
    /// </summary>
    static void Rows(string type, int count, bool canDrag, bool isPaintbrush, string lockType, int lockedFrom = 0, bool lockedCn = true, bool canMultipleChoice = false)
    {
        for (int n = 1; n <= count; n++)
        {
            bool locked = lockedFrom > 0 && n >= lockedFrom;
            ScrollItemTemplate t = new ScrollItemTemplate();
            t.key = type + "_" + n.ToString("00");
            t.Type = type;
            t.CanDrag = canDrag;
            t.IsPaintbrush = isPaintbrush;
            t.Icon = t.key;
            t.IconDrag = t.key;
            t.Offset = string.Empty;
            t.Collision = string.Empty;
            t.HeadOffset = string.Empty;
            t.BodyIcon = string.Empty;
            t.BodyOffset = string.Empty;
            t.DesignIcon = string.Empty;
            t.LockType = lockType;
            t.IsLocked_cn = locked && lockedCn;
            t.CanGetFree_cn = locked && lockedCn;
            t.IsLocked = locked;
            t.CanGetFree = locked;
            t.LevelCondition = string.Empty;
            t.CanMultipleChoice = canMultipleChoice;
            // Add throws on a repeated key, as in the sibling tables.
            msData.Add(t.key, t);
        }
    }

    /// <summary>
    /// Each line: Type (its ScrollTypeTemplate list), the number of rows, CanDrag, IsPaintbrush,
    /// LockType (the Store.StoreType pack). Rows of a locked tab are locked as the tab is, except
    /// the "_01" remove entries the item scripts treat as the empty choice, and the make-up lists,
    /// which their tab lock covers (P013 hands a tab's "_02" at once); the sign-in rewards
    /// (SignInTemplate day1, day4, day7) are gifts.
    /// </summary>
    static void AddRows()
    {
        // DressUp lists
        Rows("P012crown", 11, true, false, "Costume");
        Rows("P012hair", 4, true, false, "Costume");
        Rows("Maxiskirt", 11, true, false, "Costume");
        Rows("Mask", 11, true, false, "Costume");
        Rows("Necklace", 12, true, false, "Costume", 2);
        Rows("Shoes", 10, true, false, "Costume");
        // NailShop lists
        Rows("NailShape", 5, true, false, "Nail");
        Rows("NailColor", 25, true, true, "Nail");
        Rows("NailPaper", 21, true, true, "Nail");
        Rows("NailDiamond", 11, true, false, "Nail");
        Rows("Ring", 11, true, false, "Nail");
        Rows("Bracelet", 11, true, false, "Nail");
        // MDressUp lists
        Rows("Mskin", 3, true, false, "Eyre");
        Rows("Mhair", 7, true, false, "Eyre");
        Rows("Mcravat", 8, true, false, "Eyre", 1);
        Rows("Mshirt", 7, true, false, "Eyre");
        Rows("Mcloth", 8, true, false, "Eyre");
        Rows("Mtrousers", 7, true, false, "Eyre");
        Rows("Mshoes", 7, true, false, "Eyre", 1);
        // MakeCrown lists. A row needs a pack that StoreTemplate knows: crowns are sold in the
        // Costume pack, like the P012 crowns and the MakeCrown tabs. No table gives the
        // number of crowns, colours or gems: six of each (P017 counts six distinct choices to
        // fill its bar).
        Rows("Crown", 6, false, false, "Costume");
        Rows("CrownColor", 6, true, true, "Costume", 1, false);
        Rows("CrownDiamond", 6, true, false, "Costume");
        Rows("CrownSpec", 6, true, false, "Costume", 1, false);
        // HairCut lists
        Rows("Fhair", 8, true, false, "Libby");
        Rows("HairColor", 8, true, false, "Libby");
        Rows("HairPartco", 8, true, false, "Libby", 1);
        Rows("HairCrown", 11, true, false, "Libby");
        // MakeUp lists
        Rows("Eyebrow", 13, true, true, "Libby");
        Rows("Eyeline", 11, true, true, "Libby");
        Rows("Eyeshadow", 11, true, true, "Libby");
        Rows("Eyelash", 13, true, true, "Libby");
        Rows("Blusher", 11, true, true, "Libby");
        Rows("Facepaint", 16, true, true, "Libby");
        Rows("Lipcolor", 13, true, true, "Libby");
        Rows("Lipgloss", 13, true, true, "Libby");
        // TakePhoto lists. No table gives the number of poses, backdrop effects or stickers;
        // PhotoBg_01..04 and Filter_01..10 are the keys P001Scene reads, Particle_NN loads
        // gfx108_photo0N (one digit), Picicon_01 removes a sticker.
        Rows("FMove", 6, false, false, "Date");
        Rows("ManMove", 6, false, false, "Date");
        Rows("Commove", 6, false, false, "Date");
        Rows("PhotoBg", 4, false, false, "Date");
        Rows("Particle", 6, false, false, "Date", 0, true, true);
        // PhotoShop lists
        Rows("Filter", 10, false, false, "Date");
        Rows("Picicon", 11, true, false, "Date");
        // P003's ActionScrollLayer (no ScrollTypeTemplate tab): row n plays dance n; no table gives
        // the number of dances (21, 22, 24 and 25 are the intro, ending and fireworks moves), ten
        // are listed.
        Rows("Action", 10, true, false, "Date");
        // P003's EffectScrollLayer (no ScrollTypeTemplate tab): the six effects DressupTemplate lists.
        Rows("Effect", 6, false, false, "Date");
        msData["Maxiskirt_11"].IsGift = true;
        msData["Fhair_08"].IsGift = true;
        msData["Lipcolor_13"].IsGift = true;
    }
}
