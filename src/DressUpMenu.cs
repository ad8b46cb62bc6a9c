/*
 * Runs a shop screen where the player browses 25 wearable items, buys them with saved money and
 * equips at most one at a time. LoadDressUpMenu must run first. It loads the shared screen
 * textures and then calls InitializeDressUpItems, which builds the item list in the same order as
 * EDressUpItems. Each frame, DrawDressUpMenu renders the item at m_nMenuSelection according to
 * whether it is locked, unlocked, purchased or equipped. HandleLeft and HandleRight move the
 * selection with wrap-around, and HandleSelect buys the selected item or toggles whether it is
 * worn. Money is read from and deducted from TownBackground.nTotalMoney, in the same units as each
 * item's cost.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using EDayCycle = BumbleGame.TownBackground.EDayCycle;

namespace BumbleGame
{
    /// <summary>
    /// Holds the item catalogue, the current selection and the textures for the shop screen. The
    /// list and every texture stay null until LoadDressUpMenu runs, so any draw or input call
    /// before that would dereference null. The selection index is shared by all the draw and input
    /// methods, and the equip flags on the items are shared with whatever reads which item is worn.
    /// </summary>
    public class DressUpMenu
    {
        /// <summary>
        /// These values double as indexes into m_DressUpItems. The order of the Add calls in
        /// InitializeDressUpItems must match the order of the names here, so that eItem1 finds the
        /// first item added, eItem2 the second, and so on.
        /// </summary>
        public enum EDressUpItems
        {
            eItem1,
            eItem2,
            eItem3,
            eItem4,
            eItem5,
            eItem6,
            eItem7,
            eItem8,
            eItem9,
            eItem10,
            eItem11,
            eItem12,
            eItem13,
            eItem14,
            eItem15,
            eItem16,
            eItem17,
            eItem18,
            eItem19,
            eItem20,
            eItem21,
            eItem22,
            eItem23,
            eItem24,
            eItem25,
            /// <summary>
            /// Not an item: its value is 25, the number of names before it. It sizes the list and
            /// bounds the equip-clearing loops in HandleSelect. HandleLeft and HandleRight wrap at
            /// eItem25 rather than at this count, so adding an item means changing those checks as
            /// well as inserting a name before this one.
            /// </summary>
            eNumItems
        };

        /// <summary>
        /// One background per day cycle, indexed by the integer value of EDayCycle. DrawDressUpMenu
        /// picks the entry for TownBackground.DayCycle. It then places every piece of text relative
        /// to that entry's SpritePosition, so moving a background moves its text with it.
        /// </summary>
        List<AnimatedTexture> m_lanmtexCycleBG;

        //New Items notification
        private bool newScalingUp = false;
        /// <summary>
        /// Index of the item whose "new" badge was drawn most recently, or -1 when there is none.
        /// DrawDressUpMenu clears that item's isNew flag as soon as the selection differs from it,
        /// so the badge shows only until the player browses away. newScalingUp, declared just
        /// above, holds the direction of the badge's pulse between frames.
        /// </summary>
        public int lastNewSelection = -1;
        //A button tex loader
        AnimatedTexture A_ButtonImage;
        /// <summary>
        /// Overlays shared by all items, each loaded once in LoadDressUpMenu. The lock icon is
        /// drawn for locked items. The badge pulses on new unlocked items. The for-sale panel
        /// appears for unlocked and purchased items, and the sold stamp is drawn over it for
        /// purchased ones.
        /// </summary>
        AnimatedTexture lockedIcon;
        AnimatedTexture newNotify;
        AnimatedTexture ForSaleTex;
        AnimatedTexture SoldTex;

        //EquippedItem enum variable
        public int m_nMenuSelection;

        /// <summary>
        /// The catalogue, indexed by EDressUpItems values. m_nMenuSelection is an int field, so it
        /// starts at 0, the first item. Every draw and input method indexes this list without a
        /// bounds check, so they all depend on InitializeDressUpItems having added all 25 entries.
        /// </summary>
        public List<DressUpItem> m_DressUpItems;

        /// <summary>
        /// One shop entry: display text, price, purchase status, equip flag, two images and its
        /// unlock rules. HandleSelect is the only place shown that moves an item from eUnlocked to
        /// ePurchased and changes equip flags. DrawDressUpMenu reads these fields every frame to
        /// choose what to show.
        /// </summary>
        public class DressUpItem
        {
            /// <summary>
            /// DrawDressUpMenu picks one of three layouts from this value. HandleSelect buys only
            /// eUnlocked items, and it only toggles equipping on ePurchased items.
            /// </summary>
            public enum EItemStatus
            {
                eLocked,
                eUnlocked,
                ePurchased
            }

            /// <summary>
            /// Shown as the item's title in every state.
            /// </summary>
            public string m_sItemName;
            /// <summary>
            /// Requirement text shown in every state. An embedded "\n" splits it over two lines on
            /// screen.
            /// </summary>
            public string m_sUnlockCondition;
            /// <summary>
            /// Extra text that is appended to the requirement only while the item is locked.
            /// Count-based rules get "\n( 0 of N )" here. Other items leave it null, and string
            /// concatenation with null adds nothing, so their requirement shows alone.
            /// </summary>
            public string m_sProgress;
            /// <summary>
            /// Price in the same units as TownBackground.nTotalMoney. It is displayed divided by
            /// 100, so 1500 appears as 15.00. When the item is bought, the value is truncated to
            /// int before it is subtracted.
            /// </summary>
            public float m_fItemCost;
            /// <summary>
            /// HandleSelect clears this flag on every other item whenever it sets it on one, so at
            /// most one item is worn after any equip.
            /// </summary>
            public bool m_bEquipped;

            /// <summary>
            /// tex_HUD_image is the picture drawn in the menu at vMenuImagePos, tinted according to
            /// status. tex_Avatar_image is loaded alongside it but is not drawn by this class.
            /// </summary>
            public AnimatedTexture tex_HUD_image;
            public AnimatedTexture tex_Avatar_image;

            /// <summary>
            /// Copied onto tex_HUD_image.SpritePosition on every draw, so changing it moves the
            /// image the next frame. Every item is given (633, 316).
            /// </summary>
            public Vector2 vMenuImagePos;

            /// <summary>
            /// Starts as eLocked from the constructor. It decides which branch of DrawDressUpMenu
            /// and HandleSelect applies.
            /// </summary>
            public EItemStatus m_eItemStatus;

            /// <summary>
            /// Unlock conditions. Each item built here gets a list holding exactly one rule. The
            /// rule's GetRuleType value tells which subclass it is, and therefore which parameter
            /// fields apply.
            /// </summary>
            public List<DressUpItemRuleBase> m_Rules;

            //New flag
            public bool isNew = false;

            /// <summary>
            /// The defaults mark an item that has not been set up yet: a placeholder name, cost -1,
            /// locked, not equipped and no rule list. Both textures are created empty here so that
            /// InitializeDressUpItems can call Load on them directly without creating them first.
            /// </summary>
            public DressUpItem()
            {
                m_sItemName = "UNINITIALIZED";
                m_fItemCost = -1;
                m_bEquipped = false;
                m_eItemStatus = EItemStatus.eLocked;
                m_Rules = null;

                tex_HUD_image = new AnimatedTexture();
                tex_Avatar_image = new AnimatedTexture();
            }
        };

        /// <summary>
        /// Base for unlock conditions. It stores only the kind of rule. Each subclass constructor
        /// replaces the eInvalid default with its own value, so code reading m_Rules can check
        /// GetRuleType and then read the matching subclass's parameters.
        /// </summary>
        public abstract class DressUpItemRuleBase
        {
            /// <summary>
            /// eNumRules counts the ten real kinds listed before it. eInvalid comes after it, so it
            /// falls outside that count and only marks a base object whose kind no subclass has
            /// set.
            /// </summary>
            public enum ERuleTypes
            {
                eLevelComplete,
                eRibbonsUnlocked,
                eFlowersPollenated,
                eBugHits,
                eAnyNightLevel,
                eAllNightLevels,
                ePollenateRainbow,
                eProBono,
                e666,
                eJuggle,
                eNumRules,
                eInvalid,
            }
            /// <summary>
            /// Protected, so it can be assigned only in subclass constructors. Outside code reads
            /// it through GetRuleType and has no way to change it.
            /// </summary>
            protected ERuleTypes eRuleType;

            public DressUpItemRuleBase()
            {
                eRuleType = ERuleTypes.eInvalid;
            }
            /// <summary>
            /// Read-only access to the kind. In the shown subclasses the value is fixed once the
            /// constructor returns.
            /// </summary>
            public ERuleTypes GetRuleType() { return eRuleType; }
        };

        /// <summary>
        /// Completing one particular level. It holds a map location, a day cycle stored as the int
        /// value of an EDayCycle, and a level stored as the int value of a GameLevels.ELevels.
        /// </summary>
        public class DressUpRuleLevelComplete : DressUpItemRuleBase
        {
            public EMapLocations eMapLocation;
            public int nDayCycle;
            public int nMapLevel;

            public DressUpRuleLevelComplete()
            {
                eRuleType = ERuleTypes.eLevelComplete;
            }
        };

        /// <summary>
        /// Earning a number of ribbons of one type. In the catalogue built here, eWhite is used for
        /// the plain ribbon counts and eBlue for the blue-ribbon counts.
        /// </summary>
        public class DressUpRuleRibbonsUnlocked : DressUpItemRuleBase
        {
            public ERibbonType eRibbonType;
            public int nNumToUnlock;

            public DressUpRuleRibbonsUnlocked()
            {
                eRuleType = ERuleTypes.eRibbonsUnlocked;
            }
        };

        /// <summary>
        /// Pollinating a number of flowers of one color. The count is also shown in the item's
        /// starting progress text.
        /// </summary>
        public class DressUpRuleFlowersPollenated : DressUpItemRuleBase
        {
            public EFlowerColor eColor;
            public int nNumToUnlock;

            public DressUpRuleFlowersPollenated()
            {
                eRuleType = ERuleTypes.eFlowersPollenated;
            }
        };

        /// <summary>
        /// Being hit by bugs a given number of times. It carries only the count.
        /// </summary>
        public class DressUpRuleBugHits : DressUpItemRuleBase
        {
            public int nNumToUnlock;

            public DressUpRuleBugHits()
            {
                eRuleType = ERuleTypes.eBugHits;
            }
        };

        /// <summary>
        /// Has no parameters; the kind alone describes the condition. The fedora item's rule uses
        /// it.
        /// </summary>
        public class DressUpRuleAnyNightTimeLevel : DressUpItemRuleBase
        {
            public DressUpRuleAnyNightTimeLevel()
            {
                eRuleType = ERuleTypes.eAnyNightLevel;
            }
        };

        /// <summary>
        /// Has no parameters; the kind alone describes the condition.
        /// </summary>
        public class DressUpRuleAllNightTimeLevels : DressUpItemRuleBase
        {
            public DressUpRuleAllNightTimeLevels()
            {
                eRuleType = ERuleTypes.eAllNightLevels;
            }
        };

        /// <summary>
        /// Has no parameters; the kind alone describes the condition. The item whose requirement
        /// asks for six flowers in rainbow order uses it.
        /// </summary>
        public class DressUpRulePollenateRainbow : DressUpItemRuleBase
        {
            public DressUpRulePollenateRainbow()
            {
                eRuleType = ERuleTypes.ePollenateRainbow;
            }
        };

        /// <summary>
        /// Has no parameters; the kind alone describes the condition.
        /// </summary>
        public class DressUpRuleProBono : DressUpItemRuleBase
        {
            public DressUpRuleProBono()
            {
                eRuleType = ERuleTypes.eProBono;
            }
        };

        /// <summary>
        /// Has no parameters; the kind alone describes the condition. The horns item's rule uses
        /// it.
        /// </summary>
        public class DressUpRule666 : DressUpItemRuleBase
        {
            public DressUpRule666()
            {
                eRuleType = ERuleTypes.e666;
            }
        };
        /// <summary>
        /// Has no parameters; the kind alone describes the condition. The jester item's rule uses
        /// it.
        /// </summary>
        public class DressUpRuleJuggle : DressUpItemRuleBase
        {
            public DressUpRuleJuggle()
            {
                eRuleType = ERuleTypes.eJuggle;
            }
        };

        //C-TOR
        public DressUpMenu()
        {
        }

        /// <summary>
        /// Loads the screen textures, places them, and then builds the catalogue. Because
        /// InitializeDressUpItems makes fresh items, calling this a second time resets every item
        /// to locked and unequipped and reloads all item images. It needs the GraphicsDevice and
        /// ContentManager to be ready.
        /// </summary>
        public void LoadDressUpMenu(GraphicsDeviceManager graphics, ContentManager content, Viewport viewport)
        {
            // The argument only reserves capacity; the list starts empty. The loop below adds
            // entries in cycle order, so index i matches the EDayCycle value i.
            m_lanmtexCycleBG = new List<AnimatedTexture>((int)EDayCycle.eNumDayCycles);
            //A Button image
            A_ButtonImage = new AnimatedTexture();
            // A strip of button images. DrawDressUpMenu switches its FrameDown among the values 0
            // to 3 to show the action available for the selected item.
            A_ButtonImage.Load(graphics.GraphicsDevice, content, "Images/menu/townmap_dressup_buttons", 1, 4, 1, 0, 3, false);
            // Fixed screen position that every state uses for the button.
            A_ButtonImage.SpritePosition = new Vector2(565, 470);

            //Locked Icon
            lockedIcon = new AnimatedTexture();
            // Drawn only over locked items.
            lockedIcon.Load(graphics.GraphicsDevice, content, "Images/menu/icon_lock", 1, 1, 1, 0, 0, false);
            lockedIcon.SpritePosition = new Vector2(495, 395);

            //New Notify Icon
            newNotify = new AnimatedTexture();
            // Badge for newly available items. It sits 30 pixels above the lock icon at the same
            // X. Its scale is changed every frame while it is shown.
            newNotify.Load(graphics.GraphicsDevice, content, "Images/NewNotify", 1, 1, 1, 0, 0, false);
            newNotify.SpritePosition = new Vector2(495, 365);

            // Creates one background per day cycle. An entry must exist for every value that
            // TownBackground.DayCycle can take, because DrawDressUpMenu indexes the list by that
            // value.
            for (int i = 0; i < (int)EDayCycle.eNumDayCycles; ++i)
            {
                m_lanmtexCycleBG.Add(new AnimatedTexture());

                // The day and night entries load the same image, so the screen looks the same in
                // both cycles while each cycle keeps its own entry.
                if (i == (int)EDayCycle.eDay)
                {
                    m_lanmtexCycleBG[i].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_dressup", 1, 1, 1, 0, 0, false);
                }
                else if (i == (int)EDayCycle.eNight)
                {
                    m_lanmtexCycleBG[i].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_dressup", 1, 1, 1, 0, 0, false);
                }
                // Every entry is placed at (640, 360). The text positions in DrawDressUpMenu are
                // offsets from this point; for example, the title lands at (495, 380).
                m_lanmtexCycleBG[i].SpritePosition = new Vector2(640, 360);
            }

            // Panel for items that can be bought. It is centered at the same point as the
            // background.
            ForSaleTex = new AnimatedTexture();
            ForSaleTex.Load(graphics.GraphicsDevice, content, "Images/menu/townmap_forsale", 1, 1, 1, 0, 0, false);
            ForSaleTex.SpritePosition = new Vector2(640, 360);

            // Stamp for bought items. DrawDressUpMenu draws it after the for-sale panel and the
            // price, so it covers them.
            SoldTex = new AnimatedTexture();
            SoldTex.Load(graphics.GraphicsDevice, content, "Images/menu/townmap_sold", 1, 1, 1, 0, 0, false);
            SoldTex.SpritePosition = new Vector2(640, 360);

            //Initialize and populate dress up items list
            InitializeDressUpItems(graphics, content);
        }

        /// <summary>
        /// Builds the 25 items in EDressUpItems order. Each block adds a fresh DressUpItem and then
        /// addresses it by its enum index. That works only because exactly one Add comes before
        /// each index, so inserting, removing or reordering a block shifts the items behind it or
        /// makes indexing throw ArgumentOutOfRangeException. Each item gets a name, requirement
        /// text, a price, one rule, progress text for counted rules, two images and the shared menu
        /// position.
        /// </summary>
        public void InitializeDressUpItems(GraphicsDeviceManager graphics, ContentManager content)
        {
            // Capacity only. Count stays 0 until each Add, so indexing an item before its Add
            // throws.
            m_DressUpItems = new List<DressUpItem>((int)EDressUpItems.eNumItems);

            // The first Add creates the entry at index 0, which eItem1 addresses. Every later
            // block follows the same pattern.
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem1].m_sItemName = "birthday boy";
            m_DressUpItems[(int)EDressUpItems.eItem1].m_sUnlockCondition = "complete level one in lily's \ngarden during the day";
            m_DressUpItems[(int)EDressUpItems.eItem1].m_fItemCost = 15f;
            // Each item needs its own list, because the constructor leaves m_Rules null.
            m_DressUpItems[(int)EDressUpItems.eItem1].m_Rules = new List<DressUpItemRuleBase>();
            {
                // The inner braces scope LevelRule, so every block can reuse that name without
                // clashing with the others.
                DressUpRuleLevelComplete LevelRule = new DressUpRuleLevelComplete();
                LevelRule.eMapLocation = EMapLocations.eAmy;
                // Stored as an int rather than the enum, so the value is cast from EDayCycle here.
                LevelRule.nDayCycle = ((int)EDayCycle.eDay);
                LevelRule.nMapLevel = (int)GameLevels.ELevels.eEasy;

                m_DressUpItems[(int)EDressUpItems.eItem1].m_Rules.Add(LevelRule);
            }

            // Both images come from the content pipeline by asset name. A name that is missing
            // from the built content makes Load fail while the menu is loading, not later while it
            // is being drawn.
            m_DressUpItems[(int)EDressUpItems.eItem1].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/BrithdayCapSide", 1, 1, 1, 0, 0, false);
            // Every block after this also sets vMenuImagePos to 505 + 128 and 405 - 89, which is
            // (633, 316). All items therefore appear at the same spot.
            m_DressUpItems[(int)EDressUpItems.eItem1].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/BrithdayCapTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem1].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 2 - Graduate
            m_DressUpItems.Add(new DressUpItem());
            // Same location and day cycle as the first item, but the level is eHard. The price of
            // 1000 displays as 10.00.
            m_DressUpItems[(int)EDressUpItems.eItem2].m_sItemName = "the graduate";
            m_DressUpItems[(int)EDressUpItems.eItem2].m_sUnlockCondition = "complete lily's garden";
            m_DressUpItems[(int)EDressUpItems.eItem2].m_fItemCost = 1000f;
            m_DressUpItems[(int)EDressUpItems.eItem2].m_Rules = new List<DressUpItemRuleBase>();
            {
                // Same rule kind as the first item with a different level value. Items 1 to 6 all
                // use this kind, with eDay as the day cycle.
                DressUpRuleLevelComplete LevelRule = new DressUpRuleLevelComplete();
                LevelRule.eMapLocation = EMapLocations.eAmy;
                LevelRule.nDayCycle = ((int)EDayCycle.eDay);
                LevelRule.nMapLevel = (int)GameLevels.ELevels.eHard;

                m_DressUpItems[(int)EDressUpItems.eItem2].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem2].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/GraduateCapSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem2].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/GraduateCapTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem2].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 3 - Geisha
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem3].m_sItemName = "miss pigiko";
            m_DressUpItems[(int)EDressUpItems.eItem3].m_sUnlockCondition = "complete mrs. ikebana's \ngarden";
            m_DressUpItems[(int)EDressUpItems.eItem3].m_fItemCost = 1500f;
            m_DressUpItems[(int)EDressUpItems.eItem3].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleLevelComplete LevelRule = new DressUpRuleLevelComplete();
                LevelRule.eMapLocation = EMapLocations.eGreg;
                LevelRule.nDayCycle = ((int)EDayCycle.eDay);
                LevelRule.nMapLevel = (int)GameLevels.ELevels.eHard;

                m_DressUpItems[(int)EDressUpItems.eItem3].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem3].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/GeishaSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem3].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/GeishaTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem3].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 4 - Einstein
            m_DressUpItems.Add(new DressUpItem());
            // Price 1500 displays as 15.00 and requires at least 1500 in
            // TownBackground.nTotalMoney.
            m_DressUpItems[(int)EDressUpItems.eItem4].m_sItemName = "oinkstein";
            m_DressUpItems[(int)EDressUpItems.eItem4].m_sUnlockCondition = "complete professor stamen's \ngarden";
            m_DressUpItems[(int)EDressUpItems.eItem4].m_fItemCost = 1500f;
            m_DressUpItems[(int)EDressUpItems.eItem4].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleLevelComplete LevelRule = new DressUpRuleLevelComplete();
                LevelRule.eMapLocation = EMapLocations.eBrent;
                LevelRule.nDayCycle = ((int)EDayCycle.eDay);
                LevelRule.nMapLevel = (int)GameLevels.ELevels.eHard;

                m_DressUpItems[(int)EDressUpItems.eItem4].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem4].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/EinsteinSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem4].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/EinsteinTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem4].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 5 - Top Hat
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem5].m_sItemName = "b.p. pennybags";
            m_DressUpItems[(int)EDressUpItems.eItem5].m_sUnlockCondition = "complete lord buttercup's \ngarden";
            m_DressUpItems[(int)EDressUpItems.eItem5].m_fItemCost = 2000f;
            m_DressUpItems[(int)EDressUpItems.eItem5].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleLevelComplete LevelRule = new DressUpRuleLevelComplete();
                LevelRule.eMapLocation = EMapLocations.eBob;
                LevelRule.nDayCycle = ((int)EDayCycle.eDay);
                LevelRule.nMapLevel = (int)GameLevels.ELevels.eHard;

                m_DressUpItems[(int)EDressUpItems.eItem5].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem5].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/TopHatSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem5].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/TopHatTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem5].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 6 - Sombrero
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem6].m_sItemName = "el puerco";
            m_DressUpItems[(int)EDressUpItems.eItem6].m_sUnlockCondition = "complete senor saguaro's \ngarden";
            m_DressUpItems[(int)EDressUpItems.eItem6].m_fItemCost = 2500f;
            m_DressUpItems[(int)EDressUpItems.eItem6].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleLevelComplete LevelRule = new DressUpRuleLevelComplete();
                LevelRule.eMapLocation = EMapLocations.eAndrea;
                LevelRule.nDayCycle = ((int)EDayCycle.eDay);
                LevelRule.nMapLevel = (int)GameLevels.ELevels.eHard;

                m_DressUpItems[(int)EDressUpItems.eItem6].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem6].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/SombreroSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem6].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/SombreroTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem6].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 7 - Fedora
            m_DressUpItems.Add(new DressUpItem());
            // Requirement covers any level at night, so the rule below carries no location, cycle
            // or level.
            m_DressUpItems[(int)EDressUpItems.eItem7].m_sItemName = "pig tracy";
            m_DressUpItems[(int)EDressUpItems.eItem7].m_sUnlockCondition = "complete any level \nat night";
            m_DressUpItems[(int)EDressUpItems.eItem7].m_fItemCost = 3000f;
            m_DressUpItems[(int)EDressUpItems.eItem7].m_Rules = new List<DressUpItemRuleBase>();
            {
                // Parameterless rule; its kind is set in its constructor.
                DressUpRuleAnyNightTimeLevel LevelRule = new DressUpRuleAnyNightTimeLevel();

                m_DressUpItems[(int)EDressUpItems.eItem7].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem7].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/FedoraSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem7].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/FedoraTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem7].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 8 - Devil Horns
            m_DressUpItems.Add(new DressUpItem());
            // The requirement text shows a dollar amount, while the rule below holds no number and
            // only its kind identifies it.
            m_DressUpItems[(int)EDressUpItems.eItem8].m_sItemName = "beelzebuzz";
            m_DressUpItems[(int)EDressUpItems.eItem8].m_sUnlockCondition = "finish a level with $6.66";
            m_DressUpItems[(int)EDressUpItems.eItem8].m_fItemCost = 5000f;
            m_DressUpItems[(int)EDressUpItems.eItem8].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRule666 LevelRule = new DressUpRule666();

                m_DressUpItems[(int)EDressUpItems.eItem8].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem8].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/DevilHornsSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem8].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/DevilHornsTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem8].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 9 - Dunce Cap
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem9].m_sItemName = "stumblepig";
            m_DressUpItems[(int)EDressUpItems.eItem9].m_sUnlockCondition = "get hit by ten bugs";
            // The lowest price in the catalogue: 10 displays as 0.10.
            m_DressUpItems[(int)EDressUpItems.eItem9].m_fItemCost = 10f;
            m_DressUpItems[(int)EDressUpItems.eItem9].m_Rules = new List<DressUpItemRuleBase>();
            {
                // Count-based rule. The same count feeds both the rule and the progress text, so
                // both must change together.
                DressUpRuleBugHits LevelRule = new DressUpRuleBugHits();
                LevelRule.nNumToUnlock = 10;
                // Concatenation turns the numbers into text, giving "\n( 0 of 10 )". It is shown
                // under the requirement only while the item is locked. The value written here
                // always starts at 0.
                m_DressUpItems[(int)EDressUpItems.eItem9].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem9].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem9].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/DunceCapSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem9].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/DunceCapTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem9].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 10 - Mirada's Hair
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem10].m_sItemName = "brazilian bombshell";
            m_DressUpItems[(int)EDressUpItems.eItem10].m_sUnlockCondition = "pollinate six flowers \nin rainbow order";
            m_DressUpItems[(int)EDressUpItems.eItem10].m_fItemCost = 5000f;
            m_DressUpItems[(int)EDressUpItems.eItem10].m_Rules = new List<DressUpItemRuleBase>();
            {
                // Parameterless rule; the requirement text alone describes the six-flower order.
                DressUpRulePollenateRainbow LevelRule = new DressUpRulePollenateRainbow();
                m_DressUpItems[(int)EDressUpItems.eItem10].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem10].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/MirandaSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem10].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/MirandaTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem10].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 11 - Jester Hat
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem11].m_sItemName = "the fool";
            m_DressUpItems[(int)EDressUpItems.eItem11].m_sUnlockCondition = "release a pollen ball \nthen catch it again";
            m_DressUpItems[(int)EDressUpItems.eItem11].m_fItemCost = 3500f;
            m_DressUpItems[(int)EDressUpItems.eItem11].m_Rules = new List<DressUpItemRuleBase>();
            {
                // Parameterless rule for the catch-it-again condition described in the text above.
                DressUpRuleJuggle LevelRule = new DressUpRuleJuggle();
                m_DressUpItems[(int)EDressUpItems.eItem11].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem11].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/JesterSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem11].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/JesterTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem11].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 12 - Blue Visor
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem12].m_sItemName = "sowpphire";
            m_DressUpItems[(int)EDressUpItems.eItem12].m_sUnlockCondition = "pollinate 250 blue flowers";
            m_DressUpItems[(int)EDressUpItems.eItem12].m_fItemCost = 3500f;
            m_DressUpItems[(int)EDressUpItems.eItem12].m_Rules = new List<DressUpItemRuleBase>();
            {
                // The color and count set here are also the only parameters the rule carries. The
                // blue, yellow and red items use 250, and the orange, green and purple items use
                // 500.
                DressUpRuleFlowersPollenated LevelRule = new DressUpRuleFlowersPollenated();
                LevelRule.eColor = EFlowerColor.eBlue;
                LevelRule.nNumToUnlock = 250;
                // Gives "\n( 0 of 250 )".
                m_DressUpItems[(int)EDressUpItems.eItem12].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem12].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem12].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/CarnivalSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem12].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/CarnivalTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem12].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 13 - Yellow Visor
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem13].m_sItemName = "foreman porkatelli";
            m_DressUpItems[(int)EDressUpItems.eItem13].m_sUnlockCondition = "pollinate 250 yellow flowers";
            m_DressUpItems[(int)EDressUpItems.eItem13].m_fItemCost = 3500f;
            m_DressUpItems[(int)EDressUpItems.eItem13].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleFlowersPollenated LevelRule = new DressUpRuleFlowersPollenated();
                LevelRule.eColor = EFlowerColor.eYellow;
                LevelRule.nNumToUnlock = 250;
                m_DressUpItems[(int)EDressUpItems.eItem13].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem13].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem13].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/ConstructionSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem13].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/ConstructionTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem13].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 14 - Red Visor
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem14].m_sItemName = "long lost brother";
            m_DressUpItems[(int)EDressUpItems.eItem14].m_sUnlockCondition = "pollinate 250 red flowers";
            m_DressUpItems[(int)EDressUpItems.eItem14].m_fItemCost = 3500f;
            m_DressUpItems[(int)EDressUpItems.eItem14].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleFlowersPollenated LevelRule = new DressUpRuleFlowersPollenated();
                LevelRule.eColor = EFlowerColor.eRed;
                LevelRule.nNumToUnlock = 250;
                m_DressUpItems[(int)EDressUpItems.eItem14].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem14].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem14].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/MarioSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem14].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/MarioTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem14].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 15 - Lens and Rim
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem15].m_sItemName = "clockpork orange";
            m_DressUpItems[(int)EDressUpItems.eItem15].m_sUnlockCondition = "pollinate 500 orange flowers";
            m_DressUpItems[(int)EDressUpItems.eItem15].m_fItemCost = 5000f;
            m_DressUpItems[(int)EDressUpItems.eItem15].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleFlowersPollenated LevelRule = new DressUpRuleFlowersPollenated();
                LevelRule.eColor = EFlowerColor.eOrange;
                LevelRule.nNumToUnlock = 500;
                m_DressUpItems[(int)EDressUpItems.eItem15].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem15].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem15].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/ClockworkSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem15].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/ClockworkTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem15].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 16 - Hunting Hat
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem16].m_sItemName = "hero of nottingham";
            m_DressUpItems[(int)EDressUpItems.eItem16].m_sUnlockCondition = "pollinate 500 green flowers";
            m_DressUpItems[(int)EDressUpItems.eItem16].m_fItemCost = 5000f;
            m_DressUpItems[(int)EDressUpItems.eItem16].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleFlowersPollenated LevelRule = new DressUpRuleFlowersPollenated();
                LevelRule.eColor = EFlowerColor.eGreen;
                LevelRule.nNumToUnlock = 500;
                m_DressUpItems[(int)EDressUpItems.eItem16].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem16].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem16].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/RobinHoodSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem16].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/RobinHoodTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem16].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 17 - Ring Light
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem17].m_sItemName = "leroy velvet";
            m_DressUpItems[(int)EDressUpItems.eItem17].m_sUnlockCondition = "pollinate 500 purple flowers";
            m_DressUpItems[(int)EDressUpItems.eItem17].m_fItemCost = 5000f;
            m_DressUpItems[(int)EDressUpItems.eItem17].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleFlowersPollenated LevelRule = new DressUpRuleFlowersPollenated();
                LevelRule.eColor = EFlowerColor.ePurple;
                LevelRule.nNumToUnlock = 500;
                m_DressUpItems[(int)EDressUpItems.eItem17].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem17].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem17].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/PimpSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem17].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/PimpTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem17].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 18 - Boar Sunglasses
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem18].m_sItemName = "wild boar";
            m_DressUpItems[(int)EDressUpItems.eItem18].m_sUnlockCondition = "get 5 ribbons";
            m_DressUpItems[(int)EDressUpItems.eItem18].m_fItemCost = 1000f;
            m_DressUpItems[(int)EDressUpItems.eItem18].m_Rules = new List<DressUpItemRuleBase>();
            {
                // The plain ribbon counts use eWhite with thresholds of 5, 10, 20 and 25 across
                // items 18 to 21.
                DressUpRuleRibbonsUnlocked LevelRule = new DressUpRuleRibbonsUnlocked();
                LevelRule.eRibbonType = ERibbonType.eWhite;
                LevelRule.nNumToUnlock = 5;
                // Gives "\n( 0 of 5 )".
                m_DressUpItems[(int)EDressUpItems.eItem18].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem18].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem18].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/BlackSunglassesSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem18].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/BlackSunglassesTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem18].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 19 - Bunny Ears
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem19].m_sItemName = "peter curlytail";
            m_DressUpItems[(int)EDressUpItems.eItem19].m_sUnlockCondition = "get 10 ribbons";
            m_DressUpItems[(int)EDressUpItems.eItem19].m_fItemCost = 2000f;
            m_DressUpItems[(int)EDressUpItems.eItem19].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleRibbonsUnlocked LevelRule = new DressUpRuleRibbonsUnlocked();
                LevelRule.eRibbonType = ERibbonType.eWhite;
                LevelRule.nNumToUnlock = 10;
                m_DressUpItems[(int)EDressUpItems.eItem19].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem19].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem19].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/BunnySide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem19].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/BunnyTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem19].vMenuImagePos = new Vector2(505 + 128, 405 - 89);



            /////////////////////////
            // Start Item 20 - Chef Hat
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem20].m_sItemName = "sow chef";
            m_DressUpItems[(int)EDressUpItems.eItem20].m_sUnlockCondition = "get 20 ribbons";
            m_DressUpItems[(int)EDressUpItems.eItem20].m_fItemCost = 3000f;
            m_DressUpItems[(int)EDressUpItems.eItem20].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleRibbonsUnlocked LevelRule = new DressUpRuleRibbonsUnlocked();
                LevelRule.eRibbonType = ERibbonType.eWhite;
                LevelRule.nNumToUnlock = 20;
                m_DressUpItems[(int)EDressUpItems.eItem20].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem20].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem20].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/ChefSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem20].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/ChefTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem20].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 21 - Bride Veil
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem21].m_sItemName = "bride of frankensting";
            m_DressUpItems[(int)EDressUpItems.eItem21].m_sUnlockCondition = "get 25 ribbons";
            m_DressUpItems[(int)EDressUpItems.eItem21].m_fItemCost = 3000f;
            m_DressUpItems[(int)EDressUpItems.eItem21].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleRibbonsUnlocked LevelRule = new DressUpRuleRibbonsUnlocked();
                LevelRule.eRibbonType = ERibbonType.eWhite;
                LevelRule.nNumToUnlock = 25;
                m_DressUpItems[(int)EDressUpItems.eItem21].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem21].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem21].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/BrideOfPigSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem21].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/BrideOfPigTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem21].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 22 - 3DVisor
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem22].m_sItemName = "trendspotter";
            m_DressUpItems[(int)EDressUpItems.eItem22].m_sUnlockCondition = "get 1 blue ribbons";
            m_DressUpItems[(int)EDressUpItems.eItem22].m_fItemCost = 3500f;
            m_DressUpItems[(int)EDressUpItems.eItem22].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleRibbonsUnlocked LevelRule = new DressUpRuleRibbonsUnlocked();
                // The blue-ribbon items use eBlue with thresholds of 1, 5, 15 and 30 across items
                // 22 to 25.
                LevelRule.eRibbonType = ERibbonType.eBlue;
                LevelRule.nNumToUnlock = 1;
                m_DressUpItems[(int)EDressUpItems.eItem22].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem22].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem22].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/3DSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem22].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/3DTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem22].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 23 - Headdress
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem23].m_sItemName = "chief wigglefoot";
            m_DressUpItems[(int)EDressUpItems.eItem23].m_sUnlockCondition = "get 5 blue ribbons";
            m_DressUpItems[(int)EDressUpItems.eItem23].m_fItemCost = 5000f;
            m_DressUpItems[(int)EDressUpItems.eItem23].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleRibbonsUnlocked LevelRule = new DressUpRuleRibbonsUnlocked();
                LevelRule.eRibbonType = ERibbonType.eBlue;
                LevelRule.nNumToUnlock = 5;
                m_DressUpItems[(int)EDressUpItems.eItem23].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem23].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem23].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/HeaddressSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem23].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/HeaddressTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem23].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 24 - Beet Barret
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem24].m_sItemName = "b pizzle";
            m_DressUpItems[(int)EDressUpItems.eItem24].m_sUnlockCondition = "get 15 blue ribbons";
            m_DressUpItems[(int)EDressUpItems.eItem24].m_fItemCost = 5000f;
            m_DressUpItems[(int)EDressUpItems.eItem24].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleRibbonsUnlocked LevelRule = new DressUpRuleRibbonsUnlocked();
                LevelRule.eRibbonType = ERibbonType.eBlue;
                LevelRule.nNumToUnlock = 15;
                m_DressUpItems[(int)EDressUpItems.eItem24].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem24].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem24].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/BBoySide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem24].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/BBoyTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem24].vMenuImagePos = new Vector2(505 + 128, 405 - 89);

            /////////////////////////
            // Start Item 25 - Pirate Hat
            m_DressUpItems.Add(new DressUpItem());
            m_DressUpItems[(int)EDressUpItems.eItem25].m_sItemName = "cap'n moneytummy";
            m_DressUpItems[(int)EDressUpItems.eItem25].m_sUnlockCondition = "get 30 blue ribbons";
            // The highest price in the catalogue: 10000 displays as 100.00 and needs 10000 in the
            // player's money to buy.
            m_DressUpItems[(int)EDressUpItems.eItem25].m_fItemCost = 10000f;
            m_DressUpItems[(int)EDressUpItems.eItem25].m_Rules = new List<DressUpItemRuleBase>();
            {
                DressUpRuleRibbonsUnlocked LevelRule = new DressUpRuleRibbonsUnlocked();
                LevelRule.eRibbonType = ERibbonType.eBlue;
                LevelRule.nNumToUnlock = 30;
                // Gives "\n( 0 of 30 )".
                m_DressUpItems[(int)EDressUpItems.eItem25].m_sProgress = "\n( " + 0 + " of " + LevelRule.nNumToUnlock + " )";

                m_DressUpItems[(int)EDressUpItems.eItem25].m_Rules.Add(LevelRule);
            }

            m_DressUpItems[(int)EDressUpItems.eItem25].tex_HUD_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/PirateSide", 1, 1, 1, 0, 0, false);
            m_DressUpItems[(int)EDressUpItems.eItem25].tex_Avatar_image.Load(graphics.GraphicsDevice, content, "Images/DressUpItems/PirateTop", 1, 1, 1, 0, 0, false);

            // set menu image position
            m_DressUpItems[(int)EDressUpItems.eItem25].vMenuImagePos = new Vector2(505 + 128, 405 - 89);
        }

        /// <summary>
        /// Draws the selected item's page for one frame. It must run between SpriteBatch Begin and
        /// End, because it calls DrawString and draws frames on the batch. It also changes state:
        /// it clears stale "new" flags, moves the badge pulse, and overwrites the selected HUD
        /// image's position, scale and tint.
        /// </summary>
        public void DrawDressUpMenu(SpriteBatch batch)
        {
            //Reset new icon position
            if (lastNewSelection != -1 && lastNewSelection != m_nMenuSelection)
            {
                // The badge was last shown for a different item, so that item is no longer new.
                // Resetting lastNewSelection to -1 stops the check from repeating.
                m_DressUpItems[lastNewSelection].isNew = false;
                lastNewSelection = -1;
            }
            // Converts the current day cycle into an index into m_lanmtexCycleBG.
            int dayCycleInteger = (int)TownBackground.DayCycle;

            // The background is drawn first so that the text and icons drawn after it appear on
            // top.
            m_lanmtexCycleBG[dayCycleInteger].DrawFrame(batch);

            const float fDESCRIPTION_OFFSET = 175f;
            // With the background at (640, 360), this is (640 - 175 + 30, 380) = (495, 380), the
            // title position.
            Vector2 TextPos = new Vector2(m_lanmtexCycleBG[dayCycleInteger].SpritePosition.X - fDESCRIPTION_OFFSET + 30, m_lanmtexCycleBG[dayCycleInteger].SpritePosition.Y + 20);

            // Price position, (440, 267) with the background at (640, 360).
            Vector2 CostPos = new Vector2(m_lanmtexCycleBG[dayCycleInteger].SpritePosition.X - 200, m_lanmtexCycleBG[dayCycleInteger].SpritePosition.Y - 93);

            // Requirement position, (465, 410). It sits 30 pixels left of and 30 below the title.
            Vector2 ReqPos = new Vector2(m_lanmtexCycleBG[dayCycleInteger].SpritePosition.X - fDESCRIPTION_OFFSET, m_lanmtexCycleBG[dayCycleInteger].SpritePosition.Y + 50);

            // Float division, so 1500 becomes 15. The "N" format then writes it with two decimals
            // and the current culture's separators, for example "15.00" or "35.00".
            float cost = m_DressUpItems[m_nMenuSelection].m_fItemCost / 100;
            string costAsString = cost.ToString("N");
            // Unlocked and purchased items show only the condition. The locked branch adds the
            // progress text to it.
            string requirements = m_DressUpItems[m_nMenuSelection].m_sUnlockCondition;

            // The position and scale are reset every frame, so anything else that moves or scales
            // this texture cannot shift it in the menu.
            m_DressUpItems[m_nMenuSelection].tex_HUD_image.SpritePosition = m_DressUpItems[m_nMenuSelection].vMenuImagePos;
            m_DressUpItems[m_nMenuSelection].tex_HUD_image.SpriteScale = 1f;

            // Locked layout: dimmed name and requirement with progress, the "don't own" button
            // frame, the lock icon, and a dark silhouette of the item. No price is shown.
            if (m_DressUpItems[m_nMenuSelection].m_eItemStatus == DressUpItem.EItemStatus.eLocked)
            {
                // When m_sProgress is null, concatenation leaves the condition unchanged.
                requirements = m_DressUpItems[m_nMenuSelection].m_sUnlockCondition + m_DressUpItems[m_nMenuSelection].m_sProgress;

                // The name is drawn at 0.75 scale and the requirement at 0.7, both with no
                // rotation.
                batch.DrawString(TownBackground.arialBlack, m_DressUpItems[m_nMenuSelection].m_sItemName, TextPos, TownBackground.g_colorLocked, 0, Vector2.Zero, 0.75f, SpriteEffects.None, 0.0f);

                batch.DrawString(TownBackground.arialBlack, requirements, ReqPos, TownBackground.g_colorLocked, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0.0f);

                //DontOwn tex
                A_ButtonImage.FrameDown = 3;
                // Frame 3 is the "don't own" button, as the comment above says.
                A_ButtonImage.DrawFrame(batch);

                //Locked notify tex
                lockedIcon.DrawFrame(batch);

                // Assigning Color.Black sets alpha to 255, so the alpha of 100 must be written
                // afterwards. In the other order the silhouette would be opaque.
                m_DressUpItems[m_nMenuSelection].tex_HUD_image.tint = Color.Black;
                m_DressUpItems[m_nMenuSelection].tex_HUD_image.tint.A = 100;
                // Every branch draws the item image last, on top of the panels and text.
                m_DressUpItems[m_nMenuSelection].tex_HUD_image.DrawFrameIgnoreSaturationShader(batch);
            }
            else if (m_DressUpItems[m_nMenuSelection].m_eItemStatus == DressUpItem.EItemStatus.eUnlocked)
            {
                //for sale
                ForSaleTex.DrawFrame(batch);
                // Unlocked layout: the for-sale panel, the highlighted name, the price, the plain
                // requirement, the buy button, the optional "new" badge and the silhouette.
                batch.DrawString(TownBackground.arialBlack, m_DressUpItems[m_nMenuSelection].m_sItemName, TextPos, TownBackground.g_colorHighlightedOptions, 0, Vector2.Zero, 0.75f, SpriteEffects.None, 0.0f);

                // The price string is rotated -0.5 radians (about 29 degrees) and drawn in black
                // at full scale. For a cost of 2500 it reads "$25.00".
                batch.DrawString(TownBackground.arialBlack, "$" + costAsString, CostPos, Color.Black, -.5f, Vector2.Zero, 1f, SpriteEffects.None, 0.0f);

                batch.DrawString(TownBackground.arialBlack, requirements, ReqPos, TownBackground.g_colorLocked, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0.0f);

                //Buy Tex
                A_ButtonImage.FrameDown = 2;
                // Frame 2 is the buy button.
                A_ButtonImage.DrawFrame(batch);

                // The badge is drawn only for unlocked items marked new. Recording the index lets
                // the next frame clear the flag once the player moves away.
                if (m_DressUpItems[m_nMenuSelection].isNew)
                {
                    lastNewSelection = m_nMenuSelection;
                    // The badge pulse changes the scale by 0.02 per frame and turns around once it
                    // passes 1.0 or drops below 0.7. For example, rising from 0.99 reaches 1.01,
                    // so it switches to shrinking. The speed therefore depends on the frame rate.
                    if (newScalingUp)
                    {
                        newNotify.SpriteScale += .02f;
                        if (newNotify.SpriteScale > 1.0f) newScalingUp = false;
                    }
                    else
                    {
                        newNotify.SpriteScale -= .02f;
                        if (newNotify.SpriteScale < .7f) newScalingUp = true;
                    }
                    newNotify.DrawFrame(batch);
                }

                // Not bought yet, so the image stays the same dark, partly transparent silhouette
                // as in the locked layout.
                m_DressUpItems[m_nMenuSelection].tex_HUD_image.tint = Color.Black;
                m_DressUpItems[m_nMenuSelection].tex_HUD_image.tint.A = 100;
                m_DressUpItems[m_nMenuSelection].tex_HUD_image.DrawFrameIgnoreSaturationShader(batch);
            }
            else if (m_DressUpItems[m_nMenuSelection].m_eItemStatus == DressUpItem.EItemStatus.ePurchased)
            {
                //Sold tex
                ForSaleTex.DrawFrame(batch);
                // Purchased layout: the for-sale panel and price are drawn first, then the sold
                // stamp over them, then the name and requirement. The button and tint depend on
                // the equip flag.
                batch.DrawString(TownBackground.arialBlack, "$" + costAsString, CostPos, Color.Black, -.5f, Vector2.Zero, 1f, SpriteEffects.None, 0.0f);

                SoldTex.DrawFrame(batch);

                batch.DrawString(TownBackground.arialBlack, m_DressUpItems[m_nMenuSelection].m_sItemName, TextPos, TownBackground.g_colorHighlightedOptions, 0, Vector2.Zero, 0.75f, SpriteEffects.None, 0.0f);

                batch.DrawString(TownBackground.arialBlack, requirements, ReqPos, TownBackground.g_colorLocked, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0.0f);

                // The equipped item shows frame 1 and its image at full color. An unequipped item
                // shows frame 0 and is tinted white at alpha 100.
                if (m_DressUpItems[m_nMenuSelection].m_bEquipped)
                {
                    //Equiped tex
                    A_ButtonImage.FrameDown = 1;
                    A_ButtonImage.DrawFrame(batch);

                    // White is the neutral tint, so the image appears in its own colors at full
                    // opacity.
                    m_DressUpItems[m_nMenuSelection].tex_HUD_image.tint = Color.White;
                    m_DressUpItems[m_nMenuSelection].tex_HUD_image.DrawFrameIgnoreSaturationShader(batch);
                }
                else
                {
                    //UnEquiped Tex
                    A_ButtonImage.FrameDown = 0;
                    A_ButtonImage.DrawFrame(batch);

                    // The alpha is written after the color for the same reason as in the locked
                    // branch.
                    m_DressUpItems[m_nMenuSelection].tex_HUD_image.tint = Color.White;
                    m_DressUpItems[m_nMenuSelection].tex_HUD_image.tint.A = 100;
                    m_DressUpItems[m_nMenuSelection].tex_HUD_image.DrawFrameIgnoreSaturationShader(batch);
                }
            }
            else
            {
                // Fallback for a status value outside the three named ones: only the silhouette is
                // drawn, with no text or button.
                m_DressUpItems[m_nMenuSelection].tex_HUD_image.tint = Color.Black;
                m_DressUpItems[m_nMenuSelection].tex_HUD_image.tint.A = 100;
                m_DressUpItems[m_nMenuSelection].tex_HUD_image.DrawFrameIgnoreSaturationShader(batch);
            }
        }

        /// <summary>
        /// Acts on the selected item. It buys an unlocked item the player can afford and equips it
        /// at once. For a purchased item, it toggles the equip flag. Otherwise it plays the failure
        /// cue: a locked item, or an unlocked one the player cannot afford, reaches the final
        /// branch because it is not purchased.
        /// </summary>
        public void HandleSelect()
        {
            // Money and cost are compared directly. With 1499 in TownBackground.nTotalMoney and a
            // cost of 1500, the purchase does not happen and the failure cue plays.
            if (m_DressUpItems[m_nMenuSelection].m_eItemStatus == DressUpItem.EItemStatus.eUnlocked &&
                TownBackground.nTotalMoney >= m_DressUpItems[m_nMenuSelection].m_fItemCost)
            {
                // The cost is truncated to int before it is subtracted. The costs defined here are
                // whole numbers, so nothing is lost.
                TownBackground.nTotalMoney -= (int)m_DressUpItems[m_nMenuSelection].m_fItemCost;

                m_DressUpItems[m_nMenuSelection].m_eItemStatus = DressUpItem.EItemStatus.ePurchased;
                // A new purchase is equipped right away, and the loop below unequips everything
                // else so that only one item is worn.
                m_DressUpItems[m_nMenuSelection].m_bEquipped = true;
                // Confirmation sound. It plays only when an item becomes equipped, whether through
                // a purchase or a toggle.
                Game1.sfxBank.PlayCue("Giggle1");

                // set all other items false
                for (int i = 0; i < (int)EDressUpItems.eNumItems; ++i)
                {
                    // Only the selected index keeps its flag. The loop runs to eNumItems, so the
                    // list must hold all 25 items.
                    if (i != m_nMenuSelection)
                        m_DressUpItems[i].m_bEquipped = false;
                }
            }
            else if (m_DressUpItems[m_nMenuSelection].m_eItemStatus == DressUpItem.EItemStatus.ePurchased)
            {
                // A purchased item toggles between worn and not worn. Unequipping leaves no item
                // worn, which is allowed.
                if (m_DressUpItems[m_nMenuSelection].m_bEquipped)
                {
                    // Turning the item off plays no sound and changes no other item.
                    m_DressUpItems[m_nMenuSelection].m_bEquipped = false;
                }
                else
                {
                    // Equipping goes through the same exclusive path as buying, so no two items
                    // are ever worn together.
                    m_DressUpItems[m_nMenuSelection].m_bEquipped = true;
                    Game1.sfxBank.PlayCue("Giggle1");

                    // set all other items false
                    for (int i = 0; i < (int)EDressUpItems.eNumItems; ++i)
                    {
                        // Same clearing rule as after a purchase.
                        if (i != m_nMenuSelection)
                            m_DressUpItems[i].m_bEquipped = false;
                    }
                }
            }
            else
            {
                // locked or too broke
                Game1.sfxBank.PlayCue("ConfidenceModeLoss_22kHz");
            }
        }
        
        /// <summary>
        /// Moves one item back, wrapping from the first item to the last. For example, index 0
        /// becomes 24, and index 5 becomes 4.
        /// </summary>
        public void HandleLeft()
        {
            if (m_nMenuSelection > 0)
            {
                m_nMenuSelection--;
            }
            else
            {
                // eItem25 has the value 24, the last valid index.
                m_nMenuSelection = (int)EDressUpItems.eItem25;         //last item on list
            }
        }

        /// <summary>
        /// Moves one item forward, wrapping from the last item to the first. For example, index 24
        /// becomes 0, and index 3 becomes 4.
        /// </summary>
        public void HandleRight()
        {
            if (m_nMenuSelection < (int)EDressUpItems.eItem25)         //last item on list
            {
                m_nMenuSelection++;
            }
            else
            {
                // Wraps back to the first item at index 0.
                m_nMenuSelection = 0;
            }
        }

    }
}
