/*
 * Feeds quest list items into the table view with a fixed cell height. Init rebuilds the list from
 * the given items, and Dispose rebuilds it from an empty list, which destroys every cell.
 */
using System.Collections.Generic;
using Jalriren.UI;
using UnityEngine;

namespace Scenes.School.Quest
{
	public class QuestScrollView : TableViewController<QuestsListItemVO>
	{
		[SerializeField]
		private float _cellHeightAtIndex = 120f;

		public void Init(List<QuestsListItemVO> vos)
		{
			tableData = vos;
			UpdateContents();
		}

		public void Dispose()
		{
			tableData = new List<QuestsListItemVO>();
			UpdateContents();
		}

		protected override float CellHeightAtIndex(int index)
		{
			return _cellHeightAtIndex;
		}
	}
}
