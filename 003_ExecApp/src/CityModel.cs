/*
 * Holds a fixed table that maps six-digit region codes to Chinese place names, and answers lookups
 * in both directions. The static constructor fills the shared dictionary once, before any static
 * member is first used, and nothing in this class changes it afterwards. GetNameById is a direct
 * key lookup. FindIdByName cuts a free-text place name into pieces and tries them from the last
 * piece to the first. Each piece is passed to FindItem, which checks every table name for a
 * substring match, walking backwards through the dictionary's enumeration order. The first
 * positive code found wins, and 0 means nothing matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExecApp
{
    /// <summary>
    /// Static-only lookup class over one shared dictionary. Callers never create it; the first call
    /// to any static member runs the static constructor, which fills the table.
    /// </summary>
    public class CityModel
    {
        /// <summary>
        /// Code-to-name table shared by all lookups, created and filled only by the static
        /// constructor. Names are not unique: 市辖区, 县, 桥西区, 铁西区 and others occur under many codes.
        /// Because of this, a name-to-code lookup cannot always find the code a caller had in mind.
        /// </summary>
        static Dictionary<int, string> cityNames;
        /// <summary>
        /// Returns the code of the first table name that contains one of the input's pieces, trying
        /// the last piece first. The last piece is usually the most specific part of an address.
        /// For example, 北京市海淀区 splits into 北京 and 海淀区; 海淀区 is tried first and gives 110108. If no
        /// piece matches, the result is 0.
        /// </summary>
        public static int FindIdByName(string Name)
        {
            // The separators include 省 and 市 as well as punctuation, so these suffixes are removed
            // from the pieces. 区 and 县 are not separators and stay attached. Input 河北省石家庄市
            // therefore gives the pieces 河北 and 石家庄. No piece can contain 市, so a piece like 朝阳
            // matches 朝阳区, 朝阳市 and 朝阳县 alike.
            String[] pieces = MyCmn.MyString.MySplit(Name, '-', ' ', '\t', '－', '省', '市', '(', ')', '{', '}', '[', ']', ':', '.');
            // Keeps the result of the most recent attempt. After a loop with no match, or when
            // there are no pieces at all, it still holds 0.
            int code = 0;
            // Tries the pieces from last to first, so later pieces take priority. For example,
            // 河北省石家庄市xyz gives the pieces 河北, 石家庄 and xyz. xyz matches nothing, so 石家庄 is tried
            // next and gives 130100. 河北 is never reached.
            for (int i = pieces.Length - 1; i >= 0; i--)
            {
                String piece = pieces[i];
                // Each piece is matched on its own. The pieces are not checked for consistency
                // with each other, so a district piece can match a district under a different city
                // than the one named earlier in the input.
                code = FindItem(piece);
                // Only codes greater than 0 stop the search. The root entry with key 0 (中国) also
                // comes back as 0, so a piece that only matches 中国 counts the same as a piece that
                // matches nothing.
                if (code > 0)
                {
                    return code;
                }
            }
            // Reached only when every piece failed, so this always returns 0 here.
            return code;
        }


        /// <summary>
        /// Finds a code by substring, not by exact name: the piece only has to occur somewhere
        /// inside a stored name. The dictionary is walked from its last enumerated entry to its
        /// first, and the first hit is returned. For this table, later-added entries win when names
        /// overlap. Example: 桥西 occurs at 130104, 130503 and 130703, and 130703 is returned.
        /// Returns 0 when nothing contains the piece.
        /// </summary>
        static int FindItem(String Name)
        {
            // Pieces that HasValue rejects, such as those left empty by neighbouring separators,
            // are turned down before the scan. This matters because an empty search string would
            // be contained in every name.
            if (!MyCmn.ValueProc.HasValue(Name)) return 0;

            // Dictionary does not promise any particular enumeration order. The scan simply
            // follows whatever order ElementAt produces. For a table that has only had entries
            // added, that is the order in which they were written. Reordering the constructor's
            // assignments can therefore change which duplicate name is found first.
            for (int i = cityNames.Count - 1; i >= 0; i--)
            {
                // Uses the position-based ElementAt extension because Dictionary has no index by
                // position. Each call walks the entries again to reach position i.
                KeyValuePair<int, string> kvp = cityNames.ElementAt(i);
                // Contains is an ordinal, case-sensitive substring test. A short piece can hit a
                // long name. For example, searching 城区 skips the exact 城区 entries under 140202 and
                // stops at 320507 相城区. That entry is enumerated later and also contains 城区, so
                // 大同市城区 resolves to 320507.
                if (kvp.Value.Contains(Name))
                {
                    return kvp.Key;
                }

            }
            // Nothing in the table contains the piece. The caller reads 0 as "no match".
            return 0;

        }
        /// <summary>
        /// Returns the stored name for an exact code, or an empty string when the code is not in
        /// the table. The reply carries no parent region. For example, 110101 gives only 东城区, and
        /// 110100 gives the shared placeholder 市辖区 rather than a city name.
        /// </summary>
        public static string GetNameById(int Id)
        {
            // The key check comes before the indexer, so an unknown code such as 999999 returns ""
            // instead of raising KeyNotFoundException.
            if (!cityNames.ContainsKey(Id)) return "";
            return cityNames[Id];
        }



        /// <summary>
        /// Runs once, before the first use of any static member, and builds the whole table. Keys
        /// are written in ascending order. The backward scan in FindItem depends on this written
        /// order to choose among duplicate names, so new entries should be placed to keep that
        /// precedence as intended.
        /// </summary>
        static CityModel()
        {
            // A new dictionary is created on every run of this constructor. The runtime runs a
            // static constructor at most once, so the table is built once per application domain.
            cityNames = new Dictionary<int, string>();

            // Root entry with key 0. FindIdByName can never return it as a match, because 0 is
            // also its value for "not found".
            cityNames[0] = "中国";
            // Province-level codes end in 0000. Codes that share the first two digits belong to
            // that province: 110000 covers the keys 110100 to 110229 below it.
            cityNames[110000] = "北京市";
            // Codes ending in 00 under a province mark the second level. In the municipalities
            // this second level holds placeholder names such as 市辖区 and 县, not real city names.
            // 市辖区 occurs under many codes, so searching for it cannot single out one of them.
            cityNames[110100] = "市辖区";
            // District codes fill the last two digits under their second-level code. 110101 sits
            // under 110100, which sits under 110000. Gaps such as 110103 and 110104, which have no
            // entries, return "" from GetNameById.
            cityNames[110101] = "东城区";
            cityNames[110102] = "西城区";
            cityNames[110105] = "朝阳区";
            cityNames[110106] = "丰台区";
            cityNames[110107] = "石景山区";
            cityNames[110108] = "海淀区";
            cityNames[110109] = "门头沟区";
            cityNames[110111] = "房山区";
            cityNames[110112] = "通州区";
            cityNames[110113] = "顺义区";
            cityNames[110114] = "昌平区";
            cityNames[110115] = "大兴区";
            cityNames[110116] = "怀柔区";
            cityNames[110117] = "平谷区";
            // A second grouping code inside the municipality, holding the placeholder name 县. The
            // single character 县 occurs in hundreds of names, so a piece consisting of just 县
            // resolves to whichever such name comes last in the table.
            cityNames[110200] = "县";
            // Counties are listed under 110200 and share its first four digits, 1102.
            cityNames[110228] = "密云县";
            cityNames[110229] = "延庆县";
            // The second municipality follows the same layout: a 市辖区 group at 120100 and a 县 group
            // at 120200. The name 和平区 at 120101 occurs again at 210102, and a search for 和平 finds
            // the later one first.
            cityNames[120000] = "天津市";
            cityNames[120100] = "市辖区";
            cityNames[120101] = "和平区";
            cityNames[120102] = "河东区";
            cityNames[120103] = "河西区";
            cityNames[120104] = "南开区";
            cityNames[120105] = "河北区";
            cityNames[120106] = "红桥区";
            cityNames[120110] = "东丽区";
            cityNames[120111] = "西青区";
            cityNames[120112] = "津南区";
            cityNames[120113] = "北辰区";
            cityNames[120114] = "武清区";
            cityNames[120115] = "宝坻区";
            cityNames[120116] = "滨海新区";
            cityNames[120200] = "县";
            cityNames[120221] = "宁河县";
            cityNames[120223] = "静海县";
            cityNames[120225] = "蓟县";
            // A province with real prefecture-level cities. Each city has its own xxxx00 code,
            // followed by a 市辖区 entry at xxxx01 and its districts and counties.
            cityNames[130000] = "河北省";
            // The city's stored name keeps its 市 suffix. Input pieces never contain 市, but the
            // substring test still matches, so 石家庄 finds this entry.
            cityNames[130100] = "石家庄市";
            // Each city's 市辖区 placeholder takes the code one above the city's code. It holds the
            // same text under every city.
            cityNames[130101] = "市辖区";
            cityNames[130102] = "长安区";
            // 桥西区 occurs under three Hebei cities, at 130104, 130503 and 130703. A lookup by name
            // always returns the last of them, 130703.
            cityNames[130104] = "桥西区";
            cityNames[130105] = "新华区";
            cityNames[130107] = "井陉矿区";
            cityNames[130108] = "裕华区";
            cityNames[130109] = "藁城区";
            cityNames[130110] = "鹿泉区";
            cityNames[130111] = "栾城区";
            cityNames[130121] = "井陉县";
            cityNames[130123] = "正定县";
            cityNames[130125] = "行唐县";
            cityNames[130126] = "灵寿县";
            cityNames[130127] = "高邑县";
            cityNames[130128] = "深泽县";
            cityNames[130129] = "赞皇县";
            cityNames[130130] = "无极县";
            cityNames[130131] = "平山县";
            cityNames[130132] = "元氏县";
            cityNames[130133] = "赵县";
            // Entries ending in 81 to 84 are listed after a city's counties and carry names ending
            // in 市. Because 市 is a separator, input like 辛集市 reaches the search as 辛集, which still
            // finds 130181.
            cityNames[130181] = "辛集市";
            cityNames[130183] = "晋州市";
            cityNames[130184] = "新乐市";
            // Second city block of this province. The pattern is the same: city code xxxx00, 市辖区
            // at xxxx01, districts after it, then counties and 8x entries.
            cityNames[130200] = "唐山市";
            cityNames[130201] = "市辖区";
            cityNames[130202] = "路南区";
            cityNames[130203] = "路北区";
            cityNames[130204] = "古冶区";
            cityNames[130205] = "开平区";
            cityNames[130207] = "丰南区";
            cityNames[130208] = "丰润区";
            cityNames[130209] = "曹妃甸区";
            cityNames[130223] = "滦县";
            cityNames[130224] = "滦南县";
            cityNames[130225] = "乐亭县";
            cityNames[130227] = "迁西县";
            cityNames[130229] = "玉田县";
            cityNames[130281] = "遵化市";
            cityNames[130283] = "迁安市";
            cityNames[130300] = "秦皇岛市";
            cityNames[130301] = "市辖区";
            cityNames[130302] = "海港区";
            cityNames[130303] = "山海关区";
            cityNames[130304] = "北戴河区";
            cityNames[130321] = "青龙满族自治县";
            cityNames[130322] = "昌黎县";
            cityNames[130323] = "抚宁县";
            cityNames[130324] = "卢龙县";
            cityNames[130400] = "邯郸市";
            cityNames[130401] = "市辖区";
            cityNames[130402] = "邯山区";
            cityNames[130403] = "丛台区";
            cityNames[130404] = "复兴区";
            cityNames[130406] = "峰峰矿区";
            cityNames[130421] = "邯郸县";
            cityNames[130423] = "临漳县";
            cityNames[130424] = "成安县";
            cityNames[130425] = "大名县";
            // Some county names are a single character plus 县. A two-character piece such as 涉县
            // matches exactly. A single-character piece like 涉 can also match other names that
            // contain it, and the last such name in the table wins.
            cityNames[130426] = "涉县";
            cityNames[130427] = "磁县";
            cityNames[130428] = "肥乡县";
            cityNames[130429] = "永年县";
            cityNames[130430] = "邱县";
            cityNames[130431] = "鸡泽县";
            cityNames[130432] = "广平县";
            cityNames[130433] = "馆陶县";
            cityNames[130434] = "魏县";
            cityNames[130435] = "曲周县";
            cityNames[130481] = "武安市";
            cityNames[130500] = "邢台市";
            cityNames[130501] = "市辖区";
            cityNames[130502] = "桥东区";
            cityNames[130503] = "桥西区";
            cityNames[130521] = "邢台县";
            cityNames[130522] = "临城县";
            cityNames[130523] = "内丘县";
            cityNames[130524] = "柏乡县";
            cityNames[130525] = "隆尧县";
            cityNames[130526] = "任县";
            cityNames[130527] = "南和县";
            cityNames[130528] = "宁晋县";
            cityNames[130529] = "巨鹿县";
            cityNames[130530] = "新河县";
            cityNames[130531] = "广宗县";
            cityNames[130532] = "平乡县";
            cityNames[130533] = "威县";
            cityNames[130534] = "清河县";
            cityNames[130535] = "临西县";
            cityNames[130581] = "南宫市";
            cityNames[130582] = "沙河市";
            cityNames[130600] = "保定市";
            cityNames[130601] = "市辖区";
            cityNames[130602] = "新市区";
            cityNames[130603] = "北市区";
            cityNames[130604] = "南市区";
            cityNames[130621] = "满城县";
            cityNames[130622] = "清苑县";
            cityNames[130623] = "涞水县";
            cityNames[130624] = "阜平县";
            cityNames[130625] = "徐水县";
            cityNames[130626] = "定兴县";
            cityNames[130627] = "唐县";
            cityNames[130628] = "高阳县";
            cityNames[130629] = "容城县";
            cityNames[130630] = "涞源县";
            cityNames[130631] = "望都县";
            cityNames[130632] = "安新县";
            cityNames[130633] = "易县";
            cityNames[130634] = "曲阳县";
            cityNames[130635] = "蠡县";
            cityNames[130636] = "顺平县";
            cityNames[130637] = "博野县";
            cityNames[130638] = "雄县";
            cityNames[130681] = "涿州市";
            cityNames[130682] = "定州市";
            cityNames[130683] = "安国市";
            cityNames[130684] = "高碑店市";
            // 桥东区 and 桥西区 repeat here, sharing names with the 130500 block above. Because this
            // block is enumerated later, name searches for them land here.
            cityNames[130700] = "张家口市";
            cityNames[130701] = "市辖区";
            cityNames[130702] = "桥东区";
            cityNames[130703] = "桥西区";
            cityNames[130705] = "宣化区";
            cityNames[130706] = "下花园区";
            cityNames[130721] = "宣化县";
            cityNames[130722] = "张北县";
            cityNames[130723] = "康保县";
            cityNames[130724] = "沽源县";
            cityNames[130725] = "尚义县";
            cityNames[130726] = "蔚县";
            cityNames[130727] = "阳原县";
            cityNames[130728] = "怀安县";
            cityNames[130729] = "万全县";
            cityNames[130730] = "怀来县";
            cityNames[130731] = "涿鹿县";
            cityNames[130732] = "赤城县";
            cityNames[130733] = "崇礼县";
            cityNames[130800] = "承德市";
            cityNames[130801] = "市辖区";
            cityNames[130802] = "双桥区";
            cityNames[130803] = "双滦区";
            cityNames[130804] = "鹰手营子矿区";
            cityNames[130821] = "承德县";
            cityNames[130822] = "兴隆县";
            cityNames[130823] = "平泉县";
            cityNames[130824] = "滦平县";
            cityNames[130825] = "隆化县";
            cityNames[130826] = "丰宁满族自治县";
            cityNames[130827] = "宽城满族自治县";
            cityNames[130828] = "围场满族蒙古族自治县";
            cityNames[130900] = "沧州市";
            cityNames[130901] = "市辖区";
            cityNames[130902] = "新华区";
            cityNames[130903] = "运河区";
            cityNames[130921] = "沧县";
            cityNames[130922] = "青县";
            cityNames[130923] = "东光县";
            cityNames[130924] = "海兴县";
            cityNames[130925] = "盐山县";
            cityNames[130926] = "肃宁县";
            cityNames[130927] = "南皮县";
            cityNames[130928] = "吴桥县";
            cityNames[130929] = "献县";
            cityNames[130930] = "孟村回族自治县";
            cityNames[130981] = "泊头市";
            cityNames[130982] = "任丘市";
            cityNames[130983] = "黄骅市";
            cityNames[130984] = "河间市";
            cityNames[131000] = "廊坊市";
            cityNames[131001] = "市辖区";
            cityNames[131002] = "安次区";
            cityNames[131003] = "广阳区";
            cityNames[131022] = "固安县";
            cityNames[131023] = "永清县";
            cityNames[131024] = "香河县";
            cityNames[131025] = "大城县";
            cityNames[131026] = "文安县";
            cityNames[131028] = "大厂回族自治县";
            cityNames[131081] = "霸州市";
            cityNames[131082] = "三河市";
            cityNames[131100] = "衡水市";
            cityNames[131101] = "市辖区";
            cityNames[131102] = "桃城区";
            cityNames[131121] = "枣强县";
            cityNames[131122] = "武邑县";
            cityNames[131123] = "武强县";
            cityNames[131124] = "饶阳县";
            cityNames[131125] = "安平县";
            cityNames[131126] = "故城县";
            cityNames[131127] = "景县";
            cityNames[131128] = "阜城县";
            cityNames[131181] = "冀州市";
            cityNames[131182] = "深州市";
            // Next province. Its cities and counties follow the same numbering as the blocks
            // above.
            cityNames[140000] = "山西省";
            cityNames[140100] = "太原市";
            cityNames[140101] = "市辖区";
            cityNames[140105] = "小店区";
            cityNames[140106] = "迎泽区";
            cityNames[140107] = "杏花岭区";
            cityNames[140108] = "尖草坪区";
            cityNames[140109] = "万柏林区";
            cityNames[140110] = "晋源区";
            cityNames[140121] = "清徐县";
            cityNames[140122] = "阳曲县";
            cityNames[140123] = "娄烦县";
            cityNames[140181] = "古交市";
            cityNames[140200] = "大同市";
            cityNames[140201] = "市辖区";
            // This bare 城区 name, and the 矿区 and 郊区 names that repeat across this province, are
            // contained in longer names elsewhere. A search for 城区 therefore does not stop at any
            // of these entries; it reaches 320507 first.
            cityNames[140202] = "城区";
            cityNames[140203] = "矿区";
            cityNames[140211] = "南郊区";
            cityNames[140212] = "新荣区";
            cityNames[140221] = "阳高县";
            cityNames[140222] = "天镇县";
            cityNames[140223] = "广灵县";
            cityNames[140224] = "灵丘县";
            cityNames[140225] = "浑源县";
            cityNames[140226] = "左云县";
            cityNames[140227] = "大同县";
            cityNames[140300] = "阳泉市";
            cityNames[140301] = "市辖区";
            cityNames[140302] = "城区";
            cityNames[140303] = "矿区";
            cityNames[140311] = "郊区";
            cityNames[140321] = "平定县";
            cityNames[140322] = "盂县";
            cityNames[140400] = "长治市";
            cityNames[140401] = "市辖区";
            cityNames[140402] = "城区";
            cityNames[140411] = "郊区";
            cityNames[140421] = "长治县";
            cityNames[140423] = "襄垣县";
            cityNames[140424] = "屯留县";
            cityNames[140425] = "平顺县";
            cityNames[140426] = "黎城县";
            cityNames[140427] = "壶关县";
            cityNames[140428] = "长子县";
            cityNames[140429] = "武乡县";
            cityNames[140430] = "沁县";
            cityNames[140431] = "沁源县";
            cityNames[140481] = "潞城市";
            cityNames[140500] = "晋城市";
            cityNames[140501] = "市辖区";
            cityNames[140502] = "城区";
            cityNames[140521] = "沁水县";
            cityNames[140522] = "阳城县";
            cityNames[140524] = "陵川县";
            cityNames[140525] = "泽州县";
            cityNames[140581] = "高平市";
            cityNames[140600] = "朔州市";
            cityNames[140601] = "市辖区";
            cityNames[140602] = "朔城区";
            cityNames[140603] = "平鲁区";
            cityNames[140621] = "山阴县";
            cityNames[140622] = "应县";
            cityNames[140623] = "右玉县";
            cityNames[140624] = "怀仁县";
            cityNames[140700] = "晋中市";
            cityNames[140701] = "市辖区";
            cityNames[140702] = "榆次区";
            cityNames[140721] = "榆社县";
            cityNames[140722] = "左权县";
            cityNames[140723] = "和顺县";
            cityNames[140724] = "昔阳县";
            cityNames[140725] = "寿阳县";
            cityNames[140726] = "太谷县";
            cityNames[140727] = "祁县";
            cityNames[140728] = "平遥县";
            cityNames[140729] = "灵石县";
            cityNames[140781] = "介休市";
            cityNames[140800] = "运城市";
            cityNames[140801] = "市辖区";
            cityNames[140802] = "盐湖区";
            cityNames[140821] = "临猗县";
            cityNames[140822] = "万荣县";
            cityNames[140823] = "闻喜县";
            cityNames[140824] = "稷山县";
            cityNames[140825] = "新绛县";
            cityNames[140826] = "绛县";
            cityNames[140827] = "垣曲县";
            cityNames[140828] = "夏县";
            cityNames[140829] = "平陆县";
            cityNames[140830] = "芮城县";
            cityNames[140881] = "永济市";
            cityNames[140882] = "河津市";
            cityNames[140900] = "忻州市";
            cityNames[140901] = "市辖区";
            cityNames[140902] = "忻府区";
            cityNames[140921] = "定襄县";
            cityNames[140922] = "五台县";
            cityNames[140923] = "代县";
            cityNames[140924] = "繁峙县";
            cityNames[140925] = "宁武县";
            cityNames[140926] = "静乐县";
            cityNames[140927] = "神池县";
            cityNames[140928] = "五寨县";
            cityNames[140929] = "岢岚县";
            cityNames[140930] = "河曲县";
            cityNames[140931] = "保德县";
            cityNames[140932] = "偏关县";
            cityNames[140981] = "原平市";
            cityNames[141000] = "临汾市";
            cityNames[141001] = "市辖区";
            cityNames[141002] = "尧都区";
            cityNames[141021] = "曲沃县";
            cityNames[141022] = "翼城县";
            cityNames[141023] = "襄汾县";
            cityNames[141024] = "洪洞县";
            cityNames[141025] = "古县";
            cityNames[141026] = "安泽县";
            cityNames[141027] = "浮山县";
            cityNames[141028] = "吉县";
            cityNames[141029] = "乡宁县";
            cityNames[141030] = "大宁县";
            cityNames[141031] = "隰县";
            cityNames[141032] = "永和县";
            cityNames[141033] = "蒲县";
            cityNames[141034] = "汾西县";
            cityNames[141081] = "侯马市";
            cityNames[141082] = "霍州市";
            cityNames[141100] = "吕梁市";
            cityNames[141101] = "市辖区";
            cityNames[141102] = "离石区";
            cityNames[141121] = "文水县";
            cityNames[141122] = "交城县";
            cityNames[141123] = "兴县";
            cityNames[141124] = "临县";
            cityNames[141125] = "柳林县";
            cityNames[141126] = "石楼县";
            cityNames[141127] = "岚县";
            cityNames[141128] = "方山县";
            cityNames[141129] = "中阳县";
            cityNames[141130] = "交口县";
            cityNames[141181] = "孝义市";
            cityNames[141182] = "汾阳市";
            // An autonomous region uses the same province-level 0000 ending. Below it, 旗 names
            // take the place of counties but are numbered the same way.
            cityNames[150000] = "内蒙古自治区";
            cityNames[150100] = "呼和浩特市";
            cityNames[150101] = "市辖区";
            cityNames[150102] = "新城区";
            cityNames[150103] = "回民区";
            cityNames[150104] = "玉泉区";
            cityNames[150105] = "赛罕区";
            // 旗 is not a separator, so input like 土默特左旗 is matched whole. A shorter piece such as
            // 土默特 matches both 150121 and 150221; the backward scan returns 150221.
            cityNames[150121] = "土默特左旗";
            cityNames[150122] = "托克托县";
            cityNames[150123] = "和林格尔县";
            cityNames[150124] = "清水河县";
            cityNames[150125] = "武川县";
            cityNames[150200] = "包头市";
            cityNames[150201] = "市辖区";
            cityNames[150202] = "东河区";
            cityNames[150203] = "昆都仑区";
            cityNames[150204] = "青山区";
            cityNames[150205] = "石拐区";
            cityNames[150206] = "白云鄂博矿区";
            cityNames[150207] = "九原区";
            cityNames[150221] = "土默特右旗";
            cityNames[150222] = "固阳县";
            cityNames[150223] = "达尔罕茂明安联合旗";
            cityNames[150300] = "乌海市";
            cityNames[150301] = "市辖区";
            cityNames[150302] = "海勃湾区";
            cityNames[150303] = "海南区";
            cityNames[150304] = "乌达区";
            cityNames[150400] = "赤峰市";
            cityNames[150401] = "市辖区";
            cityNames[150402] = "红山区";
            cityNames[150403] = "元宝山区";
            cityNames[150404] = "松山区";
            cityNames[150421] = "阿鲁科尔沁旗";
            cityNames[150422] = "巴林左旗";
            cityNames[150423] = "巴林右旗";
            cityNames[150424] = "林西县";
            cityNames[150425] = "克什克腾旗";
            cityNames[150426] = "翁牛特旗";
            cityNames[150428] = "喀喇沁旗";
            cityNames[150429] = "宁城县";
            cityNames[150430] = "敖汉旗";
            cityNames[150500] = "通辽市";
            cityNames[150501] = "市辖区";
            cityNames[150502] = "科尔沁区";
            cityNames[150521] = "科尔沁左翼中旗";
            cityNames[150522] = "科尔沁左翼后旗";
            cityNames[150523] = "开鲁县";
            cityNames[150524] = "库伦旗";
            cityNames[150525] = "奈曼旗";
            cityNames[150526] = "扎鲁特旗";
            cityNames[150581] = "霍林郭勒市";
            cityNames[150600] = "鄂尔多斯市";
            cityNames[150601] = "市辖区";
            cityNames[150602] = "东胜区";
            cityNames[150621] = "达拉特旗";
            cityNames[150622] = "准格尔旗";
            cityNames[150623] = "鄂托克前旗";
            cityNames[150624] = "鄂托克旗";
            cityNames[150625] = "杭锦旗";
            cityNames[150626] = "乌审旗";
            cityNames[150627] = "伊金霍洛旗";
            cityNames[150700] = "呼伦贝尔市";
            cityNames[150701] = "市辖区";
            cityNames[150702] = "海拉尔区";
            cityNames[150703] = "扎赉诺尔区";
            cityNames[150721] = "阿荣旗";
            cityNames[150722] = "莫力达瓦达斡尔族自治旗";
            cityNames[150723] = "鄂伦春自治旗";
            cityNames[150724] = "鄂温克族自治旗";
            cityNames[150725] = "陈巴尔虎旗";
            cityNames[150726] = "新巴尔虎左旗";
            cityNames[150727] = "新巴尔虎右旗";
            cityNames[150781] = "满洲里市";
            cityNames[150782] = "牙克石市";
            cityNames[150783] = "扎兰屯市";
            cityNames[150784] = "额尔古纳市";
            cityNames[150785] = "根河市";
            cityNames[150800] = "巴彦淖尔市";
            cityNames[150801] = "市辖区";
            cityNames[150802] = "临河区";
            cityNames[150821] = "五原县";
            cityNames[150822] = "磴口县";
            cityNames[150823] = "乌拉特前旗";
            cityNames[150824] = "乌拉特中旗";
            cityNames[150825] = "乌拉特后旗";
            cityNames[150826] = "杭锦后旗";
            cityNames[150900] = "乌兰察布市";
            cityNames[150901] = "市辖区";
            cityNames[150902] = "集宁区";
            cityNames[150921] = "卓资县";
            cityNames[150922] = "化德县";
            cityNames[150923] = "商都县";
            cityNames[150924] = "兴和县";
            cityNames[150925] = "凉城县";
            cityNames[150926] = "察哈尔右翼前旗";
            cityNames[150927] = "察哈尔右翼中旗";
            cityNames[150928] = "察哈尔右翼后旗";
            cityNames[150929] = "四子王旗";
            cityNames[150981] = "丰镇市";
            // A 盟 grouping uses a 52xx00 code instead of a low city number. Its members start
            // directly at xx01, with no 市辖区 placeholder. GetNameById(152200) returns 兴安盟.
            cityNames[152200] = "兴安盟";
            cityNames[152201] = "乌兰浩特市";
            cityNames[152202] = "阿尔山市";
            cityNames[152221] = "科尔沁右翼前旗";
            cityNames[152222] = "科尔沁右翼中旗";
            cityNames[152223] = "扎赉特旗";
            cityNames[152224] = "突泉县";
            // Same 52-series layout as the block above. Some members carry 市 and others carry 旗 in
            // their stored names.
            cityNames[152500] = "锡林郭勒盟";
            cityNames[152501] = "二连浩特市";
            cityNames[152502] = "锡林浩特市";
            cityNames[152522] = "阿巴嘎旗";
            cityNames[152523] = "苏尼特左旗";
            cityNames[152524] = "苏尼特右旗";
            cityNames[152525] = "东乌珠穆沁旗";
            cityNames[152526] = "西乌珠穆沁旗";
            cityNames[152527] = "太仆寺旗";
            cityNames[152528] = "镶黄旗";
            cityNames[152529] = "正镶白旗";
            cityNames[152530] = "正蓝旗";
            cityNames[152531] = "多伦县";
            // The last grouping in this region. The stored names keep their 盟 and 旗 suffixes.
            cityNames[152900] = "阿拉善盟";
            cityNames[152921] = "阿拉善左旗";
            cityNames[152922] = "阿拉善右旗";
            cityNames[152923] = "额济纳旗";
            // Next province. Several district names here repeat ones already listed, such as 和平区,
            // 铁西区 and 铁东区. Because these entries come later, they take priority in name searches
            // over the earlier ones.
            cityNames[210000] = "辽宁省";
            cityNames[210100] = "沈阳市";
            cityNames[210101] = "市辖区";
            cityNames[210102] = "和平区";
            cityNames[210103] = "沈河区";
            cityNames[210104] = "大东区";
            cityNames[210105] = "皇姑区";
            cityNames[210106] = "铁西区";
            cityNames[210111] = "苏家屯区";
            cityNames[210112] = "浑南区";
            cityNames[210113] = "沈北新区";
            cityNames[210114] = "于洪区";
            cityNames[210122] = "辽中县";
            cityNames[210123] = "康平县";
            cityNames[210124] = "法库县";
            cityNames[210181] = "新民市";
            cityNames[210200] = "大连市";
            cityNames[210201] = "市辖区";
            cityNames[210202] = "中山区";
            cityNames[210203] = "西岗区";
            cityNames[210204] = "沙河口区";
            cityNames[210211] = "甘井子区";
            cityNames[210212] = "旅顺口区";
            cityNames[210213] = "金州区";
            cityNames[210224] = "长海县";
            cityNames[210281] = "瓦房店市";
            cityNames[210282] = "普兰店市";
            cityNames[210283] = "庄河市";
            cityNames[210300] = "鞍山市";
            cityNames[210301] = "市辖区";
            cityNames[210302] = "铁东区";
            cityNames[210303] = "铁西区";
            cityNames[210304] = "立山区";
            cityNames[210311] = "千山区";
            cityNames[210321] = "台安县";
            cityNames[210323] = "岫岩满族自治县";
            cityNames[210381] = "海城市";
            cityNames[210400] = "抚顺市";
            cityNames[210401] = "市辖区";
            cityNames[210402] = "新抚区";
            cityNames[210403] = "东洲区";
            cityNames[210404] = "望花区";
            cityNames[210411] = "顺城区";
            cityNames[210421] = "抚顺县";
            cityNames[210422] = "新宾满族自治县";
            cityNames[210423] = "清原满族自治县";
            cityNames[210500] = "本溪市";
            cityNames[210501] = "市辖区";
            cityNames[210502] = "平山区";
            cityNames[210503] = "溪湖区";
            cityNames[210504] = "明山区";
            cityNames[210505] = "南芬区";
            cityNames[210521] = "本溪满族自治县";
            cityNames[210522] = "桓仁满族自治县";
            cityNames[210600] = "丹东市";
            cityNames[210601] = "市辖区";
            cityNames[210602] = "元宝区";
            cityNames[210603] = "振兴区";
            cityNames[210604] = "振安区";
            cityNames[210624] = "宽甸满族自治县";
            cityNames[210681] = "东港市";
            cityNames[210682] = "凤城市";
            cityNames[210700] = "锦州市";
            cityNames[210701] = "市辖区";
            cityNames[210702] = "古塔区";
            cityNames[210703] = "凌河区";
            cityNames[210711] = "太和区";
            cityNames[210726] = "黑山县";
            cityNames[210727] = "义县";
            cityNames[210781] = "凌海市";
            cityNames[210782] = "北镇市";
            cityNames[210800] = "营口市";
            cityNames[210801] = "市辖区";
            cityNames[210802] = "站前区";
            cityNames[210803] = "西市区";
            cityNames[210804] = "鲅鱼圈区";
            cityNames[210811] = "老边区";
            cityNames[210881] = "盖州市";
            cityNames[210882] = "大石桥市";
            cityNames[210900] = "阜新市";
            cityNames[210901] = "市辖区";
            cityNames[210902] = "海州区";
            cityNames[210903] = "新邱区";
            cityNames[210904] = "太平区";
            cityNames[210905] = "清河门区";
            cityNames[210911] = "细河区";
            cityNames[210921] = "阜新蒙古族自治县";
            cityNames[210922] = "彰武县";
            cityNames[211000] = "辽阳市";
            cityNames[211001] = "市辖区";
            cityNames[211002] = "白塔区";
            cityNames[211003] = "文圣区";
            cityNames[211004] = "宏伟区";
            cityNames[211005] = "弓长岭区";
            cityNames[211011] = "太子河区";
            cityNames[211021] = "辽阳县";
            cityNames[211081] = "灯塔市";
            cityNames[211100] = "盘锦市";
            cityNames[211101] = "市辖区";
            cityNames[211102] = "双台子区";
            cityNames[211103] = "兴隆台区";
            cityNames[211121] = "大洼县";
            cityNames[211122] = "盘山县";
            cityNames[211200] = "铁岭市";
            cityNames[211201] = "市辖区";
            cityNames[211202] = "银州区";
            cityNames[211204] = "清河区";
            cityNames[211221] = "铁岭县";
            cityNames[211223] = "西丰县";
            cityNames[211224] = "昌图县";
            cityNames[211281] = "调兵山市";
            cityNames[211282] = "开原市";
            // A city whose name 朝阳 also occurs in 110105 and 220104. Searching for 朝阳 returns
            // 220104, because that entry is enumerated last. This happens even when the input
            // named this province.
            cityNames[211300] = "朝阳市";
            cityNames[211301] = "市辖区";
            cityNames[211302] = "双塔区";
            cityNames[211303] = "龙城区";
            cityNames[211321] = "朝阳县";
            cityNames[211322] = "建平县";
            cityNames[211324] = "喀喇沁左翼蒙古族自治县";
            cityNames[211381] = "北票市";
            cityNames[211382] = "凌源市";
            cityNames[211400] = "葫芦岛市";
            cityNames[211401] = "市辖区";
            cityNames[211402] = "连山区";
            cityNames[211403] = "龙港区";
            cityNames[211404] = "南票区";
            cityNames[211421] = "绥中县";
            cityNames[211422] = "建昌县";
            cityNames[211481] = "兴城市";
            // 吉林 occurs in the province 220000 and in the city 220200. A search for 吉林 finds
            // 220200 first, since the scan runs from the end.
            cityNames[220000] = "吉林省";
            cityNames[220100] = "长春市";
            cityNames[220101] = "市辖区";
            cityNames[220102] = "南关区";
            cityNames[220103] = "宽城区";
            cityNames[220104] = "朝阳区";
            cityNames[220105] = "二道区";
            cityNames[220106] = "绿园区";
            cityNames[220112] = "双阳区";
            cityNames[220113] = "九台区";
            cityNames[220122] = "农安县";
            cityNames[220182] = "榆树市";
            cityNames[220183] = "德惠市";
            cityNames[220200] = "吉林市";
            cityNames[220201] = "市辖区";
            cityNames[220202] = "昌邑区";
            cityNames[220203] = "龙潭区";
            cityNames[220204] = "船营区";
            cityNames[220211] = "丰满区";
            cityNames[220221] = "永吉县";
            cityNames[220281] = "蛟河市";
            cityNames[220282] = "桦甸市";
            cityNames[220283] = "舒兰市";
            cityNames[220284] = "磐石市";
            cityNames[220300] = "四平市";
            cityNames[220301] = "市辖区";
            cityNames[220302] = "铁西区";
            cityNames[220303] = "铁东区";
            cityNames[220322] = "梨树县";
            cityNames[220323] = "伊通满族自治县";
            cityNames[220381] = "公主岭市";
            cityNames[220382] = "双辽市";
            cityNames[220400] = "辽源市";
            cityNames[220401] = "市辖区";
            cityNames[220402] = "龙山区";
            cityNames[220403] = "西安区";
            cityNames[220421] = "东丰县";
            cityNames[220422] = "东辽县";
            cityNames[220500] = "通化市";
            cityNames[220501] = "市辖区";
            cityNames[220502] = "东昌区";
            cityNames[220503] = "二道江区";
            cityNames[220521] = "通化县";
            cityNames[220523] = "辉南县";
            cityNames[220524] = "柳河县";
            cityNames[220581] = "梅河口市";
            cityNames[220582] = "集安市";
            cityNames[220600] = "白山市";
            cityNames[220601] = "市辖区";
            cityNames[220602] = "浑江区";
            cityNames[220605] = "江源区";
            cityNames[220621] = "抚松县";
            cityNames[220622] = "靖宇县";
            cityNames[220623] = "长白朝鲜族自治县";
            cityNames[220681] = "临江市";
            cityNames[220700] = "松原市";
            cityNames[220701] = "市辖区";
            cityNames[220702] = "宁江区";
            cityNames[220721] = "前郭尔罗斯蒙古族自治县";
            cityNames[220722] = "长岭县";
            cityNames[220723] = "乾安县";
            cityNames[220781] = "扶余市";
            cityNames[220800] = "白城市";
            cityNames[220801] = "市辖区";
            cityNames[220802] = "洮北区";
            cityNames[220821] = "镇赉县";
            cityNames[220822] = "通榆县";
            cityNames[220881] = "洮南市";
            cityNames[220882] = "大安市";
            // An autonomous prefecture uses a 24xx00 code. Like the 盟 entries above, its members
            // start directly with no 市辖区 placeholder.
            cityNames[222400] = "延边朝鲜族自治州";
            cityNames[222401] = "延吉市";
            cityNames[222402] = "图们市";
            cityNames[222403] = "敦化市";
            cityNames[222404] = "珲春市";
            cityNames[222405] = "龙井市";
            cityNames[222406] = "和龙市";
            cityNames[222424] = "汪清县";
            cityNames[222426] = "安图县";
            // Next province. Its layout matches the blocks above, and several district names, such
            // as 向阳区 and 西安区, occur more than once here.
            cityNames[230000] = "黑龙江省";
            cityNames[230100] = "哈尔滨市";
            cityNames[230101] = "市辖区";
            cityNames[230102] = "道里区";
            cityNames[230103] = "南岗区";
            cityNames[230104] = "道外区";
            cityNames[230108] = "平房区";
            cityNames[230109] = "松北区";
            cityNames[230110] = "香坊区";
            cityNames[230111] = "呼兰区";
            cityNames[230112] = "阿城区";
            cityNames[230123] = "依兰县";
            cityNames[230124] = "方正县";
            cityNames[230125] = "宾县";
            cityNames[230126] = "巴彦县";
            cityNames[230127] = "木兰县";
            cityNames[230128] = "通河县";
            cityNames[230129] = "延寿县";
            cityNames[230182] = "双城市";
            cityNames[230183] = "尚志市";
            cityNames[230184] = "五常市";
            cityNames[230200] = "齐齐哈尔市";
            cityNames[230201] = "市辖区";
            cityNames[230202] = "龙沙区";
            cityNames[230203] = "建华区";
            cityNames[230204] = "铁锋区";
            cityNames[230205] = "昂昂溪区";
            cityNames[230206] = "富拉尔基区";
            cityNames[230207] = "碾子山区";
            cityNames[230208] = "梅里斯达斡尔族区";
            cityNames[230221] = "龙江县";
            cityNames[230223] = "依安县";
            cityNames[230224] = "泰来县";
            cityNames[230225] = "甘南县";
            cityNames[230227] = "富裕县";
            cityNames[230229] = "克山县";
            cityNames[230230] = "克东县";
            cityNames[230231] = "拜泉县";
            cityNames[230281] = "讷河市";
            cityNames[230300] = "鸡西市";
            cityNames[230301] = "市辖区";
            cityNames[230302] = "鸡冠区";
            cityNames[230303] = "恒山区";
            cityNames[230304] = "滴道区";
            cityNames[230305] = "梨树区";
            cityNames[230306] = "城子河区";
            cityNames[230307] = "麻山区";
            cityNames[230321] = "鸡东县";
            cityNames[230381] = "虎林市";
            cityNames[230382] = "密山市";
            cityNames[230400] = "鹤岗市";
            cityNames[230401] = "市辖区";
            cityNames[230402] = "向阳区";
            cityNames[230403] = "工农区";
            cityNames[230404] = "南山区";
            cityNames[230405] = "兴安区";
            cityNames[230406] = "东山区";
            cityNames[230407] = "兴山区";
            cityNames[230421] = "萝北县";
            cityNames[230422] = "绥滨县";
            cityNames[230500] = "双鸭山市";
            cityNames[230501] = "市辖区";
            cityNames[230502] = "尖山区";
            cityNames[230503] = "岭东区";
            cityNames[230505] = "四方台区";
            cityNames[230506] = "宝山区";
            cityNames[230521] = "集贤县";
            cityNames[230522] = "友谊县";
            cityNames[230523] = "宝清县";
            cityNames[230524] = "饶河县";
            cityNames[230600] = "大庆市";
            cityNames[230601] = "市辖区";
            cityNames[230602] = "萨尔图区";
            cityNames[230603] = "龙凤区";
            cityNames[230604] = "让胡路区";
            cityNames[230605] = "红岗区";
            // 大同区 contains 大同, the name of the Shanxi city at 140200. This entry comes later, so a
            // piece 大同 resolves to 230606 and not to 140200.
            cityNames[230606] = "大同区";
            cityNames[230621] = "肇州县";
            cityNames[230622] = "肇源县";
            cityNames[230623] = "林甸县";
            cityNames[230624] = "杜尔伯特蒙古族自治县";
            cityNames[230700] = "伊春市";
            cityNames[230701] = "市辖区";
            cityNames[230702] = "伊春区";
            cityNames[230703] = "南岔区";
            cityNames[230704] = "友好区";
            cityNames[230705] = "西林区";
            cityNames[230706] = "翠峦区";
            cityNames[230707] = "新青区";
            cityNames[230708] = "美溪区";
            cityNames[230709] = "金山屯区";
            cityNames[230710] = "五营区";
            cityNames[230711] = "乌马河区";
            cityNames[230712] = "汤旺河区";
            cityNames[230713] = "带岭区";
            cityNames[230714] = "乌伊岭区";
            cityNames[230715] = "红星区";
            cityNames[230716] = "上甘岭区";
            cityNames[230722] = "嘉荫县";
            cityNames[230781] = "铁力市";
            cityNames[230800] = "佳木斯市";
            cityNames[230801] = "市辖区";
            cityNames[230803] = "向阳区";
            cityNames[230804] = "前进区";
            cityNames[230805] = "东风区";
            cityNames[230811] = "郊区";
            cityNames[230822] = "桦南县";
            cityNames[230826] = "桦川县";
            cityNames[230828] = "汤原县";
            cityNames[230833] = "抚远县";
            cityNames[230881] = "同江市";
            cityNames[230882] = "富锦市";
            cityNames[230900] = "七台河市";
            cityNames[230901] = "市辖区";
            cityNames[230902] = "新兴区";
            cityNames[230903] = "桃山区";
            cityNames[230904] = "茄子河区";
            cityNames[230921] = "勃利县";
            cityNames[231000] = "牡丹江市";
            cityNames[231001] = "市辖区";
            cityNames[231002] = "东安区";
            cityNames[231003] = "阳明区";
            cityNames[231004] = "爱民区";
            cityNames[231005] = "西安区";
            cityNames[231024] = "东宁县";
            cityNames[231025] = "林口县";
            cityNames[231081] = "绥芬河市";
            cityNames[231083] = "海林市";
            cityNames[231084] = "宁安市";
            cityNames[231085] = "穆棱市";
            cityNames[231100] = "黑河市";
            cityNames[231101] = "市辖区";
            cityNames[231102] = "爱辉区";
            cityNames[231121] = "嫩江县";
            cityNames[231123] = "逊克县";
            cityNames[231124] = "孙吴县";
            cityNames[231181] = "北安市";
            cityNames[231182] = "五大连池市";
            cityNames[231200] = "绥化市";
            cityNames[231201] = "市辖区";
            cityNames[231202] = "北林区";
            cityNames[231221] = "望奎县";
            cityNames[231222] = "兰西县";
            cityNames[231223] = "青冈县";
            cityNames[231224] = "庆安县";
            cityNames[231225] = "明水县";
            cityNames[231226] = "绥棱县";
            cityNames[231281] = "安达市";
            cityNames[231282] = "肇东市";
            cityNames[231283] = "海伦市";
            // A 地区 grouping uses a 27xx00 code. Its counties follow directly, with no placeholder.
            cityNames[232700] = "大兴安岭地区";
            cityNames[232721] = "呼玛县";
            cityNames[232722] = "塔河县";
            cityNames[232723] = "漠河县";
            // Another municipality. It uses the same 市辖区 group at xx0100 and 县 group at xx0200 as
            // the two at the top of the table.
            cityNames[310000] = "上海市";
            cityNames[310100] = "市辖区";
            cityNames[310101] = "黄浦区";
            cityNames[310104] = "徐汇区";
            cityNames[310105] = "长宁区";
            cityNames[310106] = "静安区";
            cityNames[310107] = "普陀区";
            cityNames[310108] = "闸北区";
            cityNames[310109] = "虹口区";
            cityNames[310110] = "杨浦区";
            cityNames[310112] = "闵行区";
            cityNames[310113] = "宝山区";
            cityNames[310114] = "嘉定区";
            cityNames[310115] = "浦东新区";
            cityNames[310116] = "金山区";
            cityNames[310117] = "松江区";
            cityNames[310118] = "青浦区";
            cityNames[310120] = "奉贤区";
            // This 县 placeholder repeats 110200 and 120200. It is enumerated later, so a lookup by
            // the piece 县 does not stop at any of the three placeholders. Any later name that ends
            // in 县 is met first.
            cityNames[310200] = "县";
            cityNames[310230] = "崇明县";
            // Province block that runs to the end of the table. District names such as 鼓楼区 (320106
            // and 320302) and 通州区 (110112 and 320612) recur, and the later code is the one a name
            // search finds.
            cityNames[320000] = "江苏省";
            cityNames[320100] = "南京市";
            cityNames[320101] = "市辖区";
            cityNames[320102] = "玄武区";
            cityNames[320104] = "秦淮区";
            cityNames[320105] = "建邺区";
            cityNames[320106] = "鼓楼区";
            cityNames[320111] = "浦口区";
            cityNames[320113] = "栖霞区";
            cityNames[320114] = "雨花台区";
            cityNames[320115] = "江宁区";
            cityNames[320116] = "六合区";
            cityNames[320117] = "溧水区";
            cityNames[320118] = "高淳区";
            cityNames[320200] = "无锡市";
            cityNames[320201] = "市辖区";
            cityNames[320202] = "崇安区";
            cityNames[320203] = "南长区";
            cityNames[320204] = "北塘区";
            cityNames[320205] = "锡山区";
            cityNames[320206] = "惠山区";
            cityNames[320211] = "滨湖区";
            cityNames[320281] = "江阴市";
            cityNames[320282] = "宜兴市";
            cityNames[320300] = "徐州市";
            cityNames[320301] = "市辖区";
            cityNames[320302] = "鼓楼区";
            cityNames[320303] = "云龙区";
            cityNames[320305] = "贾汪区";
            cityNames[320311] = "泉山区";
            cityNames[320312] = "铜山区";
            cityNames[320321] = "丰县";
            cityNames[320322] = "沛县";
            cityNames[320324] = "睢宁县";
            cityNames[320381] = "新沂市";
            cityNames[320382] = "邳州市";
            cityNames[320400] = "常州市";
            cityNames[320401] = "市辖区";
            cityNames[320402] = "天宁区";
            cityNames[320404] = "钟楼区";
            cityNames[320405] = "戚墅堰区";
            cityNames[320411] = "新北区";
            cityNames[320412] = "武进区";
            cityNames[320481] = "溧阳市";
            cityNames[320482] = "金坛市";
            cityNames[320500] = "苏州市";
            cityNames[320501] = "市辖区";
            cityNames[320505] = "虎丘区";
            cityNames[320506] = "吴中区";
            cityNames[320507] = "相城区";
            cityNames[320508] = "姑苏区";
            cityNames[320509] = "吴江区";
            cityNames[320581] = "常熟市";
            cityNames[320582] = "张家港市";
            cityNames[320583] = "昆山市";
            cityNames[320585] = "太仓市";
            cityNames[320600] = "南通市";
            cityNames[320601] = "市辖区";
            cityNames[320602] = "崇川区";
            cityNames[320611] = "港闸区";
            cityNames[320612] = "通州区";
            cityNames[320621] = "海安县";
            cityNames[320623] = "如东县";
            cityNames[320681] = "启东市";
            cityNames[320682] = "如皋市";
            cityNames[320684] = "海门市";
            cityNames[320700] = "连云港市";
            cityNames[320701] = "市辖区";
            cityNames[320703] = "连云区";
            cityNames[320706] = "海州区";
            cityNames[320707] = "赣榆区";
            cityNames[320722] = "东海县";
            cityNames[320723] = "灌云县";
            cityNames[320724] = "灌南县";
            cityNames[320800] = "淮安市";
            cityNames[320801] = "市辖区";
            cityNames[320802] = "清河区";
            cityNames[320803] = "淮安区";
            cityNames[320804] = "淮阴区";
            cityNames[320811] = "清浦区";
            cityNames[320826] = "涟水县";
            cityNames[320829] = "洪泽县";
            cityNames[320830] = "盱眙县";
            cityNames[320831] = "金湖县";
            cityNames[320900] = "盐城市";
            cityNames[320901] = "市辖区";
            cityNames[320902] = "亭湖区";
            cityNames[320903] = "盐都区";
            cityNames[320921] = "响水县";
            cityNames[320922] = "滨海县";
            cityNames[320923] = "阜宁县";
            cityNames[320924] = "射阳县";
            cityNames[320925] = "建湖县";
            cityNames[320981] = "东台市";
            cityNames[320982] = "大丰市";
            cityNames[321000] = "扬州市";
            cityNames[321001] = "市辖区";
            cityNames[321002] = "广陵区";
            cityNames[321003] = "邗江区";
            cityNames[321012] = "江都区";
            cityNames[321023] = "宝应县";
            cityNames[321081] = "仪征市";
            cityNames[321084] = "高邮市";
            cityNames[321100] = "镇江市";
            cityNames[321101] = "市辖区";
            cityNames[321102] = "京口区";
            cityNames[321111] = "润州区";
            cityNames[321112] = "丹徒区";
            cityNames[321181] = "丹阳市";
            cityNames[321182] = "扬中市";
            cityNames[321183] = "句容市";
            cityNames[321200] = "泰州市";
            cityNames[321201] = "市辖区";
            cityNames[321202] = "海陵区";
            cityNames[321203] = "高港区";
            cityNames[321204] = "姜堰区";
            cityNames[321281] = "兴化市";
            cityNames[321282] = "靖江市";
            cityNames[321283] = "泰兴市";
            // Last entry, and the highest key in the table. GetNameById returns "" for any greater
            // code, and FindIdByName can never produce one. Being last, this entry is the first
            // one FindItem tests. Any piece contained in 宿迁市, such as 宿迁, returns 321300 straight
            // away.
            cityNames[321300] = "宿迁市";

        }


    }
}
