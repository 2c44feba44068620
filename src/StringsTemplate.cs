/*
 * Supplies UI strings by key in one of two languages, built once into a shared static dictionary.
 * The first call to any accessor runs Dic, which reads the configured language and lower-cases it.
 * Dic fills the table from the Chinese block when the result equals "chinese" and from the English
 * block otherwise; both blocks define the same set of keys. Tem joins its arguments with ':' for
 * an exact lookup that returns the entry or null. Lis returns all entries whose keys start with
 * the given ':'-separated segments. Nothing here clears the table, so the language in effect at
 * first access holds afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class StringsTemplate
{
    /// <summary>
    /// Maps each entry's key to the entry; Lis, Dic and Tem all read this one instance, and Dic
    /// returns it by reference, so changes made through that reference are seen by every later
    /// lookup.
    /// </summary>
    protected static Dictionary<string, StringsTemplate> msData = new Dictionary<string, StringsTemplate>();
    protected static bool msIsInit = false;//表示是否初始化过的变量

    /// <summary>
    /// Lookup key; the entry is stored under this exact string, which must be unique within a
    /// language block.
    /// </summary>
    public string key;
    /// <summary>
    /// Display text, which may contain embedded \n line breaks.
    /// </summary>
    public string text;


    /// <summary>
    /// 读取list数据
    /// </summary>
    public static List<StringsTemplate> Lis(params System.Object[] keys)
    {
        // Ensures the table is built before scanning it.
        Dic();
        // Builds the prefix by appending ':' after each argument, so Lis("a", "b") searches for
        // "a:b:"; with no arguments the prefix stays empty and every entry matches.
        string _str = string.Empty;
        foreach (object tmp in keys)
        {
            // ToString is called on each argument, so a null argument throws
            // NullReferenceException.
            _str += tmp.ToString() + ":";
        }
        List<StringsTemplate> _list = new List<StringsTemplate>();
        // Scans every entry, so the cost grows with the table size rather than with the number of
        // matches.
        foreach (KeyValuePair<string, StringsTemplate> kv in msData)
        {
            // Appending ':' to the stored key makes the match end on a segment boundary:
            // Lis("store_002") gives "store_002:", which "store_002:" matches but "store_002_2:"
            // does not, because '_' is not a separator here.
            if ((kv.Key.ToString() + ":").StartsWith(_str))
            {
                _list.Add(kv.Value);
            }
        }
        // The list order follows the dictionary's enumeration, which Dictionary<TKey,TValue> does
        // not specify; an empty list means no key matched.
        return _list;
    }

    /// <summary>
    /// 读取字典数据
    /// </summary>
    public static Dictionary<string, StringsTemplate> Dic()
    {
        // Fills the table on the first call only; every later call returns the same dictionary
        // unchanged.
        if (!msIsInit)
        {
            // The flag is set before any Add, so the block below runs at most once.
            msIsInit = true;
            StringsTemplate _temp;
            // Reads the language enum from the settings asset and lower-cases its name, so the
            // comparison below does not depend on the enum member's capitalisation.
            string _language = TORVILOR.IScriptableObjectReader<TORVILOR.SettingReader, TORVILOR.SettingAsset>.ScriptableObject.Language.ToString().ToLower();
			// Only an exact "chinese" selects this block; every other language value gets the
			// English block.
			if(_language == "chinese")
			{
						// Each entry gets its own new instance because the dictionary stores
						// references; reusing one object would leave every key pointing at the
						// last text assigned.
						_temp = new StringsTemplate();
_temp.key = "GetFreePanel_0";
_temp.text = "需要累计观看完视频";
// Dictionary.Add throws ArgumentException on a repeated key, so each key may appear only once per
// block.
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "GetFreePanel_1";
_temp.text = "永久获得游戏：";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "GetFreePanel_watch";
_temp.text = "继续观看";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "GetFreePanel_get";
_temp.text = "兑换";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// The ageboard_ keys share a prefix but not a ':' segment, so Lis("ageboard") finds none of them;
// each is fetched by its full key with Tem.
_temp.key = "ageboard_001";
_temp.text = "你几岁了？";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "ageboard_002";
// The \n embeds a line break in the stored text.
_temp.text = "请告诉我们你的年纪\n以便我们提供适当的游戏内容";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "ageboard_003";
_temp.text = "年纪：";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "title_001";
_temp.text = "每日登录";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_001";
_temp.text = "每日登录奖励！\n每天登录游戏就有机会获得哦！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// infor_015 and infor_015_1 are separate keys; Tem("infor_015") returns only this congratulations
// text, not the day label added later.
_temp.key = "infor_015";
_temp.text = "恭喜您！获得";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// Tem("infor_001", "1") would look up "infor_001:1", not this key, since Tem joins with ':' and
// the key uses '_'.
_temp.key = "infor_001_1";
_temp.text = "❤哇太棒啦！恭喜！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_001_2";
_temp.text = "您获得了";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_001";
_temp.text = "折扣";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_007";
_temp.text = "已购买";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "title_002";
_temp.text = "迷你商店";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "title_003";
_temp.text = "商店";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_009";
_temp.text = "恢复购买";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// infor_002 and infor_002_2 are separate keys; Lis("infor_002") returns only infor_002.
_temp.key = "infor_002";
_temp.text = "<- 隐私政策";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_002_2";
_temp.text = "家长指引";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_003";
_temp.text = "已经成功的保存到了相册！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_004";
_temp.text = "没有保存成功！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "title_004";
_temp.text = "提 示";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "title_005";
_temp.text = "信息";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_005";
_temp.text = "点击跳过对话";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_006";
_temp.text = "点此输入";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_007";
_temp.text = "开始游戏";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "getfree_001";
_temp.text = "免费获得";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "moregame_001";
_temp.text = "更多游戏";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_008";
_temp.text = "公主秀";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_009";
_temp.text = "分享";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_010";
_temp.text = "邮件";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_011";
_temp.text = "照片";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_012";
_temp.text = "联系我们";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_013";
_temp.text = "关注我们";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_014";
_temp.text = "为我们点赞";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// For days 2 to 7 the key number is 14 plus the day, e.g. day 3 gives infor_017, while day 1 is
// infor_015_1; infor_015 itself holds the congratulations text.
_temp.key = "infor_015_1";
_temp.text = "第一天";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_016";
_temp.text = "第二天";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_017";
_temp.text = "第三天";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_018";
_temp.text = "第四天";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_019";
_temp.text = "第五天";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_020";
_temp.text = "第六天";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_021";
_temp.text = "第七天";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "show_001";
_temp.text = "莉比公主";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "show_002";
_temp.text = "每周之星";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "show_003";
_temp.text = "哈哈，快来和王子公主们拍一个大合照，然后分享出来吧！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "show_004";
_temp.text = "让全世界的朋友都看到你的杰作哟！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "show_005";
_temp.text = "现在就去";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "ageboard_004";
_temp.text = "好的";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "replay001";
_temp.text = "重置";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "hearts_001";
_temp.text = "桃心已经达到3颗啦，\n快去和艾尔王子共舞吧！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// hearts_001_01 repeats hearts_001's text in this block; in the English block the two differ only
// by a line break.
_temp.key = "hearts_001_01";
_temp.text = "桃心已经达到3颗啦，\n快去和艾尔王子共舞吧！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// The note spans several lines; its \n breaks are part of the stored value.
_temp.key = "hearts_001_02";
_temp.text = "亲爱的莉比公主：\n希望你能来做我的舞伴。\n我在舞厅等你，不见不散。";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "hearts_001_03";
_temp.text = "你忠诚的艾尔";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "hearts_002";
_temp.text = "桃心已经达到3颗啦，\n可以去见莉比公主了呢！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "gamename";
_temp.text = "莉比小公主之梦幻舞会";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "tips_001_002";
_temp.text = "要前往美发游戏，制作新发型吗？";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// tips_001_002 and tips_001 are distinct keys; tips_001 adds a second, parenthesised line to the
// same question.
_temp.key = "tips_001";
_temp.text = "要前往美发游戏，制作新发型吗？\n（进度条未满，此时前往美发屋不会得到爱心）";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "tips_002";
_temp.text = "你的桃心数量还没有达到3颗，快去玩沙龙游戏获得桃心吧！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "tips_003";
_temp.text = "奖励已领取";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// Tem("name", 4) would build "name:4", which is absent, so the full underscore key such as
// "name_004" must be passed.
_temp.key = "name_001";
_temp.text = "浪漫摄影";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_002";
_temp.text = "餐厅";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_003";
_temp.text = "皇家舞会";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_004";
_temp.text = "美发屋";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_005";
_temp.text = "更衣室";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_006";
_temp.text = "化妆间";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_007";
_temp.text = "美甲沙龙";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_008";
_temp.text = "水疗馆";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_009";
_temp.text = "王子的衣橱";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// The store_ description keys here are separate from StoreTemplate's item keys; nothing in this
// class links a StoreTemplate key to its description string.
_temp.key = "store_002";
_temp.text = "完整版";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_002_2";
_temp.text = "（解锁全部游戏内容并移除广告！）";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_002_3";
_temp.text = "拥有无限爱心！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_003";
// store_003 and store_006 contain several \n breaks, so the Chinese text spans three lines while
// the English counterparts are single lines.
_temp.text = "解锁莉比公主的\n全部衣服、面具\n等服饰";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_004";
_temp.text = "解锁美甲沙龙游戏";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_005";
_temp.text = "解锁水疗馆游戏";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_006";
_temp.text = "解锁艾尔王子的\n全部外套、衬衫\n等服饰";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_006_001";
_temp.text = "解锁摄影棚、餐厅\n和皇家舞会游戏的\n全部道具、并拥有\n无限爱心！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_006_002";
_temp.text = "解锁美发屋、化\n妆间的全部道具";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_008";
_temp.text = "移除广告";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "GetFreePanel_con";
_temp.text = "连接中…";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// store_010 and store_010_1 carry the same discount label, the _1 variant with a line break inside
// it.
_temp.key = "store_010";
_temp.text = "7.6折";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_010_1";
_temp.text = "7.6\n折";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_011";
_temp.text = "限时抢购";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// store_011_time ends with a colon, plus a trailing space in the English block, so any text
// appended after it is already separated.
_temp.key = "store_011_time";
_temp.text = "限时抢购：";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_011_2";
_temp.text = "解锁全部游戏内容！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_011_3";
_temp.text = "移除广告！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_012";
_temp.text = "打折剩余时间：";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_013";
_temp.text = "立刻购买！";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_014";
_temp.text = "仅";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_015";
_temp.text = "原价";
msData.Add(_temp.key, _temp);
			}else{
						// Fallback for every language other than Chinese; the keys added here
						// mirror the Chinese block, so lookups succeed in either language.
						_temp = new StringsTemplate();
_temp.key = "GetFreePanel_0";
_temp.text = "You need to watch the videos";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "GetFreePanel_1";
_temp.text = "Permanently get the game:";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "GetFreePanel_watch";
_temp.text = "Watch Now!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "GetFreePanel_get";
_temp.text = "Get";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "ageboard_001";
_temp.text = "How old are you?";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "ageboard_002";
// Line breaks here differ from the Chinese text; each block places its own \n.
_temp.text = "Please let us know your age so that\nwe can tailor this game appropriately";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "ageboard_003";
_temp.text = "Age:";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "title_001";
_temp.text = "Daily Bonus";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_001";
_temp.text = "Daily login bonus! Please log in every day to get bonus!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_015";
_temp.text = "Congratulations! You get";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_001_1";
_temp.text = "Congratulations!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_001_2";
_temp.text = "You get";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_001";
_temp.text = "DISCOUNT";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_007";
_temp.text = "Purchased";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "title_002";
_temp.text = "Mini Store";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "title_003";
_temp.text = "Store";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_009";
_temp.text = "RESTORE";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_002";
_temp.text = "<- Privacy";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_002_2";
_temp.text = "For Parents";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_003";
_temp.text = "Successfully saved it to the album!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_004";
_temp.text = "Unable to save it!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "title_004";
_temp.text = "TIP";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "title_005";
_temp.text = "INFO";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_005";
_temp.text = "Tap to skip";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_006";
_temp.text = "You can type here";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_007";
_temp.text = "play";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "getfree_001";
_temp.text = "Get Free";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "moregame_001";
_temp.text = "More Games";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_008";
_temp.text = "Show";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_009";
_temp.text = "Share";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_010";
_temp.text = "E-mail";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_011";
_temp.text = "Photos";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_012";
_temp.text = "Contact Us";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_013";
_temp.text = "Like Us";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_014";
_temp.text = "Rate Us";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_015_1";
_temp.text = "DAY 1";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_016";
_temp.text = "DAY 2";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_017";
_temp.text = "DAY 3";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_018";
_temp.text = "DAY 4";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_019";
_temp.text = "DAY 5";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_020";
_temp.text = "DAY 6";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "infor_021";
_temp.text = "DAY 7";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "show_001";
_temp.text = "PRINCESS LIBBY";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "show_002";
_temp.text = "BEST PHOTO OF THE WEEK";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "show_003";
_temp.text = "Hey~ Come and take a photo for the Royals.";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "show_004";
_temp.text = "Then share it with people all over the world.";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "show_005";
_temp.text = "Go now";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "ageboard_004";
_temp.text = "OK";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "replay001";
_temp.text = "Reset";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "hearts_001";
// hearts_001 and hearts_001_01 differ only by the \n before "go".
_temp.text = "You've got 3 loving hearts, go play with Prince Eyre!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "hearts_001_01";
_temp.text = "You've got 3 loving hearts,\ngo play with Prince Eyre!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "hearts_001_02";
_temp.text = "Princess Libby:\nI really want you to be my dance partner\nat the ball. Hope to see you then!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "hearts_001_03";
_temp.text = "Love, Eyre";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "hearts_002";
_temp.text = "You've got 3 loving hearts, go play with Princess Libby!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "gamename";
_temp.text = "Princess Libby's Royal Ball";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "tips_001_002";
_temp.text = "Are you sure to design hairstyles in Hair Salon?";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "tips_001";
_temp.text = "Sorry, you won't get any loving hearts by leaving now. Are you sure to leave?";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "tips_002";
_temp.text = "Sorry, you don't have three loving hearts, go get some in other mini games!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "tips_003";
_temp.text = "Claimed";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_001";
_temp.text = "Photo Studio";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_002";
_temp.text = "Restaurant";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_003";
_temp.text = "Royal Ball";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_004";
_temp.text = "Hair Salon";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_005";
_temp.text = "Libby's Room";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_006";
_temp.text = "Make Up";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_007";
_temp.text = "Nail Salon";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_008";
_temp.text = "SPA";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "name_009";
_temp.text = "Prince's Room";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_002";
_temp.text = "Full Version";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_002_2";
_temp.text = "(Unlock Everything & Remove Ads)";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_002_3";
_temp.text = "Countless loving hearts!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_003";
_temp.text = "Unlock Libby's Outfits";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_004";
_temp.text = "Unlock Nail Salon Mini Game";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_005";
_temp.text = "Unlock SPA Mini Game";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_006";
_temp.text = "Unlock Eyre's Outfits";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_006_001";
_temp.text = "Unlock All the Props in Photo Studio, Restaurant & Royal Ball & Countless loving hearts!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_006_002";
_temp.text = "Unlock All the Props in Hair Salon & Make Up";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_008";
_temp.text = "No Ads!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// GetFreePanel_con is still found by Tem("GetFreePanel_con"), but Lis("GetFreePanel") matches none
// of the GetFreePanel_ keys.
_temp.key = "GetFreePanel_con";
_temp.text = "Connecting...";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
// store_010_1 is added before store_010 here, the reverse of the Chinese block; insertion order
// has no effect on Tem lookups.
_temp.key = "store_010_1";
_temp.text = "24%\nOFF";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_010";
_temp.text = "24% OFF";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_011";
_temp.text = "Flash Sale";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_011_time";
// The trailing space is part of the stored value and is returned unchanged by lookups.
_temp.text = "Flash Sale: ";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_011_2";
_temp.text = "Unlock Everything!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_011_3";
_temp.text = "Remove Ads!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_012";
_temp.text = "Time Left:";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_013";
_temp.text = "Purchase Now!";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_014";
_temp.text = "❤";
msData.Add(_temp.key, _temp);
_temp = new StringsTemplate();
_temp.key = "store_015";
_temp.text = "❤❤❤";
msData.Add(_temp.key, _temp);
			}
        }
        // Returns the live shared dictionary, not a copy.
        return msData;
    }

    /// <summary>
    /// 读取单条数据
    /// </summary>
    public static StringsTemplate Tem(params System.Object[] keys)
    {
        // Builds the table on demand, as Lis does.
        Dic();
        // keys[0] must exist and no argument may be null, since each is turned into text with
        // ToString; an empty call throws IndexOutOfRangeException.
        StringBuilder _sb = new StringBuilder(keys[0].ToString());
        // The length check only skips an empty loop; with one argument the key is just that
        // argument's text, so Tem("title_003") looks up "title_003".
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                // Several arguments form a ':'-joined key, e.g. Tem("store", 2) looks up
                // "store:2"; no key in this table contains ':', so such calls return null here.
                _sb.Append(":").Append(keys[i].ToString());
            }
        }

        StringsTemplate _retemp;
        // TryGetValue avoids the KeyNotFoundException that the indexer would throw on an unknown
        // key.
        if (msData.TryGetValue(_sb.ToString(), out _retemp))
        {
            return _retemp;
        }
        else
        {
            // A missing key yields null, so callers reading .text need their own null check.
            return null;
        }
    }
}
