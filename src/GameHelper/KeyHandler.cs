using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace GameHelper
{
    /// <summary>
    /// Keeps which keys are held down on the element it is attached to.
    /// </summary>
    public class KeyHandler
    {
        private readonly HashSet<Key> pressed = new HashSet<Key>();

        public KeyHandler(FrameworkElement element)
        {
            element.KeyDown += this.element_KeyDown;
            element.KeyUp += this.element_KeyUp;
        }

        private void element_KeyDown(object sender, KeyEventArgs e)
        {
            pressed.Add(e.Key);
        }

        private void element_KeyUp(object sender, KeyEventArgs e)
        {
            pressed.Remove(e.Key);
        }
    }
}
