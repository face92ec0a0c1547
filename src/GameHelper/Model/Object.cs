/*
 * Base game object holding a screen position and its collision shape.
 */
using System;
using System.Windows;

using GameHelper.Collisions;

namespace GameHelper.Model
{
    public class Object
    {
        public Point position;
        public Collision collision;
    }
}
