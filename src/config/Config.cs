using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

namespace config
{
    /// <summary>
    /// The game's data tables, read once from Resources/Config: translations, fight battles, fight
    /// cards, heroes, levels and the named values.
    /// </summary>
    public class Config
    {
        private static Config instance;

        private Dictionary<string, TransateConfig> translateMap = new Dictionary<string, TransateConfig>();
        private Dictionary<string, JsonElement> valueMap;
        private Dictionary<string, FightingBattleConfig> battleMap;
        private Dictionary<string, FightingCardConfig> cardMap;
        private Dictionary<string, BaseHeroConfig> heroMap;

        public LevelConfigMap LevelMap { get; private set; }

        public static Config Instance()
        {
            if (instance == null)
            {
                instance = new Config();
            }
            return instance;
        }

        private Config()
        {
            foreach (KeyValuePair<string, string> pair in Load<Dictionary<string, string>>("Translate"))
            {
                translateMap[pair.Key] = new TransateConfig { Description = pair.Value };
            }
            valueMap = Load<Dictionary<string, JsonElement>>("ConfigValue");
            battleMap = Load<Dictionary<string, FightingBattleConfig>>("FightingBattle");
            foreach (KeyValuePair<string, FightingBattleConfig> pair in battleMap)
            {
                pair.Value.Id = pair.Key;
            }
            cardMap = Load<Dictionary<string, FightingCardConfig>>("FightingCard");
            heroMap = Load<Dictionary<string, BaseHeroConfig>>("BaseHero");
            LevelMap = new LevelConfigMap { ConfigMap = Load<Dictionary<string, LevelConfig>>("Level") };
        }

        private static T Load<T>(string table)
        {
            TextAsset asset = Resources.Load("Config/" + table) as TextAsset;
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.Converters.Add(new JsonStringEnumConverter());
            return JsonSerializer.Deserialize<T>(asset.text, options);
        }

        public static string GetTranslateDescription(string id)
        {
            return Instance().GetTransateConfig(id).Description;
        }

        public TransateConfig GetTransateConfig(string id)
        {
            return translateMap.GetValueOrDefault(id);
        }

        public int GetConfigIntValue(string key)
        {
            return valueMap[key].GetInt32();
        }

        public string GetConfigStringValue(string key)
        {
            return valueMap[key].GetString();
        }

        public FightingBattleConfig GetFightingBattleConfig(string id)
        {
            return battleMap.GetValueOrDefault(id);
        }

        public FightingCardConfig GetFightingCardConfig(string id)
        {
            return cardMap.GetValueOrDefault(id);
        }

        public LevelConfig GetLevelConfig(string level)
        {
            return LevelMap.ConfigMap.GetValueOrDefault(level);
        }

        public BaseHeroConfig GetBaseHeroConfig(string id)
        {
            return heroMap.GetValueOrDefault(id);
        }
    }
}
