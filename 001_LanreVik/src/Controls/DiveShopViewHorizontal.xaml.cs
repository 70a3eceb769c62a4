/*
 * Code-behind for a XAML control whose constructor only loads its markup-defined content.
 */
namespace LanreVik.Controls
{
    public partial class DiveShopViewHorizontal
    {
        public DiveShopViewHorizontal()
        {
            InitializeComponent();
        }
    }
}
