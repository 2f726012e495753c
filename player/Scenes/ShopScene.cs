// Scene 3_shop: the totals, the four tabs, the scroller with the specials page and the three armory pages of item cards,
// the backdrop, the info window and the fader.
using System.Linq;
using UIShop;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlayer.Scenes
{
	public static class ShopScene
	{
		public const string Name = "3_shop";

		/// <summary>The armory's pages in shop order, by the item names of the language file (the cards find their icons by them).</summary>
		static readonly string[][] Pages =
		{
			new[] { "Shotgun", "Uzzi", "M4A1", "Crossbow", "Flamethrower" },
			new[] { "Grenade", "Molotov", "Mine", "Poison barrel", "Timed bomb" },
			new[] { "Dog", "Stunner", "Tar" },
		};

		public static void Build()
		{
			Kit.Camera();
			Kit.Managers();
			GameObject root = Kit.Root("UIRootShop");
			UIRootShop r = root.AddComponent<UIRootShop>();
			r.txtCoins = Kit.Label("txt_coins", root);
			r.txtPills = Kit.Label("txt_pills", root);
			Kit.Button("btn_home", root, r.ClickHome);
			Kit.Button("btn_map", root, r.ClickMap);
			string[] tabs = { "tab_specials", "tab_weapons", "tab_explosives", "tab_defences" };
			// Select hands each lambda its own index, so tab_specials clicks ClickBtn(0) through
			// tab_defences ClickBtn(3); ToArray builds the buttons here rather than lazily.
			r.btnsSelection = tabs.Select((tab, i) => Kit.Button(tab, root, () => r.ClickBtn(i))).ToArray();

			// The container component is stored both on the root and in c for the wiring below.
			UIShopContainer c = r.containerRef = Kit.UI("container", root).AddComponent<UIShopContainer>();
			c.txt = Kit.Label("txt_tab", c.gameObject);
			Kit.Button("btn_pills", c.gameObject, c.ClickPills);
			Kit.Button("btn_coins", c.gameObject, c.ClickCoins);
			GameObject scroller = Kit.UI("scroller", c.gameObject);
			scroller.AddComponent<ScrollRect>();
			UIShopScroller s = c.scrollerRef = scroller.AddComponent<UIShopScroller>();
			s.specialPanelRef = Page<UIShopPanelSpecials>("page_specials", s);
			// Three special cards, special0 to special2; ToArray makes them here, since a lazy
			// query would build nothing until it was read.
			s.specialPanelRef.items = Enumerable.Range(0, 3).Select(i => Special(s.specialPanelRef.gameObject, i)).ToArray();
			// Pages 0 to 2 match tabs 1 to 3 in the same order: weapons, explosives, defences.
			s.weaponsPanelRef = ArmoryPage("page_weapons", s, Pages[0]);
			s.explosivesPanelRef = ArmoryPage("page_explosives", s, Pages[1]);
			s.defencesPanelRef = ArmoryPage("page_defences", s, Pages[2]);

			// These come after the container, so they draw above the shop pages; the fader, made
			// last, covers all of them.
			r.blackRef = MenuParts.Black(root);
			r.infoRef = MenuParts.Info(root);
			r.faderRef = MenuParts.Fader(root);
			root.SetActive(true);
		}

		/// <summary>
		/// Every page is a child of the scroller object and keeps the scroller as its parentRef.
		/// </summary>
		static T Page<T>(string name, UIShopScroller scroller) where T : UIShopPanel
		{
			T page = Kit.UI(name, scroller.gameObject).AddComponent<T>();
			page.parentRef = scroller;
			return page;
		}

		static UIShopItemSpecial Special(GameObject page, int i)
		{
			UIShopItemSpecial card = Kit.UI("special" + i, page).AddComponent<UIShopItemSpecial>();
			card.txtTitle = Kit.Label("txt_title", card.gameObject);
			card.txtDescription = Kit.Label("txt_description", card.gameObject);
			card.txtBuy = Kit.Label("txt_buy", card.gameObject);
			card.txtPrice = Kit.Label("txt_price", card.gameObject);
			return card;
		}

		static UIShopPanelArmory ArmoryPage(string name, UIShopScroller scroller, string[] items)
		{
			UIShopPanelArmory page = Page<UIShopPanelArmory>(name, scroller);
			// Each card gets an icon for every item of its page, so a weapons card holds five
			// icons and a defences card three.
			page.items = items.Select(item => Card(page.gameObject, item, items)).ToArray();
			return page;
		}

		/// <summary>
		/// One item's card: its name, an icon per item of the page, and the ammo (or clip), upgrade and locked parts, hidden until
		/// the card is filled. Buttons are named after the item: btn_ammo_uzzi, btn_upgrade_uzzi, btn_unlock_shotgun, btn_more_uzzi.
		/// </summary>
		static UIShopItemArmory Card(GameObject page, string item, string[] items)
		{
			// The key drops case and spaces: "Poison barrel" gives poisonbarrel, so its buttons
			// are btn_ammo_poisonbarrel, btn_upgrade_poisonbarrel and so on, while the icons below
			// keep the raw names, such as icon_Poison barrel.
			string key = item.ToLower().Replace(" ", "");
			UIShopItemArmory card = Kit.UI("card_" + key, page).AddComponent<UIShopItemArmory>();
			card.txtTitle = Kit.Label("txt_name", card.gameObject);
			card.icons = Kit.UI("icons", card.gameObject).transform;
			foreach (string icon in items)
				Kit.Image("icon_" + icon, card.icons.gameObject);

			// The chained assignment keeps the part on the card as ammoRef and in a local for
			// filling its labels and buttons.
			UIShopAmmo ammo = card.ammoRef = Part<UIShopAmmo>("ammo", card);
			ammo.txtTitle = Kit.Label("txt_ammo", ammo.gameObject);
			ammo.txtPrice = Kit.Label("txt_ammo_price", ammo.gameObject);
			ammo.txtNumOfItems = Kit.Label("txt_ammo_count", ammo.gameObject);
			ammo.container = Pips("clip_pips", ammo.gameObject);
			ammo.btnUp = Kit.Button("btn_ammo_" + key, ammo.gameObject, ammo.ClickUpgrade);
			// The ammo part and the locked part each get a btn_more_ button of the same name; they
			// differ only by parent.
			Kit.Button("btn_more_" + key, ammo.gameObject, ammo.ClickMore);

			UIShopArmory up = card.armoryRef = Part<UIShopArmory>("upgrade", card);
			up.txtTitle = Kit.Label("txt_upgrade", up.gameObject);
			up.txtPrice = Kit.Label("txt_upgrade_price", up.gameObject);
			up.container = Pips("pips", up.gameObject);
			up.btn = Kit.Button("btn_upgrade_" + key, up.gameObject, up.ClickUpgrade);

			UIShopLocked locked = card.lockedRef = Part<UIShopLocked>("locked", card);
			// Only the locked part is given a reference back to its card.
			locked.parentRef = card;
			locked.txtTitle = Kit.Label("txt_locked", locked.gameObject);
			locked.txtUnlock = Kit.Label("txt_unlock", locked.gameObject);
			locked.txtPriceCoins = Kit.Label("txt_price_coins", locked.gameObject);
			locked.txtPriceMoney = Kit.Label("txt_price_money", locked.gameObject);
			locked.btnCoins = Kit.Button("btn_unlock_" + key, locked.gameObject, locked.ClickUnlockByCoins);
			locked.btnMoney = Kit.Button("btn_inapp_" + key, locked.gameObject, locked.ClickUnlockByMoney);
			Kit.Button("btn_more_" + key, locked.gameObject, locked.ClickMore);
			return card;
		}

		static T Part<T>(string name, UIShopItemArmory card) where T : Component
		{
			GameObject go = Kit.UI(name, card.gameObject);
			// The part is deactivated before its script is added, so Unity defers that script's
			// Awake until the part is first shown.
			go.SetActive(false);
			return go.AddComponent<T>();
		}

		/// <summary>The five level pips, images the cards colour.</summary>
		static Transform Pips(string name, GameObject parent)
		{
			GameObject pips = Kit.UI(name, parent);
			// Five pips, as many as the prices in each upgrade array of Constants.
			for (int i = 0; i < 5; i++)
				Kit.Image("pip" + i, pips);
			return pips.transform;
		}
	}
}
