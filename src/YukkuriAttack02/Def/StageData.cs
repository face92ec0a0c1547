/*
 * Loads the stage layouts from Def/StageData.xml on first access to Stagedatas and caches them in
 * a static list. Each stage element becomes one StageData, whose data list holds one entry per yu
 * child with its type and its x and y coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml;
using System.Xml.Linq;

namespace YukkuriAttack02.Def
{
    /// <summary>
    /// ゲーム中のデータ
    /// </summary>
    public class StageData
    {
        public static List<StageData> stagedatas;

        public List<Data> data;

        /// <summary>
        /// 初期化
        /// </summary>
        private static void init()
        {
            using (XmlReader reader = XmlReader.Create("Def/StageData.xml"))
            {
                XElement el = XElement.Load(reader);

                IEnumerable<StageData> stageDatasQuery =
                    from stage
                        in el.Elements("stage")
                    select new StageData
                    {
                        data = (
                        from yu
                        in stage.Elements("yu")
                        select new Data
                               {
                                   // The type name is matched case-insensitively, so "Marisa" maps
                                   // to YukkuriType.marisa. An unknown or missing name makes
                                   // Enum.Parse throw, and so does a missing x or y through the
                                   // double conversion.
                                   type = (YukkuriType)Enum.Parse(typeof(YukkuriType), (string)yu.Attribute("type"), true),
                                   x = (double)yu.Attribute("x"),
                                   y = (double)yu.Attribute("y")
                               }
                        ).ToList()
                    };

                stagedatas = stageDatasQuery.ToList();
            }
        }

        public static List<StageData> Stagedatas
        {
            get
            {
                if (stagedatas == null)
                {
                    init();
                }

                return stagedatas;
            }
        }
    }
}
