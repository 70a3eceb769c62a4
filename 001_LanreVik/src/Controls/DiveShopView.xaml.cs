namespace LanreVik.Controls
{
    public partial class DiveShopView
    {
        /// <summary>
        /// A shop card for horizontal lists: its main image (or a placeholder), name and distance.
        /// It binds to the inherited BindingContext, a Shop.
        /// </summary>
        public DiveShopView()
        {
            InitializeComponent();
        }
    }
}
