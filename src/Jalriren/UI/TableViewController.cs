/*
 * Rebuilds a vertical list from tableData. Each call destroys all existing cells, then creates one
 * cell per item and stacks the cells downward by each cell's height. Subclasses supply the data
 * and heights and call UpdateContents.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalriren.UI
{
    public abstract class TableViewController<T> : MonoBehaviour
    {
        public GameObject cellPrefab;
        [SerializeField]
        private Transform _content;

        protected List<T> tableData = new List<T>();
        private readonly List<GameObject> _cells = new List<GameObject>();

        protected abstract float CellHeightAtIndex(int index);

        protected void UpdateContents()
        {
            foreach (var cell in _cells)
            {
                Destroy(cell);
            }
            _cells.Clear();

            var y = 0f;
            for (int i = 0; i < tableData.Count; i++)
            {
                var cell = Instantiate(cellPrefab, _content);
                cell.SetActive(true);
                cell.GetRectTransform().anchoredPosition = new Vector2(0f, -y);
                cell.GetComponent<TableViewCell<T>>().UpdateContent(tableData[i]);
                _cells.Add(cell);
                // The height is added after each cell is placed, so with 120 per cell the items
                // sit at 0, -120 and -240.
                y += CellHeightAtIndex(i);
            }
        }
    }
}
