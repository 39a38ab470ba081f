/*
 * Keeps match settings and scores that outlive a single fight. ResetLevelData sets the round
 * count, round length and enemy and zeroes the score, which GameJudge.RoundEnd then advances round
 * by round.
 */
using jalriNor.Unity;
using Game;

namespace Game {
    public class GlobalData : GlobalSingletonScript<GlobalData> {
        public PlayerBean enemyChooseBean;

        public bool isFirstGoMain = true;
        public int totRound;
        public int curRound;
        public int roundDurationSec;
        public bool isTutorLevel;
        public bool IsRoundFull{get {return curRound >= totRound;} }

        public int playerPoint;
        public int enemyPoint;
        
        public bool IsPlayerWin{get {return playerPoint > enemyPoint;}}
        /// <summary>
        /// A side has a result once it wins more than half the rounds. For example, 2 of 3 counts
        /// since 2*2 &gt; 3, but 1 of 2 does not since 1*2 is not above 2.
        /// </summary>
        public bool HasResult{get {return playerPoint * 2 > totRound || enemyPoint * 2 > totRound;}}

        /// <summary>
        /// total round
        /// </summary>
        /// <param name="totRound">Tot round.</param>
        /// <param name="time">Time.</param>
        /// <param name="enemyBean">Enemy bean.</param>
        public void ResetLevelData(int totRound, int time, PlayerBean enemyBean, bool isTutor = false) {
            isTutorLevel = isTutor;
            this.totRound = totRound;
            // Round length is the given time scaled by the global factor, with the fraction
            // dropped by the int cast.
            roundDurationSec = (int)(time * GlobalConfig.Instance.gameTimeFactor);
            enemyChooseBean = enemyBean;
            Reset();
        }
        public void Reset() {
            curRound = 0;
			playerPoint = enemyPoint = 0;
        }

        public bool isFirstLoadingFinished;
        public bool isShowMainAd;
		public bool isOpenLto;

		public bool isShowCareerFeatureView;

    }
}
