using System.Linq;
using System.Windows.Controls;

namespace Website_Finder
{
    public static class Helpers
    {
        /// <summary>
        /// The highest ID of the conditions in a grid, 0 when there are none.
        /// </summary>
        public static int GetHighestIDInDataGrid(ItemCollection items)
        {
            return items.OfType<ConditionToCheckFor>().Select(condition => condition.ID).DefaultIfEmpty(0).Max();
        }
    }
}
