// In the order in which AchievementsControl.Awake adds them: (int)name is the medal's index.
public enum AchievementName {
	NoviceRunner, CompetentRunner, ExpertRunner, RunnerComplete,
	NoviceCoinCollector, CompetentCoinCollector, ExpertCoinCollector, CoinCollectorComplete,
	GetAllPowerUps,
	NoviceDiamondCollector, CompetentDiamondCollector, ExpertDiamondCollector, DiamondCollectorComplete,
	NovicePlayCount, CompetentPlayCount, ExpertPlayCount, PlayCountComplete,
	UnlockAll,
	Rich1, Rich2, Rich3,
	None
}
