namespace TELROLIX
{
    namespace Data
    {
        /// <summary>
        /// The game's save. Arrays, not lists: XmlSerializer would add to a list's start values.
        /// </summary>
        [System.Serializable]
        public class SaveState
        {
            public int gems = 0;
            public int life = 5;
            public bool unlimitedLife = false;
            public bool firstTime = true;
            public int playerLevel = 1;
            public int careerHighScore = 0;
            public int timeAttackHighScore = 0;

            // Lifetime stats and the bonus gem levels claimed on each.
            public int lifetimeScore = 0;
            public int gemsCollected = 0;
            public int powerupsCollected = 0;
            public int totalHops = 0;
            public int trainsCrossed = 0;
            public int hoverboardsCrossed = 0;
            public int lifetimeScoreGemsClaimed = 0;
            public int gemsCollectedGemsClaimed = 0;
            public int powerupsCollectedGemsClaimed = 0;
            public int totalHopsGemsClaimed = 0;
            public int trainsCrossedGemsClaimed = 0;
            public int hoverboardCrossedGemsClaimed = 0;

            // Shop levels 0 to 5; charPowerupUpdateLev is per character (1 pause time, 2 invincible).
            public int scoreBoosterUpdateLev = 0;
            public int gemsBoosterUpdateLev = 0;
            public int[] charPowerupUpdateLev = new int[3];

            public int characterSelected = 0;
            // Bit i set: character i is owned. Character 0 is owned from the start.
            public int charactersOwned = 1;
            public int totalCharactersUnlocked = 1;
        }
    }
}
