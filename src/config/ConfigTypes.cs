using System.Collections.Generic;

namespace config
{
    /// <summary>
    /// What a battle is played for: the AI and training games, and the three fight tiers.
    /// </summary>
    public enum ModelType
    {
        Computer,
        Training,
        Low,
        Medium,
        High
    }

    /// <summary>
    /// A fight battle (tier or AI difficulty). MapList index 0 is the star map, index 1 the world map.
    /// </summary>
    public class FightingBattleConfig
    {
        public string Id { get; set; }
        public ModelType ModelType { get; set; }
        public string TitlePic { get; set; }
        public string BattleType { get; set; }
        public List<string> MapList { get; set; }
    }

    public class FightingCardConfig
    {
        public string Iconcardpic { get; set; }
    }

    /// <summary>
    /// A level: PlayerExp is the total experience at which the level is reached.
    /// </summary>
    public class LevelConfig
    {
        public int PlayerExp { get; set; }
    }

    /// <summary>
    /// The level table by level number ("1" to the last level).
    /// </summary>
    public class LevelConfigMap
    {
        public Dictionary<string, LevelConfig> ConfigMap { get; set; }
    }

    public class TransateConfig
    {
        public string Description { get; set; }
    }

    public class BaseHeroConfig
    {
        public string Icon { get; set; }
    }
}
