/*
 * Shows the list of purchasable power items. Load opens the scene and passes the VOs to Init,
 * which rebuilds the rows. An empty list instead shows a modal whose close action returns to the
 * shop menu. Each VO, taken in sort_order, becomes a PowerListItem instantiated from the prefab
 * under the scroll content. Each row keeps a reference back to this controller so a purchase can
 * disable every row's button. The return button defaults to loading the shop menu.
 */
using Jalriren.Core;
using Jalriren.SceneController;
using Jalriren.VO;
using Scenes.ShopMenu;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Jalriren;


namespace Jalriren.SceneController
{
    public class PowerShopSceneController : SceneControllerBase
    {
        public override string sceneName { get { return "PowerShop"; } }

        [SerializeField]
        private GameObject prefab;

        private List<PowerListItem> _powerItemList;

        /// <summary>
        /// age_type is passed unchanged down to each list item, which sends it to the server when
        /// preparing payment.
        /// </summary>
        public static void Load(List<PowerItemVO> vos, int age_type)
        {
            SceneLoader.Instance.LoadSceneAsync(
                "PowerShop",
                (SceneControllerBase c) =>
                {
                    (c as PowerShopSceneController).Init(vos, age_type);
                }
            );
        }

        protected override void Awake()
        {
            base.Awake();
            onReturnButtonClickDefault = ShopMenuSceneController.Load;
        }

        private void Init(List<PowerItemVO> vos, int age_type)
        {
            // Clears first so a repeated Init does not stack a second set of rows on the old ones.
            ClearList();

            if (!vos.Any())
            {
                var confirmDialog = ConfirmWindow.Build(
                    "確認",
                    "現在、神力を購入することができません。",
                    ShopMenuSceneController.Load,
                    "閉じる"
                );
                WindowManager.OpenWithModal(confirmDialog, true);
                return;
            }

            AddList(vos, age_type);

            // Sets the content's anchored y to 0 and stops any scroll momentum, so a rebuilt list
            // does not keep the old scroll offset.
            var scrollRect = this.FindDeep("PowerItemList", false).GetComponent<ScrollRect>();
            scrollRect.content.anchoredPosition = new Vector2(scrollRect.content.anchoredPosition.x, 0);
            scrollRect.StopMovement();
        }

        private void AddList(List<PowerItemVO> vos, int age_type)
        {
            // OrderBy is stable, so items with equal sort_order keep their input order. Every item
            // also receives the full vos list.
            _powerItemList = vos
                .OrderBy(vo => vo.sort_order)
                .Select(vo => CreateListItem(vos, vo, age_type))
                .ToList();
        }

        private void ClearList()
        {
            if (_powerItemList != null)
            {
                _powerItemList.ForEach((item) => Destroy(item.gameObject));
                _powerItemList.Clear();
                _powerItemList = null;
            }
        }

        /// <summary>
        /// Called by list items; it affects every row created by the most recent Init.
        /// </summary>
        public void EnableAllButtons()
        {
            _powerItemList.ForEach(listItem => listItem.EnableButton());
        }

        public void DisableAllButtons()
        {
            _powerItemList.ForEach(listItem => listItem.DisableButton());
        }

        private PowerListItem CreateListItem(
            List<PowerItemVO> vos,
            PowerItemVO vo,
            int age_type
        )
        {
            // Parented with worldPositionStays set to false, so the row takes its layout from the
            // scroll content instead of keeping the prefab's world position.
            var go = GameObject.Instantiate(prefab);

            go.transform.SetParent(
                mainContentGO.FindDeep("PowerItemList", false).GetComponent<ScrollRect>().content,
                false
            );
            var powerItem = go.GetComponent<PowerListItem>();
            powerItem.Init(this, vos, vo, age_type);
            return powerItem;
        }

          /// <summary>
          /// Opens a site page in the in-app web view; the URL is siteHost plus a fixed path.
          /// </summary>
          public void OnClickSpecifiedCommercialTransactionsLawButton()
        {
            var url = ServerConfig.Instance.siteHost + "/trade";
            App.webView.Show(url, "特定商取引法", false);
        }

        public void OnClickTermsOfServiceButton()
        {
            var url = ServerConfig.Instance.siteHost + "/terms";
            App.webView.Show(url, "利用規約", false);
        }
    }
}
