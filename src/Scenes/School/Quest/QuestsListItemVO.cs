/*
 * Plain data holder grouping a quest, equipment icon textures, two callbacks and a reactive float
 * value.
 */
using System;
using Jalriren.UI;
using Jalriren.VO;
using UniRx;

namespace Scenes.School.Quest
{
	public class QuestsListItemVO
	{
		public QuestVO questVO;
		public EquipmentIconTextures equipmentIconTextures;
		public Action<QuestVO> callback;
		public Action callbackReceive;
		public ReactiveProperty<float> leftSecFromAPICalled;
	}
}
