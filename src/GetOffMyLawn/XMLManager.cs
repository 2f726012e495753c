/*
 * Loads game data from one XML text asset, which is parsed on first use and kept in a static
 * XDocument. ReadStats reads a character element's life and speed. BuildLevelFromXML walks Levels,
 * Week_n, Day_n and TimeOfDay_n into a Level of waves, clusters and enemy counts. Missing elements
 * or attributes raise exceptions instead of yielding defaults.
 */
using UnityEngine;
using System;
using System.Xml.Linq;
using System.Collections.Generic;

namespace GetOffMyLawn
{
    public class XMLManager
    {
        static XDocument _xml;

        private XMLManager()
        {
        }

        public static XDocument GetXMLResource
        {
            get {
                if (_xml == null) {
                    var asset = ((TextAsset)Resources.Load ("XML/Resources"));
                    _xml = XDocument.Parse(asset.text);
                    return _xml;
                }
                return _xml;
            }
        }

        public static Stats ReadStats(string type)
        {
            var root = GetXMLResource.Root;
            var stats = root.Element("CharacterStats");
            var character = stats.Element(type);
            // Invariant culture makes decimal points parse the same under any system locale.
            return new Stats
            {
                Life = float.Parse(character.Attribute("life").Value, System.Globalization.CultureInfo.InvariantCulture),
                Speed = float.Parse(character.Attribute("speed").Value, System.Globalization.CultureInfo.InvariantCulture)
            };
        }
		
		public static Level BuildLevelFromXML(CheckPoint cp){
			var root = GetXMLResource.Root;
			var levels = root.Element("Levels");
			var week = levels.Element("Week_" + cp.Week);
			var day = week.Element("Day_" + cp.Day);
			var time = day.Element("TimeOfDay_" + cp.TimeOfDay);
			var level = new Level();
			level.Waves = new List<Wave>();
			// Each child of the time-of-day element is a wave, each wave child is a cluster, and
			// each cluster child is a mob entry: <Policeman count="3"/> becomes three Policeman
			// enemies.
			foreach(var wave in time.Elements()){
				var w = new Wave();
				w.clusters = new List<Cluster>();

                if(wave.Attribute("delay") != null)
                {
					// Delay is optional; without it Wave.delay stays null.
					w.delay = int.Parse (wave.Attribute("delay").Value);
                }

				foreach(var cluster in wave.Elements()){
					var cs = new Cluster();
					cs.mobs = new List<Enemy>();
					foreach(var mob in cluster.Elements()){
						var mobContainer = new Enemy();
						mobContainer.Count = int.Parse(mob.Attribute("count").Value);
						mobContainer.EnemyType = mob.Name.LocalName;
						cs.mobs.Add(mobContainer);
					}
					w.clusters.Add(cs);
				}
				level.Waves.Add(w);
			}
            level.CoinPrize = int.Parse(time.Attribute("coinsPrize").Value);
            level.CoinDropPercentage = int.Parse(time.Attribute("coinsDropPercentage").Value);
		    level.CoinPerDrop = int.Parse(time.Attribute("coinsPerDrop").Value);
			return level;
		}
    }
}
