/*
 * Drives the armor buy and info panels and the character holograms in the shop. It reacts to
 * static events from UpgradeControl and InAppPurchasing, which are subscribed in Start and removed
 * in OnDestroy so a destroyed panel is no longer called. The character cost from DataManager
 * decides the path: a cost above -1 opens the panels, while -1 slides the matching hologram down.
 * BuyArmor buys the character held in DataManager.numberForTriggerInShop, then refreshes the panel
 * and the coin labels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace InfiniteRunner.Game {
	public class ArmorControl : MonoBehaviour {
		public GameObject armorPanel, infoArmorPanel, infoButton;
		public Sprite[] specialPowerSprite;
		public GameObject[] lifeBar;
		public Image specialPowerImage;
		public Text titleText,descriptionText,priceText;
		
		GameObject characterHologram2,characterHologram3;
		
		public Material[] materialsForCharacter;
		
		DataManager dataManager;
		GameManager gameManager;
		int characterNumber;
		
		public Text coinsText,diamondText;

		void Start () {
			characterHologram2 = GameObject.Find("HologramCharacter2");
			characterHologram3 = GameObject.Find("HologramCharacter3");

			armorPanel.SetActive(false);
			gameManager = GameManager.instance;
			dataManager = DataManager.instance;
			HideInfoArmorPanel();

			UpgradeControl.onRefreshArmor += new RefreshArmor(RefreshArmorPanel);
			UpgradeControl.onRefreshInfoArmor += new RefreshInfoArmor(InfoArmor);
			UpgradeControl.onHideArmorPanel += new HideArmorPanel(HideArmorPanel);
			InAppPurchasing.onRefreshCoinsAndDiamonds += new RefreshCoinsAndDiamonds(RefreshCoinsAndDiamonds);
		}
		
		/// <summary>
		/// Lowers the holograms of characters 1 and 2 when their cost is -1, so only characters
		/// that still have a cost keep a standing hologram.
		/// </summary>
		public void InitializeHologram(){
			int cost1 = dataManager.GetCharacterCost(1);			
			int cost2 = dataManager.GetCharacterCost(2);			
			
			if(cost1 == -1)
			{
				HologramDisappear(1);
			}
			if(cost2 == -1)
			{
				HologramDisappear(2);
			}			
		}
		
		void ShowInfoArmorPanel(){
			infoArmorPanel.SetActive(true);
		}
		public void HideInfoArmorPanel(){
			infoArmorPanel.SetActive(false);
		}
		void ShowArmorPanel() {
			armorPanel.SetActive(true);
		}	
		void HideArmorPanel() {
			armorPanel.SetActive(false);
			HideInfoArmorPanel();
		}
		
		void RefreshCoinsAndDiamonds(){
			// GetTotalCoins(true) feeds the coin label and GetTotalCoins(false) feeds the diamond
			// label.
			coinsText.text = dataManager.GetTotalCoins(true).ToString();
			diamondText.text = dataManager.GetTotalCoins(false).ToString();			
		}
		
		/// <summary>
		/// Selects the character first, then either shows the buy panel or, at cost -1, drops its
		/// hologram.
		/// </summary>
		void RefreshArmorPanel(int characterIndex){
			characterNumber = characterIndex;
			gameManager.SelectCharacter(characterIndex);
			int characterCost = dataManager.GetCharacterCost(characterIndex);			
			if(characterCost > -1){//in armor
				ShowArmorPanel();
			}else{
				HologramDisappear(characterIndex);
			}
		}
		
		/// <summary>
		/// Character 1 maps to HologramCharacter2 and character 2 to HologramCharacter3. The object
		/// is looked up again each time before iTween slides it to y -3.6 over 0.5 s; any other
		/// number does nothing.
		/// </summary>
		void HologramDisappear(int number){
			if(number == 1){
				characterHologram2 = GameObject.Find("HologramCharacter2");
				iTween.MoveTo(characterHologram2,iTween.Hash("y",-3.6f,"time",0.5f,"easetype",iTween.EaseType.linear,
					"oncomplete",string.Empty,"oncompletetarget",gameObject));
			}else if(number == 2){
				characterHologram3 = GameObject.Find("HologramCharacter3"); 
				iTween.MoveTo(characterHologram3,iTween.Hash("y",-3.6f,"time",0.5f,"easetype",iTween.EaseType.linear,
					"oncomplete",string.Empty,"oncompletetarget",gameObject));
			}
		}
		
		public void BuyArmor(){
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			int characterCost = dataManager.GetCharacterCost(DataManager.numberForTriggerInShop);
			//avem coins
			if(characterCost < dataManager.GetTotalCoins(true)){
				gameManager.PurchaseCharacter(DataManager.numberForTriggerInShop);
				HologramDisappear(DataManager.numberForTriggerInShop);
				RefreshArmorPanel(DataManager.numberForTriggerInShop);
				RefreshCoinsAndDiamonds();
				HideArmorPanel();
			}
		}
		
		void InfoArmor(int characterNumber){
			gameManager.SelectCharacter(characterNumber);
			int characterCost = dataManager.GetCharacterCost(characterNumber);
			if(characterCost > -1){
				ShowInfoArmorPanel();
				// Only the life bar at index characterNumber-1 stays visible; for example,
				// character 2 shows lifeBar[1]. The special power sprite uses the same offset.
				for(int i=0;i<lifeBar.Length;i++){
					if(i+1 == characterNumber){
						lifeBar[i].SetActive(true);
					}else{
						lifeBar[i].SetActive(false);
					}
				}
				titleText.text = dataManager.GetCharacterTitle(characterNumber);
				descriptionText.text = dataManager.GetCharacterDescription(characterNumber);
				specialPowerImage.sprite = specialPowerSprite[characterNumber-1];
				priceText.text = characterCost.ToString();
			}
		}
		
		void OnDestroy(){
			//daca nu mai apare nu mai avem nevoie de "required data"
			UpgradeControl.onRefreshArmor -= new RefreshArmor(RefreshArmorPanel);
			UpgradeControl.onRefreshInfoArmor -= new RefreshInfoArmor(InfoArmor);
			UpgradeControl.onHideArmorPanel -= new HideArmorPanel(HideArmorPanel);
			InAppPurchasing.onRefreshCoinsAndDiamonds -= new RefreshCoinsAndDiamonds(RefreshCoinsAndDiamonds);
		}
	}
}
