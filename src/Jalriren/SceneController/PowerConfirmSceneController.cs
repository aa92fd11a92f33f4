/*
 * Asks for the player's age bracket before opening the power shop. Each button maps to an age type
 * of 1, 2 or 3; the power item list is then fetched, and the shop opens with both the list and the
 * age type. The return button goes to the shop menu.
 */
using Jalriren.Core;
using Jalriren.VO;
using System.Collections.Generic;

namespace Jalriren.SceneController
{
    public class PowerConfirmSceneController : SceneControllerBase
    {
        public override string sceneName { get { return "PowerConfirm"; } }

        public static void Load()
        {
            SceneLoader.Instance.LoadSceneAsync("PowerConfirm", null);
        }

        protected override void Awake()
        {
            base.Awake();
            onReturnButtonClickDefault = ShopMenuSceneController.Load;
        }

        public void OnClickUnder16Button()
        {
            LoadPowerShop(1);
        }

        public void OnClickUnder20Button()
        {
            LoadPowerShop(2);
        }

        public void OnClickAdultButton()
        {
            LoadPowerShop(3);
        }

        /// <summary>
        /// The shop opens only from inside the fetch callback, so it waits until the item list has
        /// arrived.
        /// </summary>
        private void LoadPowerShop(int age_type)
        {
            App.proxy.paymentShopProxy.LoadPowerItems((List<PowerItemVO> vos) => PowerShopSceneController.Load(vos, age_type));
        }
    }
}
