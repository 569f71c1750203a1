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
        static Dictionary<int, string> self;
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
            for (int i = self.Count - 1; i >= 0; i--)
            {
                // Uses the position-based ElementAt extension because Dictionary has no index by
                // position. Each call walks the entries again to reach position i.
                KeyValuePair<int, string> kvp = self.ElementAt(i);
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
            if (!self.ContainsKey(Id)) return "";
            return self[Id];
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
            self = new Dictionary<int, string>();

            // Root entry with key 0. FindIdByName can never return it as a match, because 0 is
            // also its value for "not found".
            self[0] = "中国";
            // Province-level codes end in 0000. Codes that share the first two digits belong to
            // that province: 110000 covers the keys 110100 to 110229 below it.
            self[110000] = "北京市";
            // Codes ending in 00 under a province mark the second level. In the municipalities
            // this second level holds placeholder names such as 市辖区 and 县, not real city names.
            // 市辖区 occurs under many codes, so searching for it cannot single out one of them.
            self[110100] = "市辖区";
            // District codes fill the last two digits under their second-level code. 110101 sits
            // under 110100, which sits under 110000. Gaps such as 110103 and 110104, which have no
            // entries, return "" from GetNameById.
            self[110101] = "东城区";
            self[110102] = "西城区";
            self[110105] = "朝阳区";
            self[110106] = "丰台区";
            self[110107] = "石景山区";
            self[110108] = "海淀区";
            self[110109] = "门头沟区";
            self[110111] = "房山区";
            self[110112] = "通州区";
            self[110113] = "顺义区";
            self[110114] = "昌平区";
            self[110115] = "大兴区";
            self[110116] = "怀柔区";
            self[110117] = "平谷区";
            // A second grouping code inside the municipality, holding the placeholder name 县. The
            // single character 县 occurs in hundreds of names, so a piece consisting of just 县
            // resolves to whichever such name comes last in the table.
            self[110200] = "县";
            // Counties are listed under 110200 and share its first four digits, 1102.
            self[110228] = "密云县";
            self[110229] = "延庆县";
            // The second municipality follows the same layout: a 市辖区 group at 120100 and a 县 group
            // at 120200. The name 和平区 at 120101 occurs again at 210102, and a search for 和平 finds
            // the later one first.
            self[120000] = "天津市";
            self[120100] = "市辖区";
            self[120101] = "和平区";
            self[120102] = "河东区";
            self[120103] = "河西区";
            self[120104] = "南开区";
            self[120105] = "河北区";
            self[120106] = "红桥区";
            self[120110] = "东丽区";
            self[120111] = "西青区";
            self[120112] = "津南区";
            self[120113] = "北辰区";
            self[120114] = "武清区";
            self[120115] = "宝坻区";
            self[120116] = "滨海新区";
            self[120200] = "县";
            self[120221] = "宁河县";
            self[120223] = "静海县";
            self[120225] = "蓟县";
            // A province with real prefecture-level cities. Each city has its own xxxx00 code,
            // followed by a 市辖区 entry at xxxx01 and its districts and counties.
            self[130000] = "河北省";
            // The city's stored name keeps its 市 suffix. Input pieces never contain 市, but the
            // substring test still matches, so 石家庄 finds this entry.
            self[130100] = "石家庄市";
            // Each city's 市辖区 placeholder takes the code one above the city's code. It holds the
            // same text under every city.
            self[130101] = "市辖区";
            self[130102] = "长安区";
            // 桥西区 occurs under three Hebei cities, at 130104, 130503 and 130703. A lookup by name
            // always returns the last of them, 130703.
            self[130104] = "桥西区";
            self[130105] = "新华区";
            self[130107] = "井陉矿区";
            self[130108] = "裕华区";
            self[130109] = "藁城区";
            self[130110] = "鹿泉区";
            self[130111] = "栾城区";
            self[130121] = "井陉县";
            self[130123] = "正定县";
            self[130125] = "行唐县";
            self[130126] = "灵寿县";
            self[130127] = "高邑县";
            self[130128] = "深泽县";
            self[130129] = "赞皇县";
            self[130130] = "无极县";
            self[130131] = "平山县";
            self[130132] = "元氏县";
            self[130133] = "赵县";
            // Entries ending in 81 to 84 are listed after a city's counties and carry names ending
            // in 市. Because 市 is a separator, input like 辛集市 reaches the search as 辛集, which still
            // finds 130181.
            self[130181] = "辛集市";
            self[130183] = "晋州市";
            self[130184] = "新乐市";
            // Second city block of this province. The pattern is the same: city code xxxx00, 市辖区
            // at xxxx01, districts after it, then counties and 8x entries.
            self[130200] = "唐山市";
            self[130201] = "市辖区";
            self[130202] = "路南区";
            self[130203] = "路北区";
            self[130204] = "古冶区";
            self[130205] = "开平区";
            self[130207] = "丰南区";
            self[130208] = "丰润区";
            self[130209] = "曹妃甸区";
            self[130223] = "滦县";
            self[130224] = "滦南县";
            self[130225] = "乐亭县";
            self[130227] = "迁西县";
            self[130229] = "玉田县";
            self[130281] = "遵化市";
            self[130283] = "迁安市";
            self[130300] = "秦皇岛市";
            self[130301] = "市辖区";
            self[130302] = "海港区";
            self[130303] = "山海关区";
            self[130304] = "北戴河区";
            self[130321] = "青龙满族自治县";
            self[130322] = "昌黎县";
            self[130323] = "抚宁县";
            self[130324] = "卢龙县";
            self[130400] = "邯郸市";
            self[130401] = "市辖区";
            self[130402] = "邯山区";
            self[130403] = "丛台区";
            self[130404] = "复兴区";
            self[130406] = "峰峰矿区";
            self[130421] = "邯郸县";
            self[130423] = "临漳县";
            self[130424] = "成安县";
            self[130425] = "大名县";
            // Some county names are a single character plus 县. A two-character piece such as 涉县
            // matches exactly. A single-character piece like 涉 can also match other names that
            // contain it, and the last such name in the table wins.
            self[130426] = "涉县";
            self[130427] = "磁县";
            self[130428] = "肥乡县";
            self[130429] = "永年县";
            self[130430] = "邱县";
            self[130431] = "鸡泽县";
            self[130432] = "广平县";
            self[130433] = "馆陶县";
            self[130434] = "魏县";
            self[130435] = "曲周县";
            self[130481] = "武安市";
            self[130500] = "邢台市";
            self[130501] = "市辖区";
            self[130502] = "桥东区";
            self[130503] = "桥西区";
            self[130521] = "邢台县";
            self[130522] = "临城县";
            self[130523] = "内丘县";
            self[130524] = "柏乡县";
            self[130525] = "隆尧县";
            self[130526] = "任县";
            self[130527] = "南和县";
            self[130528] = "宁晋县";
            self[130529] = "巨鹿县";
            self[130530] = "新河县";
            self[130531] = "广宗县";
            self[130532] = "平乡县";
            self[130533] = "威县";
            self[130534] = "清河县";
            self[130535] = "临西县";
            self[130581] = "南宫市";
            self[130582] = "沙河市";
            self[130600] = "保定市";
            self[130601] = "市辖区";
            self[130602] = "新市区";
            self[130603] = "北市区";
            self[130604] = "南市区";
            self[130621] = "满城县";
            self[130622] = "清苑县";
            self[130623] = "涞水县";
            self[130624] = "阜平县";
            self[130625] = "徐水县";
            self[130626] = "定兴县";
            self[130627] = "唐县";
            self[130628] = "高阳县";
            self[130629] = "容城县";
            self[130630] = "涞源县";
            self[130631] = "望都县";
            self[130632] = "安新县";
            self[130633] = "易县";
            self[130634] = "曲阳县";
            self[130635] = "蠡县";
            self[130636] = "顺平县";
            self[130637] = "博野县";
            self[130638] = "雄县";
            self[130681] = "涿州市";
            self[130682] = "定州市";
            self[130683] = "安国市";
            self[130684] = "高碑店市";
            // 桥东区 and 桥西区 repeat here, sharing names with the 130500 block above. Because this
            // block is enumerated later, name searches for them land here.
            self[130700] = "张家口市";
            self[130701] = "市辖区";
            self[130702] = "桥东区";
            self[130703] = "桥西区";
            self[130705] = "宣化区";
            self[130706] = "下花园区";
            self[130721] = "宣化县";
            self[130722] = "张北县";
            self[130723] = "康保县";
            self[130724] = "沽源县";
            self[130725] = "尚义县";
            self[130726] = "蔚县";
            self[130727] = "阳原县";
            self[130728] = "怀安县";
            self[130729] = "万全县";
            self[130730] = "怀来县";
            self[130731] = "涿鹿县";
            self[130732] = "赤城县";
            self[130733] = "崇礼县";
            self[130800] = "承德市";
            self[130801] = "市辖区";
            self[130802] = "双桥区";
            self[130803] = "双滦区";
            self[130804] = "鹰手营子矿区";
            self[130821] = "承德县";
            self[130822] = "兴隆县";
            self[130823] = "平泉县";
            self[130824] = "滦平县";
            self[130825] = "隆化县";
            self[130826] = "丰宁满族自治县";
            self[130827] = "宽城满族自治县";
            self[130828] = "围场满族蒙古族自治县";
            self[130900] = "沧州市";
            self[130901] = "市辖区";
            self[130902] = "新华区";
            self[130903] = "运河区";
            self[130921] = "沧县";
            self[130922] = "青县";
            self[130923] = "东光县";
            self[130924] = "海兴县";
            self[130925] = "盐山县";
            self[130926] = "肃宁县";
            self[130927] = "南皮县";
            self[130928] = "吴桥县";
            self[130929] = "献县";
            self[130930] = "孟村回族自治县";
            self[130981] = "泊头市";
            self[130982] = "任丘市";
            self[130983] = "黄骅市";
            self[130984] = "河间市";
            self[131000] = "廊坊市";
            self[131001] = "市辖区";
            self[131002] = "安次区";
            self[131003] = "广阳区";
            self[131022] = "固安县";
            self[131023] = "永清县";
            self[131024] = "香河县";
            self[131025] = "大城县";
            self[131026] = "文安县";
            self[131028] = "大厂回族自治县";
            self[131081] = "霸州市";
            self[131082] = "三河市";
            self[131100] = "衡水市";
            self[131101] = "市辖区";
            self[131102] = "桃城区";
            self[131121] = "枣强县";
            self[131122] = "武邑县";
            self[131123] = "武强县";
            self[131124] = "饶阳县";
            self[131125] = "安平县";
            self[131126] = "故城县";
            self[131127] = "景县";
            self[131128] = "阜城县";
            self[131181] = "冀州市";
            self[131182] = "深州市";
            // Next province. Its cities and counties follow the same numbering as the blocks
            // above.
            self[140000] = "山西省";
            self[140100] = "太原市";
            self[140101] = "市辖区";
            self[140105] = "小店区";
            self[140106] = "迎泽区";
            self[140107] = "杏花岭区";
            self[140108] = "尖草坪区";
            self[140109] = "万柏林区";
            self[140110] = "晋源区";
            self[140121] = "清徐县";
            self[140122] = "阳曲县";
            self[140123] = "娄烦县";
            self[140181] = "古交市";
            self[140200] = "大同市";
            self[140201] = "市辖区";
            // This bare 城区 name, and the 矿区 and 郊区 names that repeat across this province, are
            // contained in longer names elsewhere. A search for 城区 therefore does not stop at any
            // of these entries; it reaches 320507 first.
            self[140202] = "城区";
            self[140203] = "矿区";
            self[140211] = "南郊区";
            self[140212] = "新荣区";
            self[140221] = "阳高县";
            self[140222] = "天镇县";
            self[140223] = "广灵县";
            self[140224] = "灵丘县";
            self[140225] = "浑源县";
            self[140226] = "左云县";
            self[140227] = "大同县";
            self[140300] = "阳泉市";
            self[140301] = "市辖区";
            self[140302] = "城区";
            self[140303] = "矿区";
            self[140311] = "郊区";
            self[140321] = "平定县";
            self[140322] = "盂县";
            self[140400] = "长治市";
            self[140401] = "市辖区";
            self[140402] = "城区";
            self[140411] = "郊区";
            self[140421] = "长治县";
            self[140423] = "襄垣县";
            self[140424] = "屯留县";
            self[140425] = "平顺县";
            self[140426] = "黎城县";
            self[140427] = "壶关县";
            self[140428] = "长子县";
            self[140429] = "武乡县";
            self[140430] = "沁县";
            self[140431] = "沁源县";
            self[140481] = "潞城市";
            self[140500] = "晋城市";
            self[140501] = "市辖区";
            self[140502] = "城区";
            self[140521] = "沁水县";
            self[140522] = "阳城县";
            self[140524] = "陵川县";
            self[140525] = "泽州县";
            self[140581] = "高平市";
            self[140600] = "朔州市";
            self[140601] = "市辖区";
            self[140602] = "朔城区";
            self[140603] = "平鲁区";
            self[140621] = "山阴县";
            self[140622] = "应县";
            self[140623] = "右玉县";
            self[140624] = "怀仁县";
            self[140700] = "晋中市";
            self[140701] = "市辖区";
            self[140702] = "榆次区";
            self[140721] = "榆社县";
            self[140722] = "左权县";
            self[140723] = "和顺县";
            self[140724] = "昔阳县";
            self[140725] = "寿阳县";
            self[140726] = "太谷县";
            self[140727] = "祁县";
            self[140728] = "平遥县";
            self[140729] = "灵石县";
            self[140781] = "介休市";
            self[140800] = "运城市";
            self[140801] = "市辖区";
            self[140802] = "盐湖区";
            self[140821] = "临猗县";
            self[140822] = "万荣县";
            self[140823] = "闻喜县";
            self[140824] = "稷山县";
            self[140825] = "新绛县";
            self[140826] = "绛县";
            self[140827] = "垣曲县";
            self[140828] = "夏县";
            self[140829] = "平陆县";
            self[140830] = "芮城县";
            self[140881] = "永济市";
            self[140882] = "河津市";
            self[140900] = "忻州市";
            self[140901] = "市辖区";
            self[140902] = "忻府区";
            self[140921] = "定襄县";
            self[140922] = "五台县";
            self[140923] = "代县";
            self[140924] = "繁峙县";
            self[140925] = "宁武县";
            self[140926] = "静乐县";
            self[140927] = "神池县";
            self[140928] = "五寨县";
            self[140929] = "岢岚县";
            self[140930] = "河曲县";
            self[140931] = "保德县";
            self[140932] = "偏关县";
            self[140981] = "原平市";
            self[141000] = "临汾市";
            self[141001] = "市辖区";
            self[141002] = "尧都区";
            self[141021] = "曲沃县";
            self[141022] = "翼城县";
            self[141023] = "襄汾县";
            self[141024] = "洪洞县";
            self[141025] = "古县";
            self[141026] = "安泽县";
            self[141027] = "浮山县";
            self[141028] = "吉县";
            self[141029] = "乡宁县";
            self[141030] = "大宁县";
            self[141031] = "隰县";
            self[141032] = "永和县";
            self[141033] = "蒲县";
            self[141034] = "汾西县";
            self[141081] = "侯马市";
            self[141082] = "霍州市";
            self[141100] = "吕梁市";
            self[141101] = "市辖区";
            self[141102] = "离石区";
            self[141121] = "文水县";
            self[141122] = "交城县";
            self[141123] = "兴县";
            self[141124] = "临县";
            self[141125] = "柳林县";
            self[141126] = "石楼县";
            self[141127] = "岚县";
            self[141128] = "方山县";
            self[141129] = "中阳县";
            self[141130] = "交口县";
            self[141181] = "孝义市";
            self[141182] = "汾阳市";
            // An autonomous region uses the same province-level 0000 ending. Below it, 旗 names
            // take the place of counties but are numbered the same way.
            self[150000] = "内蒙古自治区";
            self[150100] = "呼和浩特市";
            self[150101] = "市辖区";
            self[150102] = "新城区";
            self[150103] = "回民区";
            self[150104] = "玉泉区";
            self[150105] = "赛罕区";
            // 旗 is not a separator, so input like 土默特左旗 is matched whole. A shorter piece such as
            // 土默特 matches both 150121 and 150221; the backward scan returns 150221.
            self[150121] = "土默特左旗";
            self[150122] = "托克托县";
            self[150123] = "和林格尔县";
            self[150124] = "清水河县";
            self[150125] = "武川县";
            self[150200] = "包头市";
            self[150201] = "市辖区";
            self[150202] = "东河区";
            self[150203] = "昆都仑区";
            self[150204] = "青山区";
            self[150205] = "石拐区";
            self[150206] = "白云鄂博矿区";
            self[150207] = "九原区";
            self[150221] = "土默特右旗";
            self[150222] = "固阳县";
            self[150223] = "达尔罕茂明安联合旗";
            self[150300] = "乌海市";
            self[150301] = "市辖区";
            self[150302] = "海勃湾区";
            self[150303] = "海南区";
            self[150304] = "乌达区";
            self[150400] = "赤峰市";
            self[150401] = "市辖区";
            self[150402] = "红山区";
            self[150403] = "元宝山区";
            self[150404] = "松山区";
            self[150421] = "阿鲁科尔沁旗";
            self[150422] = "巴林左旗";
            self[150423] = "巴林右旗";
            self[150424] = "林西县";
            self[150425] = "克什克腾旗";
            self[150426] = "翁牛特旗";
            self[150428] = "喀喇沁旗";
            self[150429] = "宁城县";
            self[150430] = "敖汉旗";
            self[150500] = "通辽市";
            self[150501] = "市辖区";
            self[150502] = "科尔沁区";
            self[150521] = "科尔沁左翼中旗";
            self[150522] = "科尔沁左翼后旗";
            self[150523] = "开鲁县";
            self[150524] = "库伦旗";
            self[150525] = "奈曼旗";
            self[150526] = "扎鲁特旗";
            self[150581] = "霍林郭勒市";
            self[150600] = "鄂尔多斯市";
            self[150601] = "市辖区";
            self[150602] = "东胜区";
            self[150621] = "达拉特旗";
            self[150622] = "准格尔旗";
            self[150623] = "鄂托克前旗";
            self[150624] = "鄂托克旗";
            self[150625] = "杭锦旗";
            self[150626] = "乌审旗";
            self[150627] = "伊金霍洛旗";
            self[150700] = "呼伦贝尔市";
            self[150701] = "市辖区";
            self[150702] = "海拉尔区";
            self[150703] = "扎赉诺尔区";
            self[150721] = "阿荣旗";
            self[150722] = "莫力达瓦达斡尔族自治旗";
            self[150723] = "鄂伦春自治旗";
            self[150724] = "鄂温克族自治旗";
            self[150725] = "陈巴尔虎旗";
            self[150726] = "新巴尔虎左旗";
            self[150727] = "新巴尔虎右旗";
            self[150781] = "满洲里市";
            self[150782] = "牙克石市";
            self[150783] = "扎兰屯市";
            self[150784] = "额尔古纳市";
            self[150785] = "根河市";
            self[150800] = "巴彦淖尔市";
            self[150801] = "市辖区";
            self[150802] = "临河区";
            self[150821] = "五原县";
            self[150822] = "磴口县";
            self[150823] = "乌拉特前旗";
            self[150824] = "乌拉特中旗";
            self[150825] = "乌拉特后旗";
            self[150826] = "杭锦后旗";
            self[150900] = "乌兰察布市";
            self[150901] = "市辖区";
            self[150902] = "集宁区";
            self[150921] = "卓资县";
            self[150922] = "化德县";
            self[150923] = "商都县";
            self[150924] = "兴和县";
            self[150925] = "凉城县";
            self[150926] = "察哈尔右翼前旗";
            self[150927] = "察哈尔右翼中旗";
            self[150928] = "察哈尔右翼后旗";
            self[150929] = "四子王旗";
            self[150981] = "丰镇市";
            // A 盟 grouping uses a 52xx00 code instead of a low city number. Its members start
            // directly at xx01, with no 市辖区 placeholder. GetNameById(152200) returns 兴安盟.
            self[152200] = "兴安盟";
            self[152201] = "乌兰浩特市";
            self[152202] = "阿尔山市";
            self[152221] = "科尔沁右翼前旗";
            self[152222] = "科尔沁右翼中旗";
            self[152223] = "扎赉特旗";
            self[152224] = "突泉县";
            // Same 52-series layout as the block above. Some members carry 市 and others carry 旗 in
            // their stored names.
            self[152500] = "锡林郭勒盟";
            self[152501] = "二连浩特市";
            self[152502] = "锡林浩特市";
            self[152522] = "阿巴嘎旗";
            self[152523] = "苏尼特左旗";
            self[152524] = "苏尼特右旗";
            self[152525] = "东乌珠穆沁旗";
            self[152526] = "西乌珠穆沁旗";
            self[152527] = "太仆寺旗";
            self[152528] = "镶黄旗";
            self[152529] = "正镶白旗";
            self[152530] = "正蓝旗";
            self[152531] = "多伦县";
            // The last grouping in this region. The stored names keep their 盟 and 旗 suffixes.
            self[152900] = "阿拉善盟";
            self[152921] = "阿拉善左旗";
            self[152922] = "阿拉善右旗";
            self[152923] = "额济纳旗";
            // Next province. Several district names here repeat ones already listed, such as 和平区,
            // 铁西区 and 铁东区. Because these entries come later, they take priority in name searches
            // over the earlier ones.
            self[210000] = "辽宁省";
            self[210100] = "沈阳市";
            self[210101] = "市辖区";
            self[210102] = "和平区";
            self[210103] = "沈河区";
            self[210104] = "大东区";
            self[210105] = "皇姑区";
            self[210106] = "铁西区";
            self[210111] = "苏家屯区";
            self[210112] = "浑南区";
            self[210113] = "沈北新区";
            self[210114] = "于洪区";
            self[210122] = "辽中县";
            self[210123] = "康平县";
            self[210124] = "法库县";
            self[210181] = "新民市";
            self[210200] = "大连市";
            self[210201] = "市辖区";
            self[210202] = "中山区";
            self[210203] = "西岗区";
            self[210204] = "沙河口区";
            self[210211] = "甘井子区";
            self[210212] = "旅顺口区";
            self[210213] = "金州区";
            self[210224] = "长海县";
            self[210281] = "瓦房店市";
            self[210282] = "普兰店市";
            self[210283] = "庄河市";
            self[210300] = "鞍山市";
            self[210301] = "市辖区";
            self[210302] = "铁东区";
            self[210303] = "铁西区";
            self[210304] = "立山区";
            self[210311] = "千山区";
            self[210321] = "台安县";
            self[210323] = "岫岩满族自治县";
            self[210381] = "海城市";
            self[210400] = "抚顺市";
            self[210401] = "市辖区";
            self[210402] = "新抚区";
            self[210403] = "东洲区";
            self[210404] = "望花区";
            self[210411] = "顺城区";
            self[210421] = "抚顺县";
            self[210422] = "新宾满族自治县";
            self[210423] = "清原满族自治县";
            self[210500] = "本溪市";
            self[210501] = "市辖区";
            self[210502] = "平山区";
            self[210503] = "溪湖区";
            self[210504] = "明山区";
            self[210505] = "南芬区";
            self[210521] = "本溪满族自治县";
            self[210522] = "桓仁满族自治县";
            self[210600] = "丹东市";
            self[210601] = "市辖区";
            self[210602] = "元宝区";
            self[210603] = "振兴区";
            self[210604] = "振安区";
            self[210624] = "宽甸满族自治县";
            self[210681] = "东港市";
            self[210682] = "凤城市";
            self[210700] = "锦州市";
            self[210701] = "市辖区";
            self[210702] = "古塔区";
            self[210703] = "凌河区";
            self[210711] = "太和区";
            self[210726] = "黑山县";
            self[210727] = "义县";
            self[210781] = "凌海市";
            self[210782] = "北镇市";
            self[210800] = "营口市";
            self[210801] = "市辖区";
            self[210802] = "站前区";
            self[210803] = "西市区";
            self[210804] = "鲅鱼圈区";
            self[210811] = "老边区";
            self[210881] = "盖州市";
            self[210882] = "大石桥市";
            self[210900] = "阜新市";
            self[210901] = "市辖区";
            self[210902] = "海州区";
            self[210903] = "新邱区";
            self[210904] = "太平区";
            self[210905] = "清河门区";
            self[210911] = "细河区";
            self[210921] = "阜新蒙古族自治县";
            self[210922] = "彰武县";
            self[211000] = "辽阳市";
            self[211001] = "市辖区";
            self[211002] = "白塔区";
            self[211003] = "文圣区";
            self[211004] = "宏伟区";
            self[211005] = "弓长岭区";
            self[211011] = "太子河区";
            self[211021] = "辽阳县";
            self[211081] = "灯塔市";
            self[211100] = "盘锦市";
            self[211101] = "市辖区";
            self[211102] = "双台子区";
            self[211103] = "兴隆台区";
            self[211121] = "大洼县";
            self[211122] = "盘山县";
            self[211200] = "铁岭市";
            self[211201] = "市辖区";
            self[211202] = "银州区";
            self[211204] = "清河区";
            self[211221] = "铁岭县";
            self[211223] = "西丰县";
            self[211224] = "昌图县";
            self[211281] = "调兵山市";
            self[211282] = "开原市";
            // A city whose name 朝阳 also occurs in 110105 and 220104. Searching for 朝阳 returns
            // 220104, because that entry is enumerated last. This happens even when the input
            // named this province.
            self[211300] = "朝阳市";
            self[211301] = "市辖区";
            self[211302] = "双塔区";
            self[211303] = "龙城区";
            self[211321] = "朝阳县";
            self[211322] = "建平县";
            self[211324] = "喀喇沁左翼蒙古族自治县";
            self[211381] = "北票市";
            self[211382] = "凌源市";
            self[211400] = "葫芦岛市";
            self[211401] = "市辖区";
            self[211402] = "连山区";
            self[211403] = "龙港区";
            self[211404] = "南票区";
            self[211421] = "绥中县";
            self[211422] = "建昌县";
            self[211481] = "兴城市";
            // 吉林 occurs in the province 220000 and in the city 220200. A search for 吉林 finds
            // 220200 first, since the scan runs from the end.
            self[220000] = "吉林省";
            self[220100] = "长春市";
            self[220101] = "市辖区";
            self[220102] = "南关区";
            self[220103] = "宽城区";
            self[220104] = "朝阳区";
            self[220105] = "二道区";
            self[220106] = "绿园区";
            self[220112] = "双阳区";
            self[220113] = "九台区";
            self[220122] = "农安县";
            self[220182] = "榆树市";
            self[220183] = "德惠市";
            self[220200] = "吉林市";
            self[220201] = "市辖区";
            self[220202] = "昌邑区";
            self[220203] = "龙潭区";
            self[220204] = "船营区";
            self[220211] = "丰满区";
            self[220221] = "永吉县";
            self[220281] = "蛟河市";
            self[220282] = "桦甸市";
            self[220283] = "舒兰市";
            self[220284] = "磐石市";
            self[220300] = "四平市";
            self[220301] = "市辖区";
            self[220302] = "铁西区";
            self[220303] = "铁东区";
            self[220322] = "梨树县";
            self[220323] = "伊通满族自治县";
            self[220381] = "公主岭市";
            self[220382] = "双辽市";
            self[220400] = "辽源市";
            self[220401] = "市辖区";
            self[220402] = "龙山区";
            self[220403] = "西安区";
            self[220421] = "东丰县";
            self[220422] = "东辽县";
            self[220500] = "通化市";
            self[220501] = "市辖区";
            self[220502] = "东昌区";
            self[220503] = "二道江区";
            self[220521] = "通化县";
            self[220523] = "辉南县";
            self[220524] = "柳河县";
            self[220581] = "梅河口市";
            self[220582] = "集安市";
            self[220600] = "白山市";
            self[220601] = "市辖区";
            self[220602] = "浑江区";
            self[220605] = "江源区";
            self[220621] = "抚松县";
            self[220622] = "靖宇县";
            self[220623] = "长白朝鲜族自治县";
            self[220681] = "临江市";
            self[220700] = "松原市";
            self[220701] = "市辖区";
            self[220702] = "宁江区";
            self[220721] = "前郭尔罗斯蒙古族自治县";
            self[220722] = "长岭县";
            self[220723] = "乾安县";
            self[220781] = "扶余市";
            self[220800] = "白城市";
            self[220801] = "市辖区";
            self[220802] = "洮北区";
            self[220821] = "镇赉县";
            self[220822] = "通榆县";
            self[220881] = "洮南市";
            self[220882] = "大安市";
            // An autonomous prefecture uses a 24xx00 code. Like the 盟 entries above, its members
            // start directly with no 市辖区 placeholder.
            self[222400] = "延边朝鲜族自治州";
            self[222401] = "延吉市";
            self[222402] = "图们市";
            self[222403] = "敦化市";
            self[222404] = "珲春市";
            self[222405] = "龙井市";
            self[222406] = "和龙市";
            self[222424] = "汪清县";
            self[222426] = "安图县";
            // Next province. Its layout matches the blocks above, and several district names, such
            // as 向阳区 and 西安区, occur more than once here.
            self[230000] = "黑龙江省";
            self[230100] = "哈尔滨市";
            self[230101] = "市辖区";
            self[230102] = "道里区";
            self[230103] = "南岗区";
            self[230104] = "道外区";
            self[230108] = "平房区";
            self[230109] = "松北区";
            self[230110] = "香坊区";
            self[230111] = "呼兰区";
            self[230112] = "阿城区";
            self[230123] = "依兰县";
            self[230124] = "方正县";
            self[230125] = "宾县";
            self[230126] = "巴彦县";
            self[230127] = "木兰县";
            self[230128] = "通河县";
            self[230129] = "延寿县";
            self[230182] = "双城市";
            self[230183] = "尚志市";
            self[230184] = "五常市";
            self[230200] = "齐齐哈尔市";
            self[230201] = "市辖区";
            self[230202] = "龙沙区";
            self[230203] = "建华区";
            self[230204] = "铁锋区";
            self[230205] = "昂昂溪区";
            self[230206] = "富拉尔基区";
            self[230207] = "碾子山区";
            self[230208] = "梅里斯达斡尔族区";
            self[230221] = "龙江县";
            self[230223] = "依安县";
            self[230224] = "泰来县";
            self[230225] = "甘南县";
            self[230227] = "富裕县";
            self[230229] = "克山县";
            self[230230] = "克东县";
            self[230231] = "拜泉县";
            self[230281] = "讷河市";
            self[230300] = "鸡西市";
            self[230301] = "市辖区";
            self[230302] = "鸡冠区";
            self[230303] = "恒山区";
            self[230304] = "滴道区";
            self[230305] = "梨树区";
            self[230306] = "城子河区";
            self[230307] = "麻山区";
            self[230321] = "鸡东县";
            self[230381] = "虎林市";
            self[230382] = "密山市";
            self[230400] = "鹤岗市";
            self[230401] = "市辖区";
            self[230402] = "向阳区";
            self[230403] = "工农区";
            self[230404] = "南山区";
            self[230405] = "兴安区";
            self[230406] = "东山区";
            self[230407] = "兴山区";
            self[230421] = "萝北县";
            self[230422] = "绥滨县";
            self[230500] = "双鸭山市";
            self[230501] = "市辖区";
            self[230502] = "尖山区";
            self[230503] = "岭东区";
            self[230505] = "四方台区";
            self[230506] = "宝山区";
            self[230521] = "集贤县";
            self[230522] = "友谊县";
            self[230523] = "宝清县";
            self[230524] = "饶河县";
            self[230600] = "大庆市";
            self[230601] = "市辖区";
            self[230602] = "萨尔图区";
            self[230603] = "龙凤区";
            self[230604] = "让胡路区";
            self[230605] = "红岗区";
            // 大同区 contains 大同, the name of the Shanxi city at 140200. This entry comes later, so a
            // piece 大同 resolves to 230606 and not to 140200.
            self[230606] = "大同区";
            self[230621] = "肇州县";
            self[230622] = "肇源县";
            self[230623] = "林甸县";
            self[230624] = "杜尔伯特蒙古族自治县";
            self[230700] = "伊春市";
            self[230701] = "市辖区";
            self[230702] = "伊春区";
            self[230703] = "南岔区";
            self[230704] = "友好区";
            self[230705] = "西林区";
            self[230706] = "翠峦区";
            self[230707] = "新青区";
            self[230708] = "美溪区";
            self[230709] = "金山屯区";
            self[230710] = "五营区";
            self[230711] = "乌马河区";
            self[230712] = "汤旺河区";
            self[230713] = "带岭区";
            self[230714] = "乌伊岭区";
            self[230715] = "红星区";
            self[230716] = "上甘岭区";
            self[230722] = "嘉荫县";
            self[230781] = "铁力市";
            self[230800] = "佳木斯市";
            self[230801] = "市辖区";
            self[230803] = "向阳区";
            self[230804] = "前进区";
            self[230805] = "东风区";
            self[230811] = "郊区";
            self[230822] = "桦南县";
            self[230826] = "桦川县";
            self[230828] = "汤原县";
            self[230833] = "抚远县";
            self[230881] = "同江市";
            self[230882] = "富锦市";
            self[230900] = "七台河市";
            self[230901] = "市辖区";
            self[230902] = "新兴区";
            self[230903] = "桃山区";
            self[230904] = "茄子河区";
            self[230921] = "勃利县";
            self[231000] = "牡丹江市";
            self[231001] = "市辖区";
            self[231002] = "东安区";
            self[231003] = "阳明区";
            self[231004] = "爱民区";
            self[231005] = "西安区";
            self[231024] = "东宁县";
            self[231025] = "林口县";
            self[231081] = "绥芬河市";
            self[231083] = "海林市";
            self[231084] = "宁安市";
            self[231085] = "穆棱市";
            self[231100] = "黑河市";
            self[231101] = "市辖区";
            self[231102] = "爱辉区";
            self[231121] = "嫩江县";
            self[231123] = "逊克县";
            self[231124] = "孙吴县";
            self[231181] = "北安市";
            self[231182] = "五大连池市";
            self[231200] = "绥化市";
            self[231201] = "市辖区";
            self[231202] = "北林区";
            self[231221] = "望奎县";
            self[231222] = "兰西县";
            self[231223] = "青冈县";
            self[231224] = "庆安县";
            self[231225] = "明水县";
            self[231226] = "绥棱县";
            self[231281] = "安达市";
            self[231282] = "肇东市";
            self[231283] = "海伦市";
            // A 地区 grouping uses a 27xx00 code. Its counties follow directly, with no placeholder.
            self[232700] = "大兴安岭地区";
            self[232721] = "呼玛县";
            self[232722] = "塔河县";
            self[232723] = "漠河县";
            // Another municipality. It uses the same 市辖区 group at xx0100 and 县 group at xx0200 as
            // the two at the top of the table.
            self[310000] = "上海市";
            self[310100] = "市辖区";
            self[310101] = "黄浦区";
            self[310104] = "徐汇区";
            self[310105] = "长宁区";
            self[310106] = "静安区";
            self[310107] = "普陀区";
            self[310108] = "闸北区";
            self[310109] = "虹口区";
            self[310110] = "杨浦区";
            self[310112] = "闵行区";
            self[310113] = "宝山区";
            self[310114] = "嘉定区";
            self[310115] = "浦东新区";
            self[310116] = "金山区";
            self[310117] = "松江区";
            self[310118] = "青浦区";
            self[310120] = "奉贤区";
            // This 县 placeholder repeats 110200 and 120200. It is enumerated later, so a lookup by
            // the piece 县 does not stop at any of the three placeholders. Any later name that ends
            // in 县 is met first.
            self[310200] = "县";
            self[310230] = "崇明县";
            // Province block that runs to the end of the table. District names such as 鼓楼区 (320106
            // and 320302) and 通州区 (110112 and 320612) recur, and the later code is the one a name
            // search finds.
            self[320000] = "江苏省";
            self[320100] = "南京市";
            self[320101] = "市辖区";
            self[320102] = "玄武区";
            self[320104] = "秦淮区";
            self[320105] = "建邺区";
            self[320106] = "鼓楼区";
            self[320111] = "浦口区";
            self[320113] = "栖霞区";
            self[320114] = "雨花台区";
            self[320115] = "江宁区";
            self[320116] = "六合区";
            self[320117] = "溧水区";
            self[320118] = "高淳区";
            self[320200] = "无锡市";
            self[320201] = "市辖区";
            self[320202] = "崇安区";
            self[320203] = "南长区";
            self[320204] = "北塘区";
            self[320205] = "锡山区";
            self[320206] = "惠山区";
            self[320211] = "滨湖区";
            self[320281] = "江阴市";
            self[320282] = "宜兴市";
            self[320300] = "徐州市";
            self[320301] = "市辖区";
            self[320302] = "鼓楼区";
            self[320303] = "云龙区";
            self[320305] = "贾汪区";
            self[320311] = "泉山区";
            self[320312] = "铜山区";
            self[320321] = "丰县";
            self[320322] = "沛县";
            self[320324] = "睢宁县";
            self[320381] = "新沂市";
            self[320382] = "邳州市";
            self[320400] = "常州市";
            self[320401] = "市辖区";
            self[320402] = "天宁区";
            self[320404] = "钟楼区";
            self[320405] = "戚墅堰区";
            self[320411] = "新北区";
            self[320412] = "武进区";
            self[320481] = "溧阳市";
            self[320482] = "金坛市";
            self[320500] = "苏州市";
            self[320501] = "市辖区";
            self[320505] = "虎丘区";
            self[320506] = "吴中区";
            self[320507] = "相城区";
            self[320508] = "姑苏区";
            self[320509] = "吴江区";
            self[320581] = "常熟市";
            self[320582] = "张家港市";
            self[320583] = "昆山市";
            self[320585] = "太仓市";
            self[320600] = "南通市";
            self[320601] = "市辖区";
            self[320602] = "崇川区";
            self[320611] = "港闸区";
            self[320612] = "通州区";
            self[320621] = "海安县";
            self[320623] = "如东县";
            self[320681] = "启东市";
            self[320682] = "如皋市";
            self[320684] = "海门市";
            self[320700] = "连云港市";
            self[320701] = "市辖区";
            self[320703] = "连云区";
            self[320706] = "海州区";
            self[320707] = "赣榆区";
            self[320722] = "东海县";
            self[320723] = "灌云县";
            self[320724] = "灌南县";
            self[320800] = "淮安市";
            self[320801] = "市辖区";
            self[320802] = "清河区";
            self[320803] = "淮安区";
            self[320804] = "淮阴区";
            self[320811] = "清浦区";
            self[320826] = "涟水县";
            self[320829] = "洪泽县";
            self[320830] = "盱眙县";
            self[320831] = "金湖县";
            self[320900] = "盐城市";
            self[320901] = "市辖区";
            self[320902] = "亭湖区";
            self[320903] = "盐都区";
            self[320921] = "响水县";
            self[320922] = "滨海县";
            self[320923] = "阜宁县";
            self[320924] = "射阳县";
            self[320925] = "建湖县";
            self[320981] = "东台市";
            self[320982] = "大丰市";
            self[321000] = "扬州市";
            self[321001] = "市辖区";
            self[321002] = "广陵区";
            self[321003] = "邗江区";
            self[321012] = "江都区";
            self[321023] = "宝应县";
            self[321081] = "仪征市";
            self[321084] = "高邮市";
            self[321100] = "镇江市";
            self[321101] = "市辖区";
            self[321102] = "京口区";
            self[321111] = "润州区";
            self[321112] = "丹徒区";
            self[321181] = "丹阳市";
            self[321182] = "扬中市";
            self[321183] = "句容市";
            self[321200] = "泰州市";
            self[321201] = "市辖区";
            self[321202] = "海陵区";
            self[321203] = "高港区";
            self[321204] = "姜堰区";
            self[321281] = "兴化市";
            self[321282] = "靖江市";
            self[321283] = "泰兴市";
            // Last entry, and the highest key in the table. GetNameById returns "" for any greater
            // code, and FindIdByName can never produce one. Being last, this entry is the first
            // one FindItem tests. Any piece contained in 宿迁市, such as 宿迁, returns 321300 straight
            // away.
            self[321300] = "宿迁市";

        }


    }
}
