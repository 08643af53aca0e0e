/*
 * Gathers shared UI presentation data as static members: sprite-name prefixes, icon and
 * mail-background sprite names, bracketed hex color tags, and Color/Color32 values, each behind a
 * read-only getter. GetIconName and GetMailBG pick one of those sprite names. GetUIAtlas loads an
 * atlas by name. The text helpers build bracket markup: Get16Color turns a Color32 into a hex tag,
 * ColorText wraps text in such a tag, and FormatText nests any number of tags around text. The
 * only members that other code can reassign or modify are the public fields StrColorWhite and
 * uiAtlas.
 */
using UnityEngine;
using System.Collections.Generic;
using XPlugin.Update;
using GameClient;

namespace UI
{

    public class UIData//管理UI的通用数据
    {   
        
        /// <summary>
        /// Public and not readonly, unlike the private tags below that are reachable only through
        /// getters, so any caller can reassign it.
        /// </summary>
        public static string StrColorWhite = "[FFFFFF]";
        public const string UiAtlasName = "UI Atlas";
        /// <summary>
        /// A public cache keyed by name. GetUIAtlas neither reads nor fills it, so any entries are
        /// added by code outside this class.
        /// </summary>
        public static Dictionary<string, UIAtlas> uiAtlas = new Dictionary<string, UIAtlas>();

        /// <summary>
        /// These end in an underscore, so they serve as prefixes that callers complete with more
        /// text rather than as full sprite names.
        /// </summary>
        static string heroFrameName = "Frame_FG_Hero_";
        static string runeStoneFrameName = "Frame_FG_RuneStone_";
        static string chipFrameName = "Frame_FG_Chip_";
        static string heroCareerIconName = "Icon_Career_";

        /// <summary>
        /// Sprite names returned by GetIconName. iconGold is also its fallback for unlisted types.
        /// </summary>
        static string iconGold = "Icon_UI_Coin";
        static string iconDiamond = "Icon_UI_Diamond";
        static string iconArena = "Icon_UI_Coin_Arena";
        static string iconMelee = "Icon_UI_Coin_Expedition";
        static string iconConquest = "Icon_UI_Coin_Conquest";
        static string iconGuild = "Icon_UI_Coin_Guild";
        static string iconMine = "Icon_UI_Coin_Mine";
        static string iconScore = "Icon_UI_Score";
        static string iconTalentLock = "Icon_UI_Talent_Lock";
        static string iconArtifactBreachMat = "Icon_UI_Coin_BreachMat";

        static string mailReadBG = "Frame_BG_Shadow_Gray";
        static string mailUnReadBG = "Frame_BG_2";

        /// <summary>
        /// Tags in the same bracketed six-hex-digit form that Get16Color produces when full is
        /// true. strColorEnd closes whichever color tag was opened last.
        /// </summary>
        static string strColorEnd = "[-]";
        static string strColorBisque = "[FFE4C4]";
        static string strColorRed = "[FF0000]";
        static string strColorGreen = "[00FF00]";
        static string strColorOrange = "[FF5000]";
        static string strColorGray = "[C8C8C8]";
        static string strColorSkyBlue = "[00FFFF]";
        static string strColorBrown = "[4D3325]";
        static string strColorDarkRed = "[9D2115]";
        static string strColorDarkGreen = "[00680F]";
        static string strColorLightRed = "[FF7252]";
        static string strColorBrightGreen = "[39C826]";

        /// <summary>
        /// Both share the same RGB. The three-argument Color constructor sets alpha to 1, so gray
        /// is opaque, while grayAlpha is half transparent.
        /// </summary>
        static Color gray = new Color(0.2f, 0.2f, 0.2f);
        static Color grayAlpha = new Color(0.2f, 0.2f, 0.2f, 0.5f);

        /// <summary>
        /// Color32 channels are bytes from 0 to 255, unlike Color's floats from 0 to 1. These can
        /// be passed to ColorText or Get16Color to become tags.
        /// </summary>
        static Color32 greyForPlus = new Color32(254, 244, 235, 255);
        static Color32 bisqueForPlus = new Color32(255, 228, 196, 255);
        static Color32 cyanForLight = new Color32(0, 255, 255, 255);
        static Color32 bisqueForLight = new Color32(255, 194, 36, 255);
        static Color32 darkRedForText = new Color32(184, 91, 66, 255);

        static Color32 comBrown = new Color32(77, 51, 37, 255);
        static Color32 comLightBrown = new Color32(197, 180, 155, 255);
        static Color32 comDarkGreen = new Color32(0, 104, 15, 255);
        static Color32 comDarkRed = new Color32(157, 33, 21, 255);


        /// <summary>
        /// Loads from the path "update/atlas/&lt;name&gt;" through UResources on every call, and
        /// this method keeps no cache of its own. For example, "Common" loads
        /// "update/atlas/Common". Only an exact empty string is rejected up front. A missing asset
        /// also logs an error and returns null, so callers must null-check the result.
        /// </summary>
        public static UIAtlas GetUIAtlas(string _name)
        {
            if (_name == string.Empty)
            {
                Debug.LogError("*****UIAtlasName为空!!!*****");
                return null;
            }

            UIAtlas atlas = UResources.Load<UIAtlas>(string.Format("update/atlas/{0}", _name));

            if (atlas == null)
            {
                Debug.LogError("*****UIAtlas " + _name + "不存在！*****");
                return null;
            }

            return atlas;
        }

        /// <summary>
        /// Getter-only properties over private fields, so callers can read these names and colors
        /// but cannot reassign them.
        /// </summary>
        public static string HeroFrameName
        {
            get
            {
                return heroFrameName;
            }
        }

        public static string RuneStoneFrameName
        {
            get
            {
                return runeStoneFrameName;
            }
        }

        public static string ChipFrameName
        {
            get
            {
                return chipFrameName;
            }
        }

        public static string HeroCareerIconName
        {
            get
            {
                return heroCareerIconName;
            }
        }

        public static string StrColorEnd//[-]
        {
            get
            {
                return strColorEnd;
            }
        }

        public static string StrColorBrightGreen
        {
            get
            {
                return strColorBrightGreen;
            }
        }

        public static string StrColorLightRed
        {
            get
            {
                return strColorLightRed;
            }
        }

        public static string StrColorBisque
        {
            get
            {
                return strColorBisque;
            }
        }

        public static string StrColorRed
        {
            get
            {
                return strColorRed;
            }
        }

        public static string StrColorGreen
        {
            get
            {
                return strColorGreen;
            }
        }

        public static string StrColorOrange
        {
            get
            {
                return strColorOrange;
            }
        }

        public static string StrColorGray
        {
            get
            {
                return strColorGray;
            }
        }

        public static string StrColorSkyBlue
        {
            get
            {
                return strColorSkyBlue;
            }
        }

        public static string StrColorBrown
        {
            get
            {
                return strColorBrown;
            }
        }

        public static string StrColorDarkRed
        {
            get
            {
                return strColorDarkRed;
            }
        }

        public static string StrColorDarkGreen
        {
            get
            {
                return strColorDarkGreen;
            }
        }

        public static Color Gray
        {
            get
            {
                return gray;
            }
        }

        public static Color GrayAlpha
        {
            get
            {
                return grayAlpha;
            }
        }

        public static Color32 GreyForPlus
        {
            get
            {
                return greyForPlus;
            }
        }

        public static Color32 BisqueForPlus
        {
            get
            {
                return bisqueForPlus;
            }
        }

        public static Color32 CyanForLight
        {
            get
            {
                return cyanForLight;
            }
        }

        public static Color32 BisqueForLight
        {
            get
            {
                return bisqueForLight;
            }
        }

        public static Color32 DarkRedForText
        {
            get
            {
                return darkRedForText;
            }
        }

        public static Color32 ComBrown
        {
            get
            {
                return comBrown;
            }
        }

        public static Color32 ComLightBrown
        {
            get
            {
                return comLightBrown;
            }
        }

        public static Color32 ComDarkGreen
        {
            get
            {
                return comDarkGreen;
            }
        }

        public static Color32 ComDarkRed
        {
            get
            {
                return comDarkRed;
            }
        }

        /// <summary>
        /// Maps currency-like item types to their sprite names. Any other ItemType value falls back
        /// to the gold icon without logging anything.
        /// </summary>
        public static string GetIconName(ItemType type)
        {
            switch (type)
            {
                case ItemType.Gold: return iconGold;
                case ItemType.Gem: return iconDiamond;
                case ItemType.ArenaCoin: return iconArena;
                case ItemType.MeleeCoin: return iconMelee;
                case ItemType.ConquestCoin: return iconConquest;
                case ItemType.GuildCoin: return iconGuild;
                case ItemType.MineCoin: return iconMine;
                case ItemType.Score: return iconScore;
                case ItemType.TalentLock: return iconTalentLock;
                case ItemType.ArtifactBreachMat: return iconArtifactBreachMat;
                default: return iconGold;
            }
        }

        /// <summary>
        /// Passing true selects mailReadBG and false selects mailUnReadBG.
        /// </summary>
        public static string GetMailBG(bool isRead)
        {
            return isRead ? mailReadBG : mailUnReadBG;
        }

        /// <summary>
        /// Each tag wraps the result of the previous one, so the first tag ends up innermost. For
        /// example, FormatText("Hi", "b", "i") gives "[i][b]Hi[/b][/i]". With no tags, the text is
        /// returned unchanged.
        /// </summary>
        public static string FormatText(string text, params string[] format)
        {
            foreach (var item in format)
                text = "[" + item + "]" + text + "[/" + item + "]";

            return text;
        }

        /// <summary>
        /// The color string is inserted as-is and must already carry its brackets. For example,
        /// "[FF0000]" gives "[c][FF0000]Hi[-][/c]", where [-] ends the color before [/c] closes the
        /// outer tag.
        /// </summary>
        public static string ColorText(string text, string color)
        {
            return "[c]" + color + text + "[-][/c]";
        }

        /// <summary>
        /// Delegates to Get16Color with full left true, so the tag arrives bracketed, as the string
        /// overload expects.
        /// </summary>
        public static string ColorText(string text, Color32 color)
        {
            return ColorText(text, Get16Color(color));
        }

        /// <summary>
        /// Each RGB byte becomes two uppercase hex digits and alpha is dropped. For example,
        /// Color32(255, 8, 0, 128) gives "[FF0800]", or "FF0800" when full is false.
        /// </summary>
        public static string Get16Color(Color32 c, bool full = true)
        {
            return (full ? "[" : string.Empty) + c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2") + (full ? "]" : string.Empty);
        }
    }
}
