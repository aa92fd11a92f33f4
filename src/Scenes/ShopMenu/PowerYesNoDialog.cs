/*
 * Provides a yes/no modal used to confirm power spends, built from a prefab by Build. It can show
 * a count row with the current value and the value after an expansion. Each button runs its
 * optional action, then closes the dialog with an animation. Dispose destroys the dialog's
 * GameObject after the base cleanup.
 */
using Jalriren.Core;
using Jalriren.SceneController;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Scenes.ShopMenu
{
    public class PowerYesNoDialog : WindowBase
    {
        public Button yesButton;
        public Button noButton;

        public Text title;
        public Text message;

		public GameObject numGroupGO;
		public Text numGroupTitle;
		public Text currentHaveNum;
		public Text currentMaxNum;
		public Text expandHaveNum;
		public Text expandMaxNum;

		#region WindowBase

        public override WindowType windowType
        {
            get
            {
                return WindowType.YesNo;
            }
        }

        #endregion

		/// <summary>
		/// A negative haveNum hides the count row, and the default is -1. For example, haveNum 12,
		/// maxNum 20 and expandNum 5 show "12/" "20" and "12/" "25". isNumberOfFriend picks the
		/// friend label or the unit label.
		/// </summary>
		public static PowerYesNoDialog Build (
			GameObject prefab,
            string titleStr,
            string mainStr,
            UnityAction onClickYes,
			UnityAction onClickNo,
			int haveNum = -1,
			int maxNum = 0,
			int expandNum = 0,
			bool isNumberOfFriend = true)
        {
            var dlg = GameObject.Instantiate(prefab).GetComponent<PowerYesNoDialog>();
            
			dlg.title.text = titleStr;
            dlg.message.text = mainStr;
			if (haveNum >= 0)
			{
				if(isNumberOfFriend)
				{
					dlg.numGroupTitle.text = "フレンド数";
				}

				else
				{
					dlg.numGroupTitle.text = "式姫所持数";
				}
				dlg.currentHaveNum.text = haveNum.ToString()+"/";
				dlg.currentMaxNum.text = maxNum.ToString();
				dlg.expandHaveNum.text = haveNum.ToString()+"/";
				dlg.expandMaxNum.text = (maxNum+expandNum).ToString();
			}

			else
			{
				dlg.numGroupGO.SetActive(false);
			}

			// The action runs before the close animation starts. Listeners are added without
			// removal, which is enough because each Build uses a new instance.
			dlg.yesButton.onClick.AddListener(() => 
			{
                if(onClickYes != null)
                onClickYes();
				dlg.AnimationClose();
			});

			dlg.noButton.onClick.AddListener(() => 
			{
				if(onClickNo != null)
				onClickNo();
				dlg.AnimationClose();
			});

			return dlg;
		}

        /// <summary>
        /// Destroys the GameObject after the base cleanup so that a closed dialog does not stay in
        /// the scene.
        /// </summary>
        protected override void Dispose()
        {
            base.Dispose();
            GameObject.Destroy(gameObject);
        }
    }
}
