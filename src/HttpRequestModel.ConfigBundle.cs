public partial class HttpRequestModel : UnityEngine.MonoBehaviour {
    /// <summary>
    /// When _obj reads "config", parses every table in the downloaded asset bundle into the static
    /// dictionaries of BaseData and GameData and into MainPlayer, in a fixed order, then unloads
    /// the bundle. Later tables depend on earlier ones: the union skill and arms tables change
    /// level entries that the build detail table must already have made. Whatever the tag, it ends
    /// by sending LoginCompleteController. An exception from any table leaves the rest unparsed and
    /// the message unsent.
    /// </summary>
    private void LoadConfigAndUIComplete(UnityEngine.WWW www, object _obj) {
        // The tag is compared through ToString, so a null _obj throws, and any other tag goes
        // straight to the final message.
        if (_obj.ToString() == "config") {
            // xmlDoc and nodeList are shared fields reused by every table below, so each LoadXml
            // replaces the previous document. With a null resolver, xmlDoc does not resolve
            // external references such as a DTD while loading.
            xmlDoc.XmlResolver = null;
            // The BadWordsSort asset's text is read one line at a time, and each line is taken as
            // one word.
            System.IO.StringReader badWordReader = new System.IO.StringReader(www.assetBundle.Load("BadWordsSort").ToString());
            string badWord;
            while ((badWord = badWordReader.ReadLine()) != null) {
                // The IndexOf check skips words already present, so repeated lines, or a second
                // load, add nothing. It scans the whole list once per line.
                if (_BaseData.BaseData.dict_badword.IndexOf(badWord) == -1) {
                    _BaseData.BaseData.dict_badword.Add(badWord);
                }
            }
            // Every table that follows has the same shape: a RECORDS root whose child elements are
            // rows, with each column held in an attribute. GetAttribute gives an empty string for
            // a missing attribute, and int.Parse throws on that, so every numeric column must be
            // present in every row.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_item_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            // foreach casts each child to XmlElement, so a non-element child of RECORDS, such as a
            // comment, throws InvalidCastException.
            foreach (System.Xml.XmlElement itemNode in nodeList) {
                _BaseData.ItemDataConfig itemConfig = new _BaseData.ItemDataConfig();
                itemConfig.itemID = int.Parse(itemNode.GetAttribute("item_id"));
                itemConfig.itemName = itemNode.GetAttribute("item_name");
                itemConfig.itemType = int.Parse(itemNode.GetAttribute("item_type"));
                itemConfig.itemLv = int.Parse(itemNode.GetAttribute("item_lv"));
                itemConfig.itemQuality = int.Parse(itemNode.GetAttribute("item_quality"));
                itemConfig.ietmSale = int.Parse(itemNode.GetAttribute("item_sale"));
                itemConfig.itemPrice = int.Parse(itemNode.GetAttribute("item_price"));
                itemConfig.itemIcon = itemNode.GetAttribute("item_icon");
                itemConfig.itemDes = itemNode.GetAttribute("item_intro");
                itemConfig.itemMaxCount = int.Parse(itemNode.GetAttribute("item_max"));
                itemConfig.add_hpmax = int.Parse(itemNode.GetAttribute("add_hpmax"));
                itemConfig.add_physicalAttack = int.Parse(itemNode.GetAttribute("add_physicalattack"));
                itemConfig.add_magicAttack = int.Parse(itemNode.GetAttribute("add_magicattack"));
                itemConfig.add_physicalDef = int.Parse(itemNode.GetAttribute("add_physicaldef"));
                itemConfig.add_magicDef = int.Parse(itemNode.GetAttribute("add_magicdef"));
                itemConfig.add_hit = int.Parse(itemNode.GetAttribute("add_hit"));
                itemConfig.add_dodge = int.Parse(itemNode.GetAttribute("add_dodge"));
                itemConfig.add_crit = int.Parse(itemNode.GetAttribute("add_crit"));
                itemConfig.add_toughness = int.Parse(itemNode.GetAttribute("add_toughness"));
                itemConfig.add_attackspeed = int.Parse(itemNode.GetAttribute("add_attackspeed"));
                // The three get_adv columns are read in order and "0" marks an empty slot, so
                // get_adv holds between zero and three ids in column order.
                for (int advIndex = 1; advIndex <= 3; advIndex++) {
                    if (itemNode.GetAttribute("get_adv" + advIndex.ToString()) != "0") {
                        itemConfig.get_adv.Add(int.Parse(itemNode.GetAttribute("get_adv" + advIndex.ToString())));
                    }
                }
                itemConfig.is_refining = int.Parse(itemNode.GetAttribute("is_refining"));
                // Dictionary.Add throws ArgumentException on a repeated item_id, so ids must be
                // unique and the table can be filled only once per run. The same holds for every
                // other Add below that has no ContainsKey check.
                _BaseData.BaseData.dict_ItemData.Add(itemConfig.itemID, itemConfig);
            }
            // The seven attribute columns are copied one to one. This is a separate dictionary
            // from dict_ItemData, so the same item_id can appear in both tables.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_consumables_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement consumableNode in nodeList) {
                _BaseData.ConsumablesConf consumable = new _BaseData.ConsumablesConf();
                consumable.itemId = int.Parse(consumableNode.GetAttribute("item_id"));
                consumable.attribute1 = int.Parse(consumableNode.GetAttribute("attribute1"));
                consumable.attribute2 = int.Parse(consumableNode.GetAttribute("attribute2"));
                consumable.attribute3 = int.Parse(consumableNode.GetAttribute("attribute3"));
                consumable.attribute4 = int.Parse(consumableNode.GetAttribute("attribute4"));
                consumable.attribute5 = int.Parse(consumableNode.GetAttribute("attribute5"));
                consumable.attribute6 = int.Parse(consumableNode.GetAttribute("attribute6"));
                consumable.attribute7 = int.Parse(consumableNode.GetAttribute("attribute7"));
                _BaseData.BaseData.dict_ConsumablesConf.Add(consumable.itemId, consumable);
            }
            // Pet templates are keyed by pet_type. Unlike the monster table, this one sets maxHP
            // but not HP.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_pet_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement petNode in nodeList) {
                _BaseData.PetCard petCard = new _BaseData.PetCard();
                petCard.type = int.Parse(petNode.GetAttribute("pet_type"));
                petCard.name = petNode.GetAttribute("pet_name");
                petCard.levle = int.Parse(petNode.GetAttribute("pet_lv"));
                petCard.petIcon = petNode.GetAttribute("pet_icon");
                petCard.petModel = petNode.GetAttribute("pet_model");
                petCard.quality = int.Parse(petNode.GetAttribute("pet_quality"));
                petCard.grade = int.Parse(petNode.GetAttribute("pet_grade"));
                petCard.petStoneId = int.Parse(petNode.GetAttribute("pet_stoneid"));
                petCard.petStoneNeedCount = int.Parse(petNode.GetAttribute("pet_stoneneed"));
                // Up to four skills are read, with "0" skipped, so skillList keeps column order
                // without gaps. Its Count is the divisor Attack uses to rotate skills.
                if (petNode.GetAttribute("pet_skill1") != "0") {
                    petCard.skillList.Add(int.Parse(petNode.GetAttribute("pet_skill1")));
                }
                if (petNode.GetAttribute("pet_skill2") != "0") {
                    petCard.skillList.Add(int.Parse(petNode.GetAttribute("pet_skill2")));
                }
                if (petNode.GetAttribute("pet_skill3") != "0") {
                    petCard.skillList.Add(int.Parse(petNode.GetAttribute("pet_skill3")));
                }
                if (petNode.GetAttribute("pet_skill4") != "0") {
                    petCard.skillList.Add(int.Parse(petNode.GetAttribute("pet_skill4")));
                }
                petCard.property = int.Parse(petNode.GetAttribute("pet_property"));
                petCard.maxHP = int.Parse(petNode.GetAttribute("pet_hpmax"));
                // The float columns are parsed with InvariantCulture so that "12.5" reads as 12.5
                // even on a device whose locale uses a comma as the decimal separator.
                petCard.physicalAttack = float.Parse(petNode.GetAttribute("pet_physicalattack"), System.Globalization.CultureInfo.InvariantCulture);
                petCard.physicalDef = float.Parse(petNode.GetAttribute("pet_physicaldef"), System.Globalization.CultureInfo.InvariantCulture);
                petCard.magicAttack = float.Parse(petNode.GetAttribute("pet_magicattack"), System.Globalization.CultureInfo.InvariantCulture);
                petCard.magicDef = float.Parse(petNode.GetAttribute("pet_magicdef"), System.Globalization.CultureInfo.InvariantCulture);
                petCard.hit = float.Parse(petNode.GetAttribute("pet_hit"), System.Globalization.CultureInfo.InvariantCulture);
                petCard.miss = float.Parse(petNode.GetAttribute("pet_dodge"), System.Globalization.CultureInfo.InvariantCulture);
                petCard.crit = float.Parse(petNode.GetAttribute("pet_crit"), System.Globalization.CultureInfo.InvariantCulture);
                petCard.toughness = float.Parse(petNode.GetAttribute("pet_toughness"), System.Globalization.CultureInfo.InvariantCulture);
                // attackSpeed is parsed as an int. WaitForBattleResult's sort subtracts these
                // values directly to order the acting pets.
                petCard.attackSpeed = int.Parse(petNode.GetAttribute("pet_attackspeed"));
                petCard.tactical = int.Parse(petNode.GetAttribute("pet_tactical"));
                // All four add_attribute columns are appended, zeros included, so
                // addAttributeArray always has four entries, indexed by column.
                petCard.addAttributeArray.Add(int.Parse(petNode.GetAttribute("add_attribute1")));
                petCard.addAttributeArray.Add(int.Parse(petNode.GetAttribute("add_attribute2")));
                petCard.addAttributeArray.Add(int.Parse(petNode.GetAttribute("add_attribute3")));
                petCard.addAttributeArray.Add(int.Parse(petNode.GetAttribute("add_attribute4")));
                _BaseData.BaseData.dict_PetConfig.Add(petCard.type, petCard);
            }
            // Pet level experience comes from one wide row whose columns no1 to no99 hold levels 1
            // to 99.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_petexp_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement petExpNode in nodeList) {
                // Only the row whose pet_id text is exactly "1" is read, and all other rows are
                // ignored.
                if (petExpNode.GetAttribute("pet_id") == "1") {
                    for (int petLevel = 1; petLevel <= 99; petLevel++) {
                        // The ContainsKey guard makes the first matching row win and leaves
                        // existing entries alone on a repeat load. Level 5, for example, reads
                        // column "no5".
                        if (!_BaseData.BaseData.dict_petUpLevelExp.ContainsKey(petLevel)) {
                            _BaseData.BaseData.dict_petUpLevelExp.Add(petLevel, int.Parse(petExpNode.GetAttribute("no" + petLevel.ToString())));
                        }
                    }
                }
            }
            // Character level experience works the same way, from the row whose char_id text is
            // exactly "1".
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_charexp_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement charExpNode in nodeList) {
                if (charExpNode.GetAttribute("char_id") == "1") {
                    for (int charLevel = 1; charLevel <= 99; charLevel++) {
                        if (!_BaseData.BaseData.dict_charUpLevelExp.ContainsKey(charLevel)) {
                            _BaseData.BaseData.dict_charUpLevelExp.Add(charLevel, int.Parse(charExpNode.GetAttribute("no" + charLevel.ToString())));
                        }
                    }
                }
            }
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_gradedemand").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            // Keys come from row position and start at 1, so the third row becomes key 3. No id
            // column is read, so the order of rows in the file sets the grade.
            int gradeIndex = 1;
            foreach (System.Xml.XmlElement gradeNode in nodeList) {
                // Only the stoneneed column is kept. A repeat load would Add key 1 again and
                // throw.
                _BaseData.BaseData.dict_UpGradeStoneCount.Add(gradeIndex, int.Parse(gradeNode.GetAttribute("stoneneed")));
                gradeIndex++;
            }
            // The next three tables are read by XmlSerializer rather than by attribute. All three
            // readers share these settings with a null resolver, so external references are not
            // resolved.
            System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings();
            readerSettings.XmlResolver = null;
            // The asset's text is encoded to UTF-8 bytes and wrapped in a MemoryStream so that
            // XmlReader.Create can read it.
            System.IO.MemoryStream skillStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(www.assetBundle.Load("ArrayOfMwSkillTemplate").ToString()));
            skillStream.Seek(0L, System.IO.SeekOrigin.Begin);
            System.Xml.XmlReader skillReader = System.Xml.XmlReader.Create(skillStream, readerSettings);
            System.Xml.Serialization.XmlSerializer skillSerializer = new System.Xml.Serialization.XmlSerializer(typeof(_BaseConfig.ArrayOfMwSkillTemplate));
            // If the result is not an ArrayOfMwSkillTemplate, the as cast gives null and the loop
            // below throws NullReferenceException.
            _BaseConfig.ArrayOfMwSkillTemplate skillTemplates = skillSerializer.Deserialize(skillReader) as _BaseConfig.ArrayOfMwSkillTemplate;
            for (int skillIndex = 0; skillIndex < skillTemplates.MwSkillTemplateArray.Count; skillIndex++) {
                // The first template seen for a SkillId wins and later duplicates are skipped.
                // This dictionary is where Attack looks up UsageType and TargetParam.
                if (!_BaseConfig.GameData.DictSkillTemplate.ContainsKey(skillTemplates.MwSkillTemplateArray[skillIndex].SkillId)) {
                    _BaseConfig.GameData.DictSkillTemplate.Add(skillTemplates.MwSkillTemplateArray[skillIndex].SkillId, skillTemplates.MwSkillTemplateArray[skillIndex]);
                }
            }
            skillStream.Close();
            // Magic data is read the same way and keyed by MagicID, again with the first entry
            // winning.
            System.IO.MemoryStream magicStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(www.assetBundle.Load("ArrayOfMagicData").ToString()));
            magicStream.Seek(0L, System.IO.SeekOrigin.Begin);
            System.Xml.XmlReader magicReader = System.Xml.XmlReader.Create(magicStream, readerSettings);
            System.Xml.Serialization.XmlSerializer magicSerializer = new System.Xml.Serialization.XmlSerializer(typeof(_BaseConfig.ArrayOfMagicData));
            _BaseConfig.ArrayOfMagicData magicDatas = magicSerializer.Deserialize(magicReader) as _BaseConfig.ArrayOfMagicData;
            for (int magicIndex = 0; magicIndex < magicDatas.MagicDataArray.Count; magicIndex++) {
                if (!_BaseConfig.GameData.Dict_MagicID.ContainsKey(magicDatas.MagicDataArray[magicIndex].MagicID)) {
                    _BaseConfig.GameData.Dict_MagicID.Add(magicDatas.MagicDataArray[magicIndex].MagicID, magicDatas.MagicDataArray[magicIndex]);
                }
            }
            magicStream.Close();
            // Effect templates are keyed by EffectId, with the first entry winning.
            System.IO.MemoryStream effectStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(www.assetBundle.Load("ArrayOfMwEffectTemplate").ToString()));
            effectStream.Seek(0L, System.IO.SeekOrigin.Begin);
            System.Xml.XmlReader effectReader = System.Xml.XmlReader.Create(effectStream, readerSettings);
            System.Xml.Serialization.XmlSerializer effectSerializer = new System.Xml.Serialization.XmlSerializer(typeof(_BaseConfig.ArrayOfMwEffectTemplate));
            _BaseConfig.ArrayOfMwEffectTemplate effectTemplates = effectSerializer.Deserialize(effectReader) as _BaseConfig.ArrayOfMwEffectTemplate;
            for (int effectIndex = 0; effectIndex < effectTemplates.MwEffectTemplateArray.Count; effectIndex++) {
                if (!_BaseConfig.GameData.DictEffectTemplate.ContainsKey(effectTemplates.MwEffectTemplateArray[effectIndex].EffectId)) {
                    _BaseConfig.GameData.DictEffectTemplate.Add(effectTemplates.MwEffectTemplateArray[effectIndex].EffectId, effectTemplates.MwEffectTemplateArray[effectIndex]);
                }
            }
            effectStream.Close();
            // Adventure scenes are keyed by scene_id. The scene_act column fills scene_power.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_sceneinfo_adv").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement advSceneNode in nodeList) {
                _BaseData.SceneInfoConfig advScene = new _BaseData.SceneInfoConfig();
                advScene.scene_id = int.Parse(advSceneNode.GetAttribute("scene_id"));
                advScene.scnen_name = advSceneNode.GetAttribute("scene_name");
                advScene.scene_introduce = advSceneNode.GetAttribute("scene_introduce");
                advScene.scene_type = int.Parse(advSceneNode.GetAttribute("scene_type"));
                advScene.map_id = int.Parse(advSceneNode.GetAttribute("map_id"));
                advScene.scene_code = int.Parse(advSceneNode.GetAttribute("scene_code"));
                advScene.scene_counter = int.Parse(advSceneNode.GetAttribute("scene_counter"));
                advScene.scene_power = int.Parse(advSceneNode.GetAttribute("scene_act"));
                advScene.scene_key = int.Parse(advSceneNode.GetAttribute("scene_key"));
                advScene.scene_model1 = int.Parse(advSceneNode.GetAttribute("scene_model1"));
                advScene.scene_model2 = int.Parse(advSceneNode.GetAttribute("scene_model2"));
                advScene.scene_model3 = int.Parse(advSceneNode.GetAttribute("scene_model3"));
                advScene.monster_group1 = int.Parse(advSceneNode.GetAttribute("monster_group1"));
                advScene.monster_group2 = int.Parse(advSceneNode.GetAttribute("monster_group2"));
                advScene.monster_group3 = int.Parse(advSceneNode.GetAttribute("monster_group3"));
                // The three monster group ids are stored twice, as fields and in monster_groups in
                // the same order. The list keeps zero ids, so it always has three entries.
                advScene.monster_groups.Add(int.Parse(advSceneNode.GetAttribute("monster_group1")));
                advScene.monster_groups.Add(int.Parse(advSceneNode.GetAttribute("monster_group2")));
                advScene.monster_groups.Add(int.Parse(advSceneNode.GetAttribute("monster_group3")));
                advScene.golden = int.Parse(advSceneNode.GetAttribute("golden"));
                advScene.scene_audio = advSceneNode.GetAttribute("scene_sound");
                advScene.drop1 = int.Parse(advSceneNode.GetAttribute("drop1"));
                advScene.item_number = int.Parse(advSceneNode.GetAttribute("item_number"));
                _BaseData.BaseData.dict_SceneInfo_AdventureConfig.Add(advScene.scene_id, advScene);
            }
            // Map points pot1 to pot5 are likewise stored both as fields and in points, which
            // always holds five entries, zeros included.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_mapinfo").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement mapNode in nodeList) {
                _BaseData.MapInfoConfig mapInfo = new _BaseData.MapInfoConfig();
                mapInfo.map_id = int.Parse(mapNode.GetAttribute("map_id"));
                mapInfo.map_name = mapNode.GetAttribute("map_name");
                mapInfo.map_lv = int.Parse(mapNode.GetAttribute("map_lv"));
                mapInfo.map_introduce = mapNode.GetAttribute("map_introduce");
                mapInfo.map_bg = mapNode.GetAttribute("map_bg");
                mapInfo.point1 = int.Parse(mapNode.GetAttribute("pot1"));
                mapInfo.point2 = int.Parse(mapNode.GetAttribute("pot2"));
                mapInfo.point3 = int.Parse(mapNode.GetAttribute("pot3"));
                mapInfo.point4 = int.Parse(mapNode.GetAttribute("pot4"));
                mapInfo.point5 = int.Parse(mapNode.GetAttribute("pot5"));
                mapInfo.points.Add(int.Parse(mapNode.GetAttribute("pot1")));
                mapInfo.points.Add(int.Parse(mapNode.GetAttribute("pot2")));
                mapInfo.points.Add(int.Parse(mapNode.GetAttribute("pot3")));
                mapInfo.points.Add(int.Parse(mapNode.GetAttribute("pot4")));
                mapInfo.points.Add(int.Parse(mapNode.GetAttribute("pot5")));
                _BaseData.BaseData.dict_MapInfoConfig.Add(mapInfo.map_id, mapInfo);
            }
            // Monster groups are keyed by monstergroup_id. Ids of "0" are skipped, so monsterids
            // stays compact.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_monstergroup").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement monsterGroupNode in nodeList) {
                _BaseData.MonsterGroupConfig monsterGroup = new _BaseData.MonsterGroupConfig();
                monsterGroup.monsterGroup_id = int.Parse(monsterGroupNode.GetAttribute("monstergroup_id"));
                if (monsterGroupNode.GetAttribute("monsterid1") != "0") {
                    monsterGroup.monsterids.Add(int.Parse(monsterGroupNode.GetAttribute("monsterid1")));
                }
                if (monsterGroupNode.GetAttribute("monsterid2") != "0") {
                    monsterGroup.monsterids.Add(int.Parse(monsterGroupNode.GetAttribute("monsterid2")));
                }
                if (monsterGroupNode.GetAttribute("monsterid3") != "0") {
                    monsterGroup.monsterids.Add(int.Parse(monsterGroupNode.GetAttribute("monsterid3")));
                }
                if (monsterGroupNode.GetAttribute("monsterid4") != "0") {
                    monsterGroup.monsterids.Add(int.Parse(monsterGroupNode.GetAttribute("monsterid4")));
                }
                if (monsterGroupNode.GetAttribute("monsterid5") != "0") {
                    monsterGroup.monsterids.Add(int.Parse(monsterGroupNode.GetAttribute("monsterid5")));
                }
                // The sixth id is kept only when fewer than five were collected before it. With
                // ids a, b, c, 0, d, e, four are collected and e makes five. With all six
                // non-zero, the sixth is dropped, so a group never holds more than five ids.
                if (monsterGroupNode.GetAttribute("monsterid6") != "0" && monsterGroup.monsterids.Count < 5) {
                    monsterGroup.monsterids.Add(int.Parse(monsterGroupNode.GetAttribute("monsterid6")));
                }
                _BaseData.BaseData.dict_MonsterGroupConfig.Add(monsterGroup.monsterGroup_id, monsterGroup);
            }
            // Monsters are built as PetCard objects, like the pet table, but keyed by pet_id in
            // the id field rather than by type.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_monsterinfo").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement monsterNode in nodeList) {
                _BaseData.PetCard monsterCard = new _BaseData.PetCard();
                monsterCard.id = int.Parse(monsterNode.GetAttribute("pet_id"));
                monsterCard.name = monsterNode.GetAttribute("pet_name");
                monsterCard.levle = int.Parse(monsterNode.GetAttribute("pet_lv"));
                monsterCard.petIcon = monsterNode.GetAttribute("pet_icon");
                monsterCard.petModel = monsterNode.GetAttribute("pet_model");
                monsterCard.quality = int.Parse(monsterNode.GetAttribute("pet_quality"));
                monsterCard.grade = int.Parse(monsterNode.GetAttribute("pet_grade"));
                monsterCard.property = int.Parse(monsterNode.GetAttribute("pet_property"));
                monsterCard.tactical = int.Parse(monsterNode.GetAttribute("pet_tactical"));
                monsterCard.describe = monsterNode.GetAttribute("pet_introduce");
                // HP, maxHP and initialMaxHp all take pet_hpmax, so a monster starts at full
                // health. Attack caps healing at maxHP minus HP.
                monsterCard.HP = int.Parse(monsterNode.GetAttribute("pet_hpmax"));
                monsterCard.maxHP = int.Parse(monsterNode.GetAttribute("pet_hpmax"));
                monsterCard.initialMaxHp = int.Parse(monsterNode.GetAttribute("pet_hpmax"));
                // Monster skill columns are named skill1 to skill4, not pet_skill1 to pet_skill4.
                // As with pets, "0" is skipped.
                if (monsterNode.GetAttribute("skill1") != "0") {
                    monsterCard.skillList.Add(int.Parse(monsterNode.GetAttribute("skill1")));
                }
                if (monsterNode.GetAttribute("skill2") != "0") {
                    monsterCard.skillList.Add(int.Parse(monsterNode.GetAttribute("skill2")));
                }
                if (monsterNode.GetAttribute("skill3") != "0") {
                    monsterCard.skillList.Add(int.Parse(monsterNode.GetAttribute("skill3")));
                }
                if (monsterNode.GetAttribute("skill4") != "0") {
                    monsterCard.skillList.Add(int.Parse(monsterNode.GetAttribute("skill4")));
                }
                _BaseData.BaseData.dict_MonsterInfoConfig.Add(monsterCard.id, monsterCard);
            }
            // Reward scenes use the same SceneInfoConfig type as adventure scenes but go into
            // their own dictionary. scene_introduce comes from monster_introduce, and map_id,
            // scene_code and scene_counter are not set.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_sceneinfo_reward").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement rewardSceneNode in nodeList) {
                _BaseData.SceneInfoConfig rewardScene = new _BaseData.SceneInfoConfig();
                rewardScene.scene_id = int.Parse(rewardSceneNode.GetAttribute("scene_id"));
                rewardScene.scnen_name = rewardSceneNode.GetAttribute("scene_name");
                rewardScene.scene_introduce = rewardSceneNode.GetAttribute("monster_introduce");
                rewardScene.scene_type = int.Parse(rewardSceneNode.GetAttribute("scene_type"));
                rewardScene.scene_power = int.Parse(rewardSceneNode.GetAttribute("scene_act"));
                rewardScene.scene_key = int.Parse(rewardSceneNode.GetAttribute("scene_key"));
                rewardScene.scene_model1 = int.Parse(rewardSceneNode.GetAttribute("scene_model1"));
                rewardScene.scene_model2 = int.Parse(rewardSceneNode.GetAttribute("scene_model2"));
                rewardScene.scene_model3 = int.Parse(rewardSceneNode.GetAttribute("scene_model3"));
                rewardScene.monster_group1 = int.Parse(rewardSceneNode.GetAttribute("monster_group1"));
                rewardScene.monster_group2 = int.Parse(rewardSceneNode.GetAttribute("monster_group2"));
                rewardScene.monster_group3 = int.Parse(rewardSceneNode.GetAttribute("monster_group3"));
                // monster_groups again always receives three ids, zeros kept.
                rewardScene.monster_groups.Add(int.Parse(rewardSceneNode.GetAttribute("monster_group1")));
                rewardScene.monster_groups.Add(int.Parse(rewardSceneNode.GetAttribute("monster_group2")));
                rewardScene.monster_groups.Add(int.Parse(rewardSceneNode.GetAttribute("monster_group3")));
                rewardScene.drop1 = int.Parse(rewardSceneNode.GetAttribute("drop1"));
                rewardScene.monster_icon = rewardSceneNode.GetAttribute("monster_icon");
                rewardScene.monster_lv = int.Parse(rewardSceneNode.GetAttribute("monster_lv"));
                rewardScene.monster_quality = int.Parse(rewardSceneNode.GetAttribute("monster_quality"));
                rewardScene.tactical = int.Parse(rewardSceneNode.GetAttribute("monster_tactical"));
                rewardScene.golden = int.Parse(rewardSceneNode.GetAttribute("golden"));
                rewardScene.scene_audio = rewardSceneNode.GetAttribute("scene_sound");
                rewardScene.item_number = int.Parse(rewardSceneNode.GetAttribute("item_number"));
                _BaseData.BaseData.dict_SceneInfo_RewardConfig.Add(rewardScene.scene_id, rewardScene);
            }
            // Tasks are keyed by task_id. Each task's next-task ids go into the towardTaskId list.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_task").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement taskNode in nodeList) {
                _BaseData.TaskConfig taskConfig = new _BaseData.TaskConfig();
                taskConfig.taskId = int.Parse(taskNode.GetAttribute("task_id"));
                taskConfig.taskType = int.Parse(taskNode.GetAttribute("task_type"));
                taskConfig.forwardTaskId = int.Parse(taskNode.GetAttribute("forwardtask_id"));
                // A towardstask_id longer than four characters is read as two four-character ids,
                // so "10021003" gives 1002 and 1003. It needs at least eight characters: five to
                // seven make Substring(4, 4) throw, and characters past the eighth are ignored.
                if (taskNode.GetAttribute("towardstask_id").Length > 4) {
                    taskConfig.towardTaskId.Add(int.Parse(taskNode.GetAttribute("towardstask_id").Substring(0, 4)));
                    taskConfig.towardTaskId.Add(int.Parse(taskNode.GetAttribute("towardstask_id").Substring(4, 4)));
                } else {
                    // Four characters or fewer are parsed as a single id.
                    taskConfig.towardTaskId.Add(int.Parse(taskNode.GetAttribute("towardstask_id")));
                }
                taskConfig.taskNeedLv = int.Parse(taskNode.GetAttribute("needlv"));
                taskConfig.taskDes = taskNode.GetAttribute("introduce");
                taskConfig.taskCharExp = int.Parse(taskNode.GetAttribute("charexp"));
                taskConfig.taskCoupon = int.Parse(taskNode.GetAttribute("coupon"));
                taskConfig.taskGold = int.Parse(taskNode.GetAttribute("gold"));
                taskConfig.taskPower = int.Parse(taskNode.GetAttribute("physical"));
                taskConfig.condition_type = int.Parse(taskNode.GetAttribute("condition_type"));
                taskConfig.condition_need = int.Parse(taskNode.GetAttribute("condition_need"));
                taskConfig.condition_count = int.Parse(taskNode.GetAttribute("condition_count"));
                taskConfig.taskName = taskNode.GetAttribute("task_name");
                // Reward slots 1 to 3 map item id to itemcount, and "0" items are skipped. The
                // same item twice in one row throws from Dictionary.Add.
                for (int rewardIndex = 1; rewardIndex < 4; rewardIndex++) {
                    if (taskNode.GetAttribute("item" + rewardIndex.ToString()) != "0") {
                        taskConfig.equipReward.Add(int.Parse(taskNode.GetAttribute("item" + rewardIndex.ToString())), int.Parse(taskNode.GetAttribute("itemcount" + rewardIndex.ToString())));
                    }
                }
                _BaseData.BaseData.dict_TaskConfig.Add(taskConfig.taskId, taskConfig);
            }
            // Equipment recipes are keyed by equipitem_id. Slots 1 to 4 map an item id to its
            // item_number, skipping "0".
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_equipitem_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement equipItemNode in nodeList) {
                _BaseData.EquipItemConfig equipItem = new _BaseData.EquipItemConfig();
                equipItem.equipItemId = int.Parse(equipItemNode.GetAttribute("equipitem_id"));
                for (int needIndex = 1; needIndex < 5; needIndex++) {
                    if (equipItemNode.GetAttribute("item" + needIndex.ToString()) != "0") {
                        equipItem.equipItemNeed.Add(int.Parse(equipItemNode.GetAttribute("item" + needIndex.ToString())), int.Parse(equipItemNode.GetAttribute("item_number" + needIndex.ToString())));
                    }
                }
                equipItem.price = int.Parse(equipItemNode.GetAttribute("price"));
                _BaseData.BaseData.dict_EquipItemConfig.Add(equipItem.equipItemId, equipItem);
            }
            // Quality demands are keyed by pet_type. Each of the ten lists gets four values from
            // columns named "qu" + tier + "0" + n: qualityList3 reads qu301 to qu304, and
            // qualityList10 reads qu1001 to qu1004. Zeros are kept, so every list has exactly four
            // entries.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_qualitydemand").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement qualityNode in nodeList) {
                _BaseData.QualityDemand qualityDemand = new _BaseData.QualityDemand();
                qualityDemand.petType = int.Parse(qualityNode.GetAttribute("pet_type"));
                qualityDemand.petName = qualityNode.GetAttribute("pet_name");
                for (int index = 1; index < 5; index++) {
                    qualityDemand.qualityList1.Add(int.Parse(qualityNode.GetAttribute("qu10" + index.ToString())));
                }
                for (int index = 1; index < 5; index++) {
                    qualityDemand.qualityList2.Add(int.Parse(qualityNode.GetAttribute("qu20" + index.ToString())));
                }
                for (int index = 1; index < 5; index++) {
                    qualityDemand.qualityList3.Add(int.Parse(qualityNode.GetAttribute("qu30" + index.ToString())));
                }
                for (int index = 1; index < 5; index++) {
                    qualityDemand.qualityList4.Add(int.Parse(qualityNode.GetAttribute("qu40" + index.ToString())));
                }
                for (int index = 1; index < 5; index++) {
                    qualityDemand.qualityList5.Add(int.Parse(qualityNode.GetAttribute("qu50" + index.ToString())));
                }
                for (int index = 1; index < 5; index++) {
                    qualityDemand.qualityList6.Add(int.Parse(qualityNode.GetAttribute("qu60" + index.ToString())));
                }
                for (int index = 1; index < 5; index++) {
                    qualityDemand.qualityList7.Add(int.Parse(qualityNode.GetAttribute("qu70" + index.ToString())));
                }
                for (int index = 1; index < 5; index++) {
                    qualityDemand.qualityList8.Add(int.Parse(qualityNode.GetAttribute("qu80" + index.ToString())));
                }
                for (int index = 1; index < 5; index++) {
                    qualityDemand.qualityList9.Add(int.Parse(qualityNode.GetAttribute("qu90" + index.ToString())));
                }
                for (int index = 1; index < 5; index++) {
                    qualityDemand.qualityList10.Add(int.Parse(qualityNode.GetAttribute("qu100" + index.ToString())));
                }
                _BaseData.BaseData.dict_QualityDemandConfig.Add(qualityDemand.petType, qualityDemand);
            }
            // Drops are keyed by drop_id, with up to ten slots mapping item{n}_id to
            // item{n}_number and "0" ids skipped.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_drop").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement dropNode in nodeList) {
                _BaseData.DropConfig dropConfig = new _BaseData.DropConfig();
                dropConfig.drop_id = int.Parse(dropNode.GetAttribute("drop_id"));
                for (int dropIndex = 1; dropIndex <= 10; dropIndex++) {
                    if (dropNode.GetAttribute("item" + dropIndex.ToString() + "_id") != "0") {
                        dropConfig.drop_item.Add(int.Parse(dropNode.GetAttribute("item" + dropIndex.ToString() + "_id")), int.Parse(dropNode.GetAttribute("item" + dropIndex.ToString() + "_number")));
                    }
                }
                dropConfig.number = int.Parse(dropNode.GetAttribute("number"));
                _BaseData.BaseData.dict_DropConfig.Add(dropConfig.drop_id, dropConfig);
            }
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_addpetattribute_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement addAttributeNode in nodeList) {
                _BaseData.AddPetAttributeConf addAttribute = new _BaseData.AddPetAttributeConf();
                addAttribute.add_id = int.Parse(addAttributeNode.GetAttribute("add_id"));
                addAttribute.add_name = addAttributeNode.GetAttribute("add_name");
                addAttribute.add_quality = int.Parse(addAttributeNode.GetAttribute("add_quality"));
                addAttribute.add_describe = addAttributeNode.GetAttribute("add_describe");
                // The columns map shifted by one: pet1_type fills main_pettype, pet2_type fills
                // pet1_type and pet3_type fills pet2_type.
                addAttribute.main_pettype = int.Parse(addAttributeNode.GetAttribute("pet1_type"));
                addAttribute.pet1_type = int.Parse(addAttributeNode.GetAttribute("pet2_type"));
                addAttribute.pet2_type = int.Parse(addAttributeNode.GetAttribute("pet3_type"));
                addAttribute.add_type = int.Parse(addAttributeNode.GetAttribute("add_type"));
                addAttribute.add_maxHp = float.Parse(addAttributeNode.GetAttribute("add_hpmax"), System.Globalization.CultureInfo.InvariantCulture);
                addAttribute.add_physicalAttack = float.Parse(addAttributeNode.GetAttribute("add_physicalattack"), System.Globalization.CultureInfo.InvariantCulture);
                addAttribute.add_magicAttack = float.Parse(addAttributeNode.GetAttribute("add_magicattack"), System.Globalization.CultureInfo.InvariantCulture);
                // The attribute name add_phsicaldef is read exactly as written, so the column in
                // the file must carry that spelling.
                addAttribute.add_physicalDef = float.Parse(addAttributeNode.GetAttribute("add_phsicaldef"), System.Globalization.CultureInfo.InvariantCulture);
                addAttribute.add_magicDef = float.Parse(addAttributeNode.GetAttribute("add_magicdef"), System.Globalization.CultureInfo.InvariantCulture);
                addAttribute.add_maxMp = float.Parse(addAttributeNode.GetAttribute("add_mpmax"), System.Globalization.CultureInfo.InvariantCulture);
                addAttribute.add_hit = float.Parse(addAttributeNode.GetAttribute("add_hit"), System.Globalization.CultureInfo.InvariantCulture);
                addAttribute.add_dodge = float.Parse(addAttributeNode.GetAttribute("add_dodge"), System.Globalization.CultureInfo.InvariantCulture);
                addAttribute.add_crit = float.Parse(addAttributeNode.GetAttribute("add_crit"), System.Globalization.CultureInfo.InvariantCulture);
                addAttribute.add_toughness = float.Parse(addAttributeNode.GetAttribute("add_toughness"), System.Globalization.CultureInfo.InvariantCulture);
                addAttribute.add_attackSpeed = float.Parse(addAttributeNode.GetAttribute("add_attackspeed"), System.Globalization.CultureInfo.InvariantCulture);
                _BaseData.BaseData.dict_AddPetAttributeConfig.Add(addAttribute.add_id, addAttribute);
            }
            // Section-test maps are keyed by the id column. points and boxs each receive five
            // values, zeros kept, paired by index.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_sectiontest_mapinfo").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement sectionMapNode in nodeList) {
                _BaseData.SectionTest_MapInfoConf sectionMap = new _BaseData.SectionTest_MapInfoConf();
                sectionMap.map_id = int.Parse(sectionMapNode.GetAttribute("id"));
                sectionMap.need_lv = int.Parse(sectionMapNode.GetAttribute("need_lv"));
                sectionMap.name = sectionMapNode.GetAttribute("name");
                sectionMap.describe = sectionMapNode.GetAttribute("describe");
                sectionMap.background = sectionMapNode.GetAttribute("background");
                for (int pointIndex = 1; pointIndex <= 5; pointIndex++) {
                    sectionMap.points.Add(int.Parse(sectionMapNode.GetAttribute("point" + pointIndex.ToString())));
                    sectionMap.boxs.Add(int.Parse(sectionMapNode.GetAttribute("box" + pointIndex.ToString())));
                }
                _BaseData.BaseData.dict_SectionTest_MapInfoConfig.Add(sectionMap.map_id, sectionMap);
            }
            // Section-test scenes are keyed by scene_id. monster_groups and scene_models each get
            // three entries, paired by index, zeros kept.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_sceneinfo_sectiontest").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement sectionSceneNode in nodeList) {
                _BaseData.Sceneinfo_SectionTestConf sectionScene = new _BaseData.Sceneinfo_SectionTestConf();
                sectionScene.scene_id = int.Parse(sectionSceneNode.GetAttribute("scene_id"));
                sectionScene.scene_name = sectionSceneNode.GetAttribute("scene_name");
                sectionScene.scene_introduce = sectionSceneNode.GetAttribute("scene_introduce");
                sectionScene.scene_type = int.Parse(sectionSceneNode.GetAttribute("scene_type"));
                sectionScene.map_id = int.Parse(sectionSceneNode.GetAttribute("map_id"));
                for (int groupIndex = 1; groupIndex <= 3; groupIndex++) {
                    sectionScene.monster_groups.Add(int.Parse(sectionSceneNode.GetAttribute("monster_group" + groupIndex.ToString())));
                    sectionScene.scene_models.Add(int.Parse(sectionSceneNode.GetAttribute("scene_model" + groupIndex.ToString())));
                }
                sectionScene.char_exp = int.Parse(sectionSceneNode.GetAttribute("charexp"));
                sectionScene.pet_exp = int.Parse(sectionSceneNode.GetAttribute("petexp"));
                sectionScene.golden = int.Parse(sectionSceneNode.GetAttribute("golden"));
                sectionScene.scene_code = int.Parse(sectionSceneNode.GetAttribute("scene_code"));
                sectionScene.scene_counter = int.Parse(sectionSceneNode.GetAttribute("scene_counter"));
                sectionScene.scene_act = int.Parse(sectionSceneNode.GetAttribute("scene_act"));
                sectionScene.scene_key = int.Parse(sectionSceneNode.GetAttribute("scene_key"));
                sectionScene.scene_audio = sectionSceneNode.GetAttribute("scene_sound");
                sectionScene.item_number = int.Parse(sectionSceneNode.GetAttribute("item_number"));
                _BaseData.BaseData.dict_Sceneinfo_SectionTestConfig.Add(sectionScene.scene_id, sectionScene);
            }
            // Diggings are keyed by diggings_id, and the char_lv column fills diggings_charlv.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_diggings_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement diggingsNode in nodeList) {
                _BaseData.DiggingsConf diggings = new _BaseData.DiggingsConf();
                diggings.diggings_id = int.Parse(diggingsNode.GetAttribute("diggings_id"));
                diggings.diggings_size = int.Parse(diggingsNode.GetAttribute("diggings_size"));
                diggings.diggings_type = int.Parse(diggingsNode.GetAttribute("diggings_type"));
                diggings.diggings_charlv = int.Parse(diggingsNode.GetAttribute("char_lv"));
                diggings.max_resource = int.Parse(diggingsNode.GetAttribute("max_resource"));
                diggings.resource_output = int.Parse(diggingsNode.GetAttribute("resource_output"));
                _BaseData.BaseData.dict_DiggingsConfig.Add(diggings.diggings_id, diggings);
            }
            // Search entries are keyed by attack_num, stored as plunder_count, not by attack_id.
            // Lookups therefore go by that count, and two rows with the same attack_num throw.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_diggingsattack_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement scerchNode in nodeList) {
                _BaseData.DiggingsScerchGoldConf scerchGold = new _BaseData.DiggingsScerchGoldConf();
                scerchGold.scerch_id = int.Parse(scerchNode.GetAttribute("attack_id"));
                scerchGold.plunder_count = int.Parse(scerchNode.GetAttribute("attack_num"));
                scerchGold.scerch_cost = int.Parse(scerchNode.GetAttribute("consume_num"));
                _BaseData.BaseData.dict_diggingsScerchGoldConfig.Add(scerchGold.plunder_count, scerchGold);
            }
            // Strengthening grades are keyed by strong_grade, and the three rates are parsed with
            // InvariantCulture.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_item_strong_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement strongNode in nodeList) {
                _BaseData.ItemStrongConf strongConf = new _BaseData.ItemStrongConf();
                strongConf.strong_grade = int.Parse(strongNode.GetAttribute("strong_grade"));
                strongConf.strong_prob = float.Parse(strongNode.GetAttribute("strong_prob"), System.Globalization.CultureInfo.InvariantCulture);
                strongConf.cost_rate = float.Parse(strongNode.GetAttribute("cost_rate"), System.Globalization.CultureInfo.InvariantCulture);
                strongConf.add_rate = float.Parse(strongNode.GetAttribute("add_rate"), System.Globalization.CultureInfo.InvariantCulture);
                _BaseData.BaseData.dict_ietmStrongConfig.Add(strongConf.strong_grade, strongConf);
            }
            // VIP levels are keyed by vip_lv. The four boxing_num columns fill add_boxing in
            // order, so it always has four entries.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_vip_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement vipNode in nodeList) {
                _BaseData.VipPrivilegeConf vipPrivilege = new _BaseData.VipPrivilegeConf();
                vipPrivilege.vip_lv = int.Parse(vipNode.GetAttribute("vip_lv"));
                vipPrivilege.powerCount = int.Parse(vipNode.GetAttribute("powernum"));
                vipPrivilege.need_rmb = int.Parse(vipNode.GetAttribute("need_rmb"));
                vipPrivilege.goldCount = int.Parse(vipNode.GetAttribute("goldnum"));
                vipPrivilege.freeGoldCount = int.Parse(vipNode.GetAttribute("goldfreenum"));
                vipPrivilege.freePowerCount = int.Parse(vipNode.GetAttribute("powerfreenum"));
                vipPrivilege.item_bag = int.Parse(vipNode.GetAttribute("item_bag"));
                vipPrivilege.add_arenaCount = int.Parse(vipNode.GetAttribute("add_arenanum"));
                vipPrivilege.add_diggingsCount = int.Parse(vipNode.GetAttribute("add_diggingsnum"));
                vipPrivilege.add_rewardCount = int.Parse(vipNode.GetAttribute("add_rewardnum"));
                vipPrivilege.add_boxing.Add(int.Parse(vipNode.GetAttribute("boxing_num1")));
                vipPrivilege.add_boxing.Add(int.Parse(vipNode.GetAttribute("boxing_num2")));
                vipPrivilege.add_boxing.Add(int.Parse(vipNode.GetAttribute("boxing_num3")));
                vipPrivilege.add_boxing.Add(int.Parse(vipNode.GetAttribute("boxing_num4")));
                vipPrivilege.insurance = int.Parse(vipNode.GetAttribute("insurance"));
                vipPrivilege.add_coolpetnum = int.Parse(vipNode.GetAttribute("add_coolpetnum"));
                _BaseData.BaseData.dict_vipPrivilegeConfig.Add(vipPrivilege.vip_lv, vipPrivilege);
            }
            // VIP item bags are keyed by item_id. Up to three itemId{n} to num{n} pairs are kept,
            // skipping "0".
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_vipitembag_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement vipBagNode in nodeList) {
                _BaseData.VipItemBagConf vipItemBag = new _BaseData.VipItemBagConf();
                vipItemBag.item_id = int.Parse(vipBagNode.GetAttribute("item_id"));
                vipItemBag.accessory1 = int.Parse(vipBagNode.GetAttribute("accessory1"));
                vipItemBag.accessory2 = int.Parse(vipBagNode.GetAttribute("accessory2"));
                for (int bagIndex = 1; bagIndex <= 3; bagIndex++) {
                    if (vipBagNode.GetAttribute("itemId" + bagIndex.ToString()) != "0") {
                        vipItemBag.itemAndCount.Add(int.Parse(vipBagNode.GetAttribute("itemId" + bagIndex.ToString())), int.Parse(vipBagNode.GetAttribute("num" + bagIndex.ToString())));
                    }
                }
                _BaseData.BaseData.dict_vipItemBagConfig.Add(vipItemBag.item_id, vipItemBag);
            }
            // Sign-in rewards are keyed by mon_id.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_item_sign_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement signNode in nodeList) {
                _BaseData.SignInfo signInfo = new _BaseData.SignInfo();
                signInfo.mon_id = int.Parse(signNode.GetAttribute("mon_id"));
                signInfo.item_id = int.Parse(signNode.GetAttribute("item_id"));
                signInfo.item_num = int.Parse(signNode.GetAttribute("item_num"));
                signInfo.is_vip = int.Parse(signNode.GetAttribute("is_vip"));
                signInfo.cost = int.Parse(signNode.GetAttribute("cost"));
                _BaseData.BaseData.dict_SignConfig.Add(signInfo.mon_id, signInfo);
            }
            // Mall entries are keyed by mall_id, and the name column fills mall_name.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_mall_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement mallNode in nodeList) {
                _BaseData.MallConf mallConf = new _BaseData.MallConf();
                mallConf.mall_id = int.Parse(mallNode.GetAttribute("mall_id"));
                mallConf.mall_name = mallNode.GetAttribute("name");
                mallConf.icon = mallNode.GetAttribute("icon");
                mallConf.isrecommend = int.Parse(mallNode.GetAttribute("isrecommend"));
                mallConf.need_rmb = int.Parse(mallNode.GetAttribute("need_rmb"));
                mallConf.describe = mallNode.GetAttribute("describe");
                mallConf.gift = int.Parse(mallNode.GetAttribute("gift"));
                mallConf.coupon = int.Parse(mallNode.GetAttribute("coupon"));
                _BaseData.BaseData.dict_MallConfig.Add(mallConf.mall_id, mallConf);
            }
            // Coupon purchases are keyed by coupon_num, stored as addCount, so each count may
            // appear only once.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_coupon_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement couponNode in nodeList) {
                _BaseData.AddGoldPowerConf goldPower = new _BaseData.AddGoldPowerConf();
                goldPower.addCount = int.Parse(couponNode.GetAttribute("coupon_num"));
                goldPower.addGoldNeedCoupon = int.Parse(couponNode.GetAttribute("goldcoupon"));
                goldPower.addPowerNeedCoupon = int.Parse(couponNode.GetAttribute("powercoupon"));
                goldPower.getGold = int.Parse(couponNode.GetAttribute("addgold"));
                goldPower.getPower = int.Parse(couponNode.GetAttribute("addpower"));
                _BaseData.BaseData.dict_AddGoldPowerConfig.Add(goldPower.addCount, goldPower);
            }
            // Guide texts are keyed by the numeric id column.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_guide_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement guideNode in nodeList) {
                _BaseData.GuideConf guideConf = new _BaseData.GuideConf();
                guideConf.guideNum = int.Parse(guideNode.GetAttribute("id"));
                guideConf.guideDescribe = guideNode.GetAttribute("describe");
                _BaseData.BaseData.dict_GuideConfig.Add(guideConf.guideNum, guideConf);
            }
            // Shop goods are keyed by uid, stored as good_id, which is separate from item_id, so
            // one item can be sold under several uids.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_shop_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement shopNode in nodeList) {
                _BaseData.ShopConf shopConf = new _BaseData.ShopConf();
                shopConf.good_id = int.Parse(shopNode.GetAttribute("uid"));
                shopConf.item_id = int.Parse(shopNode.GetAttribute("item_id"));
                shopConf.number = int.Parse(shopNode.GetAttribute("number"));
                shopConf.price = int.Parse(shopNode.GetAttribute("one_price"));
                shopConf.price_type = int.Parse(shopNode.GetAttribute("buy_type"));
                _BaseData.BaseData.dict_ShopConfig.Add(shopConf.good_id, shopConf);
            }
            // Union activity monsters are read into a single type and split by mon_type below.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_activity_monster_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement activityMonsterNode in nodeList) {
                _BaseData.UnionActivityMonsterConf activityMonster = new _BaseData.UnionActivityMonsterConf();
                activityMonster.monsterId = int.Parse(activityMonsterNode.GetAttribute("mon_id"));
                activityMonster.monsterType = int.Parse(activityMonsterNode.GetAttribute("mon_type"));
                activityMonster.needUnionLv = int.Parse(activityMonsterNode.GetAttribute("union_lv"));
                activityMonster.win_drop = int.Parse(activityMonsterNode.GetAttribute("win_drop"));
                activityMonster.defeat_drop = int.Parse(activityMonsterNode.GetAttribute("defeat_drop"));
                // mon_type 1000 goes to the expedition dictionary and 2000 to the strongpoint
                // dictionary. Any other type is parsed but not stored.
                if (activityMonster.monsterType == 1000) {
                    _BaseData.BaseData.dict_UnionExpeditionMonsterConfig.Add(activityMonster.monsterId, activityMonster);
                } else if (activityMonster.monsterType == 2000) {
                    _BaseData.BaseData.dict_UnionStrongPointMonsterConfig.Add(activityMonster.monsterId, activityMonster);
                }
            }
            // Activity start times are keyed by uid.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_activity_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement activityNode in nodeList) {
                _BaseData.UnionActivityStartTimeConf activityTime = new _BaseData.UnionActivityStartTimeConf();
                activityTime.activityId = int.Parse(activityNode.GetAttribute("uid"));
                activityTime.activityTime = int.Parse(activityNode.GetAttribute("act_time"));
                activityTime.activityType = int.Parse(activityNode.GetAttribute("act_type"));
                activityTime.activityName = activityNode.GetAttribute("act_name");
                activityTime.activityDescribe = activityNode.GetAttribute("act_introduce");
                _BaseData.BaseData.dict_UnionActivityTimeConfig.Add(activityTime.activityId, activityTime);
            }
            // Union icons form a plain list in file order. Nothing is deduplicated and no key is
            // read.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_unionicon_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement unionIconNode in nodeList) {
                _BaseData.BaseData.dict_UnionIconConf.Add(unionIconNode.GetAttribute("icon"));
            }
            // Union base-war points are keyed by uid, and each carries the mon_id it refers to.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_activity_point_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement basePointNode in nodeList) {
                _BaseData.UnionBaseWarConf baseWar = new _BaseData.UnionBaseWarConf();
                baseWar.uid = int.Parse(basePointNode.GetAttribute("uid"));
                baseWar.baseWarName = basePointNode.GetAttribute("name");
                baseWar.baseWarDescribe = basePointNode.GetAttribute("introduce");
                baseWar.icon = basePointNode.GetAttribute("icon");
                baseWar.monsterId = int.Parse(basePointNode.GetAttribute("mon_id"));
                _BaseData.BaseData.dict_UnionBaseWarConfig.Add(baseWar.uid, baseWar);
            }
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_rule_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement ruleNode in nodeList) {
                // The switch compares the raw text, so "1001" must match exactly, with no spaces
                // or leading zeros. Types 1004, 1005 and any unknown type are read but dropped.
                // Each list keeps its rules in file order.
                switch (ruleNode.GetAttribute("rule_type")) {
                case "1001":
                    _BaseData.BaseData.dict_ArenaRuleConfig.Add(ruleNode.GetAttribute("rule_content"));
                    break;
                case "1002":
                    _BaseData.BaseData.dict_RewardRuleConfig.Add(ruleNode.GetAttribute("rule_content"));
                    break;
                case "1003":
                    _BaseData.BaseData.dict_SectiontestRuleConfig.Add(ruleNode.GetAttribute("rule_content"));
                    break;
                case "1004":
                    break;
                case "1005":
                    break;
                case "1006":
                    _BaseData.BaseData.dict_DiggingRuleConfig.Add(ruleNode.GetAttribute("rule_content"));
                    break;
                case "1007":
                    _BaseData.BaseData.dict_UnionActivityRuleConfig.Add(ruleNode.GetAttribute("rule_content"));
                    break;
                case "1008":
                    _BaseData.BaseData.dict_BoxingMatchRuleConfig.Add(ruleNode.GetAttribute("rule_content"));
                    break;
                case "1009":
                    _BaseData.BaseData.dict_ExcitationRuleConfig.Add(ruleNode.GetAttribute("rule_content"));
                    break;
                default:
                    break;
                }
            }
            // Union buildings are sorted into three dictionaries by the first character of
            // type_id.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_union_build_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement buildNode in nodeList) {
                _BaseData.UnionBuildingConf building = new _BaseData.UnionBuildingConf();
                building.buildType_id = int.Parse(buildNode.GetAttribute("type_id"));
                building.buildName = buildNode.GetAttribute("name");
                building.buildIcon = buildNode.GetAttribute("icon");
                building.buildDescribe = buildNode.GetAttribute("introduce");
                building.needLv = int.Parse(buildNode.GetAttribute("open_lv"));
                // type_id "3005", for example, starts with "3" and goes to dict_UnionBuildConfig.
                // A first character other than 1, 3 or 4 leaves the building unstored. An empty
                // type_id has already thrown in int.Parse above.
                switch (buildNode.GetAttribute("type_id").Substring(0, 1)) {
                case "1":
                    _BaseData.BaseData.dict_UnionSkillConfig.Add(building.buildType_id, building);
                    break;
                case "4":
                    _BaseData.BaseData.dict_UnionPetConfig.Add(building.buildType_id, building);
                    break;
                case "3":
                    _BaseData.BaseData.dict_UnionBuildConfig.Add(building.buildType_id, building);
                    break;
                default:
                    break;
                }
            }
            // Building levels are keyed by uid, and the entries made here are the targets that the
            // skill and arms tables below change.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_union_build_detail_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement buildDetailNode in nodeList) {
                _BaseData.UnionBuildingLvConf buildingLv = new _BaseData.UnionBuildingLvConf();
                buildingLv.buildUid = int.Parse(buildDetailNode.GetAttribute("uid"));
                buildingLv.buildType_id = int.Parse(buildDetailNode.GetAttribute("type_id"));
                buildingLv.buildLv = int.Parse(buildDetailNode.GetAttribute("lv"));
                buildingLv.buildNeedExp = int.Parse(buildDetailNode.GetAttribute("need_build"));
                buildingLv.buildEncourage = int.Parse(buildDetailNode.GetAttribute("is_add"));
                buildingLv.outPutGold = int.Parse(buildDetailNode.GetAttribute("gold"));
                buildingLv.outPutCoupon = int.Parse(buildDetailNode.GetAttribute("coupon"));
                buildingLv.tactical = int.Parse(buildDetailNode.GetAttribute("battle"));
                // The four need_item ids and four itemexp values are paired by index, zeros kept,
                // so both lists always have four entries.
                for (int itemIndex = 1; itemIndex <= 4; itemIndex++) {
                    buildingLv.buildNeedItemList.Add(int.Parse(buildDetailNode.GetAttribute("need_item" + itemIndex.ToString())));
                    buildingLv.buildNeedItemExpList.Add(int.Parse(buildDetailNode.GetAttribute("itemexp" + itemIndex.ToString())));
                }
                _BaseData.BaseData.dict_UnionBuildLvConfig.Add(buildingLv.buildUid, buildingLv);
            }
            // This table makes no entries of its own. It sets stats on level entries created by
            // the build detail table, so it must run after that table, and a uid not found there
            // throws KeyNotFoundException.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_union_skill_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement unionSkillNode in nodeList) {
                // The uid is parsed again for each assignment. Ten stats are set on the same
                // entry.
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionSkillNode.GetAttribute("uid"))].hpMax = int.Parse(unionSkillNode.GetAttribute("hpmax"));
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionSkillNode.GetAttribute("uid"))].physicalAttack = int.Parse(unionSkillNode.GetAttribute("physicalattack"));
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionSkillNode.GetAttribute("uid"))].magicAttack = int.Parse(unionSkillNode.GetAttribute("magicattack"));
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionSkillNode.GetAttribute("uid"))].physicalDef = int.Parse(unionSkillNode.GetAttribute("physicaldef"));
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionSkillNode.GetAttribute("uid"))].magicDef = int.Parse(unionSkillNode.GetAttribute("magicdef"));
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionSkillNode.GetAttribute("uid"))].hit = int.Parse(unionSkillNode.GetAttribute("hit"));
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionSkillNode.GetAttribute("uid"))].toughness = int.Parse(unionSkillNode.GetAttribute("toughness"));
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionSkillNode.GetAttribute("uid"))].miss = int.Parse(unionSkillNode.GetAttribute("dodge"));
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionSkillNode.GetAttribute("uid"))].crit = int.Parse(unionSkillNode.GetAttribute("crit"));
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionSkillNode.GetAttribute("uid"))].attackSpeed = int.Parse(unionSkillNode.GetAttribute("attackspeed"));
            }
            // The arms table runs after the skill table, so for a uid present in both, its hit,
            // toughness, miss and crit replace the skill values. It also sets tactical from the
            // battle column. The same KeyNotFoundException rule applies.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_union_arms_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement unionArmsNode in nodeList) {
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionArmsNode.GetAttribute("uid"))].hit = int.Parse(unionArmsNode.GetAttribute("hit"));
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionArmsNode.GetAttribute("uid"))].toughness = int.Parse(unionArmsNode.GetAttribute("toughness"));
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionArmsNode.GetAttribute("uid"))].miss = int.Parse(unionArmsNode.GetAttribute("dodge"));
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionArmsNode.GetAttribute("uid"))].crit = int.Parse(unionArmsNode.GetAttribute("crit"));
                _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse(unionArmsNode.GetAttribute("uid"))].tactical = int.Parse(unionArmsNode.GetAttribute("battle"));
            }
            // Union drops are keyed by scene_id. drop1 to drop7 all go into dropList, zeros kept,
            // so it always has seven entries.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_union_drop_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement unionDropNode in nodeList) {
                _BaseData.UnionDropConf unionDrop = new _BaseData.UnionDropConf();
                unionDrop.scene_id = int.Parse(unionDropNode.GetAttribute("scene_id"));
                for (int dropSlot = 1; dropSlot < 8; dropSlot++) {
                    unionDrop.dropList.Add(int.Parse(unionDropNode.GetAttribute("drop" + dropSlot.ToString())));
                }
                unionDrop.gold = int.Parse(unionDropNode.GetAttribute("gold"));
                unionDrop.coupon = int.Parse(unionDropNode.GetAttribute("coupon"));
                unionDrop.donate = int.Parse(unionDropNode.GetAttribute("donate"));
                _BaseData.BaseData.dict_UnionDropConfig.Add(unionDrop.scene_id, unionDrop);
            }
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_leveltips_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement levelTipNode in nodeList) {
                // Level tips map a level number straight to its content text.
                _BaseData.BaseData.dict_LevelTipsConfig.Add(int.Parse(levelTipNode.GetAttribute("level")), levelTipNode.GetAttribute("content"));
            }
            // Activity guides are keyed by activity_id, and open_lv fills openLv.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_activity_guide_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement activityGuideNode in nodeList) {
                _BaseData.ActivityGuideConf activityGuide = new _BaseData.ActivityGuideConf();
                activityGuide.activity_id = int.Parse(activityGuideNode.GetAttribute("activity_id"));
                activityGuide.activity_title = activityGuideNode.GetAttribute("activity_title");
                activityGuide.activity_type = Globe.GetXmlList(activityGuideNode.GetAttribute("activity_type"));
                activityGuide.introduce = activityGuideNode.GetAttribute("introduce");
                activityGuide.rewardIntroduce = activityGuideNode.GetAttribute("rewardintroduce");
                activityGuide.openLv = int.Parse(activityGuideNode.GetAttribute("open_lv"));
                _BaseData.BaseData.dict_ActivityGuideConfig.Add(activityGuide.activity_id, activityGuide);
            }
            // Boxing match types are keyed by type_id.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_boxing_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement boxingNode in nodeList) {
                _BaseData.BoxingMatchConf boxingMatch = new _BaseData.BoxingMatchConf();
                boxingMatch.type_id = int.Parse(boxingNode.GetAttribute("type_id"));
                boxingMatch.go_price = int.Parse(boxingNode.GetAttribute("go_price"));
                boxingMatch.go_type = int.Parse(boxingNode.GetAttribute("go_type"));
                boxingMatch.earning = int.Parse(boxingNode.GetAttribute("earning"));
                boxingMatch.earning_type = int.Parse(boxingNode.GetAttribute("earning_type"));
                boxingMatch.into_lv = int.Parse(boxingNode.GetAttribute("into_lv"));
                boxingMatch.num = int.Parse(boxingNode.GetAttribute("num"));
                _BaseData.BaseData.dict_BoxingMatchConfig.Add(boxingMatch.type_id, boxingMatch);
            }
            // Star souls are keyed by soul_id. pot1 to pot10 fill pots, zeros kept, so it always
            // has ten entries.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_star_soul_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement starSoulNode in nodeList) {
                _BaseData.StarSoulConf starSoul = new _BaseData.StarSoulConf();
                starSoul.soul_id = int.Parse(starSoulNode.GetAttribute("soul_id"));
                starSoul.soul_name = starSoulNode.GetAttribute("soul_name");
                starSoul.cost_type = int.Parse(starSoulNode.GetAttribute("cost_type"));
                starSoul.cost_num = int.Parse(starSoulNode.GetAttribute("cost_num"));
                starSoul.get_exp = int.Parse(starSoulNode.GetAttribute("get_exp"));
                starSoul.soul_lv = int.Parse(starSoulNode.GetAttribute("soul_lv"));
                for (int potIndex = 1; potIndex < 11; potIndex++) {
                    starSoul.pots.Add(int.Parse(starSoulNode.GetAttribute("pot" + potIndex.ToString())));
                }
                _BaseData.BaseData.dict_StarSoulConfig.Add(starSoul.soul_id, starSoul);
            }
            // Star soul pots are keyed by pot_id, with one int per stat bonus.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_star_soul_pot_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement starSoulPotNode in nodeList) {
                _BaseData.StarSoulPotConf starSoulPot = new _BaseData.StarSoulPotConf();
                starSoulPot.pot_id = int.Parse(starSoulPotNode.GetAttribute("pot_id"));
                starSoulPot.pot_name = starSoulPotNode.GetAttribute("pot_name");
                starSoulPot.pot_intro = starSoulPotNode.GetAttribute("pot_intro");
                starSoulPot.need_exp = int.Parse(starSoulPotNode.GetAttribute("need_exp"));
                starSoulPot.add_hpmax = int.Parse(starSoulPotNode.GetAttribute("add_hpmax"));
                starSoulPot.add_physicalAttack = int.Parse(starSoulPotNode.GetAttribute("add_physicalattack"));
                starSoulPot.add_magicAttack = int.Parse(starSoulPotNode.GetAttribute("add_magicattack"));
                starSoulPot.add_physicalDef = int.Parse(starSoulPotNode.GetAttribute("add_physicaldef"));
                starSoulPot.add_magicDef = int.Parse(starSoulPotNode.GetAttribute("add_magicdef"));
                starSoulPot.add_hit = int.Parse(starSoulPotNode.GetAttribute("add_hit"));
                starSoulPot.add_dodge = int.Parse(starSoulPotNode.GetAttribute("add_dodge"));
                starSoulPot.add_crit = int.Parse(starSoulPotNode.GetAttribute("add_crit"));
                starSoulPot.add_toughness = int.Parse(starSoulPotNode.GetAttribute("add_toughness"));
                starSoulPot.add_attackspeed = int.Parse(starSoulPotNode.GetAttribute("add_attackspeed"));
                _BaseData.BaseData.dict_StarSoulPotConfig.Add(starSoulPot.pot_id, starSoulPot);
            }
            // Star soul study entries are keyed by soul_id. magic_id is kept as raw text and not
            // parsed.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_star_soul_study_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement starSoulStudyNode in nodeList) {
                _BaseData.StarSoulStudyConf starSoulStudy = new _BaseData.StarSoulStudyConf();
                starSoulStudy.soul_id = int.Parse(starSoulStudyNode.GetAttribute("soul_id"));
                starSoulStudy.soul_name = starSoulStudyNode.GetAttribute("soul_name");
                starSoulStudy.soul_lv = int.Parse(starSoulStudyNode.GetAttribute("soul_lv"));
                starSoulStudy.soul_property = int.Parse(starSoulStudyNode.GetAttribute("soul_property"));
                starSoulStudy.soul_icon = starSoulStudyNode.GetAttribute("soul_icon");
                starSoulStudy.add_hpmax = int.Parse(starSoulStudyNode.GetAttribute("add_hpmax"));
                starSoulStudy.add_physicalAttack = int.Parse(starSoulStudyNode.GetAttribute("add_physicalattack"));
                starSoulStudy.add_magicAttack = int.Parse(starSoulStudyNode.GetAttribute("add_magicattack"));
                starSoulStudy.add_physicalDef = int.Parse(starSoulStudyNode.GetAttribute("add_physicaldef"));
                starSoulStudy.add_magicDef = int.Parse(starSoulStudyNode.GetAttribute("add_magicdef"));
                starSoulStudy.add_hit = int.Parse(starSoulStudyNode.GetAttribute("add_hit"));
                starSoulStudy.add_dodge = int.Parse(starSoulStudyNode.GetAttribute("add_dodge"));
                starSoulStudy.add_crit = int.Parse(starSoulStudyNode.GetAttribute("add_crit"));
                starSoulStudy.add_toughness = int.Parse(starSoulStudyNode.GetAttribute("add_toughness"));
                starSoulStudy.add_attackspeed = int.Parse(starSoulStudyNode.GetAttribute("add_attackspeed"));
                starSoulStudy.magic_id = starSoulStudyNode.GetAttribute("magic_id");
                _BaseData.BaseData.dict_StarSoulStudyConfig.Add(starSoulStudy.soul_id, starSoulStudy);
            }
            // Only the row whose uid is exactly "1" is used, and it fills
            // MainPlayer.mainPlayer.firstCanGet rather than a BaseData table.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_cool_pet_drop_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            foreach (System.Xml.XmlElement coolPetDropNode in nodeList) {
                if (coolPetDropNode.GetAttribute("uid") == "1") {
                    // A non-zero coupon amount is stored under key 231002 and a non-zero gold
                    // amount under 231003. Items 1 to 3 add item id to num{n}. Add throws if a key
                    // is already there, whether from another column or from an earlier load.
                    if (int.Parse(coolPetDropNode.GetAttribute("coupon")) != 0) {
                        MainPlayer.mainPlayer.firstCanGet.Add(231002, int.Parse(coolPetDropNode.GetAttribute("coupon")));
                    }
                    if (int.Parse(coolPetDropNode.GetAttribute("gold")) != 0) {
                        MainPlayer.mainPlayer.firstCanGet.Add(231003, int.Parse(coolPetDropNode.GetAttribute("gold")));
                    }
                    if (coolPetDropNode.GetAttribute("item1") != "0") {
                        MainPlayer.mainPlayer.firstCanGet.Add(int.Parse(coolPetDropNode.GetAttribute("item1")), int.Parse(coolPetDropNode.GetAttribute("num1")));
                    }
                    if (coolPetDropNode.GetAttribute("item2") != "0") {
                        MainPlayer.mainPlayer.firstCanGet.Add(int.Parse(coolPetDropNode.GetAttribute("item2")), int.Parse(coolPetDropNode.GetAttribute("num2")));
                    }
                    if (coolPetDropNode.GetAttribute("item3") != "0") {
                        MainPlayer.mainPlayer.firstCanGet.Add(int.Parse(coolPetDropNode.GetAttribute("item3")), int.Parse(coolPetDropNode.GetAttribute("num3")));
                    }
                }
            }
            // A recorded fight is read into the same allBattleInfo dictionary that
            // WaitForBattleResult fills.
            xmlDoc.LoadXml(www.assetBundle.Load("gxs_show_fight_conf").ToString());
            nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
            // Clearing first means this recorded fight replaces whatever battle was stored before.
            MainPlayer.mainPlayer.allBattleInfo.Clear();
            int valueCount = 0;
            System.Collections.Generic.List<string> values;
            foreach (System.Xml.XmlElement fightNode in nodeList) {
                BattleInfo battleInfo = new BattleInfo();
                // Positions in the file are 1-based and are stored 0-based to match the battle
                // slots 0-11: attack_pos 7 becomes slot 6.
                battleInfo.attack_Pos = int.Parse(fightNode.GetAttribute("attack_pos")) - 1;
                values = Globe.GetXmlList(fightNode.GetAttribute("defender_pos"));
                valueCount = values.Count;
                for (int index = 0; index < valueCount; index++) {
                    // One empty EffectList is added per defender, so defenderEffect lines up with
                    // defender_Pos by index.
                    battleInfo.defender_Pos.Add(int.Parse(values[index]) - 1);
                    _BaseData.EffectList effectList = new _BaseData.EffectList();
                    effectList._list = new System.Collections.Generic.List<int>();
                    battleInfo.defenderEffect.Add(effectList);
                }
                battleInfo.skill_ID = int.Parse(fightNode.GetAttribute("skill_id"));
                values = Globe.GetXmlList(fightNode.GetAttribute("hurp_hp"));
                valueCount = values.Count;
                for (int index = 0; index < valueCount; index++) {
                    // The hurp_hp column is read under that exact name, and each value is negated:
                    // 35 is stored as -35, the sign Attack uses for damage in hurt_HP.
                    battleInfo.hurt_HP.Add(-int.Parse(values[index]));
                }
                values = Globe.GetXmlList(fightNode.GetAttribute("is_dead"));
                valueCount = values.Count;
                for (int index = 0; index < valueCount; index++) {
                    battleInfo.dead.Add(int.Parse(values[index]));
                }
                battleInfo.isOver = int.Parse(fightNode.GetAttribute("isover"));
                values = Globe.GetXmlList(fightNode.GetAttribute("is_hit"));
                valueCount = values.Count;
                for (int index = 0; index < valueCount; index++) {
                    battleInfo.isHit.Add(int.Parse(values[index]));
                }
                values = Globe.GetXmlList(fightNode.GetAttribute("is_crit"));
                valueCount = values.Count;
                for (int index = 0; index < valueCount; index++) {
                    battleInfo.isCrit.Add(int.Parse(values[index]));
                }
                battleInfo.win = int.Parse(fightNode.GetAttribute("is_win"));
                values = Globe.GetXmlList(fightNode.GetAttribute("current_hp"));
                valueCount = values.Count;
                for (int index = 0; index < valueCount; index++) {
                    battleInfo.currentHP.Add(int.Parse(values[index]));
                }
                battleInfo.attackCurrentHp = int.Parse(fightNode.GetAttribute("attack_hp"));
                battleInfo.roundCount = int.Parse(fightNode.GetAttribute("round_count"));
                // Rows are keyed by their id attribute, so ids must be unique.
                MainPlayer.mainPlayer.allBattleInfo.Add(int.Parse(fightNode.GetAttribute("id")), battleInfo);
            }
            // Unload(false) releases the bundle while keeping the assets already loaded from it.
            www.assetBundle.Unload(false);
        }
        // This is reached for any tag once parsing, if any, has finished. If a table throws, it is
        // not reached.
        gameObject.SendMessage("LoginCompleteController", "f899139df5e1059396431415e770c6dd");
    }
}
