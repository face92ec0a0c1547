/*
 * Hosts one page at a time; Navigate swaps in the given control as the whole content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace YukkuriAttack02
{
    public partial class PageSwitcher : UserControl
    {
        public PageSwitcher()
        {
            InitializeComponent();

            // Title appears only if the XAML left Content unset.
            if (this.Content == null)
            {
                this.Content = new Title();
            }
        }

        public void Navigate(UserControl next)
        {
            this.Content = next;
        }
    }
}
