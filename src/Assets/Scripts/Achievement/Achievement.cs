/*
 * Plain data record for one achievement: its identifier, the title and description shown in the
 * medal menu, a completed flag, and the threshold a tracked counter must reach to unlock it.
 */
namespace InfiniteRunner.Game {
	public class Achievement  {
		public AchievementName name;
		public string achievementTitle; //nume medal/trofeu
		public string achievementDescription; //descriere medal
		public bool achivementComplete; //true daca e deblocat, altfel false
		public int conditionToComplete; //trigger

		public Achievement(AchievementName _name,string _achievementTitle,string _achievementDescription,bool _achivementComplete,int _conditionToComplete){
			name = _name;
			achievementTitle = _achievementTitle;
			achievementDescription = _achievementDescription;
			achivementComplete = _achivementComplete;
			conditionToComplete = _conditionToComplete;
		}
	}
}
