/*
 * Holds game configuration data that arrives as named blocks of JSON text, and turns those blocks
 * into lookup tables when they are first used. setSegment stores the raw text under a segment
 * name. The first read of that segment's accessor property goes through getSegment, which parses
 * the text with LitJson, caches the JsonData and drops the raw text. Each typed list property
 * builds its table (usually a Hashtable) on its first read: it converts the array rows with
 * json2info, keys each row by one of its fields and keeps the table for later reads. A few query
 * methods scan those tables for rows matching several fields. The static Instance works only after
 * InitCache has been called, and ChatRobotList needs Data to be set before it is first read.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using Expression;
using System;

/// <summary>
/// The members shown keep all their state in their own fields: two segment Hashtables, the lazily
/// built tables and the static _instance. None of them read or write the inherited JsonData
/// contents.
/// </summary>
public class CacheData : JsonData
{
    /// <summary>
    /// Only InitCache assigns this field, and only the static Instance getter reads it. While it is
    /// null, Instance throws, so any code that reaches CacheData.Instance has to run after
    /// InitCache.
    /// </summary>
    static CacheData _instance;

    /// <summary>
    /// Raw JSON text per segment name, filled by setSegment. getSegment removes an entry once it
    /// has parsed it, so this table holds text that has not been parsed yet.
    /// </summary>
    private Hashtable _cacheRawData = new Hashtable();
    /// <summary>
    /// Parsed JsonData per segment name, filled by getSegment. getSegment looks here first, so once
    /// a name is cached its raw text is never read again, even if setSegment later supplies new
    /// text for the same name.
    /// </summary>
    private Hashtable _cacheObjects = new Hashtable();

    #region 初始化

    /// <summary>
    /// Starts with both segment tables empty. Segments must be supplied through setSegment before
    /// their accessors are read, and the object cannot be reached through Instance until InitCache
    /// runs on it.
    /// </summary>
    public CacheData()
    {
    }

    /// <summary>
    /// Like the other segment accessors down to card_collect_reward, this passes its segment name
    /// to getSegment. It parses on first read and returns null when no text was ever supplied under
    /// that name.
    /// </summary>
    public JsonData combat_types
    {
        get { return getSegment("combat_types"); }
    }
    public JsonData string_filters
    {
        get { return getSegment("string_filters"); }
    }
    /// <summary>
    /// Inside this class, buff_info in a declaration or a type argument resolves to the row class,
    /// while buff_info in an expression resolves to this property. The typed tables below depend on
    /// that split, as in json2info&lt;buff_info&gt;(buff_info[i]).
    /// </summary>
    public JsonData buff_info
    {
        get { return getSegment("buff_info"); }

    }


    public JsonData buff_type
    {
        get { return getSegment("buff_type"); }

    }


    public JsonData formulas
    {
        get { return getSegment("formulas"); }

    }


    public JsonData hero_exp
    {
        get { return getSegment("hero_exp"); }

    }


    public JsonData hero_info
    {
        get { return getSegment("hero_info"); }

    }


    public JsonData item_info
    {
        get { return getSegment("item_info"); }

    }


    public JsonData merge_equip
    {
        get { return getSegment("merge_equip"); }

    }


    public JsonData merge_gem
    {
        get { return getSegment("merge_gem"); }

    }


    public JsonData merge_hero
    {
        get { return getSegment("merge_hero"); }

    }


    public JsonData monster_info
    {
        get { return getSegment("monster_info"); }

    }


    /// <summary>
    /// MonsterTeamList reads this segment's rows as raw JsonData and takes each id from the row's
    /// "id" member. The rows do not go through json2info.
    /// </summary>
    public JsonData monster_team
    {
        get { return getSegment("monster_team"); }

    }


    public JsonData quest_info
    {
        get { return getSegment("quest_info"); }

    }


    public JsonData scout_info
    {
        get { return getSegment("scout_info"); }

    }


    public JsonData scout_buy_place
    {
        get { return getSegment("scout_buy_place"); }

    }

    /// <summary>
    /// InitSettingInfo re-reads this property in its loop condition. After the first parse, each
    /// read is a single Hashtable lookup in _cacheObjects.
    /// </summary>
    public JsonData setting
    {
        get { return getSegment("setting"); }

    }


    public JsonData skill_info
    {
        get { return getSegment("skill_info"); }

    }


    public JsonData hero_awake
    {
        get { return getSegment("hero_awake"); }

    }

    public JsonData hero_awake_merge
    {
        get { return getSegment("hero_awake_merge"); }

    }
    public JsonData hero_cap_level
    {
        get { return getSegment("hero_cap_level"); }

    }

    public JsonData hero_awake_appraise
    {
        get { return getSegment("hero_awake_appraise"); }

    }

    public JsonData hero_awake_level
    {
        get { return getSegment("hero_awake_level"); }

    }


    public JsonData hero_upgrade
    {
        get { return getSegment("hero_upgrade"); }

    }


    public JsonData hero_num
    {
        get { return getSegment("hero_num"); }

    }


    public JsonData hero_comment
    {
        get { return getSegment("hero_comment"); }

    }


    public JsonData equip_exchange_refresh
    {
        get { return getSegment("equip_exchange_refresh"); }
    }

    public JsonData equip_index
    {
        get { return getSegment("equip_index"); }
    }

    public JsonData main
    {
        get { return getSegment("main"); }
    }
    public JsonData main_area
    {
        get { return getSegment("main_area"); }
    }

    public JsonData main_event
    {
        get { return getSegment("main_event"); }
    }

    public JsonData friendship_exchange
    {
        get { return getSegment("friendship_exchange"); }
    }

    public JsonData friendship_award
    {
        get { return getSegment("friendship_award"); }
    }

    public JsonData friendship_refresh
    {
        get { return getSegment("friendship_refresh"); }
    }

    public JsonData dungeon
    {
        get { return getSegment("dungeon"); }
    }

    public JsonData dungeon_event
    {
        get { return getSegment("dungeon_event"); }
    }


    public JsonData dungeon_play
    {
        get { return getSegment("dungeon_play"); }
    }


    public JsonData role_levelup_exp
    {
        get { return getSegment("role_levelup_exp"); }
    }
    public JsonData deposit
    {
        get { return getSegment("deposit"); }
    }

    /// <summary>
    /// MallList serializes this segment to check whether it is empty before it indexes any rows.
    /// </summary>
    public JsonData mall
    {
        get { return getSegment("mall"); }
    }

    public JsonData gift_sign_add
    {
        get { return getSegment("gift_sign_add"); }
    }

    public JsonData gift_sign_in
    {
        get { return getSegment("gift_sign_in"); }
    }
    public JsonData ladder
    {
        get { return getSegment("ladder"); }
    }

    public JsonData ladder_rank_reward
    {
        get { return getSegment("ladder_rank_reward"); }
    }


    public JsonData arena_info
    {
        get { return getSegment("arena_info"); }
    }
    public JsonData arena_num_pay
    {
        get { return getSegment("arena_num_pay"); }
    }
    public JsonData arena_box_pay
    {
        get { return getSegment("arena_box_pay"); }
    }
    public JsonData arena_rank_reward
    {
        get { return getSegment("arena_rank_reward"); }
    }


    public JsonData treasure_info
    {
        get { return getSegment("treasure_info"); }
    }
    public JsonData treasure_formation
    {
        get { return getSegment("treasure_formation"); }
    }

    public JsonData league_info
    {
        get { return getSegment("league_info"); }
    }

    public JsonData league_boss
    {
        get { return getSegment("league_boss"); }
    }
    public JsonData league_donate
    {
        get { return getSegment("league_donate"); }
    }

    public JsonData league_gift
    {
        get { return getSegment("league_gift"); }
    }

    public JsonData league_gift_pay
    {
        get { return getSegment("league_gift_pay"); }
    }

    public JsonData league_godness_info
    {
        get { return getSegment("league_godness_info"); }
    }

    public JsonData league_godness_level
    {
        get { return getSegment("league_godness_level"); }
    }

    public JsonData league_level
    {
        get { return getSegment("league_level"); }
    }

    public JsonData league_position
    {
        get { return getSegment("league_position"); }
    }

    public JsonData league_war_city
    {
        get { return getSegment("league_war_city"); }
    }

    public JsonData league_war_glory
    {
        get { return getSegment("league_war_glory"); }
    }
    public JsonData league_war_rank_reward
    {
        get { return getSegment("league_war_rank_reward"); }
    }

    public JsonData league_war_list
    {
        get { return getSegment("league_war_list"); }
    }

    public JsonData league_war_bonus_pay
    {
        get { return getSegment("league_war_bonus_pay"); }
    }

    public JsonData league_war_life
    {
        get { return getSegment("league_war_life"); }
    }

    public JsonData summon_info
    {
        get { return getSegment("summon_info"); }
    }

    public JsonData act_goblin_shop
    {
        get { return getSegment("act_goblin_shop"); }
    }

    public JsonData act_goblin_shop_refresh
    {
        get { return getSegment("act_goblin_shop_refresh"); }
    }

    public JsonData menus
    {
        get { return getSegment("menus"); }
    }

    public JsonData act_active
    {
        get { return getSegment("act_active"); }
    }
    public JsonData act_active_box
    {
        get { return getSegment("act_active_box"); }
    }
    public JsonData act_seven_day
    {
        get { return getSegment("act_seven_day"); }
    }
    public JsonData act_target_gift
    {
        get { return getSegment("act_target_gift"); }
    }
    public JsonData act_vip_reward
    {
        get { return getSegment("act_vip_reward"); }
    }
    public JsonData act_meal
    {
        get { return getSegment("act_meal"); }
    }

    public JsonData act_level_gift
    {
        get { return getSegment("act_level_gift"); }
    }
    public JsonData act_week_card_bonus
    {
        get { return getSegment("act_week_card_bonus"); }
    }
    public JsonData so_many_gold
    {
        get { return getSegment("so_many_gold"); }
    }
    public JsonData act_bubble_up
    {
        get { return getSegment("act_bubble_up"); }
    }

    /// <summary>
    /// ReleaseLogsList applies the same empty-text check as MallList before it reads rows from this
    /// segment.
    /// </summary>
    public JsonData release_logs
    {
        get { return getSegment("release_logs"); }
    }

    public JsonData hero_collect_info
    {
        get { return getSegment("hero_collect_info"); }
    }
    public JsonData hero_collect_chapter
    {
        get { return getSegment("hero_collect_chapter"); }
    }
    public JsonData hero_collect_count
    {
        get { return getSegment("hero_collect_count"); }
    }
    /// <summary>
    /// This segment is used as an object, not an array: HeroCollectInfoIndexsList enumerates it as
    /// an IDictionary of name/value pairs.
    /// </summary>
    public JsonData hero_collect_info_indexs
    {
        get { return getSegment("hero_collect_info_indexs"); }
    }

    public JsonData hero_collect_reward
    {
        get { return getSegment("hero_collect_reward"); }
    }
    public JsonData guide
    {
        get { return getSegment("guide"); }
    }
    public JsonData guide_trigger
    {
        get { return getSegment("guide_trigger"); }
    }
    /// <summary>
    /// getDescByCpi reads its rating bands through EnemyEvaluateList, which is built from this
    /// segment.
    /// </summary>
    public JsonData enemy_evaluate
    {
        get { return getSegment("enemy_evaluate"); }
    }
    public JsonData scout_refresh_pay
    {
        get { return getSegment("scout_refresh_pay"); }
    }
    public JsonData ladder_card
    {
        get { return getSegment("ladder_card"); }
    }
    public JsonData weapon_type_info
    {
        get { return getSegment("weapon_type_info"); }
    }

    public JsonData weapon_type_level
    {
        get { return getSegment("weapon_type_level"); }
    }

    public JsonData weapon_type_bonus
    {
        get { return getSegment("weapon_type_bonus"); }
    }
    public JsonData league_war_event
    {
        get { return getSegment("league_war_event"); }
    }
    public JsonData fb_chapter
    {
        get { return getSegment("fb_chapter"); }
    }
    /// <summary>
    /// FbEventList reads this segment as raw rows keyed by their "id" member, the same way
    /// MonsterTeamList does.
    /// </summary>
    public JsonData fb_event
    {
        get { return getSegment("fb_event"); }
    }
    public JsonData fb_search
    {
        get { return getSegment("fb_search"); }
    }
    /// <summary>
    /// ChatRobotList filters this segment's rows by the role's server_day when it builds its table,
    /// so rows for other days never reach the cache.
    /// </summary>
    public JsonData chat_robot
    {
        get { return getSegment("chat_robot"); }
    }
    public JsonData loading_tips
    {
        get { return getSegment("loading_tips"); }
    }
    public JsonData weapon_type_change
    {
        get { return getSegment("weapon_type_change"); }
    }
    public JsonData hero_awake_skill_level
    {
        get { return getSegment("hero_awake_skill_level"); }
    }
    public JsonData pay_info
    {
        get { return getSegment("pay_info"); }
    }
    public JsonData error_code
    {
        get { return getSegment("error_code"); }
    }

    public JsonData vip
    {
        get { return getSegment("vip"); }
    }
    public JsonData act_active_day
    {
        get { return getSegment("act_active_day"); }
    }
    public JsonData act_active_new
    {
        get { return getSegment("act_active_new"); }
    }
    public JsonData close_beta_reward
    {
        get { return getSegment("close_beta_reward"); }
    }
    public JsonData act_seven_new
    {
        get { return getSegment("act_seven_new"); }
    }
    public JsonData act_guide
    {
        get { return getSegment("act_guide"); }
    }

    public JsonData act_guide_key
    {
        get { return getSegment("act_guide_key"); }
    }

    public JsonData act_neko
    {
        get { return getSegment("act_neko"); }
    }
    public JsonData act_neko_price
    {
        get { return getSegment("act_neko_price"); }
    }
    public JsonData league_war_cd_pay
    {
        get { return getSegment("league_war_cd_pay"); }
    }
    public JsonData red_packet
    {
        get { return getSegment("red_packet"); }
    }
    public JsonData union_position
    {
        get { return getSegment("union_position"); }
    }
    public JsonData hero_strategy
    {
        get { return getSegment("hero_strategy"); }
    }
    public JsonData hero_strategy_des
    {
        get { return getSegment("hero_strategy_des"); }
    }
    public JsonData union_donate
    {
        get { return getSegment("union_donate"); }
    }
    public JsonData union_war_shop
    {
        get { return getSegment("union_war_shop"); }
    }
    public JsonData union_war_shop_refresh
    {
        get { return getSegment("union_war_shop_refresh"); }
    }
    public JsonData union_tournament_reward
    {
        get { return getSegment("union_tournament_reward"); }
    }
    public JsonData union_war_land
    {
        get { return getSegment("union_war_land"); }
    }
    public JsonData union_war_land_reward
    {
        get { return getSegment("union_war_land_reward"); }
    }
    public JsonData union_war_rank_reward
    {
        get { return getSegment("union_war_rank_reward"); }
    }
    public JsonData union_war_card
    {
        get { return getSegment("union_war_card"); }
    }
    public JsonData union_level
    {
        get { return getSegment("union_level"); }
    }
    public JsonData act_magical_girl_buy
    {
        get { return getSegment("act_magical_girl_buy"); }
    }
    public JsonData new_equip_compose
    {
        get { return getSegment("new_equip_compose"); }
    }
    public JsonData new_equip_decompose
    {
        get { return getSegment("new_equip_decompose"); }
    }
    public JsonData new_equip_exchange
    {
        get { return getSegment("new_equip_exchange"); }
    }
    public JsonData new_equip_guide
    {
        get { return getSegment("new_equip_guide"); }
    }
    public JsonData hero_level_bonus
    {
        get { return getSegment("hero_level_bonus"); }
    }
    public JsonData new_equip_bonus
    {
        get { return getSegment("new_equip_bonus"); }
    }
    public JsonData act_luck_card_bonus
    {
        get { return getSegment("act_luck_card_bonus"); }
    }
    public JsonData hero_sp_weapon_type
    {
        get { return getSegment("hero_sp_weapon_type"); }
    }
    public JsonData hero_sp_weapon_level
    {
        get { return getSegment("hero_sp_weapon_level"); }
    }
    public JsonData card_collect_list
    {
        get { return getSegment("card_collect_list"); }
    }
    public JsonData card_collect_channel
    {
        get { return getSegment("card_collect_channel"); }
    }
    public JsonData card_collect_reward
    {
        get { return getSegment("card_collect_reward"); }
    }
    /// <summary>
    /// Stores the text for a later lazy parse; nothing is parsed here, so malformed JSON only fails
    /// on the segment's first read. Hashtable.Add throws ArgumentException if text for the key is
    /// already pending, so a name can be supplied once until getSegment consumes it.
    /// </summary>
    public void setSegment(string key, string text)
    {
        _cacheRawData.Add(key, text);
    }

    /// <summary>
    /// Returns the cached JsonData for key, parsing it from pending raw text on the first request.
    /// Hashtable's indexer returns null for a missing key. So a name that was never supplied yields
    /// null and nothing is cached, and a later setSegment can still provide it.
    /// </summary>
    private JsonData getSegment(string key)
    {
        JsonData obj = (JsonData)_cacheObjects[key];

        if (obj == null)
        {
            // The stopwatch covers the raw lookup and the parse, so the time it logs is the cost
            // of this segment's first read.
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();

            // A null result here means the name was never supplied, or it has already moved to
            // _cacheObjects but was not found there, which cannot happen through these two methods
            // alone.
            string text = (string)_cacheRawData[key];

            if (text != null)
            {
                // If the parse throws, the exception leaves before the Add and Remove below. The
                // raw text then stays pending, and the next read of the segment tries the parse
                // again.
                obj = JsonMapper.ToObject(text);
                // Stored under the same key, so the first lookup in this method finds it on every
                // later read and skips the parse.
                _cacheObjects.Add(key, obj);

                // The raw string is dropped once its parsed form is cached, so each segment's text
                // is parsed at most once per successful read.
                _cacheRawData.Remove(key);
            }

            stopwatch.Stop();

            // The test is strictly greater than 100. A first read taking 250 ms logs a line with
            // the key and 250ms, then a marker line, while a read of exactly 100 ms logs nothing.
            if (stopwatch.ElapsedMilliseconds > 100)
            {
                Debuger.Log("load segment ----" + key + "---->" + stopwatch.ElapsedMilliseconds + "ms");
                Debuger.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

            }
        }
        return obj;
    }
    #endregion


    #region 配置常用表

    /// <summary>
    /// 参数设定
    /// </summary>
    private Hashtable _settingInfo;
    /// <summary>
    /// Setting rows keyed by their name field, so lookups use the setting's name string, not a
    /// number. A name that is not present returns null from the Hashtable.
    /// </summary>
    public Hashtable SettingInfo
    {
        get
        {
            if (_settingInfo == null)
                InitSettingInfo();

            return _settingInfo;
        }
    }
    /// <summary>
    /// Converts each row of the setting segment with json2info and adds it under info.name.
    /// Hashtable.Add throws on a repeated name and on a null name. Because _settingInfo is assigned
    /// before the loop, such a throw leaves a partly filled table, which later reads of SettingInfo
    /// return unchanged.
    /// </summary>
    private void InitSettingInfo()
    {
        _settingInfo = new Hashtable();
        // If no setting segment was supplied, setting is null and this Count access throws
        // NullReferenceException. The typed tables below share this precondition for their own
        // segments.
        for (int i = 0; i < setting.Count; i++)
        {
            setting_info info = json2info<setting_info>(setting[i]);
            // A row that json2info turns into null is skipped instead of being added, so the table
            // can hold fewer entries than the segment has rows.
            if (info != null)
            {
                _settingInfo.Add(info.name, info);
            }
        }
    }

    /// <summary>
    /// 技能
    /// </summary>
    private Hashtable _skillInfo;
    /// <summary>
    /// Skill rows keyed by id. Hashtable compares boxed keys with Equals, so a lookup with a value
    /// of a different type than the id field, such as a long 5 against an int key 5, finds nothing
    /// and returns null.
    /// </summary>
    public Hashtable SkillInfo
    {
        get
        {
            if (_skillInfo == null)
                InitSkillInfo();

            return _skillInfo;
        }
    }
    /// <summary>
    /// Along with the table, this installs a new static Formula on Skill_info with a failure
    /// handler that only logs. It runs once for each CacheData that reads SkillInfo, so building
    /// the table in a second CacheData replaces the shared Formula.
    /// </summary>
    private void InitSkillInfo()
    {
        _skillInfo = new Hashtable();
        // Assigned before the row loop, so Skill_info.fm is in place by the time SkillInfo hands
        // back its table.
        Skill_info.fm = new Formula();
        // Evaluation failures are passed to Debuger.Log with the message appended. The handler
        // does nothing else, so a failure does not stop the caller here.
        Skill_info.fm.OnEvaluateFailed = new Formula.EvaluateFailedDelegate((msg) =>
        {
            Debuger.Log("Evaluation Failed:" + msg);
        });

        // The loop bound re-reads skill_info on each pass. After the first pass this is a cached
        // lookup, not a reparse.
        for (int i = 0; i < skill_info.Count; i++)
        {
            Skill_info info = json2info<Skill_info>(skill_info[i]);
            if (info != null)
            {
                // Keyed by id. A second row with the same id throws ArgumentException and leaves
                // the skill table partly filled.
                _skillInfo.Add(info.id, info);
            }
        }
    }

    /// <summary>
    /// 效果
    /// </summary>
    private Hashtable _buffInfo;
    /// <summary>
    /// Buff rows keyed by id, built on first read through InitBuffInfo and kept for the rest of
    /// this object's life.
    /// </summary>
    public Hashtable BuffInfo
    {
        get
        {
            if (_buffInfo == null)
                InitBuffInfo();

            return _buffInfo;
        }
    }
    /// <summary>
    /// Same build pattern as InitSkillInfo, without any extra setup: convert, skip null, add under
    /// id.
    /// </summary>
    private void InitBuffInfo()
    {
        _buffInfo = new Hashtable();

        // If the buff_info segment was never supplied, this throws NullReferenceException on
        // Count.
        for (int i = 0; i < buff_info.Count; i++)
        {
            buff_info info = json2info<buff_info>(buff_info[i]);
            if (info != null)
            {
                _buffInfo.Add(info.id, info);
            }
        }
    }

    private Hashtable _buffTypeList;
    /// <summary>
    /// Built inline in the getter instead of in a separate Init method. The result is the same: a
    /// table keyed by id that is created once and then reused.
    /// </summary>
    public Hashtable BuffTypeList
    {
        get
        {
            if (_buffTypeList == null)
            {
                _buffTypeList = new Hashtable();
                // The row count is taken once, so the segment is looked up once per build instead
                // of once per iteration.
                int count = buff_type.Count;
                for (int i = 0; i < count; ++i)
                {
                    buff_type info = json2info<buff_type>(buff_type[i]);
                    if (info != null)
                    {
                        _buffTypeList.Add(info.id, info);
                    }
                }
            }
            return _buffTypeList;
        }
    }



    /// <summary>
    /// 地精商店购买位置
    /// </summary>
    private Hashtable _scoutBuyPlace;
    /// <summary>
    /// Rows keyed by num, the value callers pass to look up an entry; a missing num returns null.
    /// </summary>
    public Hashtable ScoutBuyPlace
    {
        get
        {
            if (_scoutBuyPlace == null)
                InitScoutBuyPlace();

            return _scoutBuyPlace;
        }
    }
    /// <summary>
    /// Converts each row and adds it under its num field. A duplicate num throws ArgumentException
    /// partway through the build.
    /// </summary>
    private void InitScoutBuyPlace()
    {
        _scoutBuyPlace = new Hashtable();

        for (int i = 0; i < scout_buy_place.Count; i++)
        {
            scout_buy_place info = json2info<scout_buy_place>(scout_buy_place[i]);
            if (info != null)
            {
                // The key is num, not an id. A lookup with a num that has no row gets null, not an
                // exception.
                _scoutBuyPlace.Add(info.num, info);
            }
        }
    }

    /// <summary>
    /// 地精商店
    /// </summary>
    private Hashtable _scoutInfo;
    /// <summary>
    /// Rows keyed by scout_level, built by InitScoutInfo, which is declared after PayInfo.
    /// </summary>
    public Hashtable ScoutInfo
    {
        get
        {
            if (_scoutInfo == null)
                InitScoutInfo();

            return _scoutInfo;
        }
    }

    private Hashtable _payInfo;
    /// <summary>
    /// Pay rows keyed by id, built inline. A row whose id repeats an earlier one throws during the
    /// build.
    /// </summary>
    public Hashtable PayInfo
    {
        get
        {
            if (_payInfo == null)
            {
                _payInfo = new Hashtable();
                // Count is read once. An absent pay_info segment throws NullReferenceException
                // here.
                int count = pay_info.Count;
                for (int i = 0; i < count; ++i)
                {
                    pay_info info = json2info<pay_info>(pay_info[i]);
                    if (info != null)
                    {
                        _payInfo.Add(info.id, info);
                    }
                }
            }
            return _payInfo;
        }
    }

    /// <summary>
    /// Fills _scoutInfo from the scout_info segment, keyed by scout_level. Two rows for the same
    /// level throw on Add and leave a partial table behind.
    /// </summary>
    private void InitScoutInfo()
    {
        _scoutInfo = new Hashtable();

        for (int i = 0; i < scout_info.Count; i++)
        {
            scout_info info = json2info<scout_info>(scout_info[i]);
            if (info != null)
            {
                // The key is the row's scout_level value, so callers look rows up by level.
                _scoutInfo.Add(info.scout_level, info);
            }
        }
    }

    /// <summary>
    /// 英雄列表
    /// </summary>
    private Hashtable _heroList;
    /// <summary>
    /// Hero rows keyed by uid. Unlike most tables here, this one is rebuilt whenever InitHeroInfo,
    /// initHeroNew or flashHeroList runs.
    /// </summary>
    public Hashtable HeroList
    {
        get
        {
            if (_heroList == null)
                InitHeroInfo();

            return _heroList;
        }
    }

    /// <summary>
    /// Replaces _heroList with a new Hashtable before filling it, so anyone holding a table from an
    /// earlier HeroList read keeps the old table and its old flags.
    /// </summary>
    public void InitHeroInfo()
    {
        _heroList = new Hashtable();

        // The Clear inside initHeroNew runs on a table that was just created, so the rebuild
        // starts from nothing.
        initHeroNew();
    }

    /// <summary>
    /// Refills the current table in place. Because it clears _heroList first, HeroList must have
    /// been read or InitHeroInfo run before it, otherwise Clear throws NullReferenceException.
    /// Callers already holding the table see the new contents.
    /// </summary>
    public void initHeroNew()
    {
        // Clearing in place means the table object stays the same while its rows are replaced.
        _heroList.Clear();
        int count = hero_info.Count;
        for (int i = 0; i < count; ++i)
        {
            hero_info info = json2info<hero_info>(hero_info[i]);
            if (info != null)
            {
                // Keyed by uid. A duplicate uid throws ArgumentException midway, and the table
                // keeps only the rows added so far.
                _heroList.Add(info.uid, info);
                // The two flags are computed from the role state at build time and stored as 1 or
                // 0, so they go stale until the list is rebuilt. This reads
                // UnitySingleton<DataManager>.Instance.role, not the Data property.
                info.is_new = UnitySingleton<DataManager>.Instance.role.checkNewHero(info) ? 1 : 0;
                info.can_exchange = UnitySingleton<DataManager>.Instance.role.checkExchangeHero(info) ? 1 : 0;
            }
        }
    }

    /// <summary>
    /// Same effect as InitHeroInfo: a fresh Hashtable with every flag recomputed from the current
    /// role state.
    /// </summary>
    public void flashHeroList()
    {
        InitHeroInfo();
    }



    /// <summary>
    /// 物品
    /// </summary>
    private Hashtable _itemList;
    /// <summary>
    /// Item rows keyed by id, built by InitItemInfo on first read; a missing id returns null.
    /// </summary>
    public Hashtable ItemList
    {
        get
        {
            if (_itemList == null)
                InitItemInfo();

            return _itemList;
        }
    }
    /// <summary>
    /// Converts each row and adds it under its id. Rows that become null are left out.
    /// </summary>
    private void InitItemInfo()
    {
        _itemList = new Hashtable();

        for (int i = 0; i < item_info.Count; i++)
        {
            item_info info = json2info<item_info>(item_info[i]);
            if (info != null)
            {
                _itemList.Add(info.id, info);
            }
        }
    }

    /// <summary>
    /// 英雄升级经验
    /// </summary>
    private Hashtable _upgradeList;
    /// <summary>
    /// Rows keyed by id. getUpgradeByQuality does not use the key; it scans the values by quality
    /// and level instead.
    /// </summary>
    public Hashtable UpgradeList
    {
        get
        {
            // The table is created before it is filled, so a duplicate id that throws during the
            // loop leaves a partial table that later reads return.
            if (_upgradeList == null)
            {
                _upgradeList = new Hashtable();

                for (int i = 0; i < hero_upgrade.Count; i++)
                {
                    hero_upgrade info = json2info<hero_upgrade>(hero_upgrade[i]);
                    if (info != null)
                    {
                        _upgradeList.Add(info.id, info);
                    }
                }
            }

            return _upgradeList;
        }
    }

    private Hashtable _scoutRefreshPayList;
    /// <summary>
    /// Rows keyed by num, built inline on first read.
    /// </summary>
    public Hashtable ScoutRefreshPayList
    {
        get
        {
            if (_scoutRefreshPayList == null)
            {
                _scoutRefreshPayList = new Hashtable();

                for (int i = 0; i < scout_refresh_pay.Count; i++)
                {
                    scout_refresh_pay info = json2info<scout_refresh_pay>(scout_refresh_pay[i]);
                    if (info != null)
                    {
                        _scoutRefreshPayList.Add(info.num, info);
                    }
                }
            }
            return _scoutRefreshPayList;
        }
    }

    private Hashtable _equipRefreshPayList;
    /// <summary>
    /// Built from equip_exchange_refresh and keyed by num. EquipExchangeRefreshList builds a second
    /// table from the same segment with the same key. The two tables hold separately converted row
    /// objects, so changing a row object from one table does not change the other.
    /// </summary>
    public Hashtable EquipRefreshPayList
    {
        get
        {
            if (_equipRefreshPayList == null)
            {
                _equipRefreshPayList = new Hashtable();

                for (int i = 0; i < equip_exchange_refresh.Count; i++)
                {
                    equip_exchange_refresh info = json2info<equip_exchange_refresh>(equip_exchange_refresh[i]);
                    if (info != null)
                    {
                        _equipRefreshPayList.Add(info.num, info);
                    }
                }
            }
            return _equipRefreshPayList;
        }
    }

    /// <summary>
    /// Scans UpgradeList for the first row whose hero_appraise equals quality and whose level
    /// equals level, or returns null. For example, quality 3 and level 10 find the row with
    /// hero_appraise 3 and level 10.
    /// </summary>
    public hero_upgrade getUpgradeByQuality(int quality, int level)
    {
        Hashtable hash = UpgradeList;
        // Hashtable enumeration order is not specified. If the data has two rows with the same
        // quality and level, which one is returned does not depend on their order in the JSON.
        foreach (DictionaryEntry item in hash)
        {
            hero_upgrade lvUpHero = (hero_upgrade)item.Value;
            // Both fields must match; a row with the right level but another appraise is passed
            // over.
            if (lvUpHero.hero_appraise == quality && lvUpHero.level == level)
            {
                return lvUpHero;
            }
        }

        // Reached when no row matches, including when the table is empty.
        return null;
    }

    private Hashtable _mergeGemList;
    /// <summary>
    /// Rows keyed by source. The key is the input of the merge, not the row's id.
    /// </summary>
    public Hashtable MergeGemList
    {
        get
        {
            if (_mergeGemList == null)
            {
                _mergeGemList = new Hashtable();

                for (int i = 0; i < merge_gem.Count; i++)
                {
                    merge_gem info = json2info<merge_gem>(merge_gem[i]);
                    if (info != null)
                    {
                        // A second row with the same source throws ArgumentException during the
                        // build.
                        _mergeGemList.Add(info.source, info);
                    }
                }
            }

            return _mergeGemList;
        }
    }

    /// <summary>
    /// 换装备刷新次数与消耗
    /// </summary>
    private Hashtable _equipExchangeRefresh;
    /// <summary>
    /// Same construction as EquipRefreshPayList, from the same segment and keyed by num, but with
    /// its own Hashtable and its own converted objects.
    /// </summary>
    public Hashtable EquipExchangeRefreshList
    {
        get
        {
            if (_equipExchangeRefresh == null)
            {
                _equipExchangeRefresh = new Hashtable();

                for (int i = 0; i < equip_exchange_refresh.Count; i++)
                {
                    equip_exchange_refresh info = json2info<equip_exchange_refresh>(equip_exchange_refresh[i]);
                    if (info != null)
                    {
                        _equipExchangeRefresh.Add(info.num, info);
                    }
                }
            }

            return _equipExchangeRefresh;
        }
    }

    private Hashtable _equipIndexList;
    /// <summary>
    /// Rows keyed by id. getEquipIndexList groups these same rows by weapon_type.
    /// </summary>
    public Hashtable EquipIndexList
    {
        get
        {
            if (_equipIndexList == null)
            {
                _equipIndexList = new Hashtable();

                for (int i = 0; i < equip_index.Count; i++)
                {
                    equip_index info = json2info<equip_index>(equip_index[i]);
                    if (info != null)
                    {
                        _equipIndexList.Add(info.id, info);
                    }
                }
            }

            return _equipIndexList;
        }
    }
    /// <summary>
    /// Per-weapon-type cache for getEquipIndexList, created on its first call. It is public, and
    /// setting it to null makes the next call rebuild its lists from EquipIndexList.
    /// </summary>
    public Hashtable indexList;
    /// <summary>
    /// Returns the equip_index rows whose weapon_type equals type, building and caching the list on
    /// the first request for that type. The same ArrayList comes back on later calls, so a caller
    /// that adds to it or removes from it changes what every later caller gets.
    /// </summary>
    public ArrayList getEquipIndexList(int type)
    {
        // Created on demand, so the cache does not exist until the first call.
        if (indexList == null)
            indexList = new Hashtable();
        // The lookup key is the boxed int type. A hit returns the cached list without scanning
        // again.
        ArrayList list = (ArrayList)indexList[type];
        if (list != null)
        {
            return list;
        }
        // An empty result is cached too, so a type with no rows costs one scan and then returns
        // the same empty list.
        list = new ArrayList();
        // The list is registered before it is filled. A throw during the scan below therefore
        // leaves a cached list that is incomplete.
        indexList.Add(type, list);
        // The order inside the list follows Hashtable enumeration, not the row order in the JSON.
        foreach (DictionaryEntry item in EquipIndexList)
        {
            equip_index info = (equip_index)item.Value;
            if (info.weapon_type == type)
                list.Add(info);
        }
        return list;
    }

    private Hashtable _mainList;
    /// <summary>
    /// Rows keyed by id, built inline on first read. The lowercase property name sits beside the
    /// main segment accessor it reads.
    /// </summary>
    public Hashtable mainList
    {
        get
        {
            if (_mainList == null)
            {
                _mainList = new Hashtable();

                for (int i = 0; i < main.Count; i++)
                {
                    main info = json2info<main>(main[i]);
                    if (info != null)
                    {
                        _mainList.Add(info.id, info);
                    }
                }
            }
            return _mainList;
        }
    }

    /// <summary>
    /// 主线事件
    /// </summary>
    private Hashtable _mainEventList;
    /// <summary>
    /// Rows keyed by id. The loop bound is taken once as length before converting.
    /// </summary>
    public Hashtable MainEventList
    {
        get
        {
            if (_mainEventList == null)
            {
                _mainEventList = new Hashtable();
                // An absent main_event segment throws NullReferenceException here, on Count.
                int length = main_event.Count;
                for (int i = 0; i < length; ++i)
                {
                    main_event info = json2info<main_event>(main_event[i]);
                    if (info != null)
                    {
                        _mainEventList.Add(info.id, info);
                    }
                }
            }
            return _mainEventList;
        }
    }

    private Hashtable _mainAreaList;
    /// <summary>
    /// Rows keyed by id, built the same way as MainEventList.
    /// </summary>
    public Hashtable MainAreaList
    {
        get
        {
            if (_mainAreaList == null)
            {
                _mainAreaList = new Hashtable();
                int length = main_area.Count;
                for (int i = 0; i < length; ++i)
                {
                    main_area info = json2info<main_area>(main_area[i]);
                    if (info != null)
                    {
                        _mainAreaList.Add(info.id, info);
                    }
                }
            }
            return _mainAreaList;
        }
    }

    private Hashtable _friendshipExchange;
    /// <summary>
    /// Rows keyed by id. Rows converting to null are skipped.
    /// </summary>
    public Hashtable FriendshipExchangeList
    {
        get
        {
            if (_friendshipExchange == null)
            {
                _friendshipExchange = new Hashtable();

                for (int i = 0; i < friendship_exchange.Count; i++)
                {
                    friendship_exchange info = json2info<friendship_exchange>(friendship_exchange[i]);
                    if (info != null)
                    {
                        _friendshipExchange.Add(info.id, info);
                    }
                }
            }
            return _friendshipExchange;
        }
    }

    private Hashtable _friendshipAward;
    /// <summary>
    /// Rows keyed by id; a lookup of an absent id returns null.
    /// </summary>
    public Hashtable FriendshipAwardList
    {
        get
        {
            if (_friendshipAward == null)
            {
                _friendshipAward = new Hashtable();

                for (int i = 0; i < friendship_award.Count; i++)
                {
                    friendship_award info = json2info<friendship_award>(friendship_award[i]);
                    if (info != null)
                    {
                        _friendshipAward.Add(info.id, info);
                    }
                }
            }
            return _friendshipAward;
        }
    }

    private Hashtable _friendshipRefresh;
    /// <summary>
    /// Rows keyed by id. A repeated id throws during the first read.
    /// </summary>
    public Hashtable FriendshipRefreshList
    {
        get
        {
            if (_friendshipRefresh == null)
            {
                _friendshipRefresh = new Hashtable();

                for (int i = 0; i < friendship_refresh.Count; i++)
                {
                    friendship_refresh info = json2info<friendship_refresh>(friendship_refresh[i]);
                    if (info != null)
                    {
                        _friendshipRefresh.Add(info.id, info);
                    }
                }
            }
            return _friendshipRefresh;
        }
    }

    /// <summary>
    /// 副本列表
    /// </summary>
    private Hashtable _dungeonList;
    /// <summary>
    /// Rows keyed by id, built once and then reused for the life of this object.
    /// </summary>
    public Hashtable DungeonList
    {
        get
        {
            if (_dungeonList == null)
            {
                _dungeonList = new Hashtable();
                int count = dungeon.Count;
                for (int i = 0; i < count; ++i)
                {
                    dungeon info = json2info<dungeon>(dungeon[i]);
                    if (info != null)
                    {
                        _dungeonList.Add(info.id, info);
                    }
                }
            }
            return _dungeonList;
        }
    }

    private Hashtable _dungeonEventList;
    /// <summary>
    /// Rows keyed by id. This table and DungeonPlayList are built from different segments.
    /// </summary>
    public Hashtable DungeonEventList
    {
        get
        {
            if (_dungeonEventList == null)
            {
                _dungeonEventList = new Hashtable();
                int count = dungeon_event.Count;
                for (int i = 0; i < count; ++i)
                {
                    dungeon_event info = json2info<dungeon_event>(dungeon_event[i]);
                    if (info != null)
                    {
                        _dungeonEventList.Add(info.id, info);
                    }
                }
            }
            return _dungeonEventList;
        }
    }

    /// <summary>
    /// 副本事件
    /// </summary>
    private Hashtable _dungeonPlayList;
    /// <summary>
    /// Rows keyed by id, with the row count taken once up front.
    /// </summary>
    public Hashtable DungeonPlayList
    {
        get
        {
            if (_dungeonPlayList == null)
            {
                _dungeonPlayList = new Hashtable();
                int count = dungeon_play.Count;
                for (int i = 0; i < count; ++i)
                {
                    dungeon_play info = json2info<dungeon_play>(dungeon_play[i]);
                    if (info != null)
                    {
                        _dungeonPlayList.Add(info.id, info);
                    }
                }
            }
            return _dungeonPlayList;
        }
    }

    /// <summary>
    /// hero_exp
    /// </summary>
    private Hashtable _heroExpList;
    /// <summary>
    /// Keyed by level, not id, so a lookup passes the level value. Two rows for one level throw.
    /// </summary>
    public Hashtable HeroExpList
    {
        get
        {
            if (_heroExpList == null)
            {
                _heroExpList = new Hashtable();
                int count = hero_exp.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_exp info = json2info<hero_exp>(hero_exp[i]);
                    if (info != null)
                    {
                        _heroExpList.Add(info.level, info);
                    }
                }
            }
            return _heroExpList;
        }
    }

    /// <summary>
    /// 角色升级经验
    /// </summary>
    private Hashtable _roleLevelupExpList;
    /// <summary>
    /// Keyed by level as well. A level with no row returns null.
    /// </summary>
    public Hashtable RoleLevelupExpList
    {
        get
        {
            if (_roleLevelupExpList == null)
            {
                _roleLevelupExpList = new Hashtable();
                int count = role_levelup_exp.Count;
                for (int i = 0; i < count; ++i)
                {
                    role_levelup_exp info = json2info<role_levelup_exp>(role_levelup_exp[i]);
                    if (info != null)
                    {
                        _roleLevelupExpList.Add(info.level, info);
                    }
                }
            }
            return _roleLevelupExpList;
        }
    }


    /// <summary>
    /// hero_awake
    /// </summary>
    private Hashtable _heroAwakeList;
    /// <summary>
    /// Rows keyed by id. The two getWakeInfo overloads scan the values instead of using this key.
    /// </summary>
    public Hashtable HeroAwakeList
    {
        get
        {
            if (_heroAwakeList == null)
            {
                _heroAwakeList = new Hashtable();
                int count = hero_awake.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_awake info = json2info<hero_awake>(hero_awake[i]);
                    if (info != null)
                    {
                        _heroAwakeList.Add(info.id, info);
                    }
                }
            }
            return _heroAwakeList;
        }
    }

    /// <summary>
    /// Returns the first row in HeroAwakeList whose appraise, star_level and weapon_type all match,
    /// or null. For example, (4, 2, 1) finds the row with appraise 4, star_level 2 and weapon_type
    /// 1.
    /// </summary>
    public hero_awake getWakeInfo(int quality, int wakeLevel, int weaponType)
    {
        Hashtable hash = this.HeroAwakeList;
        foreach (DictionaryEntry item in hash)
        {
            hero_awake info = (hero_awake)item.Value;
            if (info.appraise == quality && info.star_level == wakeLevel && weaponType == info.weapon_type)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// The levelUp argument only selects this overload; its value is never read. The match instead
    /// requires is_level_up to equal 1, together with matching appraise and weapon_type.
    /// </summary>
    public hero_awake getWakeInfo(int quality, int weaponType, bool levelUp)
    {
        Hashtable hash = this.HeroAwakeList;
        foreach (DictionaryEntry item in hash)
        {
            hero_awake info = (hero_awake)item.Value;
            // When several rows have is_level_up equal to 1 for the same quality and weapon type,
            // Hashtable enumeration order decides which one is returned.
            if (info.appraise == quality && weaponType == info.weapon_type && info.is_level_up == 1)
            {
                return info;
            }
        }

        return null;
    }

    private Hashtable _heroAwakeMergeList;
    /// <summary>
    /// Rows keyed by id, built on first read.
    /// </summary>
    public Hashtable HeroAwakeMergeList
    {
        get
        {
            if (_heroAwakeMergeList == null)
            {
                _heroAwakeMergeList = new Hashtable();
                int count = hero_awake_merge.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_awake_merge info = json2info<hero_awake_merge>(hero_awake_merge[i]);
                    if (info != null)
                    {
                        _heroAwakeMergeList.Add(info.id, info);
                    }
                }
            }
            return _heroAwakeMergeList;
        }
    }

    private Hashtable _heroAwakeAppraiseList;
    /// <summary>
    /// Keyed by appraise. A second row with the same appraise throws ArgumentException.
    /// </summary>
    public Hashtable HeroAwakeAppraiseList
    {
        get
        {
            if (_heroAwakeAppraiseList == null)
            {
                _heroAwakeAppraiseList = new Hashtable();
                int count = hero_awake_appraise.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_awake_appraise info = json2info<hero_awake_appraise>(hero_awake_appraise[i]);
                    if (info != null)
                    {
                        _heroAwakeAppraiseList.Add(info.appraise, info);
                    }
                }
            }
            return _heroAwakeAppraiseList;
        }
    }

    private Hashtable _heroAwakeLevelList;
    /// <summary>
    /// Rows keyed by id. getWakeLevelInfo scans them by appraise and weapon_type.
    /// </summary>
    public Hashtable HeroAwakeLevelList
    {
        get
        {
            if (_heroAwakeLevelList == null)
            {
                _heroAwakeLevelList = new Hashtable();
                int count = hero_awake_level.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_awake_level info = json2info<hero_awake_level>(hero_awake_level[i]);
                    if (info != null)
                    {
                        _heroAwakeLevelList.Add(info.id, info);
                    }
                }
            }
            return _heroAwakeLevelList;
        }
    }

    private Hashtable _heroAwakeSkillLevelList;
    /// <summary>
    /// Rows keyed by id, built the same way as the other awake tables.
    /// </summary>
    public Hashtable HeroAwakeSkillLevelList
    {
        get
        {
            if (_heroAwakeSkillLevelList == null)
            {
                _heroAwakeSkillLevelList = new Hashtable();
                int count = hero_awake_skill_level.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_awake_skill_level info = json2info<hero_awake_skill_level>(hero_awake_skill_level[i]);
                    if (info != null)
                    {
                        _heroAwakeSkillLevelList.Add(info.id, info);
                    }
                }
            }
            return _heroAwakeSkillLevelList;
        }
    }


    /// <summary>
    /// Returns the first HeroAwakeLevelList row whose appraise equals quality and whose weapon_type
    /// matches, or null if none does. If several rows match, the pick depends on Hashtable
    /// enumeration.
    /// </summary>
    public hero_awake_level getWakeLevelInfo(int quality, int weaponType)
    {
        Hashtable hash = this.HeroAwakeLevelList;
        foreach (DictionaryEntry item in hash)
        {
            hero_awake_level info = (hero_awake_level)item.Value;
            if (info.appraise == quality && weaponType == info.weapon_type)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// hero_cap_level
    /// </summary>
    private Hashtable _heroCapLevelList;
    /// <summary>
    /// Keyed by level. A missing level returns null.
    /// </summary>
    public Hashtable HeroCapLevelList
    {
        get
        {
            if (_heroCapLevelList == null)
            {
                _heroCapLevelList = new Hashtable();
                int count = hero_cap_level.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_cap_level info = json2info<hero_cap_level>(hero_cap_level[i]);
                    if (info != null)
                    {
                        _heroCapLevelList.Add(info.level, info);
                    }
                }
            }
            return _heroCapLevelList;
        }
    }

    /// <summary>
    /// monster_info
    /// </summary>
    private Hashtable _monsterInfoList;
    /// <summary>
    /// Rows keyed by id; rows converting to null are skipped.
    /// </summary>
    public Hashtable MonsterInfoList
    {
        get
        {
            if (_monsterInfoList == null)
            {
                _monsterInfoList = new Hashtable();
                int count = monster_info.Count;
                for (int i = 0; i < count; ++i)
                {
                    monster_info info = json2info<monster_info>(monster_info[i]);
                    if (info != null)
                    {
                        _monsterInfoList.Add(info.id, info);
                    }
                }
            }
            return _monsterInfoList;
        }
    }

    /// <summary>
    /// monster_team
    /// </summary>
    private CacheWrap<monster_team> _monsterTeamList;
    /// <summary>
    /// Built from raw rows instead of through json2info. Each row is stored in the CacheWrap as
    /// JsonData under an id taken from its "id" member. getDescByCpi reads entries back as
    /// monster_team through this wrapper's indexer.
    /// </summary>
    public CacheWrap<monster_team> MonsterTeamList
    {
        get
        {

            if (_monsterTeamList == null)
            {
                _monsterTeamList = new CacheWrap<monster_team>();
                // An absent monster_team segment throws NullReferenceException on Count.
                int count = monster_team.Count;
                for (int i = 0; i < count; ++i)
                {
                    JsonData info = monster_team[i];
                    // The id is turned into text and then converted with Convert.ToInt32. A
                    // numeric 12 and a string "12" both become key 12, while text that is not a
                    // number throws FormatException.
                    int id = Convert.ToInt32(info["id"].ToString());
                    // No null filter here: each row is handed over under its parsed id.
                    _monsterTeamList.Add(id, info);
                }
            }
            return _monsterTeamList;
        }
    }

    /// <summary>
    /// deposit
    /// </summary>
    private Hashtable _depositList;
    /// <summary>
    /// Rows keyed by id, built on first read.
    /// </summary>
    public Hashtable DepositList
    {
        get
        {
            if (_depositList == null)
            {
                _depositList = new Hashtable();
                int count = deposit.Count;
                for (int i = 0; i < count; ++i)
                {
                    deposit info = json2info<deposit>(deposit[i]);
                    if (info != null)
                    {
                        _depositList.Add(info.id, info);
                    }
                }
            }
            return _depositList;
        }
    }

    /// <summary>
    /// mall
    /// </summary>
    private Hashtable _mallList;
    /// <summary>
    /// Rows keyed by rank, not id. Lookups pass the rank value.
    /// </summary>
    public Hashtable MallList
    {
        get
        {
            if (_mallList == null)
            {
                _mallList = new Hashtable();
                // If the segment serializes to empty text, the empty table is returned. Because
                // the field is now non-null, later reads return that empty table too.
                if (mall.ToJson() == string.Empty)
                {
                    return _mallList;
                }
                int count = mall.Count;
                for (int i = 0; i < count; ++i)
                {
                    mall info = json2info<mall>(mall[i]);
                    if (info != null)
                    {
                        // Two rows sharing a rank throw ArgumentException and leave the table
                        // partly filled.
                        _mallList.Add(info.rank, info);
                    }
                }
            }
            return _mallList;
        }
    }

    /// <summary>
    /// 签到
    /// </summary>
    private Hashtable _signInList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable SignInList
    {
        get
        {
            if (_signInList == null)
            {
                _signInList = new Hashtable();
                int count = gift_sign_in.Count;
                for (int i = 0; i < count; ++i)
                {
                    gift_sign_in info = json2info<gift_sign_in>(gift_sign_in[i]);
                    if (info != null)
                    {
                        _signInList.Add(info.id, info);
                    }
                }
            }
            return _signInList;
        }
    }

    /// <summary>
    /// 签到补签
    /// </summary>
    private Hashtable _signAddList;
    /// <summary>
    /// Rows keyed by num. Lookups pass the count value; missing counts return null.
    /// </summary>
    public Hashtable SignAddList
    {
        get
        {
            if (_signAddList == null)
            {
                _signAddList = new Hashtable();
                int count = gift_sign_add.Count;
                for (int i = 0; i < count; ++i)
                {
                    gift_sign_add info = json2info<gift_sign_add>(gift_sign_add[i]);
                    if (info != null)
                    {
                        _signAddList.Add(info.num, info);
                    }
                }
            }
            return _signAddList;
        }
    }

    /// <summary>
    /// ladder
    /// </summary>
    private Hashtable _ladderList;
    /// <summary>
    /// Keyed by ladder_rank. A repeated rank throws during the build.
    /// </summary>
    public Hashtable LadderList
    {
        get
        {
            if (_ladderList == null)
            {
                _ladderList = new Hashtable();
                int count = ladder.Count;
                for (int i = 0; i < count; ++i)
                {
                    ladder info = json2info<ladder>(ladder[i]);
                    if (info != null)
                    {
                        _ladderList.Add(info.ladder_rank, info);
                    }
                }
            }
            return _ladderList;
        }
    }
    /// <summary>
    /// arena_info
    /// </summary>
    private Hashtable _arenaInfoList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ArenaInfoList
    {
        get
        {
            if (_arenaInfoList == null)
            {
                _arenaInfoList = new Hashtable();
                int count = arena_info.Count;
                for (int i = 0; i < count; ++i)
                {
                    arena_info info = json2info<arena_info>(arena_info[i]);
                    if (info != null)
                    {
                        _arenaInfoList.Add(info.id, info);
                    }
                }
            }
            return _arenaInfoList;
        }
    }

    /// <summary>
    /// arena_num_pay
    /// </summary>
    private Hashtable _arenaNumPayList;
    /// <summary>
    /// Rows keyed by num, built once per object.
    /// </summary>
    public Hashtable ArenaNumPayList
    {
        get
        {
            if (_arenaNumPayList == null)
            {
                _arenaNumPayList = new Hashtable();
                int count = arena_num_pay.Count;
                for (int i = 0; i < count; ++i)
                {
                    arena_num_pay info = json2info<arena_num_pay>(arena_num_pay[i]);
                    if (info != null)
                    {
                        _arenaNumPayList.Add(info.num, info);
                    }
                }
            }
            return _arenaNumPayList;
        }
    }
    /// <summary>
    /// arena_box_pay
    /// </summary>
    private Hashtable _arenaBoxPayList;
    /// <summary>
    /// Rows keyed by num. Separate from ArenaNumPayList, although both use num as the key.
    /// </summary>
    public Hashtable ArenaBoxPayList
    {
        get
        {
            if (_arenaBoxPayList == null)
            {
                _arenaBoxPayList = new Hashtable();
                int count = arena_box_pay.Count;
                for (int i = 0; i < count; ++i)
                {
                    arena_box_pay info = json2info<arena_box_pay>(arena_box_pay[i]);
                    if (info != null)
                    {
                        _arenaBoxPayList.Add(info.num, info);
                    }
                }
            }
            return _arenaBoxPayList;
        }
    }
    /// <summary>
    /// arena_rank_reward
    /// </summary>
    private Hashtable _arenaRankRewardList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ArenaRankRewardList
    {
        get
        {
            if (_arenaRankRewardList == null)
            {
                _arenaRankRewardList = new Hashtable();
                int count = arena_rank_reward.Count;
                for (int i = 0; i < count; ++i)
                {
                    arena_rank_reward info = json2info<arena_rank_reward>(arena_rank_reward[i]);
                    if (info != null)
                    {
                        _arenaRankRewardList.Add(info.id, info);
                    }
                }
            }
            return _arenaRankRewardList;
        }
    }
    private Hashtable _ladderRankRewardList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable LadderRankRewardList
    {
        get
        {
            if (_ladderRankRewardList == null)
            {
                _ladderRankRewardList = new Hashtable();
                int count = ladder_rank_reward.Count;
                for (int i = 0; i < count; ++i)
                {
                    ladder_rank_reward info = json2info<ladder_rank_reward>(ladder_rank_reward[i]);
                    if (info != null)
                    {
                        _ladderRankRewardList.Add(info.id, info);
                    }
                }
            }
            return _ladderRankRewardList;
        }
    }

    private Hashtable _ladderCardList;
    /// <summary>
    /// Rows keyed by id. The lowercase property name is paired with the ladder_card segment.
    /// </summary>
    public Hashtable ladderCardList
    {
        get
        {
            if (_ladderCardList == null)
            {
                _ladderCardList = new Hashtable();
                int count = ladder_card.Count;
                for (int i = 0; i < count; ++i)
                {
                    ladder_card info = json2info<ladder_card>(ladder_card[i]);
                    if (info != null)
                    {
                        _ladderCardList.Add(info.id, info);
                    }
                }
            }
            return _ladderCardList;
        }
    }


    /// <summary>
    /// quest_info
    /// </summary>
    private Hashtable _questInfoList;
    /// <summary>
    /// Rows keyed by id; an id with no row returns null.
    /// </summary>
    public Hashtable QuestInfoList
    {
        get
        {
            if (_questInfoList == null)
            {
                _questInfoList = new Hashtable();
                int count = quest_info.Count;
                for (int i = 0; i < count; ++i)
                {
                    quest_info info = json2info<quest_info>(quest_info[i]);
                    if (info != null)
                    {
                        _questInfoList.Add(info.id, info);
                    }
                }
            }
            return _questInfoList;
        }
    }

    /// <summary>
    /// treasure_info
    /// </summary>
    private Hashtable _treasureInfoList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable TreasureInfoList
    {
        get
        {
            if (_treasureInfoList == null)
            {
                _treasureInfoList = new Hashtable();
                int count = treasure_info.Count;
                for (int i = 0; i < count; ++i)
                {
                    treasure_info info = json2info<treasure_info>(treasure_info[i]);
                    if (info != null)
                    {
                        _treasureInfoList.Add(info.id, info);
                    }
                }
            }
            return _treasureInfoList;
        }
    }

    /// <summary>
    /// treasure_formation
    /// </summary>
    private Hashtable _treasureFormationList;
    /// <summary>
    /// Rows keyed by id, converted with json2info.
    /// </summary>
    public Hashtable TreasureFormationList
    {
        get
        {
            if (_treasureFormationList == null)
            {
                _treasureFormationList = new Hashtable();
                int count = treasure_formation.Count;
                for (int i = 0; i < count; ++i)
                {
                    treasure_formation info = json2info<treasure_formation>(treasure_formation[i]);
                    if (info != null)
                    {
                        _treasureFormationList.Add(info.id, info);
                    }
                }
            }
            return _treasureFormationList;
        }
    }

    /// <summary>
    /// league_info
    /// </summary>
    private Hashtable _leagueInfoList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable LeagueInfoList
    {
        get
        {
            if (_leagueInfoList == null)
            {
                _leagueInfoList = new Hashtable();
                int count = league_info.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_info info = json2info<league_info>(league_info[i]);
                    if (info != null)
                    {
                        _leagueInfoList.Add(info.id, info);
                    }
                }
            }
            return _leagueInfoList;
        }
    }

    /// <summary>
    /// 联盟副本
    /// </summary>
    private Hashtable _leagueBossList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable LeagueBossList
    {
        get
        {
            if (_leagueBossList == null)
            {
                _leagueBossList = new Hashtable();
                int count = league_boss.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_boss info = json2info<league_boss>(league_boss[i]);
                    if (info != null)
                    {
                        _leagueBossList.Add(info.id, info);
                    }
                }
            }
            return _leagueBossList;
        }
    }

    /// <summary>
    /// 寶箱
    /// </summary>
    private Hashtable _leagueGiftList;
    /// <summary>
    /// Keyed by level, not id.
    /// </summary>
    public Hashtable LeagueGiftList
    {
        get
        {
            if (_leagueGiftList == null)
            {
                _leagueGiftList = new Hashtable();
                int count = league_gift.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_gift info = json2info<league_gift>(league_gift[i]);
                    if (info != null)
                    {
                        _leagueGiftList.Add(info.level, info);
                    }
                }
            }
            return _leagueGiftList;
        }
    }

    /// <summary>
    /// 寶箱刷新
    /// </summary>
    private Hashtable _leagueGiftPayList;
    /// <summary>
    /// Keyed by num. Lookups pass the count.
    /// </summary>
    public Hashtable LeagueGiftPayList
    {
        get
        {
            if (_leagueGiftPayList == null)
            {
                _leagueGiftPayList = new Hashtable();
                int count = league_gift_pay.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_gift_pay info = json2info<league_gift_pay>(league_gift_pay[i]);
                    if (info != null)
                    {
                        _leagueGiftPayList.Add(info.num, info);
                    }
                }
            }
            return _leagueGiftPayList;
        }
    }

    /// <summary>
    /// 联盟捐献
    /// </summary>
    private Hashtable _leagueDonateList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable LeagueDonateList
    {
        get
        {
            if (_leagueDonateList == null)
            {
                _leagueDonateList = new Hashtable();
                int count = league_donate.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_donate info = json2info<league_donate>(league_donate[i]);
                    if (info != null)
                    {
                        _leagueDonateList.Add(info.id, info);
                    }
                }
            }
            return _leagueDonateList;
        }
    }

    /// <summary>
    /// 联盟女神建筑信息
    /// </summary>
    private Hashtable _leagueGodnessInfoList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable LeagueGodnessInfoList
    {
        get
        {
            if (_leagueGodnessInfoList == null)
            {
                _leagueGodnessInfoList = new Hashtable();
                int count = league_godness_info.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_godness_info info = json2info<league_godness_info>(league_godness_info[i]);
                    if (info != null)
                    {
                        _leagueGodnessInfoList.Add(info.id, info);
                    }
                }
            }
            return _leagueGodnessInfoList;
        }
    }

    /// <summary>
    /// 联盟女神等级
    /// </summary>
    private Hashtable _leagueGodnessLevelList;
    /// <summary>
    /// Keyed by level. Two rows for the same level throw.
    /// </summary>
    public Hashtable LeagueGodnessLevelList
    {
        get
        {
            if (_leagueGodnessLevelList == null)
            {
                _leagueGodnessLevelList = new Hashtable();
                int count = league_godness_level.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_godness_level info = json2info<league_godness_level>(league_godness_level[i]);
                    if (info != null)
                    {
                        _leagueGodnessLevelList.Add(info.level, info);
                    }
                }
            }
            return _leagueGodnessLevelList;
        }
    }

    /// <summary>
    /// 联盟等级
    /// </summary>
    private Hashtable _leagueLevelList;
    /// <summary>
    /// Keyed by level.
    /// </summary>
    public Hashtable LeagueLevelList
    {
        get
        {
            if (_leagueLevelList == null)
            {
                _leagueLevelList = new Hashtable();
                int count = league_level.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_level info = json2info<league_level>(league_level[i]);
                    if (info != null)
                    {
                        _leagueLevelList.Add(info.level, info);
                    }
                }
            }
            return _leagueLevelList;
        }
    }

    /// <summary>
    /// 联盟职位
    /// </summary>
    private Hashtable _leaguePositionList;
    /// <summary>
    /// Keyed by position. Lookups pass the position value.
    /// </summary>
    public Hashtable LeaguePositionList
    {
        get
        {
            if (_leaguePositionList == null)
            {
                _leaguePositionList = new Hashtable();
                int count = league_position.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_position info = json2info<league_position>(league_position[i]);
                    if (info != null)
                    {
                        _leaguePositionList.Add(info.position, info);
                    }
                }
            }
            return _leaguePositionList;
        }
    }

    /// <summary>
    /// 联盟大战据点
    /// </summary>
    private Hashtable _leagueWarCityList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable LeagueWarCityList
    {
        get
        {
            if (_leagueWarCityList == null)
            {
                _leagueWarCityList = new Hashtable();
                int count = league_war_city.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_war_city info = json2info<league_war_city>(league_war_city[i]);
                    if (info != null)
                    {
                        _leagueWarCityList.Add(info.id, info);
                    }
                }
            }
            return _leagueWarCityList;
        }
    }


    /// <summary>
    /// 联盟大战战绩
    /// </summary>
    private Hashtable _leagueWarGloryList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable LeagueWarGloryList
    {
        get
        {
            if (_leagueWarGloryList == null)
            {
                _leagueWarGloryList = new Hashtable();
                int count = league_war_glory.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_war_glory info = json2info<league_war_glory>(league_war_glory[i]);
                    if (info != null)
                    {
                        _leagueWarGloryList.Add(info.id, info);
                    }
                }
            }
            return _leagueWarGloryList;
        }
    }

    /// <summary>
    /// 联盟大战排名奖励
    /// </summary>
    private Hashtable _leagueWarRankRewardList;
    /// <summary>
    /// Keyed by row position instead of any id in the data, because of the assignment below.
    /// </summary>
    public Hashtable LeagueWarRankRewardList
    {
        get
        {
            if (_leagueWarRankRewardList == null)
            {
                _leagueWarRankRewardList = new Hashtable();
                int count = league_war_rank_reward.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_war_rank_reward info = json2info<league_war_rank_reward>(league_war_rank_reward[i]);
                    if (info != null)
                    {
                        // The row's own id is overwritten with its array index before it is used
                        // as the key. The third row gets id 2, so keys run 0, 1, 2 in row order,
                        // and a row converting to null leaves a gap because i still advances.
                        info.id = i;
                        // Since the keys are array indexes, they cannot repeat, so this Add does
                        // not throw on duplicates the way the id-keyed tables can.
                        _leagueWarRankRewardList.Add(info.id, info);
                    }
                }
            }
            return _leagueWarRankRewardList;
        }
    }

    /// <summary>
    /// 联盟大战单个列表
    /// </summary>
    private Hashtable _leagueWarListList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable LeagueWarListList
    {
        get
        {
            if (_leagueWarListList == null)
            {
                _leagueWarListList = new Hashtable();
                int count = league_war_list.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_war_list info = json2info<league_war_list>(league_war_list[i]);
                    if (info != null)
                    {
                        _leagueWarListList.Add(info.id, info);
                    }
                }
            }
            return _leagueWarListList;
        }
    }

    /// <summary>
    /// 联盟大战奖励礼包
    /// </summary>
    private Hashtable _leagueWarBonusPayList;
    /// <summary>
    /// Keyed by num.
    /// </summary>
    public Hashtable LeagueWarBonusPayList
    {
        get
        {
            if (_leagueWarBonusPayList == null)
            {
                _leagueWarBonusPayList = new Hashtable();
                int count = league_war_bonus_pay.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_war_bonus_pay info = json2info<league_war_bonus_pay>(league_war_bonus_pay[i]);
                    if (info != null)
                    {
                        _leagueWarBonusPayList.Add(info.num, info);
                    }
                }
            }
            return _leagueWarBonusPayList;
        }
    }

    /// <summary>
    /// 联盟大战占据生命
    /// </summary>
    private Hashtable _leagueWarLifeList;
    /// <summary>
    /// Keyed by num.
    /// </summary>
    public Hashtable LeagueWarLifeList
    {
        get
        {
            if (_leagueWarLifeList == null)
            {
                _leagueWarLifeList = new Hashtable();
                int count = league_war_life.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_war_life info = json2info<league_war_life>(league_war_life[i]);
                    if (info != null)
                    {
                        _leagueWarLifeList.Add(info.num, info);
                    }
                }
            }
            return _leagueWarLifeList;
        }
    }

    /// <summary>
    /// 高级招募
    /// </summary>
    private Hashtable _summonInfoList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable SummonInfoList
    {
        get
        {
            if (_summonInfoList == null)
            {
                _summonInfoList = new Hashtable();
                int count = summon_info.Count;
                for (int i = 0; i < count; ++i)
                {
                    summon_info info = json2info<summon_info>(summon_info[i]);
                    if (info != null)
                    {
                        _summonInfoList.Add(info.id, info);
                    }
                }
            }
            return _summonInfoList;
        }
    }

    /// <summary>
    /// 地精商店物品
    /// </summary>
    private Hashtable _actGoblinShopList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActGoblinShopList
    {
        get
        {
            if (_actGoblinShopList == null)
            {
                _actGoblinShopList = new Hashtable();
                int count = act_goblin_shop.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_goblin_shop info = json2info<act_goblin_shop>(act_goblin_shop[i]);
                    if (info != null)
                    {
                        _actGoblinShopList.Add(info.id, info);
                    }
                }
            }
            return _actGoblinShopList;
        }
    }

    /// <summary>
    /// 地精商店刷新
    /// </summary>
    private Hashtable _actGoblinShopRefreshList;
    /// <summary>
    /// Keyed by num.
    /// </summary>
    public Hashtable ActGoblinShopRefreshList
    {
        get
        {
            if (_actGoblinShopRefreshList == null)
            {
                _actGoblinShopRefreshList = new Hashtable();
                int count = act_goblin_shop_refresh.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_goblin_shop_refresh info = json2info<act_goblin_shop_refresh>(act_goblin_shop_refresh[i]);
                    if (info != null)
                    {
                        _actGoblinShopRefreshList.Add(info.num, info);
                    }
                }
            }
            return _actGoblinShopRefreshList;
        }
    }


    private Hashtable _menusList;
    /// <summary>
    /// Built with indexer assignment instead of Add, so its behaviour on repeated ids differs from
    /// the other tables; see below.
    /// </summary>
    public Hashtable MenusList
    {
        get
        {
            if (_menusList == null)
            {
                _menusList = new Hashtable();

                int count = menus.Count;
                for (int i = 0; i < count; ++i)
                {
                    // A row converting to null is not filtered out here, so it throws
                    // NullReferenceException at info.id on the next line.
                    menus info = json2info<menus>(menus[i]);
                    // A repeated id replaces the earlier row instead of throwing, so the last row
                    // with a given id wins.
                    _menusList[info.id] = info;
                }
            }
            return _menusList;
        }
    }

    /// <summary>
    /// 七天活动
    /// </summary>
    private Hashtable _actSevenDayList;
    /// <summary>
    /// Keyed by day. A second row for one day throws.
    /// </summary>
    public Hashtable ActSevenDayList
    {
        get
        {
            if (_actSevenDayList == null)
            {
                _actSevenDayList = new Hashtable();
                int count = act_seven_day.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_seven_day info = json2info<act_seven_day>(act_seven_day[i]);
                    if (info != null)
                    {
                        _actSevenDayList.Add(info.day, info);
                    }
                }
            }
            return _actSevenDayList;
        }
    }
    /// <summary>
    /// 七天活动--参与
    /// </summary>
    private Hashtable _actActiveList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActActiveList
    {
        get
        {
            if (_actActiveList == null)
            {
                _actActiveList = new Hashtable();
                int count = act_active.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_active info = json2info<act_active>(act_active[i]);
                    if (info != null)
                    {
                        _actActiveList.Add(info.id, info);
                    }
                }
            }
            return _actActiveList;
        }
    }
    /// <summary>
    /// 七天活动--宝箱
    /// </summary>
    private Hashtable _actActiveBoxList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActActiveBoxList
    {
        get
        {
            if (_actActiveBoxList == null)
            {
                _actActiveBoxList = new Hashtable();
                int count = act_active_box.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_active_box info = json2info<act_active_box>(act_active_box[i]);
                    if (info != null)
                    {
                        _actActiveBoxList.Add(info.id, info);
                    }
                }
            }
            return _actActiveBoxList;
        }
    }
    /// <summary>
    /// 目标礼包
    /// </summary>
    private Hashtable _actTargetGiftList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActTargetGiftList
    {
        get
        {
            if (_actTargetGiftList == null)
            {
                _actTargetGiftList = new Hashtable();
                int count = act_target_gift.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_target_gift info = json2info<act_target_gift>(act_target_gift[i]);
                    if (info != null)
                    {
                        _actTargetGiftList.Add(info.id, info);
                    }
                }
            }
            return _actTargetGiftList;
        }
    }

    /// <summary>
    /// Vip奖励
    /// </summary>
    private Hashtable _actVipRewardList;
    /// <summary>
    /// Keyed by vip_level. Lookups pass the VIP level.
    /// </summary>
    public Hashtable ActVipRewardList
    {
        get
        {
            if (_actVipRewardList == null)
            {
                _actVipRewardList = new Hashtable();
                int count = act_vip_reward.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_vip_reward info = json2info<act_vip_reward>(act_vip_reward[i]);
                    if (info != null)
                    {
                        _actVipRewardList.Add(info.vip_level, info);
                    }
                }
            }
            return _actVipRewardList;
        }
    }

    /// <summary>
    /// 饭量
    /// </summary>
    private Hashtable _actMealList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActMealList
    {
        get
        {
            if (_actMealList == null)
            {
                _actMealList = new Hashtable();
                int count = act_meal.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_meal info = json2info<act_meal>(act_meal[i]);
                    if (info != null)
                    {
                        _actMealList.Add(info.id, info);
                    }
                }
            }
            return _actMealList;
        }
    }

    /// <summary>
    /// 特惠礼包
    /// </summary>
    private Hashtable _actLevelGiftList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActLevelGiftList
    {
        get
        {
            if (_actLevelGiftList == null)
            {
                _actLevelGiftList = new Hashtable();
                int count = act_level_gift.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_level_gift info = json2info<act_level_gift>(act_level_gift[i]);
                    if (info != null)
                    {
                        _actLevelGiftList.Add(info.id, info);
                    }
                }
            }
            return _actLevelGiftList;
        }
    }

    /// <summary>
    /// 次卡和月卡奖励
    /// </summary>
    private Hashtable _actWeekCardBonus;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActWeekCardBonusList
    {
        get
        {
            if (_actWeekCardBonus == null)
            {
                _actWeekCardBonus = new Hashtable();
                int count = act_week_card_bonus.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_week_card_bonus info = json2info<act_week_card_bonus>(act_week_card_bonus[i]);
                    if (info != null)
                    {
                        _actWeekCardBonus.Add(info.id, info);
                    }
                }
            }
            return _actWeekCardBonus;
        }
    }

    /// <summary>
    /// 测试服结束奖励
    /// </summary>
    private Hashtable _closeBetaReward;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable CloseBetaRewardList
    {
        get
        {
            if (_closeBetaReward == null)
            {
                _closeBetaReward = new Hashtable();
                int count = close_beta_reward.Count;
                for (int i = 0; i < count; ++i)
                {
                    close_beta_reward info = json2info<close_beta_reward>(close_beta_reward[i]);
                    if (info != null)
                    {
                        _closeBetaReward.Add(info.id, info);
                    }
                }
            }
            return _closeBetaReward;
        }
    }
    /// <summary>
    /// 七天新活动
    /// </summary>
    private Hashtable _actSevenNew;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActSevenNewList
    {
        get
        {
            if (_actSevenNew == null)
            {
                _actSevenNew = new Hashtable();
                int count = act_seven_new.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_seven_new info = json2info<act_seven_new>(act_seven_new[i]);
                    if (info != null)
                    {
                        _actSevenNew.Add(info.id, info);
                    }
                }
            }
            return _actSevenNew;
        }
    }
    /// <summary>
    /// 英雄攻略
    /// </summary>
    private Hashtable _heroStrategy;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable HeroStrategyList
    {
        get
        {
            if (_heroStrategy == null)
            {
                _heroStrategy = new Hashtable();
                int count = hero_strategy.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_strategy info = json2info<hero_strategy>(hero_strategy[i]);
                    if (info != null)
                    {
                        _heroStrategy.Add(info.id, info);
                    }
                }
            }
            return _heroStrategy;
        }
    }
    /// <summary>
    /// 英雄攻略解锁描述
    /// </summary>
    private Hashtable _heroStrategyDes;
    /// <summary>
    /// Rows keyed by id, built separately from HeroStrategyList.
    /// </summary>
    public Hashtable HeroStrategyDesList
    {
        get
        {
            if (_heroStrategyDes == null)
            {
                _heroStrategyDes = new Hashtable();
                int count = hero_strategy_des.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_strategy_des info = json2info<hero_strategy_des>(hero_strategy_des[i]);
                    if (info != null)
                    {
                        _heroStrategyDes.Add(info.id, info);
                    }
                }
            }
            return _heroStrategyDes;
        }
    }

    /// <summary>
    /// 公会捐赠
    /// </summary>
    private Hashtable _unionDonate;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable UnionDonateList
    {
        get
        {
            if (_unionDonate == null)
            {
                _unionDonate = new Hashtable();
                int count = union_donate.Count;
                for (int i = 0; i < count; ++i)
                {
                    union_donate info = json2info<union_donate>(union_donate[i]);
                    if (info != null)
                    {
                        _unionDonate.Add(info.id, info);
                    }
                }
            }
            return _unionDonate;
        }
    }

    /// <summary>
    /// 城战商店刷新
    /// </summary>
    private Hashtable _unionWarShopRefresh;
    /// <summary>
    /// Keyed by num.
    /// </summary>
    public Hashtable UnionWarShopRefreshList
    {
        get
        {
            if (_unionWarShopRefresh == null)
            {
                _unionWarShopRefresh = new Hashtable();
                int count = union_war_shop_refresh.Count;
                for (int i = 0; i < count; ++i)
                {
                    union_war_shop_refresh info = json2info<union_war_shop_refresh>(union_war_shop_refresh[i]);
                    if (info != null)
                    {
                        _unionWarShopRefresh.Add(info.num, info);
                    }
                }
            }
            return _unionWarShopRefresh;
        }
    }

    /// <summary>
    /// 城战商店
    /// </summary>
    private Hashtable _unionWarShop;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable UnionWarShopList
    {
        get
        {
            if (_unionWarShop == null)
            {
                _unionWarShop = new Hashtable();
                int count = union_war_shop.Count;
                for (int i = 0; i < count; ++i)
                {
                    union_war_shop info = json2info<union_war_shop>(union_war_shop[i]);
                    if (info != null)
                    {
                        _unionWarShop.Add(info.id, info);
                    }
                }
            }
            return _unionWarShop;
        }
    }

    /// <summary>
    /// 排位赛奖励
    /// </summary>
    private Hashtable _unionTournamentReward;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable UnionTournamentRewardList
    {
        get
        {
            if (_unionTournamentReward == null)
            {
                _unionTournamentReward = new Hashtable();
                int count = union_tournament_reward.Count;
                for (int i = 0; i < count; ++i)
                {
                    union_tournament_reward info = json2info<union_tournament_reward>(union_tournament_reward[i]);
                    if (info != null)
                    {
                        _unionTournamentReward.Add(info.id, info);
                    }
                }
            }
            return _unionTournamentReward;
        }
    }


    /// <summary>
    /// 占领土地奖励
    /// </summary>
    private Hashtable _unionWarRewardLand;
    /// <summary>
    /// Rows keyed by id. The field name and the segment name list their words in different orders.
    /// </summary>
    public Hashtable UnionWarLandRewardList
    {
        get
        {
            if (_unionWarRewardLand == null)
            {
                _unionWarRewardLand = new Hashtable();
                int count = union_war_land_reward.Count;
                for (int i = 0; i < count; ++i)
                {
                    union_war_land_reward info = json2info<union_war_land_reward>(union_war_land_reward[i]);
                    if (info != null)
                    {
                        _unionWarRewardLand.Add(info.id, info);
                    }
                }
            }
            return _unionWarRewardLand;
        }
    }

    /// <summary>
    /// 土地
    /// </summary>
    private Hashtable _unionWarLand;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable UnionWarLandList
    {
        get
        {
            if (_unionWarLand == null)
            {
                _unionWarLand = new Hashtable();
                int count = union_war_land.Count;
                for (int i = 0; i < count; ++i)
                {
                    union_war_land info = json2info<union_war_land>(union_war_land[i]);
                    if (info != null)
                    {
                        _unionWarLand.Add(info.id, info);
                    }
                }
            }
            return _unionWarLand;
        }
    }

    /// <summary>
    /// 排名奖励
    /// </summary>
    private Hashtable _unionWarRankReward;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable UnionWarRankRewardList
    {
        get
        {
            if (_unionWarRankReward == null)
            {
                _unionWarRankReward = new Hashtable();
                int count = union_war_rank_reward.Count;
                for (int i = 0; i < count; ++i)
                {
                    union_war_rank_reward info = json2info<union_war_rank_reward>(union_war_rank_reward[i]);
                    if (info != null)
                    {
                        _unionWarRankReward.Add(info.id, info);
                    }
                }
            }
            return _unionWarRankReward;
        }
    }

    /// <summary>
    /// 城战命运卡
    /// </summary>
    private Hashtable _unionWarCard;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable UnionWarCardList
    {
        get
        {
            if (_unionWarCard == null)
            {
                _unionWarCard = new Hashtable();
                int count = union_war_card.Count;
                for (int i = 0; i < count; ++i)
                {
                    union_war_card info = json2info<union_war_card>(union_war_card[i]);
                    if (info != null)
                    {
                        _unionWarCard.Add(info.id, info);
                    }
                }
            }
            return _unionWarCard;
        }
    }
    /// <summary>
    /// 联盟等级
    /// </summary>
    private Hashtable _unionLevel;
    /// <summary>
    /// Keyed by level.
    /// </summary>
    public Hashtable UnionLevelList
    {
        get
        {
            if (_unionLevel == null)
            {
                _unionLevel = new Hashtable();
                int count = union_level.Count;
                for (int i = 0; i < count; ++i)
                {
                    union_level info = json2info<union_level>(union_level[i]);
                    if (info != null)
                    {
                        _unionLevel.Add(info.level, info);
                    }
                }
            }
            return _unionLevel;
        }
    }

    /// <summary>
    /// 活动--新手引导
    /// </summary>
    private Hashtable _actGuide;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActGuideList
    {
        get
        {
            if (_actGuide == null)
            {
                _actGuide = new Hashtable();
                int count = act_guide.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_guide info = json2info<act_guide>(act_guide[i]);
                    if (info != null)
                    {
                        _actGuide.Add(info.id, info);
                    }
                }
            }
            return _actGuide;
        }
    }

    /// <summary>
    /// 活动--新手引导
    /// </summary>
    private Hashtable _actGuideKey;
    /// <summary>
    /// Rows keyed by id, built separately from ActGuideList even though the two summaries read the
    /// same.
    /// </summary>
    public Hashtable ActGuideKeyList
    {
        get
        {
            if (_actGuideKey == null)
            {
                _actGuideKey = new Hashtable();
                int count = act_guide_key.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_guide_key info = json2info<act_guide_key>(act_guide_key[i]);
                    if (info != null)
                    {
                        _actGuideKey.Add(info.id, info);
                    }
                }
            }
            return _actGuideKey;
        }
    }

    /// <summary>
    /// 招财猫
    /// </summary>
    private Hashtable _actNeko;
    /// <summary>
    /// Keyed by level.
    /// </summary>
    public Hashtable ActNekoList
    {
        get
        {
            if (_actNeko == null)
            {
                _actNeko = new Hashtable();
                int count = act_neko.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_neko info = json2info<act_neko>(act_neko[i]);
                    if (info != null)
                    {
                        _actNeko.Add(info.level, info);
                    }
                }
            }
            return _actNeko;
        }
    }
    /// <summary>
    /// 招财猫--价格
    /// </summary>
    private Hashtable _actNekoPrice;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActNekoPriceList
    {
        get
        {
            if (_actNekoPrice == null)
            {
                _actNekoPrice = new Hashtable();
                int count = act_neko_price.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_neko_price info = json2info<act_neko_price>(act_neko_price[i]);
                    if (info != null)
                    {
                        _actNekoPrice.Add(info.id, info);
                    }
                }
            }
            return _actNekoPrice;
        }
    }

    /// <summary>
    /// 多少钱买金币
    /// </summary>
    private Hashtable _soManyGoldList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable SoManyGoldList
    {
        get
        {
            if (_soManyGoldList == null)
            {
                _soManyGoldList = new Hashtable();
                int count = so_many_gold.Count;
                for (int i = 0; i < count; ++i)
                {
                    so_many_gold info = json2info<so_many_gold>(so_many_gold[i]);
                    if (info != null)
                    {
                        _soManyGoldList.Add(info.id, info);
                    }
                }
            }
            return _soManyGoldList;
        }
    }

    /// <summary>
    /// 冲级舞会
    /// </summary>
    private Hashtable _actBubbleUpList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActBubbleUpList
    {
        get
        {
            if (_actBubbleUpList == null)
            {
                _actBubbleUpList = new Hashtable();
                int count = act_bubble_up.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_bubble_up info = json2info<act_bubble_up>(act_bubble_up[i]);
                    if (info != null)
                    {
                        _actBubbleUpList.Add(info.id, info);
                    }
                }
            }
            return _actBubbleUpList;
        }
    }

    /// <summary>
    /// 魔镜物语
    /// </summary>
    private Hashtable _actMagicalGirlBuyList;
    /// <summary>
    /// Keyed by num.
    /// </summary>
    public Hashtable ActMagicalGirlBuyList
    {
        get
        {
            if (_actMagicalGirlBuyList == null)
            {
                _actMagicalGirlBuyList = new Hashtable();
                int count = act_magical_girl_buy.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_magical_girl_buy info = json2info<act_magical_girl_buy>(act_magical_girl_buy[i]);
                    if (info != null)
                    {
                        _actMagicalGirlBuyList.Add(info.num, info);
                    }
                }
            }
            return _actMagicalGirlBuyList;
        }
    }

    /// <summary>
    /// 装备合成
    /// </summary>
    private Hashtable _newEquipComposeList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable NewEquipComposeList
    {
        get
        {
            if (_newEquipComposeList == null)
            {
                _newEquipComposeList = new Hashtable();
                int count = new_equip_compose.Count;
                for (int i = 0; i < count; ++i)
                {
                    new_equip_compose info = json2info<new_equip_compose>(new_equip_compose[i]);
                    if (info != null)
                    {
                        _newEquipComposeList.Add(info.id, info);
                    }
                }
            }
            return _newEquipComposeList;
        }
    }

    /// <summary>
    /// 装备合成加成
    /// </summary>
    private Hashtable _newEquipBonusList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable NewEquipBonusList
    {
        get
        {
            if (_newEquipBonusList == null)
            {
                _newEquipBonusList = new Hashtable();
                int count = new_equip_bonus.Count;
                for (int i = 0; i < count; ++i)
                {
                    new_equip_bonus info = json2info<new_equip_bonus>(new_equip_bonus[i]);
                    if (info != null)
                    {
                        _newEquipBonusList.Add(info.id, info);
                    }
                }
            }
            return _newEquipBonusList;
        }
    }

    /// <summary>
    /// 命运卡奖励
    /// </summary>
    private Hashtable _actLuckCardBonusList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActLuckCardBonusList
    {
        get
        {
            if (_actLuckCardBonusList == null)
            {
                _actLuckCardBonusList = new Hashtable();
                int count = act_luck_card_bonus.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_luck_card_bonus info = json2info<act_luck_card_bonus>(act_luck_card_bonus[i]);
                    if (info != null)
                    {
                        _actLuckCardBonusList.Add(info.id, info);
                    }
                }
            }
            return _actLuckCardBonusList;
        }
    }

    private Dictionary<int, hero_sp_weapon_type> _heroSpWeaponTypeList;
    /// <summary>
    /// A typed Dictionary keyed by type. Unlike the Hashtables, its indexer throws
    /// KeyNotFoundException for a missing key, so callers need TryGetValue or ContainsKey when the
    /// key may be absent.
    /// </summary>
    public Dictionary<int, hero_sp_weapon_type> HeroSpWeaponTypeList
    {
        get
        {
            if (_heroSpWeaponTypeList == null)
            {
                _heroSpWeaponTypeList = new Dictionary<int, hero_sp_weapon_type>();
                int count = hero_sp_weapon_type.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_sp_weapon_type info = json2info<hero_sp_weapon_type>(hero_sp_weapon_type[i]);
                    if (info != null)
                    {
                        // A repeated type throws ArgumentException, and the dictionary keeps the
                        // entries added before it.
                        _heroSpWeaponTypeList.Add(info.type, info);
                    }
                }
            }
            return _heroSpWeaponTypeList;
        }
    }

    private Dictionary<int, hero_sp_weapon_level> _heroSpWeaponLevelList;
    /// <summary>
    /// A Dictionary keyed by level, with a blank level 0 entry added after the rows.
    /// </summary>
    public Dictionary<int, hero_sp_weapon_level> HeroSpWeaponLevelList
    {
        get
        {
            if (_heroSpWeaponLevelList == null)
            {
                _heroSpWeaponLevelList = new Dictionary<int, hero_sp_weapon_level>();
                int count = hero_sp_weapon_level.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_sp_weapon_level info = json2info<hero_sp_weapon_level>(hero_sp_weapon_level[i]);
                    if (info != null)
                    {
                        _heroSpWeaponLevelList.Add(info.level, info);
                    }
                }
                // The default-constructed entry under level 0 makes a lookup of level 0 return an
                // empty object instead of throwing. If the data already contains level 0, this Add
                // throws ArgumentException, and the dictionary is left without it because the
                // field was assigned earlier.
                _heroSpWeaponLevelList.Add(0, new hero_sp_weapon_level());
            }
            return _heroSpWeaponLevelList;
        }
    }

    private Hashtable _cardCollectListList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable CardCollectListList
    {
        get
        {
            if (_cardCollectListList == null)
            {
                _cardCollectListList = new Hashtable();
                int count = card_collect_list.Count;
                for (int i = 0; i < count; ++i)
                {
                    card_collect_list info = json2info<card_collect_list>(card_collect_list[i]);
                    if (info != null)
                    {
                        _cardCollectListList.Add(info.id, info);
                    }
                }
            }
            return _cardCollectListList;
        }
    }

    /// <summary>
    /// 卡片收集列表渠道
    /// </summary>
    private Hashtable _cardCollectChannelList;
    /// <summary>
    /// Keyed by a composite string built from id and channel, see below.
    /// </summary>
    public Hashtable CardCollectChannelList
    {
        get
        {
            if (_cardCollectChannelList == null)
            {
                _cardCollectChannelList = new Hashtable();
                int count = card_collect_channel.Count;
                for (int i = 0; i < count; ++i)
                {
                    card_collect_channel info = json2info<card_collect_channel>(card_collect_channel[i]);
                    if (info != null)
                    {
                        // The key is plain string concatenation with no separator: id 12 with
                        // channel "ab" gives "12ab". Id 12 with channel 3 and id 1 with channel 23
                        // both give "123", so such a pair collides and throws on Add.
                        _cardCollectChannelList.Add(info.id.ToString() + info.channel, info);
                    }
                }
            }
            return _cardCollectChannelList;
        }
    }

    private Hashtable _cardCollectRewardList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable CardCollectRewardList
    {
        get
        {
            if (_cardCollectRewardList == null)
            {
                _cardCollectRewardList = new Hashtable();
                int count = card_collect_reward.Count;
                for (int i = 0; i < count; ++i)
                {
                    card_collect_reward info = json2info<card_collect_reward>(card_collect_reward[i]);
                    if (info != null)
                    {
                        _cardCollectRewardList.Add(info.id, info);
                    }
                }
            }
            return _cardCollectRewardList;
        }
    }

    /// <summary>
    /// 装备分解
    /// </summary>
    private Hashtable _newEquipDecomposeList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable NewEquipDecomposeList
    {
        get
        {
            if (_newEquipDecomposeList == null)
            {
                _newEquipDecomposeList = new Hashtable();
                int count = new_equip_decompose.Count;
                for (int i = 0; i < count; ++i)
                {
                    new_equip_decompose info = json2info<new_equip_decompose>(new_equip_decompose[i]);
                    if (info != null)
                    {
                        _newEquipDecomposeList.Add(info.id, info);
                    }
                }
            }
            return _newEquipDecomposeList;
        }
    }

    /// <summary>
    /// 装备兑换
    /// </summary>
    private Hashtable _newEquipExchangeList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable NewEquipExchangeList
    {
        get
        {
            if (_newEquipExchangeList == null)
            {
                _newEquipExchangeList = new Hashtable();
                int count = new_equip_exchange.Count;
                for (int i = 0; i < count; ++i)
                {
                    new_equip_exchange info = json2info<new_equip_exchange>(new_equip_exchange[i]);
                    if (info != null)
                    {
                        _newEquipExchangeList.Add(info.id, info);
                    }
                }
            }
            return _newEquipExchangeList;
        }
    }

    /// <summary>
    /// 装备引导
    /// </summary>
    private Hashtable _newEquipGuideList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable NewEquipGuideList
    {
        get
        {
            if (_newEquipGuideList == null)
            {
                _newEquipGuideList = new Hashtable();
                int count = new_equip_guide.Count;
                for (int i = 0; i < count; ++i)
                {
                    new_equip_guide info = json2info<new_equip_guide>(new_equip_guide[i]);
                    if (info != null)
                    {
                        _newEquipGuideList.Add(info.id, info);
                    }
                }
            }
            return _newEquipGuideList;
        }
    }

    /// <summary>
    /// 英雄等级加成
    /// </summary>
    private Hashtable _heroLevelBonusList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable HeroLevelBonusList
    {
        get
        {
            if (_heroLevelBonusList == null)
            {
                _heroLevelBonusList = new Hashtable();
                int count = hero_level_bonus.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_level_bonus info = json2info<hero_level_bonus>(hero_level_bonus[i]);
                    if (info != null)
                    {
                        _heroLevelBonusList.Add(info.id, info);
                    }
                }
            }
            return _heroLevelBonusList;
        }
    }

    private Hashtable _redPacketList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable RedPacketList
    {
        get
        {
            if (_redPacketList == null)
            {
                _redPacketList = new Hashtable();
                int count = red_packet.Count;
                for (int i = 0; i < count; ++i)
                {
                    red_packet info = json2info<red_packet>(red_packet[i]);
                    if (info != null)
                    {
                        _redPacketList.Add(info.id, info);
                    }
                }
            }
            return _redPacketList;
        }
    }

    private Hashtable _releaseLogsList;
    /// <summary>
    /// Rows keyed by id, with the same empty-segment shortcut as MallList.
    /// </summary>
    public Hashtable ReleaseLogsList
    {
        get
        {
            if (_releaseLogsList == null)
            {
                _releaseLogsList = new Hashtable();
                // An empty serialized segment leaves an empty table, and that table stays cached.
                if (release_logs.ToJson() == string.Empty)
                {
                    return _releaseLogsList;
                }
                int count = release_logs.Count;
                for (int i = 0; i < count; ++i)
                {
                    release_logs info = json2info<release_logs>(release_logs[i]);
                    if (info != null)
                    {
                        _releaseLogsList.Add(info.id, info);
                    }
                }
            }
            return _releaseLogsList;
        }
    }

    /// <summary>
    /// 英雄上下阵配置
    /// </summary>
    private Hashtable _heroNumList;
    /// <summary>
    /// Keyed by num.
    /// </summary>
    public Hashtable HeroNumList
    {
        get
        {
            if (_heroNumList == null)
            {
                _heroNumList = new Hashtable();
                int length = hero_num.Count;
                for (int i = 0; i < length; ++i)
                {
                    hero_num info = json2info<hero_num>(hero_num[i]);
                    if (info != null)
                    {
                        _heroNumList.Add(info.num, info);
                    }
                }
            }
            return _heroNumList;
        }
    }

    private Hashtable _heroCommentList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable HeroCommentList
    {
        get
        {
            if (_heroCommentList == null)
            {
                _heroCommentList = new Hashtable();
                int length = hero_comment.Count;
                for (int i = 0; i < length; ++i)
                {
                    hero_comment info = json2info<hero_comment>(hero_comment[i]);
                    if (info != null)
                    {
                        _heroCommentList.Add(info.id, info);
                    }
                }
            }
            return _heroCommentList;
        }
    }
    /// <summary>
    /// 达人养成信息
    /// </summary>
    private Hashtable _heroCollectInfoList;
    private ArrayList _heroCollectInfoList1;
    private ArrayList _heroCollectInfoList2;
    private ArrayList _heroCollectInfoList3;
    private ArrayList _heroCollectInfoList4;
    /// <summary>
    /// Builds the id table and four chapter lists in one pass; the lists are filled only as a side
    /// effect of this getter.
    /// </summary>
    public Hashtable HeroCollectInfoList
    {
        get
        {
            if (_heroCollectInfoList == null)
            {
                // The chapter lists are allocated only in this branch, so they stay null until
                // this property is first read.
                _heroCollectInfoList = new Hashtable();
                _heroCollectInfoList1 = new ArrayList();
                _heroCollectInfoList2 = new ArrayList();
                _heroCollectInfoList3 = new ArrayList();
                _heroCollectInfoList4 = new ArrayList();
                int count = hero_collect_info.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_collect_info info = json2info<hero_collect_info>(hero_collect_info[i]);
                    if (info != null)
                    {
                        _heroCollectInfoList.Add(info.id, info);
                        // Only chapters 1 to 4 get a list. A row with chapter 5 goes into the id
                        // table but into no list. Inside each list, rows keep their JSON order.
                        switch (info.chapter)
                        {
                            case 1:
                                _heroCollectInfoList1.Add(info);
                                break;
                            case 2:
                                _heroCollectInfoList2.Add(info);
                                break;
                            case 3:
                                _heroCollectInfoList3.Add(info);
                                break;
                            case 4:
                                _heroCollectInfoList4.Add(info);
                                break;
                        }
                    }
                }

            }
            return _heroCollectInfoList;
        }
    }
    /// <summary>
    /// Reads HeroCollectInfoList first, as that getter builds these lists. A chapter outside 1 to 4
    /// returns null.
    /// </summary>
    public ArrayList getCollectInfoByChapter(int chapter)
    {
        Hashtable hash = HeroCollectInfoList;
        switch (chapter)
        {
            case 1:
                return _heroCollectInfoList1;
            case 2:
                return _heroCollectInfoList2;
            case 3:
                return _heroCollectInfoList3;
            case 4:
                return _heroCollectInfoList4;
        }
        return null;

    }

    private Hashtable _heroCollectChapterList;
    /// <summary>
    /// Keyed by chapter_id.
    /// </summary>
    public Hashtable HeroCollectChapterList
    {
        get
        {
            if (_heroCollectChapterList == null)
            {
                _heroCollectChapterList = new Hashtable();
                int count = hero_collect_chapter.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_collect_chapter info = json2info<hero_collect_chapter>(hero_collect_chapter[i]);
                    if (info != null)
                    {
                        _heroCollectChapterList.Add(info.chapter_id, info);
                    }
                }
            }
            return _heroCollectChapterList;
        }
    }

    private Hashtable _heroCollectCountList;
    /// <summary>
    /// Keyed by req_num. Lookups pass the required count.
    /// </summary>
    public Hashtable HeroCollectCountList
    {
        get
        {
            if (_heroCollectCountList == null)
            {
                _heroCollectCountList = new Hashtable();
                int count = hero_collect_count.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_collect_count info = json2info<hero_collect_count>(hero_collect_count[i]);
                    if (info != null)
                    {
                        _heroCollectCountList.Add(info.req_num, info);
                    }
                }
            }
            return _heroCollectCountList;
        }
    }

    private Hashtable _heroCollectInfoIndexsList;
    /// <summary>
    /// Copies the segment's name/value pairs as strings, so both keys and values are text.
    /// </summary>
    public Hashtable HeroCollectInfoIndexsList
    {
        get
        {
            if (_heroCollectInfoIndexsList == null)
            {
                _heroCollectInfoIndexsList = new Hashtable();
                // The segment is enumerated through JsonData's IDictionary interface, so it is
                // expected to be a JSON object, not an array.
                IDictionary hash = hero_collect_info_indexs;
                foreach (DictionaryEntry item in hash)
                {
                    string key = item.Key.ToString();
                    string index = item.Value.ToString();
                    // Values are stored through ToString, so a numeric 7 becomes "7". Lookups must
                    // use string keys and should expect string values.
                    _heroCollectInfoIndexsList.Add(key, index);
                }
            }
            return _heroCollectInfoIndexsList;
        }
    }

    private Hashtable _heroCollectRewardList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable HeroCollectRewardList
    {
        get
        {
            if (_heroCollectRewardList == null)
            {
                _heroCollectRewardList = new Hashtable();
                int count = hero_collect_reward.Count;
                for (int i = 0; i < count; ++i)
                {
                    hero_collect_reward info = json2info<hero_collect_reward>(hero_collect_reward[i]);
                    if (info != null)
                    {
                        _heroCollectRewardList.Add(info.id, info);
                    }
                }
            }
            return _heroCollectRewardList;
        }
    }
    /// <summary>
    /// 武器类型变更列表
    /// </summary>
    private Hashtable _weaponTypeChangeList;
    /// <summary>
    /// Rows keyed by id. A repeated id throws.
    /// </summary>
    public Hashtable WeaponTypeChangeList
    {
        get
        {
            if (_weaponTypeChangeList == null)
            {
                _weaponTypeChangeList = new Hashtable();
                int length = weapon_type_change.Count;
                for (int i = 0; i < length; i++)
                {
                    weapon_type_change info = json2info<weapon_type_change>(weapon_type_change[i]);
                    if (info != null)
                    {
                        _weaponTypeChangeList.Add(info.id, info);
                    }
                }
            }
            return _weaponTypeChangeList;
        }
    }

    /// <summary>
    /// 为所有武器类型信息页面定义的列表一数据
    /// </summary>
    private Hashtable _weaponTypeInfoList;

    /// <summary>
    /// 为所有武器类型信息页面定义的列表一数据
    /// </summary>
    public Hashtable WeaponTypeInfoListList
    {
        // Rows keyed by id, built from weapon_type_info.
        get
        {
            if (_weaponTypeInfoList == null)
            {
                _weaponTypeInfoList = new Hashtable();
                int length = weapon_type_info.Count;
                for (int i = 0; i < length; i++)
                {
                    weapon_type_info info = json2info<weapon_type_info>(weapon_type_info[i]);
                    if (info != null)
                    {
                        _weaponTypeInfoList.Add(info.id, info);
                    }
                }
            }
            return _weaponTypeInfoList;
        }
    }

    /// <summary>
    /// 为所有武器类型信息页面定义的列表二数据
    /// </summary>
    private Hashtable _weaponTypeLevelList;

    /// <summary>
    /// 为所有武器类型信息页面定义的列表二数据
    /// </summary>
    public Hashtable WeaponTypeLevelListList
    {
        // Keyed by level.
        get
        {
            if (_weaponTypeLevelList == null)
            {
                _weaponTypeLevelList = new Hashtable();
                int length = weapon_type_level.Count;
                for (int i = 0; i < length; i++)
                {
                    weapon_type_level info = json2info<weapon_type_level>(weapon_type_level[i]);
                    if (info != null)
                    {
                        _weaponTypeLevelList.Add(info.level, info);
                    }
                }
            }
            return _weaponTypeLevelList;
        }
    }

    /// <summary>
    /// 武器属性加成配置
    /// </summary>
    private Hashtable _weaponTypeBonusList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable WeaponTypeBonusList
    {
        get
        {
            if (_weaponTypeBonusList == null)
            {
                _weaponTypeBonusList = new Hashtable();
                int length = weapon_type_bonus.Count;
                for (int i = 0; i < length; i++)
                {
                    weapon_type_bonus info = json2info<weapon_type_bonus>(weapon_type_bonus[i]);
                    if (info != null)
                    {
                        _weaponTypeBonusList.Add(info.id, info);
                    }
                }
            }
            return _weaponTypeBonusList;
        }
    }

    /// <summary>
    /// 联盟大战遭遇事件
    /// </summary>
    private Hashtable _leagueWarEventList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable LeagueWarEventList
    {
        get
        {
            if (_leagueWarEventList == null)
            {
                _leagueWarEventList = new Hashtable();
                int length = league_war_event.Count;
                for (int i = 0; i < length; i++)
                {
                    league_war_event info = json2info<league_war_event>(league_war_event[i]);
                    if (info != null)
                    {
                        _leagueWarEventList.Add(info.id, info);
                    }
                }
            }
            return _leagueWarEventList;
        }
    }

    /// <summary>
    /// 联盟大战章节
    /// </summary>
    private Hashtable _fbChapterList;

    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable FbChapterList
    {
        get
        {
            if (_fbChapterList == null)
            {
                _fbChapterList = new Hashtable();
                int length = fb_chapter.Count;
                for (int i = 0; i < length; i++)
                {
                    fb_chapter info = json2info<fb_chapter>(fb_chapter[i]);
                    if (info != null)
                    {
                        _fbChapterList.Add(info.id, info);
                    }
                }
            }
            return _fbChapterList;
        }
    }

    /// <summary>
    /// 联盟大战事件
    /// </summary>
    private CacheWrap<fb_event> _fbEventList;
    /// <summary>
    /// Built like MonsterTeamList: raw rows go into a CacheWrap under an integer id parsed from
    /// each row's "id" member.
    /// </summary>
    public CacheWrap<fb_event> FbEventList
    {
        get
        {
            if (_fbEventList == null)
            {
                _fbEventList = new CacheWrap<fb_event>();
                int count = fb_event.Count;
                for (int i = 0; i < count; ++i)
                {
                    JsonData info = fb_event[i];
                    // Text that is not a number in "id" throws FormatException from
                    // Convert.ToInt32.
                    int id = Convert.ToInt32(info["id"].ToString());
                    _fbEventList.Add(id, info);
                }
            }
            return _fbEventList;
        }
    }
    /// <summary>
    /// 联盟大战搜索
    /// </summary>
    private Hashtable _fbSearchList;

    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable FbSearchList
    {
        get
        {
            if (_fbSearchList == null)
            {
                _fbSearchList = new Hashtable();
                int length = fb_search.Count;
                for (int i = 0; i < length; i++)
                {
                    fb_search info = json2info<fb_search>(fb_search[i]);
                    if (info != null)
                    {
                        _fbSearchList.Add(info.id, info);
                    }
                }
            }
            return _fbSearchList;
        }
    }

    private Hashtable _chatRobotList;
    /// <summary>
    /// Holds only the rows whose server_day matches the role's at build time, keyed by id.
    /// </summary>
    public Hashtable ChatRobotList
    {
        get
        {
            if (_chatRobotList == null)
            {
                _chatRobotList = new Hashtable();
                int length = chat_robot.Count;
                for (int i = 0; i < length; i++)
                {
                    // A row that converts to null makes the comparison below throw
                    // NullReferenceException.
                    chat_robot info = json2info<chat_robot>(chat_robot[i]);
                    // The comparison runs once against Data.role.server_day, so Data must be
                    // assigned before the first read. Rows for other days are left out, and a
                    // later change of server_day does not refresh the cached table.
                    if (Data.role.server_day == info.server_day)
                    {
                        _chatRobotList.Add(info.id, info);
                    }
                }
            }
            return _chatRobotList;
        }
    }

    private Hashtable _guideList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable GuideList
    {
        get
        {
            if (_guideList == null)
            {
                _guideList = new Hashtable();
                int length = guide.Count;
                for (int i = 0; i < length; i++)
                {
                    guide info = json2info<guide>(guide[i]);
                    if (info != null)
                    {
                        _guideList.Add(info.id, info);
                    }
                }
            }
            return _guideList;
        }
    }

    private Hashtable _guideTriggerList;
    /// <summary>
    /// Keyed by key, so lookups use each row's key field. A repeated key throws.
    /// </summary>
    public Hashtable GuideTriggerList
    {
        get
        {
            if (_guideTriggerList == null)
            {
                _guideTriggerList = new Hashtable();
                int length = guide_trigger.Count;
                for (int i = 0; i < length; i++)
                {
                    guide_trigger info = json2info<guide_trigger>(guide_trigger[i]);
                    if (info != null)
                    {
                        _guideTriggerList.Add(info.key, info);
                    }
                }
            }
            return _guideTriggerList;
        }
    }

    private Hashtable _vipList;
    /// <summary>
    /// Keyed by level.
    /// </summary>
    public Hashtable VipList
    {
        get
        {
            if (_vipList == null)
            {
                _vipList = new Hashtable();
                int count = vip.Count;
                for (int i = 0; i < count; ++i)
                {
                    vip info = json2info<vip>(vip[i]);
                    if (info != null)
                    {
                        _vipList.Add(info.level, info);
                    }
                }
            }
            return _vipList;
        }
    }

    /// <summary>
    /// 七天新活动
    /// </summary>
    private Hashtable _actActiveDayList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActActiveDayList
    {
        get
        {
            if (_actActiveDayList == null)
            {
                _actActiveDayList = new Hashtable();
                int count = act_active_day.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_active_day info = json2info<act_active_day>(act_active_day[i]);
                    if (info != null)
                    {
                        _actActiveDayList.Add(info.id, info);
                    }
                }
            }
            return _actActiveDayList;
        }
    }

    private Hashtable _actActiveNewList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable ActActiveNewList
    {
        get
        {
            if (_actActiveNewList == null)
            {
                _actActiveNewList = new Hashtable();
                int count = act_active_new.Count;
                for (int i = 0; i < count; ++i)
                {
                    act_active_new info = json2info<act_active_new>(act_active_new[i]);
                    if (info != null)
                    {
                        _actActiveNewList.Add(info.id, info);
                    }
                }
            }
            return _actActiveNewList;
        }
    }

    /// <summary>
    /// enemy_evaluate
    /// </summary>
    private Hashtable _enemyEvaluateList;
    /// <summary>
    /// Rows keyed by id. getDescByCpi enumerates the values without using the key.
    /// </summary>
    public Hashtable EnemyEvaluateList
    {
        get
        {
            if (_enemyEvaluateList == null)
            {
                _enemyEvaluateList = new Hashtable();
                int count = enemy_evaluate.Count;
                for (int i = 0; i < count; ++i)
                {
                    enemy_evaluate info = json2info<enemy_evaluate>(enemy_evaluate[i]);
                    if (info != null)
                    {
                        _enemyEvaluateList.Add(info.id, info);
                    }
                }
            }
            return _enemyEvaluateList;
        }
    }

    /// <summary>
    /// 加载提示
    /// </summary>
    private Hashtable _loadingTipsList;
    /// <summary>
    /// Rows keyed by id.
    /// </summary>
    public Hashtable LoadingTipsList
    {
        get
        {
            if (_loadingTipsList == null)
            {
                _loadingTipsList = new Hashtable();
                int count = loading_tips.Count;
                for (int i = 0; i < count; ++i)
                {
                    loading_tips info = json2info<loading_tips>(loading_tips[i]);
                    if (info != null)
                    {
                        _loadingTipsList.Add(info.id, info);
                    }
                }
            }
            return _loadingTipsList;
        }
    }

    /// <summary>
    /// 联盟大战刷新cd所需的钻石
    /// </summary>
    private Hashtable _leagueWarCdPayList;
    /// <summary>
    /// Keyed by num.
    /// </summary>
    public Hashtable LeagueWarCdPayList
    {
        get
        {
            if (_leagueWarCdPayList == null)
            {
                _leagueWarCdPayList = new Hashtable();
                int count = league_war_cd_pay.Count;
                for (int i = 0; i < count; ++i)
                {
                    league_war_cd_pay info = json2info<league_war_cd_pay>(league_war_cd_pay[i]);
                    if (info != null)
                    {
                        _leagueWarCdPayList.Add(info.num, info);
                    }
                }
            }
            return _leagueWarCdPayList;
        }
    }

    /// <summary>
    /// 职位
    /// </summary>
    private Hashtable _unionPositionList;
    /// <summary>
    /// Keyed by position_id.
    /// </summary>
    public Hashtable UnionPositionList
    {
        get
        {
            if (_unionPositionList == null)
            {
                _unionPositionList = new Hashtable();
                int count = union_position.Count;
                for (int i = 0; i < count; ++i)
                {
                    union_position info = json2info<union_position>(union_position[i]);
                    if (info != null)
                    {
                        _unionPositionList.Add(info.position_id, info);
                    }
                }
            }
            return _unionPositionList;
        }
    }

    /// <summary>
    /// 错误码
    /// </summary>
    private Hashtable _errorCodeList;
    /// <summary>
    /// Rows keyed by id. Looking up an unknown id returns null.
    /// </summary>
    public Hashtable ErrorCodeList
    {
        get
        {
            if (_errorCodeList == null)
            {
                _errorCodeList = new Hashtable();
                int count = error_code.Count;
                for (int i = 0; i < count; ++i)
                {
                    error_code info = json2info<error_code>(error_code[i]);
                    if (info != null)
                    {
                        _errorCodeList.Add(info.id, info);
                    }
                }
            }
            return _errorCodeList;
        }
    }
    #endregion

    #region 特殊接口

    /// <summary>
    /// 获取评价
    /// </summary>
    public string getDescByCpi(int selfCpi, int teamId)
    {
        // Looks up the enemy team through the CacheWrap indexer, built from raw rows on first use.
        monster_team monster = MonsterTeamList[teamId];
        // Both values are cast to float before dividing, so the ratio is not cut to an integer:
        // monster cpi 800 and selfCpi 1000 give 80 instead of 0. If selfCpi is 0, the result is
        // Infinity or NaN, which no finite band matches.
        float rate = (float)monster.cpi / (float)selfCpi * 100.0f;
        // Values come in Hashtable order, so when bands overlap, which description wins is not
        // fixed.
        ICollection col = EnemyEvaluateList.Values;
        foreach (enemy_evaluate e in col)
        {
            // The band includes its minimum and excludes its maximum. A rate of 150 matches a band
            // from 150 to 200 but not one from 100 to 150.
            if (rate >= e.cpi_rate_min && rate < e.cpi_rate_max)
            {
                return e.desc;
            }
        }
        // Returned when no band contains the rate, including the Infinity and NaN cases.
        return string.Empty;
    }
    #endregion

    #region 系统默认接口

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitCache()
    {
        // Registers this object as the static instance. Calling it on a second CacheData makes
        // Instance return that one from then on.
        _instance = this;
    }

    private void InitCombatTypes()
    {
    }
    #endregion    

    #region 实用工具

    /// <summary>
    /// 将json转成Info对象
    /// </summary>
    public static T json2info<T>(JsonData json)
    {
        // Converts by round trip: the JsonData is written back to JSON text, and LitJson's mapper
        // parses it into T, filling T's members by name. Each row therefore costs one serialize
        // and one parse, and a null json argument throws at ToJson.
        return JsonMapper.ToObject<T>(json.ToJson());
    }

    #endregion

    #region 缓存配置数据 加载处理

    /// <summary>
    /// Static access to the object registered by InitCache. Until then it throws JsonException
    /// instead of returning null.
    /// </summary>
    public static CacheData Instance
    {
        get
        {
            if (_instance == null)
            {
                // Thrown on every read made before InitCache has run on some instance.
                throw new JsonException("Cache is't init.");
            }

            return _instance;
        }
    }
    /// <summary>
    /// Backing field for Data. Nothing in this class assigns it, so it stays null until an outside
    /// caller sets it.
    /// </summary>
    private DataManager _Data;
    /// <summary>
    /// ChatRobotList is the only member here that reads Data. initHeroNew reaches role state
    /// through UnitySingleton&lt;DataManager&gt;.Instance instead.
    /// </summary>
    public DataManager Data
    {
        get { return _Data; }
        set { _Data = value; }
    }
    #endregion

}
