namespace zillionaire.module.herocard
{
    /// <summary>
    /// The hero card screen's tabs.
    /// </summary>
    public enum CardTag
    {
        List,
        Fusion
    }

    /// <summary>
    /// The player's hero cards.
    /// </summary>
    public class HeroCardModule
    {
        private static HeroCardModule instance;

        public static HeroCardModule Instance()
        {
            if (null == instance)
            {
                instance = new HeroCardModule();
            }
            return instance;
        }

        /// <summary>
        /// Called once the player's data has come; the hero cards are outside this part, so there
        /// is nothing to sort.
        /// </summary>
        public void InitQualityEmbedHeroList()
        {
        }
    }
}
