/*
 * Spawns a level's enemy waves over time. Initialize loads the checkpoint's level through
 * XMLManager and runs WavesGenerator as a coroutine. For each wave it samples positions with
 * PrepareMobClusters, then creates mobs in the same cluster and type order, so spawnIndex matches
 * those positions. A wave advances after its delay, or, if it has none, once no enemies remain
 * plus two seconds. Cluster, Enemy, Level and Wave hold the parsed data.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

namespace GetOffMyLawn{ 
	public class LevelBuilder : MonoBehaviour {

		public static LevelBuilder Instance;

		public int NumberOfChannels;
		public int NumberOfRows;
		public float WaveHeight;
		public float WaveWidth;
		public float maxY;
		public float minY;
		List<Vector3> spawns;
		private Dictionary<string, GameObject> mobs = new Dictionary<string, GameObject>();
		
		void Awake()
		{
			Instance = this;
		}

		public void Initialize(CheckPoint checkpoint){
			StopAllCoroutines();
			StartCoroutine(WavesGenerator(XMLManager.BuildLevelFromXML(checkpoint)));
			// Ending the match stops the wave coroutine, and OnDestroy removes this handler.
			EventDispatcher.GetInstance().OnMatchFinished += StopAllCoroutines;
		}
		
		IEnumerator WavesGenerator(Level level){
            DataStorage.Instance.LevelNumOfWaves = level.Waves.Count;
			foreach(var wave in level.Waves){		
				EventDispatcher.GetInstance ().TriggerNewWave ();
				// A foreach variable cannot be passed by ref, hence the copy.
				Wave w = wave;
				PrepareMobClusters(ref w);
				int spawnIndex = 0;
				foreach(var cluster in w.clusters){
					foreach(var enemyType in cluster.mobs){
						for(int c = 0; c < enemyType.Count; c++){
							var mob = GetGameObjectForString(enemyType.EnemyType);
							// The new mob is parented to this builder, so subtracting the
							// builder's position gives the local offset that puts it at the world
							// spawn point.
							mob.transform.localPosition = spawns[spawnIndex] - transform.position;
							
							if(mob.GetComponentInChildren<Buldozer>() != null){
								float heightFix = 2.3f;
								// Bulldozers ignore the sampled spawn and start 5 units past the
								// camera width, at height 2.3 and depth -1.7.
								mob.transform.localPosition = new Vector3((5f + Cam2D.Instance.Width), heightFix, heightFix + -4);
							}

							mob.transform.parent = null;

                            spawnIndex++;
						}
					}	
				}
				if (wave.delay.HasValue) {
					yield return new WaitForSeconds (wave.delay.Value);
				} else {
					// Without a delay, the next wave waits until every living enemy is gone, then
					// 2 more seconds.
					while(AbstractEnemy.AliveEnemies > 0){
						yield return null;
					}
					yield return new WaitForSeconds (2.0f);
				}
			}
			// The match is won once the last wave's enemies are all gone, unless Bobba lost first.
			while (AbstractEnemy.AliveEnemies > 0) yield return null;
			if (Bobba.Instance.IsAlive()) EventDispatcher.GetInstance().TriggerMatchFinished();
		}
		
		void PrepareMobClusters(ref Wave wave){
			spawns = new List<Vector3>();
			var clusters = wave.clusters;
			//sampling all xIntervals from clusters
			float intervalWidth = WaveWidth / clusters.Count;
			
			int i = 0;
			foreach(var cluster in clusters){
				foreach(var spawnData in cluster.mobs){
					// Each cluster gets an equal slice of WaveWidth: width 12 with 3 clusters puts
					// the second cluster's mobs between 4 and 8 units right of this object.
					float startX = i * intervalWidth;
					float endX = (i+1) * intervalWidth;
					for(int c = 0; c < spawnData.Count; c++){
						float randomX = UnityEngine.Random.Range(transform.GetPositionX() + startX, transform.GetPositionX() + endX);
						// Mobs snap to one of NumberOfChannels rows centred on this object, so
						// WaveHeight 6 with 3 channels gives offsets -3, -1 and 1. A z of -4 + y
						// places lower mobs at lower z.
						float randomY = transform.GetPositionY() + UnityEngine.Random.Range(0, NumberOfChannels) * (WaveHeight/NumberOfChannels) - WaveHeight / 2;
						spawns.Add (new Vector3(randomX, randomY, -4 + randomY));
					}
				}
				i++;		   
			}
		}
		

		
		void OnDestroy(){
			EventDispatcher.GetInstance().OnMatchFinished -= StopAllCoroutines;
		}
		
		private GameObject GetGameObjectForString(string type){
			
			// The bulldozer boss is a standalone prefab, and every other type is a generic mob
			// with its character prefab added as a child.
			if(type == "Buldozer"){		
				return Instantiate(Resources.Load("Ingame/Chars/BossBuldozer")) as GameObject;
			}
			else{
				
				GameObject mobInstance = Instantiate(Resources.Load("Ingame/MobPrefab")) as GameObject;
				string prefabName = string.Empty;
				
				switch(type){
					case "Policeman":
						prefabName = "cop";
						break;
					case "Milkman":
						prefabName = "milk_man";
						break;
					case "Mailman":
						prefabName = "postman";
						break;
					case "Grandma":
						prefabName = "grandma";
						break;
					case "Priest":
						prefabName = "jehova";
						break;
					case "Scoutgirl":
						prefabName = "cookie_girl";
						mobInstance.transform.localScale = new Vector3(0.8f, 0.75f, 1);
						break;
					case "Cableguy":
						prefabName = "cable_guy";
						break;
					default:
						print("add new case above for [" + type + "]");
						Debug.LogError (type + " not found, please create");
						break;
				}
				
				GameObject instance = Instantiate(GetCachedPrefab(prefabName)) as GameObject;
				instance.transform.parent = mobInstance.transform;
				
				mobInstance.transform.parent = transform;
				return mobInstance;
			}
		}
		
		private GameObject GetCachedPrefab(string prefabName){
			// Each prefab is loaded from Resources once per name, and later calls reuse the stored
			// reference, even a null one.
			if(mobs.ContainsKey(prefabName)){
				return mobs[prefabName];
			}
			else{
				GameObject go = Resources.Load("Ingame/Chars/" + prefabName) as GameObject;
				mobs.Add(prefabName,go);
			    return go;
			}
		}
		
	}
	
	public struct Cluster{
		public List<Enemy> mobs;
		public override string ToString () {
			string result = "cluster[";
			foreach(Enemy e in mobs){
				result += (e.ToString() + ", ");
			}
			result += "]";
			return result;
		}
	}
	
	public class Enemy{
		
		public int Count { get; set;}
		public string EnemyType { get; set;}
		
		public override string ToString(){
			return string.Format("Enemy [type: {0}, next: {1}]", EnemyType, Count);
		}
	}
	
	public struct Level{
		public List<Wave> Waves;
        public int CoinPrize;
        public int CoinDropPercentage;
        public int CoinPerDrop;
		
		public override string ToString () {
			string result = "level[";
			foreach(Wave w in Waves){
				result += (w.ToString() + ", ");
			}
			result += "]";
			return result;
		}
	}
	
	public struct Wave{
		public List<Cluster> clusters;
		/// <summary>
		/// Seconds to wait before the next wave; null means waiting until the wave is cleared.
		/// </summary>
		public int? delay;
		
		public override string ToString () {
			string result = "cluster[";
			foreach(Cluster c in clusters){
				result += (c.ToString() + ", ");
			}
			result += "]";
			return result;
		}
	}
	
}
