// Prefabs of scene 4_ingame: the mob shell and the characters (Resources Ingame/MobPrefab, Ingame/Chars/...), the bulldozer, the
// bullets, the hit and explosion effects, the thrown and placed explosives and defences, and the HUD's item icons.
using System;
using GetOffMyLawn;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlayer.Scenes
{
	static class IngamePrefabs
	{
		/// <summary>Layers of the mobs' bodies (what bullets, blasts, tar and the dog look for) and of their feet (the mine's trigger).</summary>
		public const int Mobs = 8, Feet = 9;

		public static GameObject Pellet, Bullet, HitFX;
		public static Bolt Bolt;
		public static Fireball Fireball;
		public static Grenade Grenade;
		public static Molotov Molotov;
		public static Mine Mine;
		public static PoisonBarrel Barrel;
		public static TimedBomb TimedBomb;
		public static TarPuddle Tar;
		public static Stunner Stunner;

		public static void Register()
		{
			MobShell();
			Char<Policeman>("cop");
			Char<Milkman>("milk_man");
			Char<Mailman>("postman");
			Char<Grandma>("grandma");
			Char<Priest>("jehova");
			Char<Scoutgirl>("cookie_girl");
			Char<Cableguy>("cable_guy");
			Bulldozer();

			Pellet = Shot<ShotgunBullet>("pellet", 0.1f).gameObject;
			Bullet = Shot<M4A1Bullet>("bullet", 0.1f).gameObject;
			Bolt = Shot<Bolt>("bolt", 0.3f);
			Fireball = Shot<Fireball>("fireball", 0.5f);
			HitFX = Kit.Prefab("BulletsHitFX", "Ingame/BulletsHitFX");
			Kit.Picture(HitFX, 0.4f, 0.4f);
			HitFX.AddComponent<BulletsHit>();
			Effect("GrenadeExplosion", 5f);
			Effect("MolotovSplash", 5f);

			Grenade = Thrown<Grenade>("grenade");
			Molotov = Thrown<Molotov>("molotov");
			Mine = Thrown<Mine>("mine");
			Mine.feetLayer = Mask(Feet);
			TimedBomb = Thrown<TimedBomb>("timed_bomb");
			Kit.Obj("countdown", TimedBomb.gameObject, 0f, 0.4f).AddComponent<TextMesh>();
			Barrel = Placed<PoisonBarrel>("poison_barrel");
			Barrel.mobsLayer = Mask(Mobs);
			Tar = Placed<TarPuddle>("tar");
			Tar.mobsLayer = Mask(Mobs);
			Stunner = Placed<Stunner>("stunner");
			Stunner.mobsLayer = Mask(Mobs);
		}

		public static LayerMask Mask(int layer)
		{
			return new LayerMask { value = 1 << layer };
		}

		/// <summary>A figure's placeholder picture, standing on its position.</summary>
		public static SpriteRenderer Standing(GameObject go, float width, float height)
		{
			SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
			sr.sprite = Sprite.Create(new Texture2D((int)(width * 100), (int)(height * 100)), new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0f), 100f);
			return sr;
		}

		public static Animator Anim(GameObject go, params string[] states)
		{
			Animator a = go.AddComponent<Animator>();
			foreach (string s in states)
				a.AddState(s, 1f);
			return a;
		}

		/// <summary>
		/// The shell every visitor walks in: its body collider, the health bar (BarPivot scaled 0.8 holds a bar of width 1 from the
		/// pivot, so the bar's middle is over the feet at full life), the fire and the death puff.
		/// </summary>
		static void MobShell()
		{
			GameObject mob = Kit.Prefab("MobPrefab", "Ingame/MobPrefab");
			mob.layer = Mobs;
			Box(mob, 0f, 0.8f, 0.8f, 1.6f);
			mob.AddComponent<DisableColliders>();
			Effects(mob, 1.8f, 0.8f);
		}

		static void Effects(GameObject root, float barY, float width)
		{
			GameObject bar = Kit.Obj("HealthBar", root, 0f, barY);
			bar.AddComponent<HealthBar>();
			GameObject pivot = Kit.Obj("BarPivot", bar, -width / 2f, 0f);
			pivot.transform.localScale = new Vector3(width, 1f, 1f);
			Kit.Picture(Kit.Obj("bar", pivot, 0.5f, 0f), 1f, 0.1f);
			GameObject fire = Kit.Obj("FireFX", root, 0f, barY / 2f);
			Kit.Picture(fire, width, 1f);
			fire.AddComponent<MobFireFXTimer>();
			fire.SetActive(false);
			Kit.Picture(Kit.Obj("DeathFX", root, 0f, barY / 2f), 1f, 1f).gameObject.SetActive(false);
		}

		/// <summary>A visitor: its class, picture, Animator and the collider of its feet.</summary>
		static GameObject Char<T>(string name) where T : AbstractMob
		{
			GameObject go = Kit.Prefab(name, "Ingame/Chars/" + name);
			go.layer = Feet;
			Standing(go, 0.8f, 1.6f);
			go.AddComponent<CircleCollider2D>().radius = 0.4f;
			Anim(go, "walk", "die");
			go.AddComponent<T>();
			if (typeof(T) == typeof(Milkman))
				Kit.Picture(Kit.Obj("jug", go, 0.3f, 0.9f), 0.3f, 0.4f).gameObject.AddComponent<MilkJugTrajectory>();
			return go;
		}

		/// <summary>The boss: the blade (BulldozerCoup, in front) stops shots, the body (BulldozerBody) takes them; the limits mark its span.</summary>
		static void Bulldozer()
		{
			GameObject root = Kit.Prefab("BossBuldozer", "Ingame/Chars/BossBuldozer");
			root.AddComponent<DisableColliders>();
			Effects(root, 2.4f, 2f);
			GameObject body = Kit.Obj("buldozer", root);
			Standing(body, 2.8f, 2f);
			Anim(body, "walk", "die");
			body.AddComponent<Buldozer>();
			Box(Part("BulldozerBody", root), 0.4f, 1f, 2f, 2f);
			Box(Part("BulldozerCoup", root), -1f, 0.5f, 0.8f, 1f);
			Kit.Obj("FrontLimmit", root, -1.4f, 0f).tag = "FrontLimmit";
			Kit.Obj("RearLimmit", root, 1.4f, 0f).tag = "RearLimmit";
		}

		static GameObject Part(string tag, GameObject root)
		{
			GameObject go = Kit.Obj(tag, root);
			go.tag = tag;
			go.layer = Mobs;
			return go;
		}

		static void Box(GameObject go, float x, float y, float w, float h)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.offset = new Vector2(x, y);
			box.size = new Vector2(w, h);
		}

		static T Shot<T>(string name, float size) where T : Bullet
		{
			GameObject go = Kit.Prefab(name);
			Kit.Picture(go, size, size);
			T shot = go.AddComponent<T>();
			shot.mobsLayer = Mask(Mobs);
			return shot;
		}

		static T Thrown<T>(string name) where T : ThrowableBulletScript
		{
			T t = Placed<T>(name);
			t.mobsLayer = Mask(Mobs);
			return t;
		}

		static T Placed<T>(string name) where T : MonoBehaviour
		{
			GameObject go = Kit.Prefab(name);
			Kit.Picture(go, 0.5f, 0.5f);
			return go.AddComponent<T>();
		}

		/// <summary>An explosion: its picture plays once, then DisableObjWhenAnimEnds hides it.</summary>
		static void Effect(string name, float size)
		{
			GameObject fx = Kit.Prefab(name, "Ingame/Throwable/Effects/" + name);
			GameObject anim = Kit.Obj("blast", fx);
			Kit.Picture(anim, size, size);
			anim.AddComponent<Animator>().AddState("play", 0.5f, "OnComplete", true);
			anim.AddComponent<DisableObjWhenAnimEnds>();
		}

		/// <summary>A HUD icon: a button with one picture per type ("w_Uzzi", ...), of which the item shows its own, and its count.</summary>
		public static T Item<T>(string name, string prefix, Type types) where T : UIItem
		{
			GameObject go = Kit.Prefab(name);
			go.AddComponent<RectTransform>();
			go.AddComponent<Image>().sprite = Kit.Blank(name);
			go.AddComponent<Button>();
			foreach (string type in Enum.GetNames(types))
				Kit.Image(prefix + type, go);
			T item = go.AddComponent<T>();
			item.Txt = Kit.Label("count", go);
			return item;
		}
	}
}
