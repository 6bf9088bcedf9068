/*
 * Forms a static relay between the shop's armour buttons and the armour panels. Each refresh
 * trigger first stores the index in DataManager.numberForTriggerInShop and then raises its event,
 * so a later BuyArmor acts on the armour shown last. An event with no subscribers is skipped.
 * Hiding the panel leaves the stored index as it was.
 */
using UnityEngine;

namespace InfiniteRunner.Game
{
    public delegate void RefreshArmor(int characterIndex);
    public delegate void RefreshInfoArmor(int characterIndex);
    public delegate void HideArmorPanel();

    // The shop's armour buttons: the armour shown is kept in DataManager.numberForTriggerInShop for ArmorControl.BuyArmor.
    public class UpgradeControl : MonoBehaviour
    {
        public static event RefreshArmor onRefreshArmor;
        public static event RefreshInfoArmor onRefreshInfoArmor;
        public static event HideArmorPanel onHideArmorPanel;

        public static void TriggerRefreshArmorEvent(int characterIndex)
        {
            // The index is stored before the event, so handlers that read it already see the new
            // armour.
            DataManager.numberForTriggerInShop = characterIndex;
            if (onRefreshArmor != null)
            {
                onRefreshArmor(characterIndex);
            }
        }

        public static void TriggerRefreshInfoArmorEvent(int characterIndex)
        {
            DataManager.numberForTriggerInShop = characterIndex;
            if (onRefreshInfoArmor != null)
            {
                onRefreshInfoArmor(characterIndex);
            }
        }

        public static void TriggerHideArmorPanelEvent()
        {
            if (onHideArmorPanel != null)
            {
                onHideArmorPanel();
            }
        }
    }
}
