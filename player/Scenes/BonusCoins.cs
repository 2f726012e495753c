// Scene bonus_coins: the coin catch (GetOffMyLawn.BonusLevelManager): its full-screen tap collider, the pool of coins and
// the spawn points along the bottom edge they are launched from.
using GetOffMyLawn;
using UnityEngine;

namespace GamePlayer.Scenes
{
	public static class BonusCoins
	{
		public const string Name = "bonus_coins";

		public static void Build()
		{
			Kit.Camera();
			GameObject coin = Kit.Prefab("coin");
			Kit.Picture(coin, 0.8f, 0.8f);
			coin.AddComponent<CircleCollider2D>().radius = 0.4f;
			coin.AddComponent<Animator>().AddState("spin", 0.5f, null, true);
			coin.AddComponent<Coin>();
			coin.SetActive(false);

			GameObject root = Kit.Root("BonusLevelManager");
			root.AddComponent<BoxCollider2D>();
			Pool pool = root.AddComponent<Pool>();
			pool.prefab = coin;
			pool.initialSize = 10;
			BonusLevelManager m = root.AddComponent<BonusLevelManager>();
			m.percentageIncrement = 5;
			m.allowedMisses = 5;
			m.startingInterval = 1.5f;
			m.coinSpeed = 0.5f;
			m.spawnPoints = new GameObject[3];
			for (int i = 0; i < 3; i++)
				m.spawnPoints[i] = Kit.Obj("spawn" + (i + 1), null, 2f + i * 4.4f, 0f);
			root.SetActive(true);
		}
	}
}
