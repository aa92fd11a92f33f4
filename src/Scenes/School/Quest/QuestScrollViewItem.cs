/*
 * Fills one quest list cell with the title, a button that opens the quest, and a receive button
 * that appears only for completed quests.
 */
using Jalriren.Core;
using Jalriren.UI;
using Jalriren.VO;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes.School.Quest
{
	public class QuestScrollViewItem : TableViewCell<QuestsListItemVO>
	{
		[SerializeField]
		private Text _titleText;
		[SerializeField]
		private Button _button;
		[SerializeField]
		private Button _receiveButton;

		public override void UpdateContent(QuestsListItemVO item)
		{
			_titleText.text = item.questVO.title;

			// Clearing the listeners first stops repeated UpdateContent calls from stacking
			// handlers.
			_button.onClick.RemoveAllListeners();
			_button.onClick.AddListener(() => item.callback(item.questVO));

			_receiveButton.gameObject.SetActive(item.questVO.status == QuestStatus.Complete);
			_receiveButton.onClick.RemoveAllListeners();
			_receiveButton.onClick.AddListener(() =>
			{
				// The button stays disabled while the request runs, which blocks double submits.
				// Only the failure callback turns it back on; success runs callbackReceive
				// instead.
				_receiveButton.interactable = false;
				App.proxy.questProxy.CompleteWithCheckItemLimitOver(item.questVO, (storyVO, resultVO) => item.callbackReceive(), () => _receiveButton.interactable = true);
			});
		}
	}
}
