/*
 * Abstract game object that adds velocity, speed, heading, a linked UserControl sprite, a Moved
 * callback and a Remove defined by each subclass.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using GameHelper.Model;

namespace YukkuriAttack02.Model
{
    public abstract class BaseObject : GameHelper.Model.Object
    {
        public EventHandler Moved;

        public Point velocity;
        public double speed;
        public double radian;
        public UserControl usercontrol;

        public abstract void Remove();

        /// <summary>
        /// Moved is a plain delegate field, so nothing is raised when it is unset.
        /// </summary>
        protected void OnMoved(object sender)
        {
            if (Moved != null)
            {
                Moved(sender, new EventArgs());
            }
        }
    }
}
