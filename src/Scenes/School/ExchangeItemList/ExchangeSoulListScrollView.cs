/*
 * Table of exchange offers: Init sets the data and refreshes it, and every row has the same height
 * set in the Inspector.
 */
using System.Collections.Generic;
using Jalriren.UI;
using Jalriren.VO;
using UnityEngine;

namespace Scenes.School.ExchangeItemList
{
	public class ExchangeSoulListScrollView : TableViewController<ExchangeItemVO>
	{
		[SerializeField]
		private float _cellHeightAtIndex = 108f;
		
		public void Init(List<ExchangeItemVO> vos)
		{
			tableData = vos;
			UpdateContents();
		}
		
		protected override float CellHeightAtIndex(int index)
		{
			return _cellHeightAtIndex;
		}
	}
}
