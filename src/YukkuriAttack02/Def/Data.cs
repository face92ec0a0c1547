/*
 * Holds one yukkuri's type and its x and y coordinates as three public fields.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace YukkuriAttack02.Def
{
    /// <summary>
    /// ゆっくり座標データ
    /// </summary>
    public class Data
    {
        public YukkuriType type;
        public double x;
        public double y;
    }
}
