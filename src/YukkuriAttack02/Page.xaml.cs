/*
 * Page control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace YukkuriAttack02
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();
        }
    }
}
