using Billing;
using Game.Core;
using Game.Main.Event;
using UnityEngine;

namespace Game.Manager
{
    /// <summary>
    /// Buys and restores the unlock of all scenes through the store; success is kept in
    /// SaveManager.IsUnlock and the result dispatched as GameEvent.PURCHASING_RESULT.
    /// </summary>
    public class PurchasingManager : Singleton<PurchasingManager>
    {
        private const string UNLOCK_ALL = "unlock_all";

        public string unlockAllPrice = Store.GetPrice(UNLOCK_ALL) ?? string.Empty;   //商店未报价时为空

        public void BuyUnlockAll()
        {
            Store.Purchase(UNLOCK_ALL, OnPurchasingResult);
        }

        public void RestoreUnlockAll()
        {
            Store.Restore(UNLOCK_ALL, OnPurchasingResult);
        }

        private void OnPurchasingResult(bool success)
        {
            Debug.Log("商店结果 " + success);
            if (success) SaveManager.Instance.IsUnlock = true;
            GlobalEventSystem.Dispatch(GameEvent.PURCHASING_RESULT, success);
        }
    }
}
