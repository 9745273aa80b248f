/*
 * Supplies the page count and, for each page index, the resource id of that page's icon.
 */
namespace Ralsaza.Client.Android.Widgets
{
    public interface IIconPagerAdapter
    {
        int Count { get; }
        int GetIconResourceId(int index);
    }
}
