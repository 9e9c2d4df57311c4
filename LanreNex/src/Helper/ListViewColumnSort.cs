/*
 * Handles a column-header click by sorting a ListView on the clicked column. A repeated click on
 * the same column toggles the direction. Afterwards the first column is renumbered so the rows
 * read 1..n in display order. The ListView's ListViewItemSorter must be a ListViewColumnSorter,
 * which keeps the column and direction between clicks.
 */
namespace LanreNex.Helper
{
    using System;
using System.Windows.Forms;

    /// <summary>
    /// Имплементирует сортировку списка по столбику "#" при клике на шапку
    /// </summary>
    public class ListViewColumnSort
    {
        /// <summary>
        /// Проход по столбикам
        /// </summary>
        public void Sort(object sender, ColumnClickEventArgs e)
        {
            // The "#" column itself is not sorted.
            if (e.Column != 0)
            {
                // The sender must be a ListView whose sorter is a ListViewColumnSorter. Otherwise
                // the casts below fail.
                var listview = sender as ListView;
                
                if (e.Column == (listview.ListViewItemSorter as ListViewColumnSorter).SortColumn)
                {
                    // Reverse the current sort direction for this column.
                    var lc= ((ListViewColumnSorter)listview.ListViewItemSorter);
                    lc.Order = lc.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
                    }
                    else
                {
                    // Set the column number that is to be sorted; default to ascending.
                    var lc = ((ListViewColumnSorter)listview.ListViewItemSorter);
                    lc.SortColumn = e.Column;
                    lc.Order = SortOrder.Ascending;
                }

                // BeginUpdate and EndUpdate suppress repainting while Sort calls the sorter's
                // Compare on pairs of items.
                listview.BeginUpdate();
                listview.Sort();
                listview.EndUpdate();
                // Renumbering has to follow the sort, because sorting moves each row's old number
                // along with the row.
                ReCount(listview);
                }
            }
        /// <summary>
        /// Выставление "#"
        /// </summary>
        public void ReCount(ListView _ListView)
        {
            _ListView.BeginUpdate();
            int rowNumber = 1;
                for (int i = 0; i < _ListView.Items.Count; i++)
                {
                    // SubItems[0] is the item's own text, which is the "#" column.
                    _ListView.Items[i].SubItems[0].Text = rowNumber.ToString();
                    rowNumber++;
                }
            _ListView.EndUpdate();
        }
    }
}
