/*
 * Turns server mail payloads into the display fields of mail info objects. Titles, summaries and
 * icons come from a config entry for the mail type plus payload fields p1, p2 and so on, and
 * separate methods parse system, league, private, battle, scouting, gathering, activity and
 * transport mails. The Get_ methods return strings or an atlas flag. The Add_ methods write into
 * the info object or list they are given, parsing JSON with LitJson and numbers with int, uint or
 * ulong Parse, so a missing key or a bad number throws and leaves the fields already set in place.
 * Reward arrays of {Count, Item, ItemType} go through Add_Res, while the battle, gather, type 7
 * and transport reports walk their own arrays. Add_Battle_type1 calls Judge_Attack, which compares
 * ids with the current user and the shared-mail user, to choose which side's loot is listed, and
 * Op_email_event hands lists of mail ids to subscribers of the static event.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// All methods except Judge_Win are static, so callers reach them through the class name and no
/// instance state is kept between calls.
/// </summary>
public class EmailInfoMgr
{
    /// <summary>
    /// The event is static, so subscribers stay attached across every mail until they remove
    /// themselves, and Op_email_event is the only place in this class that raises it.
    /// </summary>
    public static event Op_emailHandle op_emial_by_state;

    /// <summary>
    /// Every listener receives the same list instance that was passed to Op_email_event, so a
    /// listener that changes the list changes what later listeners see.
    /// </summary>
    public delegate void Op_emailHandle(List<string> email_idlist);
/// <summary>
/// The configured title key for this mail type wins when it is not "NA". Otherwise the title is the
/// raw "p1" field of the JSON payload, which then must parse and contain p1.
/// </summary>
public static string Get_Title_Info(uint _key, string _Json) {
        // The config lookup uses the mail key with "mail_name_key" and "mail_type", and "NA" is
        // the value that sends the code to the payload instead.
        string s = ConfigMgr.Instance.getValue(_key, "mail_name_key", "mail_type");
        if (s != "NA")
        {
            // In this branch the payload is never parsed, so for these mail types _Json may hold
            // anything, including an empty string.
            return I18N.T(s);
        }
        // An empty or non-JSON _Json fails here, before any field is read, so mail types whose
        // title entry is "NA" need a JSON object payload.
        JsonData jd = JsonMapper.ToObject(_Json);
        // The value comes back through ToString, so a numeric p1 such as 42 is returned as "42"
        // and a string p1 as its text.
        return jd["p1"].ToString();
       

    }
    /// <summary>
    /// The summary comes from mail_abstract_key, and abstract_parameter gives how many payload
    /// fields fill it. If that parameter is not a number, p stays 0.
    /// </summary>
    public static string Get_Digest_Info(uint key,string json)
    {
        // The summary key and the parameter count are both read from config before the payload is
        // looked at, so the payload is parsed only in the branches that need it.
        string s = ConfigMgr.Instance.getValue(key, "mail_abstract_key", "mail_type");
        int p;
        string os = ConfigMgr.Instance.getValue(key, "abstract_parameter", "mail_type");
        // The TryParse result is ignored. A negative number parses too and, like 0, skips
        // placeholder filling in the keyed branch, while in the else branch it names a field such
        // as "p-1".
        int.TryParse(os,out p);
        if (s != "NA")
        {
            s = I18N.T(s);
            // A parameter of p fills placeholders {0}..{p-1} from fields p1..pp; with p = 2, "{0}
            // hit {1}" takes p1 and p2. An empty payload returns the text with the placeholders
            // left unfilled.
            if (p > 0)
            {
                // Only the exact empty string returns early here, and any other json value goes on
                // to JsonMapper.ToObject.
                if(json==string.Empty)
                {
                    return s;
                }
                var jd = JsonMapper.ToObject(json);
                // The array has one slot per placeholder index 0 to p-1, and string.Format throws
                // if the text uses an index of p or higher, for example {2} when p is 2.
                var list = new object[p]; 
                for (int i = 0; i < p; i++ )
                {
                    string key1 = string.Format("p{0}", i + 1);
                    // The fields are read in order p1, p2 and so on up to pp, and every one of
                    // them must be present or the indexer throws before Format runs.
                    list[i] = jd[key1].ToString();
                }
                // Arguments the text does not use are ignored by string.Format, so a parameter
                // larger than the text needs still works as long as the extra fields exist in the
                // payload.
                s = string.Format(s, list);
            }
           
        }
        else
        {
            // With no configured summary key, the summary is the single field named by the
            // parameter. If the parameter is missing, that field is "p0".
            if(json==string.Empty)
            {
               // With no summary key and an empty payload the summary is empty, and no config text
               // is used.
               return string.Empty;
            }
            var jd = JsonMapper.ToObject(json);
            // With parameter 3 this returns the raw text of field "p3" as the payload holds it,
            // without applying I18N.T.
            s = jd[string.Format("p{0}", p)].ToString();
            
        }
       // When the keyed branch runs with p of 0, this is the I18N.T text unchanged.
       return s;
    }


    /// <summary>
    /// A configured icon name is returned as it is. Otherwise an avatar id is read from the payload
    /// and looked up as a player avatar icon.
    /// </summary>
    public static string Get_Icon_Info(uint _key,string _Json)
    {
        // This is the same "icon" lookup as in Get_Icon_Atlas, so the two methods take the same
        // branch for a given key.
        string s = ConfigMgr.Instance.getValue(_key, "icon", "mail_type");
        if (s != "NA")
        {
            return s;
        }
        // The payload is parsed before the parameter is checked, so even when avatar id 1 ends up
        // being used, _Json must still be valid JSON.
        JsonData jd = JsonMapper.ToObject(_Json);
        uint id = 1;
        int p = 0;
        string j = ConfigMgr.Instance.getValue(_key, "abstract_parameter", "mail_type");
        // This reads field p(parameter - 1), one below the field Get_Digest_Info uses for the same
        // parameter. With parameter 3 it reads "p2". If the parameter is not a number, avatar id 1
        // is used.
        if(int.TryParse(j, out p))
        {
            // The field's text must be a non-negative integer that fits a uint, because uint.Parse
            // throws on values such as "-1" or "abc".
            id = uint.Parse(jd[string.Format("p{0}",p-1)].ToString());
        }
        // For the avatar branch, the returned name is whatever Get_Player_Avatar_Info gives for
        // the id and "icon".
        return FGetTableValue.Get_Player_Avatar_Info(id, "icon");
    }

    /// <summary>
    /// Returns 0 when the mail type has a configured icon name and 1 when the icon comes from the
    /// avatar lookup, matching the two branches of Get_Icon_Info.
    /// </summary>
    public static int Get_Icon_Atlas(uint key)
    {
        // Only the mail key is needed here, because the atlas choice depends on nothing but
        // whether the icon entry equals "NA".
        string s = ConfigMgr.Instance.getValue(key, "icon", "mail_type");
        if (s != "NA")
        {
            return 0;
        }
        return 1;
    }



    //系统通知
    public static void Add_System_Info(Email_System_LNotify_info info,string content,string reward)
    {
        // Only content that looks like a JSON object is parsed. Plain text leaves jsd null, so the
        // cases below that index jsd need JSON content.
        JsonData jsd = null;
        // content is trimmed directly, so it must not be null. Leading whitespace is ignored, so "
        // {...}" is still parsed as JSON.
        if (content.Trim().StartsWith("{"))
        {
            jsd = JsonMapper.ToObject(content);
        }
       
        // A sub-type with no case below leaves _dis_content untouched, but the dropList and reward
        // handling after the switch still runs.
        switch ((SystemMailNoticeType)info.Email_Sub_Type)
        {
            case SystemMailNoticeType.SystemNotice:
                // These two notice kinds show the content string exactly as received, even when it
                // was JSON and has also been parsed into jsd.
                info._dis_content = content;
                break;
            case SystemMailNoticeType.PrivateNotice:
                info._dis_content = content;
                break;
            case SystemMailNoticeType.RefusedByAlliance:
                // This case and the grouped hero and magic cases further down show the
                // email_content already stored on info and ignore content.
                info._dis_content = info.email_content;
                break;
            case SystemMailNoticeType.FirstTip:
                // The tip field holds a text key that is passed through I18N.T, so the payload
                // decides which message is shown.
                info._dis_content = I18N.T(jsd["tip"].ToString());
                break;
            case SystemMailNoticeType.order_reward:
                    // order_rank is inserted as text into the mail_27 pattern. For example, rank 3
                    // fills {0} with "3".
                    info._dis_content = string.Format(I18N.T("mail_27"), jsd["order_rank"].ToString());  
                break;
            case SystemMailNoticeType.Tarot_Reward:
                // The tip text is used as a format pattern only when mana is present, and without
                // mana it is shown as returned by I18N.T, placeholders included.
                if(jsd.Contains("mana"))
                {
                    info._dis_content = string.Format(I18N.T(jsd["tip"].ToString ()),jsd["mana"].ToString ());
                }
                else
                {
                    info._dis_content = I18N.T(jsd["tip"].ToString ());
                }
                break;
            
            case SystemMailNoticeType.Relic_Email:
                info._dis_content = info.email_content;
                // A relic mail stores a map position built from posK, posX and posY, the end_time
                // text and the template id. Each numeric field must parse, or the case stops part
                // way through with the earlier fields set.
                info.target_kindid = uint.Parse(jsd["posK"].ToString());
                info.target_pox_x = int.Parse(jsd["posX"].ToString());
                info.target_pox_y = int.Parse(jsd["posY"].ToString());
                info.relic_deadline = jsd["end_time"].ToString();
                info.relic_itemId = uint.Parse(jsd["template_id"].ToString());
                break;
            //捐献排名
            case SystemMailNoticeType.Donate_Rank_Notify:
                // Each ranking row keeps the player name in _Name and the rank, not an amount, in
                // _Count.
                if (jsd != null && jsd.Contains("reward_list") && jsd["reward_list"].ToJson() != null && jsd["reward_list"].Count > 0)
                {
                    // Rows are appended to Donate_Rank_info and nothing here clears that list
                    // first, so running this twice on the same info would list every row twice.
                    for (int i = 0; i < jsd["reward_list"].Count; i++)
                    {

                        Email_Buff_Info _info = new Email_Buff_Info();
                        _info._Name = jsd["reward_list"][i]["player_name"].ToString();
                        // order_rank must be integer text, and a bad value throws after the rows
                        // before it have already been added.
                        _info._Count = int.Parse(jsd["reward_list"][i]["order_rank"].ToString());
                        info.Donate_Rank_info.Add(_info);
                    }
                }
                break;
            //获得遗物
            case SystemMailNoticeType.Get_Relic_Notify:
                    // mail_86 receives the relic's level first and its name second. Both come from
                    // lookups by relic_id with true as the fourth argument, and only the name is
                    // passed through I18N.T.
                    info._dis_content = string.Format(I18N.T("mail_86"), ConfigMgr.Instance.getValue(jsd["relic_id"].ToString(), "level", "relic_attribute",true), I18N.T(ConfigMgr.Instance.getValue(jsd["relic_id"].ToString(), "name", "relic_attribute",true)));
                    break;
            // These four sub-types fall through to one shared body that copies email_content.
            case SystemMailNoticeType.Get_Release_Hero_Notify: 
            case SystemMailNoticeType.Hero_Be_Rescued_Notify:
            case SystemMailNoticeType.MagicHYJLEffectNtf:
            case SystemMailNoticeType.MagicBSJLEffectNtf:
                info._dis_content = info.email_content;
                break;

        }
        
        // Drops embedded in the content and the separate reward JSON are both appended to
        // get_resource, so a mail carrying both shows the union.
        if (jsd != null && jsd.Contains("dropList") && jsd["dropList"].ToJson() != null && jsd["dropList"].Count > 0)
        {
            // dropList is read from the content JSON whatever the sub-type, so even a SystemNotice
            // whose content carries a dropList gets those rewards.
            JsonData data = jsd["dropList"];
            Add_Res(data, info.get_resource);
        }

        // An empty or null reward string is skipped. Anything else must be a JSON array or object
        // to parse.
        if (!string.IsNullOrEmpty(reward))
        {
            // The reward string is parsed on its own, apart from content, and its entries are
            // appended after any dropList entries because this step runs second.
            JsonData data = JsonMapper.ToObject(reward);
            if (data != null && data.Count > 0)
            {
                Add_Res(data, info.get_resource);
            }
        }
    }
    // 玩家之间的私信消息
    public static void Add_Private_Info(Email_Private_info info, string content)
    {

        // content must be a JSON object holding all six keys read below, and each key is read with
        // no Contains check.
        JsonData jsd = JsonMapper.ToObject(content);
        info.dis_content = jsd["dis_content"].ToString();
        // The sender's kingdom id and coordinates are stored in the target_ fields of the info, so
        // those fields hold the sender's location.
        info.target_kindid = uint.Parse(jsd["Sender_kingid"].ToString());
        info.target_pox_x = int.Parse(jsd["Sender_pox_x"].ToString());
        info.target_pox_y = int.Parse(jsd["Sender_pox_y"].ToString());
        info.Sender_name = jsd["Sender_name"].ToString();
        // Sender_id is parsed as a ulong, the same width as the user ids compared in Judge_Attack.
        info.Sender_id = ulong.Parse(jsd["Sender_id"].ToString());
    }

    // 联盟之间或联盟玩家之间的私信消息
    public static void Add_League_Private_Info(Email_Private_info info, string content)
    {

        // This reads the same six keys as Add_Private_Info plus the lower-case sender_rank key, so
        // a payload built for private mail alone throws at the rank.
        JsonData jsd = JsonMapper.ToObject(content);
        info.dis_content = jsd["dis_content"].ToString();
        info.target_kindid = uint.Parse(jsd["Sender_kingid"].ToString());
        info.target_pox_x = int.Parse(jsd["Sender_pox_x"].ToString());
        info.target_pox_y = int.Parse(jsd["Sender_pox_y"].ToString());
        info.Sender_name = jsd["Sender_name"].ToString();
        info.Sender_id = ulong.Parse(jsd["Sender_id"].ToString());
        // sender_rank must be integer text, and a missing or bad rank throws after all the other
        // sender fields are already set.
        info.email_sender_Rank = int.Parse(jsd["sender_rank"].ToString());
    }

    /// <summary>
    /// Builds the display text of a league notice from its sub-type. Most cases choose a text key
    /// and fill it with payload fields through string.Format, and the donation and group-buy cases
    /// also collect reward_item into get_resource.
    /// </summary>
    public static void Add_league_notice(Email_System_LNotify_info _info, string _content)
    {
        // Empty content becomes "{}" so that sub-types needing no fields still parse. Sub-types
        // that read keys will still fail on it.
        if (string.IsNullOrEmpty(_content))
        {
            _content = "{}";
        }
        JsonData jsk = JsonMapper.ToObject(_content);
        string _IDName = string.Empty;
        string _MemberName = string.Empty;
        // A sub-type with no case below leaves _dis_content unchanged and collects no rewards.
        switch ((SubMailType_League)_info.Email_Sub_Type)
        {
            case SubMailType_League.league_join: // 联盟加入玩家发送给自己的或联盟管理者发送给成员的通知
                // league_name is read even though only member_name goes into mail_7_1, so the
                // payload must still contain league_name or the indexer throws.
                _IDName = jsk["league_name"].ToString();

                _MemberName = jsk["member_name"].ToString();
                _info._dis_content = string.Format(I18N.T("mail_7_1"), _MemberName);
                break;
            case SubMailType_League.league_quit: // 联盟退出仅发送给当前联盟成员的通知
                _IDName = jsk["league_name"].ToString();

                _MemberName = jsk["member_name"].ToString();
                _info._dis_content = string.Format(I18N.T("mail_7_2"), _MemberName);
                break;
            case SubMailType_League.league_dissolve: // 解散联盟仅发送给在当前联盟的人
                // Dissolve shows email_content and reads no payload key, so the "{}" default above
                // is enough for it.
                _info._dis_content = _info.email_content;
                break;
            case SubMailType_League.league_declare_war: // 宣战通知发送给宣战方的全联盟成员
                // Three fields fill union_battle_46 in the order d_l_n, d_r_n, b_l_n.
                _info._dis_content = string.Format(I18N.T("union_battle_46"), jsk["d_l_n"].ToString(), jsk["d_r_n"].ToString(), jsk["b_l_n"].ToString());
                break;
            case SubMailType_League.league_declared_war: // 被宣战通知发送给被宣战方的全联盟成员
                // The text reads "(tag)name" on each side. On the target side, an empty b_r_n is
                // replaced by the target league name b_l_n.
                string temp_str_left = string.Format("({0}){1}", jsk["d_l_t"].ToString(), jsk["d_r_n"].ToString());
                string _E_A = jsk["b_r_n"].ToString();
                string temp_str_right = string.Empty;
                if (_E_A == null || _E_A == string.Empty)
                {
                    temp_str_right = string.Format("({0}){1}", jsk["b_l_t"].ToString(), jsk["b_l_n"].ToString());
                }
                else
                {
                    temp_str_right = string.Format("({0}){1}", jsk["b_l_t"].ToString(), _E_A);
                }
                // union_battle_45 gets four arguments: the left and right "(tag)name" strings,
                // then d_l_n and b_l_n. For example, d_l_t "AB" with d_r_n "Rex" gives "(AB)Rex"
                // as the left string.
                _info._dis_content = string.Format(I18N.T("union_battle_45"), temp_str_left, temp_str_right, jsk["d_l_n"].ToString(), jsk["b_l_n"].ToString());
                break;
            case SubMailType_League.league_make_peace: // 联盟发起求和发送给求和发起方和接受方的全联盟成员
                // a must be integer text. int.Parse throws on a missing or non-numeric value
                // before either text is built.
                int e = int.Parse(jsk["a"].ToString());
                // temp_str is "(r_l_t)r_r_n", built once and passed as the third argument in both
                // branches.
                string temp_str = string.Format("({0}){1}", jsk["r_l_t"].ToString(), jsk["r_r_n"].ToString());
                // a == 1 means the truce was accepted and any other value means it was refused.
                // The refusal text takes one argument fewer than the acceptance text.
                if (e == 1) // 同意停战
                {
                    _info._dis_content = string.Format(I18N.T("union_battle_49"), jsk["a_l_n"].ToString(), jsk["r_l_n"].ToString(),
                        temp_str, jsk["a_l_n"].ToString(), jsk["r_l_n"].ToString());
                }
                else // 拒绝停战
                {
                    _info._dis_content = string.Format(I18N.T("union_battle_48"), jsk["a_l_n"].ToString(), jsk["r_l_n"].ToString(),
                        temp_str, jsk["a_l_n"].ToString());
                }
                break;
            case SubMailType_League.league_War_Win: // 获得胜利发送给胜利方的全联盟成员
                // The winner is shown as "(w_t)w_r" and is followed by l_n and w_n in
                // union_battle_47.
                string temp_st = string.Format("({0}){1}", jsk["w_t"].ToString(), jsk["w_r"].ToString());
                _info._dis_content = string.Format(I18N.T("union_battle_47"), temp_st, jsk["l_n"].ToString(), jsk["w_n"].ToString());
                break;
            case SubMailType_League.league_Quited_Other:
                _IDName = jsk["league_name"].ToString();
                _MemberName = jsk["member_name"].ToString();
                // member_name and member_name2 are passed as JsonData values rather than their
                // ToString results, and member_name2 is read only in this case.
                _info._dis_content = string.Format(I18N.T("union_183"), jsk["member_name"], jsk["member_name2"]);
                break;
            case SubMailType_League.league_Quited_Me:
                _IDName = jsk["league_name"].ToString();
                _MemberName = jsk["member_name"].ToString();
                _info._dis_content = string.Format(I18N.T("union_181"), jsk["member_name"]);


                break;
            case SubMailType_League.league_Donate_fail:
                // The tip field is a text key, so the payload decides which failure message
                // appears.
                _info._dis_content = I18N.T(jsk["tip"].ToString());
                break;


            //联盟捐献邮件
            case SubMailType_League.league_Donate_food:
            case SubMailType_League.league_Donate_wood:
            case SubMailType_League.league_Donate_stone:
            case SubMailType_League.league_Donate_iron:
            case SubMailType_League.league_Donate_sliver:
            case SubMailType_League.league_Donate_gold:
            case SubMailType_League.league_Donate_spice:
            case SubMailType_League.league_Donate_script:
            case SubMailType_League.league_Donate_reel:
                // All nine resource donation sub-types share this body, and the resource named in
                // the text comes from donate_type rather than from the sub-type.
                string _name = string.Empty;
                string _Ss = "mail_35";
                // donate_type must be integer text that fits a uint, and its key_name from
                // Get_item_bag_Str is passed through I18N.T to name the resource.
                _name = I18N.T(FGetTableValue.Get_item_bag_Str(uint.Parse(jsk["donate_type"].ToString()), "key_name"));
                // The contribution is wrapped in a colour tag and formatted with N0 group
                // separators, so 12345 becomes "[003d11]12,345[-]" under an en-US culture.
                string _contribution = string.Format("[{0}]{1:N0}[-]", "003d11", ulong.Parse(jsk["contribution"].ToString()));
                // mail_35 receives the donated amount as a ulong, the resource name and the
                // wrapped contribution, in that order. The amount is formatted as the text's
                // placeholder specifies, so it gets no grouping unless mail_35 asks for it.
                _info._dis_content = string.Format(I18N.T(_Ss), ulong.Parse(jsk["donate_num"].ToString()), _name, _contribution);
                //贡献赠送
                if (jsk != null && jsk.Contains("reward_item") && jsk["reward_item"].ToJson() != null && jsk["reward_item"].Count > 0)
                {

                    // reward_item must be an array of {Count, Item, ItemType} entries, the shape
                    // Add_Res expects.
                    JsonData data =jsk["reward_item"];

                    Add_Res(data, _info.get_resource);
                    // get_reward is set to 2 only when reward items were present and added.
                    _info.get_reward = 2;
                }
                break;


            //联盟捐献兵
            case SubMailType_League.league_Donate_army:
                // mail_37 is filled with the same argument order as mail_35 above: amount, name,
                // then contribution.
                string _name1 = I18N.T("mail_39");
                string _Ss1 = "mail_37";
                // This lookup overwrites the mail_39 text set just above, so only the item name
                // read from donate_type is shown.
                _name1 = I18N.T(FGetTableValue.Get_item_bag_Str(uint.Parse(jsk["donate_type"].ToString()), "key_name"));
                // Same wrapping and N0 grouping as in the resource case. For example, 5000 becomes
                // "[003d11]5,000[-]" under an en-US culture.
                string _contribution1 = string.Format("[{0}]{1:N0}[-]", "003d11", ulong.Parse(jsk["contribution"].ToString()));
                _info._dis_content = string.Format(I18N.T(_Ss1), ulong.Parse(jsk["donate_num"].ToString()), _name1, _contribution1);

                //贡献赠送
                if (jsk != null && jsk.Contains("reward_item") && jsk["reward_item"].ToJson() != null && jsk["reward_item"].Count > 0)
                {

                    JsonData data =jsk["reward_item"];

                    Add_Res(data, _info.get_resource);
                    _info.get_reward = 2;
                }



                break;

            //联盟捐献规则
            case SubMailType_League.league_donate_kingdom:
                // This case uses a fixed text with no payload field, and only reward_item, when
                // present, is read from jsk.
                _info._dis_content = I18N.T("mail_59_1");
                //贡献赠送
                if (jsk != null && jsk.Contains("reward_item") && jsk["reward_item"].ToJson() != null && jsk["reward_item"].Count > 0)
                {

                    JsonData data =jsk["reward_item"];

                    Add_Res(data, _info.get_resource);
                    _info.get_reward = 2;
                }
                break;


            //联盟团购联盟发起成功
            case SubMailType_League.league_groupshop_success:
                // Each of p1..p3 stays empty when missing. p2 is an item id that is turned into
                // its translated item name before colouring.
                string p1 = string.Empty, p2 = string.Empty, p3 = string.Empty;
                if (jsk.Contains("p1"))
                {
                    // jsk["p1"] is joined as a JsonData value, so string concatenation uses its
                    // ToString and a numeric p1 appears as its digits.
                    p1 = "[003d11]" + jsk["p1"] + "[-]";
                }
                if (jsk.Contains("p2"))
                {
                    p2 = jsk["p2"].ToString();
                }
                // This test is separate from the Contains check, so a p2 that is present but empty
                // stays empty and is not looked up.
                if (!string.IsNullOrEmpty(p2))
                {
                    p2 = "[003d11]" + I18N.T(ConfigMgr.Instance.getValue(p2, "key_name", "item_bag", true)) + "[-]";
                }
                if (jsk.Contains("p3"))
                {
                    p3 = "[003d11]" + jsk["p3"] + "[-]";
                }
                // The whole line is wrapped in the outer colour tag, while the p values keep their
                // own inner colour.
                _info._dis_content = "[381600]" + string.Format(I18N.T("mail_45_2"), p1, p2, p3) + "[-]";
                // Rewards are optional here: a missing or empty reward_item adds nothing and
                // leaves get_reward as it was.
                if (jsk.Contains("reward_item") && jsk["reward_item"].ToJson() != null && jsk["reward_item"].Count > 0)
                {

                    JsonData data =jsk["reward_item"];

                    Add_Res(data, _info.get_resource);
                    _info.get_reward = 2;
                }
                break;


            //联盟团购发起失败
            case SubMailType_League.league_groupshop_fail:
                // The failure text uses only p1. When p1 is missing, p4 stays empty and mail_45_3
                // is filled with an empty string.
                string p4 = string.Empty;
                if (jsk.Contains("p1"))
                {
                    p4 = "[003d11]" + jsk["p1"] + "[-]";
                }

                _info._dis_content = "[381600]" + string.Format(I18N.T("mail_45_3"), p4) + "[-]";
                if (jsk.Contains("reward_item") && jsk["reward_item"].ToJson() != null && jsk["reward_item"].Count > 0)
                {

                    JsonData data =jsk["reward_item"];

                    Add_Res(data, _info.get_resource);
                    _info.get_reward = 2;
                }
                break;
        }
    }

    // 多领地战报  
    public static void Add_Battle_type1(Email_Battle_Info info, JsonData jsd)
    {
        // jsd must hold info, attack and defnece objects, and every numeric field must parse, or
        // the method stops part way through with info partly filled.
        info.target_kindid = uint.Parse(jsd["info"]["target_kingid"].ToString());
        info.target_pox_x = int.Parse(jsd["info"]["target_pox_x"].ToString());
        info.target_pox_y = int.Parse(jsd["info"]["target_pox_y"].ToString());
        // battletype is read here but only used at the end, where it chooses how the defender, and
        // for type 7 the attacker, is named.
        info.battletype = int.Parse(jsd["info"]["battletype"].ToString());
        // winner_id is stored as read, and this method never compares it with either side.
        info.winner_id = int.Parse(jsd["info"]["winner_id"].ToString());


        //进攻方参战玩家
        info.attack_user_id = ulong.Parse(jsd["attack"]["user_id"].ToString());
        // castle_name goes into attack_user_name and user_name into attack_player_name, and the
        // defense side uses the same mapping for battletype 1.
        info.attack_user_name = jsd["attack"]["castle_name"].ToString();
        info.attack_player_name = jsd["attack"]["user_name"].ToString();
        info.attack_icon_id = uint.Parse(jsd["attack"]["icon_id"].ToString());
        info.attack_from_x = int.Parse(jsd["attack"]["from_x"].ToString());
        info.attack_from_y = int.Parse(jsd["attack"]["from_y"].ToString());
        info.Total_Army_attack = int.Parse(jsd["attack"]["troopsTotal"].ToString());
        info.wounded_attack = int.Parse(jsd["attack"]["armyWounded"].ToString());
        info.TribeLost_attack = int.Parse(jsd["attack"]["tribeLost"].ToString());
        info.dead_attack = int.Parse(jsd["attack"]["armyDead"].ToString());
        info.left_attack = int.Parse(jsd["attack"]["armyAlive"].ToString());
        info.A_Trap_lose = int.Parse(jsd["attack"]["trapDel"].ToString());
        info.hero_exp_Attack = int.Parse(jsd["attack"]["hero_exp"].ToString());
        info.culture_Attack = int.Parse(jsd["attack"]["culture"].ToString());
        info.power_attack = int.Parse(jsd["attack"]["power"].ToString());
        // People lost is stored as a positive count whatever sign the payload gives.
        info.A_people_lose = Mathf.Abs(int.Parse(jsd["attack"]["Lpeople"].ToString()));
        info.A_Hero_Name = jsd["attack"]["hero_name"].ToString();
        // isMass is kept only in this local and passed to Judge_Attack, where a value of 1 lets a
        // self-led attack count as 2 instead of 1.
        int attack_mass_type = int.Parse(jsd["attack"]["isMass"].ToString());


        //参战资源掉落
        JsonData data = new JsonData();
        // Because data1 starts as null, the relic loop further down is skipped when neither this
        // block nor the defender branch picks a relic list.
        JsonData data1 = null;
        // Loot starts as an empty JsonData and is filled only when the viewer or the shared-mail
        // user is the attacking player. If neither line below runs, data stays empty and data1
        // stays null.
        if (info.attack_user_id == DataMgr.Instance.UserData.UserID || NetMgr.Instance.UINetEmailMsgNew.shareEmailUserID == info.attack_user_id)
        {
            // get_relic is taken only here and in the defender branch below. A viewer who is in
            // the member list but is not the attacker gets a loot list from the member loop but no
            // relics, because Judge_Attack returns 2 and the defender branch is skipped.
            data = jsd["attack"]["get_material"];
            data1 = jsd["attack"]["get_relic"];
        }

        JsonData attack_before = jsd["attack"]["before_attack"];
        // In before_attack rows, a, b and c fill userid, AID and ACount. The after_attack rows add
        // d and e for hurtCont and DeadCont.
        for (int i = 0; i < attack_before.Count; i++)
        {
            Army_Info _info = new Army_Info();
            _info.userid = ulong.Parse(attack_before[i]["a"].ToString());
            _info.AID = uint.Parse(attack_before[i]["b"].ToString());
            _info.ACount = int.Parse(attack_before[i]["c"].ToString());
            info.before_attack.Add(_info);
        }

        JsonData attack_after = jsd["attack"]["after_attack"];
        for (int i = 0; i < attack_after.Count; i++)
        {
            Army_Info _info = new Army_Info();
            _info.userid = ulong.Parse(attack_after[i]["a"].ToString());
            _info.AID = uint.Parse(attack_after[i]["b"].ToString());
            _info.ACount = int.Parse(attack_after[i]["c"].ToString());
            _info.hurtCont = int.Parse(attack_after[i]["d"].ToString());
            _info.DeadCont = int.Parse(attack_after[i]["e"].ToString());
            info.after_attack.Add(_info);
        }

        JsonData attack_hero_buff = jsd["attack"]["herobufflist"];
        for (int i = 0; i < attack_hero_buff.Count; i++)
        {
            Email_Buff_Info _info = new Email_Buff_Info();
            // Each buff stores the lookup result for id b rather than b itself, with v parsed as
            // an integer count.
            _info._Name = ConfigMgr.Instance.getValue(attack_hero_buff[i]["b"].ToString(), "attribute", "scout_attribute", true);
            _info._Count = int.Parse(attack_hero_buff[i]["v"].ToString());
            info.A_hero_buff_list.Add(_info);
        }

        JsonData attack_fight_buff = jsd["attack"]["fightbufflist"];
        for (int i = 0; i < attack_fight_buff.Count; i++)
        {
            Email_Buff_Info _info = new Email_Buff_Info();
            _info._Name = ConfigMgr.Instance.getValue(attack_fight_buff[i]["b"].ToString(), "attribute", "scout_attribute", true);
            _info._Count = int.Parse(attack_fight_buff[i]["v"].ToString());
            info.A_fight_buff_list.Add(_info);
        }

        JsonData member_list = jsd["attack"]["member_list"];
        for (int i = 0; i < member_list.Count; i++)
        {
            Email_Member_Info _info = new Email_Member_Info();
            // Member ids are parsed as ulong so that they compare directly with UserData.UserID
            // and shareEmailUserID in the check below and in Judge_Attack.
            _info._id = ulong.Parse(member_list[i]["id"].ToString());
            _info._Name = member_list[i]["name"].ToString();
            info.A_member_list.Add(_info);

            // When the viewer or the shared-mail user appears in the attack member list, that
            // member's own get_material replaces the attacker's. The last matching member wins,
            // and get_relic is left as it was.
            if (_info._id == DataMgr.Instance.UserData.UserID || NetMgr.Instance.UINetEmailMsgNew.shareEmailUserID == _info._id)
            {
                data = member_list[i]["get_material"];
            }
        }

        JsonData magicList = jsd["attack"]["magiclist"];
        for (int i = 0; i < magicList.Count; i++)
        {
            // Magic entries are bare values rather than objects, so the text of each element is
            // parsed as a uint.
            info.A_Magic_list.Add(uint.Parse(magicList[i].ToString()));
        }



        //防御方参战玩家
        info.defense_user_id = ulong.Parse(jsd["defnece"]["user_id"].ToString());
        // The defense side reads the same counters as the attack side, but the defender's name,
        // icon and people loss come only from the battletype switch at the end.
        info.defense_from_x = int.Parse(jsd["defnece"]["from_x"].ToString());
        info.defense_from_y = int.Parse(jsd["defnece"]["from_y"].ToString());
        info.Total_Army_defense = int.Parse(jsd["defnece"]["troopsTotal"].ToString());
        info.TribeLost_defense = int.Parse(jsd["defnece"]["tribeLost"].ToString());
        info.wounded_defense = int.Parse(jsd["defnece"]["armyWounded"].ToString());
        info.dead_defense = int.Parse(jsd["defnece"]["armyDead"].ToString());
        info.left_defense = int.Parse(jsd["defnece"]["armyAlive"].ToString());
        info.D_Trap_lose = int.Parse(jsd["defnece"]["trapDel"].ToString());
        info.hero_exp_defense = int.Parse(jsd["defnece"]["hero_exp"].ToString());
        info.culture_defense = int.Parse(jsd["defnece"]["culture"].ToString());
        info.power_defense = int.Parse(jsd["defnece"]["power"].ToString());
        info.D_Hero_Name = jsd["defnece"]["hero_name"].ToString();

        //情报员战报
        if (jsd["attack"].Contains("captive_hero"))
        {
            var tempjsd = jsd["attack"]["captive_hero"];
            // Adding "" turns the JsonData into its ToString text before parsing, which gives the
            // same result as calling ToString.
            info.ArrestFaceIcon = int.Parse(tempjsd["hero_icon"] + "");
            info.ArrestHeroID = uint.Parse(tempjsd["hero_id"] + "");
            // captive_hero is optional. Without it, the Arrest fields keep whatever values info
            // already had.
            info.ArrestName = tempjsd["hero_name"].ToString();
        }

        JsonData defense_before = jsd["defnece"]["before_attack"];
        for (int i = 0; i < defense_before.Count; i++)
        {
            Army_Info _info = new Army_Info();
            _info.userid = ulong.Parse(defense_before[i]["a"].ToString());
            _info.AID = uint.Parse(defense_before[i]["b"].ToString());
            _info.ACount = int.Parse(defense_before[i]["c"].ToString());
            info.before_defense.Add(_info);
        }

        JsonData defense_after = jsd["defnece"]["after_attack"];
        for (int i = 0; i < defense_after.Count; i++)
        {
            Army_Info _info = new Army_Info();
            _info.userid = ulong.Parse(defense_after[i]["a"].ToString());
            _info.AID = uint.Parse(defense_after[i]["b"].ToString());
            _info.ACount = int.Parse(defense_after[i]["c"].ToString());
            _info.hurtCont = int.Parse(defense_after[i]["d"].ToString());
            _info.DeadCont = int.Parse(defense_after[i]["e"].ToString());
            info.after_defense.Add(_info);
        }


        JsonData defense_hero_buff = jsd["defnece"]["herobufflist"];
        for (int i = 0; i < defense_hero_buff.Count; i++)
        {
            Email_Buff_Info _info = new Email_Buff_Info();
            _info._Name = ConfigMgr.Instance.getValue(defense_hero_buff[i]["b"].ToString(), "attribute", "scout_attribute", true);
            _info._Count = int.Parse(defense_hero_buff[i]["v"].ToString());
            info.D_hero_buff_list.Add(_info);
        }

        JsonData defense_fight_buff = jsd["defnece"]["fightbufflist"];
        for (int i = 0; i < defense_fight_buff.Count; i++)
        {
            Email_Buff_Info _info = new Email_Buff_Info();
            _info._Name = ConfigMgr.Instance.getValue(defense_fight_buff[i]["b"].ToString(), "attribute", "scout_attribute", true);
            _info._Count = int.Parse(defense_fight_buff[i]["v"].ToString());
            info.D_fight_buff_list.Add(_info);
        }




        JsonData member_list2 = jsd["defnece"]["member_list"];
        for (int i = 0; i < member_list2.Count; i++)
        {
            Email_Member_Info _info = new Email_Member_Info();
            _info._id = ulong.Parse(member_list2[i]["id"].ToString());
            _info._Name = member_list2[i]["name"].ToString();
            info.D_member_list.Add(_info);

        }

        JsonData magicList2 = jsd["defnece"]["magiclist"];
        for (int i = 0; i < magicList2.Count; i++)
        {
            info.D_Magic_list.Add(uint.Parse(magicList2[i].ToString()));
        }

        // Judge_Attack returns 0 only when neither the viewer nor the shared-mail user is the
        // attacker or in the attack member list; then the loot shown switches to the defender's
        // get_material. The relic list still comes from the attack side.
        int a = Judge_Attack(info.attack_user_id, info.A_member_list, attack_mass_type);
        // Judge_Attack results 1 and 2 both keep the loot and relic lists chosen earlier.
        if (a == 0)
        {
            data = jsd["defnece"]["get_material"];
            data1 = jsd["attack"]["get_relic"];
        }
        // Shared loot lands here: a "res" entry goes to get_resource with no table or sprite set,
        // and any ItemType outside res, item, equip, gem and material is dropped without being
        // listed.
        for (int i = 0; i < data.Count; i++)
        {
            Materialitem _info = new Materialitem();
            _info.count = int.Parse(data[i]["Count"].ToString());
            _info.Matial_id = int.Parse(data[i]["Item"].ToString());
            string _str = data[i]["ItemType"].ToString();
            switch (_str)
            {
                case "res":
                    info.get_resource.Add(_info);
                    break;
                case "item":
                    _info.Matial_type = MaterialType.item;
                    _info.table_name = "item_bag";
                    _info.sprite_name = "spr_item";
                    info.get_material.Add(_info);
                    break;
                case "equip":
                    _info.Matial_type = MaterialType.equip;
                    _info.table_name = "item_equipment";
                    _info.sprite_name = "spr_equip";
                    info.get_material.Add(_info);
                    break;
                case "gem":
                    _info.Matial_type = MaterialType.gem;
                    _info.table_name = "item_gem";
                    _info.sprite_name = "spr_gem";
                    info.get_material.Add(_info);
                    break;
                case "material":
                    _info.Matial_type = MaterialType.material;
                    _info.table_name = "item_material";
                    _info.sprite_name = "spr_material";
                    info.get_material.Add(_info);
                    break;
            }
        }

        //后续领取部队掉落资源

        if (data1 != null)
        {
            // Relic end_time is kept as text, and template_id must fit a uint.
            for (int i = 0; i < data1.Count; i++)
            {
                RelicItemInfo _info = new RelicItemInfo();
                _info.Matial_id = uint.Parse(data1[i]["template_id"].ToString());
                _info.End_use_Time = data1[i]["end_time"].ToString();
                info.get_Relics.Add(_info);
            }
        }
        // The defender's name and fields depend on battletype. Type 3 sets no name at all, and
        // type 7 also replaces the attacker name with a camp name.
        switch (info.battletype)
        {
            case 1: //玩家之间攻击 多领地
                // Only player-versus-player battles read the defender's user_name, leagueTag, icon
                // and Lpeople, and the people loss is made positive with Mathf.Abs like the
                // attacker's.
                info.defense_user_name = jsd["defnece"]["castle_name"].ToString();
                info.defense_player_name = jsd["defnece"]["user_name"].ToString();
                info.defense_league_tag = jsd["defnece"]["leagueTag"].ToString();
                info.D_people_lose = Mathf.Abs(int.Parse(jsd["defnece"]["Lpeople"].ToString()));
                info.defense_icon_id = uint.Parse(jsd["defnece"]["icon_id"].ToString());

                break;
            case 2: // 野怪
                // Monster battles name the defender by castle_name alone.
                info.defense_user_name = jsd["defnece"]["castle_name"].ToString();
                break;
            case 3: // BOSS
                break;
            case 4: // 鲁法星
                // The camp name is looked up by the defender's user id as a string, so id 1001 is
                // passed as "1001".
                info.defense_user_name = FGetTableValue.Get_Barbarian_camp_Name(info.defense_user_id.ToString());
                break;

            case 5: // 气泡怪
                info.defense_user_name = jsd["defnece"]["castle_name"].ToString();
                info.defense_league_tag = jsd["defnece"]["leagueTag"].ToString();
                // boom is stored in people_defense after Mathf.Abs, so -250 becomes 250.
                info.people_defense = Mathf.Abs(int.Parse(jsd["defnece"]["boom"].ToString()));
                // This overwrites the castle_name set two lines above, so only "(tag)" plus the
                // translated label is shown.
                info.defense_user_name = string.Format("({0}){1}", info.defense_league_tag, I18N.T("union_battle_29"));

                break;
            case 6: // 活动野怪
                info.defense_league_tag = jsd["defnece"]["leagueTag"].ToString();
                // The defender id is cast to uint for the node lookup, so in the default unchecked
                // context an id above uint.MaxValue keeps only its low 32 bits.
                string nam2 = I18N.T(ConfigMgr.Instance.getValue((uint)info.defense_user_id, "name", "map_zone_node"));
                // Without a league tag, only the node name is shown.
                if (info.defense_league_tag != null && info.defense_league_tag != string.Empty)
                {
                    info.defense_user_name = string.Format("({0}){1}", info.defense_league_tag, nam2);
                }
                else
                {
                    info.defense_user_name = nam2;
                }


                break;
            case 7: // 世界流民
                // This overwrites the castle_name read earlier into attack_user_name with the camp
                // name for the attacker's id.
                info.attack_user_name = FGetTableValue.Get_Barbarian_camp_Name(info.attack_user_id.ToString());
                info.defense_user_name = jsd["defnece"]["castle_name"].ToString();
                break;
        }


    }

    // 多领地战报 野怪  注：现用于活动野怪
    public static void Add_Attack_Monster_Info(Email_Attack_Monster_info info, string content)
    {
        // content must be a JSON object holding every key read below, including get_material,
        // whose Count Add_Res reads.
        JsonData jsd = JsonMapper.ToObject(content);
        info.target_kindid = uint.Parse(jsd["target_kingid"].ToString());
        info.target_pox_x = int.Parse(jsd["target_pox_x"].ToString());
        info.target_pox_y = int.Parse(jsd["target_pox_y"].ToString());
        // face_id is stored as hero_id.
        info.hero_id = uint.Parse(jsd["face_id"].ToString());
        info.hero_name = jsd["hero_name"].ToString();
        info.hero_Add_Exp = int.Parse(jsd["hero_exp"].ToString());
        info.Monster_id = uint.Parse(jsd["monster_id"].ToString());
        // Total HP comes from the boss config and not from the payload, so the config entry must
        // exist and parse as an int.
        info.Total_Blood = int.Parse(FGetTableValue.Get_Boss_Content(info.Monster_id, "life"));
        // Left_Blood and hero_Attack_Boold come straight from the payload and are not checked
        // against Total_Blood.
        info.Left_Blood = int.Parse(jsd["monster_left_hp"].ToString());
        info.hero_Attack_Boold = int.Parse(jsd["monster_lost_hp"].ToString());

        //资源掉落
        JsonData data = jsd["get_material"];
        Add_Res(data, info.get_resource);
    }

    // 多领地战报侦查  laird
    public static void Add_Recon_Type1(Email_Recon_Info info, JsonData jsd)
    {
        // An empty spy_tip means the scouting went through and the full report is parsed. A
        // non-empty tip is stored alone, and all other fields stay at their defaults.
        string tipString = jsd["spy_tip"].ToString();
        if (tipString == string.Empty)
        {
            // spy_tip is written in both branches, and here it is the empty string.
            info.spy_tip = tipString;
            info.playerName = jsd["castle_info"]["playerName"].ToString();
            info.castleName = jsd["castle_info"]["castleName"].ToString();
            info.iconID = int.Parse(jsd["castle_info"]["iconID"].ToString());
            info.leagueFlag = jsd["castle_info"]["leagueFlag"].ToString();
            info.kingdomID = int.Parse(jsd["castle_info"]["kingdomID"].ToString());
            info.posX = int.Parse(jsd["castle_info"]["posX"].ToString());
            info.posY = int.Parse(jsd["castle_info"]["posY"].ToString());
            // Each castle and resource figure is a {value, isValueFuzzy} pair, and both parts are
            // parsed as ulong.
            info.magicPower = ulong.Parse(jsd["castle_info"]["magicPower"]["value"].ToString());
            info.mp_isValueFuzzy = ulong.Parse(jsd["castle_info"]["magicPower"]["isValueFuzzy"].ToString());
            info.food_value = ulong.Parse(jsd["resource_info"]["food"]["value"].ToString());
            info.fv_isValueFuzzy = ulong.Parse(jsd["resource_info"]["food"]["isValueFuzzy"].ToString());
            info.wood_value = ulong.Parse(jsd["resource_info"]["wood"]["value"].ToString());
            info.wv_isValueFuzzy = ulong.Parse(jsd["resource_info"]["wood"]["isValueFuzzy"].ToString());
            info.stone_value = ulong.Parse(jsd["resource_info"]["stone"]["value"].ToString());
            info.sv_isValueFuzzy = ulong.Parse(jsd["resource_info"]["stone"]["isValueFuzzy"].ToString());
            info.iron_value = ulong.Parse(jsd["resource_info"]["iron"]["value"].ToString());
            info.iv_isValueFuzzy = ulong.Parse(jsd["resource_info"]["iron"]["isValueFuzzy"].ToString());
            // When silver is absent, the silver slot is filled with the iron value and its fuzzy
            // flag.
            if (jsd["resource_info"].Contains("silver"))
            {
                info.sliver_value = ulong.Parse(jsd["resource_info"]["silver"]["value"].ToString());
                info.sli_isValueFuzzy = ulong.Parse(jsd["resource_info"]["silver"]["isValueFuzzy"].ToString());
            }
            else
            {
                info.sliver_value = ulong.Parse(jsd["resource_info"]["iron"]["value"].ToString());
                info.sli_isValueFuzzy = ulong.Parse(jsd["resource_info"]["iron"]["isValueFuzzy"].ToString());
            }
            // supportInfo keeps the raw text of that field and is not parsed further.
            info.supportTotal = int.Parse(jsd["support_info"]["supportTotal"].ToString());
            info.supportInfo = jsd["support_info"]["supportInfo"].ToString();
            info.trapTotal = int.Parse(jsd["trap_info"]["trapTotal"].ToString());

            JsonData jsd_trap_group = jsd["trap_info"]["trapInfo"];
            // Trap and army rows share ReconArmyStruct, with a, b, c and d filling armyID,
            // armyNumber, isNameHide and isValueFuzzy.
            for (int i = 0; i < jsd_trap_group.Count; i++)
            {
                ReconMgr.ReconArmyStruct armyInfo = new ReconMgr.ReconArmyStruct();
                armyInfo.armyID = int.Parse(jsd_trap_group[i]["a"].ToString());
                armyInfo.armyNumber = int.Parse(jsd_trap_group[i]["b"].ToString());
                armyInfo.isNameHide = int.Parse(jsd_trap_group[i]["c"].ToString());
                armyInfo.isValueFuzzy = int.Parse(jsd_trap_group[i]["d"].ToString());
                info.trapGroup.Add(armyInfo);
            }
            info.armyTotal = int.Parse(jsd["fight_info"]["armyTotal"].ToString());

            JsonData jsd_army_group = jsd["fight_info"]["armyInfo"];
            for (int i = 0; i < jsd_army_group.Count; i++)
            {
                ReconMgr.ReconArmyStruct armyInfo = new ReconMgr.ReconArmyStruct();
                armyInfo.armyID = int.Parse(jsd_army_group[i]["a"].ToString());
                armyInfo.armyNumber = int.Parse(jsd_army_group[i]["b"].ToString());
                armyInfo.isNameHide = int.Parse(jsd_army_group[i]["c"].ToString());
                armyInfo.isValueFuzzy = int.Parse(jsd_army_group[i]["d"].ToString());
                info.armyGroup.Add(armyInfo);
            }

            JsonData jsd_buff_group = jsd["fight_info"]["buffInfo"];
            for (int i = 0; i < jsd_buff_group.Count; i++)
            {
                ReconMgr.BuffStruct buffInfo = new ReconMgr.BuffStruct();
                // Recon buff rows carry a third key, i, for the fuzzy flag, which the battle
                // report buff lists do not read.
                buffInfo.buffName = ConfigMgr.Instance.getValue(jsd_buff_group[i]["b"].ToString(), "attribute", "scout_attribute", true);
                buffInfo.value = int.Parse(jsd_buff_group[i]["v"].ToString());
                buffInfo.isValueFuzzy = int.Parse(jsd_buff_group[i]["i"].ToString());
                info.BuffGroup.Add(buffInfo);
            }
        }
        else
        {
            info.spy_tip = tipString;
        }
    }

    // 多领地战报侦查  cert
    public static void Add_Recon_Type6(Email_Recon_Info info, JsonData jsd)
    {
        // This report reads only three top-level keys instead of the nested castle_info that the
        // other recon parsers use, and it has no spy_tip gate.
        info.playerName = jsd["playerName"].ToString();
        info.iconID = int.Parse(jsd["iconID"].ToString());
        info.leagueFlag = jsd["leagueFlag"].ToString();
    }

    // 多领地战报侦查  
    public static void Add_Recon_Type2(Email_Recon_Info info, JsonData jsd)
    {
        // spy_tip must be present even when empty, because a missing key throws here before the
        // gate is reached.
        string tipString = jsd["spy_tip"].ToString();
        // Same gate as Add_Recon_Type1, but this report carries no resource, support or trap data.
        if (tipString == string.Empty)
        {
            info.spy_tip = tipString;
            info.playerName = jsd["castle_info"]["playerName"].ToString();
            info.castleName = jsd["castle_info"]["castleName"].ToString();
            info.iconID = int.Parse(jsd["castle_info"]["iconID"].ToString());
            info.leagueFlag = jsd["castle_info"]["leagueFlag"].ToString();
            info.kingdomID = int.Parse(jsd["castle_info"]["kingdomID"].ToString());
            info.posX = int.Parse(jsd["castle_info"]["posX"].ToString());
            info.posY = int.Parse(jsd["castle_info"]["posY"].ToString());
            info.magicPower = ulong.Parse(jsd["castle_info"]["magicPower"]["value"].ToString());
            info.mp_isValueFuzzy = ulong.Parse(jsd["castle_info"]["magicPower"]["isValueFuzzy"].ToString());

            info.armyTotal = int.Parse(jsd["fight_info"]["armyTotal"].ToString());

            JsonData jsd_army_group = jsd["fight_info"]["armyInfo"];
            for (int i = 0; i < jsd_army_group.Count; i++)
            {
                ReconMgr.ReconArmyStruct armyInfo = new ReconMgr.ReconArmyStruct();
                armyInfo.armyID = int.Parse(jsd_army_group[i]["a"].ToString());
                armyInfo.armyNumber = int.Parse(jsd_army_group[i]["b"].ToString());
                armyInfo.isNameHide = int.Parse(jsd_army_group[i]["c"].ToString());
                armyInfo.isValueFuzzy = int.Parse(jsd_army_group[i]["d"].ToString());
                info.armyGroup.Add(armyInfo);
            }

            JsonData jsd_buff_group = jsd["fight_info"]["buffInfo"];
            for (int i = 0; i < jsd_buff_group.Count; i++)
            {
                ReconMgr.BuffStruct buffInfo = new ReconMgr.BuffStruct();
                buffInfo.buffName = ConfigMgr.Instance.getValue(jsd_buff_group[i]["b"].ToString(), "attribute", "scout_attribute", true);
                buffInfo.value = int.Parse(jsd_buff_group[i]["v"].ToString());
                buffInfo.isValueFuzzy = int.Parse(jsd_buff_group[i]["i"].ToString());
                info.BuffGroup.Add(buffInfo);
            }
        }
        else
        {
            info.spy_tip = tipString;
        }
    

    }

    // 多领地战报侦查  
    public static void Add_Recon_Type3(Email_Recon_Info info, JsonData jsd)
    {
        // Name, icon, flag and position come from castle_info with no spy_tip check, and kingdomID
        // is not read here.
        info.playerName = jsd["castle_info"]["playerName"].ToString();
        info.iconID = int.Parse(jsd["castle_info"]["iconID"].ToString());
        info.leagueFlag = jsd["castle_info"]["leagueFlag"].ToString();
        info.posX = int.Parse(jsd["castle_info"]["posX"].ToString());
        info.posY = int.Parse(jsd["castle_info"]["posY"].ToString());
    }

    // 多领地战报相关 type7 
    public static void Add_Battle_type7(Email_Info info, JsonData jsd, proto.new_message.MailDataEx _mail)
    {
        // Only the target position, the attacker's id and name, and the res list are taken from
        // this report, and the defnece side is not read.
        info.target_kindid = uint.Parse(jsd["info"]["target_kingid"].ToString());
        info.target_pox_x = int.Parse(jsd["info"]["target_pox_x"].ToString());
        info.target_pox_y = int.Parse(jsd["info"]["target_pox_y"].ToString());
        // The attacker's user id is stored in the sender icon field, and the attacker's name is
        // used as the mail body.
        info.email_sender_iconid = uint.Parse(jsd["attack"]["user_id"].ToString());
        info.Sender_name = jsd["attack"]["user_name"].ToString();
        info.email_content = jsd["attack"]["user_name"].ToString();

        // Resources here carry no ItemType, so their type, table and sprite stay at their
        // defaults.
        JsonData data = jsd["res"];
        for (int i = 0; i < data.Count; i++)
        {
            Materialitem _info = new Materialitem();
            _info.count = int.Parse(data[i]["Count"].ToString());
            _info.Matial_id = int.Parse(data[i]["Item"].ToString());
            info.get_resource.Add(_info);
        }
    }

    // 世界采集
    public static void Add_Gather_Report_info(Email_Gather_Info info, string content)
    {
        // gather_id is stored as res_id, and every key read below must exist.
        JsonData jsd = JsonMapper.ToObject(content);
        info.res_id = int.Parse(jsd["gather_id"].ToString());
        info.target_kindid = uint.Parse(jsd["target_kingid"].ToString());
        info.target_pox_x = int.Parse(jsd["target_pox_x"].ToString());
        info.target_pox_y = int.Parse(jsd["target_pox_y"].ToString());

        JsonData data = jsd["res"];
        for (int i = 0; i < data.Count; i++)
        {
            Materialitem _info = new Materialitem();
            _info.count = int.Parse(data[i]["Count"].ToString());
            _info.Matial_id = int.Parse(data[i]["Item"].ToString());
            string _str = data[i]["ItemType"].ToString();
            // An entry whose ItemType is not listed is dropped without being stored.
            switch (_str)
            {
                // Unlike the battle report loop, res entries here get a type, table and sprite,
                // and glyph maps to MaterialType.glyph with magic_item_exp. The res entries go to
                // get_resource and the other listed types go to get_material.
                case "res":
                    _info.Matial_type = MaterialType.res;
                    _info.table_name = "item_bag";
                    _info.sprite_name = "spr_item";
                    info.get_resource.Add(_info);
                    break;
                case "item":
                    _info.Matial_type = MaterialType.item;
                    _info.table_name = "item_bag";
                    _info.sprite_name = "spr_item";
                    info.get_material.Add(_info);
                    break;
                case "equip":
                    _info.Matial_type = MaterialType.equip;
                    _info.table_name = "item_equipment";
                    _info.sprite_name = "spr_equip";
                    info.get_material.Add(_info);
                    break;
                case "glyph":
                    _info.Matial_type = MaterialType.glyph;
                    _info.table_name = "magic_item_exp";
                    _info.sprite_name = "spr_magic";
                    info.get_material.Add(_info);
                    break;
                case "gem":
                    _info.Matial_type = MaterialType.gem;
                    _info.table_name = "item_gem";
                    _info.sprite_name = "spr_gem";
                    info.get_material.Add(_info);
                    break;
                case "material":
                    _info.Matial_type = MaterialType.material;
                    _info.table_name = "item_material";
                    _info.sprite_name = "spr_material";
                    info.get_material.Add(_info);
                    break;
            }
        }

    }

    /// <summary>
    /// Builds activity mail text from the sub-type and then collects rewards from dropList and the
    /// reward string, in that order, into get_resource.
    /// </summary>
    public static void Add_Campaign_Info(Email_System_LNotify_info info, string content, string reward)
    {
        JsonData jsk = new JsonData();
        // content is parsed with no leading-brace check, unlike Add_System_Info, so it must be
        // valid JSON even for sub-types that read no field.
        jsk = JsonMapper.ToObject(content);
        switch ((SubMailType_activity)info.Email_Sub_Type)
        {
            case SubMailType_activity.activity_common:
                info._dis_content = info.email_content;
                break;

            case SubMailType_activity.activity_time:
                // level is inserted as text into mail_90.
                info._dis_content = string.Format(I18N.T("mail_90"), jsk["level"].ToString());
                break;
            case SubMailType_activity.monster_Top:
                // rank fills world_boss_16. For example, rank 5 puts "5" at {0}.
                info._dis_content = string.Format(I18N.T("world_boss_16"), jsk["rank"].ToString());
                break;
            case SubMailType_activity.monster_Bottom:
                // Bottom and Other show fixed texts and read no field from jsk.
                info._dis_content = I18N.T("world_boss_17");
                break;
            case SubMailType_activity.monster_Other:
                info._dis_content = I18N.T("world_boss_18");
                break;

        }

        //资源掉落
        if (jsk != null && jsk.Contains("dropList") && jsk["dropList"].ToJson() != null && jsk["dropList"].Count > 0)
        {

            JsonData data =jsk["dropList"];

            Add_Res(data, info.get_resource);
        }

        if (!string.IsNullOrEmpty(reward))
        {
            JsonData data = JsonMapper.ToObject(reward);
            // Unlike Add_System_Info, there is no null check on data before Count is read.
            if (data.Count > 0)
            {
                Add_Res(data, info.get_resource);
            }
        }
    }

    /// <summary>
    /// Fills a transport mail from content, either as a single tip text or as sender and receiver
    /// details with the resources carried.
    /// </summary>
    public static void Add_trans_notify(Email_Trans_Info info, string content)
    {
        JsonData jsk = JsonMapper.ToObject(content);
        // Sub-type 3 is tip-only. Every other sub-type needs the full sender, target and res
        // fields.
        if (info.Email_Sub_Type == 3)
        {
            info.dis_content = I18N.T(jsk["tip"].ToString());
        }
        else
        {
            // The sender's coordinates go into Sender_ fields here, whereas the private-message
            // parsers store the sender's position in target_ fields.
            info.Sender_K_Id = uint.Parse(jsk["sender_kingid"].ToString());
            info.Sender_pox_x = int.Parse(jsk["sender_pox_x"].ToString());
            info.Sender_pox_y = int.Parse(jsk["sender_pox_y"].ToString());
            info.email_sender_Rank = int.Parse(jsk["sender_rank"].ToString());
            info.Sender_name = jsk["sender_name"].ToString();
            info.Sender_head_id = uint.Parse(jsk["sender_icon"].ToString());
            info.Sender_id = ulong.Parse(jsk["sender_id"].ToString());

            // The receiver's kingdom id is not read, only its position, name, rank, icon and id.
            info.Receiver_x = int.Parse(jsk["target_pox_x"].ToString());
            info.Receiver_y = int.Parse(jsk["target_pox_y"].ToString());
            info.Receiver_name = jsk["target_name"].ToString();
            info.Receiver_Rank = int.Parse(jsk["target_rank"].ToString());
            info.Receiver_head_id = uint.Parse(jsk["target_icon"].ToString());
            info.Receiver_id = ulong.Parse(jsk["target_id"].ToString());

            // As in Add_Battle_type7, these res entries read no ItemType, so their type, table and
            // sprite stay at their defaults.
            JsonData data = jsk["res"];
            for (int i = 0; i < data.Count; i++)
            {
                Materialitem _info = new Materialitem();
                _info.count = int.Parse(data[i]["Count"].ToString());
                _info.Matial_id = int.Parse(data[i]["Item"].ToString());
                info.get_resource.Add(_info);
            }
        }
    }

    /// <summary>
    /// Turns a JSON array of {Count, Item, ItemType} into Materialitem entries and picks the config
    /// table and sprite name from ItemType.
    /// </summary>
    public static void Add_Res(JsonData _res, List<Materialitem> _list)
    {
        // _res is indexed by position and _list must not be null. Entries are appended in payload
        // order, and _list is not cleared first.
        for (int i = 0; i < _res.Count; i++)
        {
            Materialitem _info = new Materialitem();
            // Count and Item must be integer text. For example,
            // {"Count":500,"Item":3,"ItemType":"res"} gives count 500, id 3, table item_bag and
            // sprite spr_item.
            _info.count = int.Parse(_res[i]["Count"].ToString());
            _info.Matial_id = int.Parse(_res[i]["Item"].ToString());

            string itype = _res[i]["ItemType"].ToString();
            switch (itype)
            {
                case "res":
                    _info.Matial_type = MaterialType.res;
                    _info.table_name = "item_bag";
                    _info.sprite_name = "spr_item";
                    break;
                case "item":
                    _info.Matial_type = MaterialType.item;
                    _info.table_name = "item_bag";
                    _info.sprite_name = "spr_item";
                    break;
                case "equip":
                    _info.Matial_type = MaterialType.equip;
                    _info.table_name = "item_equipment";
                    _info.sprite_name = "spr_equip";
                    break;
                case "gem":
                    _info.Matial_type = MaterialType.gem;
                    _info.table_name = "item_gem";
                    _info.sprite_name = "spr_gem";
                    break;
                case "material":
                    _info.Matial_type = MaterialType.material;
                    _info.table_name = "item_material";
                    _info.sprite_name = "spr_material";
                    break;
                // Glyph here takes MaterialType.material with the magic_skill table, unlike
                // Add_Gather_Report_info, which uses MaterialType.glyph and magic_item_exp.
                case "glyph":
                    _info.Matial_type = MaterialType.material;
                    _info.table_name = "magic_skill";
                    _info.sprite_name = "spr_magic";
                    break;
                // An unknown ItemType is logged, then shown as a plain bag item, so the entry
                // still appears.
                default:
                    Log.W ("目标类型{0}不存在", new object[]{
                        _res [i] ["ItemType"].ToString ()
                    });
                    _info.Matial_type = MaterialType.item;
                    _info.table_name = "item_bag";
                    _info.sprite_name = "spr_item";
                    break;
            }
            // Every entry is added, including unknown types, so when no parse fails the list grows
            // by exactly _res.Count.
            _list.Add (_info);
        }

    }

    //攻击野怪判断胜负
    private bool Judge_Win(int _winid, ulong _attackid, List<Email_Member_Info> _list, int attack_mass_type)
    {
        // The result depends on the Judge_Attack value. When the viewer's side attacked (1 or 2),
        // a winner id of 1 gives true. Otherwise a winner id of 1 gives false, so winner 0 with
        // Judge_Attack 0 returns true.
        if (Judge_Attack(_attackid, _list, attack_mass_type) > 0) // 攻方成功
        {
            if (_winid == 1) // 怪物赢
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        else // 防守方成功
        {
            if (_winid == 1) // 怪物赢
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
    // 判断攻打怪物的是不是自己 2为联盟成员 1为自己 0为其他方
    private static int Judge_Attack(ulong _attackid, List<Email_Member_Info> _list, int attack_mass_type)
    {
        // Membership is checked first, so a user found in the member list gets 2 even when that
        // user is also the attacker.
        for (int i = 0; i < _list.Count; i++)
        {
            if (DataMgr.Instance.UserData.UserID == _list[i]._id || NetMgr.Instance.UINetEmailMsgNew.shareEmailUserID == _list[i]._id)
            {
                return 2;
            }
        }
        // A self-led attack with isMass 1 counts as 2, the same as membership.
        if (_attackid == DataMgr.Instance.UserData.UserID || NetMgr.Instance.UINetEmailMsgNew.shareEmailUserID == _attackid)
        {
            if(attack_mass_type == 1)
            {
                return 2;
            }
        }
        // Any other attack led by the current or shared-mail user gives 1. For example, an
        // attacker equal to UserID with isMass 0 returns 1.
        if (_attackid == DataMgr.Instance.UserData.UserID || NetMgr.Instance.UINetEmailMsgNew.shareEmailUserID == _attackid)
        {
            return 1;
        }
        // Neither the current user nor the shared-mail user took part on the attack side. Both ids
        // are read again from DataMgr and NetMgr on every call.
        return 0;
    }


    /// <summary>
    /// 更新邮件状态
    /// </summary>
    /// <param name="email_idlist"></param>
   public static void Op_email_event(List<string> email_idlist)
   {
        // Listeners get the id list only when at least one listener is subscribed and the list is
        // not null. An empty list is still passed on.
        if (op_emial_by_state != null && email_idlist != null)
            op_emial_by_state(email_idlist);
   }


}
