/*
 * Tracks 21 achievements, shows them in the medal menu, saves which ones are unlocked and turns
 * each unlock into a score bonus. Awake fills achievementsList in a fixed order, and those indices
 * are shared with the UI arrays and the saved bool array. Start loads the saved flags through
 * PlayerPrefsX, then paints every row and raises scoreMultiplier once for each saved unlock.
 * During a run the SubmitAchievement coroutine polls CheckForCompletedMissions every 0.1 seconds
 * and shows an in-game panel for each new unlock. Pausing stops and restarts that coroutine, and
 * GameOver runs a final check and then detaches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
namespace InfiniteRunner.Game {
	public class AchievementsControl : MonoBehaviour
		{
			/// <summary>
			/// Set in Awake to whichever instance woke last; other scripts reach the controller
			/// through it.
			/// </summary>
			public static AchievementsControl instance;
					
			/// <summary>
			/// These arrays are indexed in parallel with achievementsList: slot i shows achievement
			/// i. Each array needs at least as many entries as achievementCompleteBool, because
			/// CheckAchievement loops over that length.
			/// </summary>
			public Image[] achievementsIcon;
			public Text[] achievementsTitle;
			public Text[] achievementsDescription;
			Color titleColorLock,titleColorUnlock,descriptionColorLock,descriptionColorUnlock;
			/// <summary>
			/// Saved unlock flags, one per achievement in achievementsList order. The whole array
			/// is written to PlayerPrefsX on every unlock.
			/// </summary>
			bool[] achievementCompleteBool = new bool[21]; //21 is number of medals

			internal List<Achievement> achievementsList = new List<Achievement>();//nr medalii, avem aici titlu medalie, descriere, complete si conditie completare medalie 

			/// <summary>
			/// Starts at 1.0 in Start and gains scoreMultiplierIncrement for each unlocked
			/// achievement. For example, three saved unlocks give about 1.3 after CheckAchievement.
			/// </summary>
			float scoreMultiplier;
			float scoreMultiplierIncrement;
			
			GUIManager guiManager;
			DataManager dataManager;

			void Awake(){
				instance = this;

				// The order of these Add calls fixes each achievement's index. That index is
				// shared with the UI arrays, the saved flags and the enum-to-int cast in
				// SubmitAchievement.
				achievementsList.Add(new Achievement(AchievementName.NoviceRunner,"New Runner","Run for 200m",false,200));
				achievementsList.Add(new Achievement(AchievementName.CompetentRunner,"Warm Up Runner","Run for 600m",false,600));
				achievementsList.Add(new Achievement(AchievementName.ExpertRunner,"Expert Runner","Run for 1500m",false,1500));
				achievementsList.Add(new Achievement(AchievementName.RunnerComplete,"Extreme Runner","Run for 2500m",false,2500));

				achievementsList.Add(new Achievement(AchievementName.NoviceCoinCollector,"Small Change","Collect 50 coins",false,50));
				achievementsList.Add(new Achievement(AchievementName.CompetentCoinCollector,"Coin Collector","Collect 150 coins",false,150));
				achievementsList.Add(new Achievement(AchievementName.ExpertCoinCollector,"Gold Digger","Collect 400 coins",false,400));
				achievementsList.Add(new Achievement(AchievementName.CoinCollectorComplete,"Coin Thief","Collect 1000 coins",false,1000));

				// The threshold of 4 is compared with DataManager.GetPowerUpsTake().
				achievementsList.Add(new Achievement(AchievementName.GetAllPowerUps,"I Have The Power","Get all power ups",false,4));

				achievementsList.Add(new Achievement(AchievementName.NoviceDiamondCollector,"Noob Iron Core Collector","Collect 2 iron cores",false,2));	
				achievementsList.Add(new Achievement(AchievementName.CompetentDiamondCollector,"Iron Core User","Collect 4 iron cores",false,4));
				achievementsList.Add(new Achievement(AchievementName.ExpertDiamondCollector,"Iron Core Enthusiast","Collect 8 iron cores",false,8));
				achievementsList.Add(new Achievement(AchievementName.DiamondCollectorComplete,"Iron Core Fanatic","Collect 15 iron cores",false,15));

				achievementsList.Add(new Achievement(AchievementName.NovicePlayCount,"Entry Level Tester","Play 5 games",false,5));
				achievementsList.Add(new Achievement(AchievementName.CompetentPlayCount,"Mid Level Tester","Play 15 games",false,15));
				achievementsList.Add(new Achievement(AchievementName.ExpertPlayCount,"Senior Level Tester","Play 45 games",false,45));
				achievementsList.Add(new Achievement(AchievementName.PlayCountComplete,"Pro Level Tester","Play 75 games",false,75));
				
				// The threshold of 7 is matched against the count built in
				// CheckForCompletedMissions: power-ups above level 6 plus the armor total.
				achievementsList.Add(new Achievement(AchievementName.UnlockAll
					,"Crazy Son Of A Gun"
					,"Buy and upgrade everything",false,7));

				achievementsList.Add(new Achievement(AchievementName.Rich1,"Pocket Full Of Coin","10000 coins collected",false,10000));
				achievementsList.Add(new Achievement(AchievementName.Rich2,"Treasure Hunter","25000 coins collected",false,25000));
				achievementsList.Add(new Achievement(AchievementName.Rich3,"Master Of Coin","40000 coins collected",false,40000));
			}

			void Start()
			{	
				guiManager = GUIManager.instance;
				dataManager = DataManager.instance;

				// StartGame runs on each OnStartGame event, so achievement polling begins only
				// when a run starts.
				GameManager.instance.OnStartGame += new GameManager.GenericHandler(StartGame);

				scoreMultiplier = 1.0f;
				scoreMultiplierIncrement = 0.1f;

				// Locked rows use grey text; unlocked rows use a white title and a blue
				// description.
				titleColorLock = new Color32(141,136,136,255);
				titleColorUnlock = new Color32(255,255,255,255);
				descriptionColorLock = new Color32(62,59,59,255);
				descriptionColorUnlock = new Color32(13,130,164,255);

				// An empty saved array means nothing has been stored yet, so the default all-false
				// flags are written as the first save. Otherwise the stored array replaces the
				// default.
				if(PlayerPrefsX.GetBoolArray("AchievementCompleteBool").Length != 0)
				{
					achievementCompleteBool = new bool[21];//21 number of medal
					achievementCompleteBool = PlayerPrefsX.GetBoolArray("AchievementCompleteBool");					
				}
				else
				{
					PlayerPrefsX.SetBoolArray("AchievementCompleteBool",achievementCompleteBool);
				}
			
				// Runs after the flags are loaded, so the menu and the multiplier reflect saved
				// progress.
				CheckAchievement();
			}
			
			void StartGame()
			{
				// Subscribed on each run start and removed in GameOver, which ties pause handling
				// to one run.
				GameManager.instance.OnPauseGame += new GameManager.PauseHandler(GamePaused);
				// Started by name because GamePaused and GameOver stop it with
				// StopCoroutine(string), and that overload only stops coroutines started by name.
				StartCoroutine("SubmitAchievement");							
			}
			
			public void GameOver()
			{
				// One last check catches a threshold reached at the end of the run. It unlocks at
				// most one achievement, because CheckForCompletedMissions returns on its first
				// hit.
				CheckForCompletedMissions(false);//apeleaza deja marile schimbari
				GameManager.instance.OnPauseGame -= new GameManager.PauseHandler(GamePaused);				
				StopCoroutine("SubmitAchievement");
			}
			
			
			/// <summary>
			/// Copies titles and descriptions into the rows and colours each row by its saved flag.
			/// Each saved unlock also adds the multiplier bonus.
			/// </summary>
			void CheckAchievement()
			{
				
				
				for(int i=0; i < achievementCompleteBool.Length; i++)
				{
					achievementsTitle[i].text = achievementsList[i].achievementTitle;
					achievementsDescription[i].text = achievementsList[i].achievementDescription;
					if(achievementCompleteBool[i] == true)
					{
						achievementsList[i].achivementComplete = achievementCompleteBool[i];
						ActivateAchievementInInterface(i);
						scoreMultiplier += scoreMultiplierIncrement; 
					}
					else
					{
						DeactivateAchievementInInterface(i);
					}
				}			
			}
			
			/// <summary>
			/// Polls ten times a second for as long as it runs. Each poll unlocks at most one
			/// achievement, so several met at once surface on consecutive polls, 0.1 s apart.
			/// </summary>
			public IEnumerator SubmitAchievement()
			{
				while(true)
				{
					yield return new WaitForSeconds(0.1f);
					AchievementName completedMission = CheckForCompletedMissions(true);					
					if(completedMission != AchievementName.None)//cand este si trigger pe complet_completa
					{
						// The enum value cast to int is used as both the list index and the icon
						// index, which relies on the enum values following the Add order in Awake.
						int numberOfCompletedMission = (int)completedMission;
						guiManager.ShowInGameMissionCompletePanel(achievementsList[numberOfCompletedMission].achievementDescription,achievementsIcon[numberOfCompletedMission].sprite);
					}
				}
			}
			
			/// <summary>
			/// Walks the list in order and finds the first achievement that is not yet complete and
			/// whose counter meets its threshold. It marks that one complete and returns its name,
			/// or returns None when nothing new qualifies. The cases differ only in which
			/// DataManager counter they read.
			/// </summary>
			AchievementName CheckForCompletedMissions(bool inGame)
			{
				for(int i=0; i < achievementsList.Count; i++)
				{
					switch(achievementsList[i].name)
					{
					case AchievementName.NoviceRunner:
						// Tiers in one family share a counter. For example, a score of 700 meets
						// both the 200 and 600 thresholds: the 200 tier unlocks on this call and
						// the 600 tier on the next.
						if(dataManager.GetScore(false) >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)//deja aici a trecut 200m, si il incrementeaza
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.CompetentRunner:
						if(dataManager.GetScore(false) >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.ExpertRunner:
						if(dataManager.GetScore(false) >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.RunnerComplete:
						if(dataManager.GetScore(false) >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.NoviceCoinCollector:
						// The coin tiers read GetLevelCoins(true); the iron core tiers below read
						// GetLevelCoins(false).
						if(dataManager.GetLevelCoins(true) >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.CompetentCoinCollector:
						if(dataManager.GetLevelCoins(true) >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.ExpertCoinCollector:
						if(dataManager.GetLevelCoins(true) >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.CoinCollectorComplete:
						if(dataManager.GetLevelCoins(true) >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.GetAllPowerUps:
						if(dataManager.GetPowerUpsTake() >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.NoviceDiamondCollector:
						if(dataManager.GetLevelCoins(false) >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.CompetentDiamondCollector:
						if(dataManager.GetLevelCoins(false) >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.ExpertDiamondCollector:
						if(dataManager.GetLevelCoins(false) >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.DiamondCollectorComplete:
						if(dataManager.GetLevelCoins(false) >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.NovicePlayCount:
						if(dataManager.GetPlayCount() >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.CompetentPlayCount:
						if(dataManager.GetPlayCount() >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.ExpertPlayCount:
						if(dataManager.GetPlayCount() >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.PlayCountComplete:
						if(dataManager.GetPlayCount() >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.UnlockAll:
						// The completed check comes first here, so the upgrade count is only built
						// while this achievement is still locked.
						if(!achievementsList[i].achivementComplete)
						{
							int numberOfUpgrades = 0;
							
							for(int j=0;j<4;j++)
							{
								// A power-up counts only when its level minus one exceeds 5,
								// meaning level 7 or higher. Four power-up types are checked.
								if(dataManager.GetPowerUpLevel((PowerUpTypes)j)-1 > 5)//trebuie sa treaca level 5
								{
									numberOfUpgrades++;
								}
							}
							
							// The armor total from DataManager adds to the count. For example, 4
							// power-ups at level 7 plus 3 armors reaches the threshold of 7.
							numberOfUpgrades += dataManager.GetTotalArmors();
							
							if(numberOfUpgrades >= achievementsList[i].conditionToComplete)
							{
								AchievementComplete(i);
								return achievementsList[i].name;
							}
						}
						break;
					case AchievementName.Rich1:
						// The Rich tiers read the all-time coin total rather than the per-run
						// count.
						if(dataManager.GetTotalCoinsAllTime() >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.Rich2:
						if(dataManager.GetTotalCoinsAllTime() >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					case AchievementName.Rich3:
						if(dataManager.GetTotalCoinsAllTime() >= achievementsList[i].conditionToComplete && !achievementsList[i].achivementComplete)
						{
							AchievementComplete(i);
							return achievementsList[i].name;
						}						
						break;
					}
				}
				return AchievementName.None;
			}
			
			/// <summary>
			/// Updates the menu row, both copies of the flag and the multiplier. It then saves the
			/// whole flag array so the unlock survives a restart.
			/// </summary>
			void AchievementComplete(int index)
			{
				ActivateAchievementInInterface(index);//meniul medaliilor
				achievementCompleteBool[index] = true;//avem o medalie castigata
				achievementsList[index].achivementComplete = true;//sursa de adevar
				scoreMultiplier += scoreMultiplierIncrement;//score se majoreaza 
				PlayerPrefsX.SetBoolArray("AchievementCompleteBool",achievementCompleteBool);
			}
			
			void ActivateAchievementInInterface(int achievementIndex)
			{
				achievementsIcon[achievementIndex].enabled = true;
				achievementsTitle[achievementIndex].color = titleColorUnlock;
				achievementsDescription[achievementIndex].color = descriptionColorUnlock;
			}
			
			void DeactivateAchievementInInterface(int achievementIndex)
			{
				achievementsIcon[achievementIndex].enabled = false;
				achievementsTitle[achievementIndex].color = titleColorLock;
				achievementsDescription[achievementIndex].color = descriptionColorLock;
			}
			
			/// <summary>
			/// Returns 1.0 plus 0.1 for each unlock counted so far.
			/// </summary>
			public float GetScoreMultiplier()
			{
				return scoreMultiplier;
			}
			
			/// <summary>
			/// Stops polling while paused and restarts it on resume; a restart begins with a fresh
			/// 0.1 s wait.
			/// </summary>
			void GamePaused(bool paused)
			{
				if(paused)
				{
					StopCoroutine("SubmitAchievement");
				}
				else
				{
					StartCoroutine("SubmitAchievement");
				}
			}
		}
}
